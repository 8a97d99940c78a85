namespace ZALRELIN.Device
{
    using System;
    using System.Collections.Generic;
    // Joined to the Core's names: the item is XVD, its id DNH.WC.
    using IDataItem = A.XVD;
    using IMediaIdentity = A.DNH;

    /// <summary>
    /// 设备文件对象项列表
    /// </summary>
    /// <typeparam name="I"></typeparam>
    internal class MobileFileObjectList<I, Z> : MobileDataObjectList<I, Z>
        where I : class, IDataItem, Z
        where Z : class, IMediaIdentity, IFileItemInfo
    {
        public MobileFileObjectList()
        {
        }

        /// <summary>
        /// 查询匹配的项目
        /// </summary>
        /// <param name="keyPath"></param>
        /// <returns></returns>
        public Z FindByPath(string keyPath)
        {
            foreach (Z item in (IEnumerable<Z>)this)
            {
                // Paths compare ignoring case under the current culture; the first match wins,
                // null if none.
                if (String.Equals(item.Path, keyPath, StringComparison.CurrentCultureIgnoreCase))
                    return item;
            }

            return null;
        }
    }
}
