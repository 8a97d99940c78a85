using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace A
{
    internal static class UXF
    {
        private static Hashtable interfaceGuids;

        #region Methods

        static UXF()
        {
            interfaceGuids = new Hashtable();

            interfaceGuids.Add(typeof(IOOX_MOBILEDEV_MGR_API), InterfaceIds.Manager);
            interfaceGuids.Add(typeof(IOOX_MOBILEDEV_IPOD_API), InterfaceIds.IPod);
            interfaceGuids.Add(typeof(IOOX_MOBILEDEV_XTZ_API), InterfaceIds.Xtz);
        }

        #endregion

        /// <summary>
        /// Only types registered in the static constructor are accepted; any other type gets null
        /// without native code being called.
        /// </summary>
        public static Object I(Type type)
        {
            if (interfaceGuids.ContainsKey(type))
            {
                object instance;
                if (UXF.CreateObject((Guid)interfaceGuids[type], out instance) == 0)
                {
                    return instance;
                }
            }

            return null;
        }

        /// <summary>
        /// Unlike CreateObject, this method does not release the pointer, so the reference it
        /// carries passes to the caller.
        /// </summary>
        public static IntPtr uz(Type type)
        {
            if (interfaceGuids.ContainsKey(type))
            {
                IntPtr pointer = IntPtr.Zero;
                if (UXF.CreateMobileDevMgr((Guid)interfaceGuids[type], out pointer) == 0)
                {
                    return pointer;
                }
            }

            return IntPtr.Zero;
        }

        [DllImport("iMobileDevice.dll", ExactSpelling=true)]
        private static extern int CreateMobileDevMgr([MarshalAs(UnmanagedType.LPStruct)]Guid IID_MOBILEDEV_MGR,out IntPtr ppUnk);

        private static int CreateObject(Guid interfaceId, out object instance)
        {
            IntPtr pointer = IntPtr.Zero;
            int result = UXF.CreateMobileDevMgr(interfaceId, out pointer);
            if (result == 0)
            {
                // The wrapper holds its own reference, so the reference returned by the native
                // call is released right after wrapping.
                instance = Marshal.GetObjectForIUnknown(pointer);
                Marshal.Release(pointer);
            }
            else
            {
                instance = null;
            }

            return result;
        }

        private static class InterfaceIds
        {
            public static readonly Guid Manager = new Guid("7CDD3B0C-1C9E-4f8f-9A22-FBE05852D141");
            public static readonly Guid IPod = new Guid("8A191989-60CA-4107-AEC8-FA75C21F63CA");
            public static readonly Guid Xtz = new Guid("08CDD3A2-F18B-4a60-8ED2-134BF8FD6F21");
        }
    }
}
