using System;
using Cyteno.Emaroo.Configuration;
using Cyteno.Emaroo.Json;

namespace Cyteno.Emaroo.Services
{
	/// <summary>
	/// The configuration the user can export and import: hidden pages and custom actions.
	/// </summary>
	public interface IConfigurationService
	{
		void Save();

		string GetJson(JsonFormatting formatting, Func<object, bool> includeItem = null);

		ConfigurationSettings GetConfiguration(Func<object, bool> includeItem = null);

		void SetConfiguration(ConfigurationSettings configuration);
	}
}
