using System;
using System.Collections.Generic;
using System.Linq;
using ZALRELIN.Device;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace A
{
    [System.ComponentModel.DesignerCategoryAttribute("Code")]
    public class ETI : WTI
    {
        private PTI currentTask;
        private System.Collections.Generic.Dictionary<string, bool> accountTypesWithContacts;
        private System.Collections.Generic.Dictionary<int, bool> groupsWithContacts;
        private System.Collections.Generic.Dictionary<string, bool> accountTypesWithGroups;
        private System.Collections.Generic.Dictionary<string, RLH> sourceAccountTypes;
        private ELH targetFeatures;
        private string defaultAccountType;
        private string defaultAccountName;
        private bool batchMode;
        private int completedCount;
        private bool isMusicVideo;

        /// <summary>
        /// isMusicVideo is assigned after CopyPhoneTask runs. An override of that virtual method
        /// reading the field would therefore see false.
        /// </summary>
        public ETI(int level, LMH fsServiceModelLocal, LMH tsServiceModelLocal, KTI fileCopyTask, int itemCountResolved, bool isMusicVideo = false)
            : base(level, fsServiceModelLocal, tsServiceModelLocal, fileCopyTask)
        {
            targetFeatures = tsServiceModelLocal.ZB.SE;

            batchMode = false;
            hm = YQK.B;

            this.CopyPhoneTask(itemCountResolved);
            this.isMusicVideo = isMusicVideo;
        }

        /// <summary>
        /// Creates one PTI per contact, capped at the requested count and numbered from hc + 1. For
        /// example, 120 contacts with 100 requested give tasks numbered hc + 1 to hc + 100.
        /// </summary>
        protected virtual void CopyPhoneTask(int copyNumber)
        {
            int copyNum = copyNumber;
            int availableItemCount = (hi.ZB == null ? 0 : hi.ZB.PO.Count);
            int copyItemCount = Math.Min(availableItemCount, copyNum);
            base.Text = AWM.I(KVI.I(12231), KVI.I(6236));
            base.Total = copyItemCount;
            if (hi.ZB == null)
            {
                return;
            }
            int i = hc + 1;
            int num = 0;
            foreach (FLH pO in hi.ZB.PO)
            {
                if (num >= copyItemCount)
                {
                    break;
                }
                // The label falls back to the first BG value, then the first AG value. It stays
                // empty when both lists are empty.
                string FolderName = pO.NF;
                if (string.IsNullOrEmpty(FolderName))
                {
                    if (pO.BG.Count > 0)
                    {
                        FolderName = pO.BG[0].SG;
                    }
                    else if (pO.AG.Count > 0)
                    {
                        FolderName = pO.AG[0].SG;
                    }
                }
                PTI task = new PTI(this, i, FolderName, hc, pO);
                this.RunList.Add(task);
                i++;
                num++;
            }
        }

        public override void Z() 
        {
            base.State = XTI.Z;
            YMH dmgr = IXI.I(hj.ZB);
            if (dmgr != null)
            {
                ZMH mode= 0;
                if (hk.FB)
                {
                    mode = ZMH.D;
                }
                else if (isMusicVideo)
                {
                    mode = ZMH.B;
                }
                else
                {
                    mode = ZMH.C;
                }

                hl = dmgr.CB(mode, null, null);
                if (hl != null)
                {
                    ((ZALRELIN.Device.IAsyncTaskEvents)hl).StepChanged += new QNK(this.ExceptionHandle);
                    bool res = hl.FE();

                    this.hl = null;
                }
            }
            base.Z();
        }

        /// <summary>
        /// The order matters. Catalogues and account types must exist on the target before contacts
        /// map their ids. CacheSourceAccountTypes must run before CopyContacts, because
        /// GetAccountKind reads sourceAccountTypes. The process stops with false whenever hk.EB is
        /// set between steps.
        /// </summary>
        public override bool AB()
        {
            base.State = XTI.Z;
            YMH dmgr = IXI.I(hj.ZB);
            if (dmgr != null)
            {
                ZMH mode = 0;
                // This mode choice duplicates the one in Z, and hk.FB takes precedence over
                // isMusicVideo. The two must be kept in step.
                if (hk.FB)
                {
                    mode = ZMH.D;
                }
                else if (isMusicVideo)
                {
                    mode = ZMH.B;
                }
                else
                {
                    mode = ZMH.C;
                }

                hl = dmgr.BB(mode, null, null);
                if (hl != null)
                {
                    bool res = hl.FE();
                }
                hl = null;
            }
            base.State = XTI.AB;
            if (hk.EB)
            {
                return false;
            }
            this.CopyCatalogs();

            if (hk.EB)
            {
                return false;
            }
            this.CopyAccountTypes();

            if (hk.EB)
            {
                return false;
            }
            this.CacheSourceAccountTypes();
            this.SelectDefaultAccount();

            return this.CopyContacts();
        }

        /// <summary>
        /// One target entry is created per source entry from its WC, SH, GE, TH and NH, then TD
        /// copies the rest. Everything is saved by a single LB call, and nothing happens when BZI.I
        /// returns null.
        /// </summary>
        private void CopyCatalogs()
        {
            UJK fromFileContains = BZI.I(hj.ZB.XQ);
            if (fromFileContains != null)
            {
                foreach (object fc in hi.ZB.XQ)
                {
                    YKH fi = CZI.I(fc);

                    ZJK cci = IYI.I(hj.ZB.XQ.JB(fi.WC, fi.SH, fi.GE, fi.TH, fi.NH));
                    if (cci != null)
                    {
                        cci.TD(fi);
                    }
                }
                MMK resBmd = ((TJK)fromFileContains).LB(null, null);
                // hl holds the running operation only while FE runs, and is cleared afterwards.
                hl = resBmd;
                if (resBmd != null)
                {
                    resBmd.FE();
                }
                hl = null;
            }
        }
        private void CopyAccountTypes()
        {
            UJK wfColl = BZI.I(hj.ZB.WQ);
            if (wfColl != null)
            {
                foreach (RLH wf in hi.ZB.WQ)
                {
                    ZJK fw = IYI.I(hj.ZB.WQ.JB());
                    if (fw != null)
                    {
                        fw.TD(wf);
                    }
                }
                MMK resWfbmd = ((TJK)wfColl).LB(null, null);
                hl = resWfbmd;
                if (resWfbmd != null)
                {
                    bool fE = resWfbmd.FE();
                }
                hl = null;
            }
        }
        /// <summary>
        /// The first account type per GE wins, and later duplicates are ignored.
        /// </summary>
        private void CacheSourceAccountTypes()
        {
            sourceAccountTypes = new Dictionary<string, RLH>();
            foreach (RLH wf in hi.ZB.WQ)
            {
                if (!sourceAccountTypes.ContainsKey(wf.GE))
                {
                    sourceAccountTypes.Add(wf.GE, wf);
                }
            }
        }
        /// <summary>
        /// This is skipped when GD is YYD.G. The first target account type with OH set becomes the
        /// default, with the first entry as a fallback. If the target has none, the default stays
        /// empty and CopyContactFields keeps each contact's own account.
        /// </summary>
        private void SelectDefaultAccount()
        {
            if (hj.AC.GD != YYD.G)
            {
                foreach (RLH wf in hj.ZB.WQ)
                {
                    if (string.IsNullOrEmpty(defaultAccountType))
                    {
                        if (wf.OH)
                        {
                            defaultAccountType = wf.GE;
                            defaultAccountName = wf.MH;
                        }
                    }
                }
                if (string.IsNullOrEmpty(defaultAccountType))
                {
                    if (hj.ZB.WQ.Count > 0)
                    {
                        RLH wf = hj.ZB.WQ[0];

                        defaultAccountType = wf.GE;
                        defaultAccountName = wf.MH;
                    }
                }
            }
        }

        /// <summary>
        /// Groups are handled only when bit 1 of SE is set on both sides. With GD equal to YYD.G
        /// they are copied directly; otherwise MergeGroups builds them under the default account.
        /// </summary>
        private void CopyGroups()
        {
            VKH fsData = hi.ZB;
            VKH tsData = hj.ZB;
            CLH tsAccContainer = tsData.ZF;
            CLH fsAccContainer = fsData.ZF;
            if (((int)fsData.SE & 1) == 1)
            {
                if (((int)tsData.SE & 1) == 1)
                {
                    if (hj.AC.GD == YYD.G)
                    {
                        foreach (QLH targetAcc in fsAccContainer)
                        {
                            if (hk.EB)
                            {
                                return;
                            }
                            bool accExisted = !(tsAccContainer.UD(targetAcc.GE) == null);
                            if (!accExisted)
                            {
                                QLH foundAcc = tsData.ZF.JB(targetAcc.GE);
                                foundAcc.IF = targetAcc.IF;
                                foundAcc.JF = targetAcc.JF;
                            }
                        }
                        FUI.I(KVI.I(12268));
                        hl = ((TJK)tsData.ZF).LB(null, null);
                        if (hl != null)
                        {
                            hl.FE();
                            hl = null;
                        }
                    }
                    else
                    {
                        MergeGroups();
                    }
                }
            }
        }
        /// <summary>
        /// Appends the separator and folder once. For example, "A" with folder "B" gives "A" +
        /// separator + "B", and calling again with that result returns it unchanged, because the
        /// suffix match ignores case. An empty raw returns folderPath as it is.
        /// </summary>
        private string AppendFolder(string raw, string accType, string folderPath)
        {
            if (string.IsNullOrEmpty(raw))
            {
                return folderPath;
            }
            if (!string.IsNullOrEmpty(folderPath))
            {
                if (!raw.EndsWith(KVI.I(794) + folderPath, StringComparison.CurrentCultureIgnoreCase))
                {
                    return raw = raw + KVI.I(794) + folderPath;
                }
            }
            return raw;
        }
        /// <summary>
        /// An empty or unknown account type gives default(SLH).
        /// </summary>
        private SLH GetAccountKind(string accType)
        {
            if (string.IsNullOrEmpty(accType))
            {
                return default(SLH);
            }
            RLH wf = null;
            if (sourceAccountTypes.TryGetValue(accType, out wf))
            {
                return wf.NH;
            }
            return default(SLH);
        }
        /// <summary>
        /// An empty folderPath never matches, and the first group with a matching GE and IF wins.
        /// </summary>
        private QLH FindTargetGroup(string folderPath, string accType)
        {
            foreach (QLH acc in hj.ZB.ZF)
            {
                if (JUI.I(accType, acc.GE))
                {
                    if (!string.IsNullOrEmpty(folderPath))
                    {
                        if (JUI.I(acc.IF, folderPath))
                        {
                            return acc;
                        }
                    }                    
                }
            }
            return null;
        }
        /// <summary>
        /// Folder groups come first, then one target group for each source group that has contacts.
        /// The names of groups whose account kind is not SLH.B get the folder suffix. In batch mode
        /// the save operation is created but FE is not run here.
        /// </summary>
        private void MergeGroups()
        {
            AddFolderGroups();

            foreach (QLH sourceAcc in hi.ZB.ZF)
            {
                if (GroupHasContacts(sourceAcc.WC))
                {
                    string accType = sourceAcc.GE;
                    if (GetAccountKind(sourceAcc.IF) != SLH.B)
                    {
                        accType = AppendFolder(accType, sourceAcc.IF, sourceAcc.JF);
                    }
                    EnsureTargetGroup(accType);
                }
            }
            hl = ((TJK)hj.ZB.ZF).LB(null, null);
            if (!batchMode)
            {
                if (hl != null)
                {
                    hl.FE();                    
                }                
            }
            hl = null;                
        }

        /// <summary>
        /// The group is added only when no group with this name exists under the default account
        /// type, so repeated calls do not duplicate it. With an empty default account type nothing
        /// matches, so every call adds a group.
        /// </summary>
        private void EnsureTargetGroup(string accType)
        {
            bool flag = FindTargetGroup(defaultAccountType, accType) == null ? false : true;
            if (!flag)
            {
                QLH MT = hj.ZB.ZF.JB(accType);
                MT.IF = defaultAccountType;
                MT.JF = defaultAccountName;
            }
        }

        /// <summary>
        /// For each source account type that has contacts, a group named after MH is added if its
        /// groups hold no contacts. If its groups do hold contacts but some contacts are in none, a
        /// catch-all group named KVI.I(12357) plus the folder suffix is added instead. Kind SLH.B
        /// is skipped in both cases.
        /// </summary>
        private void AddFolderGroups()
        {
            foreach(RLH wf in hi.ZB.WQ)
            {
                if (AccountHasContacts(wf.GE))
                {
                    if (AccountHasGroups(wf.GE))
                    {
                        if (HasUngroupedContacts(wf))
                        {
                            if (wf.NH != SLH.B)
                            {
                                string accType = KVI.I(12357);
                                accType = AppendFolder(accType, wf.GE, wf.MH);
                                EnsureTargetGroup(accType);
                            }
                        }                        
                    }
                    else
                    {
                        if (wf.NH != SLH.B)
                        {
                            EnsureTargetGroup(wf.MH);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// True as soon as one contact of this account type has no group.
        /// </summary>
        private bool HasUngroupedContacts(RLH wf)
        {
            foreach (FLH fCntr in hi.ZB.PO)
            {
                if (JUI.I(fCntr.IF, wf.GE))
                {
                    if (fCntr.ZF.Count == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool HasSourceGroups(RLH wf)
        {
            foreach (QLH sourceAcc in hi.ZB.ZF)
            {
                if (JUI.I(sourceAcc.IF, wf.GE))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Results are cached per account type for the life of the instance. A null type returns
        /// false without caching, and an empty one caches false.
        /// </summary>
        private bool AccountHasGroups(string HG)
        {
            if (HG == null)
            {
                return false;
            }
            if (accountTypesWithGroups == null)
            {
                accountTypesWithGroups = new Dictionary<string, bool>();
            }
            if (accountTypesWithGroups.ContainsKey(HG))
            {
                return accountTypesWithGroups[HG];
            }
            foreach (QLH sourceAcc in hi.ZB.ZF)
            {
                if (!string.IsNullOrEmpty(HG))
                {
                    if (JUI.I(sourceAcc.IF, HG))
                    {
                        if (GroupHasContacts(sourceAcc.WC))
                        {
                            accountTypesWithGroups.Add(HG, true);
                            return true;
                        }
                    }
                }
            }
            accountTypesWithGroups.Add(HG, false);
            return false;
        }

        /// <summary>
        /// accType must not be null, because Dictionary lookups throw ArgumentNullException.
        /// Results are cached for the life of the instance.
        /// </summary>
        private bool AccountHasContacts(string accType)
        {
            if (accountTypesWithContacts == null)
            {
                accountTypesWithContacts = new Dictionary<string, bool>();
            }
            if (accountTypesWithContacts.ContainsKey(accType))
            {
                return accountTypesWithContacts[accType];
            }

            foreach(FLH fCntr in hi.ZB.PO)
            {
                if (!string.IsNullOrEmpty(accType))
                {
                    if (JUI.I(fCntr.IF, accType))
                    {
                        accountTypesWithContacts.Add(accType, true);
                        return true;
                    }
                }
            }
            accountTypesWithContacts.Add(accType, false);
            return false;
        }

        /// <summary>
        /// Results are cached per group id, and the first lookup scans every source contact.
        /// </summary>
        private bool GroupHasContacts(int accId)
        {
            if (groupsWithContacts == null)
            {
                groupsWithContacts = new Dictionary<int, bool>();
            }
            if (groupsWithContacts.ContainsKey(accId))
            {
                return groupsWithContacts[accId];
            }

            foreach(FLH fCntr in hi.ZB.PO)
            {
                if (fCntr.ZF.Contains(accId))
                {
                    groupsWithContacts.Add(accId, true);
                    return true;
                }
            }
            groupsWithContacts.Add(accId, false);
            return false;
        }

        /// <summary>
        /// All name parts are first stripped with the KVI.I(12376) pattern. Contacts match when NF
        /// is equal, when MF, LF and KF are equal with MF and KF allowed to swap, or when the three
        /// joined in either order agree. For example, MF "AB" with the rest empty matches MF "A"
        /// with LF "B".
        /// </summary>
        private bool NamesMatch(FLH sCntr, FLH tCntr)
        {
            bool result = false;
            string sSource = Regex.Replace(!string.IsNullOrEmpty(sCntr.NF) ? sCntr.NF : string.Empty, KVI.I(12376), string.Empty);
            string tSource = Regex.Replace(!string.IsNullOrEmpty(tCntr.NF) ? tCntr.NF : string.Empty, KVI.I(12376), string.Empty);

            string sName = Regex.Replace(!string.IsNullOrEmpty(sCntr.MF) ? sCntr.MF : string.Empty, KVI.I(12376), string.Empty);
            string tName = Regex.Replace(!string.IsNullOrEmpty(tCntr.MF) ? tCntr.MF : string.Empty, KVI.I(12376), string.Empty);

            string sFirstName = Regex.Replace(!string.IsNullOrEmpty(sCntr.LF) ? sCntr.LF : string.Empty, KVI.I(12376), string.Empty);
            string tFirstName = Regex.Replace(!string.IsNullOrEmpty(tCntr.LF) ? tCntr.LF : string.Empty, KVI.I(12376), string.Empty);

            string sMiddleName = Regex.Replace(!string.IsNullOrEmpty(sCntr.KF) ? sCntr.KF : string.Empty, KVI.I(12376), string.Empty);
            string tMiddleName = Regex.Replace(!string.IsNullOrEmpty(tCntr.KF) ? tCntr.KF : string.Empty, KVI.I(12376), string.Empty);

            if (IWI.I(sSource, tSource))
            {
                result = true;
            }
            else
            {
                if (IWI.I(sName, tName) && IWI.I(sFirstName, tFirstName) && IWI.I(sMiddleName, tMiddleName))
                {
                    result = true;
                }
                else if (IWI.I(sName, tMiddleName) && IWI.I(sFirstName, tFirstName) && IWI.I(sMiddleName, tName))
                {
                    result = true;
                }
                else if (IWI.I(sMiddleName + sFirstName + sName, tMiddleName + tFirstName + tName))
                {
                    result = true;
                }
                else if (IWI.I(sMiddleName + sFirstName + sName, tName + tFirstName + tMiddleName))
                {
                    result = true;
                }
                else if (IWI.I(sName + sFirstName + sMiddleName, tName + tFirstName + tMiddleName))
                {
                    result = true;
                }
                else if (IWI.I(sName + sFirstName + sMiddleName, tMiddleName + tFirstName + tName))
                {
                    result = true;
                }                
            }            

            return result;
        }

        /// <summary>
        /// Two empty lists count as a match, but an empty list never matches a non-empty one.
        /// Otherwise one shared number is enough, after both sides are stripped with the
        /// KVI.I(12381) pattern.
        /// </summary>
        private bool PhonesMatch(FLH sCntr, FLH tCntr)
        {
            if (sCntr.BG.Count == 0)
            {
                if (tCntr.BG.Count == 0)
                {
                    return true;
                }
            }
            
            foreach (XLH fIV in sCntr.BG)
            {
                string number = ((!string.IsNullOrEmpty(fIV.SG)) ? Regex.Replace(fIV.SG, KVI.I(12381), string.Empty) : string.Empty);
                foreach (XLH tIV in tCntr.BG)
                {
                    string number2 = ((!string.IsNullOrEmpty(tIV.SG)) ? Regex.Replace(tIV.SG, KVI.I(12381), string.Empty) : string.Empty);
                    if (JUI.I(number, number2))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// This follows the same rule as PhonesMatch, except that values are compared without
        /// stripping.
        /// </summary>
        private bool EmailsMatch(FLH sCntr, FLH tCntr)
        {
            if (sCntr.AG.Count == 0)
            {
                if (tCntr.AG.Count == 0)
                {
                    return true;
                }
            }
            foreach (XLH fEA in sCntr.AG)
            {
                foreach (XLH tEA in tCntr.AG)
                {
                    if (JUI.I(fEA.SG, tEA.SG))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The first target contact whose names, phones and emails all match is used. Later
        /// candidates are not considered.
        /// </summary>
        private bool FindMatchingContact(FLH sCntr, BLH tCntrColl, out FLH tCntr)
        {
            foreach (FLH tCntr2 in tCntrColl)
            {
                bool sourceEquals = NamesMatch(sCntr, tCntr2);
                if (sourceEquals)
                {
                    bool phoneEquals = PhonesMatch(sCntr, tCntr2);
                    bool emailEquals = EmailsMatch(sCntr, tCntr2);
                    if (sourceEquals && phoneEquals && emailEquals)
                    {
                        tCntr = tCntr2;
                        return true;
                    }
                }
            }

            tCntr = null;
            return false;
        }

        /// <summary>
        /// Batch mode is used only when bit 4 of the target catalogue type is set and PYI.I returns
        /// a manager. In that case it commits every ZM contacts, and the fallback of 50 is never
        /// used. For example, with ZM = 50 and 120 contacts, commits happen after 50 and 100, and
        /// the last 20 go in the finally block.
        /// </summary>
        private bool CopyContacts()
        {
            base.State = XTI.BB;
            BLH fCntrs = hi.ZB.PO;
            BLH tCntrs = hj.ZB.PO;
            CLH toAccFlags = hj.ZB.ZF;
            VJK accCatalogType = ((UJK)tCntrs).OB;
            bool isEnableAccFlags = ((int)accCatalogType & 4) == 4;

            XJK patchDataMgr = PYI.I(hj.ZB);

            isEnableAccFlags = isEnableAccFlags && !(patchDataMgr == null);

            int patchDataCountPerCommit = 50;
            int patchCount = 0;
            if (isEnableAccFlags)
            {
                patchDataCountPerCommit = patchDataMgr.ZM;
                batchMode = patchDataMgr.AN();
            }

            try
            {
                // CopyGroups runs inside the try block so that the finally block still commits or
                // calls BN for the batch.
                CopyGroups();

                if (hk.EB)
                {
                    return false;
                }

                foreach (PTI ctIt in this.RunList)
                {
                    // The loop stops when hk.EB is set or when BD is false on either side's AC.
                    if (hk.EB || !hj.AC.BD || !hi.AC.BD)
                    {
                        base.State = XTI.EB;
                        return false;
                    }

                    FLH fromSource = XYI.I(ctIt.Handle);

                    this.currentTask = ctIt;
                    currentTask.RegisterError = batchMode;
                    currentTask.State = QTI.AB;
                    FLH toSource = null;
                    try
                    {
                        if (FindMatchingContact(fromSource, tCntrs, out toSource))
                        {
                            toSource.RT();
                            CopyGroupMembership(fromSource, toSource);
                            // Argument names are crossed twice here: MergeContact takes (fCntr,
                            // tCntr) but receives (toSource, fromSource), and each Merge step then
                            // swaps them back. The net effect is that items from fromSource are
                            // merged into toSource, which was opened with RT above.
                            MergeContact(toSource, fromSource);
                            toSource.TT();
                        }
                        else
                        {
                            // A new contact is created from KF, LF and MF, and everything else is
                            // copied field by field.
                            toSource = tCntrs.JB(fromSource.KF, fromSource.LF, fromSource.MF);
                            CopyGroupMembership(fromSource, toSource);
                            CopyContactFields(fromSource, toSource);
                            AddPhones(fromSource.BG, toSource);
                            AddPostalAddresses(fromSource.DG, toSource);
                            AddWorkplaces(fromSource.EG, toSource);
                            AddAddresses(fromSource.CG, toSource);
                            AddEmails(fromSource.AG, toSource);
                            AddInstantMessengers(fromSource.FG, toSource);
                            AddDates(fromSource.IG, toSource);
                            AddNotes(fromSource.GG, toSource);
                            AddMemos(fromSource.HG, toSource);
                            AddOtherNumbers(fromSource.JG, toSource);
                        }
                        FUI.I(KVI.I(12390));
                        bool taskResult = true;
                        // A per-contact save happens only when bit 2 is set and the contact's BU
                        // is not YVD.C. In batch mode LB is issued but FE is not run here, and the
                        // result arrives later through OnContactSaveCompleted.
                        if (((int)accCatalogType & 2) == 2)
                        {
                            if (toSource.BU != YVD.C)
                            {
                                hl = ((YJK)toSource).LB(new DKK(OnContactSaveCompleted), ctIt);
                                if (hl != null && batchMode == false)
                                {
                                    ((NMK)hl).ZE += new ProgressChangedEventHandler(OnContactProgressChanged);
                                    taskResult = hl.FE();
                                    hl = null;
                                }
                            }
                        }

                        // When no per-contact save ran, taskResult stays true, so progress still
                        // advances by one.
                        if (batchMode == false)
                        {
                            if (taskResult)
                            {
                                this.SetProgress(1, true);
                            }
                        }

                        // In batch mode a successful contact stays in QTI.AB until UpdateTaskState
                        // sees its completion.
                        if (taskResult)
                        {
                            if (batchMode == false)
                            {
                                currentTask.State = QTI.FB;
                            }
                        }
                        else
                        {
                            currentTask.State = QTI.DB;
                        }

                        if (batchMode)
                        {
                            patchCount++;
                        }

                        if (batchMode)
                        {
                            if (patchCount >= patchDataCountPerCommit)
                            {
                                hl = patchDataMgr.DN(null, null);
                                bool flag = hl.FE();
                                hl = null;

                                patchCount = 0;
                                // AN is read again after every commit, so batch mode can switch
                                // off midway. Later contacts then take the per-contact save path.
                                batchMode = patchDataMgr.AN();
                            }
                        }
                    }
                    catch (Exception)
                    {
                        currentTask.State = QTI.DB;
                    }
                }
                // The whole collection is saved in one LB call only outside batch mode and only
                // when bit 1 is set.
                if ((batchMode == false) && (((int)((UJK)tCntrs).OB & 1) == 1))
                {
                    hl = ((WJK)tCntrs).LB(new BKK(this.SetErrorInfo), (DKK)null, null);
                    if (hl != null)
                    {
                        bool flag = hl.FE();
                    }
                    hl = null;
                }

                base.State = XTI.DB;
                return true;

            }
            finally
            {
                // This also runs after the early returns. When hk.EB is set, BN is called in place
                // of the final commit. Otherwise the remainder is committed, even when the loop
                // stopped because BD was false on one side.
                this.currentTask = null;
                if (batchMode)
                {
                    if (hk.EB)
                    {
                        patchDataMgr.BN();
                    }
                    else
                    {
                        base.State = XTI.CB;
                        hl = patchDataMgr.DN(new BKK(OnCommitCompleted), null);
                        bool flag = hl.FE();
                        hl = null;
                    }
                }
            }
        }

        /// <summary>
        /// Only AKK.D sets the finished state; any other commit result leaves the state unchanged.
        /// </summary>
        private void OnCommitCompleted(object IA, CKK A)
        {
            if (A.IB == AKK.D)
            {
                base.State = XTI.DB;
            }
        }

        /// <summary>
        /// The percentage is forwarded with currentTask as user state, so listeners can tell which
        /// contact it belongs to.
        /// </summary>
        private void OnContactProgressChanged(object RI, ProgressChangedEventArgs LI)
        {
            base.GB(this, new ProgressChangedEventArgs(LI.ProgressPercentage, currentTask));
        }

        /// <summary>
        /// The completion is routed through IB to UpdateTaskState with the original sender and
        /// arguments.
        /// </summary>
        private void OnContactSaveCompleted(object IA, CKK A)
        {
            this.Report(new BKK(UpdateTaskState), IA, A);
        }

        /// <summary>
        /// AKK.D maps to FB, AKK.G to EB, and anything else to DB. In batch mode only AKK.D
        /// completions count. XTI.DB is reached here only when every child task has succeeded, so a
        /// single failure leaves that to OnCommitCompleted.
        /// </summary>
        private void UpdateTaskState(object IA, CKK A)
        {
            PTI ct = WYI.I(A.UserState);
            if (ct != null)
            {
                switch (A.IB)
                {
                    case AKK.D:
                        ct.State = QTI.FB;
                        break;
                    case AKK.G:
                        ct.State = QTI.EB;
                        break;
                    default:
                        ct.State = QTI.DB;
                        break;
                }
            }
            if (batchMode)
            {
                if (A.IB == AKK.D)
                {
                    this.SetProgress(1, true);
                    this.completedCount++;
                    // completedCount is never reset, so the comparison holds for a single run of
                    // this instance.
                    if (this.completedCount == this.RunList.Count)
                    {
                        base.State = XTI.DB;
                    }
                }
            }
        }

        /// <summary>
        /// Parameters arrive crossed from CopyContacts, so fCntr here is the target contact and
        /// tCntr the source. Each call passes them as (source, target). Name fields go last so the
        /// list merges run against the target's existing names.
        /// </summary>
        private void MergeContact(FLH fCntr, FLH tCntr)
        {
            MergePhones(tCntr, fCntr);
            MergeEmails(tCntr, fCntr);
            MergeAddresses(tCntr, fCntr);
            MergeDates(tCntr, fCntr);
            MergePostalAddresses(tCntr, fCntr);
            MergeWorkplaces(tCntr, fCntr);
            MergeInstantMessengers(tCntr, fCntr);
            MergeOtherNumbers(tCntr, fCntr);
            MergeMemos(tCntr, fCntr);
            MergeExtraFields(tCntr, fCntr);
            MergeNotes(tCntr, fCntr);
            MergeNameFields(tCntr, fCntr);
        }

        /// <summary>
        /// SF, BD and YF are always overwritten, even with empty values. The other fields change
        /// only when the source has text. NF is never touched here.
        /// </summary>
        private void MergeNameFields(FLH fCntr, FLH tCntr)
        {
            tCntr.SF = fCntr.SF;
            tCntr.BD = fCntr.BD;
            if (!string.IsNullOrEmpty(fCntr.WF))
            {
                tCntr.WF = fCntr.WF;
            }
            tCntr.YF = fCntr.YF;
            if(!string.IsNullOrEmpty(fCntr.VF))
            {
                tCntr.VF = fCntr.VF;
            }
            if (!string.IsNullOrEmpty(fCntr.XF))
            {
                tCntr.XF = fCntr.XF;
            }
            if (!string.IsNullOrEmpty(fCntr.LF))
            {
                tCntr.LF = fCntr.LF;
            }
            if (!string.IsNullOrEmpty(fCntr.RF))
            {
                tCntr.RF = fCntr.RF;
            }
            if (!string.IsNullOrEmpty(fCntr.UF))
            {
                tCntr.UF = fCntr.UF;
            }
            if (!string.IsNullOrEmpty(fCntr.TF))
            {
                tCntr.TF = fCntr.TF;
            }
        }

        /// <summary>
        /// An exact match that ignores case under the current culture.
        /// </summary>
        private bool ContainsText(MLH itemList, string phone)
        {
            foreach (ZLH pI in itemList)
            {
                if (string.Equals(pI.SG, phone, StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only the first item in the list is examined. findPhone returns that item so the caller
        /// can append to it. An empty list gives false with findPhone null, and an empty first item
        /// gives false with findPhone set.
        /// </summary>
        private bool EndsWithText(MLH itemList, string phone, out ZLH findPhone)
        {
            findPhone = null;
            foreach (ZLH pI in itemList)
            {
                string number = pI.SG;
                findPhone = pI;
                return ((!string.IsNullOrEmpty(number)) ? number.EndsWith(phone) : false);
            }

            return false;
        }
        
        /// <summary>
        /// With bit 8 of targetFeatures the target keeps separate notes, and each missing text is
        /// added. Otherwise texts are appended to the first note on a new line unless it already
        /// ends with them. For example, target "A" merged with "B" becomes "A" + NewLine + "B", and
        /// merging "B" again leaves it unchanged.
        /// </summary>
        private void MergeNotes(FLH fCntr, FLH tCntr)
        {
            foreach (ZLH pValue in fCntr.GG)
            {
                if (pValue.BU != YVD.F)
                {
                    if (!string.IsNullOrEmpty(pValue.SG))
                    {
                        if (((int)targetFeatures & 8) == 8)
                        {
                            if (!ContainsText(tCntr.GG, pValue.SG))
                            {
                                ZLH pNew = tCntr.GG.JB(pValue.SG);
                            }
                        }
                        else
                        {
                            ZLH findPhone;
                            if (!EndsWithText(tCntr.GG, pValue.SG, out findPhone))
                            {
                                if (findPhone != null)
                                {
                                    findPhone.RT();
                                    findPhone.SG += System.Environment.NewLine + pValue.SG;
                                    findPhone.TT();
                                }
                                else
                                {
                                    ZLH pNew = tCntr.GG.JB(pValue.SG);
                                }                                
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// PF is overwritten only by a non-empty value. QF is copied only when the source's value
        /// is above zero and the target's is null or zero, so an existing target value is kept.
        /// </summary>
        private void MergeExtraFields(FLH fCntr, FLH tCntr)
        {
            if (!string.IsNullOrEmpty(fCntr.PF))
            {
                tCntr.PF = fCntr.PF;
            }

            if (fCntr.QF != null)
            {
                if ((int)VYI.I(fCntr.QF) > 0)
                {
                    if (tCntr.QF == null || (int)VYI.I(tCntr.QF) == 0)
                        tCntr.QF = fCntr.QF;
                }
            }
        }
        
        /// <summary>
        /// Items with BU equal to YVD.F or with empty values are skipped. Numbers are compared
        /// after stripping, and a match only takes over the mapped type id. An unmatched item is
        /// added with its original text.
        /// </summary>
        private void MergePhones(FLH fCntr, FLH tCntr)
        {
            foreach (XLH fIV in fCntr.BG)
            {
                if (fIV.BU != YVD.F)
                {
                    bool flag = false;
                    string fNsServiceModel = MapCatalogId(hi, ((ULH)fIV).GE, hj, ALH.C);
                    if (!string.IsNullOrEmpty(fIV.SG))
                    {
                        string resultNumber = Regex.Replace(fIV.SG, KVI.I(12381), string.Empty);
                        foreach (XLH tIV in tCntr.BG)
                        {
                            string fNumber = ((!string.IsNullOrEmpty(tIV.SG)) ? Regex.Replace(tIV.SG, KVI.I(12381), string.Empty) : string.Empty);
                            if (JUI.I(resultNumber, fNumber))
                            {
                                flag = true;
                                if (!JUI.I(fNsServiceModel, ((ULH)tIV).GE))
                                {
                                    tIV.RT();
                                    ((ULH)tIV).GE = fNsServiceModel;
                                    tIV.TT();
                                }
                                break;
                            }
                        }
                        if (!flag)
                        {
                            XLH pNew = tCntr.BG.JB(fNsServiceModel, fIV.SG);
                        }
                    }
                }
            }
        }

        private void MergeOtherNumbers(FLH fCntr, FLH tCntr)
        {
            foreach (XLH fIV in fCntr.JG)
            {
                if (fIV.BU != YVD.F)
                {
                    bool flag = false;
                    string fNsServiceModel = MapCatalogId(hi, ((ULH)fIV).GE, hj, ALH.D);
                    if (!string.IsNullOrEmpty(fIV.SG))
                    {
                        string resultNumber = Regex.Replace(fIV.SG, KVI.I(12381), string.Empty);
                        foreach (XLH tIV in tCntr.JG)
                        {
                            string fNumber = !string.IsNullOrEmpty(tIV.SG) ? Regex.Replace(tIV.SG, KVI.I(12381), string.Empty) : string.Empty;
                            if (JUI.I(resultNumber, fNumber))
                            {
                                flag = true;
                                if (!JUI.I(fNsServiceModel, ((ULH)tIV).GE))
                                {
                                    tIV.RT();
                                    ((ULH)tIV).GE = fNsServiceModel;
                                    tIV.TT();
                                }
                                break;
                            }
                        }
                        if (!flag)
                        {
                            XLH pNew = tCntr.JG.JB(fNsServiceModel, fIV.SG);
                        }
                    }
                }
            }
        }

        private void MergeEmails(FLH fCntr, FLH tCntr)
        {
            foreach (XLH fEA in fCntr.AG)
            {
                if (fEA.BU != YVD.F)
                {
                    bool flag = false;
                    string fNsServiceModel = MapCatalogId(hi, ((ULH)fEA).GE, hj, ALH.H);
                    if (!string.IsNullOrEmpty(fEA.SG))
                    {
                        foreach (XLH tEA in tCntr.AG)
                        {
                            if (JUI.I(fEA.SG, tEA.SG))
                            {
                                flag = true;
                                if (!JUI.I(fNsServiceModel, ((ULH)tEA).GE))
                                {
                                    tEA.RT();
                                    ((ULH)tEA).GE = fNsServiceModel;
                                    tEA.TT();
                                }
                                break;
                            }
                        }
                        if (!flag)
                        {
                            XLH pNew = tCntr.AG.JB(fNsServiceModel, fEA.SG);
                        }
                    }
                }
            }
        }

        private void MergeAddresses(FLH fCntr, FLH tCntr)
        {
            foreach (YLH fAs in fCntr.CG)
            {
                if (fAs.BU != YVD.F)
                {
                    bool flag = false;
                    string fNsServiceModel = MapCatalogId(hi, ((ULH)fAs).GE, hj, ALH.E);
                    if (!string.IsNullOrEmpty(fAs.SG))
                    {
                        foreach (XLH tAs in tCntr.CG)
                        {
                            if (JUI.I(fAs.SG, tAs.SG))
                            {
                                flag = true;
                                if (!JUI.I(fNsServiceModel, ((ULH)tAs).GE))
                                {
                                    tAs.RT();
                                    ((ULH)tAs).GE = fNsServiceModel;
                                    tAs.TT();
                                }
                                break;
                            }
                        }
                        if (!flag)
                        {
                            YLH pNew = tCntr.CG.JB(fNsServiceModel, fAs.SG);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Dates match on the calendar day alone, with the time ignored. The match also requires
        /// the same mapped type or the source's second catalogue id equal to the target's. Unlike
        /// the other lists, no empty check is made here.
        /// </summary>
        private void MergeDates(FLH fCntr, FLH tCntr)
        {
            foreach (VLH fUR in fCntr.IG)
            {
                if (fUR.BU != YVD.F)
                {
                    bool flag = false;
                    string folder;
                    string fNsServiceModel = MapCatalogId(hi, ((ULH)fUR).GE, hj, ALH.K, out folder);
                    foreach (VLH tUR in tCntr.IG)
                    {
                        string fLocale;
                        string tLocale;
                        GetIDs(((ULH)tUR).GE, hj, ALH.K, out fLocale, out tLocale);
                        DateTime date = fUR.SG;
                        if (QWI.I(date.Date, tUR.SG.Date))
                        {
                            if (JUI.I(fNsServiceModel, ((ULH)tUR).GE) || String.Equals(folder, tLocale, StringComparison.CurrentCultureIgnoreCase))
                            {
                                flag = true;
                                if (!JUI.I(fNsServiceModel, ((ULH)tUR).GE))
                                {
                                    tUR.RT();
                                    ((ULH)tUR).GE = fNsServiceModel;
                                    tUR.TT();
                                }
                                break;
                            }
                        }
                    }
                    if (!flag)
                    {
                        VLH pNew = tCntr.IG.JB(fNsServiceModel, fUR.SG);
                    }
                }

            }
        }

        /// <summary>
        /// A match needs ZG and five further fields to be equal. VG is not compared but is copied
        /// when a new address is added.
        /// </summary>
        private void MergePostalAddresses(FLH fCntr, FLH tCntr)
        {
            foreach (AMH fPR in fCntr.DG)
            {
                if (fPR.BU != YVD.F)
                {
                    bool flag = false;
                    string fNsServiceModel = MapCatalogId(hi, ((ULH)fPR).GE, hj, ALH.F);
                    foreach (AMH tPR in tCntr.DG)
                    {
                        if (JUI.Z(fPR.ZG, tPR.ZG))
                        {
                            if (JUI.I(fPR.YG, tPR.YG))
                            {
                                if (JUI.I(fPR.XG, tPR.XG))
                                {
                                    if (JUI.I(fPR.WG, tPR.WG))
                                    {
                                        if (JUI.I(fPR.AH, tPR.AH) && JUI.I(fPR.BH, tPR.BH))
                                        {
                                            flag = true;
                                            if (!JUI.I(fNsServiceModel, ((ULH)tPR).GE))
                                            {
                                                tPR.RT();
                                                ((ULH)tPR).GE = fNsServiceModel;
                                                tPR.TT();
                                            }
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (!flag)
                    {
                        AMH pNew = tCntr.DG.JB(fNsServiceModel);
                        pNew.VG = fPR.VG;
                        pNew.WG = fPR.WG;
                        pNew.XG = fPR.XG;
                        pNew.YG = fPR.YG;
                        pNew.ZG = fPR.ZG;
                        pNew.AH = fPR.AH;
                        pNew.BH = fPR.BH;
                    }
                }
            }
        }

        /// <summary>
        /// A match needs five fields to be equal, and only the type id of the matched item is
        /// updated.
        /// </summary>
        private void MergeWorkplaces(FLH fCntr, FLH tCntr)
        {
            foreach (BMH fWP in fCntr.EG)
            {
                if (fWP.BU != YVD.F)
                {
                    bool flag = false;
                    string fNsServiceModel = MapCatalogId(hi, ((ULH)fWP).GE, hj, ALH.G);
                    foreach (BMH tWP in tCntr.EG)
                    {
                        if (JUI.I(fWP.EH, tWP.EH))
                        {
                            if (JUI.I(fWP.GC, tWP.GC))
                            {
                                if (JUI.I(fWP.DH, tWP.DH))
                                {
                                    if (JUI.I(fWP.FH, tWP.FH))
                                    {
                                        if (JUI.I(fWP.IH, tWP.IH))
                                        {
                                            flag = true;
                                            if (!JUI.I(fNsServiceModel, ((ULH)tWP).GE))
                                            {
                                                tWP.RT();
                                                ((ULH)tWP).GE = fNsServiceModel;
                                                tWP.TT();
                                            }
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (!flag)
                    {
                        BMH pNew = tCntr.EG.JB(fNsServiceModel, fWP.EH, fWP.GC);
                        pNew.DH = fWP.DH;
                        pNew.FH = fWP.FH;
                        pNew.IH = fWP.IH;
                    }
                }
            }
        }

        private void MergeInstantMessengers(FLH fCntr, FLH tCntr)
        {
            foreach (XLH fIM in fCntr.FG)
            {
                if (fIM.BU != YVD.F)
                {
                    bool flag = false;
                    string fNsServiceModel = MapCatalogId(hi, ((ULH)fIM).GE, hj, ALH.I);
                    if (!string.IsNullOrEmpty(fIM.SG))
                    {
                        foreach (XLH tIM in tCntr.FG)
                        {
                            if (JUI.I(fIM.SG, tIM.SG))
                            {
                                flag = true;
                                if (!JUI.I(fNsServiceModel, ((ULH)tIM).GE))
                                {
                                    tIM.RT();
                                    ((ULH)tIM).GE = fNsServiceModel;
                                    tIM.TT();
                                }
                                break;
                            }
                        }
                        if (!flag)
                        {
                            XLH pNew = tCntr.FG.JB(fNsServiceModel, fIM.SG);
                        }
                    }
                }
            }
        }

        private void MergeMemos(FLH fCntr, FLH tCntr)
        {
            foreach (ZLH fNT in fCntr.HG)
            {
                if (fNT.BU != YVD.F)
                {
                    if (!string.IsNullOrEmpty(fNT.SG))
                    {
                        // Bit 16 plays the same role for memos that bit 8 plays for notes in
                        // MergeNotes.
                        if (((int)targetFeatures & 16) == 16)
                        {
                            if (!ContainsText(tCntr.HG, fNT.SG))
                            {
                                ZLH pNew = tCntr.HG.JB(fNT.SG);
                            }
                        }
                        else
                        {
                            ZLH findNT;
                            if (!EndsWithText(tCntr.HG, fNT.SG, out findNT))
                            {
                                if (findNT != null)
                                {
                                    findNT.RT();
                                    findNT.SG += System.Environment.NewLine + fNT.SG;
                                    findNT.TT();
                                }
                                else
                                {
                                    ZLH pNew = tCntr.HG.JB(fNT.SG);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// There are three paths. With GD equal to YYD.G, groups are found by name under the
        /// contact's own account type. Otherwise they are found through GroupMatches. A contact
        /// with no groups joins the catch-all or account group made by AddFolderGroups. In every
        /// path an id is added at most once.
        /// </summary>
        private void CopyGroupMembership(FLH fCntr, FLH tCntr)
        {
            if (fCntr.ZF.Count != 0)
            {
                if (hj.AC.GD == YYD.G)
                {
                    foreach (WLH fCt in fCntr.ZF)
                    {
                        QLH isFound = this.FindTargetGroup(fCntr.IF, fCt.GE);
                        if (isFound != null)
                        {
                            int id = isFound.WC;
                            if (!tCntr.ZF.Contains(id))
                            {
                                WLH nadded = tCntr.ZF.JB(id);
                            }

                        }
                    }
                }
                else
                {
                    foreach (WLH fCt in fCntr.ZF)
                    {
                        foreach (QLH targetAcc in hj.ZB.ZF)
                        {
                            if (GroupMatches(fCntr, fCt, targetAcc))
                            {
                                int id = targetAcc.WC;
                                if (!tCntr.ZF.Contains(id))
                                {
                                    tCntr.ZF.JB(id);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                if (GetAccountKind(fCntr.IF) != SLH.B)
                {
                    if (AccountHasGroups(fCntr.IF))
                    {
                        int id = -1;
                        string accType = KVI.I(12357);
                        if (!string.IsNullOrEmpty(fCntr.JF))
                        {
                            string folder = AppendFolder(accType, fCntr.IF, fCntr.JF);
                            id = FindTargetGroupId(folder, defaultAccountType);
                            if (id > -1)
                            {
                                if (!tCntr.ZF.Contains(id))
                                {
                                    tCntr.ZF.JB(id);
                                }
                            }
                        }
                    }
                    else
                    {
                        int id = FindTargetGroupId(fCntr.JF, defaultAccountType);
                        if (id > -1)
                        {
                            if (!tCntr.ZF.Contains(id))
                            {
                                tCntr.ZF.JB(id);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The target group must belong to the default account type. It then matches by GE for kind
        /// SLH.B, by the source group's name, or by that name with the folder suffix added, as
        /// MergeGroups creates it.
        /// </summary>
        private bool GroupMatches(FLH fCntr, WLH fAccKey, QLH tAccContainer)
        {
            if (JUI.I(tAccContainer.IF, defaultAccountType))
            {
                if (GetAccountKind(fCntr.IF) == SLH.B)
                {
                    if (JUI.I(fAccKey.GE, tAccContainer.GE))
                    {
                        return true;
                    }
                }

                string folderPathAdded = GetGroupName(hi, fAccKey.RG);
                if (JUI.I(folderPathAdded, tAccContainer.GE))
                {
                    return true;
                }
                folderPathAdded = AppendFolder(folderPathAdded, fCntr.IF, fCntr.JF);
                if (JUI.I(folderPathAdded, tAccContainer.GE))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns -1 when nothing matches, and callers test for an id above -1.
        /// </summary>
        private int FindTargetGroupId(string accType, string folderPath)
        {
            foreach (QLH group in hj.ZB.ZF)
            {
                if (JUI.I(group.GE, accType))
                {
                    if (JUI.I(group.IF, folderPath))
                    {
                        return group.WC;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// An unknown id gives an empty string.
        /// </summary>
        private string GetGroupName(LMH serviceData, int tagID)
        {
            foreach (QLH group in serviceData.ZB.ZF)
            {
                if (group.WC == tagID)
                {
                    return group.GE;
                }
            }
            return string.Empty;
        }

        private void AddOtherNumbers(KLH fromPhoneContains, FLH tCntr)
        {
            foreach (XLH fPC in fromPhoneContains)
            {
                string fNsServiceModel = MapCatalogId(hi, ((ULH)fPC).GE, hj, ALH.D);
                XLH phone = tCntr.JG.JB(fNsServiceModel, fPC.SG);
            }
        }

        private void AddPostalAddresses(PLH fAdrContains, FLH tCntr)
        {
            foreach (AMH fAC in fAdrContains)
            {
                string fNsServiceModel = MapCatalogId(hi, ((ULH)fAC).GE, hj, ALH.F);
                AMH adr = tCntr.DG.JB(fNsServiceModel);
                adr.YG = fAC.YG;
                adr.WG = fAC.WG;
                adr.BH = fAC.BH;
                adr.AH = fAC.AH;
                adr.XG = fAC.XG;
                adr.CH = fAC.CH;
                adr.VG = fAC.VG;
                // An empty ZG falls back to VG.
                adr.ZG = string.IsNullOrEmpty(fAC.ZG) ? fAC.VG : fAC.ZG;
            }
        }

        private void AddPhones(KLH fromPhoneContains, FLH tCntr)
        {
            foreach (XLH fPC in fromPhoneContains)
            {
                if (fPC.BU != YVD.F)
                {
                    string fNsServiceModel = MapCatalogId(hi, ((ULH)fPC).GE, hj, ALH.C);
                    XLH phone = tCntr.BG.JB(fNsServiceModel, fPC.SG);
                    phone.TG = fPC.TG;
                }
            }
        }

        private void AddWorkplaces(NLH fWebContains, FLH tCntr)
        {
            foreach (BMH fWC in fWebContains)
            {
                if (fWC.BU != YVD.F)
                {
                    string fNsServiceModel = MapCatalogId(hi, ((ULH)fWC).GE, hj, ALH.G);
                    BMH web = tCntr.EG.JB(fNsServiceModel, fWC.EH, fWC.GC);
                    web.GH = fWC.GH;
                    web.FH = fWC.FH;
                    web.GC = fWC.GC;
                    web.HH = fWC.HH;
                    web.DH = fWC.DH;
                    web.IH = fWC.IH;
                }
            }
        }

        private void AddAddresses(LLH fMailContains, FLH tCntr)
        {
            foreach (YLH fMC in fMailContains)
            {
                if (fMC.BU != YVD.F)
                {
                    string fNsServiceModel = MapCatalogId(hi, ((ULH)fMC).GE, hj, ALH.E);
                    YLH mail = tCntr.CG.JB(fNsServiceModel, ((XLH)fMC).SG);
                    mail.UG = fMC.UG;
                }
            }
        }

        private void AddEmails(KLH fromPhoneContains, FLH tCntr)
        {
            foreach (XLH fMC in fromPhoneContains)
            {
                if (fMC.BU != YVD.F)
                {
                    string fNsServiceModel = MapCatalogId(hi, ((ULH)fMC).GE, hj, ALH.H);
                    XLH mail = tCntr.AG.JB(fNsServiceModel, fMC.SG);
                    mail.TG = fMC.TG;
                }
            }
        }

        private void AddInstantMessengers(KLH fromPhoneContains, FLH tCntr)
        {
            foreach (XLH fIM in fromPhoneContains)
            {
                if (fIM.BU != YVD.F)
                {
                    string fNsServiceModel = MapCatalogId(hi, ((ULH)fIM).GE, hj, ALH.I);
                    XLH im = tCntr.FG.JB(fNsServiceModel, fIM.SG);
                }
            }
        }

        private void AddDates(OLH fUrlContains, FLH tCntr)
        {
            foreach (VLH fUC in fUrlContains)
            {
                if (fUC.BU != YVD.F)
                {
                    string fNsServiceModel = MapCatalogId(hi, ((ULH)fUC).GE, hj, ALH.K);
                    VLH url = tCntr.IG.JB(fNsServiceModel, Convert.ToDateTime(fUC.SG));
                }
            }
        }

        private void AddNotes(MLH fNoteContains, FLH tCntr) 
        {
            foreach (ZLH fNC in fNoteContains)	
            {
                if (fNC.BU != YVD.F)
                {
                    ZLH note = tCntr.GG.JB(fNC.SG);
                }
            }
        }

        private void AddMemos(MLH fNoteContains, FLH tCntr) 
        {
            foreach (ZLH fNC in fNoteContains) 
            {
                if (fNC.BU != YVD.F)
                {
                    ZLH note = tCntr.HG.JB(fNC.SG);
                }
            }
        }

        /// <summary>
        /// A chosen default account overrides the source contact's account for every new contact.
        /// </summary>
        private void CopyContactFields(FLH fCntr, FLH tCntr)
        {
            if (!string.IsNullOrEmpty(defaultAccountType))
            {
                tCntr.IF = defaultAccountType;
                tCntr.JF = defaultAccountName;
            }
            else
            {
                tCntr.IF = fCntr.IF;
                tCntr.JF = fCntr.JF;
            }
            tCntr.SF = fCntr.SF;
            tCntr.BD = fCntr.BD;
            tCntr.YF = fCntr.YF;
            tCntr.WF = fCntr.WF;
            tCntr.VF = fCntr.VF;
            tCntr.XF = fCntr.XF;
            tCntr.LF = fCntr.LF;
            tCntr.NF = fCntr.NF;
            tCntr.PF = fCntr.PF;
            tCntr.QF = fCntr.QF;
            tCntr.RF = fCntr.RF;
            tCntr.UF = fCntr.UF;
            tCntr.TF = fCntr.TF;
        }

        /// <summary>
        /// When the id cannot be resolved on the source side, it is returned unchanged.
        /// </summary>
        private string MapCatalogId(LMH fsServiceModelLocal, string fromSourceID, LMH tsServiceModelLocal, ALH being)
        {
            string fromSourceName;
            string toSourceID;
            if (GetIDs(fromSourceID, hi, being, out fromSourceName, out toSourceID))
            {
                return GetID(fromSourceName, toSourceID, hj, being);
            }
            return fromSourceID;
        }

        private string MapCatalogId(LMH fsServiceModelLocal, string fromID, LMH tsServiceModelLocal, ALH being, out string toSourceID)
        {
            string fromSourceName;
            if (GetIDs(fromID, hi, being, out fromSourceName, out toSourceID))
            {
                return GetID(fromSourceName, toSourceID, hj, being);
            }
            return fromID;
        }

        /// <summary>
        /// Numeric ids are looked up through the int overload and others through the string
        /// overload. On a miss both outputs are empty strings.
        /// </summary>
        private bool GetIDs(string id, LMH serviceData, ALH being, out string sourceName, out string sourceID)
        {
            int fid;
            if (int.TryParse(id, out fid))
            {
                YKH catalog = serviceData.ZB.XQ.UD(fid, being);
                if (catalog != null)
                {
                    sourceName = catalog.GE;
                    sourceID = catalog.SH;
                    return true;
                }
            }
            else
            {
                YKH catalog = serviceData.ZB.XQ.UD(id, being);
                if (catalog != null)
                {
                    sourceName = catalog.GE;
                    sourceID = catalog.SH;
                    return true;
                }
            }

            sourceName = string.Empty;
            sourceID = string.Empty;
            return false;
        }

        /// <summary>
        /// Callers pass the resolved GE first and SH second, so id.SH is compared with the caller's
        /// SH and id.GE with its GE, case-insensitively. The first entry that matches returns
        /// either its WC as text (when NH is ZKH.C) or its SH, but only when GE and SH differ;
        /// otherwise the scan continues.
        /// </summary>
        private string GetID(string sourceID, string sourceName, LMH serviceData, ALH being)
        {
            YKH[] ids = serviceData.ZB.XQ.QH(being);
            if (ids != null)
            {
                foreach (YKH id in ids)
                {
                    if (String.Compare(id.SH, sourceName, true) == 0 || String.Compare(id.GE, sourceID, true) == 0)
                    {
                        if (id.NH == ZKH.C)
                        {
                            return id.WC.ToString();
                        }
                        else
                        {
                            if (!string.Equals(id.GE, id.SH))
                            {
                                return id.SH;
                            }
                        }
                    }
                }
            }
            // When no target entry qualifies, the SH is kept if present, else the GE. For example,
            // GE "Mobile" with SH "M" and no match gives "M"; with an empty SH it gives "Mobile".
            return string.IsNullOrEmpty(sourceName) ? sourceID : sourceName;
        }
    }
}
