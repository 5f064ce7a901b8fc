/// <summary>
/// Device classes IPad, IPhone and IPhoneX, with IPad as the zero default.
/// </summary>
public enum IPhoneDeviceType
{
    IPad,
    IPhone,
    IPhoneX,
}
