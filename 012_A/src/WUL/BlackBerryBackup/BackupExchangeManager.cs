#define TRACE

using System;
using A;

namespace WUL.BlackBerryBackup
{
	/// <summary>
	/// ¤<summary>
	/// 	An implementation of the communication manager for backups
	/// </summary>
	/// </summary>

	internal class BackupExchangeManager : MXK, CKH, UJK, QJK, TJK
	{
		#region Instance Variables

		BackupMobileDevice device;
		DXB applications;
		EXB updateMethods;

		#endregion Instance Variables

		/// <summary>
		/// ¤<summary>
		/// 	Create an manager instance according to the specified device.
		/// </summary></summary>
		///
		/// <param name="device">
		/// ¤<summary>
		/// 	An Object representing the device</summary>
		/// </param>

		public BackupExchangeManager(BackupMobileDevice device)
		{
			this.device = device;
			// Both lists are created once and refilled by CP, so references handed out by
			// Applications and UpdateMethods stay current.
			applications = new DXB(this);
			updateMethods = new EXB(this);
		}

		#region IManager Overrides

		/// <summary>
		/// ¤<summary>
		/// 	Gets the applications of the mobile device.
		/// </summary>
		/// </summary>

		public FKH Applications
		{
			get
			{
				return applications;
			}
		}

		/// <summary>
		/// ¤<summary>
		/// 	Gets the update methods of the mobile device.
		/// </summary>
		/// </summary>

		public GKH UpdateMethods
		{
			get
			{
				return updateMethods;
			}
		}

		// CKH's names for the lists above.
		FKH CKH.RD => Applications;
		GKH CKH.QD => UpdateMethods;

		/// <summary>
		/// ¤<summary>
		/// 	Gets the protocol kind of this manager.
		/// </summary>
		/// </summary>

		public VJK Protocol
		{
			get
			{
				return VJK.LegacyMd;
			}
		}

		public MMK StartOperation(BKK request, object state)
		{
			// Both operations return null for a backup.
			return null;
		}

		public MMK StopOperation(BKK request, object state)
		{
			return null;
		}

		// UJK's and TJK's names for the members above.
		VJK UJK.OB => Protocol;
		MMK TJK.LB(BKK request, object state) => StartOperation(request, state);

		/// <summary>
		/// ¤<summary>
		/// 	Load the device's applications and update methods.
		/// </summary>
		/// </summary>
		///
		/// <returns>
		/// ¤<summary>
		/// 	True if the the application and update methods lists were loaded.
		/// 	Otherwise, false is returned.
		/// </summary>
		/// </returns>

		protected override bool CP(RLK request, object state)
		{
			bool result = false;

			// When the device is invalid, the method returns false and the lists keep their
			// previous contents.
			if (this.device.IsValid)
			{
				// Clearing first avoids duplicate items when the lists are loaded again.
				applications.Clear();
				updateMethods.Clear();

				// Called before both loops enumerate the backup's lists.
				this.device.Backup.Load();

				foreach (PXB application in this.device.Backup.Applications)
				{
					CXB item = new CXB(this, application);
					applications.Add(item);
				}

				foreach (SXB updateMethod in this.device.Backup.UpdateMethods)
				{
					FXB item = new FXB(this, updateMethod);
					updateMethods.Add(item);
				}

				// The TRACE define at the top of this file keeps Trace calls compiled in.
				System.Diagnostics.Trace.Flush();

				result = true;
			}

			return result;
		}

		#endregion IManager Overrides
	}
}
