namespace A
{
    /// <summary>
    /// A context of a database call that no action waits on (readable ActionContext): it keeps what
    /// the call tells it (status, message, progress). UF is the one given where no one asks.
    /// </summary>
    internal class PWF : PureMP.IOperationContext
    {
        internal static readonly PWF UF = new PWF();

        public bool Completed { get; private set; }

        public void Complete()
        {
            this.Completed = true;
        }

        public bool IsCancelled
        {
            get { return false; }
        }

        public object UserState
        {
            get { return null; }
        }

        public string Message { get; set; }

        public int ErrorCode { get; set; }

        public AKK Status { get; set; }

        public void ReportProgress(int value)
        {
            this.Progress = value;
        }

        public int Progress { get; private set; }
    }
}
