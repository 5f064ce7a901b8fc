/// <summary>
/// Two gradient modes, Global and Local, with Global as the zero default.
/// </summary>
public enum GradientMode
{
    Global,
    Local
}
