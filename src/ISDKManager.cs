/// <summary>
/// Minimal SDK manager contract whose only member is the Initial method.
/// </summary>
public interface ISDKManager
{
    void Initial();
}
