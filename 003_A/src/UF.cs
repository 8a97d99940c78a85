namespace A
{
    /// <summary>
    /// The phone the wipe service works on, as the device plug-in hands it in (YBJ casts its host
    /// device to it). Beside the device model it has: the serial its shell commands go to (NC.GU),
    /// a storage that restores (YB: GZ starts the restore, KB polls it, HZ stops it), contacts that
    /// reset (ZB.AB), a message hub that tells how a restore goes (Hub), and PC, which wipes the
    /// storage. The code names the hub PC too, as it does the wipe; the hub is Hub here.
    /// </summary>
    public interface UF : LMH
    {
        new WipeDeviceInfo NC { get; }

        new WipeDeviceStorage YB { get; }

        new WipeDeviceContacts ZB { get; }

        MessageHub Hub { get; }

        MMK PC(BKK callback, object state);
    }
}
