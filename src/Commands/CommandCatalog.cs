/*
 * Gives MEF's TypeCatalog a fixed list of command types, so a composition container built on this
 * catalog looks for parts only among these types. A command class left out of the constructor's
 * list is not offered by this catalog, even if it is in the Implementations namespace.
 */
using System.ComponentModel.Composition.Hosting;
using Cyteno.Emaroo.Commands.Implementations;
namespace Cyteno.Emaroo.Commands;

public class CommandCatalog : TypeCatalog
{
	/// <summary>
	/// Each typeof argument adds one type to the catalog; the order here does not change which
	/// types it holds, and listing a type twice gives no extra parts beyond what TypeCatalog itself
	/// does with duplicates.
	/// </summary>
	public CommandCatalog()
		: base(typeof(CheckForUpdateCommand), typeof(CopyCustomActionCommand), typeof(EditCustomActionCommand), typeof(ExitApplicationCommand), typeof(ExportCustomActionCommand), typeof(ForceFileIconReloadCommand), typeof(OpenSelectedItemLocationInExplorerCommand), typeof(OpenSelectedItemCommand), typeof(OpenSelectedItemInTextEditorCommand), typeof(OpenSelectedItemAsAdministratorCommand), typeof(OpenSelectedFileDispatcherCommand), typeof(StartExecutableCommand), typeof(StartExecutableAsAdministratorCommand), typeof(AddAlwaysOpenAsAdminMarkerCommand), typeof(RemoveAlwaysOpenAsAdminMarkerCommand), typeof(AddHideInListMarkerCommand), typeof(RemoveHideInListMarkerCommand), typeof(OpenExecutableLocationInExplorerCommand), typeof(CompleteSetupForVs2017CommunityCommand), typeof(CompleteSetupForVs2017ProfessionalCommand), typeof(CompleteSetupForVs2017EnterpriseCommand), typeof(CompleteSetupForVs2019CommunityCommand), typeof(CompleteSetupForVs2019ProfessionalCommand), typeof(CompleteSetupForVs2019EnterpriseCommand), typeof(CompleteSetupForVs2022CommunityCommand), typeof(CompleteSetupForVs2022ProfessionalCommand), typeof(CompleteSetupForVs2022EnterpriseCommand), typeof(CompleteSetupForVs2026CommunityCommand), typeof(CompleteSetupForVs2026ProfessionalCommand), typeof(CompleteSetupForVs2026EnterpriseCommand), typeof(CopySelectedItemCommand), typeof(CopyParentOfSelectedItemCommand), typeof(ShowHelpCommand), typeof(GotoNextPageCommand), typeof(GotoPreviousPageCommand), typeof(HideCurrentPageCommand), typeof(RefreshCurrentMruListCommand), typeof(VisitWebsiteCommand), typeof(RunCustomActionByIndexCommand), typeof(DebugCustomActionCommand), typeof(ExportConfigurationCommand), typeof(ImportConfigurationCommand), typeof(VisitGitHubForCustomActionsCommand), typeof(SelectAndShellExecuteFileCommand), typeof(ShellExecuteFileCommand))
	{
	}
}
