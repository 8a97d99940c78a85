using System;
using System.Collections;
using System.ComponentModel;
using System.IO;

namespace A
{
	/// <summary>
	/// Transfer job of the phone's folders (LMH.OB, category bit 16): every item of the source's
	/// folders is copied into the target's folder of the same title or path, made when missing, as
	/// EUI does for the app files (LMH.QB). The folder lookups are JUI's for OB: the folder by title
	/// or path, and a name not yet in the folder.
	/// </summary>
	[DesignerCategory("Code")]
	public class BUI : YTI
	{
		/// <summary>
		/// Total of the target's item sizes, filled only when hk.FB is set (the target is cleared
		/// first); CB returns it.
		/// </summary>
		private long targetSize;

		public BUI(int I, LMH Z, LMH AB, KTI BB)
			: base(I, Z, AB, BB)
		{
			hm = (YQK)16;
		}

		/// <summary>
		/// One entry per item of every source folder, numbered from hc + 1; hn sums their sizes.
		/// </summary>
		protected override void I()
		{
			int count = 0;
			int nextIndex = hc + 1;
			if (hi.OB != null)
			{
				foreach (object folderRow in (IEnumerable)hi.OB.PS)
				{
					foreach (object itemRow in (IEnumerable)EXI.I(folderRow).IT)
					{
						BOH item = FXI.I(itemRow);
						this.RunList.Add(new AUI(this, nextIndex++, SYI.I(((WIH)item).GC, '.', ((XIH)item).LC), hc, item));
						hn += ((WIH)item).SC;
						count++;
					}
				}
			}
			this.Total = count;
		}

		/// <summary>
		/// Prepares the target's folders (mode 3 when hk.FB is set, else 1) and, when the target is
		/// cleared first, sums the size of what it holds.
		/// </summary>
		public override void Z()
		{
			this.State = XTI.Z;
			YMH sync = IXI.I(hj.OB);
			if (sync != null)
			{
				hl = sync.CB(hk.FB ? (ZMH)3 : (ZMH)1, (BKK)null, VVI.I);
				if (hl != null)
				{
					((ZALRELIN.Device.IAsyncTaskEvents)hl).StepChanged += new QNK(this.ExceptionHandle);
					hl.FE();
					hl = UVI.I;
				}
			}
			targetSize = 0L;
			if (hk.FB && hj.OB != null)
			{
				if (((QJK)hj.OB).SyncState != (RJK)2)
				{
					hl = ((QJK)hj.OB).KB((BKK)null, VVI.I);
					hl.FE();
					hl = UVI.I;
				}
				foreach (object folderRow in (IEnumerable)hj.OB.PS)
				{
					foreach (object itemRow in (IEnumerable)EXI.I(folderRow).IT)
					{
						targetSize += ((WIH)FXI.I(itemRow)).SC;
					}
				}
			}
			this.State = XTI.AB;
		}

		public override bool AB()
		{
			this.State = XTI.Z;
			YMH sync = IXI.I(hj.OB);
			if (sync != null)
			{
				hl = sync.BB(hk.FB ? (ZMH)3 : (ZMH)1, (BKK)null, VVI.I);
				if (hl != null)
				{
					hl.FE();
				}
				hl = UVI.I;
			}
			this.State = XTI.AB;
			if (hk.EB)
			{
				return false;
			}
			TransferAll();
			return true;
		}

		/// <summary>
		/// Copies one item into the folder under a name the folder does not hold yet; the
		/// extension becomes the target's format when the target does not take the item's. Null
		/// when the folder makes no item or the copy fails.
		/// </summary>
		private BOH TransferItem(BOH item, DOH folder, bool batched)
		{
			string originalName = ((XIH)item).JC;
			string text = originalName;
			if (!(((int)((IJH)hi.OB).IB & 1) == 1 && ((int)((IJH)hj.OB).IB & 1) == 1))
			{
				text = SYI.I(((WIH)item).GC, '.', ((XIH)item).LC);
			}
			bool convert = !JUI.I(((IJH)hj.OB).GB, originalName);
			if (convert)
			{
				text = Path.ChangeExtension(text, ((IJH)hj.OB).HB.FormatExt);
			}
			text = JUI.I(folder, YTK.I(text, '_'));
			BOH created = folder.IT.JB(text, ((WIH)item).AD, DateTime.Now, DateTime.Now);
			if (created == null)
			{
				hp.State = QTI.Error;
				return null;
			}
			if (!DoTransferFile((XIH)item, (XIH)created, originalName, text, (IJH)hj.OB, convert, batched))
			{
				return null;
			}
			return created;
		}

