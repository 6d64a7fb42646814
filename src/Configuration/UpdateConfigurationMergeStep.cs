/*
 * Merge step of kind Update. Besides the existing display item it keeps the imported one for
 * display and runs the caller's action when executed.
 */
using System;
namespace Cyteno.Emaroo.Configuration;

public class UpdateConfigurationMergeStep : ConfigurationMergeStep
{
	public object ImportedDisplayItem { get; }

	public UpdateConfigurationMergeStep(ConfigurationMerge parent, string id, object importedDisplayItem, object displayItem, Action action)
		: base(parent, id, ConfigurationMergeStepKind.Update, displayItem, action)
	{
		ImportedDisplayItem = importedDisplayItem;
	}
}
