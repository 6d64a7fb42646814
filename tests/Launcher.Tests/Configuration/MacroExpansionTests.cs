/*
 * Checks MacroReplacementService.ExpandMacros on the built-in macros for the executable and the
 * item path, on %variable% references, and on text that is not a known macro. Because expansion
 * tells a file from a directory, the constructor creates a real Reports directory holding "May
 * 2024.txt" under a fresh temporary folder. Dispose deletes that folder with everything in it.
 * xUnit creates a new instance for each test, so every test gets its own folder.
 */
using System;
using System.IO;
using Cyteno.Emaroo.Services.Macros;
using Cyteno.Emaroo.ViewModels;
using Xunit;

namespace Cyteno.Emaroo.Tests.Configuration
{
	public sealed class MacroExpansionTests : IDisposable
	{
		/// <summary>
		/// Reports sits one level below the Guid folder so Dispose can remove the Guid folder
		/// whole; _executablePath is never created, so the Exe macros work from the path text
		/// alone.
		/// </summary>
		private readonly string _directoryPath = Path.Combine(Path.GetTempPath(), "config-test-" + Guid.NewGuid().ToString("N"), "Reports");
		private readonly string _filePath;
		private readonly string _executablePath;

		public MacroExpansionTests()
		{
			Directory.CreateDirectory(_directoryPath);
			_filePath = Path.Combine(_directoryPath, "May 2024.txt");
			File.WriteAllText(_filePath, "report");
			_executablePath = Path.Combine(Path.GetTempPath(), "Tools", "tool.exe");
		}

		public void Dispose()
		{
			Directory.Delete(Path.GetDirectoryName(_directoryPath), true);
		}

		[Fact]
		public void MacrosOfExecutableAndItemAreExpanded()
		{
			var variableName = "CONFIG_TEST_" + Guid.NewGuid().ToString("N");
			Environment.SetEnvironmentVariable(variableName, "from-variable");
			try
			{
				var service = new MacroReplacementService();
				var wordPath = Path.Combine(Path.GetTempPath(), "Office", "WINWORD.EXE");
				service.DefineMacro(MacroKind.ExeFilePath, ProductGroupName.Word, 0, MacroId.Word2016, wordPath);

				var text = "$(ExeFilePath)|$(ExeDirPath)|$(FilePath)|$(FileOrDirPath)|$(FileName)|$(FileNameWithoutExtension)|$(FileExt)|$(DirPath)|$(DirName)"
					+ "|%" + variableName + "%|$(ExeFilePath:word2016)|$(Unknown)|$(FileName:x)|$(";

				// Expected: the tool path and its folder; for the item, its path twice, name "May
				// 2024.txt", stem "May 2024", extension ".txt", folder and "Reports". The variable
				// is then replaced, an unknown macro and an unterminated "$(" stay as written, and
				// the parameter on FileName is ignored.
				var expanded = service.ExpandMacros(text, _executablePath, _filePath);

				Assert.Equal(string.Join("|", _executablePath, Path.GetDirectoryName(_executablePath), _filePath, _filePath, "May 2024.txt", "May 2024", ".txt",
					_directoryPath, "Reports", "from-variable", wordPath, "$(Unknown)", "May 2024.txt", "$("), expanded);
			}
			finally
			{
				// Setting the variable to null removes it from the process again, even if an
				// assertion failed.
				Environment.SetEnvironmentVariable(variableName, null);
			}
		}

		[Fact]
		public void FileMacrosOfADirectoryAreEmpty()
		{
			// The item is a directory, so FilePath is empty while FileOrDirPath and DirPath give
			// the directory itself and DirName gives its last segment, "Reports".
			var expanded = new MacroReplacementService().ExpandMacros("[$(FilePath)][$(FileOrDirPath)][$(DirPath)][$(DirName)]", _executablePath, _directoryPath);

			Assert.Equal("[][" + _directoryPath + "][" + _directoryPath + "][Reports]", expanded);
		}

		[Fact]
		public void MacrosWithoutItemOrExecutableAreEmpty()
		{
			// A null item empties the item macros and a null executable empties the Exe macros;
			// the quotes and brackets around them stay.
			var expanded = new MacroReplacementService().ExpandMacros("\"$(FilePath)\" $(DirName)", _executablePath, null);

			Assert.Equal("\"\" ", expanded);
			Assert.Equal("[][]", new MacroReplacementService().ExpandMacros("[$(ExeFilePath)][$(ExeDirPath)]", null, _filePath));
		}

		[Fact]
		public void MacroOpenedAgainBeforeItClosesLeavesTheOuterAsWritten()
		{
			// When "$(" opens again before the first one closes, the outer text is kept literally
			// and only the inner macro expands.
			var expanded = new MacroReplacementService().ExpandMacros("$(a $(FileName))", _executablePath, _filePath);

			Assert.Equal("$(a May 2024.txt)", expanded);
		}
	}
}
