/*
 * Checks how jump-list providers merge a Windows jump list's automatic and custom destinations.
 * ReadJumpLists composes the providers and points the chosen one at a fresh application id. It
 * writes both jump list files under that id with JumpListFileWriter and reads back the merged
 * list. Each test then checks order, kinds, and how names and parents are split, using files that
 * exist, files that don't, and web addresses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyteno.Emaroo.Helpers;
using Cyteno.Emaroo.MruProviders;
using Cyteno.Emaroo.Tests.Helpers;
using Xunit;

namespace Cyteno.Emaroo.Tests.Providers
{
	public class JumpListBasedMruProviderTests
	{
		[Fact]
		public void OfficeListPutsPinnedEntriesFirst()
		{
			using (var scratch = new ScratchDirectory())
			{
				string recent = scratch.CreateFile("recent.docx");
				string pinned = scratch.CreateFile("pinned.docx");
				string custom = scratch.CreateFile("custom.docx");
				string missing = Path.Combine(scratch.Path, "missing.docx");
				const string webDocument = "https://example.org/docs/Q1%20Report.docx";

				// Expected order: pinned automatic entries, then custom links in their own order,
				// then the remaining automatic ones. The custom link to missing.docx drops out,
				// while the web address stays even though nothing on disk backs it.
				var items = ReadJumpLists("word2016x64",
					new[] { (recent, false, (string)null), (pinned, true, (string)null) },
					new[] { (custom, (string)null), (missing, (string)null), (webDocument, (string)null) });

				Assert.Equal(new[] { pinned, custom, webDocument, recent }, items.Select(item => item.FullItemPath));
				Assert.All(items, item => Assert.Equal(MruItemKind.File, item.Kind));
				var webItem = items[2];
				Assert.True(webItem.IsUri);
				// The escaped %20 comes back as a space. The parent is the URL up to its last
				// slash, without that slash.
				Assert.Equal("Q1 Report.docx", webItem.LocalName);
				Assert.Equal("https://example.org/docs", webItem.ParentPath);
			}
		}

		[Fact]
		public void VisualStudioCodeListTellsFoldersFromFiles()
		{
			using (var scratch = new ScratchDirectory())
			{
				string folder = scratch.CreateDirectory("project");
				string file = scratch.CreateFile("notes.md");
				string pinned = scratch.CreateFile("pinned.md");

				var items = ReadJumpLists("codeX64",
					new[] { (pinned, true, (string)null) },
					new[] { (folder, (string)null), (file, (string)null), (Path.Combine(scratch.Path, "gone"), (string)null) });

				// "gone" was never created, so that custom link drops out while the existing
				// folder and file stay.
				Assert.Equal(new[] { pinned, folder, file }, items.Select(item => item.FullItemPath));
				Assert.Equal(new List<MruItemKind> { MruItemKind.File, MruItemKind.Directory, MruItemKind.File }, items.Select(item => item.Kind));
				Assert.Equal("project", items[1].LocalName);
			}
		}

		/// <summary>
		/// Reads a composed provider's list from jump list files written under a fresh application id.
		/// </summary>
		private static MruItemViewModel[] ReadJumpLists(string providerId,
			(string Path, bool Pinned, string Arguments)[] automaticEntries, (string Name, string Arguments)[] customLinks)
		{
			// Every call composes a new set of providers, so the application id set below affects
			// no other test.
			var provider = (JumpListBasedMruProvider)ProviderTestSupport.ComposeProviders().GetProvider(providerId);
			string applicationId = NewApplicationId();
			provider.ApplicationIdProvider = new ConstantApplicationIdProvider(applicationId);
			Directory.CreateDirectory(JumpListFileHelper.CustomDestinationsDirectoryPath);
			string customFile = Path.Combine(JumpListFileHelper.CustomDestinationsDirectoryPath, applicationId + ".customDestinations-ms");
			JumpListFileWriter.WriteCustom(customFile, customLinks);
			string automaticFile = WriteAutomatic(applicationId, automaticEntries);
			try
			{
				// ToArray reads the whole list before the finally block deletes the files it comes
				// from.
				return provider.GetMruItems().ToArray();
			}
			finally
			{
				File.Delete(customFile);
				File.Delete(automaticFile);
			}
		}

		private static string WriteAutomatic(string applicationId, (string Path, bool Pinned, string Arguments)[] entries)
		{
			Directory.CreateDirectory(JumpListFileHelper.AutomaticDestinationsDirectoryPath);
			string file = Path.Combine(JumpListFileHelper.AutomaticDestinationsDirectoryPath, applicationId + ".automaticDestinations-ms");
			JumpListFileWriter.WriteAutomatic(file, entries);
			return file;
		}

		/// <summary>
		/// The "N" format gives 32 hex digits without dashes. Taking the first 16 gives an id
		/// unlikely to clash with another test's jump list files.
		/// </summary>
		private static string NewApplicationId() => Guid.NewGuid().ToString("N").Substring(0, 16);
	}
}
