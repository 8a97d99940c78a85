/*
 * Holds one storage location's figures as an FPH progress object: total, used and available bytes,
 * a category, a path and an enabled flag. FB sets all of them at once and derives the available
 * figure. The single setters overwrite one figure without recomputing the others.
 */
using System;

namespace A
{
   internal class QAL : FPH
   {
      private long _total;
      private long _used;
      private long _available;
      private CJH _category;
      private string _path = string.Empty;
      private bool _IsEnable;

      public QAL()
      { 
      }

      public QAL(CJH category, string path)
      {
         this._category = category;
         this._path = path;
      }

      public void FB(CJH category, long total, long availableLength, string path)
      {
         this._category = category;
         // Negative inputs are clamped to zero before available is derived: total 1000 and
         // availableLength 300 give used 300 and available 700, and a total of -5 becomes 0. When
         // used exceeds total, available goes negative, for example total 100 and used 150 give
         // -50.
         this._total = Math.Max(0, total);
         this._used = Math.Max(0, availableLength);
         this._available = this._total - this._used;
         this._path = path;
      }

      /// <summary>
      /// Gets the total.
      /// </summary>
      /// <value>The total.</value>
      public long I
      {
         get { return this._total; }
         set { this._total = value; }
      }

      /// <summary>
      /// Gets the used.
      /// </summary>
      /// <value>The used.</value>
      public long Z
      {
         get { return this._used; }
         set { this._used = value; }
      }

      /// <summary>
      /// Gets the available.
      /// </summary>
      /// <value>The available.</value>
      public long AB
      {
         get { return this._available; }
         set { this._available = value; }
      }

      /// <summary>
      /// Gets the category.
      /// </summary>
      /// <value></value>
      public CJH BB
      {
         get { return this._category; }
      }

      /// <summary>
      /// Gets the path.
      /// </summary>
      /// <value>The path.</value>
      public string CB
      {
         get { return this._path; }
         set { this._path = value; }
      }

      /// <summary>
      /// Gets the progress info.
      /// </summary>
      /// <value>The progress info.</value>
      public GPH DB
      {
         // Always returns the default GPH value.
         get { return default(GPH); }
      }

      public bool EB
      {
         get { return _IsEnable; }
         set { _IsEnable = value; }
      }
   }
}
