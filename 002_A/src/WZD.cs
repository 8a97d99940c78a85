/*
 * The connections the plug-in runs itself (QXK, over a backup's path), as the program sees a
 * connection (RYD, and its events VYD): the descriptor ZD and pairing GD they are made with, and
 * their state ED, which a subclass sets as its requests end. A device command (UB), session request (VB) and connector
 * request (ZB) each run on a task started here, through the subclass's LB, DB and EB; the task is
 * the parent of the sub-tasks they run.
 */
using System;

namespace A
{
    internal abstract class WZD : RYD, VYD
    {
        private readonly FFE descriptor;
        private readonly YYD pairing;

        protected WZD(FFE descriptor, YYD pairing)
        {
            this.descriptor = descriptor;
            this.pairing = pairing;
        }

        public FFE ZD
        {
            get { return this.descriptor; }
        }

        public YYD GD
        {
            get { return this.pairing; }
        }

        public ZYD ED { get; protected set; }

        public bool BD
        {
            get { return this.ED == ZYD.Connected; }
        }

        public AZD FD
        {
            get { return this.BD ? AZD.None : AZD.Disconnected; }
        }

        public bool IsInitialized
        {
            get { return this.BD; }
        }

        public PromptPhase Phase { get; set; }

        public event HZD RD, StateChanged, Connecting;
        public event EventHandler WD, PD, Lost, Initialized;
        public event EZD QD;
        public event ConnectionStepEventHandler StepChanged;

        /// <summary>A connection the plug-in runs has no search for a phone to stop.</summary>
        public void CancelDetect()
        {
        }

        public MMK UB(CZD command, IntPtr argument, NZD options, BKK callback, object state)
        {
            return this.Start(delegate(RLK task, object unused) { return this.LB(task, command, argument, options); }, callback, state);
        }

        public MMK VB(BZD request, NZD options, BKK callback, object state)
        {
            return this.Start(delegate(RLK task, object unused) { return this.DB(task, request, options); }, callback, state);
        }

        public MMK ZB(GZD request, BKK callback, object state)
        {
            return this.Start(delegate(RLK task, object unused) { return this.EB(task, request); }, callback, state);
        }

        private MMK Start(DLK work, BKK callback, object state)
        {
            RLK task = new RLK(work, null, callback, state);
            task.FB();
            return task;
        }

        public abstract DZD BB();

        protected abstract bool LB(WMK parent, CZD command, IntPtr argument, NZD options);

        protected abstract bool DB(WMK parent, BZD request, NZD options);

        protected abstract bool EB(WMK parent, object state);
    }

    /// <summary>What a connection the plug-in runs is (WZD.BB): X, a backup's.</summary>
    internal enum DZD
    {
        X,
    }

    /// <summary>
    /// A phone attached over USB as the program hands it to the plug-in (YAL's first constructor):
    /// its connection, which is also a PZD, whose descriptor is the phone on the bus.
    /// </summary>
    internal interface AEL : RYD
    {
    }

    internal interface PZD
    {
        DGE ZD { get; }
    }
}
