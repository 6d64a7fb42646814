/*
 * Merges configuration in two phases: the public factory methods build step objects bound to this
 * instance, and most carry a callback that records a hidden executable, an executable or a custom
 * action into shared collections. Ignore steps are built without a callback, so running them
 * records nothing. GetMergedConfiguration runs the chosen steps in order and rejects steps created
 * by another instance. It then gives each recorded executable the custom actions collected for its
 * Id, builds the settings and clears all collections so the instance can run another merge.
 */
using System;
using System.Collections.Generic;

namespace Cyteno.Emaroo.Configuration
{
	public class ConfigurationMerge
	{
		public KeepConfigurationMergeStep GetKeepHiddenExecutable(HiddenExecutableConfiguration hiddenExecutable, object displayItem)
		{
			// The add to _hiddenPages runs only when the step is executed inside
			// GetMergedConfiguration, not when the step is created.
			return new KeepConfigurationMergeStep(this, hiddenExecutable.Id, displayItem, () => _hiddenPages.Add(hiddenExecutable));
		}

		public AddConfigurationMergeStep GetAddHiddenExecutable(HiddenExecutableConfiguration hiddenExecutable, object displayItem)
		{
			return new AddConfigurationMergeStep(this, hiddenExecutable.Id, displayItem, () => _hiddenPages.Add(hiddenExecutable));
		}

		public IgnoreConfigurationMergeStep GetIgnoreHiddenExecutable(HiddenExecutableConfiguration hiddenExecutable, object displayItem)
		{
			// No callback is passed, so executing this step leaves the merged result unchanged.
			return new IgnoreConfigurationMergeStep(this, hiddenExecutable.Id, displayItem);
		}

		public KeepConfigurationMergeStep GetKeepExecutable(ExecutableConfiguration executableConfiguration, object displayItem)
		{
			// Keep, Update and Add for an executable only register the executable itself; its
			// custom actions reach the result only through separate custom-action steps.
			return new KeepConfigurationMergeStep(this, executableConfiguration.Id, displayItem, () =>
				EnsureExecutableConfigurationExists(executableConfiguration));
		}

		public UpdateExecutableConfigurationMergeStep GetUpdateExecutable(ExecutableConfiguration executableConfiguration, object displayItem)
		{
			return new UpdateExecutableConfigurationMergeStep(this, executableConfiguration.Id, displayItem, () =>
				EnsureExecutableConfigurationExists(executableConfiguration));
		}

		public AddConfigurationMergeStep GetAddExecutable(ExecutableConfiguration executableConfiguration, object displayItem)
		{
			return new AddConfigurationMergeStep(this, executableConfiguration.Id, displayItem, () =>
				EnsureExecutableConfigurationExists(executableConfiguration));
		}

		/// <summary>
		/// Registers an executable at most once per Id. For example, two custom-action steps for Id
		/// "x" both call this: the first creates the entry and an empty list, the second finds the
		/// entry, and both actions end up in the same list.
		/// </summary>
		private void EnsureExecutableConfigurationExists(ExecutableConfiguration configuration)
		{
			ExecutableConfiguration nakedExecutableConfiguration;
			// Later calls with the same Id but a different configuration object change nothing, so
			// the fields of the first registered configuration are the ones kept.
			if (!_nakedExecutableConfigurationsByProductId.TryGetValue(configuration.Id, out nakedExecutableConfiguration))
			{
				// naked means without custom actions
				nakedExecutableConfiguration = configuration.Clone();
				// Starting with an empty set keeps the original custom actions out of the result;
				// only actions added by executed custom-action steps are attached later.
				nakedExecutableConfiguration.CustomActions = _NoCustomActions;

				// The list keeps the order of first registration, which becomes the order of
				// Executables in the result; the dictionary serves lookups by Id.
				_nakedExecutableConfigurations.Add(nakedExecutableConfiguration);
				_nakedExecutableConfigurationsByProductId[nakedExecutableConfiguration.Id] = nakedExecutableConfiguration;

				_customActionsListByProductId[nakedExecutableConfiguration.Id] = new List<CustomActionConfiguration>();
			}
		}

		public IgnoreConfigurationMergeStep GetIgnoreExecutable(ExecutableConfiguration executableConfiguration, object displayItem)
		{
			return new IgnoreConfigurationMergeStep(this, executableConfiguration.Id, displayItem);
		}

