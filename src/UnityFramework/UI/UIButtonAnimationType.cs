/*
 * Button animation choice: None, which is the zero default, or Yoyo.
 */
namespace UnityFramework.UI
{
    public enum UIButtonAnimationType
    {        
        None,
        Yoyo
    }
}
