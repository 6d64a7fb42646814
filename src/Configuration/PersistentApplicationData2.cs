/*
 * Serializable application state. The bitmap cache and its three lists are created on first read,
 * and a null assignment is replaced by a new empty instance, so these getters never return null.
 * ConfigurationSettings copies HiddenPages and ExecutableConfigurations from it. GetApplicationId
 * looks up the mapping list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Cyteno.Emaroo.Configuration;

[Serializable]
public class PersistentApplicationData2
{
	/// <summary>
	/// The lazy_ fields stay null until first read or until a setter runs; only the properties
	/// guarantee a value.
	/// </summary>
	private BitmapCache lazy_bitmapCache;

	private List<HiddenExecutableConfiguration> lazy_hiddenPages;

	private List<ExecutableConfiguration> lazy_executableConfigurations;

	private List<ProductIdToApplicationIdMapping> lazy_productIdToApplicationIdMappings;

	public BitmapCache BitmapCache
	{
		get
		{
			if (lazy_bitmapCache == null)
			{
				lazy_bitmapCache = new BitmapCache();
			}
			return lazy_bitmapCache;
		}
		set
		{
			// Assigning null resets to an empty cache instead of storing null.
			lazy_bitmapCache = value ?? new BitmapCache();
		}
	}

	public string CurrentPageId { get; set; }

	public DpiInfo Dpi { get; set; }

	public List<HiddenExecutableConfiguration> HiddenPages
	{
		get
		{
			if (lazy_hiddenPages == null)
			{
				lazy_hiddenPages = new List<HiddenExecutableConfiguration>();
			}
			return lazy_hiddenPages;
		}
		set
		{
			lazy_hiddenPages = value ?? new List<HiddenExecutableConfiguration>();
		}
	}

	public List<ExecutableConfiguration> ExecutableConfigurations
	{
		get
		{
			if (lazy_executableConfigurations == null)
			{
				lazy_executableConfigurations = new List<ExecutableConfiguration>();
			}
			return lazy_executableConfigurations;
		}
		set
		{
			lazy_executableConfigurations = value ?? new List<ExecutableConfiguration>();
		}
	}

	public List<ProductIdToApplicationIdMapping> ProductIdToApplicationIdMappings
	{
		get
		{
			if (lazy_productIdToApplicationIdMappings == null)
			{
				lazy_productIdToApplicationIdMappings = new List<ProductIdToApplicationIdMapping>();
			}
			return lazy_productIdToApplicationIdMappings;
		}
		set
		{
			lazy_productIdToApplicationIdMappings = value ?? new List<ProductIdToApplicationIdMapping>();
		}
	}

	public bool ShowHiddenItems { get; set; }

	public bool ShowMissingItems { get; set; }

	public string GetApplicationId(string productId)
	{
		// Returns the first mapping whose ProductId is equal, so with duplicates the earlier entry
		// wins. With no match the result is null, not an exception.
		return (from mapping in ProductIdToApplicationIdMappings
			where mapping.ProductId == productId
			select mapping).FirstOrDefault()?.ApplicationId;
	}
}
