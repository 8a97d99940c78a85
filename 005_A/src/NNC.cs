namespace A
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// This is a mutable progress record with no validation. Any field may be null, zero or
    /// negative exactly as the setter received it.
    /// </summary>
    public class NNC
    {
        /// <summary>
        /// The fields are hidden from the debugger so that only the properties appear when
        /// inspecting an instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MNC dataType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int counts;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int progress;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int size;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string scanInfoOne;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string scanInfoTwo;

        /// <summary>
        /// The MNC category lets a receiver tell which of the 16 MNC kinds a progress update refers
        /// to.
        /// </summary>
        public MNC DataType
        {
            get { return this.dataType; }
            set { this.dataType = value; }
        }

        public int Counts
        {
            get { return this.counts; }
            set { this.counts = value; }
        }

        public int Progress
        {
            get { return this.progress; }
            set { this.progress = value; }
        }

        public int Size
        {
            get { return this.size; }
            set { this.size = value; }
        }

        public string ScanInfoOne
        {
            get { return this.scanInfoOne; }
            set { this.scanInfoOne = value; }
        }

        public string ScanInfoTwo
        {
            get { return this.scanInfoTwo; }
            set { this.scanInfoTwo = value; }
        }
    }
}
