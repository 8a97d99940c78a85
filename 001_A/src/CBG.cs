namespace A
{
    using System;

    /// <summary>
    /// A media library of a device (readable iPodMediaAdapterBase): its device (oq) and the device's
    /// database (GZ), the queue of its actions (HZ), of its saves and syncs (ot), and the database's
    /// queue, where it loads (os). ZP frees what a library holds.
    /// </summary>
    internal abstract class CBG : IDisposable
    {
        internal readonly LYF oq;
        internal readonly IDG ot;
        private readonly DZF database;
        private readonly IDG actions;

        protected CBG(LYF device, IDG actions, IDG syncActions)
        {
            this.oq = device;
            this.actions = actions;
            this.ot = syncActions;
            this.database = device.PC.Info;
        }

        public DZF GZ
        {
            get { return this.database; }
        }

        public IDG HZ
        {
            get { return this.actions; }
        }

        internal IDG os
        {
            get { return this.database.Queue; }
        }

        public void Dispose()
        {
            this.ZP(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void ZP(bool disposing)
        {
        }
    }

    /// <summary>A media library of one type of media (readable iPodMediaAdapterBase with its MediaType).</summary>
    internal abstract class EBG : CBG
    {
        private readonly ZALRELIN.Device.MediaType mediaType;

        protected EBG(LYF device, IDG actions, IDG syncActions, ZALRELIN.Device.MediaType mediaType)
            : base(device, actions, syncActions)
        {
            this.mediaType = mediaType;
        }

        public ZALRELIN.Device.MediaType MediaType
        {
            get { return this.mediaType; }
        }
    }

    /// <summary>
    /// The video library of a device, with its playlists (MCG). No device of this part makes one; its
    /// extensions (I) are those of the other media library (LBG.I) that the music library's readable
    /// copy does not list as its own.
    /// </summary>
    internal class ECG : EBG
    {
        internal static readonly string[] I = new string[] { WDG.I(2984), WDG.I(68698), WDG.I(68705), WDG.I(68712), WDG.I(68719), WDG.I(68726), WDG.I(68733) };

        private readonly MCG playlists;

        public ECG(LYF device, IDG actions, IDG syncActions)
            : base(device, actions, syncActions, ZALRELIN.Device.MediaType.Video)
        {
            this.playlists = new MCG(this);
        }

        public MCG PS
        {
            get { return this.playlists; }
        }
    }
}
