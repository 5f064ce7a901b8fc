/*
 * Mask levels Transparent, Translucent, Opaque and None, with Transparent as zero.
 */
namespace UnityFramework.UI
{ 
    public enum UIMaskTransparency
    {
        Transparent,
        Translucent,
        Opaque,
        None
    }
}
