/*
 * Builds a MEF type catalog from a fixed list of service types, so a composition container using
 * it can create and wire those services through their Export and Import attributes.
 */
using Cyteno.Emaroo.Services.Macros;

using System.ComponentModel.Composition.Hosting;

namespace Cyteno.Emaroo.Services
{
	/// <summary>
	/// Defines a <see cref="TypeCatalog"/> for all known service types.
	/// </summary>
	public class ServicesCatalog : TypeCatalog
	{
		#region Construction

		/// <summary>
		/// A new service type must be listed here, because this catalog does not discover types
		/// missing from this list.
		/// </summary>
		public ServicesCatalog()
			: base
			(
				typeof(ApplicationDataPersistenceService),
				typeof(ExecutableProviderService),
				typeof(ExecutableAvailabilityProvider),
				typeof(MruProviderService),
				typeof(PageSelectionService),
				typeof(FileIconProvider),
				typeof(FileSystemItemStateService),
				typeof(CustomActionsProvider),
				typeof(CustomActionRunner),
				typeof(ClipboardAccess),
				typeof(CompleteSetupCommandService),
				typeof(ConfigurationService),
				typeof(MacroReplacementService),
				typeof(GlobalOptionsService),
				typeof(PageCollectionProvider),
				typeof(MessageBoxService),
				typeof(FileDialogService),
				typeof(ApplicationRestartService),
				typeof(ContextMenuService),
				typeof(CustomActionDialogService)
			)
		{
			// Does nothing else.
		}

		#endregion
	}
}
