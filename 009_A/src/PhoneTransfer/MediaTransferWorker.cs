/*
 * Copies the source phone's media into the destination phone's catalog. GenerateItems builds one
 * StoreItem per eligible source store and adds up their sizes. Analyse runs Initialize and a
 * status task on the destination, then TransferItems walks the source categories and maps each one
 * to a destination category. Each store is then copied, batched or committed, and its matching
 * StoreItem is updated. Progress, the current task and the current item are held in base-class
 * state that these methods share. If the run does not end in Succeeded, pending destination
 * changes are rejected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ZALRELIN;
using ZALRELIN.Device;
using ZALRELIN.Localization;

namespace PhoneTransfer
{
  [System.ComponentModel.DesignerCategory("Code")]
  public partial class MediaTransferWorker : SynchronizeWorkerBase
  {
    /// <summary>
    /// Id of the destination Music category, which is used as the fallback target when the
    /// destination has no folder paths; set when TransferItems finds or creates that category.
    /// </summary>
    private object rootCategoryId;
    /// <summary>
    /// Sum of the sizes of destination stores in the Media category type, computed by Initialize
    /// only in source-adapt mode and otherwise left at 0; exposed as DataSize.
    /// </summary>
    private long destinationMediaSize;
    /// <summary>
    /// Maps a source store id to the destination store created for it; set to null by TransferItems
    /// when the destination lacks the Playlist capability, so no mapping is recorded then.
    /// </summary>
    private Dictionary<object, Store> transferredStores = new Dictionary<object, Store>();

    public MediaTransferWorker(int index, SyncDevice source, SyncDevice destination, ResolveOptions resolves) : base(index, source, destination, resolves)
    {
      workerCategory = WorkerCategory.Media;
    }
    protected override void GenerateItems()
    {
        // Call-category entries are skipped and only Unchanged or Modified stores become items,
        // each named Name.Extension with indices counting up from workerIndex + 1; their sizes add
        // into totalSourceFileSize.
        Text = LocalizationManager.I18NString("WaitingTransferingPrepare", "Waiting Transfering Prepare");
        int itemCount = 0;
        int index = workerIndex + 1;
        foreach (DeviceCategory category in sourceDevice.ContainerCatalog.Categories)
        {
            if (category.Category == MediaCategory.Call)
            {
                //skip it
                continue;
            }
            foreach (Store media in category.Stores)
            {
                if (media.State == ItemState.Unchanged || media.State == ItemState.Modified)
                {
                  StoreItem item = new StoreItem(this, index++, media.Name + '.' + media.Extension, workerIndex, media);

                  totalSourceFileSize += media.Size;

                  Items.Add(item);

                  itemCount++;
                }
            }
        }
        Total = itemCount;
    }
    public override bool Analyse()
    {
      // Returns false only when the session was cancelled during the destination status check;
      // otherwise the outcome of the transfer is carried by State, not by the return value.
      GetTransferDestinationStatus();

      if (session.IsCancelled)
      {
        return false;
      }

      TransferItems();

      return true;
    }

    public override void Initialize()
    {
      State = WorkerState.Analysing;

      // Source-adapt mode asks for a Full catalog scope instead of Basic, so the later size scan
      // sees the whole destination library; currentTask is cleared after each Execute so it only
      // refers to a task while that task is running.
      ICatalogTaskMaker maker = destinationDevice.ContainerCatalog as ICatalogTaskMaker;
      if (maker != null)
      {
        CatalogScope scope = CatalogScope.Basic;
        if (session.IsSourceAdapt)
        {
          scope = CatalogScope.Full;
        }
        currentTask = maker.CreateCatalogTask(scope, null, null);
        if (currentTask != null)
        {
          currentTask.StepChanged += new TaskEventHandler(OnTaskStepChanged);
          currentTask.Execute();
          currentTask = null;
        }
      }
      destinationMediaSize = 0;
      if (session.IsSourceAdapt)
      {
        DeviceCatalog category = destinationDevice.ContainerCatalog;
        // The destination catalog is synchronized first when needed, so the Media sizes added
        // below reflect the device rather than a stale snapshot.
        if (category.SyncState != SynchronizeState.Synchronized)
        {
                Log.Info("SyncCatalog");
                currentTask = category.SyncCatalog(null, "");
                currentTask.Execute();
                currentTask = null;
        }

        foreach (DeviceCategory media in category.Categories)
        {
          foreach (Store destCatalog in media.Stores)
          {
            if (destCatalog.Category == MediaCategoryType.Media)
            {
              destinationMediaSize += destCatalog.Size;
            }
          }
        }
      }
      State = WorkerState.Ready;
    }

    private void GetTransferDestinationStatus()
    {
        // Initialize leaves State at Ready, so it is set back to Analysing here; on cancellation
        // the method returns while State is still Analysing.
        Initialize();
        State = WorkerState.Analysing;

        ICatalogTaskMaker maker = destinationDevice.ContainerCatalog as ICatalogTaskMaker;
        if (maker != null)
        {
              CatalogScope scope;
              if (session.IsSourceAdapt)
              {
                scope = CatalogScope.Full;
              }
              else
              {
                scope = CatalogScope.Basic;
              }
              currentTask = maker.CreateStatusTask(scope, null, "");
              if (currentTask != null)
              {
                currentTask.Execute();
              }
              currentTask = null;
        }
        if (session.IsCancelled)
        {
          return;
        }
        State = WorkerState.Ready;
    }

    /// <summary>
    /// Returns the first playlist of the same Kind whose title matches case-insensitively, or null
    /// for a null collection or no match.
    /// </summary>
    private static Playlist FindPlaylist(IPlaylistCollection playlists, Playlist playlist)
    {
      if (playlists != null)
      {
        foreach (Playlist item in playlists)
        {
          if (item.Kind == playlist.Kind)
          {
            if (string.Compare(item.Title, playlist.Title, true) == 0)
            {
              return item;
            }
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Matches on title only, case-insensitively, against the category title; the first match wins.
    /// </summary>
    private static Playlist FindPlaylist(IPlaylistCollection playlists, DeviceCategory category)
    {
      if (playlists != null)
      {
        foreach (Playlist item in playlists)
        {
          if (string.Compare(item.Title, category.Title, true) == 0)
          {
            return item;
          }
        }
      }
      return null;
    }

    private static PlaylistCategory FindCategory(IPlaylistCategoryCollection categories, MediaCategory category)
    {
      foreach (PlaylistCategory item in categories)
      {
        if (item.Category == category)
        {
          return item;
        }
      }
      return null;
    }

    private Store TransferStore(IStore store, DeviceCategory category, bool batch)
    {
      string sourceName = store.FileName;
      string targetName = sourceName;
      // The format check applies only to destinations flagged FormatLimited; an unsupported file
      // marks the item Failed and returns null before anything is added to the category.
      if ((destinationDevice.ContainerCatalog.Capability & CatalogCapability.FormatLimited) == CatalogCapability.FormatLimited)
      {
        if (!TransferHelper.IsFormatSupported(destinationDevice.ContainerCatalog.Formats, sourceName))
        {
          currentItem.Message = LocalizationManager.I18NString("UnsupportedFormat", "The format is not supported by the destination device");
          currentItem.Status = ItemStatus.Failed;
          return null;
        }
      }
      // The name is made unique within the target category before the store is added, and
      // CopyStore is called with conversion off because the format has already been accepted.
      targetName = TransferHelper.GetUniqueName(category, targetName);
      Store newStore = category.Stores.Add(targetName, store.MediaType, store.Format, store.Properties);
      if (newStore != null)
      {
        CopyStore(store, newStore, sourceName, targetName, destinationDevice.ContainerCatalog, false, batch);
      }
      else
      {
        currentItem.Status = ItemStatus.Failed;
      }
      return newStore;
    }

    private void TransferItems()
    {
      State = WorkerState.Transferring;
      DeviceCatalog sourceCatalog = sourceDevice.ContainerCatalog;
      DeviceCatalog destCatalog = destinationDevice.ContainerCatalog;

      string destinationRootFolder = RefinementHelper.MakeDirClean(destinationDevice.Info);

      string sourceRootPath = sourceDevice.Info.Storage.RootPath;

      // Batching needs both the Batch option and an IBatchWriter implementation; if either is
      // missing, every category and store is committed one at a time instead.
      bool useBatch = (destCatalog.Options & CatalogOptions.Batch) == CatalogOptions.Batch;
      IBatchWriter batchWriter = null;
      if (useBatch)
      {
        batchWriter = destCatalog as IBatchWriter;
        useBatch = batchWriter != null;
      }
      bool sourceUsePath = (sourceCatalog.Capability & CatalogCapability.FolderPath) == CatalogCapability.FolderPath;
      bool destUsePath = (destCatalog.Capability & CatalogCapability.FolderPath) == CatalogCapability.FolderPath;
      bool playlistCategory = (destCatalog.Capability & CatalogCapability.PlaylistCategory) == CatalogCapability.PlaylistCategory;
      bool transferPlaylists = (destinationDevice.ContainerCatalog.Capability & CatalogCapability.Playlist) == CatalogCapability.Playlist;
      if (!transferPlaylists)
      {
        transferredStores = null;
      }

      DeviceCategory root = null;
      foreach (DeviceCategory category in destCatalog.Categories)
      {
        if (category.Category == MediaCategory.Music)
        {
          root = category;
          rootCategoryId = category.Id;
          break;
        }
      }

      bool batch = false;
      // 100 is replaced by the writer's BatchSize when batching; a BatchSize of 0 or less means
      // the batch is flushed only once, in the finally block.
      int batchSize = 100;
      if (useBatch)
      {
        batchSize = batchWriter.BatchSize;
        batch = batchWriter.BeginBatch();
      }
      int batchCount = 0;
      int itemIndex = ItemOffset;
      bool hasPlaylists = false;
      try
      {
        foreach (DeviceCategory category in sourceCatalog.Categories)
        {
          if (category.Category == MediaCategory.Call)
          {
            continue;
          }
          DeviceCategory targetCategory;
          string title = category.Title;
          string targetPath = title;
          // A source folder path is made relative by removing the source storage root, e.g. root
          // "/storage" and path "/storage/Music/Rock" give "/Music/Rock"; a path outside that root
          // falls back to the category title.
          if (sourceUsePath)
          {
            targetPath = category.Path;
            if (targetPath != null && !string.IsNullOrEmpty(sourceRootPath) && targetPath.StartsWith(sourceRootPath))
            {
              targetPath = targetPath.Remove(0, sourceRootPath.Length);
            }
            else
            {
              targetPath = title;
            }
          }
          if (destUsePath)
          {
            // A converted path that begins with ".." is replaced by the plain category title.
            targetPath = destinationDevice.Profile.PathConverter.Convert(destinationRootFolder, targetPath);
            if (targetPath.StartsWith("..", StringComparison.CurrentCultureIgnoreCase))
            {
              targetPath = category.Title;
            }
          }
          // Target choice: source playlist categories go to the default category when the
          // destination has no playlist categories; path-based destinations look up by title and
          // path; all others go into the Music root.
          if (category.Category == MediaCategory.Playlist && !playlistCategory)
          {
            targetCategory = destCatalog.Categories.DefaultCategory;
          }
          else if (destUsePath)
          {
            targetCategory = TransferHelper.FindCategory(destinationDevice, title, targetPath);
          }
          else
          {
            targetCategory = root;
          }
          // A missing target is created with the source category's kind; the first Music category
          // created this way becomes the root for later categories.
          if (targetCategory == null)
          {
            MediaCategory mediaCategory = category.Category;
            targetCategory = destCatalog.Categories.Add(targetPath, mediaCategory);
            if (root == null && mediaCategory == MediaCategory.Music)
            {
              root = targetCategory;
              rootCategoryId = targetCategory.Id;
            }
          }
          if (targetCategory == null)
          {
            continue;
          }
          // A newly added category is committed at once outside batch mode, so that stores can be
          // added to it; a failed commit sets State to Failed and returns, and the finally block
          // then runs.
          if (targetCategory.State == ItemState.Added && !batch)
          {
            currentTask = targetCategory.Commit(null, null);
            if (currentTask != null && !currentTask.Execute())
            {
              State = WorkerState.Failed;
              return;
            }
          }
          currentTask = null;
          foreach (Store store in category.Stores)
          {
            if (session.IsCancelled)
            {
              return;
            }
            // GenerateItems made items only of Unchanged or Modified stores.
            if (store.State != ItemState.Unchanged && store.State != ItemState.Modified)
            {
              continue;
            }
            // Items are looked up by a running index from ItemOffset, one per source store in
            // category order, so this relies on Items having been built in the same order.
            currentItem = Items[itemIndex] as StoreItem;
            currentItem.Deferred = batch;
            currentItem.Status = ItemStatus.Transferring;
            MediaType mediaType = store.MediaType;
            // Playlist stores go through TransferPlaylist when the destination has no playlist
            // categories; audio, video and other playlists are copied as files; any other media
            // type fails the item.
            if (mediaType == MediaType.Playlist && !playlistCategory)
            {
              hasPlaylists = true;
              TransferPlaylist(store);
            }
            else if (mediaType == MediaType.Audio || mediaType == MediaType.Video || mediaType == MediaType.Playlist)
            {
              Store newStore = TransferStore(store, targetCategory, batch);
              // batchCount counts only TransferStore calls, whether or not they succeed, so
              // playlists handled by TransferPlaylist and failed types never trigger a flush.
              batchCount++;
              if (newStore != null && transferredStores != null)
              {
                try
                {
                  // Dictionary.Add throws on a duplicate source id; the empty catch keeps the
                  // first mapping and lets the loop continue.
                  transferredStores.Add(store.Id, newStore);
                }
                catch
                {
                }
              }
            }
            else
            {
              currentItem.Status = ItemStatus.Failed;
            }
            // In batch mode items are Deferred, so progress is not advanced here.
            if (!batch && currentItem.Status == ItemStatus.Completed)
            {
              IncreaseProgress(1, true);
            }
            itemIndex++;
            if (session.IsCancelled)
            {
              return;
            }
            // With BatchSize 50, the 50th copied store flushes the writer, resets the count and
            // opens a new batch; if BeginBatch returns false, the remaining stores are committed
            // one by one.
            if (batch && batchSize > 0 && batchCount >= batchSize)
            {
              currentTask = batchWriter.Flush(null, null);
              currentTask.Execute();
              currentTask = null;
              batchCount = 0;
              batch = batchWriter.BeginBatch();
            }
          }
        }
        if (transferPlaylists)
        {
          TransferPlaylists(batch);
        }
      }
      finally
      {
        // The finally block runs on every exit, including the early returns on cancellation. A
        // catalog-wide commit runs only when RequiresCommit is set and AutoCommit is not, and
        // Succeeded is set only if that commit task succeeds or no task is returned; without it,
        // a run succeeds unless it failed or was cancelled, and a failed batch flush fails it.
        if ((destinationDevice.ContainerCatalog.Options & (CatalogOptions.RequiresCommit | CatalogOptions.AutoCommit)) == CatalogOptions.RequiresCommit)
        {
          Task commitTask = destinationDevice.ContainerCatalog.Commit(new TaskProgressHandler(OnTaskProgress), null, null);
          if (commitTask != null)
          {
            currentTask = commitTask;
            if (commitTask.Execute())
            {
              State = WorkerState.Succeeded;
            }
            currentTask = null;
          }
          else
          {
            State = WorkerState.Succeeded;
          }
          if (hasPlaylists)
          {
            commitTask = destinationDevice.PlaylistCatalog.Commit(null, null, null);
            if (commitTask != null)
            {
              commitTask.Execute();
            }
          }
        }
        else if (State != WorkerState.Failed && !session.IsCancelled)
        {
          State = WorkerState.Succeeded;
        }
        // An open batch is aborted on cancellation and flushed otherwise, whatever the commit
        // outcome.
        if (batch)
        {
          if (session.IsCancelled)
          {
            batchWriter.Abort();
          }
          else
          {
            currentTask = batchWriter.Flush(null, null);
            if (!currentTask.Execute())
            {
              State = WorkerState.Failed;
            }
            currentTask = null;
          }
        }
        // Any state other than Succeeded discards pending changes to categories, to each
        // category's stores and, when rejectable, to playlists.
        if (State != WorkerState.Succeeded)
        {
          (destinationDevice.ContainerCatalog.Categories as IRejectable).RejectChanges();
          foreach (DeviceCategory category in destinationDevice.ContainerCatalog.Categories)
          {
            (category.Stores as IRejectable).RejectChanges();
          }
          IRejectable playlists = destinationDevice.ContainerCatalog.Playlists as IRejectable;
          if (playlists != null)
          {
            playlists.RejectChanges();
          }
        }
      }
    }

    private IStore AddToPlaylistCatalog(IStore source, PlaylistCategory category, bool batch)
    {
      if (source != null)
      {
        // A zero-length source fails the item before the playlist catalog is touched.
        if (source.Size == 0)
        {
          currentItem.Message = LocalizationManager.I18NString("EmptyFile", "The file is empty");
          currentItem.Status = ItemStatus.Failed;
          return null;
        }
      }
      // Without a playlist catalog on the destination the item fails, as when no store is added.
      if (destinationDevice.PlaylistCatalog == null)
      {
        currentItem.Status = ItemStatus.Failed;
        return null;
      }
      if (destinationDevice.PlaylistCatalog.SyncState != SynchronizeState.Synchronized)
      {
        Log.Info("SyncPlaylistCatalog");
        currentTask = destinationDevice.PlaylistCatalog.SyncCatalog(null, null);
        currentTask.Execute();
        currentTask = null;
      }
      string sourceName = source.FileName;
      string targetName = sourceName;
      bool destUsePath = (destinationDevice.PlaylistCatalog.Capability & CatalogCapability.FolderPath) == CatalogCapability.FolderPath;
      bool sourceUsePath = (sourceDevice.PlaylistCatalog.Capability & CatalogCapability.FolderPath) == CatalogCapability.FolderPath;
      // Folder paths are kept only when both catalogs support them; otherwise the source name is
      // rebuilt from Name and Extension.
      bool usePath = sourceUsePath && destUsePath;
      if (!usePath)
      {
        sourceName = source.Name + "." + source.Extension;
      }
      // An unsupported playlist format takes the destination's playlist format extension, and
      // CopyStore is told to convert it; invalid filename characters become '_' before the name is
      // made unique in the category.
      bool convert = !TransferHelper.IsFormatSupported(destinationDevice.PlaylistCatalog.Formats, sourceName);
      if (convert)
      {
        targetName = Path.ChangeExtension(sourceName, destinationDevice.PlaylistCatalog.Format.FormatExt);
      }
      targetName = PathHelper.ReplaceInvalidChars(targetName, '_');
      targetName = TransferHelper.GetUniqueName(category, targetName);
      IStore newStore = category.Stores.Add(targetName, source.Category);
      if (newStore != null)
      {
        CopyStore(source, newStore, sourceName, targetName, destinationDevice.PlaylistCatalog, convert, batch);
      }
      else
      {
        currentItem.Status = ItemStatus.Failed;
      }
      return newStore;
    }
#region Property
    /// <summary>
    /// Total size of the eligible source stores, gathered by GenerateItems.
    /// </summary>
    public override long ContentsSize
    {
      get { return totalSourceFileSize; }
    }

    public override long DataSize
    {
      get { return destinationMediaSize; }
    }
#endregion
  }
}
