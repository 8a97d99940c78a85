using System;
using System.Drawing;
using System.IO;
using Newtonsoft.Json.Linq;
using A;
using XYK = ZALRELIN.WindowsPhone.SyncServices.Account;
using ZALRELIN.Device.BlackBerry.Serialization;

namespace WinphoneBackupDevice
{
    internal sealed class ACL
    {
        /// <summary>
        /// A hard cast throws InvalidCastException for a value of another type. The same holds for
        /// every (T) wrapper here.
        /// </summary>
        internal static QYK I(object value) { return (QYK)value; }
    }

    internal sealed class ADL
    {
        internal static ZYJ I(object value) { return (ZYJ)value; }
    }

    internal sealed class BCL
    {
        /// <summary>
        /// A null array throws NullReferenceException. The same holds for every Length wrapper
        /// below.
        /// </summary>
        internal static int I(ContactRecord[] items) { return items.Length; }
    }

    internal sealed class BDL
    {
        internal static VYJ I(object value) { return (VYJ)value; }
    }

    internal sealed class CCL
    {
        /// <summary>
        /// string.Concat treats null arguments as empty strings, so the result is never null.
        /// </summary>
        internal static string I(object first, object second) { return string.Concat(first, second); }
    }

    internal sealed class CDL
    {
        internal static TZK I(object value) { return (TZK)value; }
    }

    internal sealed class DDL
    {
        /// <summary>
        /// An "as" cast yields null for a value of another type instead of throwing, so callers
        /// must check for null. The same holds for every "as" wrapper here.
        /// </summary>
        internal static LSH I(object value) { return value as LSH; }
    }

    internal sealed class ECL
    {
        internal static int I(ContactGroupRecord[] items) { return items.Length; }
    }

    internal sealed class EDL
    {
        internal static WZK I(object value) { return (WZK)value; }
    }

    internal sealed class FCL
    {
        /// <summary>
        /// Ordinal comparison in which two nulls count as equal, so it returns false for them.
        /// </summary>
        internal static bool I(string left, string right) { return left != right; }
    }

    internal sealed class FDL
    {
        internal static ZZK I(object value) { return (ZZK)value; }
    }

    internal sealed class GCL
    {
        internal static XYK I(object value) { return (XYK)value; }
    }

    internal sealed class HCL
    {
        internal static RLH I(object value) { return value as RLH; }
    }

    internal sealed class ICL
    {
        /// <summary>
        /// Negative when left is earlier than right.
        /// </summary>
        internal static TimeSpan I(DateTime left, DateTime right) { return left - right; }
    }

    internal sealed class IDL
    {
        internal static DAL I(object value) { return (DAL)value; }
    }

    internal sealed class JCL
    {
        internal static int I(byte[] items) { return items.Length; }
    }

    internal sealed class JDL
    {
        internal static GAL I(object value) { return (GAL)value; }
    }

    internal sealed class KCL
    {
        /// <summary>
        /// A negative length throws OverflowException, and zero gives an empty array. The same
        /// holds for every allocation wrapper here.
        /// </summary>
        internal static char[] I(int length) { return new char[length]; }
    }

    internal sealed class KDL
    {
        internal static IDisposable I(object value) { return value as IDisposable; }
    }

    internal sealed class LCL
    {
        internal static bool I(DateTime left, DateTime right) { return left > right; }
    }

    internal sealed class MBL
    {
        internal static int I(CalllogRecord[] items) { return items.Length; }
    }

    internal sealed class MCL
    {
        internal static byte[] I(int length) { return new byte[length]; }
    }

    internal sealed class MDL
    {
        internal static string I(string first, string second, string third, string fourth) { return first + second + third + fourth; }
    }

    internal sealed class NBL
    {
        internal static JArray I(object value) { return (JArray)value; }
    }

    internal sealed class NDL
    {
        internal static KOH I(object value) { return (KOH)value; }
    }

    internal sealed class OBL
    {
        internal static JObject I(object value) { return (JObject)value; }
    }

    internal sealed class OCL
    {
        internal static string[] I(int length) { return new string[length]; }
    }

    internal sealed class ODL
    {
        internal static NAL I(object value) { return (NAL)value; }
    }

    internal sealed class PBL
    {
        /// <summary>
        /// A null token or a JSON null yields null; an object or array token throws
        /// ArgumentException.
        /// </summary>
        internal static string I(JToken token) { return (string)token; }
    }

