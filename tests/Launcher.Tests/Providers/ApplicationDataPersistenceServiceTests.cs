/*
 * Checks that application settings survive a save and a fresh load, and that settings saved by an
 * older version are taken over on first load. Both tests work on the real application data folder.
 * Each test removes what it created in a finally block, so cleanup also runs when an assertion
 * fails.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Cyteno.Emaroo.Configuration;
using Cyteno.Emaroo.Helpers;
using Cyteno.Emaroo.Services;
using Xunit;

namespace Cyteno.Emaroo.Tests.Providers
{
	/// <summary>
	/// The settings live in %APPDATA%\Cyteno\Emaroo\&lt;version&gt;\Config.data; each test removes what it wrote.
	/// </summary>
	public class ApplicationDataPersistenceServiceTests
	{
		/// <summary>
		/// The current version's settings file. Both tests delete it so that neither leaves saved
		/// settings behind for the other.
		/// </summary>
		private static string CurrentFile => Path.Combine(FileHelper.ApplicationDataDirectoryPath, "Config.data");

		[Fact]
		public void SettingsAreSavedAndLoadedAgain()
		{
			try
			{
				var service = new ApplicationDataPersistenceService();
				service.ApplicationData.CurrentPageId = ProductId.Word2007;
				service.ApplicationData.ShowMissingItems = true;
				service.ApplicationData.HiddenPages.Add(new HiddenExecutableConfiguration(ProductId.Typora, "Typora"));
				service.Save();

				// A second service instance has only the saved file to go on, so matching values
				// prove the round trip through disk.
				var loaded = new ApplicationDataPersistenceService().ApplicationData;

				Assert.Equal(ProductId.Word2007, loaded.CurrentPageId);
				Assert.True(loaded.ShowMissingItems);
				Assert.Equal(new[] { ProductId.Typora }, loaded.HiddenPages.Select(page => page.Id));
			}
			finally
			{
				File.Delete(CurrentFile);
			}
		}

		[Fact]
		public void SettingsOfAnOlderVersionAreTakenOverWithItsHiddenPages()
		{
			string olderVersionDirectory = Path.Combine(FileHelper.VersionIndependentApplicationDataDirectoryPath, "7.9.0.0");
			Directory.CreateDirectory(olderVersionDirectory);
			// With no current file, the service has to find its settings in the older version's
			// folder.
			File.Delete(CurrentFile);
			// The older data type keeps hidden pages as bare id strings. The service is expected
			// to turn them into HiddenPages entries, in the same order, each with a non-empty
			// display name.
			var olderData = new PersistentApplicationData
			{
				CurrentPageId = ProductId.Excel2007,
				HiddenPageIds = new List<string> { ProductId.Word2007, ProductId.NotepadPlusPlus },
			};
			using (var output = File.Create(Path.Combine(olderVersionDirectory, "Config.data")))
			{
				new BinaryFormatter().Serialize(output, olderData);
			}
			try
			{
				var upgraded = new ApplicationDataPersistenceService().ApplicationData;

				Assert.Equal(ProductId.Excel2007, upgraded.CurrentPageId);
				Assert.Equal(new[] { ProductId.Word2007, ProductId.NotepadPlusPlus }, upgraded.HiddenPages.Select(page => page.Id));
				Assert.All(upgraded.HiddenPages, page => Assert.False(string.IsNullOrEmpty(page.DisplayName)));
				// Only the current version's folder is kept.
				Assert.False(Directory.Exists(olderVersionDirectory));
			}
			finally
			{
				// Removed here only when the service left it in place, for example after a failed
				// assertion.
				if (Directory.Exists(olderVersionDirectory))
				{
					Directory.Delete(olderVersionDirectory, true);
				}
			}
		}
	}
}
