namespace IOSConnection
{
    /// <summary>
    /// A plug-in's own task: its work is Run. The task that executes it hands on its connection
    /// object, so Run can prompt and detach as that task does.
    /// </summary>
    internal abstract class CustomTask : DeviceTask
    {
        protected abstract bool Run(object state);

        /// <summary>Stops the task: its work ends as stopped.</summary>
        protected void Abort()
        {
            this.AB();
        }

        protected override bool I(object argument)
        {
            return this.Run(argument);
        }
    }
}
