/*
 * Runs or debugs a custom action for an MRU item with an executable provider, or checks whether it
 * can run.
 */
using Cyteno.Emaroo.ExecutableProviders;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Services
{
	public interface ICustomActionRunner
	{
		bool Run(CustomActionViewModel customAction, IExecutableProvider executableProvider, MruItemViewModel mruItem);

		bool Debug(CustomActionViewModel customAction, IExecutableProvider executableProvider, MruItemViewModel mruItem);

		bool CanRun(CustomActionViewModel customAction, IExecutableProvider executableProvider, MruItemViewModel mruItem);
	}
}
