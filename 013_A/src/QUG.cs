namespace A
{
    using System;
    using System.IO;

    /// <summary>
    /// Carries the writer a write handler must put the item payload on.
    /// </summary>
    public class QUG : EventArgs
    {
        private BinaryWriter w;

        public QUG(BinaryWriter w)
        {
            this.w = w;
        }

        public BinaryWriter HohmData
        {
            get
            {
                return this.w;
            }
        }
    }
}