		public KeepConfigurationMergeStep GetKeepCustomAction(ExecutableConfiguration executableConfiguration, CustomActionConfiguration customActionConfiguration, object displayItem)
		{
			return new KeepConfigurationMergeStep(this, customActionConfiguration.Id, displayItem, () =>
			{
				EnsureExecutableConfigurationExists(executableConfiguration);
				// EnsureExecutableConfigurationExists must run first because it creates this
				// dictionary entry; without it the indexer would throw KeyNotFoundException.
				_customActionsListByProductId[executableConfiguration.Id].Add(customActionConfiguration);
			});
		}

		public AddConfigurationMergeStep GetAddCustomAction(ExecutableConfiguration executableConfiguration, CustomActionConfiguration customActionConfiguration, object displayItem)
		{
			return new AddConfigurationMergeStep(this, customActionConfiguration.Id, displayItem, () =>
			{
				EnsureExecutableConfigurationExists(executableConfiguration);
				_customActionsListByProductId[executableConfiguration.Id].Add(customActionConfiguration); 
			});
		}

		public IgnoreConfigurationMergeStep GetIgnoreCustomAction(ExecutableConfiguration executableConfiguration, CustomActionConfiguration customActionConfiguration, object displayItem)
		{
			return new IgnoreConfigurationMergeStep(this, customActionConfiguration.Id, displayItem);
		}

		/// <summary>
		/// Both display items are kept on the step, but its callback adds only the imported action
		/// under the executable; the existing action is added only if another executed step adds
		/// it.
		/// </summary>
		public ReplaceConfigurationMergeStep GetReplaceCustomAction(ExecutableConfiguration executableConfiguration, CustomActionConfiguration importedCustomAction, CustomActionConfiguration existingCustomAction, object importedDisplayItem, object existingDisplayItem)
		{
			return new ReplaceConfigurationMergeStep(this, importedCustomAction.Id, importedDisplayItem, existingDisplayItem, () =>
			{
				EnsureExecutableConfigurationExists(executableConfiguration);
				_customActionsListByProductId[executableConfiguration.Id].Add(importedCustomAction);
			});
		}

		public ConfigurationSettings GetMergedConfiguration(IEnumerable<ConfigurationMergeStep> mergeSteps)
		{
			foreach (var mergeStep in mergeSteps)
			{
				// Reference comparison: a step from another instance would write into that
				// instance's collections. If this throws after earlier steps ran, Cleanup is
				// skipped and their recorded entries stay in the collections.
				if (this != mergeStep.Parent)
				{
					throw new ArgumentException("ConfigurationMergeStep " + mergeStep.Id + " does not belong to this ConfigurationMerge instance");
				}
				mergeStep.Execute();
			}

			// Every executable in this dictionary got its list in the same call that registered
			// it, so the lookup finds a list for each one and the empty _NoCustomActions array is
			// replaced.
			foreach (var pair in _nakedExecutableConfigurationsByProductId)
			{
				var productId = pair.Key;
				var executableConfiguration = pair.Value;
				List<CustomActionConfiguration> customActionList;
				if (_customActionsListByProductId.TryGetValue(productId, out customActionList))
				{
					// The array holds actions in the order their steps were executed.
					executableConfiguration.CustomActions = customActionList.ToArray();
				}
			}

			var configurationSettings = new ConfigurationSettings();
			configurationSettings.HiddenExecutables = _hiddenPages.ToArray();
			configurationSettings.Executables = _nakedExecutableConfigurations.ToArray();
			// Cleanup runs after the arrays are built, so clearing the lists does not empty the
			// returned arrays.
			Cleanup();
			return configurationSettings;
		}

		private void Cleanup()
		{
			_hiddenPages.Clear();
			_nakedExecutableConfigurations.Clear();
			_nakedExecutableConfigurationsByProductId.Clear();
			_customActionsListByProductId.Clear();
		}
		
		/// <summary>
		/// Shared state filled by step callbacks during GetMergedConfiguration and emptied by
		/// Cleanup.
		/// </summary>
		private readonly List<HiddenExecutableConfiguration> _hiddenPages = new List<HiddenExecutableConfiguration>();
		private readonly List<ExecutableConfiguration> _nakedExecutableConfigurations = new List<ExecutableConfiguration>();
		private readonly Dictionary<string, ExecutableConfiguration> _nakedExecutableConfigurationsByProductId = new Dictionary<string, ExecutableConfiguration>();
		private readonly Dictionary<string, List<CustomActionConfiguration>> _customActionsListByProductId = new Dictionary<string, List<CustomActionConfiguration>>();
		/// <summary>
		/// One shared empty array assigned to every newly registered executable until its collected
		/// actions replace it.
		/// </summary>
		private static readonly CustomActionConfiguration[] _NoCustomActions = new CustomActionConfiguration[0];
	}
}
