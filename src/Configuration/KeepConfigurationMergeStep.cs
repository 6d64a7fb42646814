/*
 * Merge step of kind Keep whose display item is the kept item and whose action is given by the
 * caller.
 */
using System;
namespace Cyteno.Emaroo.Configuration;

public class KeepConfigurationMergeStep : ConfigurationMergeStep
{
	public KeepConfigurationMergeStep(ConfigurationMerge parent, string id, object itemToKeep, Action action)
		: base(parent, id, ConfigurationMergeStepKind.Keep, itemToKeep, action)
	{
	}
}
