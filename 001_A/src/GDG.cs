namespace A
{
    using System;

    /// <summary>A check of a device's connection (BDG.OnDeviceCheck): I is set when the device is not connected.</summary>
    internal class GDG : EventArgs
    {
        public bool I { get; set; }
    }
}
