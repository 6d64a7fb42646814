/*
 * Checks loaded settings before they are used: both top-level arrays must be present, and no
 * custom action may require a version newer than the running one. Problems are reported by
 * throwing, so a caller gets either valid settings or an exception.
 */
using System;
using System.Globalization;
using Cyteno.Emaroo.Helpers;
namespace Cyteno.Emaroo.Configuration;

public static class ConfigurationValidation
{
	public static void Validate(ConfigurationSettings configurationSettings)
	{
		CheckFileFormat(configurationSettings);
		if (configurationSettings.Executables == null)
		{
			return;
		}
		foreach (ExecutableConfiguration executableConfiguration in configurationSettings.Executables)
		{
			Validate(executableConfiguration);
		}
	}

	private static void CheckFileFormat(ConfigurationSettings configuration)
	{
		if (configuration.HiddenExecutables == null || configuration.Executables == null)
		{
			throw new InvalidOperationException("The specified file is not a valid \".config.json\" configuration file.");
		}
	}

	public static void Validate(ExecutableConfiguration executableConfiguration)
	{
		foreach (CustomActionConfiguration customAction in executableConfiguration.CustomActions)
		{
			Validate(customAction);
		}
	}

	public static void Validate(CustomActionConfiguration customAction)
	{
		CheckMinVersion(customAction);
	}

	private static void CheckMinVersion(CustomActionConfiguration customAction)
	{
		decimal currentVersionAsMajorMinorDecimalValue = VersionHelper.GetCurrentVersionAsMajorMinorDecimalValue();
		decimal requiredVersion = 3m;

		// TryParse sets the out value to 0 when it fails, so it is reset to 3 here. A null or
		// unparsable MinVersion therefore counts as 3. With invariant culture, "4.1" parses to 4.1
		// and throws if the current value is 4.0.
		if (customAction.MinVersion != null && !decimal.TryParse(customAction.MinVersion, NumberStyles.Any, CultureInfo.InvariantCulture, out requiredVersion))
		{
			requiredVersion = 3m;
		}
		if (requiredVersion > currentVersionAsMajorMinorDecimalValue)
		{
			throw new Exception("The custom action \"" + customAction.DisplayName + "\"\nrequires Emaroo " + requiredVersion.ToString(CultureInfo.InvariantCulture) + " and up.");
		}
	}
}
