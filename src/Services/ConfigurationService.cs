/*
 * Gathers the application's current state into a PersistentApplicationData2: the selected page,
 * display options, hidden pages, jump list application ids and custom actions. Save fills the
 * persisted instance and then writes it. GetConfiguration and GetJson fill a new instance, so
 * exporting leaves the stored data untouched. An optional includeItem filter, which includes
 * everything by default, decides which pages and executable configurations are exported. SetJson
 * and SetConfiguration restore only hidden pages and custom actions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Cyteno.Emaroo.Configuration;
using Cyteno.Emaroo.Helpers;
using Cyteno.Emaroo.Json;
using Cyteno.Emaroo.MruProviders;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Services
{
	[Export(typeof(IConfigurationService))]
	public class ConfigurationService : IConfigurationService
	{
		[Import]
		public IPageSelectionService PageSelectionService { get; set; }

		[Import]
		public IPageCollectionProvider PageCollectionProvider { get; set; }

		[Import]
		public IApplicationDataPersistenceService ApplicationDataPersistenceService { get; set; }

		[Import]
		public ICustomActionsProvider CustomActionsProvider { get; set; }

		[Import]
		public IMruProviderService MruProviderService { get; set; }

		[Import]
		public IGlobalOptionsService GlobalOptionsService { get; set; }

		public void Save()
		{
			UpdateApplicationDataFromCurrentConfiguration(ApplicationDataPersistenceService.ApplicationData);
			ApplicationDataPersistenceService.Save();
		}

		static bool AlwaysInclude(object instance)
		{
			return true;
		}

		void UpdateApplicationDataFromCurrentConfiguration(PersistentApplicationData2 applicationData)
		{
			UpdateApplicationDataFromCurrentConfiguration(applicationData, AlwaysInclude);
		}

		void UpdateApplicationDataFromCurrentConfiguration(PersistentApplicationData2 applicationData, Func<object, bool> includeItem)
		{
			// CurrentPageId is written only when the selected page is an MRU list page; otherwise
			// its earlier value is kept.
			if (PageSelectionService.CurrentPage is MruListPageViewModel selectedPage)
			{
				applicationData.CurrentPageId = selectedPage.Id;
			}

			applicationData.ShowHiddenItems = GlobalOptionsService.ShowHiddenItems;
			applicationData.ShowMissingItems = GlobalOptionsService.ShowMissingItems;

			// Save page visibility.
			foreach (PageViewModel page in PageCollectionProvider.Pages)
			{
				// A page ends up in HiddenPages only if it is hidden and the filter includes it.
				// Visible or excluded pages are removed, and the Contains check stops a second
				// entry being added for the same id.
				if (page.IsVisible || !includeItem(page))
				{
					applicationData.HiddenPages.RemoveFirst(p => p.Id == page.Id);
				}
				else if (!applicationData.HiddenPages.Contains(p => p.Id == page.Id) && includeItem(page))
				{
					applicationData.HiddenPages.Add(new HiddenExecutableConfiguration(page.Id, page.ApplicationName));
				}
			}

			var mappings = new List<ProductIdToApplicationIdMapping>();

			foreach (var page in PageCollectionProvider.Pages)
			{
				// Only jump-list-based providers that report an application id produce a mapping;
				// all other pages are skipped.
				if (MruProviderService.GetProvider(page.Id) is JumpListBasedMruProvider jumpListProvider)
				{
					var applicationId = jumpListProvider.ApplicationIdProvider?.ApplicationId;

					if (applicationId != null)
					{
						mappings.Add(new ProductIdToApplicationIdMapping
						{
							ProductId = page.Id,
							ApplicationId = applicationId
						});
					}
				}
			}

			// Save Custom actions.
			var executablesWithCustomActions = from executableConfiguration in CustomActionsProvider.GetExecutableConfigurations(includeItem)
											   where executableConfiguration.CustomActions.Length > 0
											   select executableConfiguration;

			// Executables with zero custom actions are left out, and both lists replace the
			// previous contents instead of being merged into them.
			applicationData.ExecutableConfigurations = executablesWithCustomActions.ToList();
			applicationData.ProductIdToApplicationIdMappings = mappings;
		}

		public string GetJson(JsonFormatting formatting, Func<object, bool> includeItem = null)
		{
			return GetConfiguration(includeItem).ToJson(formatting);
		}

		public ConfigurationSettings GetConfiguration(Func<object, bool> includeItem = null)
		{
			includeItem = includeItem ?? AlwaysInclude;
			var applicationData = new PersistentApplicationData2();
			UpdateApplicationDataFromCurrentConfiguration(applicationData, includeItem);
			return ConfigurationSettings.FromPersistentApplicationData(applicationData);
		}

		public void SetJson(string json)
		{
			var configuration = ConfigurationSettings.FromJson(json);
			SetConfiguration(configuration);
		}

		public void SetConfiguration(ConfigurationSettings configuration)
		{
			ApplicationDataPersistenceService.ApplicationData.HiddenPages = new System.Collections.Generic.List<HiddenExecutableConfiguration>(configuration.HiddenExecutables);

			// Pages that are always visible keep their state. Every other page is visible exactly
			// when its id is absent from the imported hidden list.
			foreach (PageViewModel page in PageCollectionProvider.Pages.Where(page => !page.IsAlwaysVisible))
			{
				page.IsVisible = configuration.HiddenExecutables.FirstOrDefault(p => p.Id == page.Id) == null;
			}

			CustomActionsProvider.SetCustomActionConfiguration(configuration);
		}
	}
}
