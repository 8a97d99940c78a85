using System.Collections.Generic;
using WUL.Localization;
namespace A
{
    /// <summary>
    /// Fixed table of the field types known for the device, kept in registration order. Lookups are
    /// linear scans.
    /// </summary>
    class QDK : System.Collections.Generic.List<YKH>, XKH
    {
        public QDK()
        {
            // Every code appears once in the table. Several entries share the same key and label
            // under different categories, for example 33 under (ALH)2 and 258 under (ALH)32.
            JB(33, MGK.I(1561), AWM.I(MGK.I(1570), MGK.I(1561)), (ALH)2);
            JB(34, MGK.I(1368), AWM.I(MGK.I(1351), MGK.I(1368)), (ALH)2);
            JB(64, MGK.I(1587), AWM.I(MGK.I(1600), MGK.I(1587)), (ALH)2);
            JB(35, MGK.I(1621), AWM.I(MGK.I(1630), MGK.I(1621)), (ALH)2);
            JB(36, MGK.I(1647), AWM.I(MGK.I(1654), MGK.I(1647)), (ALH)2);
            JB(32, MGK.I(1669), AWM.I(MGK.I(1680), MGK.I(1669)), (ALH)2);
            JB(96, MGK.I(1699), AWM.I(MGK.I(1710), MGK.I(1699)), (ALH)2);
            JB(37, MGK.I(1729), AWM.I(MGK.I(1738), MGK.I(1729)), (ALH)2);
            JB(80, MGK.I(1755), AWM.I(MGK.I(1762), MGK.I(1755)), (ALH)2);
            JB(112, MGK.I(1777), AWM.I(MGK.I(1786), MGK.I(1777)), (ALH)2);
            JB(48, MGK.I(1803), AWM.I(MGK.I(1814), MGK.I(1803)), (ALH)2);
            JB(65, MGK.I(1833), AWM.I(MGK.I(1856), MGK.I(1833)), (ALH)2);
            JB(81, MGK.I(1885), AWM.I(MGK.I(1902), MGK.I(1885)), (ALH)2);
            JB(97, MGK.I(1925), AWM.I(MGK.I(1946), MGK.I(1925)), (ALH)2);
            JB(113, MGK.I(1973), AWM.I(MGK.I(1992), MGK.I(1973)), (ALH)2);
            JB(66, MGK.I(2017), AWM.I(MGK.I(2040), MGK.I(2017)), (ALH)2);
            JB(82, MGK.I(2069), AWM.I(MGK.I(2086), MGK.I(2069)), (ALH)2);
            JB(98, MGK.I(2109), AWM.I(MGK.I(2130), MGK.I(2109)), (ALH)2);
            JB(114, MGK.I(2157), AWM.I(MGK.I(2176), MGK.I(2157)), (ALH)2);
            JB(258, MGK.I(1561), AWM.I(MGK.I(1570), MGK.I(1561)), (ALH)32);
            JB(257, MGK.I(1368), AWM.I(MGK.I(1351), MGK.I(1368)), (ALH)32);
            JB(256, MGK.I(1669), AWM.I(MGK.I(1680), MGK.I(1669)), (ALH)32);
            JB(260, MGK.I(1561), AWM.I(MGK.I(1570), MGK.I(1561)), (ALH)4);
            JB(261, MGK.I(1368), AWM.I(MGK.I(1351), MGK.I(1368)), (ALH)4);
            JB(259, MGK.I(1669), AWM.I(MGK.I(1680), MGK.I(1669)), (ALH)4);
            JB(273, MGK.I(1561), AWM.I(MGK.I(1570), MGK.I(1561)), (ALH)256);
            JB(274, MGK.I(1368), AWM.I(MGK.I(1351), MGK.I(1368)), (ALH)256);
            JB(272, MGK.I(1669), AWM.I(MGK.I(1680), MGK.I(1669)), (ALH)256);
            JB(288, MGK.I(2201), AWM.I(MGK.I(2208), MGK.I(2201)), (ALH)128);
            JB(289, MGK.I(2223), AWM.I(MGK.I(2230), MGK.I(2223)), (ALH)128);
            JB(304, MGK.I(2245), AWM.I(MGK.I(2254), MGK.I(2245)), (ALH)128);
            JB(1, MGK.I(1368), AWM.I(MGK.I(1351), MGK.I(1368)), (ALH)64);
            JB(9, MGK.I(2271), AWM.I(MGK.I(2288), MGK.I(2271)), (ALH)1024);
            JB(19, MGK.I(2313), AWM.I(MGK.I(2336), MGK.I(2313)), (ALH)1024);
        }
        /// <summary>
        /// Builds the entry and appends it to this list. Nothing checks for an existing entry with
        /// the same code.
        /// </summary>
        public PDK JB(int code, string key, string label, ALH category, ZKH kind)
        {
            PDK fieldType = new PDK(code, key, label, category, kind);
            this.Add(fieldType);
            return fieldType;
        }
        YKH XKH.JB(int code, string key, string label, ALH category, ZKH kind)
        {
            return this.JB(code, key, label, category, kind);
        }
        /// <summary>
        /// This overload sets the kind to ZKH.QH.
        /// </summary>
        public PDK JB(int code, string key, string label, ALH category)
        {
            return JB(code, key, label, category, ZKH.QH);
        }
        /// <summary>
        /// Needs an exact match on both code and category. A combined category value never matches
        /// here, unlike QH. The first match wins, and null is returned when nothing matches.
        /// </summary>
        public YKH UD(int code, ALH category)
        {
            foreach (YKH fieldType in this)
            {
                if (fieldType.WC == code)
                {
                    if (fieldType.TH == category)
                    {
                        return fieldType;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// A non-numeric string gives null rather than throwing. For example, "258" is parsed to
        /// 258 and then looked up.
        /// </summary>
        public YKH UD(string code, ALH category)
        {
            int value;
            if (int.TryParse(code, out value))
            {
                return this.UD(value, category);
            }
            return null;
        }
        /// <summary>
        /// This is a bit test rather than an equality test, so entries of several categories come
        /// back in one call, e.g. (ALH)2 | (ALH)32. Results keep registration order. The array is
        /// empty when nothing matches.
        /// </summary>
        public YKH[] QH(ALH category)
        {
            List<YKH> result = new List<YKH>();
            foreach (YKH fieldType in this)
            {
                if ((int)(fieldType.TH & category) != 0)
                {
                    result.Add(fieldType);
                }
            }
            return result.ToArray();
        }
        /// <summary>
        /// Uses the same exact code-and-category match as UD. It returns string.Empty, never null,
        /// when nothing matches.
        /// </summary>
        public string GZ(int code, ALH category)
        {
            foreach (YKH fieldType in this)
            {
                if (fieldType.WC == code)
                {
                    if (fieldType.TH == category)
                    {
                        return fieldType.GE;
                    }
                }
            }
            return string.Empty;
        }
        YKH XKH.this[int index]
        {
            get { return this[index]; }
        }
    }
}
