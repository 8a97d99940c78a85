using A;

namespace iTunesBackupDevice
{
    /// <summary>
    /// A step that loads the device database's lists, run as a task (RLK): its work is
    /// InnerRunProcess, and a work that throws ends the task as an error with its message.
    /// UpdateProgressBar reports each part of the work done as the task's progress, and
    /// SetDataChanged tells whether the step changed the lists (DataChanged).
    /// </summary>
    internal abstract class IOSDBSyncProcessBase : RLK
    {
        private int m_Steps;

        public bool DataChanged { get; private set; }

        protected abstract bool InnerRunProcess(object data);

        protected override bool I(object argument)
        {
            return InnerRunProcess(argument);
        }

        protected void UpdateProgressBar()
        {
            m_Steps++;
            LC(m_Steps);
        }

        protected void SetDataChanged(bool changed)
        {
            DataChanged = changed;
        }
    }
}
