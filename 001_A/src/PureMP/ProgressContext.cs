namespace PureMP
{
    using System;

    /// <summary>
    /// A part of an operation, as a context of its own (the library's WWF, readable ActionStep): it is
    /// one of the given number of steps of its parent's work, so its progress counts that share of
    /// the parent's; it is cancelled when the parent is. Completing it does not complete the parent:
    /// Finish hands its status, message and code to the parent, and UF (abort) also completes the
    /// parent with them.
    /// </summary>
    internal class ProgressContext : IOperationContext
    {
        private readonly IOperationContext parent;
        private readonly int steps;

        public ProgressContext(IOperationContext parent, int steps)
        {
            this.parent = parent;
            this.steps = Math.Max(1, steps);
            this.Status = A.AKK.Success;
        }

        public bool Completed { get; private set; }

        public void Complete()
        {
            this.Completed = true;
        }

        public bool IsCancelled
        {
            get { return this.parent.IsCancelled; }
        }

        public object UserState
        {
            get { return this.parent.UserState; }
        }

        public string Message { get; set; }

        public int ErrorCode { get; set; }

        public A.AKK Status { get; set; }

        public int Progress { get; private set; }

        public void ReportProgress(int value)
        {
            this.Progress = value;
            this.parent.ReportProgress(value / this.steps);
        }

        /// <summary>Hands the part's status, message and code to the parent.</summary>
        public void Finish()
        {
            this.Completed = true;
            this.parent.Status = this.Status == A.AKK.Success && this.IsCancelled ? A.AKK.Stopped : this.Status;
            if (this.Message != null)
            {
                this.parent.Message = this.Message;
            }
            if (this.ErrorCode != 0)
            {
                this.parent.ErrorCode = this.ErrorCode;
            }
        }

        /// <summary>Aborts the operation: a part that did not fail ends it as failed or stopped, and the parent completes.</summary>
        public void UF()
        {
            if (this.Status == A.AKK.Success)
            {
                this.Status = this.IsCancelled ? A.AKK.Stopped : A.AKK.Failed;
            }
            this.Finish();
            this.parent.Complete();
        }
    }

    /// <summary>Steps of an operation's progress.</summary>
    internal static class ProgressHelper
    {
        /// <summary>Reports that the step from one percent to another begins; false when the operation is cancelled.</summary>
        public static bool Step(IOperationContext context, int from, int to)
        {
            context.ReportProgress(from);
            return !context.IsCancelled;
        }
    }
}
