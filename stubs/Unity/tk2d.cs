// Stand-in for the tk2d sprite library's sprite collection; only an interface names it.
public class tk2dSpriteCollectionData { }
