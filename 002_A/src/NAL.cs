/*
 * Wraps one message thread record (id, numbers, snippet, time, counts and read flag) as a
 * browsable item tied to the JAL event data provider. Every constructor creates an LAL metadata
 * object for the item. The constructors either adopt an existing record or fill the record's
 * fields from supplied values. Times are converted through OXK.I on write and OXK.Z on read.
 * Committing through YQ also accepts pending metadata changes, and the sync entry points return an
 * immediate GMK without doing any work.
 */
using System;
using ZALRELIN.Device.BlackBerry.Serialization;

namespace A
{
   internal class NAL : VVD<MsgThreadRecord>, OOH, XVD, ANH, YJK
   {
      private  JAL _deviceDataProvider;

        private LAL _metadata;

        private bool _IsPhoneApp;


      internal NAL(JAL eventDataProvider, MsgThreadRecord r)
      {
         this._deviceDataProvider = eventDataProvider;
         base.AQ = r;
         this._metadata = new LAL(this);
      }

      internal NAL(JAL eventDataProvider,
                          int threadId,
                          string[] eventNumbers,                          
                          DateTime lastMsgTime)
      {
         this._deviceDataProvider = eventDataProvider;
         this._metadata = new LAL(this);

         // These writes need AQ to already hold a record before the constructor body runs, because
         // no record is passed in here.
         this.AQ.Id = threadId;
         this.AQ.Numbers = eventNumbers;
         this.AQ.Time = OXK.I(lastMsgTime);
      }

      internal NAL(JAL eventDataProvider,
                    int threadId,                          
                    string efamily,                          
                    int normalizedType,                          
                    string senderdisplay,
                    string msgSnippet,
                    DateTime lastMsgTime)
         : this(eventDataProvider, threadId, efamily, normalizedType, senderdisplay, msgSnippet, lastMsgTime, false)
      {
      }

      internal NAL(JAL eventDataProvider,
                          int threadId,                          
                          string efamily,                          
                          int normalizedType,                          
                          string senderdisplay,
                          string msgSnippet,
                          DateTime lastMsgTime, bool IsPhoneApp)
      {
         this._deviceDataProvider = eventDataProvider;
         // Only this constructor sets the flag; the other constructors leave it false, and that is
         // what GZ reports.
         this._IsPhoneApp = IsPhoneApp;
         this._metadata = new LAL(this);

         this.AQ.Id = threadId;
         this.AQ.Snippet = msgSnippet;
         this.AQ.Time = OXK.I(lastMsgTime);

         string displayName = senderdisplay;
         if (string.IsNullOrEmpty(displayName))
         {
            if (!string.IsNullOrEmpty(efamily))
            {
               FLH c = eventDataProvider.GZ.ZB.PO.XE(efamily);
               if (c != null)
               {
                  normalizedType = ((ANH)c).WC;
                  displayName = c.NF;
               }
            }
         }
         this.AQ.DisplayName = displayName;
         // Numbers always holds exactly one entry, the efamily value as passed, whatever the
         // display-name lookup above found.
         this.AQ.Numbers = new string[]{efamily};
      }

      public override void YQ()
      {
         // The base commit runs first and the metadata is accepted after it, so metadata edits are
         // committed together with the record.
         base.YQ();
         this.IT.AcceptChanges();
      }

      public MMK KB(BKK state, object args)
      {
         // Builds a GMK from the caller's state and args and passes the false flag unchanged; no
         // work is started.
         return new GMK(false, state, args);
      }

      public MMK LB(DKK dir, object args)
      {
         return new GMK(false, dir, args);
      }

      public ROH PM(string table, string name, SOH context, BKK state, out MMK response)
      {
         // Always yields no item and a null response.
         response = null;
         return null;
      }

      internal JAL EventDataProvider
      {
         get
         {
            return this._deviceDataProvider;
         }
      }

      /// <summary>
      /// 事件ID
      /// </summary>
      public int WC
      {
         get
         {
            return this.AQ.Id;
         }
         internal set
         {
            this.AQ.Id = value;
         }
      }

      /// <summary>
      /// 消息数
      /// </summary>
      public int DO
      {
         get
         {
            return this.AQ.MessageCount;
         }
         set
         {
            this.AQ.MessageCount = value;
         }
      }

      /// <summary>
      /// 信息未阅的消息数
      /// </summary>
      public int EO
      {
         get
         {
            return this.AQ.UnReadCount;
         }
         set
         {
            this.AQ.UnReadCount = value;
         }
      }

      /// <summary>
      /// 最新消息的摘要
      /// </summary>
      public string FO
      {
         get { return this.AQ.Snippet; }
         set { this.AQ.Snippet = value; }
      }

      /// <summary>
      /// 最新消息的时间
      /// </summary>
      public DateTime WN
      {
         // The record stores the converted form, so every read goes through OXK.Z and every write
         // through OXK.I; the record never holds the DateTime itself.
         get { return OXK.Z(this.AQ.Time); }
         set { this.AQ.Time = OXK.I(value); }
      }

      /// <summary>
      /// 是否信息都已经阅读
      /// </summary>
      public bool GO
      {
         get { return this.AQ.AllRead; }
         set { this.AQ.AllRead = value; }
      }

      /// <summary>
      /// 电话号码
      /// </summary>
      public string[] HO
      {
         get
         {
            // Returns the record's own array, so element changes made by callers land directly in
            // the record.
            return this.AQ.Numbers;
         }
      }

      public string IC
      {
         get
         {
            return this.AQ.DisplayName;
         }
      }

      public LAL IT
      {
         get { return this._metadata; }
      }

      MOH OOH.IT
      {
         get { return this._metadata; }
      }
      public bool GZ
      {
         get { return _IsPhoneApp; }
      }
      public VOH[] IO
      {
         // Always null.
         get { return null; }
      }
   }
}
