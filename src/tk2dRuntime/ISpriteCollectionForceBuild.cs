/*
 * Lets an object report use of a sprite collection and rebuild on demand.
 */
using UnityEngine;

namespace tk2dRuntime
{
    public interface ISpriteCollectionForceBuild {
    	bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
    	void ForceBuild();
    }
}
