/*
 * A folder of the phone's message and address-book backup files (AAL's), by its path on the phone:
 * its files (EAL, of GAL items) are those AAL files into it. Saving a new folder (LB) makes it on
 * the phone; committing it (YQ) commits its file list too.
 */
using System;
using System.IO;

namespace A
{
    internal class DAL : VVD<DAL.CAL>, DOH, OJH, NJH, XVD, YJK
    {
        internal class CAL : WVD
        {
            public string Path;
            public QJH Category;
            public DJH Context;
        }

        private AAL _owner;
        private EAL _files;

        public DAL(AAL owner, string path, QJH category, DJH context)
        {
            this._owner = owner;
            this._files = new EAL(this);
            this.AQ.Path = path;
            this.AQ.Category = category;
            this.AQ.Context = context;
        }

        public AAL GZ
        {
            get { return this._owner; }
        }

        public EAL IT
        {
            get { return this._files; }
        }

        FOH DOH.IT
        {
            get { return this._files; }
        }

        public string NC
        {
            get { return this.AQ.Path; }
        }

        /// <summary>The last part of the path, whichever slash parts it.</summary>
        public string Title
        {
            get { return Path.GetFileName(OXK.BB(this.AQ.Path)); }
        }

        public QJH Category
        {
            get { return this.AQ.Category; }
        }

        public DJH XC
        {
            get { return this.AQ.Context; }
        }

        public override void YQ()
        {
            base.YQ();
            this._files.AcceptChanges();
        }

        private bool Save(RLK task, object state)
        {
            bool made = this._owner.GZ.PC.I(this.NC) != null;
            if (made)
            {
                this.YQ();
            }
            return made;
        }

        public MMK LB(DKK itemHandler, object state)
        {
            HWD task = new HWD(new DLK(this.Save), null, null, state, itemHandler, this);
            task.FB();
            return task;
        }
    }

    /// <summary>The files of one backup folder.</summary>
    internal class EAL : ZALRELIN.Device.DataItemList<GAL, BOH>, FOH
    {
        private DAL _folder;

        public EAL(DAL folder)
        {
            this._folder = folder;
        }

        /// <summary>A file of the phone filed into this folder (IAL tells how it came).</summary>
        public BOH JB(KSH file, IAL origin)
        {
            GAL item = new GAL(this._folder, file);
            this.Add(item);
            return item;
        }

        /// <summary>A new file of this folder, on the phone once its content is copied in (GAL.WB).</summary>
        public BOH JB(string name, ZALRELIN.Device.MediaType type, DateTime created, DateTime modified)
        {
            GAL item = new GAL(this._folder, name, type, created, modified);
            this.Add(item);
            return item;
        }

        public BOH UD(object id)
        {
            foreach (GAL item in this)
            {
                if (item.WC == (string)id)
                {
                    return item;
                }
            }
            return null;
        }

        void FOH.Clear()
        {
            base.Clear();
        }

        bool FOH.UL(BOH item)
        {
            return base.Remove(item);
        }

        void FOH.RemoveAt(int index)
        {
            base.RemoveAt(index);
        }

        BOH FOH.this[int index]
        {
            get { return base[index]; }
        }
    }
}
