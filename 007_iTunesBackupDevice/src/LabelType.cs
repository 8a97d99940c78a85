using System;

namespace iTunesBackupDevice
{
    /// <summary>
    /// The phone's built-in labels of a contact's values. A known label is kept as the number of its
    /// value; the birthday is 11.
    /// </summary>
    internal enum LabelType
    {
        None = 0,
        Mobile = 1,
        Home = 2,
        Work = 3,
        Main = 4,
        HomeFAX = 5,
        WorkFAX = 6,
        Pager = 7,
        Other = 8,
        HomePage = 9,
        Anniversary = 10,
        Birthday = 11,
    }

    internal static class LabelHelper
    {
        /// <summary>The built-in label of this name (in any case), or None.</summary>
        internal static LabelType Parse(string name)
        {
            foreach (LabelType label in Enum.GetValues(typeof(LabelType)))
            {
                if (string.Equals(label.ToString(), name, StringComparison.OrdinalIgnoreCase))
                {
                    return label;
                }
            }

            return LabelType.None;
        }
    }
}
