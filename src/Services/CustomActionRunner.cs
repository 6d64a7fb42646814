/*
 * Starts a configured custom action as a process and decides whether it can run for a given
 * executable and an optional MRU item. Macros in the executable path, arguments and working
 * directory are expanded against the executable's full path and the item's path, which is null
 * when no item is given. In debug mode the expanded values and the macro list are shown in a
 * dialog that may edit or cancel the launch. Launch failures go to ErrorReporter instead of being
 * thrown, and Run returns true only when Process.Start completes without throwing.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Diagnostics;
using Cyteno.Emaroo.Configuration;
using Cyteno.Emaroo.ExecutableProviders;
using Cyteno.Emaroo.Helpers;
using Cyteno.Emaroo.MruProviders;
using Cyteno.Emaroo.Services.Macros;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Services
{
	[Export(typeof(ICustomActionRunner))]
	public class CustomActionRunner : ICustomActionRunner
	{
		[Import]
		public IExecutableAvailabilityProvider ExecutableAvailabilityProvider { get; set; }

		[Import]
		public IErrorReporter ErrorReporter { get; set; }

		[Import]
		public ICustomActionDialogService CustomActionDialogService { get; set; }

		[Import]
		public IMacroReplacementService MacroReplacementService { get; set; }

		public string ExpandExecutablePath(
			string pathWithVariablesAndMacros,
			IExecutableProvider executableProvider,
			MruItemViewModel mruItem)
		{
			return MacroReplacementService.ExpandMacros(pathWithVariablesAndMacros, executableProvider.ExecutableFullPath, mruItem?.FullItemPath);
		}

		public bool Run(CustomActionViewModel customAction, IExecutableProvider executableProvider, MruItemViewModel mruItem)
		{
			return Run(customAction, executableProvider, mruItem, false);
		}

		public bool Debug(CustomActionViewModel customAction, IExecutableProvider executableProvider, MruItemViewModel mruItem)
		{
			return Run(customAction, executableProvider, mruItem, true);
		}

		bool Run(CustomActionViewModel customAction, IExecutableProvider executableProvider, MruItemViewModel mruItem, bool useDebugMode)
		{
			// With an ordinal comparison, only the values the debug dialog actually changed are
			// written back into the start info.
			bool hasChanged(string originalValue, string newValue) => !string.Equals(originalValue, newValue, StringComparison.Ordinal);
			var executablePath = ExpandExecutablePath(customAction.ExecutablePath, executableProvider, mruItem);
			var arguments = MacroReplacementService.ExpandMacros(
							customAction.Arguments,
							executableProvider.ExecutableFullPath,
							mruItem?.FullItemPath);
			var workingDirectory = MacroReplacementService.ExpandMacros(
						customAction.WorkingDirectory,
						executableProvider.ExecutableFullPath,
						mruItem?.FullItemPath);

			// ErrorDialog makes Windows show its own error dialog when the process cannot be
			// started.
			var processStartInfo = new ProcessStartInfo(executablePath, arguments) { ErrorDialog = true };

			// A blank expanded working directory leaves the start info's default in place.
			if (!string.IsNullOrWhiteSpace(workingDirectory))
				processStartInfo.WorkingDirectory = workingDirectory;

			// The message is built in steps; for example, a DisplayName of Build with elevation
			// gives "Error executing Build as administrator."
			var errorMessage = "Error executing " + customAction.DisplayName;

			if (customAction.RunAsAdministrator)
			{
				// The runas verb requests elevation when the process is started.
				processStartInfo.Verb = "runas";
				errorMessage += " as administrator";
			}

			errorMessage += ".";

			try
			{
				if (useDebugMode)
				{
					var macros = GetMacros(executableProvider.ExecutableFullPath, mruItem?.FullItemPath);

					// The dialog gets the three values by reference and may edit them; if it
					// returns false the launch is cancelled and Run returns false without
					// reporting an error.
					if (!CustomActionDialogService.ShowDebugInfoBeforeRun(customAction.DisplayName, ref executablePath, ref arguments, ref workingDirectory, macros))
					{
						return false;
					}

					if (hasChanged(processStartInfo.FileName, executablePath))
					{
						processStartInfo.FileName = executablePath;
					}

					if (hasChanged(processStartInfo.Arguments, arguments))
					{
						processStartInfo.Arguments = arguments;
					}

					if (hasChanged(processStartInfo.WorkingDirectory, workingDirectory))
					{
						processStartInfo.WorkingDirectory = workingDirectory;
					}
				}

				Process.Start(processStartInfo);
				return true;
			}
			catch (Win32Exception e)
			{
				// ERROR_CANCELLED (the user declined elevation) is not reported; other Win32 errors
				// are.
				if (e.NativeErrorCode != Commands.ProcessStarter.ErrorCancelled)
				{
					ErrorReporter.ReportProblem(errorMessage, e);
				}
			}
			catch (Exception e)
			{
				ErrorReporter.ReportProblem(errorMessage, e);
			}

			return false;
		}

		private static int ItemComparison(System.Collections.Generic.KeyValuePair<string, string> firstItem, System.Collections.Generic.KeyValuePair<string, string> secondItem)
		{
			return string.Compare(firstItem.Key, secondItem.Key, StringComparison.Ordinal);
		}

		/// <summary>
		/// Collects each macro's usage and value and sorts the pairs ordinally by key for display
		/// in the debug dialog.
		/// </summary>
		private System.Collections.Generic.KeyValuePair<string, string>[] GetMacros(string executableFullPath, string fullItemPath)
		{
			var results = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();

			foreach (var macroDefinition in MacroReplacementService.GetMacroDefinitions())
			{
				results.AddRange(MacroHelper.GetMacroUsageAndValues(macroDefinition, executableFullPath, fullItemPath));
			}

			results.Sort(ItemComparison);
			return results.ToArray();
		}

		/// <summary>
		/// With no item, actions that need file or directory macros cannot run. With an item, its
		/// kind must match SupportedItemKind, file macros need a non-directory item whose FileState
		/// has Exists, and directory macros need the Exists flag in DirectoryState. For example, a
		/// File-only action given a Directory item returns false at the first item check.
		/// </summary>
		public bool CanRun(CustomActionViewModel customAction, IExecutableProvider executableProvider, MruItemViewModel mruItem)
		{
			if (customAction == null)
				return false;

			// If there is no MRU item then we can only run the action if it does not require a file or item.
			if (mruItem == null)
			{
				if (customAction.RequiresFileMacros() || customAction.RequiresDirMacros())
					return false;
			}
			else
			{
				if ((customAction.SupportedItemKind == CustomActionSupportedItemKind.File && mruItem.Kind == MruItemKind.Directory) ||
					(customAction.SupportedItemKind == CustomActionSupportedItemKind.Directory && mruItem.Kind == MruItemKind.File))
					return false;

				if (customAction.RequiresFileMacros())
				{
					if (mruItem.Kind == MruItemKind.Directory)
						return false;

					if ((mruItem.FileState & FileSystemItemState.Exists) != FileSystemItemState.Exists)
						return false;
				}

				if (customAction.RequiresDirMacros() && (mruItem.DirectoryState & FileSystemItemState.Exists) != FileSystemItemState.Exists)
					return false;
			}

			// Check that the executable path is configured.
			var expandedExecutablePath = ExpandExecutablePath(customAction.ExecutablePath, executableProvider, mruItem);

			// An executable path that expands to empty or whitespace is rejected before the
			// availability check.
			if (string.IsNullOrWhiteSpace(expandedExecutablePath))
			{
				return false;
			}

			// The action is able to be run if the executable path can be resolved.
			return ExecutableAvailabilityProvider.IsAvailable(expandedExecutablePath);
		}
	}
}
