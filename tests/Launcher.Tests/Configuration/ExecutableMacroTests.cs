/*
 * Checks ExecutableMacros.Define, which registers ExeFilePath and ExeDirPath macros on a
 * MacroReplacementService from a list of executable providers. Each available provider is
 * reachable by its own id, and a family name such as word names the newest available member; an
 * unavailable provider expands to an empty string. TestExecutableProvider returns a fixed id, path
 * and availability, so nothing needs to be installed.
 */
using System;
using System.IO;
using System.Linq;
using Cyteno.Emaroo.ExecutableProviders;
using Cyteno.Emaroo.Services.Macros;
using Cyteno.Emaroo.ViewModels;
using Xunit;

namespace Cyteno.Emaroo.Tests.Configuration
{
	public class ExecutableMacroTests
	{
		[Fact]
		public void InstalledProductsAndTheNewestOfTheirFamilyAreNamedByTheExecutableMacros()
		{
			var rootPath = Path.Combine(Path.GetTempPath(), "macro-test-" + Guid.NewGuid().ToString("N"));
			var word2016x64Path = Path.Combine(rootPath, "x64", "WINWORD.EXE");
			var word2013Path = Path.Combine(rootPath, "Office15", "WINWORD.EXE");
			var notepadPath = Path.Combine(rootPath, "Windows", "notepad.exe");
			var service = new MacroReplacementService();

			ExecutableMacros.Define(service, new[]
			{
				new TestExecutableProvider(ProductId.Word2013X64, word2013Path, ExecutableAvailability.Available),
				new TestExecutableProvider(ProductId.Word2016X86, Path.Combine(rootPath, "x86", "WINWORD.EXE"), ExecutableAvailability.Available),
				new TestExecutableProvider(ProductId.Word2016X64, word2016x64Path, ExecutableAvailability.Available),
				new TestExecutableProvider(ProductId.Word2010X64, Path.Combine(rootPath, "Office14", "WINWORD.EXE"), ExecutableAvailability.NotAvailable),
				new TestExecutableProvider(ProductId.Notepad, notepadPath, ExecutableAvailability.Available),
			});

			// word2016 has both x86 and x64 providers and resolves to the x64 path; bare word
			// gives that same newest path; word2010 is NotAvailable and expands to "". The
			// current.exe path does not appear anywhere in the result.
			var expanded = service.ExpandMacros("$(ExeFilePath:word2016)|$(ExeDirPath:word2016)|$(ExeFilePath:word)|$(ExeFilePath:word2013)|$(ExeFilePath:word2010)|$(ExeDirPath:notepad)",
				Path.Combine(rootPath, "current.exe"), null);
			Assert.Equal(string.Join("|", word2016x64Path, Path.GetDirectoryName(word2016x64Path), word2016x64Path, word2013Path, "", Path.GetDirectoryName(notepadPath)), expanded);

			// The expected list puts the family name word in batch 0, then the product ids of
			// batch 1 alphabetically with their group names. word2010 does not appear, and the two
			// word2016 builds share a single entry.
			var parameterInfos = ((ExecutableSpecificMacroDefinition)service.GetMacroDefinition(MacroKind.ExeDirPath)).GetAllParameterInfos()
				.Select(info => info.Parameter + " " + info.GroupName + " " + info.Batch);
			Assert.Equal(new[] { "word Word 0", "notepad Notepad 1", "word2013 Word 1", "word2016 Word 1" }, parameterInfos);
		}

		/// <summary>
		/// Returns exactly what the constructor was given; RawDisplayName and DisplayName both
		/// reuse the id.
		/// </summary>
		private class TestExecutableProvider : IExecutableProvider
		{
			public TestExecutableProvider(string id, string executableFullPath, ExecutableAvailability executableAvailability)
			{
				Id = id;
				ExecutableFullPath = executableFullPath;
				ExecutableAvailability = executableAvailability;
			}

			public string Id { get; }
			public string RawDisplayName => Id;
			public string DisplayName => Id;
			public string ExecutableFullPath { get; }
			public string ParameterTemplate => "\"{0}\"";
			public ExecutableAvailability ExecutableAvailability { get; }
		}
	}
}
