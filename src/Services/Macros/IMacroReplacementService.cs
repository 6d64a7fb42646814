/*
 * Defines macros by kind or by name within a group and batch, checks whether one is defined, and
 * expands macros in a text for an executable and an item path.
 */
using System.Collections.Generic;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Services.Macros
{
	public interface IMacroReplacementService
	{
		void DefineMacro(MacroKind kind, string groupName, int batch, string parameter, string text);

		void DefineMacro(string name, string groupName, int batch, string parameter, string text);

		bool IsDefined(MacroKind kind, string groupName, int batch, string parameter);

		string ExpandMacros(string originalText, string executableFullPath, string itemFullPath);

		IEnumerable<MacroDefinition> GetMacroDefinitions();

		MacroDefinition GetMacroDefinition(MacroKind macroKind);
	}
}
