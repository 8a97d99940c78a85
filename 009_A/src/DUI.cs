using MonoMac.Foundation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using ZALRELIN.Device;

namespace A
{
	[DesignerCategory("Code")]
	public class DUI : WTI
	{
		private int currentProgress;
		private bool retrySave;
		private long targetSize;
		private bool transactionOpen;
		private bool updateProgressOnRun;
		private MMK currentTask;

		public DUI(int I, LMH Z, LMH AB, KTI BB) : base(I, Z, AB, BB)
		{
			hm = YQK.Music;
		}

		#region internal

		protected override void I()
		{
			base.Text = AWM.I(KVI.I(16477), KVI.I(6314));
			int count;
			if (hi.NB != null)
			{
				count = hi.NB.TM;
			}
			else
			{
				count = 0;
			}
			// Uses the count from hi.NB, or 0 when there is no source.
			base.Total = count;
		}

		public override void EB()
		{
			YMH cleaner = IXI.I(hj.NB);
			if (cleaner != null)
			{
				currentTask = cleaner.CB(ZMH.Check, null, VVI.I);
				if (currentTask != null)
				{
					((IAsyncTaskEvents)currentTask).StepChanged += new QNK(this.ExceptionHandle);
					currentTask.FE();
					currentTask = UVI.I;
				}
			}
		}

		/// <summary>
		/// Cleaning comes first, then a cancellation check, then the transfer itself.
		/// </summary>
		public override bool AB()
		{
			if (!CleanTarget())
			{
				return false;
			}
			if (hk.EB)
			{
				return false;
			}
			return TransferMedia();
		}

		public override void FB()
		{
			// Also passes the call on to currentTask, which is replaced with UVI.I after each run.
			base.FB();
			if (currentTask != null)
			{
				currentTask.AB();
			}
		}

		#endregion

		#region procedure

