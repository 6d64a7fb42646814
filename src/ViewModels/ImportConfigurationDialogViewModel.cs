/*
 * Builds the import dialog's tree of merge choices from an original and an imported configuration,
 * then turns the user's choices back into a merged configuration. Initialize pairs hidden
 * executables and each executable's custom actions from both sides. It wraps each pair's
 * alternative merge steps in tree nodes and sets default selections and visibility. The view shows
 * only visible nodes, while GetMergedConfiguration walks every node and hands the collected steps
 * to the same ConfigurationMerge that created them. Initialize must run after the imported
 * providers are set and before GetMergedConfiguration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Data;
using Cyteno.Emaroo.Configuration;
using Cyteno.Emaroo.Helpers;
using Cyteno.Emaroo.Services;


namespace Cyteno.Emaroo.ViewModels
{
	public class ImportConfigurationDialogViewModel : ViewModel
	{
		/// <summary>
		/// Created in Initialize. It supplies every step placed in the tree and later builds the
		/// result from those steps, so GetMergedConfiguration needs Initialize to have run first.
		/// </summary>
		private ConfigurationMerge _configurationMerge;
		private ConfigurationSettings _configurationToBeImported;
		private ConfigurationSettings _originalConfiguration;
		private bool _isAnythingToImportAvailable;
		[Import]
		public ICustomActionsProvider CustomActionsProvider { get; set; }
		[Import]
		public IPageCollectionProvider PageCollectionProvider { get; set; }

		/// <summary>
		/// Empty arrays used by CreateCustomActionsSpecificNodes for the side an executable is
		/// missing from, so the pairing loop sees no items instead of a null list.
		/// </summary>
		private readonly CustomActionConfiguration[] _NoCustomActionsToBeImported = new CustomActionConfiguration[] { };
		private readonly CustomActionConfiguration[] _NoExistingCustomActions = new CustomActionConfiguration[] { };

		/// <summary>
		/// Since there are multiple ways for a custom action or hidden executable configuration to exist, an eclectic enum has been created.
		/// </summary>
		[Flags]
		enum Availability
		{
			/// <summary>
			/// Built by OR-ing Existing and Imported for whichever side of a pair is non-null, so
			/// Both (0b11) means the item is on both sides and None means the pair is empty.
			/// </summary>
			None = 0b00,
			Existing = 0b01,
			Imported = 0b10,
			Both = Existing | Imported,
		}


		/// <summary>
		/// The root list is a plain List, which raises no change notifications, so Initialize must
		/// call Refresh on its default view after adding nodes; the filter hides roots whose
		/// IsVisible is false.
		/// </summary>
		public ImportConfigurationDialogViewModel()
		{
			ConfigurationTreeRootNodes = new List<ImportConfigurationTreeViewNodeViewModel>();
			VisibleConfigurationTreeRootNodes = CollectionViewSource.GetDefaultView(ConfigurationTreeRootNodes);
			VisibleConfigurationTreeRootNodes.Filter = OnlyVisibleNodesFilter;
		}

		/// <summary>
		/// Builds two root group nodes, Hidden Applications and Custom Actions, each shown only
		/// when at least one child is visible. Existing custom actions come from
		/// CustomActionsProvider rather than from originalConfiguration. Each call appends to
		/// ConfigurationTreeRootNodes and replaces _configurationMerge.
		/// </summary>
		public void Initialize(ConfigurationSettings originalConfiguration, ConfigurationSettings configurationToBeImported)
		{
			_originalConfiguration = originalConfiguration;
			_configurationToBeImported = configurationToBeImported;

			_configurationMerge = new ConfigurationMerge();


			// -------- Hidden Applications ----------

			ImportConfigurationTreeViewNodeViewModel hiddenApplicationsNode = new ImportConfigurationTreeViewNodeViewModel(new ConfigurationTreeGroupViewModel("Hidden Applications"), true);
			IEnumerable<ImportConfigurationTreeViewNodeViewModel> hiddenExecutablesNodes = CreateHiddenExecutablesNodes(_configurationMerge, _configurationToBeImported.HiddenExecutables, _originalConfiguration.HiddenExecutables);
			hiddenApplicationsNode.AllChildren.AddRange(hiddenExecutablesNodes);
			// Relies on the group node refreshing its child view when AllChildren changes, so
			// children with IsVisible false are already filtered out by this point.
			hiddenApplicationsNode.IsVisible = !hiddenApplicationsNode.VisibleChildren.IsEmpty;

			ConfigurationTreeRootNodes.Add(hiddenApplicationsNode);


			// ------------ Custom Actions ------------

			IEnumerable<ExecutableConfiguration> onThisComputerExecutablesConfiguration = CustomActionsProvider.GetExecutableConfigurations();
			IEnumerable<ImportConfigurationTreeViewNodeViewModel> executableSpecificNodes = CreateExecutableSpecificNodes(_configurationMerge, _configurationToBeImported.Executables, onThisComputerExecutablesConfiguration);

			ImportConfigurationTreeViewNodeViewModel customActionsNode = new ImportConfigurationTreeViewNodeViewModel(new ConfigurationTreeGroupViewModel("Custom Actions"), true);
			customActionsNode.AllChildren.AddRange(executableSpecificNodes);
			customActionsNode.IsVisible = !customActionsNode.VisibleChildren.IsEmpty;

			ConfigurationTreeRootNodes.Add(customActionsNode);


			// Needed because ConfigurationTreeRootNodes does not tell the view about the Add calls
			// above.
			VisibleConfigurationTreeRootNodes.Refresh();

			// True when at least one root group passed the visibility filter.
			IsAnythingToImportAvailable = !VisibleConfigurationTreeRootNodes.IsEmpty;
		}

		public bool IsAnythingToImportAvailable
		{
			get { return _isAnythingToImportAvailable; } 
			set { SetValue(ref _isAnythingToImportAvailable, value); }
		}

		private static bool OnlyVisibleNodesFilter(object item)
		{
			// The parameter can be of type object, e.g. the special disabled "Enter Custom Action..." placeholder item.
			ImportConfigurationTreeViewNodeViewModel importConfigurationTreeViewNodeViewModel = item as ImportConfigurationTreeViewNodeViewModel;

			// Always show non-ImportConfigurationTreeViewNodeViewModel items.
			if (importConfigurationTreeViewNodeViewModel == null) return true;

			return importConfigurationTreeViewNodeViewModel.IsVisible;
		}

		/// <summary>
		/// Pairs executables by product index, then builds one node per pair whose children are
		/// that executable's custom action nodes. An executable node is shown only when the
		/// executable is present on this computer and at least one of its custom action nodes is
		/// visible; hidden nodes stay in AllChildren and still contribute steps.
		/// </summary>
		private IEnumerable<ImportConfigurationTreeViewNodeViewModel> CreateExecutableSpecificNodes(ConfigurationMerge configurationMerge, IEnumerable<ExecutableConfiguration> executablesToBeImported, IEnumerable<ExecutableConfiguration> existingExecutableConfiguration)
		{
			IEnumerable<MergePair<ExecutableConfiguration, ExecutableConfiguration>> mergePairs = PrepareMergePairs(executablesToBeImported, existingExecutableConfiguration);

			List<ImportConfigurationTreeViewNodeViewModel> nodes = new List<ImportConfigurationTreeViewNodeViewModel>();

			foreach (MergePair<ExecutableConfiguration, ExecutableConfiguration> mergePair in mergePairs)
			{
				// Slots of product IDs found on neither side stay null in the array from
				// PrepareMergePairs.
				if (mergePair == null) continue;

				Availability availability = Availability.None;
				if (mergePair.ExistingItem != null) availability |= Availability.Existing;
				if (mergePair.ImportedItem != null) availability |= Availability.Imported;
				if (availability == Availability.None) continue;

				bool isNodeVisibleAndExpandable = false;
				object nodeDisplayItem;
				IEnumerable<ImportConfigurationTreeViewNodeViewModel> customActionNodesOfNode = null;
				ExecutableMergeStepAlternatives executableMergeStepAlternatives = new ExecutableMergeStepAlternatives();

				switch (availability)
				{
					// Only available in the import file; create...
					case Availability.Imported:
						nodeDisplayItem = GetExecutableDisplayItem(mergePair.ImportedItem.Id);
						// Presence decides both visibility and the default step below.
						isNodeVisibleAndExpandable = IsExecutableOnThisComputer(nodeDisplayItem);
						customActionNodesOfNode = CreateCustomActionsSpecificNodes(configurationMerge, mergePair.ImportedItem, mergePair.ExistingItem, Availability.Imported);

						executableMergeStepAlternatives.Add = configurationMerge.GetAddExecutable(mergePair.ImportedItem, nodeDisplayItem);
						executableMergeStepAlternatives.Ignore = configurationMerge.GetIgnoreExecutable(mergePair.ImportedItem, nodeDisplayItem);

						// By default, set "ignore" as selected step for hidden applications, and "add" for everything else.
						executableMergeStepAlternatives.SelectedStep = isNodeVisibleAndExpandable ? executableMergeStepAlternatives.Add : executableMergeStepAlternatives.Ignore;
						break;
					// Only available in the keep-file; keep...
					case Availability.Existing:
						// isNodeVisibleAndExpandable stays false here, so existing-only
						// executables are hidden and offer only Keep, which keeps their custom
						// actions as they are.
						nodeDisplayItem = GetExecutableDisplayItem(mergePair.ExistingItem.Id);
						customActionNodesOfNode = CreateCustomActionsSpecificNodes(configurationMerge, mergePair.ImportedItem, mergePair.ExistingItem, Availability.Existing);

						executableMergeStepAlternatives.Keep = configurationMerge.GetKeepExecutable(mergePair.ExistingItem, nodeDisplayItem);
						executableMergeStepAlternatives.SelectedStep = executableMergeStepAlternatives.Keep;
						break;
					// __both__; update or keep...
					case Availability.Both:
						nodeDisplayItem = GetExecutableDisplayItem(mergePair.ImportedItem.Id);
						isNodeVisibleAndExpandable = IsExecutableOnThisComputer(nodeDisplayItem);
						customActionNodesOfNode = CreateCustomActionsSpecificNodes(configurationMerge, mergePair.ImportedItem, mergePair.ExistingItem, Availability.Both);

						// A present executable offers Keep and Update with Update preselected; an
						// absent one offers only Ignore.
						if (isNodeVisibleAndExpandable)
						{
							executableMergeStepAlternatives.Keep = configurationMerge.GetKeepExecutable(mergePair.ExistingItem, nodeDisplayItem);
							executableMergeStepAlternatives.Update = configurationMerge.GetUpdateExecutable(mergePair.ExistingItem, nodeDisplayItem);
							executableMergeStepAlternatives.SelectedStep = executableMergeStepAlternatives.Update;
						}
						else
						{
							// Can always be ignored.
							executableMergeStepAlternatives.Ignore = configurationMerge.GetIgnoreExecutable(mergePair.ExistingItem, nodeDisplayItem);
							executableMergeStepAlternatives.SelectedStep = executableMergeStepAlternatives.Ignore;
						}
						break;
					// None is skipped above, so only Imported, Existing and Both are expected
					// here.
					default: throw new ArgumentOutOfRangeException();
				}

				ImportConfigurationTreeViewNodeViewModel node = new ImportConfigurationTreeViewNodeViewModel(executableMergeStepAlternatives);
				node.AllChildren.AddRange(customActionNodesOfNode);
				// Using VisibleChildren means an executable whose custom actions all need no
				// decision stays hidden.
				node.IsVisible = isNodeVisibleAndExpandable && !node.VisibleChildren.IsEmpty;

				nodes.Add(node);
			}

			return nodes;
		}

		/// <summary>
		/// An executable counts as present here only when its display item is a PageViewModel.
		/// </summary>
		private static bool IsExecutableOnThisComputer(object executableNodeDisplayItem)
		{
			return executableNodeDisplayItem is PageViewModel;
		}

		/// <summary>
		/// Picks the custom action lists by the executable's availability; the side the executable
		/// is missing from contributes the empty array. Actions are paired by ID, and each pair
		/// becomes one leaf node whose visibility says whether the user has a decision to make.
		/// </summary>
		private IEnumerable<ImportConfigurationTreeViewNodeViewModel> CreateCustomActionsSpecificNodes(ConfigurationMerge configurationMerge, ExecutableConfiguration executableConfigurationToBeImported, ExecutableConfiguration existingExecutableConfiguration, Availability executableAvailability)
		{
			CustomActionConfiguration[] customActionsToBeImported = _NoCustomActionsToBeImported;
			CustomActionConfiguration[] existingCustomActions = _NoExistingCustomActions;
			// With Existing alone, executableConfigurationToBeImported may be null, and vice
			// versa, so each side is read only when its flag is set.
			if ((executableAvailability & Availability.Existing) == Availability.Existing) existingCustomActions = existingExecutableConfiguration.CustomActions;
			if ((executableAvailability & Availability.Imported) == Availability.Imported) customActionsToBeImported = executableConfigurationToBeImported.CustomActions;

			IEnumerable<MergePair<CustomActionConfiguration, CustomActionConfiguration>> mergePairs = PrepareMergePairs(customActionsToBeImported, existingCustomActions);
			List<ImportConfigurationTreeViewNodeViewModel> nodes = new List<ImportConfigurationTreeViewNodeViewModel>();

			foreach (MergePair<CustomActionConfiguration, CustomActionConfiguration> mergePair in mergePairs)
			{
				Availability availability = Availability.None;
				if (mergePair.ExistingItem != null) availability |= Availability.Existing;
				if (mergePair.ImportedItem != null) availability |= Availability.Imported;
				if (availability == Availability.None) continue;

				// View models are created only for the sides that exist; the alternatives object
				// receives null for a missing side.
				CustomActionViewModel customActionViewModelToBeImported = mergePair.ImportedItem != null ? new CustomActionViewModel(mergePair.ImportedItem) : null;
				CustomActionViewModel existingCustomActionViewModel = mergePair.ExistingItem != null ? new CustomActionViewModel(mergePair.ExistingItem) : null;

				CustomActionConfigurationMergeStepAlternatives mergeStepAlternatives = new CustomActionConfigurationMergeStepAlternatives(customActionViewModelToBeImported, existingCustomActionViewModel);
				bool isNodeVisibleAndExpandable = true;
				switch (availability)
				{
					case Availability.Existing:
						mergeStepAlternatives.Keep = configurationMerge.GetKeepCustomAction(existingExecutableConfiguration, mergePair.ExistingItem, existingCustomActionViewModel);
						// Keep-only custom actions are not expandable, since they usually are not of interest to the user.
						isNodeVisibleAndExpandable = false;
						break;
					// Imported-only actions stay visible and offer Add and Ignore.
					case Availability.Imported:
						mergeStepAlternatives.Add = configurationMerge.GetAddCustomAction(executableConfigurationToBeImported, mergePair.ImportedItem, customActionViewModelToBeImported);
						mergeStepAlternatives.Ignore = configurationMerge.GetIgnoreCustomAction(executableConfigurationToBeImported, mergePair.ImportedItem, customActionViewModelToBeImported);
						// Custom actions that need to be created are expandable to force the decision whether the new action should be merged into a sort folder or not
						break;
					case Availability.Both:
						mergeStepAlternatives.Keep = configurationMerge.GetKeepCustomAction(existingExecutableConfiguration, mergePair.ExistingItem, existingCustomActionViewModel);
						// Equal timestamps create no Replace step and hide the node, which leaves
						// Keep as the only option.
						if (TimestampHelper.Equals(mergePair.ExistingItem.Timestamp, mergePair.ImportedItem.Timestamp))
						{
							// Same timestamp: No option for user; there is nothing to update, and merging explications would only confuse users.
							isNodeVisibleAndExpandable = false;
						}
						else
						{
							mergeStepAlternatives.Replace = configurationMerge.GetReplaceCustomAction(existingExecutableConfiguration, mergePair.ImportedItem, mergePair.ExistingItem, customActionViewModelToBeImported, existingCustomActionViewModel);
						}

						// If the imported action is newer, Replace is preselected and the node is
						// expanded; otherwise Keep is preselected.
						if (IsImportedConfigurationNewer(mergePair.ExistingItem, mergePair.ImportedItem))
						{
							// Imported custom action is newer; recommend replacing the existing one to user and expand the node...
							mergeStepAlternatives.SelectedStep = mergeStepAlternatives.Replace;
							mergeStepAlternatives.IsExpanded = true;
						}
						else
						{
							// ...otherwise recommend keeping to the user and collapse the node...
							mergeStepAlternatives.SelectedStep = mergeStepAlternatives.Keep;
						}
						break;
					default: throw new ArgumentOutOfRangeException();
				}

				// Visibility is fixed here at creation; the parent's VisibleChildren filter reads
				// it.
				nodes.Add(new ImportConfigurationTreeViewNodeViewModel(mergeStepAlternatives) { IsVisible = isNodeVisibleAndExpandable });
			}
			return nodes;
		}

		/// <summary>
		/// Argument order matters: the existing timestamp goes first, the imported one second.
		/// </summary>
		private static bool IsImportedConfigurationNewer(CustomActionConfiguration existingCustomAction, CustomActionConfiguration importedCustomAction)
		{
			return TimestampHelper.IsNewer(existingCustomAction.Timestamp, importedCustomAction.Timestamp);
		}

		/// <summary>
		/// Merges the given custom action configurations into pairs where items with matching IDs belong to the same MergePair; all IDs are unique.
		/// </summary>
		private static IEnumerable<MergePair<CustomActionConfiguration, CustomActionConfiguration>> PrepareMergePairs(IEnumerable<CustomActionConfiguration> customActionsToBeImported, IEnumerable<CustomActionConfiguration> existingCustomActions)
		{
			// Example: existing [A, B] and imported [B, C] give pairs A (existing only), B (both)
			// and C (imported only), in that order. Existing order comes first, then import order
			// for IDs not yet seen. A repeated ID overwrites the earlier item in the same pair.
			Dictionary<string, MergePair<CustomActionConfiguration, CustomActionConfiguration>> mergePairsById = new Dictionary<string, MergePair<CustomActionConfiguration, CustomActionConfiguration>>();
			List<string> idsInOriginalOrder = new List<string>();

			foreach (CustomActionConfiguration existingCustomAction in existingCustomActions)
			{
				string id = existingCustomAction.Id;
				idsInOriginalOrder.Add(id);
				GetOrCreateMergePair(mergePairsById, id).ExistingItem = existingCustomAction;
			}

			foreach (CustomActionConfiguration customActionToBeImported in customActionsToBeImported)
			{
				string id = customActionToBeImported.Id;
				if (!mergePairsById.ContainsKey(id))
				{
					// Preserve original sorting in ConfigurationFileToBeImported.
					idsInOriginalOrder.Add(id);
				}
				GetOrCreateMergePair(mergePairsById, id).ImportedItem = customActionToBeImported;
			}

			// Evaluated lazily. Every listed ID has a dictionary entry, so the lookup cannot miss.
			return idsInOriginalOrder.Select(id => mergePairsById[id]);
		}

		/// <summary>
		/// Merges the given executable custom configurations into pairs where items with matching indexes belong to the same MergePair
		/// </summary>
		private static IEnumerable<MergePair<ExecutableConfiguration, ExecutableConfiguration>> PrepareMergePairs(IEnumerable<ExecutableConfiguration> executablesToBeImported, IEnumerable<ExecutableConfiguration> existingExecutableConfigurations)
		{
			// One slot per known product, indexed by ProductId.GetIndex, so pairs come out in
			// product index order, not file order. IDs mapping to -1 are dropped, and untouched
			// slots stay null, which callers skip.
			MergePair<ExecutableConfiguration, ExecutableConfiguration>[] mergePairs = new MergePair<ExecutableConfiguration, ExecutableConfiguration>[ProductId.Count];

			foreach (ExecutableConfiguration executableConfigurationToBeImported in executablesToBeImported)
			{
				int index = ProductId.GetIndex(executableConfigurationToBeImported.Id);
				if (index != -1) GetOrCreateMergePair(mergePairs, index).ImportedItem = executableConfigurationToBeImported;
				// ELSE: The product ID is unknown and can't be mapped to an index.
			}

			foreach (ExecutableConfiguration existingExecutableConfiguration in existingExecutableConfigurations)
			{
				int index = ProductId.GetIndex(existingExecutableConfiguration.Id);
				if (index != -1) GetOrCreateMergePair(mergePairs, index).ExistingItem = existingExecutableConfiguration;
				// ELSE: The product ID is unknown and can't be mapped to an index.
			}

			return mergePairs;
		}

		/// <summary>
		/// Creates the pair on first use, so the imported and existing passes fill the same pair
		/// for one product index.
		/// </summary>
		private static MergePair<TImported, TExisting> GetOrCreateMergePair<TImported, TExisting>(MergePair<TImported, TExisting>[] mergePairs, int index)
		{
			MergePair<TImported, TExisting> mergePair = mergePairs[index];
			if (mergePair == null)
			{
				mergePair = new MergePair<TImported, TExisting>();
				mergePairs[index] = mergePair;
			}
			return mergePair;
		}

		/// <summary>
		/// Dictionary counterpart keyed by custom action ID, used for custom action pairing.
		/// </summary>
		private static MergePair<TImported, TExisting> GetOrCreateMergePair<TImported, TExisting>(Dictionary<string, MergePair<TImported, TExisting>> mergePairsById, string id)
		{
			MergePair<TImported, TExisting> mergePair;
			if (!mergePairsById.TryGetValue(id, out mergePair))
			{
				mergePair = new MergePair<TImported, TExisting>();
				mergePairsById[id] = mergePair;
			}
			return mergePair;
		}

		/// <summary>
		/// Stores a pair of items that may exist or not, and that should be merged together.
		/// </summary>
		private class MergePair<TImported, TExisting>
		{
			public TImported ImportedItem { get; set; }
			public TExisting ExistingItem { get; set; }
		}

		/// <summary>
		/// Pairs hidden executables by product index. When a pair has an existing item, only Keep
		/// is offered and the node is hidden, whatever the imported side holds. Otherwise an
		/// imported-only item offers Add and Ignore and is shown only if the executable is present
		/// on this computer.
		/// </summary>
		private IEnumerable<ImportConfigurationTreeViewNodeViewModel> CreateHiddenExecutablesNodes(ConfigurationMerge configurationMerge, HiddenExecutableConfiguration[] importedHiddenExecutables, HiddenExecutableConfiguration[] existingHiddenExecutables)
		{
			MergePair<HiddenExecutableConfiguration, HiddenExecutableConfiguration>[] mergePairs = PrepareMergePairs(importedHiddenExecutables, existingHiddenExecutables);

			List<ImportConfigurationTreeViewNodeViewModel> nodes = new List<ImportConfigurationTreeViewNodeViewModel>();

			foreach (MergePair<HiddenExecutableConfiguration, HiddenExecutableConfiguration> mergePair in mergePairs)
			{
				if (mergePair == null) continue;

				bool isNodeVisibleAndExpandable = true;
				ConfigurationMergeStepAlternatives mergeStepAlternatives = new ConfigurationMergeStepAlternatives();
				if (mergePair.ExistingItem != null)
				{
					object nodeDisplayItem = GetExecutableDisplayItem(mergePair.ExistingItem.Id);
					mergeStepAlternatives.Keep = configurationMerge.GetKeepHiddenExecutable(mergePair.ExistingItem, nodeDisplayItem);
					// Don't allow keep-only items to be unhidden by users.
					isNodeVisibleAndExpandable = false;
				}
				else if (mergePair.ImportedItem != null)
				{
					object nodeDisplayItem = GetExecutableDisplayItem(mergePair.ImportedItem.Id);
					isNodeVisibleAndExpandable = IsExecutableOnThisComputer(nodeDisplayItem);
					mergeStepAlternatives.Add = configurationMerge.GetAddHiddenExecutable(mergePair.ImportedItem, nodeDisplayItem);
					mergeStepAlternatives.Ignore = configurationMerge.GetIgnoreHiddenExecutable(mergePair.ImportedItem, nodeDisplayItem);

					// By default, set "ignore" as selected step for hidden applications, and "add" for everything else.
					mergeStepAlternatives.SelectedStep = isNodeVisibleAndExpandable ? mergeStepAlternatives.Add : mergeStepAlternatives.Ignore;
				}

				if (mergeStepAlternatives.HasAtLeastOneMergeStep)
				{
					nodes.Add(new ImportConfigurationTreeViewNodeViewModel(mergeStepAlternatives) { IsVisible = isNodeVisibleAndExpandable });
				}
				// Else: Hidden, undecidable items shouldn't be displayed.
			}

			return nodes;
		}

		/// <summary>
		/// Same slot layout as the executable overload, so indexes line up with ProductId.
		/// </summary>
		private static MergePair<HiddenExecutableConfiguration, HiddenExecutableConfiguration>[] PrepareMergePairs(HiddenExecutableConfiguration[] importedHiddenExecutables, HiddenExecutableConfiguration[] existingHiddenExecutables)
		{
			MergePair<HiddenExecutableConfiguration, HiddenExecutableConfiguration>[] mergePairs = new MergePair<HiddenExecutableConfiguration, HiddenExecutableConfiguration>[ProductId.Count];

			foreach (HiddenExecutableConfiguration hiddenExecutableToBeImported in importedHiddenExecutables)
			{
				int index = ProductId.GetIndex(hiddenExecutableToBeImported.Id);
				if (index != -1) GetOrCreateMergePair(mergePairs, index).ImportedItem = hiddenExecutableToBeImported;
				// ELSE: The product ID is unknown and can't be mapped to an index.
			}

			foreach (HiddenExecutableConfiguration existingHiddenExecutable in existingHiddenExecutables)
			{
				int index = ProductId.GetIndex(existingHiddenExecutable.Id);
				if (index != -1) GetOrCreateMergePair(mergePairs, index).ExistingItem = existingHiddenExecutable;
				// ELSE: The product ID is unknown and can't be mapped to an index.
			}

			return mergePairs;
		}

		/// <summary>
		/// Falls back to a placeholder view model when the page collection has no page for the ID,
		/// so every node gets a display item.
		/// </summary>
		private object GetExecutableDisplayItem(string productId)
		{
			object nodeDisplayItem = PageCollectionProvider.GetPage(productId);
			if (nodeDisplayItem == null)
				nodeDisplayItem = new UnavailableApplicationPlaceholderViewModel(productId);
			return nodeDisplayItem;
		}

		public List<ImportConfigurationTreeViewNodeViewModel> ConfigurationTreeRootNodes { get; }

		/// <summary>
		/// Walks every root, hidden ones included, collects steps in tree order and lets
		/// _configurationMerge build the result. _configurationMerge is null until Initialize has
		/// run.
		/// </summary>
		public ConfigurationSettings GetMergedConfiguration()
		{
			List<ConfigurationMergeStep> mergeSteps = new List<ConfigurationMergeStep>();

			foreach (ImportConfigurationTreeViewNodeViewModel rootNode in ConfigurationTreeRootNodes)
			{
				AppendMergeStepsFromNode(mergeSteps, rootNode);
			}

			return _configurationMerge.GetMergedConfiguration(mergeSteps);
		}

		/// <summary>
		/// Recursively gets the merge steps chosen by the user from the tree view.
		/// </summary>
		private void AppendMergeStepsFromNode(List<ConfigurationMergeStep> mergeSteps, ImportConfigurationTreeViewNodeViewModel node, bool onlyUseKeep = false)
		{
			switch (node.Item)
			{
				case ExecutableMergeStepAlternatives executableMergeStepAlternatives:
					// Each branch of CreateExecutableSpecificNodes sets SelectedStep, so it is
					// expected to be non-null here.
					switch (executableMergeStepAlternatives.SelectedStep.Kind)
					{
						case ConfigurationMergeStepKind.Add:
						case ConfigurationMergeStepKind.Update:
						case ConfigurationMergeStepKind.Replace:
							onlyUseKeep = false;
							break;
						case ConfigurationMergeStepKind.Keep:
							onlyUseKeep = true;
							break;
						case ConfigurationMergeStepKind.Ignore:
							return;
						default:
							throw new ArgumentOutOfRangeException($"{nameof(executableMergeStepAlternatives.SelectedStep)}.{nameof(executableMergeStepAlternatives.SelectedStep.Kind)} has unexpected value {executableMergeStepAlternatives.SelectedStep.Kind}.");
					}
					break;
				case ConfigurationMergeStep mergeStep:
					if (onlyUseKeep)
					{
						if (mergeStep is KeepConfigurationMergeStep) mergeSteps.Add(mergeStep);
					}
					else
					{
						mergeSteps.Add(mergeStep);
					}
					break;
				// Under a kept executable, an alternatives node without a Keep step contributes
				// nothing.
				case ConfigurationMergeStepAlternatives mergeStepAlternatives:
					if (onlyUseKeep)
					{
						if (mergeStepAlternatives.Keep != null) mergeSteps.Add(mergeStepAlternatives.Keep);
					}
					else
					{
						mergeSteps.Add(mergeStepAlternatives.SelectedStep);
					}
					break;
			}

			// Uses AllChildren, not VisibleChildren, so hidden nodes still contribute their steps.
			foreach (ImportConfigurationTreeViewNodeViewModel childNode in node.AllChildren)
			{
				AppendMergeStepsFromNode(mergeSteps, childNode, onlyUseKeep);
			}
		}

		public ICollectionView VisibleConfigurationTreeRootNodes { get; private set; }
	}
}
