namespace A
{
    using System;

    public class ANC : EventArgs
    {
        private AKK dataType;
        private string appIdentifier;
        private int errorNum;
        private int errorProgress;
        private const int AppUnKnowErrorMsgCode = -1;

        /// <summary>
        /// The progress parameter is stored as ErrorProgress with no range check.
        /// </summary>
        public ANC(AKK dataType, string appIdentifier, int errorNum, int erroProgress)
        {
            this.dataType = dataType;
            this.appIdentifier = appIdentifier;
            this.errorNum = errorNum;
            this.errorProgress = erroProgress;
        }

        /// <summary>
        /// Shorthand for when no app is involved. AppIdentifier becomes empty and ErrorNum is -1,
        /// the same value as AppUnKnowErrorMsgCode.
        /// </summary>
        public ANC(AKK dataType, int erroProgress) : this(dataType, string.Empty, -1, erroProgress)
        {
        }

        public AKK DataType { get { return this.dataType; } }

        public string AppIdentifier { get { return this.appIdentifier; } }

        public int ErrorNum { get { return this.errorNum; } }

        public int ErrorProgress { get { return this.errorProgress; } }
    }
}
