using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using ZALRELIN.Device;

namespace A{
/// <summary>
/// An album on the phone, with its fields held in an AlbumData. Its LB and YB are stubs that return
/// null.
/// </summary>
internal class SymbianAlbum : VVD<SymbianAlbum.AlbumData>, SNH, OJH, NJH, DNH, XVD, YJK
{
private SymbianAlbumItemList items;
private QJH category;
private DJH state;

/// <summary>
/// The Id comes from the category: Camera gives 3, Gallery gives 4, and any other category gives 0.
/// The title/path constructor below skips this mapping, so its Id stays 0 whatever the category.
/// </summary>
public SymbianAlbum(JMH entry, QJH category)
{
AQ.Set(0, entry.I, entry.Z);
this.category = category;
if (category == QJH.Camera)
{
AQ.Id = 3;
}
else if (category == QJH.Gallery)
{
AQ.Id = 4;
}
else
{
AQ.Id = 0;
}
items = new SymbianAlbumItemList(this);
state = DJH.None;
}

public SymbianAlbum(string title, string folderPath, QJH category)
{
AQ.Set(0, title, folderPath);
this.category = category;
items = new SymbianAlbumItemList(this);
state = DJH.None;
}

public SymbianAlbumItemList IT
{
get { return items; }
}

TNH SNH.IT
{
get { return items; }
}

public string Title
{
get { return AQ.Title; }
// An equal title changes nothing. Otherwise the last folder segment is replaced. For FolderPath
// "E:\Images\Old" and the value "New", the parent "E:\Images" is joined to "New" with the
// MGK.I(4607) text between them. A null parent from a root path joins as empty. Only the stored
// fields change; this setter makes no device call.
set
{
if (StringInequality.AreDifferent(value, AQ.Title))
{
AQ.Title = value;
AQ.FolderPath = ThreeStringConcat.Join(Path.GetDirectoryName(AQ.FolderPath), MGK.I(4607), value);
}
}
}

public string NC
{
get { return AQ.FolderPath; }
set { AQ.FolderPath = value; }
}

public QJH Category
{
get { return category; }
}

public DJH XC
{
get { return state; }
}

public object WC
{
get { return AQ.Id; }
// When the value doesn't parse, TryParse sets Id to 0 instead of keeping the old Id.
set
{
if (AQ != null)
{
int.TryParse(value.ToString(), out AQ.Id);
}
}
}

/// <summary>
/// LB and YB always return null, so callers must check the result. The item class throws
/// NotSupportedException instead.
/// </summary>
public MMK LB(DKK kind, object state)
{
return null;
}

public MMK YB(VYJ format, Size size, BKK callback, object state)
{
return null;
}

/// <summary>
/// These are fields, not properties, so Set and the int.TryParse out argument can write them
/// directly.
/// </summary>
public class AlbumData : WVD
{
public int Id;
public string Title;
public string FolderPath;

public AlbumData()
{
}

public void Set(int id, string title, string folderPath)
{
Id = id;
Title = title;
FolderPath = folderPath;
}
}
}

internal partial class SymbianAlbumItemList : DataItemList<SymbianAlbumItem, RNH>, TNH, ICollection, IEnumerable
{
private SymbianAlbum album;

/// <summary>
/// Each list belongs to one album. Items created through GZ are bound to that album and to the
/// given source.
/// </summary>
public SymbianAlbumItemList(SymbianAlbum album)
{
this.album = album;
}

/// <summary>
/// Names added through this overload are always treated as photos.
/// </summary>
public RNH JB(string name)
{
return JB(name, MediaCategoryType.Photo);
}

public RNH GZ(JMH entry, UEK source)
{
SymbianAlbumItem item = new SymbianAlbumItem(album, source, entry);
Add(item);
return item;
}

void TNH.Clear()
{
base.Clear();
}

bool TNH.UL(RNH item)
{
return base.Remove(item);
}

void TNH.RemoveAt(int index)
{
base.RemoveAt(index);
}

RNH TNH.this[int index]
{
get { return base[index]; }
}
}

internal class SymbianAlbumItem : VVD<SymbianAlbumItem.ItemData>, RNH, ZIH, YIH, XIH, WIH, XVD, YJK, BJH, DNH, AJH
{
private SNH album;
private UEK source;

/// <summary>
/// The item's fields are filled from the entry once, here. The album and source are kept for the
/// file operations below.
/// </summary>
public SymbianAlbumItem(SNH album, UEK source, JMH entry)
{
this.album = album;
this.source = source;
AQ.Load(entry);
}

/// <summary>
/// Reads go through the source with this item's FilePath; the item holds no file data itself.
/// </summary>
public MMK EC(VYJ format, BKK callback, object state)
{
return source.Z(NC, format, callback, state);
}

public MMK WB(ZYJ format, BKK callback, object state)
{
return source.I(NC, format, callback, state);
}

public MMK YB(VYJ format, Size size, BKK callback, object state)
{
return new GMK(false, callback, state);
}

/// <summary>
/// XB and LB always throw NotSupportedException for this item type.
/// </summary>
public MMK XB(ZYJ format, BKK callback, object state)
{
throw new NotSupportedException();
}

public SNH GZ
{
get { return album; }
}

public string GC
{
get { return AQ.Title; }
set { AQ.Title = value; }
}

public string JC
{
get { return AQ.FileName; }
}

public string LC
{
get { return AQ.Extension; }
}

public string NC
{
get { return AQ.FilePath; }
}

public long SC
{
get { return AQ.Size; }
}

public DateTime PC
{
get { return AQ.Created; }
}

public DateTime BD
{
get { return AQ.Modified; }
}

public CJH CD
{
get { return AQ.Source; }
}

public DJH XC
{
get { return DJH.None; }
}

public MediaType AD
{
get { return AQ.Kind; }
}

public MediaCategoryType TK
{
get { return MediaCategoryType.Photo; }
}

public object WC
{
get { return AQ.Id; }
}

public Size SK
{
get { return Size.Empty; }
}

public double RK
{
get { return AQ.Rating; }
}

/// <summary>
/// XK, UK, WK and VK accept assignments but discard them. Reads always give 0 or an empty string.
/// </summary>
public int XK
{
get { return 0; }
set { }
}

public string DD
{
get { return string.Empty; }
}

public string UK
{
get { return string.Empty; }
set { }
}

public string WK
{
get { return string.Empty; }
set { }
}

public string VK
{
get { return string.Empty; }
set { }
}

public MMK LB(DKK kind, object state)
{
throw new NotSupportedException();
}

public Stream FC(PUK access, FileOptions options)
{
return source.DB(NC, access, options);
}

public class ItemData : WVD
{
public int Id;
public string Title;
public string FileName;
public string Extension;
public string FilePath;
public long Size;
public double Rating;
public DateTime Created;
public DateTime Modified;
public CJH Source = CJH.Camera;
public MediaType Kind = MediaType.Image;

public ItemData()
{
}

/// <summary>
/// Id and Rating are always reset to 0. Created and Modified both take entry.DB, so they are always
/// equal. Neither entry.I nor entry.Z may be null: a null name fails at TrimStart and a null path
/// at Contains.
/// </summary>
public void Load(JMH entry)
{
Id = 0;
Title = Path.GetFileNameWithoutExtension(entry.I);
FileName = entry.I;
char[] trimChars = CharArrayFactory.Create(1);
trimChars[0] = '.';
// Path.GetExtension keeps the dot, and it is trimmed here. "IMG_1.jpg" gives the Title "IMG_1" and
// the Extension "jpg"; a name with no extension gives "".
Extension = Path.GetExtension(entry.I).TrimStart(trimChars);
Rating = 0d;
FilePath = entry.Z;
Size = entry.AB;
Created = entry.DB;
Modified = entry.DB;
// The test is ordinal and case-sensitive. A path without the MGK.I(4391) text marks the item as
// Other.
Source = !entry.Z.Contains(MGK.I(4391)) ? CJH.Other : CJH.Camera;
}
}
}

internal class SymbianPathHelper
{
public SymbianPathHelper()
{
}

/// <summary>
/// The regex is built once and shared by all AreSamePath calls.
/// </summary>
private static readonly Regex PathPattern = new Regex(MGK.I(4828));

/// <summary>
/// Null and empty count alike. The MGK.I(4106) text goes between the parts only when neither side
/// touches a backslash. So ("a", "b") gives "a", that text, then "b", and ("a\", "b") gives "a\b".
/// Touching backslashes are both kept: ("a\", "\b") gives "a\\b". An empty left returns right
/// unchanged, even when right is null.
/// </summary>
public static string Combine(string left, string right)
{
if (!string.IsNullOrEmpty(left))
{
if (!string.IsNullOrEmpty(right))
{
if (left[left.Length - 1] != '\\' && right[0] != '\\')
{
return ThreeStringConcat.Join(left, MGK.I(4106), right);
}
return TwoStringConcat.Join(left, right);
}
return left;
}
return right;
}

/// <summary>
/// Exact equality is checked first, so two nulls are equal. Otherwise both sides are reduced to the
/// regex's first group and compared again. If second doesn't match, it is compared whole; if first
/// doesn't match, the result is false whatever second is. A null first with a different second
/// throws from Regex.Match. All comparisons are case-sensitive.
/// </summary>
public static bool AreSamePath(string first, string second)
{
if (StringEquality.AreEqual(first, second))
{
return true;
}
Match firstMatch = PathPattern.Match(first);
if (firstMatch != null && firstMatch.Success)
{
first = firstMatch.Groups[1].Value;
Match secondMatch = PathPattern.Match(second);
if (secondMatch != null && secondMatch.Success)
{
second = secondMatch.Groups[1].Value;
}
if (StringEquality.AreEqual(first, second))
{
return true;
}
}
return false;
}
}

internal sealed class DeviceTextsArrayFactory
{
internal static DeviceTexts[] Create(int length)
{return new DeviceTexts[length];}
}internal sealed class ZLHCast
{
/// <summary>
/// These casts throw InvalidCastException on a wrong type.
/// </summary>
internal static ZLH From(object value)
{return (ZLH) value;}
}internal sealed class PointerToVoid
{
internal static unsafe void* Convert(nint value)
{return (void*) value;}
}internal sealed class VDKCast
{
internal static VDK From(object value)
{return (VDK) value;}
}internal sealed class VoidToPointer
{
internal static unsafe nint Convert(void* value)
{return (nint) value;}
}internal sealed class ODKArrayFactory
{
internal static ODK[] Create(int length)
{return new ODK[length];}
}internal sealed class JMHArrayLength
{
/// <summary>
/// The length helpers throw NullReferenceException on a null array.
/// </summary>
internal static nuint Of(JMH[] values)
{return (nuint) values.Length;}
}internal sealed class FileOperationTypeHandle
{
internal static RuntimeTypeHandle Get()
{return typeof(FileOperation).TypeHandle;}
}internal sealed class WDKCast
{
internal static WDK From(object value)
{return (WDK) value;}
}internal sealed class PointerToInt64
{
internal static long Convert(nint value)
{return (long) value;}
}internal sealed class StringEquality
{
/// <summary>
/// String == is ordinal and case-sensitive, and two nulls are equal.
/// </summary>
internal static bool AreEqual(string left, string right)
{return left == right;}
}internal sealed class Int64ToPointer
{
/// <summary>
/// In a 32-bit process the high 32 bits of the value are dropped.
/// </summary>
internal static nint Convert(long value)
{return (nint) value;}
}internal sealed class PointerInequality
{
internal static bool AreDifferent(IntPtr left, nint right)
{return left != right;}
}internal sealed class YBKReset
{
internal static void Clear(ref YBK value)
{value = default(YBK);}
}internal sealed class StringArrayFactory
{
internal static string[] Create(int length)
{return new string[length];}
}internal sealed class ODKArrayLength
{
internal static nuint Of(ODK[] values)
{return (nuint) values.Length;}
}internal sealed class UEKSafeCast
{
/// <summary>
/// This is the only cast here that yields null on a wrong type instead of throwing.
/// </summary>
internal static UEK From(object value)
{return value as UEK;}
}internal sealed class InfoRequestTypeHandle
{
internal static RuntimeTypeHandle Get()
{return typeof(InfoRequest).TypeHandle;}
}internal sealed class ODKCast
{
internal static ODK From(object value)
{return (ODK) value;}
}internal sealed class FFKCast
{
internal static FFK From(object value)
{return (FFK) value;}
}internal sealed class DataChunkArrayFactory
{
internal static DataChunk[] Create(int length)
{return new DataChunk[length];}
}internal sealed class WFKCast
{
internal static WFK From(object value)
{return (WFK) value;}
}internal sealed class DataChunkTypeHandle
{
internal static RuntimeTypeHandle Get()
{return typeof(DataChunk).TypeHandle;}
}internal sealed class DataBufferReset
{
internal static void Clear(ref DataBuffer value)
{value = default(DataBuffer);}
}internal sealed class UFKCast
{
internal static UFK From(object value)
{return (UFK) value;}
}internal sealed class DeviceInfoTypeHandle
{
internal static RuntimeTypeHandle Get()
{return typeof(DeviceInfo).TypeHandle;}
}internal sealed class PointerEquality
{
internal static bool AreEqual(IntPtr left, nint right)
{return left == right;}
}internal sealed class VOHArrayLength
{
internal static nuint Of(VOH[] values)
{return (nuint) values.Length;}
}internal sealed class DeviceTimeTypeHandle
{
internal static RuntimeTypeHandle Get()
{return typeof(DeviceTime).TypeHandle;}
}internal sealed class ItemIdReset
{
internal static void Clear(ref ItemId value)
{value = default(ItemId);}
}internal sealed class VOHReset
{
internal static void Clear(ref VOH value)
{value = default(VOH);}
}internal sealed class SendParamsTypeHandle
{
internal static RuntimeTypeHandle Get()
{return typeof(SendParams).TypeHandle;}
}internal sealed class KOHCast
{
internal static KOH From(object value)
{return (KOH) value;}
}internal sealed class StringInequality
{
internal static bool AreDifferent(string left, string right)
{return left != right;}
}internal sealed class DateTimeReset
{
internal static void Clear(ref DateTime value)
{value = default(DateTime);}
}internal sealed class ThreeStringConcat
{
/// <summary>
/// A null part concatenates as empty, so the result is never null.
/// </summary>
internal static string Join(string first, string second, string third)
{return first + second + third;}
}internal sealed class SymbianAlbumCast
{
internal static SymbianAlbum From(object value)
{return (SymbianAlbum) value;}
}internal sealed class ByteArrayFactory
{
internal static byte[] Create(int length)
{return new byte[length];}
}internal sealed class CultureArrayLength
{
internal static nuint Of(System.Globalization.CultureInfo[] values)
{return (nuint) values.Length;}
}internal sealed class ByteArrayLength
{
internal static nuint Of(byte[] values)
{return (nuint) values.Length;}
}internal sealed class ZAKReset
{
internal static void Clear(ref ZAK value)
{value = default(ZAK);}
}internal sealed class CharArrayFactory
{
internal static char[] Create(int length)
{return new char[length];}
}internal sealed class NAKCast
{
internal static NAK From(object value)
{return (NAK) value;}
}internal sealed class XAKReset
{
internal static void Clear(ref XAK value)
{value = default(XAK);}
}internal sealed class StringArrayLength
{
internal static nuint Of(string[] values)
{return (nuint) values.Length;}
}internal sealed class DeviceInfoReset
{
internal static void Clear(ref DeviceInfo value)
{value = default(DeviceInfo);}
}internal sealed class DateTimeEquality
{
internal static bool AreEqual(DateTime left, DateTime right)
{return left == right;}
}internal sealed class TwoStringConcat
{
internal static string Join(string first, string second)
{return first + second;}
}internal sealed class DataChunkReset
{
internal static void Clear(ref DataChunk value)
{value = default(DataChunk);}
}internal sealed class UEKCast
{
internal static UEK From(object value)
{return (UEK) value;}
}internal sealed class FileParamsTypeHandle
{
internal static RuntimeTypeHandle Get()
{return typeof(FileParams).TypeHandle;}
}internal sealed class DataChunkArrayLength
{
internal static nuint Of(DataChunk[] values)
{return (nuint) values.Length;}
}internal sealed class ZBKTypeHandle
{
internal static RuntimeTypeHandle Get()
{return typeof(ZBK).TypeHandle;}
}internal sealed class FileParamsReset
{
internal static void Clear(ref FileParams value)
{value = default(FileParams);}
}internal sealed class SendParamsReset
{
internal static void Clear(ref SendParams value)
{value = default(SendParams);}
}internal sealed class UserPartnershipTypeHandle
{
internal static RuntimeTypeHandle Get()
{return typeof(UserPartnership).TypeHandle;}
}internal sealed class DeviceTextsTypeHandle
{
internal static RuntimeTypeHandle Get()
{return typeof(DeviceTexts).TypeHandle;}
}internal sealed class XBKTypeHandle
{
internal static RuntimeTypeHandle Get()
{return typeof(XBK).TypeHandle;}
}internal sealed class DeviceTextsReset
{
internal static void Clear(ref DeviceTexts value)
{value = default(DeviceTexts);}
}internal sealed class ConnectionInfoReset
{
internal static void Clear(ref ConnectionInfo value)
{value = default(ConnectionInfo);}
}internal sealed class UserPartnershipReset
{
internal static void Clear(ref UserPartnership value)
{value = default(UserPartnership);}
}internal sealed class DeviceEventHandlerCast
{
internal static DeviceEventHandler From(object value)
{return (DeviceEventHandler) value;}
}internal sealed class DateTimeInequality
{
internal static bool AreDifferent(DateTime left, DateTime right)
{return left != right;}
}internal sealed class ObjectArrayFactory
{
internal static object[] Create(int length)
{return new object[length];}
}internal sealed class DeviceTimeReset
{
internal static void Clear(ref DeviceTime value)
{value = default(DeviceTime);}
}internal sealed class YBKTypeHandle
{
internal static RuntimeTypeHandle Get()
{return typeof(YBK).TypeHandle;}
}internal sealed class VLHCast
{
internal static VLH From(object value)
{return (VLH) value;}
}internal sealed class PointerToInt32
{
/// <summary>
/// The cast is unchecked, so a 64-bit pointer keeps only its low 32 bits: 0x1_0000_0001 becomes 1.
/// </summary>
internal static int Convert(nint value)
{return (int) value;}
}
}
