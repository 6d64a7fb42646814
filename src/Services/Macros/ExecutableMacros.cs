using Cyteno.Emaroo.ExecutableProviders;
using Cyteno.Emaroo.Helpers;
using Cyteno.Emaroo.ViewModels;

using System.Collections.Generic;
using System.Linq;

namespace Cyteno.Emaroo.Services.Macros
{
	/// <summary>
	/// Gives $(ExeFilePath:id) and $(ExeDirPath:id) their parameters for the installed
	/// applications: the macro id of each (e.g. "word2016") and the family id (e.g. "word", the
	/// newest installed Word), under the group name of its family.
	/// </summary>
	public static class ExecutableMacros
	{
		#region Fields

		/// <summary>
		/// The family ids come before the versions, so the edit dialog separates them.
		/// </summary>
		private const int _FamilyBatch = 0;
		private const int _VersionBatch = 1;

		#endregion

		#region Defining

		public static void Define(IMacroReplacementService macroReplacementService, IEnumerable<IExecutableProvider> executableProviders)
		{
			// Newest version first (lowest MacroId index), then the preferred edition and bitness;
			// the first product to define a parameter keeps it.
			var installedProducts = from provider in executableProviders
									where provider.ExecutableAvailability == ExecutableAvailability.Available
									let macroId = ProductMacroId.GetMacroId(provider.Id)
									where macroId != null
									orderby MacroId.GetIndex(macroId), ProductMacroId.GetPreference(provider.Id)
									select (MacroId: macroId, ExecutableFullPath: provider.ExecutableFullPath);

			foreach (var product in installedProducts)
			{
				var groupName = ProductMacroId.GetGroupName(product.MacroId);
				Define(macroReplacementService, groupName, _VersionBatch, product.MacroId, product.ExecutableFullPath);

				var familyId = ProductMacroId.GetFamilyId(product.MacroId);
				if (familyId != null)
				{
					Define(macroReplacementService, groupName, _FamilyBatch, familyId, product.ExecutableFullPath);
				}
			}
		}

		private static void Define(IMacroReplacementService macroReplacementService, string groupName, int batch, string parameter, string executableFullPath)
		{
			if (macroReplacementService.IsDefined(MacroKind.ExeFilePath, groupName, batch, parameter))
			{
				return;
			}
			macroReplacementService.DefineMacro(MacroKind.ExeFilePath, groupName, batch, parameter, MacroHelper.GetFilePathOrEmpty(executableFullPath));
			macroReplacementService.DefineMacro(MacroKind.ExeDirPath, groupName, batch, parameter, MacroHelper.GetDirectoryPathOrEmpty(executableFullPath));
		}

		#endregion
	}
}
