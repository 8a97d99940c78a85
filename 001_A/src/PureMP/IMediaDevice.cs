namespace PureMP
{
    using System;

    /// <summary>
    /// A media device's database of tracks (IPodDevice is one): changes are grouped between Begin and
    /// End, which writes them to the device; the library's DZF works through it.
    /// </summary>
    internal interface IMediaDevice : IDisposable
    {
        bool Refresh(IOperationContext context);

        void Begin();

        void End();

        void Suspend();

        void Resume();

        bool BeginBatch();

        bool EndBatch();

        bool HasPendingCommits { get; }

        A.XYF GetSupportedKinds();

        A.AZF[] GetTracks(A.XYF kinds);

        A.AZF[] GetTracks(A.YYF mediaClass);

        A.AZF GetTrack(long id);

        bool GetNewId(out long id, A.XYF kinds);

        bool MapId(long id, A.XYF kinds, out long result);

        bool AddTrack(long id, string title, string fileName, string devicePath, A.ZYJ source, A.XYF kind, IOperationContext context);

        bool RemoveTrack(long id, IOperationContext context);

        bool UpdateTrack(A.AZF track, IOperationContext context);

        bool DownloadTrack(long id, A.VYJ target, IOperationContext context);

        bool ClearTracks(A.XYF kinds, IOperationContext context);

        bool GetTrackCount(out int count, A.XYF kinds);

        bool GetTotalSize(out long size, A.XYF kinds, IOperationContext context);

        bool GetArtwork(long id, A.VYJ target, int width, int height, IOperationContext context);
    }

    /// <summary>The playlists of a media device's database.</summary>
    internal interface IPlaylistDevice
    {
        A.CZF[] GetPlaylists();

        A.CZF GetPlaylist(long id);

        bool GetNewPlaylistId(out long id);

        long[] GetPlaylistTracks(long playlistId, A.XYF kinds);

        bool CreatePlaylist(long id, string name, out A.CZF playlist, IOperationContext context);

        bool DeletePlaylist(long id, IOperationContext context);

        bool RenamePlaylist(long id, string name, IOperationContext context);

        bool AddTrackToPlaylist(long playlistId, long trackId, IOperationContext context);

        bool RemoveTrackFromPlaylist(long playlistId, long trackId, IOperationContext context);
    }
}
