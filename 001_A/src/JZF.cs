namespace A
{
    using System.IO;

    /// <summary>A copy of a device's file to a target (readable FileCopy.BeginCopy), as a task that runs at once on its own thread.</summary>
    internal static class JZF
    {
        internal static MMK Z(IDeviceFileSystem fileSystem, string path, VYJ target, BKK callback, object state)
        {
            RLK task = new RLK(delegate(RLK self, object argument)
            {
                using (Stream source = fileSystem.OpenRead(path))
                {
                    using (Stream output = target.QB(FileOptions.SequentialScan))
                    {
                        source.CopyTo(output);
                    }
                }
                return true;
            }, null, callback, state);
            task.FB();
            return task;
        }
    }
}
