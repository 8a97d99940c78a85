namespace A
{
    using ZALRELIN.Device;

    public class PNC
    {
        private WipeStep dataType;
        private WipeStep stepType;

        /// <summary>
        /// The parameter order is stepType then dataType, the reverse of the field order. Both are
        /// WipeStep, so swapped arguments still compile.
        /// </summary>
        public PNC(WipeStep stepType, WipeStep dataType)
        {
            this.stepType = stepType;
            this.dataType = dataType;
        }

        public WipeStep StepType
        {
            get { return this.stepType; }
        }

        public WipeStep DataType
        {
            get { return this.dataType; }
        }
    }
}
