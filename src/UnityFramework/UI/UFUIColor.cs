/*
 * Seven named UI colors, red through yellow, all with lower-case member names.
 */
namespace UnityFramework.UI
{
    public enum UFUIColor
    {
        red,
        cyan,
        white,
        black,
        orange,
        purple,
        yellow
    }
}
