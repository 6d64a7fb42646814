/*
 * Backs the settings page, where the custom actions of one MRU list page are added, imported,
 * pasted, edited, copied, exported, reordered and deleted. Every command works on
 * CurrentCustomActions, which follows SelectedConfigurablePage, and on SelectedCustomActionIndex.
 * Parameterless commands act on the selected item, while the generic ones take an item, select it
 * first and then act on it. Edit, copy and export hand the item on to imported commands.
 * Collection, selection and clipboard changes all call CommandManager.InvalidateRequerySuggested
 * so that bound buttons re-query whether they can run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Input;
using Cyteno.Emaroo.Commands;
using Cyteno.Emaroo.Commands.Implementations;
using Cyteno.Emaroo.Configuration;
using Cyteno.Emaroo.Helpers;
using Cyteno.Emaroo.Properties;
using Cyteno.Emaroo.Services;

namespace Cyteno.Emaroo.ViewModels
{
	public class ConfigPageViewModel : PageViewModel
	{
		#region Imports

		[Import]
		public IPageCollectionProvider PageCollectionProvider { get; set; }

		[Import]
		public ICustomActionDialogService CustomActionDialogService { get; set; }

		[Import]
		public ICustomActionRunner CustomActionRunner { get; set; }

		[Import]
		public IErrorReporter ErrorReporter { get; set; }

		/// <summary>
		/// Moves the CurrentPageChanged subscription from the old service to the new one, so the
		/// handler listens only to the current service and is never attached twice.
		/// </summary>
		protected override void OnPageSelectionServiceChanged(IPageSelectionService oldValue, IPageSelectionService newValue)
		{
			if (oldValue != null)
			{
				oldValue.CurrentPageChanged -= HandleCurrentPageChanged;
			}
			if (newValue != null)
			{
				newValue.CurrentPageChanged += HandleCurrentPageChanged;
			}
		}

		private void HandleCurrentPageChanged(object sender, PageChangedEventArgs e)
		{
			// True exactly while this settings page is the current page, matched by Id.
			CheckingAffectsAllSelectedItems = PageSelectionService.CurrentPage.Id == Id;
		}

		[Import]
		public IFileDialogService FileDialogService { get; set; }

		private IClipboardAccess _clipboardAccessService;

		[Import]
		public IClipboardAccess ClipboardAccessService
		{
			get { return _clipboardAccessService; }
			// Unsubscribing from the previous service before storing the new one keeps
			// reassignment from stacking handlers on the old instance.
			set
			{
				if (_clipboardAccessService != null)
				{
					_clipboardAccessService.ClipboardChangedExternally -= HandleClipboardChangedExternally;
				}
				_clipboardAccessService = value;
				if (_clipboardAccessService != null)
				{
					_clipboardAccessService.ClipboardChangedExternally += HandleClipboardChangedExternally;
				}
				
			}
		}

		/// <summary>
		/// An external clipboard change can alter CanExecutePasteCustomActionCommand, so WPF is
		/// asked to re-evaluate every command's CanExecute.
		/// </summary>
		private static void HandleClipboardChangedExternally(object sender, EventArgs e)
		{
			CommandManager.InvalidateRequerySuggested();
		}

		[Import(typeof(ExportConfigurationCommand))]
		public ICommand ExportConfigurationCommand { get; set; }

		[Import(typeof(ImportConfigurationCommand))]
		public ICommand ImportConfigurationCommand { get; set; }
		
		[Import(typeof(VisitGitHubForCustomActionsCommand))]
		public ICommand VisitGitHubForCustomActionsCommand { get; set; }

		[Import(typeof(ForceFileIconReloadCommand))]
		public ICommand ForceFileIconReloadCommand { get; set; }

		#endregion
		
		/// <summary>
		/// Shared fallback list used whenever the selected page carries no custom actions, so
		/// CurrentCustomActions is non-null once any page has been chosen.
		/// </summary>
		private readonly EnhancedObservableCollection<CustomActionViewModel> _emptyCustomActions = new EnhancedObservableCollection<CustomActionViewModel>();

		public ConfigPageViewModel()
			: base("config", BitmapSourceCreator.FromBitmap(Resources.ConfigTabIcon), "Settings", PageVisibility.Always)
		{
			// Commands built here without a type argument act on SelectedCustomActionIndex; the
			// generic ones below receive their item as the command parameter.
			AddNewCustomActionCommand = new ActionCommand(ExecuteAddNewCustomAction, CanExecuteAddNewCustomAction);
			PasteCustomActionCommand = new ActionCommand(ExecutePasteCustomActionCommand, CanExecutePasteCustomActionCommand);
			ImportCustomActionCommand = new ActionCommand(ExecuteImportCustomActionCommand, CanExecuteImportCustomActionCommand);
			EditSelectedCustomActionCommand = new ActionCommand(ExecuteEditSelectedCustomAction, CanExecuteEditSelectedCustomAction);
			CopySelectedCustomActionCommand = new ActionCommand(ExecuteCopySelectedCustomActionCommand, CanExecuteCopySelectedCustomActionCommand);
			MoveSelectedCustomActionUpCommand = new ActionCommand(ExecuteMoveSelectedCustomActionUpCommand, CanExecuteMoveSelectedCustomActionUpCommand);
			MoveSelectedCustomActionDownCommand = new ActionCommand(ExecuteMoveSelectedCustomActionDownCommand, CanExecuteMoveSelectedCustomActionDownCommand);
			DeleteSelectedCustomActionCommand = new ActionCommand(ExecuteDeleteSelectedCustomActionCommand, CanExecuteDeleteSelectedCustomActionCommand);
			ExportSelectedCustomActionCommand = new ActionCommand(ExecuteExportSelectedCustomActionCommand, CanExecuteExportSelectedCustomActionCommand);
			SelectAndEditCustomActionCommand = new ActionCommand<CustomActionViewModel>(ExecuteEditCustomAction, CanExecuteEditCustomAction);
			SelectAndCopyCustomActionCommand = new ActionCommand<CustomActionViewModel>(ExecuteCopyCustomActionCommand, CanExecuteCopyCustomActionCommand);
			DeleteCustomActionCommand = new ActionCommand<CustomActionViewModel>(ExecuteDeleteCustomActionCommand, CanExecuteDeleteCustomActionCommand);
			SelectAndExportCustomActionCommand = new ActionCommand<CustomActionViewModel>(ExecuteExportCustomActionCommand, CanExecuteExportCustomActionCommand);
		}
		#region Export

		[Import(typeof(ExportCustomActionCommand))]
		public ICommand ExportCustomActionCommand { get; set; }

		public ICommand ExportSelectedCustomActionCommand { get; set; }

		/// <summary>
		/// Export is enabled exactly when the imported edit command accepts the selected item; the
		/// export command's own CanExecute is not asked here.
		/// </summary>
		private bool CanExecuteExportSelectedCustomActionCommand()
		{
			return CanExecuteEditSelectedCustomAction();
		}

		private void ExecuteExportSelectedCustomActionCommand()
		{
			var customAction = GetSelectedCustomAction();
			ExportCustomActionCommand.Execute(customAction);
		}


		public ICommand SelectAndExportCustomActionCommand { get; set; }

		private bool CanExecuteExportCustomActionCommand(CustomActionViewModel customActionToBeExported)
		{
			return ExportCustomActionCommand.CanExecute(customActionToBeExported);
		}

		private void ExecuteExportCustomActionCommand(CustomActionViewModel customActionToBeExported)
		{
			// A null parameter does nothing; otherwise the item is selected first so the
			// highlighted row matches the exported item.
			if (customActionToBeExported == null) return;

			SelectCustomAction(customActionToBeExported);
			ExportCustomActionCommand.Execute(customActionToBeExported);
		}

		#endregion

		#region Import
		public ICommand ImportCustomActionCommand { get; set; }

		private bool CanExecuteImportCustomActionCommand()
		{
			return CanExecuteAddNewCustomAction();
		}

		private void ExecuteImportCustomActionCommand()
		{
			// Captured before the file dialog opens, so the insert position is the one selected
			// when the command ran.
			int customActionIndex = SelectedCustomActionIndex;
			// InsertCustomAction places the import after the selection, or appends it when nothing
			// is selected (-1).

			string importFile = string.Empty;
			// importFile is passed by ref and receives the chosen path; a false result means the
			// dialog was cancelled and nothing changes.
			bool fileSpecified = FileDialogService.SpecifyFileForOpening("Import Custom Action", Resources.CustomActionFileDialogFileTypeMask, Resources.CustomActionFileDialogDefaultExtension, ref importFile);
			if (!fileSpecified) return;

			try
			{
				// A whole configuration file is turned away with a pointer to the other import
				// button; EndsWith here compares case-sensitively.
				if (importFile.EndsWith(Resources.ConfigurationFileDialogDefaultExtension))
				{
					ErrorReporter.ReportProblem($"Please use the Import button on the lower left to{Environment.NewLine}import a \".config.json\" file which contains more{Environment.NewLine}than a single custom action.");
					return;
				}

				string customActionJson = File.ReadAllText(importFile, Encoding.Default);

				// Parse and validation failures both land in the catch below, so an invalid file
				// inserts nothing and is reported as a read error.
				var customAction = CustomActionConfiguration.FromJson(customActionJson);
				ConfigurationValidation.Validate(customAction);

				// Ids are compared ignoring case, and a clashing id is replaced by a fresh one so
				// the imported action does not duplicate an id already in this list.
				var idAlreadyTaken = CurrentCustomActions.FirstOrDefault(customActionViewModel => string.Equals(customActionViewModel.Id, customAction.Id, StringComparison.OrdinalIgnoreCase)) != null;

				string id = idAlreadyTaken ? CustomActionViewModel.GetNewId() : customAction.Id;
				// For example, with four items and index 1 selected, the import goes in at index 2
				// and becomes the selection.
				SelectedCustomActionIndex = InsertCustomAction(customActionIndex, CustomActionViewModel.CreateInstanceWithNewId(customAction, id));
			}
			catch (Exception exp)
			{
				ErrorReporter.ReportProblem("Error reading the import file.", exp);
			}
		}

		#endregion
		
		#region Add/Remove

		public ICommand AddNewCustomActionCommand { get; set; }
		
		
		private bool CanExecuteAddNewCustomAction()
		{
			// CurrentCustomActions stays null only until a page is first chosen, so this disables
			// adding until then.
			return CurrentCustomActions != null;
		}

		private void ExecuteAddNewCustomAction()
		{
			// CanExecute checks only the list, so the page is checked again here; its Id is handed
			// to the edit dialog.
			if (SelectedConfigurablePage == null) return;

			// A unique default name is filled in before the dialog opens.
			var customAction = new CustomActionViewModel() { DisplayName = GetUniqueNewName() };
			var isOkayed = CustomActionDialogService.Edit(customAction, "Add new Custom Action", SelectedConfigurablePage.Id);

			if (!isOkayed) return;

			// Unlike import and paste, a new action always goes at the end regardless of the
			// selection.
			var customActionIndex = AppendCustomAction(customAction);
			if (customActionIndex != -1)
			{
				SelectedCustomActionIndex = customActionIndex;
			}
		}

		/// <summary>
		/// Tries "Custom Action", then "Custom Action (2)", "(3)" and so on, ignoring case; for
		/// example, with "Custom Action" and "custom action (2)" present it returns "Custom Action
		/// (3)". Requires CurrentCustomActions to be non-null.
		/// </summary>
		private string GetUniqueNewName()
		{
			string newName;
			string baseName = "Custom Action";
			int index = 1;
			do
			{
				newName = baseName + (index != 1 ? " (" + index + ")" : string.Empty);
				index++;
			}
			while (CurrentCustomActions.FirstOrDefault(action => string.Equals(action.DisplayName, newName, StringComparison.OrdinalIgnoreCase)) != null);
			return newName;
		}

		#endregion

		#region Edit

		[Import(typeof(EditCustomActionCommand))]
		public ICommand EditCustomActionCommand { get; set; }

		public ICommand EditSelectedCustomActionCommand { get; set; }
	
		/// <summary>
		/// GetSelectedCustomAction yields null when no valid item is selected, and the imported
		/// command's CanExecute decides what null means.
		/// </summary>
		private bool CanExecuteEditSelectedCustomAction()
		{
			var customAction = GetSelectedCustomAction();
			return EditCustomActionCommand.CanExecute(customAction);
		}
		
		private void ExecuteEditSelectedCustomAction()
		{
			var customAction = GetSelectedCustomAction();
			EditCustomActionCommand.Execute(customAction);
		}

		public ICommand SelectAndEditCustomActionCommand { get; set; }

		private bool CanExecuteEditCustomAction(CustomActionViewModel itemToBeEdited)
		{
			return EditCustomActionCommand.CanExecute(itemToBeEdited);
		}

		private void ExecuteEditCustomAction(CustomActionViewModel itemToBeEdited)
		{
			if (itemToBeEdited == null) return;

			SelectCustomAction(itemToBeEdited);
			EditCustomActionCommand.Execute(itemToBeEdited);
		}

		#endregion

		#region Copy

		[Import(typeof(CopyCustomActionCommand))]
		public ICommand CopyCustomActionCommand { get; set; }

		public ICommand CopySelectedCustomActionCommand { get; set; }

		private void ExecuteCopySelectedCustomActionCommand()
		{
			var customAction = GetSelectedCustomAction();
			CopyCustomActionCommand.Execute(customAction);
		}

		private bool CanExecuteCopySelectedCustomActionCommand()
		{
			var selectedCustomAction = GetSelectedCustomAction();
			return CopyCustomActionCommand.CanExecute(selectedCustomAction);
		}

		public ICommand SelectAndCopyCustomActionCommand { get; private set; }

		private void ExecuteCopyCustomActionCommand(CustomActionViewModel itemToBeCopied)
		{
			if (itemToBeCopied == null) return;

			SelectCustomAction(itemToBeCopied);
			CopyCustomActionCommand.Execute(itemToBeCopied);
		}

		private bool CanExecuteCopyCustomActionCommand(CustomActionViewModel itemToBeCopied)
		{
			return CopyCustomActionCommand.CanExecute(itemToBeCopied);
		}

		public ICommand PasteCustomActionCommand { get; set; }

		private void ExecutePasteCustomActionCommand()
		{
			// A null result from the clipboard ends the paste without changes.
			var pastedCustomAction = ClipboardAccessService.GetFromClipboard();
			if (pastedCustomAction == null) return;

			// Same id rule as import: a case-insensitive clash gets a freshly generated id.
			var idAlreadyTaken = CurrentCustomActions.FirstOrDefault(customActionViewModel => string.Equals(customActionViewModel.Id, pastedCustomAction.Id, StringComparison.OrdinalIgnoreCase)) != null;

			string id = idAlreadyTaken ? CustomActionViewModel.GetNewId() : pastedCustomAction.Id;
			
			// Placed after the current selection, or appended when the selection is -1 or the last
			// item, and the pasted copy becomes the selection.
			SelectedCustomActionIndex = InsertCustomAction(SelectedCustomActionIndex, CustomActionViewModel.CreateInstanceWithNewId(pastedCustomAction, id));
		}


		private bool CanExecutePasteCustomActionCommand()
		{
			if (CurrentCustomActions == null) return false;
			// Depends on the clipboard, which is why external clipboard changes trigger a requery.
			return ClipboardAccessService.IsDataOnClipboard();
		}

		#endregion

		#region Order

		public ICommand MoveSelectedCustomActionUpCommand { get; set; }

		private bool CanExecuteMoveSelectedCustomActionUpCommand()
		{
			// Index 0 cannot move up, and -1 (no selection) is excluded as well.
			return CurrentCustomActions != null && SelectedCustomActionIndex > 0;
		}

		private void ExecuteMoveSelectedCustomActionUpCommand()
		{
			int fromIndex = SelectedCustomActionIndex;
			int toIndex = fromIndex - 1;

			// Repeated check because Execute can be called without CanExecute having been
			// consulted.
			if (toIndex < 0)
			{
				return;
			}

			SwapCustomActions(fromIndex, toIndex);
		}

		public ICommand MoveSelectedCustomActionDownCommand { get; set; }

		private bool CanExecuteMoveSelectedCustomActionDownCommand()
		{
			// For example, with three items only indices 0 and 1 can move down; the last item and
			// -1 are excluded.
			return CurrentCustomActions != null && CurrentCustomActions.Count != 0 && SelectedCustomActionIndex >= 0 && SelectedCustomActionIndex < CurrentCustomActions.Count - 1;
		}

		private void ExecuteMoveSelectedCustomActionDownCommand()
		{
			int fromIndex = SelectedCustomActionIndex;
			int toIndex = fromIndex + 1;

			// Guards the same bound as CanExecute in case Execute runs on its own.
			if (toIndex >= CurrentCustomActions.Count)
			{
				return;
			}

			SwapCustomActions(fromIndex, toIndex);
		}

		#endregion

		#region Delete

		public ICommand DeleteSelectedCustomActionCommand { get; set; }

		private bool CanExecuteDeleteSelectedCustomActionCommand()
		{
			return CurrentCustomActions != null && CurrentCustomActions.Count > 0 && SelectedCustomActionIndex != -1;
		}

		private void ExecuteDeleteSelectedCustomActionCommand()
		{
			var customAction = GetSelectedCustomAction();
			if (customAction == null) return;

			// Deletion happens only after the user confirms.
			var isOkayed = UserConfirmationService.Confirm($"Are you sure you want to delete \"{customAction.DisplayName}\"?");
			if (!isOkayed) return;

			// The index is read before removal so the selection can stay at the same position
			// afterwards.
			int selectedIndex = SelectedCustomActionIndex;
			CurrentCustomActions.Remove(customAction);
			// The same position, or the new last item if the removed one was last; for example,
			// deleting index 2 of three items selects index 1, and deleting the only item gives
			// -1, meaning no selection.
			SelectedCustomActionIndex = Math.Min(selectedIndex, CurrentCustomActions.Count - 1);
		}

		public ICommand DeleteCustomActionCommand { get; set; }

		/// <summary>
		/// Checks only for null; the item is removed from CurrentCustomActions, whatever list it
		/// came from.
		/// </summary>
		private static bool CanExecuteDeleteCustomActionCommand(CustomActionViewModel itemToBeDeleted)
		{
			return itemToBeDeleted != null;
		}

		private void ExecuteDeleteCustomActionCommand(CustomActionViewModel itemToBeDeleted)
		{
			if (itemToBeDeleted == null) return;

			var isOkayed = UserConfirmationService.Confirm($"Are you sure you want to delete \"{itemToBeDeleted.DisplayName}\"?");
			if (!isOkayed) return;

			// Position is taken before removal so the item that moves into its slot is selected
			// next.
			var toBeDeletedIndex = CurrentCustomActions.IndexOf(itemToBeDeleted);

			CurrentCustomActions.Remove(itemToBeDeleted);
			SelectedCustomActionIndex = Math.Min(toBeDeletedIndex, CurrentCustomActions.Count - 1);
		}


		#endregion

		#region Selection

		/// <summary>
		/// Returns null when there is no list, when the index is -1, or when the index lies beyond
		/// the last item.
		/// </summary>
		private CustomActionViewModel GetSelectedCustomAction()
		{
			int selectedIndex = SelectedCustomActionIndex;
			if (CurrentCustomActions == null || selectedIndex < 0 || selectedIndex > CurrentCustomActions.Count - 1)
			{
				return null;
			}
			return CurrentCustomActions[selectedIndex];
		}

		/// <summary>
		/// An item not found in the current list leaves the selection unchanged.
		/// </summary>
		private void SelectCustomAction(CustomActionViewModel customActionViewModel)
		{
			int customActionIndex = CurrentCustomActions.IndexOf(customActionViewModel);
			if (customActionIndex != -1)
			{
				SelectedCustomActionIndex = customActionIndex;
			}
		}

		#endregion

		#region DataContext

		private PageViewModel _selectedConfigurablePage;

		public PageViewModel SelectedConfigurablePage
		{
			get { return _selectedConfigurablePage; }
			// HandleSelectedConfigurablePageChanged is passed as the change callback, which swaps
			// CurrentCustomActions to the new page's list.
			set { this.SetValue(ref _selectedConfigurablePage, value, HandleSelectedConfigurablePageChanged); }
		}

		private void HandleSelectedConfigurablePageChanged()
		{
			// A null page, or one that isn't an MruListPageViewModel, falls back to the shared
			// empty list.
			CurrentCustomActions = (SelectedConfigurablePage as MruListPageViewModel)?.CustomActions ?? _emptyCustomActions;
		}

		private EnhancedObservableCollection<CustomActionViewModel> _currentCustomActions;

		public EnhancedObservableCollection<CustomActionViewModel> CurrentCustomActions
		{
			get { return _currentCustomActions; }
			set { this.SetValue(ref _currentCustomActions, value, HandleCurrentCustomActionsChanged); }
		}


		private void HandleCurrentCustomActionsChanged()
		{
			if (CurrentCustomActions != null && CurrentCustomActions.Count > 0)
			{
				// Selecting the first item is queued on the dispatcher instead of being done at
				// once, so it runs after the current change has been handled; an empty list leaves
				// the index as it was.
				System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke((Action)(() => { SelectedCustomActionIndex = 0; }));
			}
			// The new list changes what every list-based CanExecute returns.
			CommandManager.InvalidateRequerySuggested();
		}

		/// <summary>
		/// -1 means nothing is selected; other values index into CurrentCustomActions.
		/// </summary>
		private int _selectedCustomActionIndex;

		public int SelectedCustomActionIndex
		{
			get { return _selectedCustomActionIndex; }
			set { this.SetValue(ref _selectedCustomActionIndex, value, HandleSelectedCustomActionIndexChanged); }
		}

		/// <summary>
		/// Every selection change re-evaluates the selection-based CanExecute methods.
		/// </summary>
		private static void HandleSelectedCustomActionIndexChanged()
		{
			CommandManager.InvalidateRequerySuggested();
		}

		#endregion

		#region Affected by override note

		/// <summary>
		/// Set from HandleCurrentPageChanged; true while the settings page is the current page.
		/// </summary>
		private bool _checkingAffectsAllSelectedItems;

		public bool CheckingAffectsAllSelectedItems
		{
			get { return _checkingAffectsAllSelectedItems; }
			set { this.SetValue(ref _checkingAffectsAllSelectedItems, value); }
		}

		#endregion

		/// <summary>
		/// Inserts right after index only when index is a valid position before the last item;
		/// otherwise it appends. For example, with four items, index 1 inserts at 2, while index 3
		/// or -1 appends at 4. Returns the new position, or index unchanged when there is no list.
		/// </summary>
		private int InsertCustomAction(int index, CustomActionViewModel customAction)
		{
			if (CurrentCustomActions == null) return index;

			int customActionIndex;

			if (index >= 0 && index < CurrentCustomActions.Count - 1)
			{
				customActionIndex = index + 1;
				CurrentCustomActions.Insert(customActionIndex, customAction);
			}
			else
			{
				CurrentCustomActions.Add(customAction);
				customActionIndex = CurrentCustomActions.Count - 1;
			}
			return customActionIndex;
		}

		private int AppendCustomAction(CustomActionViewModel customAction)
		{
			// -1 tells ExecuteAddNewCustomAction to leave the selection alone.
			if (CurrentCustomActions == null) return -1;

			CurrentCustomActions.Add(customAction);
			return CurrentCustomActions.Count - 1;
		}

		private void SwapCustomActions(int fromIndex, int toIndex)
		{
			// The swap runs inside PerformBulkAction on the collection.
			CurrentCustomActions.PerformBulkAction(() =>
			{
				var tempCustomAction = CurrentCustomActions[toIndex];
				CurrentCustomActions[toIndex] = CurrentCustomActions[fromIndex];
				CurrentCustomActions[fromIndex] = tempCustomAction;
			});

			// The selection follows the moved item; for example, moving index 2 up swaps items 1
			// and 2 and selects 1.
			SelectedCustomActionIndex = toIndex;
		}

		public override void OnActivate(PageViewModel referrer)
		{
			// Only arrival from an MRU list page changes the edited page; arriving from any other
			// page keeps the previous one.
			if (referrer is MruListPageViewModel)
			{
				SelectedConfigurablePage = referrer;
			}
		}
	}
}
