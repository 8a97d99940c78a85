using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using System.ComponentModel;
using System.Threading;

using MonoMac.Foundation;
using DeviceManagement;
using IOSDevice;
using Helper;
using DBHelper;
using Transface;
using BackupDevice;
using Configuration;

namespace PhoneTransfer
{
	public class ViewController : NSObject, IDeviceRegister
    {
        #region private field

        /// <summary>
        /// Compared against CompletedEventArgs.ErrorCode in OnBackupCompleted. A match reports
        /// NotEnoughSpace.
        /// </summary>
        private static int s_errorNoSpace = 1526;
        /// <summary>
        /// Compared in OnBackupCompleted. A match reports Failed, the same as the default.
        /// </summary>
        private static int s_errorGeneral = 1530;

        private ManagerState m_state = ManagerState.None;

        private string m_sPath;
		private PhoneInfo m_selPhone;
        private SourceType m_sourceType;
        private List<ListItem> m_items = new List<ListItem>();
        private DeviceBackup m_source;
        private Dictionary<DataFile, bool> m_selection = new Dictionary<DataFile, bool>();
        private CategoryData m_categories;
        private BackupInfo[] m_biBackups;
        private IViewControllerListener m_listener;
        private DeviceBackup[] m_devices;
        private DeviceOperation m_loginOperation;
        private BackupMgr m_backupMgr = BackupMgr.Instance;
        private DeviceFinder m_finder = new DeviceFinder();
        private bool m_restoring;
        private BackupTask m_restoreTask;

        #endregion

        #region public api

