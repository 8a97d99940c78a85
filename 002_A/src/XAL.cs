/*
 * Represents one backed-up file shown as a media item in a UAL collection. Its WAL record carries
 * descriptive fields. Most identity properties (path, name, extension, size, key) are read from
 * the KSH backing entity when one exists and fall back to the record or to empty values otherwise.
 * EC copies the backup file to a local destination, YB writes a thumbnail, WB pulls a local file
 * into the backup through a new entity, and LB commits modified items. Each of these returns an
 * RLK response; WB and LB also call FB on it. A successful WB write commits the owning
 * collection's list and then the collection.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;

namespace A
{
    internal class XAL : VVD<XAL.WAL>,
                           RNH,
                           ZIH, YIH, XIH, WIH, XVD, YJK, BJH, DNH, AJH
    {
        internal class WAL : WVD
        {
           public Size ThumbSize;
           public long MediaFileId;
           public string Title;
           public string Path;
           public string Type;
           public string FileName;
           public double Duration;
           public long Bytes;
           public string ProhibitedReasonDetail;
           public CJH Provider;
           public ZALRELIN.Device.MediaType MediaType;
           public ZALRELIN.Device.MediaCategoryType MediaCategoryType;
           public DateTime CreationDate;
           public DateTime LastWriteDate;
           public string Album;
           public string Artist;
           public string Chapter;
           public int Track;

           public WAL()
           {
              this.ThumbSize = default(Size);
              this.ProhibitedReasonDetail = string.Empty;
              this.Provider = CJH.Phone;
              this.MediaType = (ZALRELIN.Device.MediaType)1;
              this.MediaCategoryType = (ZALRELIN.Device.MediaCategoryType)2;
           }

           public WAL(string path, long id)
           {
              this.ThumbSize = default(Size);
              this.ProhibitedReasonDetail = string.Empty;
              this.Provider = CJH.Phone;
              this.MediaType = (ZALRELIN.Device.MediaType)1;
              this.MediaCategoryType = (ZALRELIN.Device.MediaCategoryType)2;
              this.MediaFileId = id;
              this.Title = System.IO.Path.GetFileNameWithoutExtension(path);
              this.Path = path;
              this.FileName = System.IO.Path.GetFileName(path);
              // The extension loses its dot, so "c:\x\song.mp3" gives Type "mp3", Title "song" and
              // FileName "song.mp3".
              this.Type = System.IO.Path.GetExtension(path).TrimStart('.');

              // FileInfo.Length throws FileNotFoundException when nothing exists at the path, so
              // this constructor needs an existing local file.
              FileInfo fi = new FileInfo(path);
              this.Bytes = fi.Length;
              this.CreationDate = fi.CreationTime;
              this.LastWriteDate = fi.LastWriteTime;
           }
        }

        private UAL _mediaColl;
        private DJH _mediaContext;
      private KSH _fileInfo;

        public XAL(UAL mediaColl, int id, string path)
        {
            this._mediaColl = mediaColl;
           // The int id is widened into the record's long MediaFileId.
           this.AQ = new WAL(path, id);
        }

        public XAL(UAL mediaColl, KSH fileInfo, string path)
        {
            this._mediaColl = mediaColl;
          this._fileInfo = fileInfo;
          this.AQ = new WAL();
         if (null != fileInfo)
         {
            this.AQ.Title = System.IO.Path.GetFileNameWithoutExtension(((KQH)this._fileInfo).BB);
            this.AQ.Path = ((KQH)this._fileInfo).BB;
            this.AQ.FileName = ((KQH)this._fileInfo).I;
            // Replacing the dot with a space and then calling TrimStart with an empty array strips
            // leading whitespace, so ".mp3" becomes " mp3" and then "mp3".
            this.AQ.Type = System.IO.Path.GetExtension(this.AQ.Path).Replace('.', ' ').TrimStart(new char[0]);
         }
        }

        protected virtual bool MR(RLK data, object state)
        {
            if (base.BU == YVD.Modified)
            {
                // A modified item's backing entity, when it has one, gets I(); the result is
                // ignored and the item is committed afterwards.
                bool ret = this._fileInfo != null && this._fileInfo.I();
                this.YQ();
            }
            return true;
        }

        private void OpnMULObserverDeal(object sender, CKK ae)
        {
            if (ae.IB == AKK.Update)
            {
                this.YQ();
            }
        }

        public MMK LB(DKK dir, object state)
        {
            HWD resp = new HWD(new DLK(this.MR), null, new BKK(this.OpnMULObserverDeal), state, dir, (XVD)this);
            bool ret = ((RLK)resp).FB();
            return resp;
        }

        public MMK WB(ZYJ pathname, BKK state, object whatever)
        {
            // The local source path travels as the response state, which SyncMedia casts back to
            // ZYJ.
            RLK resp = new RLK(new DLK(this.SyncMedia), pathname, state, whatever);
            resp.FB();
            return resp;
        }

        private bool SaveThumbnail(RLK data, object state)
        {
            bool ret = false;
            VYJ pathname = (VYJ)state;
            uint bufferSize = 271360;
            // When LDL.I yields no stream, nothing is written and the step reports false.
            Stream dataStream = LDL.I;
            if (dataStream != null)
            {
                try
                {
                    using (Stream dst = pathname.QB(FileOptions.None))
                    {
                        byte[] buffer = new byte[bufferSize * 2];
                        int length;
                        do
                        {
                            length = dataStream.Read(buffer, 0, (int)bufferSize * 2);
                            dst.Write(buffer, 0, length);
                        }
                        while (length > 0);
                        dst.Close();
                        dataStream.Dispose();
                        ret = true;
                    }
                }
                catch (Exception e)
                {
                    if (null != dataStream)
                    {
                        dataStream.Dispose();
                    }
                    string emsg = e.ToString();
                    Trace.WriteLine(EBL.I(3724) + emsg);
                    // Failures are traced and rethrown here, whereas CopyToFile traces them and
                    // returns false.
                    throw e;
                }
            }
            return ret;
        }

        public MMK YB(VYJ pathname, Size sz, BKK state, object whatever)
        {
            // Unlike WB, the response is only created here; SaveThumbnail runs when the caller
            // runs it.
            RLK resp = new RLK(new DLK(this.SaveThumbnail), pathname, state, whatever);
            return resp;
        }

        public MMK XB(ZYJ pathname, BKK state, object whatever)
        {
            // Always throws.
            throw new NotSupportedException();
        }

        public MMK EC(VYJ pathname, BKK state, object whatever)
        {
            RLK resp = new RLK(new DLK(this.CopyToFile), pathname, state, whatever);
            return resp;
        }

        private bool CopyToFile(RLK context, object state)
        {
            bool ret = false;
            VYJ pathname = (VYJ)state;
            // Each read asks for twice this size, 542720 bytes.
            uint bufferSize = 271360;
            // The source stream is opened from the backing entity using the running response as
            // context.
            Stream src = this._fileInfo.I(context);
            try
            {
                using (Stream dst = pathname.QB(FileOptions.None))
                {
                    byte[] buffer = new byte[bufferSize * 2];
                    int length;
                    do
                    {
                        // The loop ends when Read returns 0; the final Write of zero bytes writes
                        // nothing.
                        length = src.Read(buffer, 0, (int)bufferSize * 2);
                        dst.Write(buffer, 0, length);
                    }
                    while (length > 0);
                    dst.Close();
                    src.Dispose();
                    ret = true;
                }
            }
            catch (Exception e)
            {
                if (null != src)
                {
                    src.Dispose();
                }
                string emsg = e.ToString();
                // Errors are traced and swallowed, so the caller sees only a false result.
                Trace.WriteLine(EBL.I(3791) + emsg);
            }
            return ret;
        }

        private bool SyncMedia(RLK data, object state)
        {
            bool ret = false;
            ZYJ pathname = (ZYJ)state;
            // The backup store is reached through the collection, then its RAL, then YAL.
            if (this._mediaColl.GZ.GZ.PC != null)
            {
                if (this.AQ.Path.Length > 0)
                {
                    KSH myFileInfoEntity = this._mediaColl.GZ.GZ.PC.Z(this._mediaColl.NC);
                    if (myFileInfoEntity == null)
                    myFileInfoEntity = this._mediaColl.GZ.GZ.PC.I(this._mediaColl.NC);
                    using (Stream src = pathname.PB(FileOptions.None))
                    {
                        // The new entity replaces the old one, so after a sync the path, name,
                        // size and key properties read from it.
                        this._fileInfo = new KSH(((KQH)myFileInfoEntity).I, (KQH)myFileInfoEntity, this.AQ.Path, (string)null, LQH.Backup);
                        // Writes the local stream into the backup through the new entity, passing
                        // the running response along.
                        ret = this._fileInfo.I(data, src);
                    }
                }
            }
            if (ret)
            {
                // The owning collection's list and the collection itself are committed only after
                // a successful write.
                this._mediaColl.IT.AcceptChanges();
                this._mediaColl.YQ();
            }
            return ret;
        }

        #region IStreamium Members

        public Stream FC(PUK category, FileOptions fileOptions)
        {
          if (category == PUK.MediaThumbnail)
          {
             // Only the MediaThumbnail category is served, from the backing entity; every other
             // category returns null.
             return this._fileInfo.I(ZCL.I);
          }
          return null;
        }
        #endregion

      public Size SK
      {
         get
         {
            ulong lowPart = 0, highPart = 0;
            return new Size((int)lowPart, (int)highPart);
         }
      }

       /// <summary>
       /// Gets the Duration.
       /// </summary>
       /// <value></value>
      public double RK
      {
         get
         {
            ulong lowPart = 0;
            return lowPart / (double)1000d;
         }
      }

      public string DD
      {
          get
          {
              return this.AQ.ProhibitedReasonDetail;
          }
      }

      public string UK
      {
          get { return AQ.Album; }
          set { AQ.Album = value; }
      }

      public string VK
      {
          get { return AQ.Artist; }
          set { AQ.Artist = value; }
      }

      public string WK
      {
          get { return AQ.Chapter; }
          set { AQ.Chapter = value; }
      }

      public int XK
      {
          get { return AQ.Track; }
          set { AQ.Track = value; }
      }

        public string GC
        {
            get
            {
                if (null != _fileInfo)
                {
                   // Prefers the backing entity's path over the stored title.
                   return System.IO.Path.GetFileNameWithoutExtension(((KQH)_fileInfo).BB);
                }
                return AQ.Title;
            }
            set { this.AQ.Title = value; }
        }

        public string JC
        {
            get
            {
                if (null != this._fileInfo)
                {
                    // The getter never reads the record: it returns the entity's path, or null
                    // when there is no entity, even after a value has been set.
                    return ((KQH)this._fileInfo).BB;
                }
                return null;
            }
            set
            {
                // The setter writes only the record, deriving Type the same way as the constructor
                // and Title from the path.
                this.AQ.Path = value;
                this.AQ.Type = System.IO.Path.GetExtension(this.AQ.Path).Replace('.', ' ').TrimStart(new char[0]);
                this.AQ.Title = System.IO.Path.GetFileNameWithoutExtension(this.AQ.Path);
            }
        }

        public string NC
        {
            get
            {
                if (null != this._fileInfo)
                {
                    // The entity's name wins over the record's FileName.
                    return ((KQH)this._fileInfo).I;
                }
                return this.AQ.FileName;
            }
            set { this.AQ.FileName = value; }
        }

        public string LC
        {
            get
            {
               if (null != this._fileInfo && !string.IsNullOrEmpty(((KQH)this._fileInfo).BB))
               {
                  return System.IO.Path.GetExtension(((KQH)this._fileInfo).BB).Replace('.', ' ').TrimStart(new char[0]);
               }
               return string.Empty;
            }
        }

        public long SC
        {           
            get
            {
                if (this._fileInfo != null)
                {
                    // Size comes from the backing entity; without one it is 0.
                    return this._fileInfo.I;
                }
                return 0;
            }
        }

        public DateTime PC
        {
            get { return this.AQ.CreationDate; }
        }

        public DateTime BD
        {
            get { return this.AQ.LastWriteDate; }
        }

        public CJH CD
        {
            get { return this.AQ.Provider; }
        }

        public ZALRELIN.Device.MediaType AD
        {
            get { return this.AQ.MediaType; }
        }

        public DJH XC
        {
            get { return this._mediaContext; }
        }

        public ZALRELIN.Device.MediaCategoryType TK
        {
            get { return this.AQ.MediaCategoryType; }
        }

      public string WC
      {
            get
            {
                if (null != this._fileInfo)
                {
                    // The key is the entity's AB, or null when there is no entity; the explicit
                    // DNH member below returns the same value as an object.
                    return ((KQH)this._fileInfo).AB;
                }
                return null;
            }
      }

      object DNH.WC
      {
          get
          {
              if (null != this._fileInfo)
              {
                  return ((KQH)this._fileInfo).AB;
              }
              return null;              
          }
      }
    }
}
