namespace A
{
    using System;

    public class UMC : EventArgs
    {
        private QMC fileItem;
        private AKK levelType;

        /// <summary>
        /// The level is stored as given and only normalised when read back.
        /// </summary>
        public UMC(QMC fileItem, AKK levelType)
        {
            this.fileItem = fileItem;
            this.levelType = levelType;
        }

        public QMC FileItem
        {
            get { return this.fileItem; }
        }

        public AKK LevelType
        {
            // Any value other than AKK.High or AKK.Medium is reported as AKK.Medium. The stored
            // field itself is never changed.
            get { return (((this.levelType != AKK.High) && (this.levelType != AKK.Medium)) ? AKK.Medium : this.levelType); }
        }
    }
}
