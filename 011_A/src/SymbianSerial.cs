namespace A{
using System;
using System.IO;
using System.Globalization;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Each holder class below keeps one process-wide static field with no initializer, so it reads
/// null until some caller assigns it. Nothing here locks around reads or writes.
/// </summary>
internal sealed class EntryCache
{
internal static JMH[] Entries;}
internal sealed class RequestHolder
{
internal static REK Current;}
internal sealed class SyncLock
{
/// <summary>
/// Locking on Root while it is still null throws ArgumentNullException, so it must be assigned
/// before the first lock.
/// </summary>
internal static object Root;}
internal sealed class DeviceHolder
{
internal static DEK Current;}
internal sealed class TaskHolder
{
internal static MMK Current;}
internal sealed class CallbackHolder
{
/// <summary>
/// The static field keeps the delegate reachable. A delegate whose only reference is the function
/// pointer handed to native code can be collected, and a later native call would then jump into
/// freed memory.
/// </summary>
internal static ItemNotificationCallback Notification;}
internal sealed class CultureHolder
{
internal static CultureInfo Current;}
internal sealed class DriveListHolder
{
internal static List<ODK> Drives;}
internal sealed class BufferHolder
{
internal static MemoryStream Stream;}
internal sealed class ByteBufferHolder
{
internal static System.Byte[] Data;}
internal sealed class TextHolder
{
internal static System.String Value;}
/// <summary>
/// These delegates are called from native code. Any instance passed out must stay referenced for as
/// long as the library may call it.
/// </summary>
internal delegate int TransferProgressCallback(
System.Int32 iOperation, 
System.Int32 iStatus, 
System.Int32 iTransferredBytes, 
System.Int32 iAllBytes);
internal delegate int FolderInfoCallback(
nint pFolderInfo);
/// <summary>
/// iState and the block length are by ref, so values the callback assigns are copied back to the
/// native caller.
/// </summary>
internal delegate int FileDataCallback(
System.Int32 iFSFunction, 
ref System.Int32 iState, 
System.Int32 iSizeOfFileDataBlockBuffer, 
ref System.Int32 iFileDataBlockLenght, 
nint pFileDataBlock);
/// <summary>
/// The native caller passes a pointer to an ItemId, so assignments to pItemID reach the caller's
/// structure.
/// </summary>
internal delegate int ItemNotificationCallback(
nint hCAHandle, 
System.Int32 iReason, 
System.Int32 iParam, 
ref ItemId pItemID);
internal delegate int OperationProgressCallback(
nint hOperHandle, 
System.Int32 iOperation, 
System.Int32 iCurrent, 
System.Int32 iTotalAmount, 
System.Int32 iStatus, 
nint pItemID);
internal delegate int SerialNumberCallback(
System.Int32 iStatus, 
[MarshalAs(UnmanagedType.LPWStr)]
System.String pstrSerialNumber);
internal delegate int ConnectionStateCallback(
System.Int32 iState, 
nint pConnInfoStructure);
internal delegate int MediaStatusCallback(
System.Int32 iStatus, 
nint pMedia);
internal delegate void DeviceEventHandler(object sender, MCK e);
internal delegate void ItemActionHandler(ItemAction action, ItemId itemId);
/// <summary>
/// Paths arrive as UTF-16 strings. PreserveSig keeps each signature as written instead of an
/// HRESULT-returning form.
/// </summary>
internal interface IDeviceNotificationSink
{
[MethodImpl(MethodImplOptions.PreserveSig)]
void Reset();
[MethodImpl(MethodImplOptions.PreserveSig)]
void OnItemAdded([MarshalAs(UnmanagedType.LPWStr)] System.String path, System.Int32 id);
[MethodImpl(MethodImplOptions.PreserveSig)]
void OnItemRemoved([MarshalAs(UnmanagedType.LPWStr)] System.String path, System.Int32 id);
[MethodImpl(MethodImplOptions.PreserveSig)]
void OnItemChanged([MarshalAs(UnmanagedType.LPWStr)] System.String path, System.Int32 id);}
public interface GEK
{
int EZ { get; set; }
int CS { get; set; }
byte[] FZ { get; set; }}
/// <summary>
/// Structs default to sequential layout, so the field order and types here are the native layout.
/// Adding, removing or reordering a field shifts every later offset. String fields marshal as
/// pointers to UTF-16 text and nint fields are pointer-sized, so the sizes differ between 32-bit
/// and 64-bit processes.
/// </summary>
internal struct NameParams{
public System.Int32 Size;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Name;}
internal struct UserPartnership{
public System.Int32 Size;
public nint Handle;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Name;
public System.Int32 Flags;
public nint Context;
public System.Int32 Type;
public nint Data;
public nint Reserved;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Description;}
internal struct DeviceCapabilities{
public System.Int32 Size;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text1;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text2;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text3;}
internal struct DeviceDetails{
public System.Int32 Size;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text1;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text2;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text3;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text4;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text5;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text6;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text7;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text8;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text9;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text10;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text11;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text12;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text13;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text14;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text15;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text16;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text17;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text18;
public System.Int32 Value1;
public System.Int32 Value2;
public System.Int32 Value3;
public nint Data;}
/// <summary>
/// No member has the value 0 or 1, so a default ItemAction matches no named value.
/// </summary>
internal enum ItemAction : System.Int32{
Added = 2,
Removed = 3,
Changed = 4,
Moved = 5,
Refreshed = 6,}
internal struct SourceFields{
public System.Int32 Size;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text1;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text2;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text3;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text4;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text5;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text6;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text7;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text8;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text9;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text10;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text11;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text12;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text13;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text14;
public nint Data;
public System.Int64 Length;
public System.Int32 Value1;
public System.Int32 Value2;
public System.Int32 Value3;
public System.Int32 Value4;
public System.Int32 Value5;
public System.Int32 Value6;
public System.Int32 Value7;
public System.Int32 Value8;
public System.Int32 Value9;
public System.Int32 Value10;
public System.Int32 Value11;
public System.Int32 Value12;
public System.Int32 Value13;
public System.Int32 Value14;
public System.Int32 Value15;
public System.Int32 Value16;
public System.Int32 Value17;
public System.Int32 Value18;
public System.Int32 Value19;
public System.Int32 Value20;
public System.Int32 Value21;
public System.Int32 Value22;
public System.Int32 Value23;
public System.Int32 Value24;
public System.Int32 Value25;
public System.Int32 Value26;
public System.Int32 Value27;
public System.Int32 Value28;
public System.Int32 Value29;
public System.Int32 Value30;
public System.Int32 Value31;
public System.Int32 Value32;
public System.Int32 Value33;
public System.Int32 Value34;
public System.Int32 Value35;
public System.Int32 Value36;
public System.Int32 Value37;
public System.Int32 Value38;
public System.Int32 Value39;
public System.Int32 Value40;
public System.Int32 Value41;
public System.Int32 Value42;
public System.Int32 Value43;
public System.Int32 Value44;
public System.Int32 Value45;
public System.Int32 Value46;
public System.Int32 Value47;
public System.Int32 Value48;}
internal struct FileEntry{
public System.Int32 Size;
public System.Int32 Id;
public System.Int32 Flags;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Name;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Path;
public System.Int32 Attributes;
public nint Length;
public nint Modified;}
/// <summary>
/// These are the same fields as FileEntry in another order (Length before Attributes, Path after),
/// with the strings as raw pointers. The two layouts cannot be read as each other.
/// </summary>
internal struct RawFileEntry{
public System.Int32 Size;
public System.Int32 Id;
public System.Int32 Flags;
public nint Name;
public nint Length;
public System.Int32 Attributes;
public nint Path;
public nint Modified;}
internal struct ItemId{
public System.Int32 Size;
public System.Int32 StoreId;
public System.Int32 ObjectId;
public System.Int32 ParentId;
public nint Path;
public System.Int32 Type;}
internal struct DataBuffer{
public System.Int32 Size;
public System.Int32 Length;
public nint Data;}
/// <summary>
/// Only the numbers count, and members are listed out of order (DirectorySelect = 32 follows
/// FileResumeWrite = 34). Renumbering changes behaviour; reordering does not.
/// </summary>
internal enum FileSystemFunction : System.Int32{
FileResumeRead = 33,
FileResumeWrite = 34,
SyncIdleBegin = 64,
DirectorySelect = 32,
FileOpenWrite = 36,
GetFileDetails = 37,
FileOpenRead = 35,
GetUserPartnership = 48,
SyncIdleCancel = 65,
SyncIdleEnd = 66,
SyncMetaSetSearch = 80,
SyncMetaSetSources = 81,
SyncMetaSetSourceOpen = 82,
ConfigurationDataListMetaSet = 96,
ConfigurationDataListMetaSetEntry = 97,
ConfigurationDataListMetaSetUpdates = 98,
DeviceDetailsProductReference = 112,
DeviceDetailsProductReferenceEntry = 113,
DeviceDetailsProductFormType = 114,}
internal enum MtpReadFunction : System.Int32{
MtpFileResumeRead = 256,
MtpFileOpenRead = 257,
MtpFileResumeWrite = 258,}
internal enum MtpFileFunction : System.Int32{
MtpFileOpenWrite = 259,
MtpFileReadFile = 260,
MtpFileWriteFile = 261,}
internal struct FileOperation{
public System.Int32 Size;
public System.Int32 Operation;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Source;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Target;
public System.Int32 Flags;}
internal enum MtpFolderFunction : System.Int32{
MtpDirectorySelect = 272,
MtpFolderInfoReceive = 273,
MtpFolderReceive = 274,}
internal struct DeviceTexts{
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text1;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text2;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text3;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text4;
public System.Int32 Count;
public nint Data;}
internal enum MtpManageFunction : System.Int32{
MtpFileDelete = 288,
MtpFolderDelete = 289,
MtpFileMove = 304,}
/// <summary>
/// "ConnAPI" is found by the normal DLL search. ExactSpelling stops probing for A/W-suffixed names,
/// and SetLastError lets Marshal.GetLastWin32Error read the error right after a call.
/// </summary>
internal static class ConnApi{
public const int ApiVersion = 10;
[DllImport("ConnAPI", EntryPoint="CFAPI_Initialize", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
public static extern System.Int32 Initialize(
System.Int32 version, 
nint reserved);
[DllImport("ConnAPI", EntryPoint="CFAPI_Terminate", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
public static extern System.Int32 Terminate(
nint handle);
[DllImport("ConnAPI", EntryPoint="CFAPI_GetAPIVersion", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
public static extern System.Int32 GetApiVersion();}
internal struct FileParams{
public System.Int32 Size;
public System.Int32 Mode;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Name;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Path;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Extension;
public System.Int32 Attributes;
public System.Int32 Flags;}
internal enum ConnectionEvent : System.Int32{
Attached = 9,
Detached = 19,}
internal struct PathParams{
public System.Int32 Size;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Path;}
/// <summary>
/// Sequential layout pads after Second so Milliseconds is 4-aligned. The offsets are Size 0, Year
/// 4, Month 6, Day 7, Hour 8, Minute 9, Second 10, Milliseconds 12 and TimeZone 16, for 20 bytes in
/// all.
/// </summary>
internal struct DeviceTime{
public System.Int32 Size;
public System.UInt16 Year;
public System.Byte Month;
public System.Byte Day;
public System.Byte Hour;
public System.Byte Minute;
public System.Byte Second;
public System.Int32 Milliseconds;
public System.Int32 TimeZone;}
internal struct FileInfoParams{
public System.Int32 Size;
public System.Int32 Flags;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Path;
public System.Int32 BufferSize;
public nint Buffer;}
internal struct InfoRequest{
public System.Int32 Size;
public System.Int32 Type;
public nint Data;}
internal struct FileInfoBlockParams{
public System.Int32 Size;
public System.Int32 Flags;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Path;
public System.Int32 Count;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Filter;}
internal struct DeviceInfo{
public System.Int32 Size;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text1;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text2;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text3;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text4;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text5;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text6;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Text7;}
internal struct RetrieveResult{
public System.Int32 Size;
public System.Int32 Count;
public nint Data;}
internal struct SendParams{
public System.Int32 Size;
[MarshalAs(UnmanagedType.LPWStr)]
public System.String Path;
public System.Int32 Length;
public nint Data;}
internal struct DataChunk{
public System.Int32 Size;
public System.Int32 Offset;
public System.Int32 Length;
public System.Int32 Total;
public nint Data;}
/// <summary>
/// Each one-byte flag is padded up to the pointer after it. That gives 36 bytes in a 32-bit process
/// (pointers at 8, 16, 24, 32) and 64 bytes in a 64-bit one (pointers at 8, 24, 40, 56).
/// </summary>
internal struct ConnectionInfo{
public System.Int32 Size;
public System.Byte HasName;
public nint Name;
public System.Byte HasAddress;
public nint Address;
public System.Byte HasMedia;
public nint Media;
public System.Byte HasProtocol;
public nint Protocol;}
/// <summary>
/// The four DeviceTime fields are embedded by value, 20 bytes each, not as pointers.
/// </summary>
internal struct TimeRange{
public System.Int32 Size;
public System.Int32 Flags;
public DeviceTime Start;
public DeviceTime End;
public System.Int32 ModifiedFlags;
public DeviceTime Modified;
public System.Int32 CreatedFlags;
public DeviceTime Created;
public System.Byte HasName;
public nint Name;
public System.Byte HasPath;
public nint Path;}
}
