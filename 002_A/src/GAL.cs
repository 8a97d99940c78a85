/*
 * One message or address-book backup file in a DAL folder: the phone's file (KSH) once there is
 * one, else the name, kind and times it was made with. EC copies it out to this computer, WB copies
 * a file of this computer in as its content, under the folder's path.
 */
using System;
using System.IO;

namespace A
{
    internal class GAL : LZK<GAL.FAL>, BOH, WIH, XIH, YIH, XVD, YJK, DNH
    {
        internal class FAL : WVD
        {
            public string FileName;
            public ZALRELIN.Device.MediaType MediaType;
            public DateTime CreationDate;
            public DateTime LastWriteDate;
        }

        private DAL _folder;
        private KSH _file;

        public GAL(DAL folder, KSH file)
        {
            this._folder = folder;
            this._file = file;
            this.AQ.FileName = ((KQH)file).BB;
        }

        public GAL(DAL folder, string name, ZALRELIN.Device.MediaType type, DateTime created, DateTime modified)
        {
            this._folder = folder;
            this.AQ.FileName = name;
            this.AQ.MediaType = type;
            this.AQ.CreationDate = created;
            this.AQ.LastWriteDate = modified;
        }

        public string WC
        {
            get { return this._file != null ? ((KQH)this._file).AB : null; }
        }

        object DNH.WC
        {
            get { return this.WC; }
        }

        public string JC
        {
            get { return this.AQ.FileName; }
        }

        public string GC
        {
            get { return Path.GetFileNameWithoutExtension(this.AQ.FileName); }
        }

        public string LC
        {
            get { return Path.GetExtension(this.AQ.FileName).TrimStart('.'); }
        }

        public string NC
        {
            get { return this._file != null ? ((KQH)this._file).I : this._folder.NC + "\\" + this.AQ.FileName; }
        }

        public string DD
        {
            get { return string.Empty; }
        }

        public CJH CD
        {
            get { return CJH.Phone; }
        }

        public long SC
        {
            get { return this._file != null ? this._file.I : 0; }
        }

        public ZALRELIN.Device.MediaType AD
        {
            get { return this.AQ.MediaType; }
        }

        public ZALRELIN.Device.MediaCategoryType TK
        {
            get { return ZALRELIN.Device.MediaCategoryType.None; }
        }

        private bool CopyOut(RLK task, object state)
        {
            using (Stream source = this._file.I(task))
            using (Stream target = ((VYJ)state).QB(FileOptions.None))
            {
                source.CopyTo(target);
            }
            return true;
        }

        public MMK EC(VYJ target, BKK callback, object state)
        {
            RLK task = new RLK(new DLK(this.CopyOut), target, callback, state);
            task.FB();
            return task;
        }

        private bool CopyIn(RLK task, object state)
        {
            JQH phone = this._folder.GZ.GZ.PC;
            KSH folder = phone.Z(this._folder.NC) ?? phone.I(this._folder.NC);
            KSH file = new KSH(((KQH)folder).I, folder, this.AQ.FileName, null, LQH.Backup);
            bool written;
            using (Stream source = ((ZYJ)state).PB(FileOptions.None))
            {
                written = file.I(task, source);
            }
            if (written)
            {
                this._file = file;
                this.YQ();
            }
            return written;
        }

        public MMK WB(ZYJ source, BKK callback, object state)
        {
            RLK task = new RLK(new DLK(this.CopyIn), source, callback, state);
            task.FB();
            return task;
        }
    }
}