		/// <summary>
		/// Order matters: clean the target, sync the source, then size it. When hk.FB is set, the
		/// target is also synced (except on Android) and sized. Cancellation is checked between the
		/// steps.
		/// </summary>
		public override void Z()
		{
			base.State = XTI.Z;
			YMH cleaner = IXI.I(hj.NB);
			if (cleaner != null)
			{
				ZMH cleanType;
				if (hk.FB)
				{
					cleanType = ZMH.All;
				}
				else
				{
					cleanType = ZMH.Media;
				}
				currentTask = cleaner.CB(cleanType, null, VVI.I);
				if (currentTask != null)
				{
					((IAsyncTaskEvents)currentTask).StepChanged += new QNK(this.ExceptionHandle);
					currentTask.FE();
					currentTask = UVI.I;
				}
			}

			if (hk.EB)
			{
				return;
			}

			if (hi.NB != null)
			{
				if (((QJK)hi.NB.ET).SyncState != RJK.Synced)
				{
					if (hk.EB)
					{
						return;
					}
					APH library = TWI.I(hi.NB.ET);
					if (library != null)
					{
						// The library is refreshed only when GN.CB is set or its count is zero.
						if (library.GN.CB || library.GN.Z == 0)
						{
							currentTask = library.HN(null, VVI.I);
							if (currentTask != null)
							{
								((NMK)currentTask).ZE += new ProgressChangedEventHandler(this.ReportProgress);
								currentTask.FE();
							}
							currentTask = UVI.I;
						}
					}
					else
					{
						FUI.I(KVI.I(16506));
						currentTask = ((QJK)hi.NB.ET).KB(null, VVI.I);
						((NMK)currentTask).ZE += new ProgressChangedEventHandler(this.ReportProgress);
						currentTask.FE();
						currentTask = UVI.I;
					}
				}
			}

			if (hk.EB)
			{
				return;
			}

			CalculateMediaSize(hi, ref hn);

			if (hk.FB)
			{
				if (hj.AC.ZD.DR != UFE.Android)
				{
					APH targetLibrary = TWI.I(hj.NB.ET);
					if (targetLibrary != null)
					{
						if (targetLibrary.GN.CB || targetLibrary.GN.Z == 0)
						{
							currentTask = targetLibrary.HN(null, VVI.I);
							if (currentTask != null)
							{
								((NMK)currentTask).ZE += new ProgressChangedEventHandler(this.ReportProgress);
								((IAsyncTaskEvents)currentTask).StepChanged += new QNK(this.ExceptionHandle);
								currentTask.FE();
							}
							currentTask = UVI.I;
						}
					}
				}
				CalculateMediaSize(hj, ref targetSize);
			}

			base.State = XTI.AB;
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

		#endregion

		#region private

		private void CalculateMediaSize(LMH I, ref long Z)
		{
			try
			{
				// Resets the total first. The library's stored size is used when GN.CB is false.
				// Otherwise, or when that size is zero, track sizes are summed under the
				// collection lock.
				Z = 0L;
				APH library = TWI.I(I.NB.ET);
				if (library != null)
				{
					if (!library.GN.CB)
					{
						Z += library.GN.I;
					}
				}
				if (Z == 0L)
				{
					lock (((ICollection)I.NB.ET).SyncRoot)
					{
						foreach (OOH source in (IEnumerable)I.NB.ET)
						{
							try
							{
								foreach (ROH playlist in (IEnumerable)source.IT)
								{
									if (playlist.GT != null)
									{
										if (((ICollection)playlist.GT).Count > 0)
										{
											// Errors while enumerating are swallowed, so the total
											// can be partial.
											try
											{
												foreach (TOH track in (IEnumerable)playlist.GT)
												{
													Z += ((WIH)track).SC;
												}
											}
											catch
											{
											}
										}
									}
								}
							}
							catch
							{
							}
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}

		private bool CleanTarget()
		{
			bool canStart = true;
			if (hi.NB != null)
			{
				if (((QJK)hi.NB.ET).SyncState != RJK.Synced)
				{
					if (hk.EB)
					{
						return false;
					}
					base.State = XTI.Z;
					FUI.I(KVI.I(16506));
					currentTask = ((QJK)hi.NB.ET).KB(null, VVI.I);
					((NMK)currentTask).ZE += new ProgressChangedEventHandler(this.ReportProgress);
					currentTask.FE();
					currentTask = UVI.I;
					base.State = XTI.AB;
				}
			}

			YMH cleaner = IXI.I(hj.NB);
			if (cleaner != null)
			{
				ZMH cleanType;
				if (hk.FB)
				{
					cleanType = ZMH.All;
				}
				else
				{
					cleanType = ZMH.Media;
				}

				hl = cleaner.BB(cleanType, null, VVI.I);
				if (hl != null)
				{
					((NMK)hl).ZE += new ProgressChangedEventHandler(this.ReportProgress);
					((IAsyncTaskEvents)hl).StepChanged += new QNK(this.ExceptionHandle);
					hl.FE();
				}
				hl = UVI.I;
			}
			base.State = XTI.AB;

			return canStart;
		}

		private bool TransferMedia()
		{
			bool result = true;
			int trackCount = 0;
			base.State = XTI.BB;
			JOH source = hi.NB;
			JOH target = hj.NB;
			NOH targetLibrary = hj.NB.ET;
			// Only an iOS target gets the extra default playlist.
			bool addDefaultPlaylist = hj.NC.DR == UFE.Ios;
			bool convertKind = hi.NC.DR == UFE.Symbian;
			VJK options = ((UJK)target.ET).OB;
			bool savePlaylists = (options & VJK.SavePlaylist) == VJK.SavePlaylist;
			bool supportsTransaction = (options & VJK.Transaction) == VJK.Transaction;
			bool errorShown = false;
			XJK transaction = OYI.I;
			if (supportsTransaction)
			{
				transaction = PYI.I(target);
				// Transaction support needs both the option flag and a transaction object other
				// than OYI.I.
				supportsTransaction = transaction != OYI.I;
			}
			int batchSize = 1;
			if (supportsTransaction)
			{
				transactionOpen = transaction.AN();
				batchSize = transaction.ZM;
			}
			int pending = 0;
			// A batch size of zero or less turns on per-run progress reporting in
			// OnCleanProgressChanged. With no transaction support, batchSize stays 1 and this
			// stays false.
			updateProgressOnRun = batchSize <= 0;
			try
			{
				// Goes over the source items from last to first. hk.EB is checked before each item
				// and each playlist so that cancelling takes effect quickly.
				for (int index = ((ICollection)source.ET).Count - 1; index >= 0; index--)
				{
					if (hk.EB)
					{
						return false;
					}
					OOH sourceItem = source.ET[index];
					if (((QJK)sourceItem.IT).SyncState != RJK.Synced)
					{
						FUI.I(KVI.I(16605));
						hl = ((QJK)sourceItem.IT).KB(null, VVI.I);
						hl.FE();
						hl = UVI.I;
					}
					if (hk.EB)
					{
						return false;
					}
					string[] names = sourceItem.HO;
					bool noName;
					if (names != null && names.Length != 0)
					{
						noName = string.IsNullOrEmpty(names[0]);
					}
					else
					{
						noName = true;
					}
					string[] targetNames;
					// A missing name list, or an empty first name, is replaced with a single fixed
					// name.
					if (noName)
					{
						targetNames = new string[1];
						targetNames[0] = KVI.I(16684);
					}
					else
					{
						targetNames = names;
					}
					OOH targetItem = targetLibrary.JB(((ANH)sourceItem).WC, targetNames, sourceItem.WN);
					if ((options & VJK.SavePlaylist) == VJK.SavePlaylist)
					{
						hl = ((YJK)targetItem).LB(null, VVI.I);
						// While a transaction is open, the save task is only created and is left
						// to the next commit. Without one, it runs at once.
						if (!transactionOpen)
						{
							hl.FE();
						}
						hl = UVI.I;
					}
					pending++;
					foreach (ROH playlist in (IEnumerable)sourceItem.IT)
					{
						if (hk.EB)
						{
							return false;
						}
						string playlistName = ((QOH)playlist).SN;
						if (string.IsNullOrEmpty(playlistName))
						{
							playlistName = names == null || names.Length <= 0 ? ((QOH)playlist).SN : names[0];
						}
						trackCount++;
						ROH targetPlaylist = targetItem.IT.JB(((QOH)playlist).VN, playlistName, ((QOH)playlist).UN);
						WOH kind = ((QOH)playlist).XN;
						// A Symbian source's Movies kind becomes Videos on the target.
						if (convertKind && kind == WOH.Movies)
						{
							kind = WOH.Videos;
						}
						((QOH)targetPlaylist).XN = kind;
						((QOH)targetPlaylist).BO = ((QOH)playlist).BO;
						((QOH)targetPlaylist).WN = ((QOH)playlist).WN;
						((QOH)targetPlaylist).TN = ((QOH)playlist).TN;
						Dictionary<TOH, TOH> tracks = CreateTracks(playlist, targetPlaylist, transactionOpen);
						pending++;
						if (savePlaylists)
						{
							FUI.I(KVI.I(16695));
							hl = ((YJK)targetPlaylist).LB(null, VVI.I);
							if (!transactionOpen)
							{
								// On a failed save, the error for the master playlist is shown
								// only once per transfer.
								if (!hl.FE() && !errorShown)
								{
									try
									{
										if (((QOH)playlist).VN == SOH.Master)
										{
											errorShown = true;
											GUI.BB(KVI.I(16768), KVI.I(16768));
										}
									}
									catch (Exception)
									{
									}
								}
							}
							// Each saved playlist advances progress by one step.
							this.SetProgress(1, true);
							base.GB(this, new ProgressChangedEventArgs(this.MaxProgress, this));
							hl = UVI.I;
						}
						if (tracks != null)
						{
							if (tracks.Count > 0)
							{
								// Commits the records created so far before their track files are
								// copied, then reopens the transaction, so each file copy follows
								// a committed batch.
								if (transactionOpen && pending > 0 && batchSize > 0)
								{
									hl = transaction.DN(new BKK(OnCommitCompleted), VVI.I);
									if (hl != null)
									{
										hl.FE();
									}
									hl = UVI.I;
									pending = 0;
									transactionOpen = transaction.AN();
								}
								CopyTrackFiles(playlist, targetPlaylist, transactionOpen, tracks);
							}
						}
						// The threshold is batchSize + 2 because every source item and every
						// playlist adds to pending. With batchSize 10, a commit happens once
						// pending reaches 12.
						if (transactionOpen && batchSize > 0 && pending >= batchSize + 2)
						{
							hl = transaction.DN(new BKK(OnCommitCompleted), VVI.I);
							if (hl != null)
							{
								hl.FE();
							}
							hl = UVI.I;
							pending = 0;
							transactionOpen = transaction.AN();
						}
					}
					if (addDefaultPlaylist)
					{
						// The default playlist is added for iOS targets only, and not on Shuffle
						// devices or read-only items. It is saved before and after WT().
						if (hj.AC.GD != YYD.Shuffle && ((XVD)targetItem).BU != YVD.ReadOnly)
						{
							string defaultName = names == null || names.Length <= 0 ? string.Empty : names[0];
							ROH defaultPlaylist = targetItem.IT.JB(SOH.Regular, defaultName, KVI.I(16799));
							hl = ((YJK)defaultPlaylist).LB(null, VVI.I);
							if (!transactionOpen)
							{
								hl.FE();
							}
							hl = UVI.I;
							pending++;
							((XVD)defaultPlaylist).WT();
							hl = ((YJK)defaultPlaylist).LB(null, VVI.I);
							if (hl != null)
							{
								if (!transactionOpen)
								{
									hl.FE();
								}
								hl = UVI.I;
							}
							pending++;
							// This commit uses the plain batchSize threshold.
							if (transactionOpen && batchSize > 0 && pending >= batchSize)
							{
								hl = transaction.DN(new BKK(OnCommitCompleted), VVI.I);
								if (hl != null)
								{
									hl.FE();
								}
								hl = UVI.I;
								pending = 0;
								transactionOpen = transaction.AN();
							}
						}
					}
				}
				// Saves the whole library once only when SaveLibrary is set without SavePlaylist.
				// With SavePlaylist, each item and playlist has already been saved one at a time.
				if ((options & (VJK.SaveLibrary | VJK.SavePlaylist)) == VJK.SaveLibrary)
				{
					// Repeats the save while retrySave is set, and clears the flag before each
					// retry.
					while (true)
					{
						FUI.I(KVI.I(16695));
						hl = ((TJK)hj.NB.ET).LB(new BKK(OnSaveCompleted), VVI.I);
						((IAsyncTaskEvents)hl).StepChanged += new QNK(OnStepChanged);
						if (!transactionOpen)
						{
							((NMK)hl).ZE += new ProgressChangedEventHandler(OnSaveProgressChanged);
							result = hl.FE();
							hl = UVI.I;
						}
						if (!retrySave)
						{
							break;
						}
						retrySave = false;
					}
				}
			}
			finally
			{
				// Also runs on the early returns for cancellation. A cancelled run drops the
				// transaction and rejects the pending changes. Otherwise the rest is committed
				// with OnFinalCommitCompleted, which sets the final state.
				if (transactionOpen)
				{
					if (hk.EB)
					{
						transaction.BN();
						RYI.I(hj.NB.ET).RejectChanges();
					}
					else
					{
						hl = transaction.DN(new BKK(OnFinalCommitCompleted), VVI.I);
						((NMK)hl).ZE += new ProgressChangedEventHandler(OnCleanProgressChanged);
						hl.FE();
						hl = UVI.I;
					}
				}
			}
			// Sets the done state unless a commit or save handler has already set the failed
			// state.
			if (((WTI)this).State != XTI.EB)
			{
				base.State = XTI.DB;
			}
			return result;
		}

		private void OnCommitCompleted(object sender, CKK completeArgs)
		{
			if (completeArgs.IB != AKK.Success)
			{
				base.State = XTI.EB;
				RYI.I(hj.NB.ET).RejectChanges();
			}
		}

		private void OnFinalCommitCompleted(object sender, CKK completeArgs)
		{
			if (completeArgs.IB == AKK.Success)
			{
				base.State = XTI.DB;
			}
			else
			{
				base.State = XTI.EB;
				RYI.I(hj.NB.ET).RejectChanges();
			}
		}

		private void OnCleanProgressChanged(object sender, ProgressChangedEventArgs progressChgEvt)
		{
			if (updateProgressOnRun)
			{
				// Scales the task percentage to this transfer's total and reports only the change.
				// With a total of 200 and 50%, percentage is 100, and if currentProgress is 40
				// then 60 is added.
				int percentage = this.Total * progressChgEvt.ProgressPercentage / 100;
				this.SetProgress(percentage - currentProgress, true);
				currentProgress = percentage;
				base.GB(this, new ProgressChangedEventArgs(currentProgress, this));
			}
		}

		private void OnSaveCompleted(object sender, CKK completeArgs)
		{
			if (completeArgs.IB == AKK.Error)
			{
				// An error with a nonzero code is handled on the main thread. Otherwise the state
				// is set to done only on success outside a transaction.
				if (((ONK)completeArgs).JB != 0)
				{
					base.InvokeOnMainThread(new NSAction(() => OnSaveFailed(sender, completeArgs)));
					return;
				}
			}
			if (completeArgs.IB == AKK.Success && !transactionOpen)
			{
				base.State = XTI.DB;
			}
		}

		private void OnSaveFailed(object sender, CKK completeArgs)
		{
			if (completeArgs.IB == AKK.Error)
			{
				base.State = XTI.EB;
				if (EAJ.I(((AsyncCompletedEventArgs)completeArgs).Error) != null)
				{
					this.ShowAlert(ERK.TransferFailed, hj.AC.ZD.IC);
				}
			}
		}

		private void OnStepChanged(object sender, RNK stepArgs)
		{
			HandleStepChanged(sender, stepArgs);
		}

		private void HandleStepChanged(object sender, RNK stepArgs)
		{
			string step = stepArgs.RB;
			if (step != null)
			{
				if (!IWI.I(step, KVI.I(16826)))
				{
					return;
				}
				if (((PNK)stepArgs).HB == RMK.Failed)
				{
					hk.GB = AWM.I(KVI.I(16839), KVI.I(16894));
				}
				else
				{
					hk.GB = string.Empty;
				}
			}
		}

		private void OnSaveProgressChanged(object sender, ProgressChangedEventArgs progressChgEvt)
		{
			UpdateSaveProgress(sender, progressChgEvt);
		}

		private void UpdateSaveProgress(object sender, ProgressChangedEventArgs progressChgEvt)
		{
			if (!transactionOpen)
			{
				int percentage = this.Total * progressChgEvt.ProgressPercentage / 100;
				this.SetProgress(percentage - currentProgress, true);
				currentProgress = percentage;
				base.GB(this, new ProgressChangedEventArgs(this.MaxProgress, this));
			}
		}

		private Dictionary<TOH, TOH> CreateTracks(ROH source, ROH target, bool inTransaction)
		{
			// Returns null when there are no tracks. The caller then skips committing and copying
			// for that playlist.
			if (source.GT == null || ((ICollection)source.GT).Count == 0)
			{
				return null;
			}
			Dictionary<TOH, TOH> tracks = new Dictionary<TOH, TOH>();
			foreach (TOH track in (IEnumerable)source.GT)
			{
				try
				{
					// Tracks whose DD equals this value are skipped entirely.
					if (string.Equals(((XIH)track).DD, KVI.I(17052)))
					{
						continue;
					}
					string title = ((XIH)track).JC;
					if (!string.IsNullOrEmpty(title))
					{
						// Adds an extension taken from DD when the title has none.
						if (string.IsNullOrEmpty(Path.GetExtension(title)))
						{
							string extension = RUK.AB(((XIH)track).DD);
							if (!string.IsNullOrEmpty(extension))
							{
								title = OVI.I(title, KVI.I(10192), extension);
							}
						}
					}
					string fileName = YTK.I(title, ' ');
					TOH targetTrack;
					// Tracks with an empty file name, and ringtones, are created on the target but
					// kept out of the map, so no file is copied for them.
					if (string.IsNullOrEmpty(fileName) || ((WIH)track).AD == MediaType.Ringtone)
					{
						targetTrack = target.GT.JB(((WIH)track).GC, fileName, ((XIH)track).DD, ((WIH)track).AD);
					}
					else
					{
						targetTrack = target.GT.JB(((WIH)track).GC, fileName, ((XIH)track).DD, ((WIH)track).AD);
						tracks.Add(track, targetTrack);
					}
					ZJK tag = IYI.I(targetTrack);
					if (tag != null)
					{
						tag.TD(track);
					}
				}
				catch (Exception ex)
				{
					OUK.Z(KVI.I(17085), ex);
				}
			}
			return tracks;
		}

		protected void CopyTrackFiles(ROH source, ROH target, bool inTransaction, Dictionary<TOH, TOH> tracks)
		{
			bool copied = true;
			if (tracks != null)
			{
				foreach (KeyValuePair<TOH, TOH> pair in tracks)
				{
					TOH sourceTrack = pair.Key;
					TOH targetTrack = pair.Value;
					copied = CopyTrackFile((XIH)sourceTrack, (XIH)targetTrack, inTransaction);
					if (!copied)
					{
						// The target track is removed when its file copy fails, so no entry is
						// left without a file.
						target.GT.UL(targetTrack);
					}
				}
			}
		}

		protected bool CopyTrackFile(XIH source, XIH target, bool inTransaction)
		{
			// Returns false without copying when hk.IB is not set.
			if (!hk.IB)
			{
				return false;
			}
			Stream stream = DAJ.I;
			try
			{
				ZJK tag = IYI.I(target);
				if (tag != null)
				{
					tag.TD(source);
				}
				if (hk.EB)
				{
					return false;
				}
				XHH reader = new XHH(source, false);
				// The stream travels as the task's user state, and OnCopyCompleted closes it.
				hl = ((YIH)target).WB(reader, new BKK(OnCopyCompleted), stream);
				return hl.FE();
			}
			catch (Exception ex)
			{
				OUK.Z(KVI.I(17146), ex);
				return false;
			}
		}

		private void OnCopyCompleted(object sender, CKK completeArgs)
		{
			Stream stream = CAJ.I(((AsyncCompletedEventArgs)completeArgs).UserState);
			if (stream != null)
			{
				stream.Close();
			}
		}

		#endregion
	}
}
