using System;

namespace A
{
    /// <summary>
    /// Started, Finished and Failed are EventHandler events, so handlers get only sender and
    /// EventArgs.
    /// </summary>
    internal interface IDeviceTask: MMK, ICancelable, ITaskItem, System.IAsyncResult, ZALRELIN.Device.IAsyncTaskEvents, NMK, IDisposable, IProgressSource
    {
        event EventHandler Started;

        event EventHandler Finished;

        event EventHandler Failed;
    }
}
