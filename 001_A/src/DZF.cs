namespace A
{
    using System;
    using PureMP;

    /// <summary>
    /// A device's media database as the libraries use it (readable iPodDatabase): the device's
    /// PureMP media device (IPodDevice) under the library's names, with its own action queue (BB),
    /// its state (GC), its device's file system (MC) and connection (PC). Z and AB group changes
    /// (Begin, End), CB and DB suspend and resume it, I reads it anew (PYF).
    /// </summary>
    internal sealed class DZF : PYF, IDisposable
    {
        private readonly IMediaDevice device;
        private readonly IPlaylistDevice playlists;
        private readonly IDG queue = new IDG("Database");
        private readonly HMH fileSystem;
        private readonly IDeviceConnection connection;
        private SJK state = SJK.None;

        public DZF(IPodDevice device, HMH fileSystem, IDeviceConnection connection)
        {
            this.device = device;
            this.playlists = device;
            this.fileSystem = fileSystem;
            this.connection = connection;
        }

        /// <summary>The database's own queue, where loads run.</summary>
        internal IDG Queue
        {
            get { return this.queue; }
        }

        internal IPlaylistDevice Playlists
        {
            get { return this.playlists; }
        }

        /// <summary>What the database can do: read and write once it was read, nothing before or after a failed read.</summary>
        public SJK GC
        {
            get { return this.state; }
        }

        public HMH MC
        {
            get { return this.fileSystem; }
        }

        public IDeviceConnection PC
        {
            get { return this.connection; }
        }

        public bool HasPendingCommits
        {
            get { return this.device.HasPendingCommits; }
        }

        public void BB(RWF action)
        {
            this.queue.BB(action);
        }

        public void Z()
        {
            this.device.Begin();
        }

        public void AB()
        {
            this.device.End();
        }

        public void CB()
        {
            this.device.Suspend();
        }

        public void DB()
        {
            this.device.Resume();
        }

        public bool I(IOperationContext context)
        {
            bool read = this.device.Refresh(context);
            this.state = read ? SJK.Pull | SJK.Push : SJK.None;
            return read;
        }

        public bool NB(out long id, XYF kinds)
        {
            return this.device.GetNewId(out id, kinds);
        }

        public bool TB(out long id)
        {
            return this.playlists.GetNewPlaylistId(out id);
        }

        public bool PB(long id, XYF kinds, out long result)
        {
            return this.device.MapId(id, kinds, out result);
        }

        public AZF IB(long id)
        {
            return this.device.GetTrack(id);
        }

        public bool OB(long id, string title, string fileName, string devicePath, ZYJ source, XYF kind, IOperationContext context)
        {
            return this.device.AddTrack(id, title, fileName, devicePath, source, kind, context);
        }

        public bool KB(long id, IOperationContext context)
        {
            return this.device.RemoveTrack(id, context);
        }

        public bool JB(AZF track, IOperationContext context)
        {
            return this.device.UpdateTrack(track, context);
        }

        public bool LB(long id, VYJ target, int width, int height, IOperationContext context)
        {
            return this.device.GetArtwork(id, target, width, height, context);
        }

        public XYF EC()
        {
            return this.device.GetSupportedKinds();
        }

        public AZF[] HB(XYF kinds)
        {
            return this.device.GetTracks(kinds);
        }

        public AZF[] HB(YYF mediaClass)
        {
            return this.device.GetTracks(mediaClass);
        }

        public CZF[] QB()
        {
            return this.playlists.GetPlaylists();
        }

        public bool WB(long id, IOperationContext context)
        {
            return this.playlists.DeletePlaylist(id, context);
        }

        public bool GB(XYF kinds, IOperationContext context)
        {
            return this.device.ClearTracks(kinds, context);
        }

        public bool EB(out int count, XYF kinds)
        {
            return this.device.GetTrackCount(out count, kinds);
        }

        public bool FB(out long size, XYF kinds, IOperationContext context)
        {
            return this.device.GetTotalSize(out size, kinds, context);
        }

        /// <summary>Keeps the changes in the temporary files until EndBatch.</summary>
        public bool BeginBatch()
        {
            return this.device.BeginBatch();
        }

        public bool EndBatch()
        {
            return this.device.EndBatch();
        }

        public void Dispose()
        {
            this.device.Dispose();
        }
    }
}
