namespace A
{
    /// <summary>
    /// An action of a media library (readable AsyncAction): a task that an action queue (IDG) runs in
    /// turn. Run does its work; the action ends when its work says so, which may be after Run returns
    /// (a database that completes it later). Its state is the one it was made with.
    /// </summary>
    internal abstract class RWF : RLK
    {
        private readonly object asyncState;

        protected RWF(BKK callback, object state)
            : base(callback, state)
        {
            this.asyncState = state;
        }

        public object AsyncState
        {
            get { return this.asyncState; }
        }

        /// <summary>Does the action's work on the queue's thread.</summary>
        internal abstract void Run();
    }
}
