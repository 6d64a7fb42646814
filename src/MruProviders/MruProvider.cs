/*
 * Base for sources of recently used files and directories. A subclass supplies raw items through
 * DoCollectMruItems, and GetMruItems filters them and wires each remaining item's
 * FileStateRequired and DirectoryStateRequired events to background lookups. Each lookup asks
 * FileSystemItemStateService for a state and an admin-rights preference and writes them onto the
 * item. A continuation then sets the icon from FileIconProvider. Directory items whose host did
 * not answer a ping are parked per UNC host in a shared dictionary and updated once another item
 * on that host turns out to exist. The imported services must be composed before GetMruItems runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

using Cyteno.Emaroo.Services;

namespace Cyteno.Emaroo.MruProviders {
  public abstract class MruProvider : IMruProvider {
    /// <summary>
    /// Set by composition after the constructor has run, so the constructor and code called from it
    /// cannot use these services.
    /// </summary>
    [Import]
    public IFileIconProvider FileIconProvider { get; set; }

    [Import]
    public IMruItemGlobalExclusionsService MruItemGlobalExclusionsService { get; set; }

    [Import(typeof (FileSystemItemStateService))]
    public FileSystemItemStateService FileSystemItemStateService { get; set; }

    /// <summary>
    /// Items whose directory check ended in HostDidNotAnswerPing, keyed by lower-cased UNC host. A
    /// later Exists or ExistsButIsHidden result on the same host copies that state to them and
    /// removes the entry. It is only read and written in the directory continuation.
    /// </summary>
    private readonly Dictionary<string, List<MruItemViewModel>> _uncertainMruItemsByHostName =
      new Dictionary<string, List<MruItemViewModel>>();

    private bool _isSetupComplete;

    /// <summary>
    /// isSetupComplete goes through the property, but nothing can have subscribed to
    /// IsSetupCompleteChanged yet.
    /// </summary>
    protected MruProvider(
      string id,
      bool isSetupComplete = true) {
      Id = id;
      IsSetupComplete = isSetupComplete;
    }

    public string Id { get; }

    public abstract MruItemKind ItemKind { get; }

    /// <summary>
    /// Returns a new, empty list while IsSetupComplete is false. The hidden-state filters below
    /// only catch states that DoCollectMruItems already filled in, because the lazy state lookups
    /// are wired up only afterwards by HookupMruItem.
    /// </summary>
    public IList<MruItemViewModel> GetMruItems() {
      var result = new List<MruItemViewModel>();

      if (!IsSetupComplete) {
        return result;
      }

      foreach (var mruItemViewModel in DoCollectMruItems()) {
        // Items are dropped by their parent directory, not by their own path.
        if (MruItemGlobalExclusionsService.IsDirectoryExcluded(mruItemViewModel.ParentPath)) {
          continue;
        }

        if ((mruItemViewModel.Kind == MruItemKind.Directory) &&
            (mruItemViewModel.DirectoryState == FileSystemItemState.ExistsButIsHidden)) {
          continue;
        }

        if ((mruItemViewModel.Kind == MruItemKind.File) &&
            (mruItemViewModel.FileState == FileSystemItemState.ExistsButIsHidden)) {
          continue;
        }

        // An item whose Kind is neither File nor Directory throws ArgumentOutOfRangeException
        // here, which aborts the whole call rather than skipping that item.
        HookupMruItem(mruItemViewModel);
        result.Add(mruItemViewModel);
      }

      return result;
    }

    protected abstract MruItemViewModel[] DoCollectMruItems();

    /// <summary>
    /// Lets a subclass strip its own formatting first and then expands variables, e.g.
    /// "%TEMP%\a.txt" becomes the temp folder path plus "\a.txt".
    /// </summary>
    protected string GetFilePath(string rawValue) {
      return Environment.ExpandEnvironmentVariables(ExtractFilePath(rawValue));
    }

    protected virtual string ExtractFilePath(string rawValue) {
      return rawValue;
    }

    /// <summary>
    /// Picks which lazy lookups an item gets: file items get a file lookup and a parent-directory
    /// lookup, directory items get a directory lookup.
    /// </summary>
    private void HookupMruItem(MruItemViewModel mruItem) {
      switch (mruItem.Kind) {
        case MruItemKind.File:
          RegisterMruFileItem(mruItem);
          break;
        case MruItemKind.Directory:
          RegisterMruDirectoryItem(mruItem);
          break;
        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    /// <summary>
    /// A directory item never gets a file state, so FileState is fixed at DoesNotApply and only
    /// DirectoryStateRequired is wired.
    /// </summary>
    private void RegisterMruDirectoryItem(MruItemViewModel mruItem) {
      mruItem.FileState = FileSystemItemState.DoesNotApply;
      mruItem.DirectoryStateRequired += (s, e) => RunDetermineDirectoryStateAndIconTask(mruItem);
    }

    private void RegisterMruFileItem(MruItemViewModel mruItem) {
      // The file lookup also sets the icon; the directory lookup only records the parent
      // directory's state.
      mruItem.FileStateRequired += (s, e) => RunDetermineFileStateAndIconTask(mruItem);
      mruItem.DirectoryStateRequired += (s, e) => RunDetermineDirectoryStateTask(mruItem);
    }

    /// <summary>
    /// The lookup runs as a task, and the icon and uncertain-host bookkeeping run in a continuation
    /// on the caller's synchronization context. That context must exist, since
    /// FromCurrentSynchronizationContext throws InvalidOperationException when there is none.
    /// </summary>
    private void RunDetermineDirectoryStateAndIconTask(MruItemViewModel mruItem) {
      var task = new Task<FileSystemItemState>(
        () => {
          var stateInfo = FileSystemItemStateService.GetDirectoryStateInfo(mruItem.FullItemPath);
          var directoryState = stateInfo.FileSystemItemState;

          // Only consider admin rights preference for local files
          if (mruItem.IsUri) {
            directoryState = FileSystemItemState.DoesNotApply;
            mruItem.AdminRightsPreference = Commands.AdminRightsPreference.NotSpecified;
          }
          else {
            mruItem.AdminRightsPreference = stateInfo.AdminRightsPreference;
          }

          mruItem.DirectoryState = directoryState;
          return directoryState;
        });

      task.ContinueWith(
        (Task<FileSystemItemState> completedTask) => {
          // Result rethrows, wrapped in an AggregateException, if the lookup above threw.
          var directoryState = completedTask.Result;
          mruItem.Icon = FileIconProvider.GetImage(mruItem.FullItemPath, MruItemKind.Directory, directoryState);

          // A reachable directory resolves any parked items on its host. An unanswered ping parks
          // this item. Any other state leaves the dictionary untouched.
          switch (directoryState) {
            case FileSystemItemState.Exists:
            case FileSystemItemState.ExistsButIsHidden:
              UpdateUncertainMruItemDirectories(mruItem);
              break;

            case FileSystemItemState.HostDidNotAnswerPing:
              RegisterUncertainMruItem(mruItem);
              break;
          }
        }, TaskScheduler.FromCurrentSynchronizationContext());

      task.Start();
    }

    /// <summary>
    /// Only parent paths that parse as absolute file URIs with a UNC host are parked. For example,
    /// "\\Server\share\dir" is stored under host "server", and a local "C:\dir" is ignored.
    /// </summary>
    private void RegisterUncertainMruItem(MruItemViewModel uncertainMruItem) {
      if (!Uri.TryCreate(uncertainMruItem.ParentPath, UriKind.Absolute, out var uri)) {
        return;
      }

      // Only support UNC paths
      if (!uri.IsFile ||
          !uri.IsUnc) {
        return;
      }

      // Lower-casing lets "SERVER" and "server" share one list.
      var host = uri.Host.ToLowerInvariant();
      List<MruItemViewModel> uncertainMruItems;
      if (!_uncertainMruItemsByHostName.TryGetValue(host, out uncertainMruItems)) {
        uncertainMruItems = new List<MruItemViewModel>();
        _uncertainMruItemsByHostName[host] = uncertainMruItems;
      }

      uncertainMruItems.Add(uncertainMruItem);
    }

    /// <summary>
    /// Uses the same UNC-host rule as RegisterUncertainMruItem, so only items parked under the
    /// prototype's host are touched.
    /// </summary>
    private void UpdateUncertainMruItemDirectories(MruItemViewModel prototypeMruItem) {
      if (!Uri.TryCreate(prototypeMruItem.ParentPath, UriKind.Absolute, out var uri)) {
        return;
      }

      // Only support UNC paths
      if (!uri.IsFile ||
          !uri.IsUnc) {
        return;
      }

      var host = uri.Host.ToLowerInvariant();
      if (!_uncertainMruItemsByHostName.TryGetValue(host, out var uncertainMruItems)) {
        return;
      }

      // The entry is removed before updating, so a later unanswered ping for this host starts a
      // fresh list.
      _uncertainMruItemsByHostName.Remove(host);

      // Copies the prototype's state, Exists or ExistsButIsHidden, together with a matching icon
      // onto every parked item, without querying each one again.
      var directoryState = prototypeMruItem.DirectoryState;
      foreach (var uncertainMruItem in uncertainMruItems) {
        uncertainMruItem.DirectoryState = directoryState;
        uncertainMruItem.Icon = FileIconProvider.GetImage(
          uncertainMruItem.FullItemPath,
          MruItemKind.Directory,
          directoryState);
      }

      uncertainMruItems.Clear();
    }

    /// <summary>
    /// For file items this checks ParentPath, not FullItemPath, and sets no icon. Nothing waits on
    /// the task, so an exception thrown inside it is not observed here.
    /// </summary>
    private void RunDetermineDirectoryStateTask(MruItemViewModel mruItem) {
      Task.Factory.StartNew(
        () => {
          if (mruItem.IsUri) {
            mruItem.DirectoryState = FileSystemItemState.DoesNotApply;
            return;
          }

          var stateInfo = FileSystemItemStateService.GetDirectoryStateInfo(mruItem.ParentPath);
          mruItem.DirectoryState = stateInfo.FileSystemItemState;
        });
    }

    private void RunDetermineFileStateAndIconTask(MruItemViewModel mruItem) {
      TaskScheduler taskScheduler;
      // Falls back to TaskScheduler.Current when there is no synchronization context, so unlike
      // the directory lookup this one also works without a UI context.
      if (SynchronizationContext.Current != null) {
        taskScheduler = TaskScheduler.FromCurrentSynchronizationContext();
      }
      else {
        taskScheduler = TaskScheduler.Current;
      }

      var task = new Task<FileSystemItemState>(
        () => {
          FileSystemItemState fileState;
          // URIs skip the service call entirely and get DoesNotApply with no admin-rights
          // preference.
          if (mruItem.IsUri) {
            fileState = FileSystemItemState.DoesNotApply;
            mruItem.AdminRightsPreference = Commands.AdminRightsPreference.NotSpecified;
          }
          else {
            var stateInfo = FileSystemItemStateService.GetFileStateInfo(mruItem.FullItemPath);
            mruItem.AdminRightsPreference = stateInfo.AdminRightsPreference;
            fileState = stateInfo.FileSystemItemState;
          }

          mruItem.FileState = fileState;
          return fileState;
        });

      task.ContinueWith(
        (Task<FileSystemItemState> completedTask) => {
          var fileState = completedTask.Result;
          mruItem.Icon = FileIconProvider.GetImage(mruItem.FullItemPath, MruItemKind.File, fileState);
        }, taskScheduler);

      task.Start();
    }

    public event EventHandler IsSetupCompleteChanged;

    /// <summary>
    /// The setter raises IsSetupCompleteChanged only on an actual change. While the value is false,
    /// GetMruItems returns nothing.
    /// </summary>
    public bool IsSetupComplete {
      get { return _isSetupComplete; }
      set {
        if (_isSetupComplete == value) {
          return;
        }

        _isSetupComplete = value;
        OnIsSetupCompleteChanged(EventArgs.Empty);
      }
    }

    /// <summary>
    /// Subclasses can override this to react to the change; base.OnIsSetupCompleteChanged must
    /// still be called for subscribers to hear of it.
    /// </summary>
    protected virtual void OnIsSetupCompleteChanged(EventArgs args) {
      IsSetupCompleteChanged?.Invoke(this, args);
    }
  }
}
