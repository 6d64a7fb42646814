/*
 * Checks ConfigurationMerge, which turns a list of steps into a merged configuration. Each step
 * comes from a Get… method of the same merge object and says whether a hidden executable, an
 * executable or a custom action is kept, added, replaced, updated or ignored.
 * GetMergedConfiguration applies the steps and builds new arrays, leaving the input objects
 * unchanged. It can be called again with a different list, and it refuses steps made by another
 * ConfigurationMerge.
 */
using System;
using System.Linq;
using Cyteno.Emaroo.Configuration;
using Xunit;

namespace Cyteno.Emaroo.Tests.Configuration
{
	public class ConfigurationMergeTests
	{
		/// <summary>
		/// Only DisplayName is set, so a test that needs two actions to count as the same copies
		/// the Id across explicitly.
		/// </summary>
		private static CustomActionConfiguration Action(string displayName)
		{
			return new CustomActionConfiguration { DisplayName = displayName };
		}

		/// <summary>
		/// The id doubles as the display name; because of params, a call with no actions gives an
		/// empty array rather than null.
		/// </summary>
		private static ExecutableConfiguration Executable(string id, params CustomActionConfiguration[] customActions)
		{
			return new ExecutableConfiguration { Id = id, DisplayName = id, CustomActions = customActions };
		}

		[Fact]
		public void MergeWithKeepAddReplaceAndIgnoreStepsGivesMergedConfiguration()
		{
			var kept = Action("kept");
			var replaced = Action("old");
			var replacement = Action("new");
			// The replacement and the action it replaces share one Id.
			replacement.Id = replaced.Id;
			var added = Action("added");
			var ignored = Action("ignored");
			var existingNotepad = Executable(ProductId.Notepad, kept, replaced);
			var importedNotepad = Executable(ProductId.Notepad, replacement, added, ignored);
			var hiddenWord = new HiddenExecutableConfiguration(ProductId.Word2013X64, "Word 2013 (64-bit)");
			var hiddenExcel = new HiddenExecutableConfiguration(ProductId.Excel2013X64, "Excel 2013 (64-bit)");
			var hiddenTypora = new HiddenExecutableConfiguration(ProductId.Typora, "Typora");
			var merge = new ConfigurationMerge();

			// Expected: hiddenWord is kept and hiddenExcel added while hiddenTypora is dropped,
			// and the single Notepad entry holds kept, new (in the place of old) and added, with
			// ignored left out.
			var merged = merge.GetMergedConfiguration(new ConfigurationMergeStep[]
			{
				merge.GetKeepHiddenExecutable(hiddenWord, null),
				merge.GetAddHiddenExecutable(hiddenExcel, null),
				merge.GetIgnoreHiddenExecutable(hiddenTypora, null),
				merge.GetUpdateExecutable(existingNotepad, null),
				merge.GetKeepCustomAction(existingNotepad, kept, null),
				merge.GetReplaceCustomAction(existingNotepad, replacement, replaced, null, null),
				merge.GetAddCustomAction(importedNotepad, added, null),
				merge.GetIgnoreCustomAction(importedNotepad, ignored, null)
			});

			Assert.Equal(new[] { ProductId.Word2013X64, ProductId.Excel2013X64 }, merged.HiddenExecutables.Select(h => h.Id));
			var notepad = Assert.Single(merged.Executables);
			Assert.Equal(ProductId.Notepad, notepad.Id);
			Assert.Equal(new[] { "kept", "new", "added" }, notepad.CustomActions.Select(a => a.DisplayName));
			// The inputs stay as they were.
			Assert.Equal(2, existingNotepad.CustomActions.Length);
		}

		[Fact]
		public void AddedCustomActionBringsInItsIgnoredExecutable()
		{
			var added = Action("added");
			var imported = Executable(ProductId.Typora, Action("other"), added);
			var merge = new ConfigurationMerge();

			// The executable itself is ignored, yet adding one of its actions still brings it into
			// the result, holding only that action and the very same instance, not a copy.
			var merged = merge.GetMergedConfiguration(new ConfigurationMergeStep[]
			{
				merge.GetAddCustomAction(imported, added, null),
				merge.GetIgnoreExecutable(imported, null)
			});

			var typora = Assert.Single(merged.Executables);
			Assert.Same(added, Assert.Single(typora.CustomActions));
		}

		[Fact]
		public void MergeCanBeRunAgainWithOtherSteps()
		{
			var merge = new ConfigurationMerge();
			var hidden = new HiddenExecutableConfiguration(ProductId.Notepad, "Notepad");
			// The first run's result is discarded; nothing it added, neither the hidden entry nor
			// the executable, may carry over into the second run.
			merge.GetMergedConfiguration(new ConfigurationMergeStep[] { merge.GetAddHiddenExecutable(hidden, null), merge.GetAddExecutable(Executable(ProductId.Typora), null) });

			var merged = merge.GetMergedConfiguration(new ConfigurationMergeStep[] { merge.GetIgnoreHiddenExecutable(hidden, null) });

			Assert.Empty(merged.HiddenExecutables);
			Assert.Empty(merged.Executables);
		}

		[Fact]
		public void StepOfAnotherMergeIsRefused()
		{
			// The step comes from one ConfigurationMerge and is passed to a different one, which
			// throws ArgumentException.
			var step = new ConfigurationMerge().GetKeepExecutable(Executable(ProductId.Notepad), null);

			Assert.Throws<ArgumentException>(() => new ConfigurationMerge().GetMergedConfiguration(new ConfigurationMergeStep[] { step }));
		}
	}
}
