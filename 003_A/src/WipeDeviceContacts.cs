namespace A
{
    /// <summary>
    /// The contacts of the phone the wipe works on: AB resets them.
    /// </summary>
    public interface WipeDeviceContacts : VKH
    {
        MMK AB(BKK callback, object state);
    }
}
