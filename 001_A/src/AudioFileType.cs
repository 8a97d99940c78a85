namespace A
{
    /// <summary>
    /// Each value is a fixed 32-bit code; store and compare them as whole ints.
    /// </summary>
    internal enum AudioFileType : int
    {
        Mp3 = 0x4D503320,
        Mp4 = 0x4D503420
    }
}