    internal sealed class PCL
    {
        internal static int I(string[] items) { return items.Length; }
    }

    internal sealed class QBL
    {
        /// <summary>
        /// Throws when the token is null or cannot be converted to bool.
        /// </summary>
        internal static bool I(JToken token) { return (bool)token; }
    }

    internal sealed class QCL
    {
        internal static EventHandler I(object value) { return (EventHandler)value; }
    }

    internal sealed class QDL
    {
        internal static int I(MsgItemRecord[] items) { return items.Length; }
    }

    internal sealed class RBL
    {
        internal static bool I(string left, string right) { return left == right; }
    }

    internal sealed class RCL
    {
        internal static BKK I(object value) { return (BKK)value; }
    }

    internal sealed class RDL
    {
        internal static int I(MsgThreadRecord[] items) { return items.Length; }
    }

    internal sealed class SCL
    {
        internal static DGE I(object value) { return value as DGE; }
    }

    internal sealed class SDL
    {
        internal static MAL I(object value) { return (MAL)value; }
    }

    internal sealed class TBL
    {
        internal static int I(ContactRecord.GroupPropertyRecord[] items) { return items.Length; }
    }

    internal sealed class TDL
    {
        internal static UAL I(object value) { return (UAL)value; }
    }

    internal sealed class UBL
    {
        internal static int I(ContactRecord.NormalPropertyRecord[] items) { return items.Length; }
    }

    internal sealed class UCL
    {
        internal static object[] I(int length) { return new object[length]; }
    }

    internal sealed class UDL
    {
        internal static XAL I(object value) { return (XAL)value; }
    }

    internal sealed class VBL
    {
        internal static int I(ContactRecord.IMAddressPropertyRecord[] items) { return items.Length; }
    }

    internal sealed class VCL
    {
        internal static KSH I(object value) { return value as KSH; }
    }

    internal sealed class VDL
    {
        /// <summary>
        /// Resets the size to zero width and zero height.
        /// </summary>
        internal static void I(ref Size size) { size = default(Size); }
    }

    internal sealed class IXVEBEX
    {
        internal static int I(ContactRecord.AddressPropertyRecord[] items) { return items.Length; }
    }

    internal sealed class WDL
    {
        internal static AEL I(object value) { return value as AEL; }
    }

    internal sealed class XBL
    {
        internal static int I(ContactRecord.OrganizationPropertyRecord[] items) { return items.Length; }
    }

    internal sealed class XCL
    {
        internal static RZK I(object value) { return (RZK)value; }
    }

    internal sealed class XDL
    {
        internal static int I(char[] items) { return items.Length; }
    }

    internal sealed class YBL
    {
        internal static int I(ContactRecord.StringPropertyRecord[] items) { return items.Length; }
    }

    internal sealed class YCL
    {
        /// <summary>
        /// Null passes through as null, and any non-string value throws InvalidCastException.
        /// </summary>
        internal static string I(object value) { return (string)value; }
    }

    internal sealed class ZBL
    {
        internal static int I(ContactRecord.DatePropertyRecord[] items) { return items.Length; }
    }

    /// <summary>
    /// These holders start as null and are not assigned in this file. YAL passes GBL.I and GDL.I as
    /// trailing call arguments.
    /// </summary>
    internal sealed class DCL
    {
        internal static ContactGroupRecord[] I;
    }

    internal sealed class GDL
    {
        internal static string I;
    }

    internal sealed class HDL
    {
        internal static LSH I;
    }

    internal sealed class KBL
    {
        internal static QKH I;
    }

    internal sealed class LBL
    {
        internal static CalllogRecord[] I;
    }

    internal sealed class LDL
    {
        internal static Stream I;
    }

    internal sealed class NCL
    {
        internal static string[] I;
    }

    internal sealed class PDL
    {
        internal static MsgThreadRecord[] I;
    }

    internal sealed class SBL
    {
        internal static ContactRecord[] I;
    }

    internal sealed class WCL
    {
        internal static MMK I;
    }

    internal sealed class YDL
    {
        internal static MemoryStream I;
    }

    internal sealed class ZCL
    {
        internal static RLK I;
    }

    internal sealed class ZDL
    {
        internal static byte[] I;
    }
}
