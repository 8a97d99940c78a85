namespace WinphoneBackupDevice
{
    #region Colleciton a DeviceModel data set
    public interface ZAL
    {
        string OC
        {
            get;
            set;
        }
    }
    #endregion
}
