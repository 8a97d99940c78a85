/*
 * Holds the XAL file items of one UAL. An item is added either from a backup file entity, kept as
 * given, or from a bare path. For a bare path, the file name is passed through YAL.PC and then
 * numbered until it is unique in the list. Adding does not commit, so callers accept changes
 * afterwards, as RAL's sync does.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace A
{
    internal class VAL : ZALRELIN.Device.DataItemList<XAL, RNH>, TNH, ICollection, IEnumerable
    {
        private UAL _messageCollection;

        public VAL(UAL mediaCollecionList)
        {
            this._messageCollection = mediaCollecionList;
        }

        private bool IsSameName(string name)
        {
            foreach (RNH row in (IEnumerable<RNH>)this)
            {
                XAL mediaFile = (XAL)row;
                // Equality with each item's JC is decided by RBL.I.
                if (RBL.I(mediaFile.JC, name))
                {
                    return true;
                }
            }
            return false;
        }

        private string GetSaveFileName(string name)
        {
            string ext = Path.GetExtension(name);
            string title = Path.GetFileNameWithoutExtension(name);
            string newName = title + ext;
            // A taken name is retried with EBL.I(2358) formatted from the title, a counter from 1
            // upward and the extension: for "a.txt" the candidates are the format applied to ("a",
            // 1, ".txt"), then ("a", 2, ".txt"), and so on until one is free.
            for (int i = 1; IsSameName(newName); ++i)
            {
                newName = string.Format(EBL.I(2358), title, i, ext);
            }
            return newName;
        }

        public RNH JB(string pathname)
        {
            string name = Path.GetFileName(pathname);
            name = YAL.EncodeXml(name, '_');
            // Builds the item without a backing entity, so JC's setter stores the path, title and
            // type only in the record.
            XAL folder = new XAL(this._messageCollection, (KSH)null, string.Empty);
            folder.JC = this.GetSaveFileName(name);
            this.Add(folder);
            return folder;
        }

        public RNH JB(KSH fileInfoEntity)
        {
            XAL mediaFile = new XAL(this._messageCollection, fileInfoEntity, string.Empty);
            this.Add(mediaFile);
            return mediaFile;
        }

        public RNH JB(string key, ZALRELIN.Device.MediaCategoryType type)
        {
            // The media category type is ignored.
            return this.JB(key);
        }        

        void TNH.Clear()
        {
            base.Clear();
        }

        bool TNH.UL(RNH row)
        {
            return base.Remove(row);
        }

        void TNH.RemoveAt(int index)
        {
            base.RemoveAt(index);
        }

        RNH TNH.this[int index]
        {
            get { return base[index]; }
        }
    }
}
