namespace A
{
    /// <summary>
    /// The storage of the phone the wipe works on, which restores the phone: GZ starts the
    /// restore, KB (QJK) loads its state again, HZ stops it, HZ() lets the state go.
    /// </summary>
    public interface WipeDeviceStorage : EPH, QJK
    {
        MMK GZ(BKK callback, object state);

        MMK HZ(BKK callback, object state);

        void HZ();
    }
}