		/// <summary>
		/// Copies the source's folders into the target's, in batches when the target writes them
		/// (bit 4 of OB and a batch writer), then commits, or rolls the target back unless the job
		/// ended done.
		/// </summary>
		private void TransferAll()
		{
			this.State = XTI.BB;
			AOH target = hj.OB;
			string targetKey = CIH.I(hj.YB);
			string sourceRoot = hi.YB.XO.CB;
			bool useBatch = ((int)((UJK)target).OB & 4) == 4;
			XJK batch = OYI.I;
			if (useBatch)
			{
				batch = PYI.I(target);
				useBatch = batch != OYI.I;
			}
			bool sourceUsesPaths = ((int)((IJH)hi.OB).IB & 1) == 1;
			bool targetUsesPaths = ((int)((IJH)target).IB & 1) == 1;
			// A target that keeps no paths takes every item into its category 1 folder.
			DOH defaultFolder = null;
			foreach (object row in (IEnumerable)target.PS)
			{
				if (((NJH)EXI.I(row)).Category == (QJH)1)
				{
					defaultFolder = EXI.I(row);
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
			int itemIndex = 0;
			try
			{
				foreach (object sourceRow in (IEnumerable)hi.OB.PS)
				{
					DOH sourceFolder = EXI.I(sourceRow);
					string title = ((NJH)sourceFolder).Title;
					string folderName = title;
					if (sourceUsesPaths)
					{
						// A path under the source's root is kept relative to it; any other gives
						// the title.
						folderName = ((OJH)sourceFolder).NC;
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
					}
					DOH targetFolder;
					if (((NJH)sourceFolder).Category == (QJH)2)
					{
						targetFolder = target.PS.JT;
					}
					else
					{
						targetFolder = targetUsesPaths ? JUI.I(hj, title, folderName) : defaultFolder;
					}
					if (targetFolder == null)
					{
						targetFolder = target.PS.JB(folderName, ((NJH)sourceFolder).Category);
					}
					if (targetFolder == null)
					{
						continue;
					}
					// A new folder is saved at once outside a batch; when that fails its items
					// fail and the copy stops.
					if (((XVD)targetFolder).BU == (YVD)4)
					{
						hl = ((YJK)targetFolder).LB((DKK)null, VVI.I);
						if (hl != null && !batchActive && !hl.FE())
						{
							foreach (object itemRow in (IEnumerable)sourceFolder.IT)
							{
								HYI.I(this.RunList[itemIndex++]).State = QTI.Error;
							}
							hl = UVI.I;
							return;
						}
						hl = UVI.I;
					}
					foreach (object itemRow in (IEnumerable)sourceFolder.IT)
					{
						if (hk.EB)
						{
							return;
						}
						hp = HYI.I(this.RunList[itemIndex++]);
						hp.RegisterError = batchActive;
						hp.State = QTI.Running;
						BOH copied = TransferItem(FXI.I(itemRow), targetFolder, batchActive);
						if (!batchActive && copied != null)
						{
							this.SetProgress(1, true);
						}
						batchCount++;
						if (hk.EB)
						{
							return;
						}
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
					if (hk.EB)
					{
						batch.BN();
					}
					else
					{
						hl = batch.DN((BKK)null, VVI.I);
						if (hl.FE())
						{
							this.State = XTI.DB;
						}
						hl = UVI.I;
					}
				}
				else if (!hk.EB)
				{
					if (((int)((UJK)target).OB & 3) == 1)
					{
						MMK commit = ((WJK)target).LB(new BKK(this.SetErrorInfo), (DKK)null, VVI.I);
						if (commit != null)
						{
							hl = commit;
							if (commit.FE())
							{
								this.State = XTI.DB;
							}
							hl = UVI.I;
						}
						else
						{
							this.State = XTI.DB;
						}
					}
					else
					{
						this.State = XTI.DB;
					}
				}
				if (this.State != XTI.DB)
				{
					RYI.I(target.PS).RejectChanges();
					foreach (object row in (IEnumerable)target.PS)
					{
						RYI.I(EXI.I(row).IT).RejectChanges();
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
