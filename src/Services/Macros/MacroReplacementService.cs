using Cyteno.Emaroo.Helpers;
using Cyteno.Emaroo.ViewModels;

using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.Services.Macros
{
	/// <summary>Allows the expansion of certain macros within text.</summary>
	[Export(typeof(IMacroReplacementService))]
	public class MacroReplacementService : IMacroReplacementService
	{
		#region Construction

		/// <summary>
		/// Built-in macros are registered under their MacroKind names in the empty group. Each one
		/// goes through GetTextOrEmpty, so a null or blank path expands to an empty string.
		/// </summary>
		public MacroReplacementService()
		{
			// Executable macros are cached per executable path, while item macros are recomputed
			// on every expansion.
			this.DefineMacro(MacroKind.ExeFilePath, new ExecutableSpecificMacroDefinition(
				MacroKind.ExeFilePath,
				exeFullPath => GetTextOrEmpty(MacroHelper.GetFilePathOrEmpty, exeFullPath)));
			this.DefineMacro(MacroKind.ExeDirPath, new ExecutableSpecificMacroDefinition(
				MacroKind.ExeDirPath,
				exeFullPath => GetTextOrEmpty(MacroHelper.GetDirectoryPathOrEmpty, exeFullPath)));

			this.DefineMacro(MacroKind.FilePath, new ItemSpecificMacroDefinition(
				MacroKind.FilePath,
				itemFullPath => GetTextOrEmpty(MacroHelper.GetFilePathOrEmpty, itemFullPath)));
			this.DefineMacro(MacroKind.FileOrDirPath, new ItemSpecificMacroDefinition(
				MacroKind.FileOrDirPath,
				itemFullPath => GetTextOrEmpty(MacroHelper.GetFileOrDirPath, itemFullPath)));
			this.DefineMacro(MacroKind.FileName, new ItemSpecificMacroDefinition(
				MacroKind.FileName,
				itemFullPath => GetTextOrEmpty(Path.GetFileName, itemFullPath)));
			this.DefineMacro(MacroKind.FileNameWithoutExtension, new ItemSpecificMacroDefinition(MacroKind.FileNameWithoutExtension,
				itemFullPath => GetTextOrEmpty(Path.GetFileNameWithoutExtension, itemFullPath)));
			// Path.GetExtension keeps the leading dot, for example "C:\a\b.txt" gives ".txt".
			this.DefineMacro(MacroKind.FileExt, new ItemSpecificMacroDefinition(
				MacroKind.FileExt,
				itemFullPath => GetTextOrEmpty(Path.GetExtension, itemFullPath)));

			this.DefineMacro(MacroKind.DirPath, new ItemSpecificMacroDefinition(
				MacroKind.DirPath,
				itemFullPath => GetTextOrEmpty(MacroHelper.GetDirectoryPathOrEmpty, itemFullPath)));
			this.DefineMacro(MacroKind.DirName, new ItemSpecificMacroDefinition(
				MacroKind.DirName,
				itemFullPath => GetTextOrEmpty(MacroHelper.GetDirectoryNameOrEmpty, itemFullPath)));

		}

		/// <summary>
		/// Redefining a name replaces its lookup entry, but the earlier definition stays listed in
		/// its group.
		/// </summary>
		private void DefineMacro(MacroKind macroKind, MacroDefinition macroDefinition)
		{
			this._macrosByName[macroKind.ToString()] = macroDefinition;
			this.AddToMacroGroup(string.Empty, macroDefinition);
		}

		private void AddToMacroGroup(string groupName, MacroDefinition macroDefinition)
		{
			if (!this._macrosByGroup.TryGetValue(groupName, out var groupMacros))
			{
				groupMacros = new List<MacroDefinition>();
				this._macrosByGroup[groupName] = groupMacros;
			}
			groupMacros.Add(macroDefinition);
		}

		private static string GetTextOrEmpty(Func<string, string> textFunc, string text)
		{
			if (string.IsNullOrWhiteSpace(text))
			{
				return string.Empty;
			}
			return textFunc.Invoke(text);
		}

		#endregion

		#region IMacroReplacementService Members

		public void DefineMacro(MacroKind kind, string groupName, string text)
			=> this.DefineMacro(kind.ToString(), groupName, text);

		/// <summary>
		/// Always replaces any existing definition of this name with a constant, including a
		/// parameterized one.
		/// </summary>
		public void DefineMacro(string name, string groupName, string text)
		{
			var macroDefinition = new ConstantMacroDefinition(name, text);
			this._macrosByName[name] = macroDefinition;
			this.AddToMacroGroup(groupName, macroDefinition);
		}

		public void DefineMacro(MacroKind kind, string groupName, int batch, string parameter, string text)
			=> this.DefineMacro(kind.ToString(), groupName, batch, parameter, text);

		/// <summary>
		/// Parameters accumulate on an existing parameterized definition of this name, and its
		/// group list entry stays under the group it was first added with. A name holding any other
		/// kind of macro is replaced.
		/// </summary>
		public void DefineMacro(string name, string groupName, int batch, string parameter, string text)
		{
			if (this._macrosByName.TryGetValue (name, out var existingMacroDefinition) && 
					existingMacroDefinition is ParameterizedMacroDefinition existingParameterizedMacroDefinition)
			{
				existingParameterizedMacroDefinition.AddReplacement(groupName, batch, parameter, text);
				return;
			}
			var macroDefinition = new ParameterizedMacroDefinition(name, groupName, batch, parameter, text);
			this._macrosByName[name] = macroDefinition;
			this.AddToMacroGroup(groupName, macroDefinition);
		}

		/// <summary>
		/// True only if this parameter exists under exactly this group, compared ordinally, and
		/// this batch.
		/// </summary>
		public bool IsDefined(MacroKind kind, string groupName, int batch, string parameter)
			=> this._macrosByName.TryGetValue(kind.ToString(), out var definition) &&
				definition is ParameterizedMacroDefinition parameterizedDefinition &&
				parameterizedDefinition.HasReplacement(groupName, batch, parameter);

		public string ExpandMacros(string originalText, string executableFullPath, string itemFullPath)
		{
			// Environment variables are expanded first, so a variable whose value contains macro
			// syntax is expanded as a macro too. Replacement texts are appended to the builder and
			// never searched again.
			string result = Environment.ExpandEnvironmentVariables(originalText);
			if (!MacroHelper.ContainsMacros(result))
			{
				// The string does not even use any macros, so there is nothing to do.
				return result;
			}
			// Each known macro contributes the text before it plus its replacement. An unknown
			// macro is copied verbatim from currentIndex through its inclusive endIndex, so the
			// raw usage stays visible in the result.
			var resultBuilder = new StringBuilder();
			// Macro parsing starts at the begin of the string.
			int currentIndex = 0;
			// Loop over all macros within the string.
			while (MacroHelper.TryFindMacroUsage(result, currentIndex, out int beginIndex, out
				int endIndex, out string macroName, out string[] parameters))
			{
				// We found a macro string, retrieve its corresponding replacement text.
				if (this.TryGetReplacementText(macroName, parameters, executableFullPath, itemFullPath,
					out string replacementText))
				{
					// Copy the non-macro portion of the text between the previously
					//			found macro and the one we just found to the result verbatim.
					resultBuilder.Append(result.Substring(currentIndex, beginIndex - currentIndex));
					// Append the replacement value instead of the macro itself.
					resultBuilder.Append(replacementText);
				}
				else
				{
					// Unknown macro, just copy verbatim to the result.
					resultBuilder.Append(result.Substring(currentIndex, endIndex - currentIndex + 1));
				}

				// Set current index to the character behind the macro.
				currentIndex = endIndex + 1;
				// endIndex is the macro's last character, so currentIndex now points just past it.
				// Stopping here skips a search beyond the end of the text.
				if (currentIndex >= result.Length)
				{
					// We have reached the end of the string, so macro extraction is done.
					break;
				}
			}
			// Copies the text after the last macro, or the whole text if no usage was found
			// despite ContainsMacros.
			if (currentIndex < result.Length)
			{
				// There is some more text at the end of the source string we simply
				//		copy verbatim.
				resultBuilder.Append(result.Substring(currentIndex));
			}
			return resultBuilder.ToString();
		}

		/// <summary>
		/// Only the current definition per name is returned, in no guaranteed order.
		/// </summary>
		public IEnumerable<MacroDefinition> GetMacroDefinitions()
			=> this._macrosByName.Values;

		public MacroDefinition GetMacroDefinition(MacroKind macroKind)
			=> this._macrosByName.TryGetValue(macroKind.ToString(), out var macroDefinition) ? macroDefinition : null;

		/// <summary>
		/// Includes the empty name of the group holding the built-in macros.
		/// </summary>
		public IEnumerable<string> GetGroupNames()
			=> this._macrosByGroup.Keys;

		#endregion

		#region Auxiliary Methods

		/// <summary>
		/// Gets the replacement text for the macro with the given name, 
		///			possibly with the given list of parameters, for the
		///			given executable and item paths, by returning it via the
		///			<paramref name="replacementText"/> parameter.
		/// </summary>
		/// <param name="macroName">Name of the macro.</param>
		/// <param name="parameters">Parameters of the macro usage.</param>
		/// <param name="executableFullPath">Full path of the executable.</param>
		/// <param name="itemFullPath">Full path of the item.</param>
		/// <param name="replacementText">Returns the replacement text, or <c>null</c> if the macro is unknown.</param>
		/// <returns><c>true</c> if the macro is known, otherwise <c>false</c>.</returns>
		private bool TryGetReplacementText(string macroName, string[] parameters,
			string executableFullPath, string itemFullPath, out string replacementText)
		{
			// An empty replacement still counts as known and removes the macro from the text.
			if (this._macrosByName.TryGetValue(macroName, out var macroDefinition))
			{
				replacementText = macroDefinition.GetValue(executableFullPath,
					itemFullPath, parameters);
				return true;
			}
			replacementText = null;
			return false;
		}

		#endregion

		#region Fields

		/// <summary>Maps macro names to their definitions.</summary>
		private readonly Dictionary<string, MacroDefinition> _macrosByName = 
			new Dictionary<string, MacroDefinition>();

		/// <summary>Maps group name to the macros that belong to it. If a macro
		///	is non-grouped it will be in the group with the empty (but non-null) name.</summary>
		private readonly Dictionary<string, List<MacroDefinition>> _macrosByGroup =
			new Dictionary<string, List<MacroDefinition>>();
		#endregion
	}
}
