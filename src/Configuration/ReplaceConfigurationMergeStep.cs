/*
 * Merge step of kind Replace. It shows both the imported item and the existing item, and runs the
 * caller's action when executed.
 */
using System;
namespace Cyteno.Emaroo.Configuration;

public class ReplaceConfigurationMergeStep : ConfigurationMergeStep
{
	public object ImportedDisplayItem { get; }

	public ReplaceConfigurationMergeStep(ConfigurationMerge parent, string id, object importedDisplayItem, object displayItem, Action action)
		: base(parent, id, ConfigurationMergeStepKind.Replace, displayItem, action)
	{
		ImportedDisplayItem = importedDisplayItem;
	}
}
