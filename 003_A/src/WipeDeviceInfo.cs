namespace A
{
    /// <summary>
    /// The info of the phone the wipe works on: GU is the serial its shell commands go to.
    /// </summary>
    public interface WipeDeviceInfo : HIH
    {
        string GU { get; }
    }
}
