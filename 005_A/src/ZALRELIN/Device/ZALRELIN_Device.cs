namespace ZALRELIN.Device
{
    public enum AppIgnoreType { Normal = 0, Ignore = 1, Protect = 2 }
    public enum AppRubbishType { All = 0, Cookie = 1, Cache = 2, Temp = 3 }
    public enum RubbishFileType { None = 0, LogFile = 1, PhotoVideoCache = 2, iTunesRadio = 3, iTunesSync = 4, AppRubbish = 5, DownloadCache = 6 }
    /// <summary>
    /// The values are powers of two so they can be combined with bitwise OR. There is no [Flags]
    /// attribute, so ToString prints combinations as numbers.
    /// 003_A's wipe names the stages 009_A's YSI starts (2, 4, 8, then 32 on iOS) by what it
    /// wipes in each, and answers each with the step YSI waits for (3, 4, 5): Application = App,
    /// Account = Media, User = Photo, SecondaryStorage = WipeData; Privacy and DeviceSetting, which
    /// it wipes together, are OpenFindMyiPhone and ResetFactory.
    /// </summary>
    public enum WipeCategory { None = 0, BackupEncry = 1, App = 2, Media = 4, Photo = 8, Setting = 16, WipeData = 32, OpenFindMyiPhone = 64, ResetFactory = 128, Application = App, Account = Media, User = Photo, SecondaryStorage = WipeData, Privacy = OpenFindMyiPhone, DeviceSetting = ResetFactory }
    /// <summary>
    /// High is 0, so an unset WipeLevel defaults to High.
    /// All is 009_A's (QSI starts its wipe screen with it); nothing compares it with the others,
    /// so it has a value of its own.
    /// </summary>
    public enum WipeLevel { High = 0, Medium = 1, Lower = 2, All = 3 }
    /// <summary>
    /// This enum also uses distinct bits so categories can be combined.
    /// </summary>
    public enum WipeSomeCategory { None = 0, BackupEncry = 1, Contacts = 2, Messages = 4, CallHistory = 8, CalendarAndReminder = 0x10, Notes = 0x20, VoiceMemo = 0x40, SafariBookmark = 0x80, Photo = 0x100, App = 0x200, RestoreiDevice = 0x400, WipeData = 0x800, RebootEfficient = 0x1000, iTunesBackup = 0x2000, OpenFindMyiPhone = 0x4000 }
    /// <summary>
    /// The values are implicit, counting from None = 0 to RebootEfficient = 20. Reordering members
    /// changes any stored or compared integers.
    /// 003_A's steps, after its WipeCategory names: Applications = App, Accounts = Media, Users =
    /// Photo, Settings = Setting, Restore = RestoreiDevice.
    /// </summary>
    public enum WipeStep { None, Backup, OpenFindMyiPhone, App, Media, Photo, Setting, Contacts, Messages, CallHistory, CalendarAndReminder, Notes, VoiceMemo, SafariBookmark, EraserPhoto, EraseriTunesBackup, Reboot, WipeData, BackupiDevice, RestoreiDevice, RebootEfficient, Applications = App, Accounts = Media, Users = Photo, Settings = Setting, Restore = RestoreiDevice }
}
