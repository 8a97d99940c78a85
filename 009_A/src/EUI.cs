using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace A
{
	/// <summary>
	/// Transfer job that copies every item from the source device's folders into matching folders
	/// on the target device.
	/// </summary>
	[DesignerCategory("Code")]
	public class EUI : YTI
	{
		/// <summary>
		/// Total of target item sizes. It is filled only when hk.FB is set, and CB returns it.
		/// </summary>
		private long targetSize;

		public EUI(int I, LMH Z, LMH AB, KTI BB)
			: base(I, Z, AB, BB)
		{
			hm = (YQK)64;
		}

		/// <summary>
		/// Builds one entry per item in every source folder except category 4. Indexes start at hc
		/// + 1 and rise by one per item, and hn accumulates the item sizes.
		/// </summary>
		protected override void I()
		{
			((WTI)this).Text = AWM.I(KVI.I(17199), KVI.I(6804));
			this.Total = (hi.QB == null) ? 0 : hi.QB.PK;
			if (hi.QB == null)
			{
				return;
			}
			int nextIndex = hc + 1;
			foreach (object folderRow in (IEnumerable)hi.QB.PS)
			{
				SNH folder = BAJ.I(folderRow);
				if (((NJH)folder).Category != (QJH)4)
				{
					foreach (object itemRow in (IEnumerable)folder.IT)
					{
						RNH item = IAJ.I(itemRow);
						AUI transferItem = new AUI(this, nextIndex++, SYI.I(((WIH)item).GC, '.', ((XIH)item).LC), hc, item);
						hn += ((WIH)item).SC;
						this.RunList.Add((PTI)transferItem);
					}
				}
			}
		}

		/// <summary>
		/// Runs a sync step on the target and waits for it through FE. Mode is 3 when hk.FB is set,
		/// otherwise 1.
		/// </summary>
		public override void Z()
		{
			((WTI)this).State = XTI.Z;
			YMH sync = IXI.I(hj.QB);
			if (sync != null)
			{
				ZMH mode = hk.FB ? (ZMH)3 : (ZMH)1;
				hl = sync.CB(mode, (BKK)null, VVI.I);
				if (hl != null)
				{
					((ZALRELIN.Device.IAsyncTaskEvents)hl).StepChanged += new QNK(this.ExceptionHandle);
					hl.FE();
					hl = UVI.I;
				}
			}
			// Reset before summing so repeated calls do not add onto the previous total.
			targetSize = 0L;
			if (hk.FB)
			{
				QNH target = hj.QB;
				// KB runs only when SyncState is not 2, so an already-synced target is not synced
				// again.
				if (target != null && ((QJK)target).SyncState != (RJK)2)
				{
					FUI.I(KVI.I(16408));
					hl = ((QJK)target).KB((BKK)null, VVI.I);
					hl.FE();
					hl = UVI.I;
				}
				if (target != null)
				{
					foreach (object folderRow in (IEnumerable)target.PS)
					{
						SNH folder = BAJ.I(folderRow);
						foreach (object itemRow in (IEnumerable)folder.IT)
						{
							RNH item = IAJ.I(itemRow);
							targetSize += ((WIH)item).SC;
						}
					}
				}
			}
			((WTI)this).State = XTI.AB;
		}

		/// <summary>
		/// Same sync as Z but through BB, without the StepChanged subscription.
		/// </summary>
		private void RefreshTarget()
		{
			((WTI)this).State = XTI.Z;
			FUI.I(KVI.I(17232));
			YMH sync = IXI.I(hj.QB);
			if (sync != null)
			{
				ZMH mode = hk.FB ? (ZMH)3 : (ZMH)1;
				hl = sync.BB(mode, (BKK)null, VVI.I);
				if (hl != null)
				{
					hl.FE();
				}
				hl = UVI.I;
			}
			((WTI)this).State = XTI.AB;
		}

		public override bool AB()
		{
			// The refresh always runs, even when the job is already cancelled; cancellation then
			// returns false without transferring.
			RefreshTarget();
			if (hk.EB)
			{
				return false;
			}
			TransferAll();
			return true;
		}

		/// <summary>
		/// Returns the created target item, or null when JB creates nothing or DoTransferFile rejects the copy.
		/// </summary>
		private YIH TransferItem(YIH item, SNH folder, bool batched)
		{
			string originalName = ((XIH)item).JC;
			string text = originalName;
			bool flag = ((int)((IJH)hj.QB).IB & 1) == 1;
			bool flag2 = ((int)((IJH)hi.QB).IB & 1) == 1;
			// The original name is kept only when both devices have bit 0 of IB set; otherwise a
			// name is built from GC and LC.
			bool flag3 = flag2 && flag;
			if (!flag3)
			{
				text = OVI.I(((WIH)item).GC, KVI.I(10192), ((XIH)item).LC);
			}
			// When the GB check fails for the original name, the extension becomes the target
			// format's FormatExt.
			bool flag4 = !JUI.I(((IJH)hj.QB).GB, originalName);
			if (flag4)
			{
				text = Path.ChangeExtension(text, ((IJH)hj.QB).HB.FormatExt);
			}
			text = YTK.I(text, '_');
			// Clash renaming runs after the extension change so it compares the final name.
			text = JUI.I(folder, text);
			YIH yih = folder.IT.JB(text, item.TK);
			if (yih != null)
			{
				if (!DoTransferFile((XIH)item, (XIH)yih, originalName, text, (IJH)hj.QB, flag4, batched))
				{
					return null;
				}
			}
			else
			{
				((PTI)hp).State = QTI.DB;
			}
			return yih;
		}

		/// <summary>
		/// Copies source folders into target folders, optionally in batches, then commits or rolls
		/// back in the finally block.
		/// </summary>
		private void TransferAll()
		{
			((WTI)this).State = XTI.BB;
			QNH source = hi.QB;
			QNH target = hj.QB;
			string targetKey = CIH.I(hj.YB);
			string sourceRoot = hi.YB.XO.CB;
			// Batching needs bit 2 of the target's OB and a batch object other than OYI.I.
			bool useBatch = ((int)((UJK)target).OB & 4) == 4;
			XJK batch = OYI.I;
			if (useBatch)
			{
				batch = PYI.I(target);
				useBatch = batch != OYI.I;
			}
			bool sourceUsesPaths = ((int)((IJH)source).IB & 1) == 1;
			bool targetUsesPaths = ((int)((IJH)target).IB & 1) == 1;
			// The category 1 folder receives every item when the target does not use paths.
			SNH defaultFolder = FAJ.I;
			foreach (object row in (IEnumerable)target.PS)
			{
				SNH candidate = BAJ.I(row);
				if (((NJH)candidate).Category == (QJH)1)
				{
					defaultFolder = candidate;
					break;
				}
			}
			bool batchActive = false;
			int batchSize = 10;
			if (useBatch)
			{
				batchSize = batch.ZM;
				batchActive = batch.AN();
			}
			int batchCount = 0;
			int progressIndex = this.MaxProgress;
			try
			{
				foreach (object sourceRow in (IEnumerable)source.PS)
				{
					SNH sourceFolder = BAJ.I(sourceRow);
					SNH targetFolder;
					string title = ((NJH)sourceFolder).Title;
					string folderName = title;
					if (sourceUsesPaths)
					{
						folderName = ((OJH)sourceFolder).NC;
						// The path is made relative to the source root only when it starts with
						// that root; otherwise the title is used.
						if (folderName != null && !string.IsNullOrEmpty(sourceRoot) && folderName.StartsWith(sourceRoot))
						{
							folderName = folderName.Remove(0, sourceRoot.Length);
						}
						else
						{
							folderName = title;
						}
					}
					if (targetUsesPaths)
					{
						folderName = hj.MC.UB.I(targetKey, folderName);
						// A mapped name with this prefix falls back to the source title, or to a
						// fixed name when the title is empty.
						if (folderName.StartsWith(KVI.I(16337), StringComparison.CurrentCultureIgnoreCase))
						{
							folderName = ((NJH)sourceFolder).Title;
							if (string.IsNullOrEmpty(folderName))
							{
								folderName = KVI.I(17311);
							}
						}
					}
					if (((NJH)sourceFolder).Category == (QJH)2)
					{
						targetFolder = target.PS.JT;
					}
					else
					{
						targetFolder = (targetUsesPaths ? JUI.po(hj, title, folderName) : defaultFolder);
					}
					if (targetFolder == null)
					{
						QJH category = ((NJH)sourceFolder).Category;
						string name = folderName;
						// No matching folder exists, so one is created with the source folder's
						// category.
						targetFolder = target.PS.JB(name, category);
					}
					if (targetFolder != null)
					{
						if (((XVD)targetFolder).BU == (YVD)4)
						{
							hl = ((YJK)targetFolder).LB((DKK)null, VVI.I);
							// If this step fails outside a batch, entries are marked QTI.DB and
							// the folder loop stops.
							if (hl != null && !batchActive && !hl.FE())
							{
								foreach (object itemRow in (IEnumerable)sourceFolder.IT)
								{
									if (hk.EB)
									{
										return;
									}
									hp = HYI.I(this.RunList[this.MaxProgress]);
									((PTI)hp).State = QTI.DB;
								}
								break;
							}
						}
						hl = UVI.I;
					}
					foreach (PTI entry in (IEnumerable<PTI>)this.RunList)
					{
						AUI current = HYI.I(entry);
						if (hk.EB)
						{
							return;
						}
						// progressIndex persists across folders, so once it reaches Count no later
						// folder copies anything.
						if (progressIndex >= this.RunList.Count)
						{
							break;
						}
						hp = HYI.I(this.RunList[progressIndex]);
						((PTI)hp).RegisterError = batchActive;
						((PTI)hp).State = QTI.AB;
						YIH sourceItem = HAJ.I(((PTI)current).Handle);
						YIH copied = TransferItem(sourceItem, targetFolder, batchActive);
						// Progress advances only for copies made outside a batch.
						if (!batchActive && copied != null)
						{
							this.SetProgress(1, true);
						}
						batchCount++;
						progressIndex++;
						if (hk.EB)
						{
							return;
						}
						// Flushes the batch every batchSize items. If AN then returns false, the
						// remaining items go without a batch.
						if (batchActive && batchCount >= batchSize)
						{
							hl = batch.DN((BKK)null, VVI.I);
							hl.FE();
							hl = UVI.I;
							batchCount = 0;
							batchActive = batch.AN();
						}
					}
				}
			}
			finally
			{
				if (batchActive)
				{
					// When cancelled, an open batch is closed with BN instead of being committed
					// through DN.
					if (hk.EB)
					{
						batch.BN();
					}
					else
					{
						hl = batch.DN((BKK)null, VVI.I);
						if (hl.FE())
						{
							((WTI)this).State = XTI.DB;
						}
						hl = UVI.I;
					}
				}
				else if (!hk.EB)
				{
					// The commit runs only when the low two bits of OB equal 1; for example, OB 5
					// gives 5 & 3 = 1.
					if (((int)((UJK)hj.QB).OB & 3) == 1)
					{
						MMK commit = ((WJK)hj.QB).LB(new BKK(this.SetErrorInfo), (DKK)null, VVI.I);
						if (commit != null)
						{
							hl = commit;
							if (commit.FE())
							{
								((WTI)this).State = XTI.DB;
							}
							hl = UVI.I;
						}
						else
						{
							((WTI)this).State = XTI.DB;
						}
					}
					else
					{
						((WTI)this).State = XTI.DB;
					}
				}
				// Any end state other than DB rejects pending changes on the target folder list
				// and on every folder's items.
				if (((WTI)this).State != XTI.DB)
				{
					RYI.I(hj.QB.PS).RejectChanges();
					foreach (object row in (IEnumerable)hj.QB.PS)
					{
						SNH folder = BAJ.I(row);
						RYI.I(folder.IT).RejectChanges();
					}
				}
			}
		}

		public override long BB
		{
			get
			{
				return hn;
			}
		}

		public override long CB
		{
			get
			{
				return targetSize;
			}
		}
	}
}
