/*
 * Checks that registry-based providers list Word's file MRU and Explorer's typed paths by the
 * numbers in their value names, not by the order the values were written. Each value is set in the
 * current user's hive through TemporaryRegistryValue around the assertions. Real files and folders
 * in a scratch directory give the listed paths something to point at.
 */
using System.Linq;
using Cyteno.Emaroo.Tests.ExecutableProviders;
using Microsoft.Win32;
using Xunit;

namespace Cyteno.Emaroo.Tests.Providers
{
	public class RegistryBasedMruProviderTests
	{
		private const string WordFileMruKey = @"Software\Microsoft\Office\12.0\Word\File MRU";
		private const string ExplorerTypedPathsKey = @"Software\Microsoft\Windows\CurrentVersion\Explorer\TypedPaths";

		[Fact]
		public void OfficeAndExplorerListsComeInTheirStoredOrder()
		{
			using (var scratch = new ScratchDirectory())
			{
				string first = scratch.CreateFile("first.docx");
				string second = scratch.CreateFile("second.docx");
				string third = scratch.CreateFile("third.docx");
				string projects = scratch.CreateDirectory("projects");
				string music = scratch.CreateDirectory("music");
				// Numbered by recency: "Item 10" after "Item 2", and a value of another name is no item.
				using (new TemporaryRegistryValue(RegistryHive.CurrentUser, RegistryView.Default, WordFileMruKey, "Item 10", third))
				using (new TemporaryRegistryValue(RegistryHive.CurrentUser, RegistryView.Default, WordFileMruKey, "Item 2", "[F00000000][T01D0BAD740AC7E90][O00000000]*" + second))
				using (new TemporaryRegistryValue(RegistryHive.CurrentUser, RegistryView.Default, WordFileMruKey, "Item 1", "[F00000000][T01D0BAD740AC7E90][O00000000]*" + first))
				using (new TemporaryRegistryValue(RegistryHive.CurrentUser, RegistryView.Default, WordFileMruKey, "Max Display", "25"))
				using (new TemporaryRegistryValue(RegistryHive.CurrentUser, RegistryView.Default, ExplorerTypedPathsKey, "url2", "https://example.org/"))
				using (new TemporaryRegistryValue(RegistryHive.CurrentUser, RegistryView.Default, ExplorerTypedPathsKey, "url3", music))
				using (new TemporaryRegistryValue(RegistryHive.CurrentUser, RegistryView.Default, ExplorerTypedPathsKey, "url1", projects))
				{
					// Composed after the keys exist: Explorer keeps only keys found when it is created.
					var providers = ProviderTestSupport.ComposeProviders();
					var wordItems = providers.GetProvider("word2007").GetMruItems();
					var explorerItems = providers.GetProvider("explorerx64").GetMruItems();

					Assert.Equal(new[] { first, second, third }, wordItems.Select(item => item.FullItemPath));
					Assert.Equal(new[] { "first.docx", "second.docx", "third.docx" }, wordItems.Select(item => item.LocalName));
					Assert.All(wordItems, item => Assert.Equal(scratch.Path, item.ParentPath));
					Assert.Equal(new[] { projects, music }, explorerItems.Select(item => item.FullItemPath));
					Assert.Equal(new[] { "projects", "music" }, explorerItems.Select(item => item.LocalName));
				}
			}
		}
	}
}
