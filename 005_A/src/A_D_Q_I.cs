namespace A
{
    using System;
    using System.Drawing;
    using ZALRELIN.Device;

    public interface BNC
    {
        MMK I(BKK I, object Z);
        MMK Z(BKK I, object Z);
        MMK AB(BKK I, object Z);
        MMK BB(BKK I, object Z);
        MMK CB(BKK I, object Z);
        MMK DB(BKK I, object Z);
        MMK EB(BKK I, object Z);
        string FB(string I, string Z);
        int GB { get; }
        int HB { get; }
        int IB { get; }
        long JB { get; }
        long KB { get; }
        System.Collections.Generic.List<string> LB { get; }
        long MB { get; }
    }

    /// <summary>
    /// Both delegates pass an INC. CNC identifies the source by sender, while DNC identifies it by
    /// app name.
    /// </summary>
    public delegate void CNC(object sender, INC fileInfo);

    public delegate void DNC(string appName, INC fileInfo);

    public interface ENC
    {
        MMK I(RubbishFileType I, DNC Z, CNC AB, BKK BB, object CB);
        MMK Z(RubbishFileType I, DNC Z, CNC AB, BKK BB, object CB);
        RJK AB(RubbishFileType I);
        void BB(RubbishFileType I, RJK Z);
        HNC CB(RubbishFileType I);
        FNC DB { get; }
    }

    /// <summary>
    /// This is a list of GNC entries with a string lookup and two long totals alongside it.
    /// </summary>
    public interface FNC : System.Collections.Generic.IList<GNC>, System.Collections.Generic.ICollection<GNC>, System.Collections.Generic.IEnumerable<GNC>, System.Collections.IEnumerable
    {
        GNC I(string I);
        long Z { get; }
        long AB { get; }
    }

    /// <summary>
    /// GNC extends QMC, so each entry also exposes app metadata such as DisplayName and Icon.
    /// </summary>
    public interface GNC : QMC
    {
        long I { get; }
        int Z { get; }
        HNC AB { get; }
        HNC BB { get; }
        HNC CB { get; }
        bool DB(AppRubbishType I);
        bool EB(AppRubbishType I);
    }

    /// <summary>
    /// This is a list of INC entries that also carries aggregate size and count totals and one
    /// AppIgnoreType.
    /// </summary>
    public interface HNC : System.Collections.Generic.IList<INC>, System.Collections.Generic.ICollection<INC>, System.Collections.Generic.IEnumerable<INC>, System.Collections.IEnumerable
    {
        long TotalFileSize { get; }
        int TotalCounts { get; }
        INC I(string I);
        AppIgnoreType Z { get; }
    }

    public interface INC
    {
        string I { get; }
        long Z { get; }
        string AB { get; }
        RubbishFileType BB { get; }
        AppIgnoreType CB { get; }
    }

    public interface JNC
    {
        LMH I { get; set; }
        HIH Z { get; }
        RYD AB { get; }
        KNC BB { get; }
        LNC CB { get; }
    }

    public interface KNC
    {
        MMK I(WipeLevel I, WipeCategory Z, BKK AB, ONC BB, object CB);
        MMK Z(WipeLevel I, WipeSomeCategory Z, BKK AB, ONC BB, object CB);
        bool AB(string I);
    }

    public interface LNC
    {
        MMK I(BKK I);
        MMK Z(System.Collections.IList I, System.Collections.Generic.Dictionary<MNC, int> Z, System.Collections.IList AB, string BB, BKK CB);
        MMK AB(BKK I);
        string BB { get; }
        MNC CB { get; }
        MMK DB(BKK I);
        System.Collections.Generic.IList<QMC> EB { get; }
        int FB { get; }
    }

    /// <summary>
    /// The values run contiguously from 0 to 15. LNC.Z receives them as Dictionary keys, so adding
    /// or renumbering members changes those keys.
    /// </summary>
    public enum MNC
    {
        I = 0,
        Z = 1,
        AB = 2,
        BB = 3,
        CB = 4,
        DB = 5,
        EB = 6,
        FB = 7,
        GB = 8,
        HB = 9,
        IB = 10,
        JB = 11,
        KB = 12,
        LB = 13,
        MB = 14,
        NB = 15
    }

    /// <summary>
    /// ONC carries a PNC holding the step and data WipeStep values.
    /// </summary>
    public delegate void ONC(object sender, PNC e);

    public interface QMC
    {
        string DisplayName { get; }
        /// <summary>
        /// The spelling "Indentifier" is part of the contract, so renaming it breaks every
        /// implementer and caller.
        /// </summary>
        string Indentifier { get; }
        string Path { get; }
        Bitmap Icon { get; }
        DateTime LastUseTime { get; }
        long AppSize { get; }
        string Version { get; }
        string InstallTime { get; }
    }

    public interface RMC
    {
        MMK I(int I, SMC Z, SMC AB, BKK BB, object CB);
        MMK Z(System.Collections.Generic.List<QMC> I, SMC Z, TMC AB, BKK BB, object CB);
        System.Collections.Generic.List<QMC> AB { get; }
        int BB { get; }
        System.Collections.Generic.List<QMC> CB { get; }
    }

    public delegate void SMC(QMC appItem);

    /// <summary>
    /// TMC carries a UMC, whose LevelType is normalised to High or Medium.
    /// </summary>
    public delegate void TMC(object sender, UMC args);

    public interface VMC
    {
        MMK I(ZMC I, object Z);
        MMK Z(WMC I, XMC Z, BKK AB, object BB);
        MMK AB(System.Collections.Generic.IList<BOH> I, string Z, XMC AB, BKK BB, object CB);
        void BB(BOH I, YMC Z);
        FOH CB { get; }
    }

    public delegate void WMC(BOH photo);

    /// <summary>
    /// The size is passed first, then the photo it belongs to.
    /// </summary>
    public delegate void XMC(long size, BOH photo);

    /// <summary>
    /// This reports both the compressed byte size and the resulting image.
    /// </summary>
    public delegate void YMC(long compressedSize, Image compressedImg);

    /// <summary>
    /// ZMC carries an ANC, which holds the error number and progress.
    /// </summary>
    public delegate void ZMC(object sender, ANC args);
}
