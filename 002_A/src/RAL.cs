/*
 * Lists app backup files from YAL's backup locations, grouped into UAL collections kept in an SAL
 * list. KB wraps SyncApps in an RLK response and calls FB on it before returning. Under a lock,
 * SyncApps clears the list, adds a collection for the first location, and walks every file that
 * PC.I() returns. It keeps the files whose extension matches one of six suffixes, each prefixed by
 * EBL.I(2109), and files each one into a collection keyed by its parent path, creating that collection on
 * first use. For the backup categories, BB reuses the last result when the state is OK and
 * re-syncs otherwise.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace A
{
   internal class RAL : QNH, YMH, WJK, UJK, QJK, TJK, IJH
   {
      private YAL _deviceDataProvider;
      private SAL _mediaCollecionList;
      private int _syncRequestId;
      protected RJK _state;

      /// <summary>
      /// These six suffixes are both the filter applied by IsBackupFile and the list that GB
      /// returns.
      /// </summary>
      private List<string> _namesList = new List<string>
                                        {
                                            EBL.I(3652),
                                            EBL.I(3659),
                                            EBL.I(3666),
                                            EBL.I(3673),
                                            EBL.I(3680),
                                            EBL.I(3687)
                                        };
      /// <summary>
      /// Serialises SyncApps runs, so the clearing and refilling of one run cannot interleave with
      /// another.
      /// </summary>
      private object _syncRoot = new object();      
      public RAL(YAL eventDataProvider)
      {
         this._deviceDataProvider = eventDataProvider;
         this._mediaCollecionList = new SAL(this);
      }

      private bool IsBackupFile(string path)
      {
         bool ret = false;
         string ext2 = System.IO.Path.GetExtension(path);
         foreach (string ext in this._namesList)
         {
            // Case-insensitive match of the extension, which includes its leading dot, against the
            // prefix plus each suffix; the first match ends the loop.
            if (0 == string.Compare(ext2, EBL.I(2109) + ext, true))
            {
               ret = true;
               break;
            }
         }         
         return ret;
      }
      /// <summary>
      /// Gets the item list.
      /// </summary>
      /// <value></value>
      public virtual UNH PS
      {
         get
         {
            return this._mediaCollecionList;
         }
      }      

      /// <summary>
      /// Gets the count.
      /// </summary>
      /// <value></value>
      public virtual int PK
      {
         get
         {
            int count = 0;
            // Adds up the item counts of every collection, including the collection for the first
            // location, and traces the total.
            foreach (SNH item in (IEnumerable<SNH>)this._mediaCollecionList)
            {
               UAL undoCol = (UAL)item;
               count += undoCol.IT.Count;
            }
            Trace.WriteLine(string.Format(EBL.I(3396), count));
            return count;
         }
      }

      /// <summary>
      /// Gets the EventDataProvider that can manages the items.
      /// </summary>
      /// <value></value>
      public YAL GZ
      {
         get
         {
            return this._deviceDataProvider;
         }
      }

      /// <summary>
      /// Creates the item.
      /// </summary>
      /// <param name="state">The state.</param>
      /// <param name="context">The context.</param>
      /// <returns></returns>
      public MMK AB(BKK state, object context)
      {
         return null;
      }

      public MMK BB(ZMH category, BKK obs, object whatever)
      {
         switch (category)
         {
            case ZMH.Backup:
            case ZMH.BackupItem:
               // When the last run succeeded, a GMK with true is returned and nothing re-syncs;
               // any other state (Running, Failed or never run) triggers KB.
               if (this.SyncState == RJK.OK)
               {
                  return new GMK(true, obs, whatever);
               }
               else
               {
                  return this.KB(obs, whatever);
               }               
            case ZMH.CommonAppStorage:
               // AB always returns null, so this category yields a null response.
               return this.AB(obs, whatever);
            default:
               // Any other category throws.
               throw new ArgumentOutOfRangeException(EBL.I(1));
         }
      }

      public MMK CB(ZMH category, BKK obs, object whatever)
      {
         return null;
      }

      public MMK LB(BKK state, DKK dir, object args)
      {
         return null;
      }

      public VJK OB
      {
         get { return VJK.CommonAppStorage; }
      }

      public MMK LB(BKK state, object args)
      {
         return null;
      }

      /// <summary>
      /// Gets the context list.
      /// </summary>
      /// <value></value>
      public string[] GB
      {
         get { return this._namesList.ToArray(); }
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
      /// Gets the sync version.
      /// </summary>
      /// <value>The sync version.</value>
      public int SyncVersion
      {
         get { return this._syncRequestId; }
      }

      public SJK PB
      {
         get { return SJK.CommonAppStorage; }
      }

      public OIH HB
      {
         get { return MYH.AB(this._deviceDataProvider.NC.ScreenSize, (ZALRELIN.Device.MediaType)2, UFE.BigApplication); }
      }

      public JJH IB
      {
         get { return JJH.Application; }
      }

      protected bool SyncApps(RLK data, object state)
      {
         bool ret = false;
         lock (this._syncRoot)
         {
            // The list is emptied before the state becomes Running, so PK reports zero while the
            // rebuild is in progress.
            this._mediaCollecionList.ListClear();
            this._state = RJK.Running;
            if (null != this._deviceDataProvider.PC.I)
            {
               if (this._deviceDataProvider.PC.I.Count > 0)
               {
                  KQH fileInfoEntity = this._deviceDataProvider.PC.I[0];
                  // The list was just cleared, so the collection for the first location (its path
                  // plus EBL.I(3429), category Application) is created fresh on every run.
                  UAL mediaColl = (UAL)this._mediaCollecionList.GZ(fileInfoEntity.I + EBL.I(3429), QJH.Application);
                  mediaColl.YQ();
                  Trace.WriteLine(string.Format(EBL.I(3444), UCL.I(0)));
                  // Success depends only on at least one location existing; files that fail the
                  // filter or produce no item do not change it.
                  ret = true;
                  List<KQH> contactList = this._deviceDataProvider.PC.I();
                  foreach (KQH file in contactList)
                  {
                     if (this.IsBackupFile(file.BB))
                     {
                        // Files sharing the same parent path are gathered into one collection,
                        // found by case-insensitive path lookup and created only when that lookup
                        // fails.
                        UAL undoColl = (UAL)this._mediaCollecionList.UD(file.Parent.I);
                        if (null == undoColl)
                        {
                           undoColl = (UAL)this._mediaCollecionList.GZ(file.Parent.I, QJH.None);
                        }
                        // When VCL.I returns null, no item is added, but the collection is still
                        // accepted and committed.
                        KSH undoItem = VCL.I(file);
                        if (null != undoItem)
                        {
                           undoColl.IT.JB(undoItem);
                        }
                        undoColl.IT.AcceptChanges();
                        undoColl.YQ();
                     }
                  }
                  Trace.WriteLine(string.Format(EBL.I(3547), UCL.I(0)));
               }
            }
            if (ret)
            {
               this._state = RJK.OK;
            }
            else
            {
               this._state = RJK.Failed;
            }
            // Advances after every run, successful or not.
            _syncRequestId++;            
         }
         return ret;
      }

      public MMK KB(BKK state, object args)
      {
         RLK resp = new RLK(new DLK(this.SyncApps), null, state, args);
         // The result of FB is discarded; callers learn the outcome from SyncState.
         bool ret = resp.FB();
         return resp;
      }
   }
}
