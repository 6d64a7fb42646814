using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using Cyteno.Emaroo.ExecutableProviders;
using Cyteno.Emaroo.ExecutableProviders.VisualStudio;
using Cyteno.Emaroo.MruProviders;
using Cyteno.Emaroo.MruProviders.Visual_Studio;
using Cyteno.Emaroo.Services.Macros;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Services
{
	/// <summary>
	/// Builds the pages of the main window on the first access of Pages: one page per MRU provider
	/// whose application is installed, ordered by ProductId.GetIndex, then the Settings and Help
	/// pages. The saved settings are applied to the pages as they are built.
	/// </summary>
	[Export(typeof(IPageCollectionProvider))]
	public class PageCollectionProvider : IPageCollectionProvider
	{
		private ObservableCollection<PageViewModel> _pages;

		#region Imports

		[Import]
		public CompositionContainer Container { get; set; }

		[ImportMany(typeof(IMruProvider))]
		public IEnumerable<IMruProvider> MruProviders { get; set; }

		[Import]
		public IExecutableProviderService ExecutableProviderService { get; set; }

		[ImportMany(typeof(IExecutableProvider))]
		public IEnumerable<IExecutableProvider> ExecutableProviders { get; set; }

		[Import]
		public IMacroReplacementService MacroReplacementService { get; set; }

		[Import]
		public ICompleteSetupCommandService CompleteSetupCommandService { get; set; }

		[Import]
		public IApplicationDataPersistenceService ApplicationDataPersistenceService { get; set; }

		[Import]
		public IGlobalOptionsService GlobalOptionsService { get; set; }

		[Import]
		public IFileIconProvider FileIconProvider { get; set; }

		[Import]
		public IPageSelectionService PageSelectionService { get; set; }

		#endregion

		/// <summary>
		/// The services that import this provider are composed together with it, so the pages are
		/// built only when Pages is first read, after composition. While they are built, Pages is
		/// empty; composing a page may read it (through GetPage).
		/// </summary>
		public ObservableCollection<PageViewModel> Pages
		{
			get
			{
				if (_pages == null)
				{
					_pages = new ObservableCollection<PageViewModel>();
					BuildPages();
				}
				return _pages;
			}
		}

		public PageViewModel GetPage(string id)
		{
			return Pages.FirstOrDefault(page => page.Id == id);
		}

		private void BuildPages()
		{
			var applicationData = ApplicationDataPersistenceService.ApplicationData;

			FileIconProvider.SetBitmapCache(applicationData.BitmapCache);
			GlobalOptionsService.ShowHiddenItems = applicationData.ShowHiddenItems;
			GlobalOptionsService.ShowMissingItems = applicationData.ShowMissingItems;

			// Custom actions may name the executable of any installed application, with or without a page.
			ExecutableMacros.Define(MacroReplacementService, ExecutableProviders);

			var mruListPages = new List<MruListPageViewModel>();
			foreach (var mruProvider in MruProviders)
			{
				var executableProvider = ExecutableProviderService.GetProvider(mruProvider.Id);
				if (executableProvider.ExecutableAvailability != ExecutableAvailability.Available)
				{
					continue;
				}

				mruListPages.Add(CreateMruListPage(mruProvider, executableProvider, applicationData.GetApplicationId(mruProvider.Id)));
			}

			var configPage = new ConfigPageViewModel();
			Container.SatisfyImportsOnce(configPage);
			var helpPage = new HelpPageViewModel();
			Container.SatisfyImportsOnce(helpPage);

			// OrderBy is stable, so pages of equal index keep the catalog order.
			var pages = mruListPages.OrderBy(page => ProductId.GetIndex(page.Id)).Cast<PageViewModel>().ToList();
			pages.Add(configPage);
			pages.Add(helpPage);

			foreach (var page in pages)
			{
				page.Index = _pages.Count;
				if (!page.IsAlwaysVisible)
				{
					page.IsVisible = !applicationData.HiddenPages.Any(hiddenPage => hiddenPage.Id == page.Id);
				}
				page.UpdateFromGlobalOptions();
				_pages.Add(page);
			}

			PageSelectionService.CurrentPageChanged += HandleCurrentPageChanged;

			var currentPage = applicationData.CurrentPageId != null ? GetPage(applicationData.CurrentPageId) : null;
			if (currentPage != null && currentPage.IsVisible)
			{
				PageSelectionService.GotoPage(currentPage.Id);
			}
			else
			{
				PageSelectionService.GotoFirstPage();
			}
		}

		/// <summary>
		/// The MRU provider is completed before SetProvider, which reads its list: a Visual Studio
		/// instance's id comes from its executable provider, a jump list's saved application id is
		/// restored (which completes its setup).
		/// </summary>
		private MruListPageViewModel CreateMruListPage(IMruProvider mruProvider, IExecutableProvider executableProvider, string savedApplicationId)
		{
			if (mruProvider is PrivateRegistryBasedVisualStudioMruProvider visualStudioMruProvider)
			{
				visualStudioMruProvider.InstanceId = ((SetupInstanceVisualStudioExecutableProvider)executableProvider).InstanceId;
			}

			var jumpListMruProvider = mruProvider as JumpListBasedMruProvider;
			if (jumpListMruProvider != null && savedApplicationId != null)
			{
				jumpListMruProvider.ApplicationIdProvider = new ConstantApplicationIdProvider(savedApplicationId);
			}

			var page = new MruListPageViewModel(executableProvider);
			Container.SatisfyImportsOnce(page);
			// The tab shows the application's own icon.
			page.HeaderIcon = FileIconProvider.GetImage(executableProvider.ExecutableFullPath, MruItemKind.File);

			if (jumpListMruProvider != null)
			{
				page.CompleteSetupCommand = CompleteSetupCommandService.GetCompleteSetupCommand(mruProvider.Id);
			}

			page.SetProvider(mruProvider);
			return page;
		}

		private void HandleCurrentPageChanged(object sender, PageChangedEventArgs e)
		{
			// The options may have been changed on the page left behind.
			e.NewPage.UpdateFromGlobalOptions();
			e.NewPage.OnActivate(e.OldPage);
		}
	}
}
