namespace A
{
    using System;
    using System.IO;

    /// <summary>
    /// File item built from a path alone; every other base field is empty, with kind UFE.YB.
    /// </summary>
    internal class PXK : FFE, IIH, IDisposable
    {
        // Methods
        public PXK(string path) : base(path, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, UFE.YB, string.Empty, string.Empty, false)
        {
        }

        protected override void ZP(bool disposing)
        {
            base.ZP(disposing);
        }


        // Properties
        public string NC
        {
            // NC reads WC; it cannot be set.
            get
            {
                return base.WC;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public DateTime PC
        {
            get
            {
                // Both times are read from the file system on each access, in local time.
                return System.IO.File.GetCreationTime(this.NC);
            }
        }

        public DateTime BD
        {
            get
            {
                return System.IO.File.GetLastWriteTime(this.NC);
            }
        }
    }
}
