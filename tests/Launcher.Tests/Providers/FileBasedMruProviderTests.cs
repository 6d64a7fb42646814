/*
 * Checks that file-based providers read their recent lists from settings files under the
 * application data folder. Blend and Affinity Photo are read from XML settings, Notepad++ from its
 * config, and Typora from a hex-encoded JSON history. Each test creates real files in a scratch
 * directory, so the listed paths exist. It hands the settings text to ApplicationDataFile and
 * composes the providers while those files are in place.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Cyteno.Emaroo.MruProviders;
using Xunit;

namespace Cyteno.Emaroo.Tests.Providers
{
	/// <summary>
	/// Lists that applications keep in files of their own below %APPDATA%.
	/// </summary>
	public class FileBasedMruProviderTests
	{
		[Fact]
		public void BlendAndAffinityListsComeFromTheirSettingsFiles()
		{
			using (var scratch = new ScratchDirectory())
			{
				string solution = scratch.CreateFile("App.sln");
				string project = scratch.CreateFile("Tool.csproj");
				string picture = scratch.CreateFile("picture.afphoto");
				// The recent projects are one pipe-separated value. The empty segment between the
				// two bars and the one after the last bar are expected to yield no items, leaving
				// just the solution and the project.
				string blendSettings = "<configuration><userSettings><settings>"
					+ $"<PrimitiveObject Name=\"RecentProjects\">{solution}||{project}|</PrimitiveObject>"
					+ "</settings></userSettings></configuration>";
				string affinitySettings = $"<Settings><Paths><string>{picture}</string></Paths></Settings>";

				using (new ApplicationDataFile(@"Microsoft\VisualStudio\12.0\Blend\user.config", blendSettings))
				using (new ApplicationDataFile(@"Affinity\Photo\1.0\Settings\RecentFiles.xml", affinitySettings))
				{
					var providers = ProviderTestSupport.ComposeProviders();

					Assert.Equal(new[] { solution, project }, providers.GetProvider("blendForVS2013").GetMruItems().Select(item => item.FullItemPath));
					// The Affinity list holds a single path, which is expected to be split into
					// its file name and the scratch folder holding it.
					var pictureItem = Assert.Single(providers.GetProvider("affinityPhoto").GetMruItems());
					Assert.Equal("picture.afphoto", pictureItem.LocalName);
					Assert.Equal(scratch.Path, pictureItem.ParentPath);
				}
			}
		}

		[Fact]
		public void NotepadPlusPlusAndTyporaListsComeFromTheirData()
		{
			using (var scratch = new ScratchDirectory())
			{
				string latest = scratch.CreateFile("latest.txt");
				string older = scratch.CreateFile("older.txt");
				string document = scratch.CreateFile("notes.md");
				string folder = scratch.CreateDirectory("vault");
				string config = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><NotepadPlus>"
					+ $"<History nbMaxFile=\"10\"><File filename=\"{latest}\" /><File filename=\"{older}\" /></History>"
					+ "<GUIConfigs /></NotepadPlus>";
				// Typora stores its history as the hexadecimal digits of the UTF-8 JSON text.
				string json = $"{{\"recentFolder\":[{{\"name\":\"vault\",\"path\":\"{folder}\",\"date\":1700000000000}}],"
					+ $"\"recentDocument\":[{{\"path\":\"{document}\",\"date\":1700000000000,\"encoding\":\"UTF-8\"}}]}}";
				// Each UTF-8 byte becomes two lowercase hex digits, so "{" (0x7B) turns into "7b".
				string history = string.Concat(Encoding.UTF8.GetBytes(json).Select(value => value.ToString("x2")));

				using (new ApplicationDataFile(@"Notepad++/config.xml", config))
				using (new ApplicationDataFile(@"Typora/history.data", history))
				{
					var providers = ProviderTestSupport.ComposeProviders();
					var notepadItems = providers.GetProvider("notepad++").GetMruItems();
					var typoraItems = providers.GetProvider("typora").GetMruItems();

					// Notepad++ entries keep the order they have in the History element.
					Assert.Equal(new[] { latest, older }, notepadItems.Select(item => item.FullItemPath));
					// The document comes before the folder even though the JSON lists recentFolder
					// first. Only the folder entry is of kind Directory.
					Assert.Equal(new[] { document, folder }, typoraItems.Select(item => item.FullItemPath));
					Assert.Equal(new List<MruItemKind> { MruItemKind.File, MruItemKind.Directory }, typoraItems.Select(item => item.Kind));
					Assert.Equal("vault", typoraItems[1].LocalName);
				}
			}
		}
	}
}
