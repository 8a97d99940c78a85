namespace ZALRELIN.Device
{
    /// <summary>
    /// 设备分类文件数据项
    /// </summary>
    /// <typeparam name="I"></typeparam>
    internal abstract class MobileFileDataEntryItem<I> : MobileFileEntryItem<I> where I : CategoryFileItemEntry, new()
    {
        public MobileFileDataEntryItem()
        {
        }

        public MobileFileDataEntryItem(string sourcePath)
            : base(sourcePath)
        {
        }

        /// <summary>
        /// Base fields are filled first; the category is set only when the data also provides
        /// ICategoryInfo.
        /// </summary>
        public override void FromFileData(object fileData)
        {
            base.FromFileData(fileData);
            ICategoryInfo ci = fileData as ICategoryInfo;
            if (ci != null)
            {
                this.BaseData.Category = ci.Category;
            }
        }

        public MediaCategoryType Category
        {
            get
            {
                return this.BaseData.Category;
            }
        }
    }
}
