/*
 * Round-trips configuration through JSON: settings are written with ToJson and read back with
 * FromJson, and each test checks a different part of that path. One test checks that every field
 * comes back unchanged. Another checks that older layouts are upgraded on reading: a hidden list
 * of bare ids, executables under "pages", and an old product id. The last three check that
 * FromJson throws for a file without its arrays, or for a custom action whose minVersion is above
 * the running version.
 */
using System;
using System.Linq;
using Cyteno.Emaroo.Configuration;
using Cyteno.Emaroo.Json;
using Xunit;

namespace Cyteno.Emaroo.Tests.Configuration
{
	public class ConfigurationJsonTests
	{
		[Fact]
		public void ConfigurationExportedAsJsonImportsWithHiddenExecutablesAndCustomActions()
		{
			// The quotes and the backslash path in these values force the written JSON to escape
			// them, so comparing the read-back action also checks that the escaping round-trips.
			var customAction = new CustomActionConfiguration
			{
				DisplayName = "Open in \"Tool\"",
				ExecutablePath = @"C:\Tools\tool.exe",
				Arguments = "\"$(FilePath)\"",
				RunAsAdministrator = true,
				SupportedItemKind = "file",
				TooltipTitle = "Tool"
			};
			var settings = new ConfigurationSettings
			{
				HiddenExecutables = new[] { new HiddenExecutableConfiguration(ProductId.Word2013X64, "Word 2013 (64-bit)") },
				Executables = new[] { new ExecutableConfiguration { Id = ProductId.Notepad, DisplayName = "Notepad", CustomActions = new[] { customAction } } }
			};

			var imported = ConfigurationSettings.FromJson(settings.ToJson(JsonFormatting.Readable));

			var hidden = Assert.Single(imported.HiddenExecutables);
			Assert.Equal((ProductId.Word2013X64, "Word 2013 (64-bit)"), (hidden.Id, hidden.DisplayName));
			var executable = Assert.Single(imported.Executables);
			Assert.Equal(ProductId.Notepad, executable.Id);
			var action = Assert.Single(executable.CustomActions);
			// Id and Timestamp are never set on customAction, yet they are compared, so the values
			// the new action received must be written and read back unchanged; KeepWindowOpen was
			// not set and must come back as its default false.
			Assert.Equal(
				(customAction.Id, customAction.Timestamp, "Open in \"Tool\"", @"C:\Tools\tool.exe", "\"$(FilePath)\"", true, false, "file", "Tool"),
				(action.Id, action.Timestamp, action.DisplayName, action.ExecutablePath, action.Arguments, action.RunAsAdministrator, action.KeepWindowOpen, action.SupportedItemKind, action.TooltipTitle));
			// The tooltip is a version 4 feature, so the upgrade raises the minimum version from 3.
			Assert.Equal(CustomActionConfiguration.Emaroo4Version, action.MinVersion);
		}

		[Fact]
		public void JsonOfOlderVersionsIsUpgraded()
		{
			// Older layout: "hidden" holds bare id strings, executables sit under "pages", the
			// product id is spelled "affinityDesiger", and the action has neither id nor
			// timestamp.
			const string json = "{\"hidden\":[\"word2013x64\"],\"pages\":[{\"id\":\"affinityDesiger\",\"displayName\":\"Affinity Designer\","
				+ "\"customActions\":[{\"displayName\":\"Export\",\"executablePath\":\"C:\\\\Tools\\\\affinityDesiger.exe\"}]}]}";

			var imported = ConfigurationSettings.FromJson(json);

			// The old hidden list held plain ids; it is dropped rather than misread.
			Assert.Empty(imported.HiddenExecutables);
			var executable = Assert.Single(imported.Executables);
			// Reading renames the old id to ProductId.AffinityDesigner, and the same text inside
			// the action's executable path is renamed too.
			Assert.Equal(ProductId.AffinityDesigner, executable.Id);
			var action = Assert.Single(executable.CustomActions);
			Assert.Equal(@"C:\Tools\affinityDesigner.exe", action.ExecutablePath);
			// An action read without an id gets a new Guid string and a non-empty timestamp, and
			// its MinVersion stays null.
			Assert.True(Guid.TryParse(action.Id, out _));
			Assert.False(string.IsNullOrEmpty(action.Timestamp));
			Assert.Null(action.MinVersion);
		}

		[Fact]
		public void FileLackingItsArraysIsRefused()
		{
			// An object with executables but no hiddenExecutables array is refused with
			// InvalidOperationException, unlike the version check below, which throws a plain
			// Exception.
			var exception = Assert.Throws<InvalidOperationException>(() => ConfigurationSettings.FromJson("{\"executables\":[]}"));
			Assert.Equal("The specified file is not a valid \".config.json\" configuration file.", exception.Message);
		}

		[Fact]
		public void ActionNeedingNewerVersionIsRefused()
		{
			const string json = "{\"hiddenExecutables\":[],\"executables\":[{\"id\":\"notepad\",\"displayName\":\"Notepad\","
				+ "\"customActions\":[{\"displayName\":\"Future\",\"minVersion\":\"9.5\"}]}]}";

			// Assert.Throws matches the exact type, so the version refusal must throw
			// System.Exception itself; the message holds the action's display name, a newline and
			// the required version.
			var exception = Assert.Throws<Exception>(() => ConfigurationSettings.FromJson(json));
			Assert.Equal("The custom action \"Future\"\nrequires Emaroo 9.5 and up.", exception.Message);
		}

		[Fact]
		public void ActionOfTheRunningVersionIsAccepted()
		{
			const string json = "{\"hiddenExecutables\":[],\"executables\":[{\"id\":\"notepad\",\"displayName\":\"Notepad\","
				+ "\"customActions\":[{\"displayName\":\"Current\",\"minVersion\":\"8\"}]}]}";

			// The test expects version "8" to be accepted as not newer than the running version,
			// and kept exactly as written.
			Assert.Equal("8", ConfigurationSettings.FromJson(json).Executables.Single().CustomActions.Single().MinVersion);
		}
	}
}
