/*
 * Holds the hidden executables and the executables with their custom actions, and converts them to
 * and from JSON. FromJson upgrades the raw text, deserializes it, validates the result and then
 * upgrades the object, in that order.
 */
using System.Runtime.Serialization;
using Cyteno.Emaroo.Helpers;
using Cyteno.Emaroo.Json;
namespace Cyteno.Emaroo.Configuration;

[DataContract]
public class ConfigurationSettings
{
	[DataMember(Name = "hiddenExecutables", IsRequired = false, Order = 0)]
	public HiddenExecutableConfiguration[] HiddenExecutables { get; set; } = new HiddenExecutableConfiguration[0];

	[DataMember(Name = "executables", IsRequired = false, Order = 1)]
	public ExecutableConfiguration[] Executables { get; set; } = new ExecutableConfiguration[0];

	public static ConfigurationSettings FromJson(string json)
	{
		// The text is upgraded before deserialization, so the data contract below only has to
		// match the current JSON shape.
		json = ConfigurationUpgrade.GetUpgradedJson(json);
		string timestamp = TimestampHelper.GetTimestamp();
		ConfigurationSettings configurationSettings = JsonSerializers.FromJson<ConfigurationSettings>(json);
		// Throws if either array is null or an action needs a newer version; in that case no
		// object upgrade runs.
		ConfigurationValidation.Validate(configurationSettings);
		ConfigurationUpgrade.UpgradeIfNecessary(configurationSettings, timestamp);
		return configurationSettings;
	}

	public static ConfigurationSettings FromPersistentApplicationData(PersistentApplicationData2 applicationData)
	{
		// ToArray gives new arrays, but their elements are the same objects held in the
		// application data, not clones.
		return new ConfigurationSettings
		{
			HiddenExecutables = applicationData.HiddenPages.ToArray(),
			Executables = applicationData.ExecutableConfigurations.ToArray()
		};
	}

	public string ToJson(JsonFormatting formatting)
	{
		return JsonSerializers.ToJson(this, formatting);
	}
}
