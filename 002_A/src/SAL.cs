/*
 * Keeps the list of UAL collections belonging to one RAL and finds them by path or by category.
 * Path lookups compare NC case-insensitively under the current culture, and the first match wins.
 * GZ always appends a new collection, while JB adds one only when the path is absent, first
 * rewriting the path against the provider's backup locations. Every addition is committed with
 * AcceptChanges, and the UNH members forward to the base list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace A
{
   internal class SAL : ZALRELIN.Device.DataItemList<UAL, SNH>, UNH, ICollection, IEnumerable
   {
      private RAL _filesystemDataProvider;

      public SAL(RAL filesystemDataProvider)
      {
         this._filesystemDataProvider = filesystemDataProvider;
      }

      public SNH GZ(string path, QJH category)
      {
         UAL mediaCollecionList = new UAL(this._filesystemDataProvider, path, category);
         // There is no duplicate check, so two calls with the same path create two collections and
         // UD returns the earlier one.
         this.Add(mediaCollecionList);
         base.AcceptChanges();
         return mediaCollecionList;
      }

      public SNH JB(string path, QJH category)
      {
         UAL mediaCollecionList = (UAL)UD(path);
         if (null == mediaCollecionList)
         {
            // JB needs at least one backup location, because it always reads index 0.
            KQH p = this._filesystemDataProvider.GZ.PC.I[0];
            if (string.IsNullOrEmpty(path))
            {
               // A null or empty path becomes the first location's path plus EBL.I(3429), the same
               // path RAL gives its first collection.
               path = p.I + EBL.I(3429);
            }
            else
            {
               bool has = false;
               string name = Path.GetFileName(path);            
               string tempPath = path;
               // Takes the leading part of the path that matches each location's length: with
               // location "C:\B" (4 characters) and path "C:\B\x\y", tempPath is "C:\B". The
               // comparison below is culture-based and case-sensitive.
               foreach (KQH testPath in this._filesystemDataProvider.GZ.PC.I)
               {
                  tempPath = path.Length > testPath.I.Length ? path.Substring(0, testPath.I.Length) : path;
                  if (0 == string.Compare(tempPath, testPath.I))
                  {
                     has = true;
                     break;
                  }
               }
               // Without a matching location, the path is rebuilt under the first location from
               // EBL.I(3694) and the file name; any folders between the prefix and the name are
               // dropped.
               if (!has)
               {
                  path = HBL.I(p.I, EBL.I(3694), name);
               }
               else
               {
                  string midName = EBL.I(3711);
                  // Under a matching location, EBL.I(16) is used as the middle part when the file
                  // name equals EBL.I(3711), and EBL.I(3694) otherwise.
                  if (0 == string.Compare(midName, name))
                  {
                     path = HBL.I(tempPath, EBL.I(16), name);
                  }
                  else
                  {
                     path = HBL.I(tempPath, EBL.I(3694), name);
                  }
               }
            }
            mediaCollecionList = (UAL)UD(path);
            if (null == mediaCollecionList)
            {
               mediaCollecionList = new UAL(this._filesystemDataProvider, path, category);
               this.Add(mediaCollecionList);
               base.AcceptChanges();
            }
         }
         return mediaCollecionList;
      }

      public SNH UD(string path)
      {
         foreach (SNH mediaCollecionList in (IEnumerable<SNH>)this)
         {
            if (string.Equals(((OJH)mediaCollecionList).NC, path, StringComparison.CurrentCultureIgnoreCase))
            {
               return mediaCollecionList;
            }
         }
         return null;
      }

      public UAL UD(QJH category)
      {
         foreach (SNH item in (IEnumerable<SNH>)this)
         {
            UAL mc = (UAL)item;
            if (mc.Category == category)
            {
               return mc;
            }
         }
         return null;
      }

      public SNH JT
      {
         // Always null.
         get { return null; }
      }

      #region IAppList Members

      void UNH.Clear()
      {
         base.Clear();
      }

      bool UNH.UL(SNH path)
      {
         return base.Remove(path);
      }

      void UNH.RemoveAt(int index)
      {
         base.RemoveAt(index);
      }

      SNH UNH.this[int index]
      {
         get { return base[index]; }
      }
      #endregion
   }
}
