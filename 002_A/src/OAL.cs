/*
 * Reports storage figures for the backup locations known to YAL. A sync step reads the first one
 * or two entries of PC.I and loads their total and used lengths into QAL objects exposed as FPH
 * progress. KB only wraps SyncStorage in an RLK response and does not call FB on it. Each run sets
 * the sync state to OK or Failed, refreshes the name prefix and advances the request counter.
 */
using System;

namespace A
{
   internal class OAL : EPH, QJK
   {
      private YAL _deviceDataProvider;
        private string _filter = string.Empty;
        private QAL _storageArgs;
        private QAL _phoneArgs;
        private QAL _simArgs;   
        private int _syncRequestId;
        protected RJK _state;

      public OAL(YAL eventDataProvider)
      {
         this._deviceDataProvider = eventDataProvider;
         this._storageArgs = new QAL();
         this._phoneArgs = new QAL();
         this._simArgs = new QAL();
      }

      internal void HZ()
      {
      }

      /// <summary>
      /// Gets the storage progress.
      /// </summary>
      /// <value></value>
      public FPH VC
      {
         get { return this._storageArgs; }
      }

      /// <summary>
      /// Gets the phone storage progress: the first storage entry.
      /// </summary>
      /// <value></value>
      public FPH XO
      {
         get { return this._phoneArgs; }
      }

      /// <summary>
      /// Gets the sim progress: the second storage entry, when there are exactly two.
      /// </summary>
      /// <value></value>
      public FPH YO
      {
         get { return this._simArgs; }
      }

      /// <summary>
      /// Occurs when progress changed.
      /// </summary>
      public event EventHandler ZO;

      private bool SyncStorage(RLK data, object state)
      {
         bool ret = false;            
         if (this._deviceDataProvider.PC.I != null)
         {
              if (this._deviceDataProvider.PC.I.Count > 0)
              {
                  JSH fileInfoEntity = this._deviceDataProvider.PC.I[0];
                  long length = (long)fileInfoEntity.Z;
                  long allLen = (long)fileInfoEntity.I;
                  this._phoneArgs.EB = true;
                  this._phoneArgs.FB(CJH.Storage, allLen, length, ((KQH)fileInfoEntity).I);
                  // The second entry is read only when there are exactly two; with three or more
                  // only the first is used.
                  if (this._deviceDataProvider.PC.I.Count == 2)
                  {
                      fileInfoEntity = this._deviceDataProvider.PC.I[1];
                      length = (long)fileInfoEntity.Z;
                      allLen = (long)fileInfoEntity.I;
                      this._simArgs.EB = true;
                      this._simArgs.FB(CJH.Sim, allLen, length, ((KQH)fileInfoEntity).I);
                  }
                  ret = true;
              }
         }

         
          // The prefix is recomputed on every run, whatever the outcome, and GZ appends
          // EBL.I(2381) to it.
          this._filter = CIH.I(this);
            if (ret)
            {
                this._state = RJK.OK;
            }
            else
            {
                this._state = RJK.Failed;
            }
            // The counter advances on both success and failure, so it counts runs rather than
            // successful syncs.
            ++this._syncRequestId;
            return ret;
      }

      public MMK KB(BKK state, object args)
      {
         // Nothing runs here; SyncStorage executes only when the returned response is run.
         RLK resp = new RLK(new DLK(this.SyncStorage), null, state, args);
         return resp;
      }

      /// <summary>
      /// Gets the sync state.
      /// </summary>
      /// <value>The sync state.</value>
      public RJK SyncState
      {
         get { return this._state; }
      }

      /// <summary>
      /// Gets the type.
      /// </summary>
      /// <value>The type.</value>
      public SJK PB
      {
         get
         {
            return SJK.BackupItem;
         }
      }

      public int SyncVersion
      {
         get
         {
            return _syncRequestId;
         }
      }

      /// <summary>
      /// Gets the name.
      /// </summary>
      /// <value></value>
      public string GZ
      {
         get
         {
            return this._filter + EBL.I(2381);
         }
      }
   }
}
