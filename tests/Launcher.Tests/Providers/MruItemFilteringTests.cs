/*
 * Checks two things a provider applies to the items it finds. Global directory exclusions drop
 * items from the list, and marker files set an item's hidden state or administrator preference.
 * Item states are filled in asynchronously after the first read, so the tests poll them through
 * WaitForState instead of reading them once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Cyteno.Emaroo.Commands;
using Cyteno.Emaroo.Helpers;
using Cyteno.Emaroo.Services;
using Xunit;

namespace Cyteno.Emaroo.Tests.Providers
{
	public class MruItemFilteringTests
	{
		[Fact]
		public void ItemsUnderExcludedDirectoriesDropOutAndItemsMarkedHiddenShowAsHidden()
		{
			using (var scratch = new ScratchDirectory())
			{
				string kept = scratch.CreateFile(Path.Combine("work", "kept.afdesign"));
				string hidden = scratch.CreateFile(Path.Combine("work", "hidden.afdesign"));
				string excluded = scratch.CreateFile(Path.Combine("private", "excluded.afdesign"));
				string below = scratch.CreateFile(Path.Combine("archive", "2020", "below.afdesign"));
				string beside = scratch.CreateFile(Path.Combine("archive", "beside.afdesign"));
				MarkerFileHelper.AddHideInListMarker(hidden, MruProviders.MruItemKind.File);
				// A listed directory excludes only itself; a trailing "*" also what lies below it.
				string exclusionsFile = Path.Combine(scratch.Path, "ExcludedDirectories.txt");
				// The line starting with ";" is a comment. The private folder is written
				// upper-cased and padded with spaces, so its exclusion is expected to match
				// regardless of case and surrounding whitespace.
				File.WriteAllLines(exclusionsFile, new[]
				{
					"; directories whose items are never listed",
					"  " + Path.GetDirectoryName(excluded).ToUpperInvariant() + "  ",
					Path.Combine(scratch.Path, "archive", "*"),
				});
				var exclusionsService = new MruItemGlobalExclusionsService();
				exclusionsService.LoadDirectoryExclusions(exclusionsFile);
				string settings = "<Settings><Paths>"
					+ string.Concat(new[] { kept, hidden, excluded, below, beside }.Select(path => $"<string>{path}</string>"))
					+ "</Paths></Settings>";

				using (new ApplicationDataFile(@"Affinity\Designer\1.0\Settings\RecentFiles.xml", settings))
				{
					var items = ProviderTestSupport.ComposeProviders(exclusionsService).GetProvider("affinityDesigner").GetMruItems();

					// excluded.afdesign drops out with the private folder, and below.afdesign with
					// archive's subfolder 2020. beside.afdesign, which lies directly in archive,
					// stays. The marked file is still listed.
					Assert.Equal(new[] { kept, hidden, beside }, items.Select(item => item.FullItemPath));
					// The page hides an item once its provider has found it marked; the state is worked
					// out in the background on first read, as the list does.
					Assert.Equal(new List<FileSystemItemState> { FileSystemItemState.Exists, FileSystemItemState.ExistsButIsHidden, FileSystemItemState.Exists },
						items.Select(item => WaitForState(() => item.FileState)));
				}
			}
		}

		[Fact]
		public void AFileMarkedToOpenAsAdministratorKeepsItsMarkAfterItsFolderStateIsRead()
		{
			using (var scratch = new ScratchDirectory())
			{
				string document = scratch.CreateFile("document.afdesign");
				MarkerFileHelper.AddAdminRightsMarker(document, MruProviders.MruItemKind.File);

				using (new ApplicationDataFile(@"Affinity\Designer\1.0\Settings\RecentFiles.xml", $"<Settings><Paths><string>{document}</string></Paths></Settings>"))
				{
					var item = Assert.Single(ProviderTestSupport.ComposeProviders().GetProvider("affinityDesigner").GetMruItems());

					Assert.Equal(FileSystemItemState.Exists, WaitForState(() => item.FileState));
					Assert.Equal(FileSystemItemState.Exists, WaitForState(() => item.DirectoryState));
					// Time for anything the folder's state task would write after the state itself.
					Thread.Sleep(200);
					// The marker added before composing must still read as Demanded after both
					// state reads have finished.
					Assert.Equal(AdminRightsPreference.Demanded, item.AdminRightsPreference);
				}
			}
		}

		/// <summary>
		/// Polls every 10 ms while the state is Unknown, for up to ten seconds. The final read is
		/// returned as is, so a state still Unknown at the deadline fails the caller's assertion.
		/// </summary>
		private static FileSystemItemState WaitForState(Func<FileSystemItemState> readState)
		{
			var deadline = DateTime.UtcNow.AddSeconds(10);
			while (readState() == FileSystemItemState.Unknown && DateTime.UtcNow < deadline)
			{
				Thread.Sleep(10);
			}
			return readState();
		}
	}
}
