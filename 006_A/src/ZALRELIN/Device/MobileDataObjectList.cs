namespace ZALRELIN.Device
{
    using System.Collections.Generic;
    // Joined to the Core's names: the item is XVD, its id DNH.WC.
    using IDataItem = A.XVD;
    using IMediaIdentity = A.DNH;

    /// <summary>
    /// 设备数据对象项列表
    /// </summary>
    /// <typeparam name="I"></typeparam>
    internal class MobileDataObjectList<I, Z> : DataItemList<I, Z>
        where I : class, IDataItem, Z
        where Z : class, IMediaIdentity
    {
        public MobileDataObjectList()
        {
        }

        /// <summary>
        /// 查询匹配的项目
        /// </summary>
        /// <param name="keyValue"></param>
        /// <returns></returns>
        public Z FindMatchItem(object keyValue)
        {
            foreach (Z item in (IEnumerable<Z>)this)
            {
                // object.Equals compares boxed values including their type, so a long Id 5 does
                // not match an int key 5. The first match wins; null if none.
                if (object.Equals(item.WC, keyValue))
                {
                    return item;
                }
            }

            return null;
        }
    }
}
