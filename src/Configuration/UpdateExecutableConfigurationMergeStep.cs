/*
 * Update step for an executable; its ImportedDisplayItem is always null, so only the existing item
 * is shown.
 */
using System;
namespace Cyteno.Emaroo.Configuration;

public class UpdateExecutableConfigurationMergeStep : UpdateConfigurationMergeStep
{
	public UpdateExecutableConfigurationMergeStep(ConfigurationMerge parent, string id, object displayItem, Action action)
		: base(parent, id, null, displayItem, action)
	{
	}
}
