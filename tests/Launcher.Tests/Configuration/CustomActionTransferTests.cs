/*
 * Round-trips a custom action through the two ways it leaves and re-enters the program. One is a
 * JSON file written and read with Encoding.Default; the other is single-line clipboard text made
 * by CustomActionConfigurationPackager. AssertSameAction compares every field as one tuple, so a
 * failure shows all of them together. A theory checks that FromJson raises a stated minVersion of
 * 3 to 4 when the arguments use an executable macro with a parameter, and gives null otherwise.
 */
using System;
using System.IO;
using System.Text;
using Cyteno.Emaroo.Configuration;
using Cyteno.Emaroo.Helpers;
using Cyteno.Emaroo.Json;
using Xunit;

namespace Cyteno.Emaroo.Tests.Configuration
{
	public class CustomActionTransferTests
	{
		private static CustomActionConfiguration CreateCustomAction()
		{
			// The non-ASCII letters in DisplayName exercise the file encoding; MinVersion is 4,
			// the level the tooltip fields need, so reading back leaves it as it is.
			return new CustomActionConfiguration
			{
				DisplayName = "Compare with ÄÖÜ",
				ExecutablePath = "$(ExeDirPath)\\diff.exe",
				Arguments = "\"$(FilePath)\" /x",
				WorkingDirectory = "$(DirPath)",
				KeepWindowOpen = true,
				SupportedItemKind = "file",
				MinVersion = "4",
				TooltipTitle = "Compare",
				TooltipDescription = "Compares the file."
			};
		}

		private static void AssertSameAction(CustomActionConfiguration expected, CustomActionConfiguration actual)
		{
			Assert.Equal(
				(expected.Id, expected.Timestamp, expected.DisplayName, expected.ExecutablePath, expected.Arguments, expected.WorkingDirectory,
					expected.RunAsAdministrator, expected.KeepWindowOpen, expected.SupportedItemKind, expected.MinVersion, expected.TooltipTitle, expected.TooltipDescription),
				(actual.Id, actual.Timestamp, actual.DisplayName, actual.ExecutablePath, actual.Arguments, actual.WorkingDirectory,
					actual.RunAsAdministrator, actual.KeepWindowOpen, actual.SupportedItemKind, actual.MinVersion, actual.TooltipTitle, actual.TooltipDescription));
		}

		[Fact]
		public void CustomActionExportedAsFileImportsAgain()
		{
			var customAction = CreateCustomAction();
			// The Guid in the name keeps repeated or parallel runs from sharing a file, and the
			// finally block deletes the file even when an assertion fails.
			var filePath = Path.Combine(Path.GetTempPath(), "config-test-" + Guid.NewGuid().ToString("N") + ".action.json");
			try
			{
				// Written and read as ExportCustomActionCommand and ConfigPageViewModel do.
				File.WriteAllText(filePath, customAction.ToJson(JsonFormatting.Readable), Encoding.Default);
				var imported = CustomActionConfiguration.FromJson(File.ReadAllText(filePath, Encoding.Default));
				// The test passes only if validation does not throw for the imported action.
				ConfigurationValidation.Validate(imported);

				AssertSameAction(customAction, imported);
			}
			finally
			{
				File.Delete(filePath);
			}
		}

		[Fact]
		public void CustomActionCopiedAsClipboardTextPastesAgain()
		{
			var customAction = CreateCustomAction();

			var text = CustomActionConfigurationPackager.Package(customAction);

			// Package must produce a single line, and IsPackage must recognise that line before
			// Unpackage restores the action.
			Assert.DoesNotContain("\n", text);
			Assert.True(CustomActionConfigurationPackager.IsPackage(text));
			AssertSameAction(customAction, CustomActionConfigurationPackager.Unpackage(text));
		}

		[Theory]
		[InlineData("\"$(ExeFilePath:vs2022)\" /edit", "4")]
		[InlineData("\"$(ExeDirPath:word)\\x.exe\"", "4")]
		[InlineData("\"$(ExeFilePath)\" /edit", null)]
		public void ExecutableMacroWithParameterNeedsVersion4(string arguments, string expectedMinVersion)
		{
			// JsonSerializers escapes the quotes and backslashes of the arguments; with minVersion
			// 3 stated, $(ExeFilePath:vs2022) reads back as "4", while plain $(ExeFilePath) reads
			// back as null.
			var json = "{\"id\":\"" + Guid.NewGuid() + "\",\"displayName\":\"A\",\"arguments\":" + JsonSerializers.ToJson(arguments, JsonFormatting.Compact) + ",\"minVersion\":\"3\"}";

			Assert.Equal(expectedMinVersion, CustomActionConfiguration.FromJson(json).MinVersion);
		}
	}
}
