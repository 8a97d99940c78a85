using System;

namespace A
{
    /// <summary>
    /// Extends IDisposable; dispose each connection when finished, including after Connect returns
    /// false.
    /// </summary>
    internal interface IDeviceConnection: IDisposable
    {
        void Attach(IntPtr handle);

        /// <summary>
        /// Connect and StartSession report their outcome as bool, so check the result.
        /// </summary>
        bool Connect();

        bool StartSession();

        void StopSession();

        void Disconnect();

        ILJ OpenService(string name);

        void Refresh();

        string DeviceName
        {
            get;
        }

        string SerialNumber
        {
            get;
        }

        string DisplayName
        {
            get;
            set;
        }

        string ProductType
        {
            get;
        }

        string ModelNumber
        {
            get;
        }

        string DeviceClass
        {
            get;
        }

        int ProductId
        {
            get;
        }

        int FamilyId
        {
            get;
        }

        string FirmwareVersion
        {
            get;
        }

        /// <summary>
        /// Typed as System.Version, so comparisons are numeric: 10.0 sorts after 9.3, unlike with
        /// strings.
        /// </summary>
        Version OsVersion
        {
            get;
        }

        bool IsPaired
        {
            get;
        }

        string UniqueId
        {
            get;
        }

        string BuildVersion
        {
            get;
        }

        string HardwareModel
        {
            get;
        }

        IDeviceFileSystem FileSystem
        {
            get;
        }

        DZF Info
        {
            get;
        }

        ILJ MainService
        {
            get;
        }

        /// <summary>
        /// DeviceFamily members are single bits, so masks can test several families at once.
        /// </summary>
        DeviceFamily Family
        {
            get;
        }
    }
}
