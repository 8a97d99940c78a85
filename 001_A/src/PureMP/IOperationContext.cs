namespace PureMP
{
    /// <summary>
    /// The context of a call to a media device (the library's action that waits on it): the device
    /// completes it with a status and a message, reports progress to it, and asks whether it is
    /// cancelled. The library's TWF is one; PWF one that no action waits on.
    /// </summary>
    internal interface IOperationContext
    {
        void Complete();

        bool IsCancelled { get; }

        object UserState { get; }

        string Message { get; set; }

        int ErrorCode { get; set; }

        A.AKK Status { get; set; }

        void ReportProgress(int value);

        int Progress { get; }
    }

    /// <summary>A context that tells when it is completed.</summary>
    internal interface INotifyCompleted
    {
        event System.EventHandler Completed;
    }
}
