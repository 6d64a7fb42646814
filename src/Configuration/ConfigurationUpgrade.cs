/*
 * Brings older configuration data up to the current format in two stages. GetUpgradedJson rewrites
 * raw JSON text before it is parsed. The UpgradeIfNecessary overloads then walk settings,
 * executables and custom actions, filling in a missing Id or Timestamp and recomputing each
 * action's minimum version from the features it uses.
 */
using System;
using Cyteno.Emaroo.Helpers;

namespace Cyteno.Emaroo.Configuration
{
	public static class ConfigurationUpgrade
	{
		public static string GetUpgradedJson(string json)
		{
			json = json.Replace("affinityDesiger", "affinityDesigner"); // new version 5.3

			// Plain text replacement: only this exact key spelling with no whitespace before the
			// bracket is renamed.
			json = json.Replace("\"pages\":[", "\"executables\":["); // new version 6.0

			// Matches only the bare key; "hiddenExecutables" does not match because no quote
			// follows "hidden", so already upgraded JSON is returned unchanged here.
			var hiddenTextPos = json.IndexOf("\"hidden\"", StringComparison.Ordinal);    // beginning of hidden executables, version 6.1
			if (hiddenTextPos == -1) return json;

			var hiddenEndPos = json.IndexOf("],", hiddenTextPos, StringComparison.Ordinal);   // end of hidden executables, version 6.1
			if (hiddenEndPos == -1) return json;

			// Text from "hidden" up to the first "]," is cut out; the tail begins with "],", so
			// the result is "hiddenExecutables": [ then a newline then ], leaving an empty array
			// and dropping the former entries.
			return json.Substring(0, hiddenTextPos) + "\"hiddenExecutables\": [" + Environment.NewLine + json.Substring(hiddenEndPos); // change "hidden" to "hiddenExecutables"
		}

		public static void UpgradeIfNecessary(ConfigurationSettings configurationSettings, string timestamp)
		{
			if (configurationSettings.Executables != null)
			{
				foreach (var executableConfiguration in configurationSettings.Executables)
				{
					UpgradeIfNecessary(executableConfiguration, timestamp);
				}
			}
		}

		public static void UpgradeIfNecessary(ExecutableConfiguration executableConfiguration, string timestamp)
		{
			foreach (var customAction in executableConfiguration.CustomActions)
			{
				UpgradeIfNecessary(customAction, timestamp);
			}
		}

		public static void UpgradeIfNecessary(CustomActionConfiguration customAction, string timestamp)
		{
			// An Id or Timestamp that is already set is kept; only null or empty values are filled
			// in.
			if (String.IsNullOrEmpty(customAction.Id))
			{
				customAction.Id = CustomActionConfiguration.GetNewId();
			}

			if (String.IsNullOrEmpty(customAction.Timestamp))
			{
				customAction.Timestamp = timestamp;
			}

			AdjustMinVersion(customAction);
		}

		public static void AdjustMinVersion(CustomActionConfiguration customAction)
		{
			// Only a null or Emaroo3Version value is recomputed; any other stored version is kept.
			// For example, null with a tooltip title becomes Emaroo4Version, while Emaroo3Version
			// with no version-4 features becomes null.
			if (customAction.MinVersion == null || customAction.MinVersion == CustomActionConfiguration.Emaroo3Version)
			{
				customAction.MinVersion = null;

				if (ContainsVersion4Features(customAction))
				{
					customAction.MinVersion = CustomActionConfiguration.Emaroo4Version;
				}
			}
		}

		private static bool ContainsVersion4Features(CustomActionConfiguration customAction)
		{
			return 
				!String.IsNullOrWhiteSpace(customAction.TooltipTitle) || 
				!String.IsNullOrWhiteSpace(customAction.TooltipDescription) || 
				ContainsExeMacroWithParameters(customAction.ExecutablePath) || 
				ContainsExeMacroWithParameters(customAction.Arguments) || 
				ContainsExeMacroWithParameters(customAction.WorkingDirectory);
		}

		private static bool ContainsExeMacroWithParameters(string text)
		{
			if (text == null) return false;

			// Ordinal, case-sensitive search for either macro form that takes parameters.
			return text.IndexOf(MacroSearchTextsByVersion.Version4.ExeFilePathWithParameters, StringComparison.Ordinal) != -1 ||
			       text.IndexOf(MacroSearchTextsByVersion.Version4.ExeDirPathWithParameters, StringComparison.Ordinal) != -1;
		}
	}
}
