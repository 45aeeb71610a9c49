/// <summary>
/// Adds nothing to ChrScreen; the culture panel uses it unchanged.
/// </summary>
public class CultureUI : ChrScreen {
}