        public ViewController()
        {
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ManagerState State
        {
            set
            {
                m_state = value;
            }
            get
            {
                return m_state;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string BackupPath
        {
            set
            {
                m_sPath = value;
            }
            get
            {
                return m_sPath;
            }
        }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PhoneInfo SelectedPhone
		{
			// Handlers are removed from the old phone's DeviceMgr before the field changes, so
			// detect events from a previously selected phone stop reaching this controller.
			// Project must be a DeviceMgr, or the cast throws. SelectedPhoneChanged is raised on
			// every set, including null and an unchanged value.
			set
			{
                if (m_selPhone != null)
                {
                    ((DeviceMgr)m_selPhone.Project).DetectDone -= OnDetectDone;
                    ((DeviceMgr)m_selPhone.Project).DetectFailed -= OnDetectFailed;
                }
				m_selPhone = value;
                if (m_selPhone != null)
                {
                    ((DeviceMgr)m_selPhone.Project).DetectDone += OnDetectDone;
                    ((DeviceMgr)m_selPhone.Project).DetectFailed += OnDetectFailed;
                }
                if (m_selPhone != null)
                {
                    bool exist = PhoneHelper.Exist(m_selPhone.Project);
                }
                OnSelectedPhoneChanged(EventArgs.Empty);
            }
			get
			{
				return m_selPhone;
			}
		}

        public void OnDeviceChanged(PhoneInfo sender, PhoneInfo receiver)
        {

        }

        public event EventHandler SelectedPhoneChanged;

        # region Notifications

        public event EventHandler BackupDetectFailed;

        public event EventHandler BackupDetectStarted;

        public event EventHandler<BackupDetectDoneArgs> BackupDetectDone;

        public event EventHandler BeenUsbDebugging;

        #endregion

        public IViewControllerListener Listener
        {
            set
            {
                m_listener = value;
            }
            get
            {
                return m_listener;
            }
        }

        public SourceType CurrentSource
        {
            set
            {
                m_sourceType = value;
            }
            get
            {
                return m_sourceType;
            }
        }

        /// <summary>
        /// False when no source is selected.
        /// </summary>
        public bool IsSourceLocked
        {
            get
            {
                if (m_source != null)
                {
                    return m_source.IsLocked;
                }
                return false;
            }
        }

        /// <summary>
        /// Autoreleased Cocoa objects created during the listener callbacks are drained when the
        /// pool is disposed. The device is reported ready only when a phone is selected and its
        /// project is a backup. Otherwise the listener is told the device was cleared.
        /// </summary>
        public void SyncAssistantDevice(bool isChangeController)
        {
            using (var pool = new NSAutoreleasePool())
            {
                PhoneInfo phone = m_selPhone;
                if (phone != null && phone.Project.IsBackup)
                {
                    NotifyBackupDeviceReady(isChangeController);
                }
                else
                {
                    NotifyDeviceCleared();
                }
            }
        }

        /// <summary>
        /// A null info clears the selection. Otherwise "Index" must hold an integer string, or
        /// int.Parse throws. The index refers to the last list sent through DeviceListChanged.
        /// </summary>
        public void SelectDevice(NSDictionary info)
        {
            Console.WriteLine("SelectDevice");
            if (info == null)
            {
                SelectedPhone = null;
                NotifyDeviceCleared();
                return;
            }
            NSString key = new NSString("Index");
            int index = int.Parse(info.ObjectForKey(key).ToString());
            SelectDeviceAt(index);
        }

        public void StartBackup(string path, string name)
        {
            // The task is not kept; the outcome arrives only through OnBackupCompleted.
            BackupTask task = m_backupMgr.Backup(OnBackupCompleted, null, path, name);
        }

        public void Reset()
        {
            NotifyDeviceCleared();
        }

        public void LoadBackups()
        {
            BackupTask task = m_backupMgr.LoadBackups(OnBackupsLoaded, null);
        }

        /// <summary>
        /// Caches the manager's list in m_biBackups. Every "BackupIndex" later passed to
        /// RestoreBackup, DeleteBackup, RevealBackup or SelectBackup is a position in this cached
        /// array. The indices are only valid against the most recent GetBackups or OnBackupsLoaded.
        /// </summary>
        public NSArray GetBackups()
        {
            NSMutableArray list = new NSMutableArray();
            m_biBackups = m_backupMgr.Backups;
            if (m_biBackups != null)
            {
                int index = 0;
                foreach (BackupInfo backup in m_biBackups)
                {
                    // BackupStatus is always "1" in this list. OnBackupsLoaded maps the real
                    // status instead. Dates use a zero-padded 24-hour format.
                    object[] values = new object[] { index.ToString(), backup.DisplayName, backup.Date.ToString("yyyy-MM-dd HH:mm:ss"), backup.Size, "1", backup.Count.ToString() };
                    object[] keys = new object[] { "BackupIndex", "BackupName", "BackupDate", "BackupSize", "BackupStatus", "BackupCount" };
                    list.Add(NSDictionary.FromObjectsAndKeys(values, keys));
                    index++;
                }
            }
            return list;
        }

        /// <summary>
        /// Reads the manager's current list rather than the cached m_biBackups. Null entries are
        /// skipped.
        /// </summary>
        public bool HasValidBackup()
        {
            BackupInfo[] backups = m_backupMgr.Backups;
            if (backups != null)
            {
                foreach (BackupInfo backup in backups)
                {
                    if (backup != null && backup.Status == BackupStatus.Valid)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void RestoreBackup(NSDictionary info)
        {
            if (m_biBackups != null)
            {
                NSString key = new NSString("BackupIndex");
                int index = int.Parse(info.ObjectForKey(key).ToString());
                if (m_biBackups.Length > index)
                {
                    BackupInfo backup = m_biBackups[index];
                    m_restoreTask = m_backupMgr.Restore(backup, OnRestoreCompleted, null);
                    // The handler is removed before it is added, so the task never carries this
                    // handler twice.
                    m_restoreTask.ProgressChanged -= OnRestoreProgressChanged;
                    m_restoreTask.ProgressChanged += OnRestoreProgressChanged;
                    // Set only after the task exists. OnRestoreCompleted reads this flag to tell a
                    // cancel apart from a normal finish.
                    m_restoring = true;
                }
            }
            else
            {
                Console.WriteLine("RestoreBackup: no backups loaded");
            }
        }

        /// <summary>
        /// m_restoring is cleared before the task is cancelled. When the completion callback
        /// arrives, OnRestoreCompleted then reports Cancelled instead of Success or Failed.
        /// </summary>
        public void CancelRestore(NSDictionary info)
        {
            if (m_restoring)
            {
                m_restoring = false;
                if (m_restoreTask != null)
                {
                    m_restoreTask.Cancel();
                    m_restoreTask = null;
                }
            }
        }

        public void DeleteBackup(NSDictionary info)
        {
            Console.WriteLine("DeleteBackup");
            if (m_biBackups != null)
            {
                NSString key = new NSString("BackupIndex");
                int index = int.Parse(info.ObjectForKey(key).ToString());
                if (m_biBackups.Length > index)
                {
                    BackupInfo backup = m_biBackups[index];
                    BackupTask task = m_backupMgr.Delete(backup, OnDeleteCompleted, null);
                }
            }
            else
            {
                Console.WriteLine("DeleteBackup: no backups loaded");
            }
        }

        public void RevealBackup(NSDictionary info)
        {
            if (m_biBackups != null)
            {
                NSString key = new NSString("BackupIndex");
                int index = int.Parse(info.ObjectForKey(key).ToString());
                if (m_biBackups.Length > index)
                {
                    BackupInfo backup = m_biBackups[index];
                    backup.Reveal();
                }
                else
                {
                    Console.WriteLine("Backup index out of range");
                }
            }
            else
            {
                Console.WriteLine("RevealBackup: no backups loaded");
            }
        }

        public void SelectBackup(NSDictionary info)
        {
            Console.WriteLine("SelectBackup");
            if (m_biBackups != null)
            {
                if (info != null)
                {
                    NSString key = new NSString("BackupIndex");
                    int index = int.Parse(info.ObjectForKey(key).ToString());
                    if (m_biBackups.Length > index)
                    {
                        BackupInfo backup = m_biBackups[index];
                        SelectedPhone = backup.Phone;
                        State = ManagerState.None;
                        NotifyDeviceSelected();
                    }
                    else
                    {
                        Console.WriteLine("Backup index out of range");
                    }
                }
                else
                {
                    SelectedPhone = null;
                    NotifyDeviceCleared();
                }
            }
        }

        /// <summary>
        /// The id is normalized before lookup so it matches the finder's key format. An unknown id
        /// clears the selection.
        /// </summary>
        public void SelectDeviceById(string id)
        {
            string key = DeviceFinder.Normalize(id);
            PhoneInfo phone = m_finder.Find(key);
            if (phone == null)
            {
                SelectedPhone = null;
                NotifyDeviceCleared();
                return;
            }
            SelectedPhone = phone;
            NotifyDeviceSelected();
            State = ManagerState.None;
        }

        /// <summary>
        /// A non-null password selects password login. Otherwise PIN login is used, which also
        /// reports a waiting state. The operation is kept so CancelLogin can cancel it.
        /// </summary>
        public void Login(string id, string pin, string password)
        {
            BlackBerry10Backup device = m_source as BlackBerry10Backup;
            if (password != null)
            {
                m_loginOperation = BlackBerry10Manager.Instance.Login(device, password, OnLoginCompleted, this);
            }
            else
            {
                m_loginOperation = BlackBerry10Manager.Instance.Login(pin, device, OnLoginWaiting, OnLoginCompleted, this);
            }
            State = ManagerState.None;
        }

        /// <summary>
        /// Clears the selection even when no login is pending.
        /// </summary>
        public void CancelLogin()
        {
            if (m_loginOperation != null)
            {
                m_loginOperation.Cancel();
            }
            SelectedPhone = null;
            NotifyDeviceCleared();
        }

        public void OnLoginWaiting(object sender, EventArgs e)
        {
            NotifyLoginStatus(0, true, string.Empty);
        }

        /// <summary>
        /// The operation is cleared first, so a later CancelLogin has nothing to cancel. The login
        /// status is always sent with waiting set to false, carrying e.ErrorCode on failure as
        /// well. The message is filled only from a string result on success.
        /// </summary>
        public void OnLoginCompleted(object sender, CompletedEventArgs e)
        {
            string message = string.Empty;
            m_loginOperation = null;
            if (e.Status == OperationStatus.Success)
            {
                if (e.Result != null)
                {
                    message = e.Result as string;
                }
                NotifyLoginCompleted(true);
                State = ManagerState.None;
            }
            NotifyLoginStatus(e.ErrorCode, false, message);
        }

        /// <summary>
        /// Reads the manager's device list on a thread-pool thread. The type is the scan's,
        /// BlackBerry 10, for the same staleness check in OnDevicesLoaded.
        /// </summary>
        public void OnBlackBerry10ScanCompleted(object sender, CompletedEventArgs e)
        {
            List<DeviceBackup> devices = new List<DeviceBackup>();
            SourceType type = SourceType.BlackBerry10;
            Action<SourceType> load = t =>
            {
                m_devices = BlackBerry10Manager.Instance.Devices;
                if (m_devices != null)
                {
                    devices.AddRange(m_devices);
                }
            };
            IAsyncResult result = load.BeginInvoke(type, OnDevicesLoaded, new KeyValuePair<SourceType, List<DeviceBackup>>(type, devices));
        }

        /// <summary>
        /// The selection is absolute, not incremental. Every category is unchecked and every known
        /// file is set to false first, then each index in selection is applied. An empty selection
        /// therefore leaves nothing checked.
        /// </summary>
        public void SelectCategories(NSArray selection)
        {
            int count = 0;
            long size = 0L;
            NotifySelectionStarted();
            foreach (ListItem listItem in m_items)
            {
                // This cast requires m_items to hold only category items, which is the case while
                // the WinPhone source is shown.
                CategoryItem category = (CategoryItem)listItem;
                category.SetChecked(false);
                foreach (DataFile file in category.Category.Files)
                {
                    m_selection[file] = false;
                }
            }
            for (int i = 0; i < selection.Count; i++)
            {
                NSString key = new NSString("Index");
                NSDictionary info = new NSDictionary(selection.ValueAt((uint)i));
                int index = int.Parse(info.ObjectForKey(key).ToString());
                CategoryItem item = m_items[index] as CategoryItem;
                item.SetChecked(true);
                NotifyItemUpdating();
                if (item != null)
                {
                    ApplySelection(item, true);
                }
                NotifyItemUpdated();
            }
            // Count and size cover only entries set to true. For example, files of 100 and 250
            // bytes give a count of 2 and a size of 350.
            foreach (KeyValuePair<DataFile, bool> pair in m_selection)
            {
                if (pair.Value)
                {
                    count++;
                    size += pair.Key.Size;
                }
            }
            NotifySelectionChanged(count, size);
            // The saved selection and the re-sync reflect the new state only after all indices
            // have been applied.
            BackupStore.SaveSelection(m_selection);
            SyncAssistantDevice(false);
        }

        /// <summary>
        /// The device is selected first, which updates m_source and may show a dialog, before its
        /// backup is deleted.
        /// </summary>
        public void DeleteDevice(NSDictionary info)
        {
            Console.WriteLine("DeleteDevice");
            if (info == null)
            {
                return;
            }
            NSString key = new NSString("Index");
            int index = int.Parse(info.ObjectForKey(key).ToString());
            SelectDeviceAt(index);
            DeviceItem item = m_items[index] as DeviceItem;
            if (item != null)
            {
                item.Backup.Delete();
                m_items.RemoveAt(index);
                MessageHelper.Show("Delete", "The backup has been deleted.");
                // Indices are renumbered from 0 after the removal, so "Index" stays equal to the
                // position in m_items. For example, deleting index 1 of 3 turns the old index 2
                // into 1. Every remaining item must be a DeviceItem.
                NSMutableArray list = new NSMutableArray();
                int i = 0;
                foreach (ListItem listItem in m_items)
                {
                    DeviceItem device = listItem as DeviceItem;
                    object[] values = new object[] { device.Name, device.Detail, i.ToString(), device.Backup.Id };
                    object[] keys = new object[] { "Name", "Detail", "Index", "Id" };
                    list.Add(NSDictionary.FromObjectsAndKeys(values, keys));
                    i++;
                }
                NotifyDeviceListChanged(list);
            }
        }

        /// <summary>
        /// A null or empty name counts as valid. Only non-empty names are checked by
        /// InputValidator.
        /// </summary>
        public bool IsValidName(string name)
        {
            bool valid = true;
            if (!string.IsNullOrEmpty(name))
            {
                if (!InputValidator.IsValid(name))
                {
                    valid = false;
                }
            }
            return valid;
        }

        /// <summary>
        /// iCloud and Android produce no message, and no dialog is shown when the message is empty.
        /// </summary>
        public void ShowRefreshMessage(bool refreshed)
        {
            string message = string.Empty;
            switch (m_sourceType)
            {
                case SourceType.BlackBerry10:
                    if (refreshed)
                    {
                        message = "The BlackBerry 10 device list has been refreshed.";
                    }
                    else
                    {
                        message = "The BlackBerry 10 device list has been loaded.";
                    }
                    break;
                case SourceType.BlackBerry:
                    if (refreshed)
                    {
                        message = "The BlackBerry backup list has been refreshed.";
                    }
                    else
                    {
                        message = "The BlackBerry backup list has been loaded.";
                    }
                    break;
                case SourceType.WinPhone:
                    if (refreshed)
                    {
                        message = "The data list has been refreshed.";
                    }
                    else
                    {
                        message = "The data list has been loaded.";
                    }
                    break;
                case SourceType.ICloud:
                    break;
                case SourceType.Android:
                    break;
                case SourceType.ITunes:
                    if (refreshed)
                    {
                        message = "The iTunes backup list has been refreshed.";
                    }
                    else
                    {
                        message = "The iTunes backup list has been loaded.";
                    }
                    break;
            }
            string title = string.Empty;
            if (!string.IsNullOrEmpty(message))
            {
                if (refreshed)
                {
                    title = "Refresh";
                }
                else
                {
                    title = "Load";
                }
                MessageHelper.Show(title, message);
            }
        }

        public void OnDeviceEvent(DeviceEvent e)
        {
            if (e == DeviceEvent.Changed)
            {
                RefreshSource();
                ShowRefreshMessage(true);
            }
        }

        /// <summary>
        /// Selecting the source that is already current does nothing. The old phone is released and
        /// the selection and source are cleared before CurrentSource changes. Loads still running
        /// for the old type are then dropped by OnDevicesLoaded.
        /// </summary>
        public void SwitchSource(SourceType type)
        {
            if (type != m_sourceType)
            {
                if (m_selPhone != null)
                {
                    bool released = PhoneHelper.Release(m_selPhone);
                }
                SelectedPhone = null;
                m_source = null;
                NotifyDeviceSelected();
                CurrentSource = type;
                // While a SyncService process is running, WinPhone shows an empty list and
                // returns. No load starts and no load message is shown.
                if (type == SourceType.WinPhone)
                {
                    if (IsProcessRunning())
                    {
                        NotifyProcessRunning();
                        NotifyDeviceListChanged(new NSArray());
                        return;
                    }
                }
                RefreshSource();
                ShowRefreshMessage(false);
            }
        }

		#endregion

		#region private api

        private void OnDetectFailed(object sender, EventArgs a)
        {
            EventHandler handler = BackupDetectFailed;
            if (null != handler)
            {
                handler(this, a);
            }
        }

        private void OnDetectDone(object sender, EventArgs a)
        {
        }

        private void OnSelectedPhoneChanged(EventArgs a)
        {
            EventHandler handler = SelectedPhoneChanged;
            if (null != handler)
            {
                handler(this, a);
            }
        }

        /// <summary>
        /// Shows a dialog only for BlackBerry and BlackBerry 10 sources.
        /// </summary>
        private void ShowBackupState(bool locked)
        {
            string message = string.Empty;
            if (m_sourceType == SourceType.BlackBerry10)
            {
                if (locked)
                {
                    message = "This BlackBerry 10 backup is not available.";
                }
                else
                {
                    message = "This BlackBerry 10 backup is available.";
                }
                MessageHelper.Show("This BlackBerry 10 backup is not available.", message);
            }
            if (m_sourceType == SourceType.BlackBerry)
            {
                if (locked)
                {
                    message = "This BlackBerry backup is not available.";
                }
                else
                {
                    message = "This BlackBerry backup is available.";
                }
                MessageHelper.Show("This BlackBerry backup is not available.", message);
            }
        }

        /// <summary>
        /// Defaults to Failed. Only s_errorNoSpace maps to NotEnoughSpace; every other error code
        /// stays Failed.
        /// </summary>
        private void OnBackupCompleted(object sender, CompletedEventArgs e)
        {
            BackupResult result = BackupResult.Failed;
            if (e.Status == OperationStatus.Success)
            {
                result = BackupResult.Success;
            }
            else if (s_errorGeneral == e.ErrorCode)
            {
                result = BackupResult.Failed;
            }
            else if (s_errorNoSpace == e.ErrorCode)
            {
                result = BackupResult.NotEnoughSpace;
            }
            if (m_listener != null)
            {
                m_listener.BackupCompleted(this, result);
            }
        }

        /// <summary>
        /// UserState is expected to be a "done/total" string. For example, "3/10" reports 3 and 10.
        /// Any other number of parts is ignored, and non-numeric parts make Convert.ToInt32 throw.
        /// </summary>
        private void OnRestoreProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (m_listener != null)
            {
                string state = e.UserState as string;
                string[] parts = state.Split(new char[] { '/' });
                if (parts.Length == 2)
                {
                    m_listener.RestoreProgressChanged(this, Convert.ToInt32(parts[0]), Convert.ToInt32(parts[1]));
                }
            }
        }

        private void OnRestoreCompleted(object sender, CompletedEventArgs e)
        {
            RestoreResult result = RestoreResult.Failed;
            if (e.Status == OperationStatus.Success)
            {
                result = RestoreResult.Success;
            }
            if (m_listener != null)
            {
                // A cleared m_restoring overrides the task's own status, so a restore that
                // finishes after CancelRestore is still reported as Cancelled.
                if (!m_restoring)
                {
                    result = RestoreResult.Cancelled;
                }
                m_listener.RestoreCompleted(this, result);
            }
        }

        private void OnDeleteCompleted(object sender, CompletedEventArgs e)
        {
            bool deleted = false;
            if (e.Status == OperationStatus.Success)
            {
                deleted = true;
            }
            if (m_listener != null)
            {
                m_listener.DeleteCompleted(this, deleted);
            }
        }

        /// <summary>
        /// m_biBackups is replaced only on success. After a failure, the previous cache and its
        /// indices stay in place, and an empty list is sent to the listener.
        /// </summary>
        private void OnBackupsLoaded(object sender, CompletedEventArgs e)
        {
            NSMutableArray list = new NSMutableArray();
            LoadResult result = LoadResult.Failed;
            if (e.Status == OperationStatus.Success)
            {
                result = LoadResult.Success;
                m_biBackups = e.UserState as BackupInfo[];
                // A null array or a zero-length array is reported as Empty rather than Success.
                if (m_biBackups == null || m_biBackups.Length <= 0)
                {
                    result = LoadResult.Empty;
                }
                if (m_biBackups != null)
                {
                    int index = 0;
                    foreach (BackupInfo backup in m_biBackups)
                    {
                        // Unknown maps to "0", Valid to "1", Invalid to "2". Any other status
                        // stays "0".
                        string status = "0";
                        if (backup.Status == BackupStatus.Unknown)
                        {
                            status = "0";
                        }
                        else if (backup.Status == BackupStatus.Valid)
                        {
                            status = "1";
                        }
                        else if (backup.Status == BackupStatus.Invalid)
                        {
                            status = "2";
                        }
                        object[] values = new object[] { index.ToString(), backup.DisplayName, backup.Date.ToString("yyyy-MM-dd HH:mm:ss"), backup.Size, status, backup.Count.ToString() };
                        object[] keys = new object[] { "BackupIndex", "BackupName", "BackupDate", "BackupSize", "BackupStatus", "BackupCount" };
                        list.Add(NSDictionary.FromObjectsAndKeys(values, keys));
                        index++;
                    }
                }
            }
            if (m_listener != null)
            {
                m_listener.BackupsLoaded(this, result, list);
            }
        }

        private void NotifySourceLocked(SourceType type)
        {
            if (m_listener != null)
            {
                m_listener.SourceLocked(this, type);
            }
        }

        private void NotifyProcessRunning()
        {
            if (m_listener != null)
            {
                m_listener.ProcessRunning(this);
            }
        }

        private void NotifyDeviceListChanged(NSArray list)
        {
            if (m_listener != null)
            {
                m_listener.DeviceListChanged(this, list);
            }
        }

        private void NotifyDeviceSelected()
        {
            if (m_listener != null)
            {
                m_listener.DeviceSelected(this);
            }
        }

        private void NotifyLoginCompleted(bool success)
        {
            if (m_listener != null)
            {
                m_listener.LoginCompleted(this, success);
            }
        }

        private void NotifyDeviceCleared()
        {
            if (m_listener != null)
            {
                m_listener.DeviceCleared(this);
            }
        }

        private void NotifyBackupDeviceReady(bool isChangeController)
        {
            if (m_listener != null)
            {
                m_listener.BackupDeviceReady(this, isChangeController);
            }
        }

        private void NotifyLoginRequired(string blackBerryId, string devicePin)
        {
            if (m_listener != null)
            {
                m_listener.LoginRequired(this, blackBerryId, devicePin);
            }
        }

        private void NotifyLoginStatus(int code, bool waiting, string message)
        {
            if (m_listener != null)
            {
                m_listener.LoginStatusChanged(this, code, waiting, message);
            }
        }

        /// <summary>
        /// An index past the end of m_items is ignored. m_source is updated only for a DeviceItem;
        /// for category items it keeps its previous value.
        /// </summary>
        private void SelectDeviceAt(int index)
        {
            if (m_items.Count > index)
            {
                ListItem item = m_items[index];
                if (item != null)
                {
                    SelectedPhone = item.Phone;
                    State = ManagerState.None;
                    if (m_items[index] as DeviceItem != null)
                    {
                        m_source = (m_items[index] as DeviceItem).Backup;
                    }
                    BlackBerry10Backup device = m_source as BlackBerry10Backup;
                    // For BlackBerry sources, m_source must be set here. A locked backup clears
                    // the selection instead of selecting it.
                    if (m_sourceType == SourceType.BlackBerry10 || m_sourceType == SourceType.BlackBerry)
                    {
                        if (m_source.IsLocked)
                        {
                            NotifySourceLocked(m_sourceType);
                            SelectedPhone = null;
                            NotifyDeviceCleared();
                            ShowBackupState(true);
                        }
                        else
                        {
                            ShowBackupState(false);
                            // A BlackBerry 10 device that needs a login and is not logged in
                            // raises LoginRequired instead of DeviceSelected. Login then finishes
                            // the selection.
                            if (m_sourceType == SourceType.BlackBerry10 && device != null)
                            {
                                if (!device.NeedsLogin)
                                {
                                    NotifyDeviceSelected();
                                }
                                else if (device.IsLoggedIn)
                                {
                                    NotifyDeviceSelected();
                                }
                                else
                                {
                                    NotifyLoginRequired(device.BlackBerryId, device.DevicePin);
                                }
                            }
                            else
                            {
                                NotifyDeviceSelected();
                            }
                        }
                    }
                    else
                    {
                        NotifyDeviceSelected();
                    }
                }
            }
        }

        /// <summary>
        /// Shows a dialog only for BlackBerry and BlackBerry 10 sources. A count of zero gives the
        /// "not found" text.
        /// </summary>
        private void ShowScanResult(int count)
        {
            string message = string.Empty;
            string title = string.Empty;
            if (m_sourceType == SourceType.BlackBerry10)
            {
                title = "BlackBerry 10 devices";
                if (count > 0)
                {
                    message = "Devices were found.";
                }
                else
                {
                    message = "No device was found.";
                }
            }
            else if (m_sourceType == SourceType.BlackBerry)
            {
                title = "BlackBerry backups";
                if (count > 0)
                {
                    message = "Backups were found.";
                }
                else
                {
                    message = "No backup was found.";
                }
            }
            if (!string.IsNullOrEmpty(title))
            {
                if (!string.IsNullOrEmpty(message))
                {
                    MessageHelper.Show(title, message);
                }
            }
        }

        /// <summary>
        /// WinPhone clears the file selection before reloading. Categories load on a thread-pool
        /// thread unless SyncService is running. iCloud and Android only show an empty list.
        /// </summary>
        private void RefreshSource()
        {
            switch (m_sourceType)
            {
                case SourceType.ITunes:
                case SourceType.BlackBerry10:
                case SourceType.BlackBerry:
                    LoadDevices();
                    break;
                case SourceType.WinPhone:
                    m_selection.Clear();
                    if (IsProcessRunning())
                    {
                        NotifyProcessRunning();
                        NotifyDeviceListChanged(new NSArray());
                    }
                    else
                    {
                        WaitCallback load = LoadCategories;
                        IAsyncResult result = load.BeginInvoke(null, OnCategoriesLoaded, null);
                    }
                    break;
                case SourceType.ICloud:
                    NotifyDeviceListChanged(new NSArray());
                    break;
                case SourceType.Android:
                    NotifyDeviceListChanged(new NSArray());
                    break;
            }
        }

        /// <summary>
        /// BlackBerry 10 devices come from the manager's scan. Other types load on a thread-pool
        /// thread. The source type is captured now so OnDevicesLoaded can reject stale results.
        /// </summary>
        private void LoadDevices()
        {
            List<DeviceBackup> devices = new List<DeviceBackup>();
            SourceType type = m_sourceType;
            if (type == SourceType.BlackBerry10)
            {
                DeviceOperation operation = BlackBerry10Manager.Instance.Scan(OnBlackBerry10ScanCompleted, null);
            }
            else
            {
                Action<SourceType> load = t =>
                {
                    if (t == SourceType.ITunes)
                    {
                        m_devices = ITunesBackupStore.GetBackups();
                    }
                    else if (t == SourceType.BlackBerry)
                    {
                        m_devices = BackupStore.GetBackups();
                        ShowScanResult(m_devices.Length);
                    }
                    if (m_devices != null)
                    {
                        devices.AddRange(m_devices);
                    }
                };
                IAsyncResult result = load.BeginInvoke(type, OnDevicesLoaded, new KeyValuePair<SourceType, List<DeviceBackup>>(type, devices));
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread when the loading delegate finishes. AsyncState carries the
        /// source type captured when loading started. If the user has switched sources since then,
        /// the result is dropped so the list never shows another source's devices.
        /// </summary>
        private void OnDevicesLoaded(IAsyncResult result)
        {
            KeyValuePair<SourceType, List<DeviceBackup>> pair = (KeyValuePair<SourceType, List<DeviceBackup>>)result.AsyncState;
            List<DeviceBackup> devices = pair.Value;
            // String literals are interned, so every lock on this literal shares one monitor
            // across the process.
            lock ("DeviceListLock")
            {
                if (CurrentSource == pair.Key)
                {
                    m_items.RemoveRange(0, m_items.Count);
                    List<DeviceItem> items = new List<DeviceItem>();
                    if (devices != null)
                    {
                        foreach (DeviceBackup device in devices)
                        {
                            // BlackBerry backups without a name are left out of the list entirely.
                            if (m_sourceType == SourceType.BlackBerry)
                            {
                                if (string.IsNullOrEmpty(device.Name))
                                {
                                    continue;
                                }
                            }
                            items.Add(new DeviceItem(device, m_sourceType));
                        }
                        // Items are sorted before the indices are assigned, so each "Index" the UI
                        // receives equals the item's position in m_items. SelectDevice and
                        // DeleteDevice depend on that.
                        items.Sort(new DeviceItemComparer());
                        NSMutableArray list = new NSMutableArray();
                        int index = 0;
                        foreach (DeviceItem item in items)
                        {
                            m_items.Add(item);
                            object[] values = new object[] { item.Name, item.Detail, index.ToString(), item.Backup.Id };
                            object[] keys = new object[] { "Name", "Detail", "Index", "Id" };
                            list.Add(NSDictionary.FromObjectsAndKeys(values, keys));
                            index++;
                        }
                        NotifyDeviceListChanged(list);
                    }
                    else
                    {
                        NotifyDeviceListChanged(new NSMutableArray());
                    }
                }
            }
        }

        /// <summary>
        /// Resets the selection and the list. The item at index 0 is the one created with true as
        /// its third argument, and all of its files start out selected and are saved.
        /// </summary>
        private void ShowCategories()
        {
            NSMutableArray list = new NSMutableArray();
            SelectedPhone = m_categories.Phone;
            m_state = ManagerState.None;
            NotifyDeviceSelected();
            m_selection.Clear();
            m_items.RemoveRange(0, m_items.Count);
            if (m_categories.Categories != null && m_categories.Categories.Length > 0)
            {
                for (int i = 0; i < m_categories.Categories.Length; i++)
                {
                    CategoryItem item = new CategoryItem(m_categories.Categories, m_categories.Categories[i], i == 0);
                    m_items.Add(item);
                    string detail = item.Category.Count.ToString();
                    if (item.IsAll)
                    {
                        detail = item.Detail;
                    }
                    object[] values = new object[] { item.Name, detail, i.ToString() };
                    object[] keys = new object[] { "Name", "Detail", "Index" };
                    list.Add(NSDictionary.FromObjectsAndKeys(values, keys));
                }
                NotifyDeviceListChanged(list);
                foreach (DataFile file in m_categories.Categories[0].Files)
                {
                    m_selection.Add(file, true);
                }
                BackupStore.SaveSelection(m_selection);
            }
            else
            {
                // With no categories, a single "All" placeholder with id -1 and no files is added
                // on the main thread.
                BeginInvokeOnMainThread(() =>
                {
                    CategoryItem item = new CategoryItem(m_categories.Categories, new DataCategory(-1L, "All", new DataFile[0]), true);
                    m_items.Add(item);
                    object[] values = new object[] { "All", "0", "0" };
                    object[] keys = new object[] { "Name", "Detail", "Index" };
                    list.Add(NSDictionary.FromObjectsAndKeys(values, keys));
                    NotifyDeviceListChanged(list);
                });
            }
            SelectDeviceAt(0);
        }

        /// <summary>
        /// Results are discarded if the user left the WinPhone source while categories were
        /// loading.
        /// </summary>
        private void OnCategoriesLoaded(IAsyncResult result)
        {
            if (CurrentSource == SourceType.WinPhone)
            {
                ShowCategories();
            }
        }

        private void LoadCategories(object state)
        {
            m_categories = BackupStore.LoadCategories();
        }

        private void NotifySelectionStarted()
        {
            if (m_listener != null)
            {
                m_listener.SelectionStarted(this);
            }
        }

        private void NotifySelectionChanged(int count, long size)
        {
            if (m_listener != null)
            {
                m_listener.SelectionChanged(this, count, size);
            }
        }

        private void NotifyItemUpdating()
        {
            if (m_listener != null)
            {
                m_listener.ItemUpdating(this);
            }
        }

        private void NotifyItemUpdated()
        {
            if (m_listener != null)
            {
                m_listener.ItemUpdated(this);
            }
        }

        /// <summary>
        /// For the "All" item, every file already keyed in m_selection is set to check; files not
        /// yet in the map are not added. The values are copied into a new dictionary instead of
        /// being assigned inside the loop, because setting values while enumerating a Dictionary
        /// throws InvalidOperationException on this framework.
        /// </summary>
        private void ApplySelection(CategoryItem item, bool check)
        {
            if (item.IsAll)
            {
                Dictionary<DataFile, bool> selection = new Dictionary<DataFile, bool>();
                foreach (KeyValuePair<DataFile, bool> pair in m_selection)
                {
                    selection.Add(pair.Key, check);
                }
                m_selection.Clear();
                m_selection = selection;
            }
            else
            {
                // For a single category, a file is left untouched when another checked category,
                // other than the first list item, holds the same file.
                foreach (DataFile file in item.Category.Files)
                {
                    bool found = false;
                    foreach (ListItem listItem in m_items)
                    {
                        CategoryItem other = (CategoryItem)listItem;
                        if (other != item)
                        {
                            if (other != m_items[0] && other.Checked)
                            {
                                foreach (DataFile otherFile in other.Category.Files)
                                {
                                    if (otherFile == file)
                                    {
                                        found = true;
                                        break;
                                    }
                                }
                            }
                        }
                        if (found)
                        {
                            break;
                        }
                    }
                    if (!found)
                    {
                        m_selection[file] = check;
                    }
                }
            }
        }

        /// <summary>
        /// Matches by process name only. Any number of matches above zero counts as running.
        /// </summary>
        private bool IsProcessRunning()
        {
            bool running = false;
            Process[] processes = Process.GetProcessesByName("SyncService");
            if (processes != null)
            {
                if (processes.Length > 0)
                {
                    running = true;
                }
            }
            return running;
        }

        #endregion
    }
}
