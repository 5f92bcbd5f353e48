// Stand-in for the 2D Toolkit (tk2d) plugin's sprite collection type, which the interface
// tk2dRuntime.ISpriteCollectionForceBuild names; nothing uses its content.
public class tk2dSpriteCollectionData
{
}
