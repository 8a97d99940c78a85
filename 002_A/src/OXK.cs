using System;

namespace A
{
    /// <summary>
    /// Time conversion and forward-slash path helpers.
    /// </summary>
    internal static class OXK
    {
        // Methods
        public static DateTime I(DateTime value)
        {
            // A value that JBL.I matches against DateTime.MinValue comes back unchanged; any other
            // value is converted.
            if (JBL.I(value, DateTime.MinValue))
            {
                return value.ToUniversalTime();
            }
            return value;
        }

        public static DateTime Z(DateTime value)
        {
            if (JBL.I(value, DateTime.MinValue))
            {
                return value.ToLocalTime();
            }
            return value;
        }

        /// <summary>
        /// Parent of a slash path: "a/b/c" gives "a/b". A slash only at index 0, or no slash, gives
        /// an empty string, so "/a" gives "".
        /// </summary>
        public static string AB(string path)
        {
            if (!string.IsNullOrEmpty(path))
            {
                int length = path.LastIndexOf('/');
                if (length > 0)
                {
                    return path.Substring(0, length);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Both parts are normalized first; a null or empty side returns the other one. The
        /// EBL.I(0x10) string is inserted only when neither side has a slash at the join; otherwise
        /// IBL.I joins them as they are.
        /// </summary>
        public static string I(string first, string second)
        {
            first = BB(first);
            second = BB(second);
            if (!string.IsNullOrEmpty(first))
            {
                if (!string.IsNullOrEmpty(second))
                {
                    if (('/' != first[first.Length - 1]) && ('/' != second[0]))
                    {
                        return HBL.I(first, EBL.I(0x10), second);
                    }
                    return IBL.I(first, second);
                }
                return first;
            }
            return second;
        }

        public static string BB(string path)
        {
            if (!string.IsNullOrEmpty(path))
            {
                return path.Replace('\\', '/');
            }
            return path;
        }

        /// <summary>
        /// Prefixes are tested in the order XO, YO, VC and the first match wins; null, empty or
        /// unmatched input gives F.
        /// </summary>
        public static CJH I(EPH paths, string path)
        {
            if (!string.IsNullOrEmpty(path))
            {
                if (path.StartsWith(paths.XO.CB))
                {
                    return CJH.C;
                }
                if (path.StartsWith(paths.YO.CB))
                {
                    return CJH.D;
                }
                if (path.StartsWith(paths.VC.CB))
                {
                    return CJH.I;
                }
                return CJH.F;
            }
            return CJH.F;
        }
    }
}
