namespace A
{
    /// <summary>
    /// Values run 0 to 7 in stage order, so "stage &gt; Copying" also matches Failed.
    /// </summary>
    internal enum TransferStage : int
    {
        None = 0,
        Preparing = 1,
        Converting = 2,
        Copying = 3,
        Writing = 4,
        Verifying = 5,
        Completed = 6,
        Failed = 7
    }
}
