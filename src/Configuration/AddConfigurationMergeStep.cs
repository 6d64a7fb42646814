/*
 * A merge step of kind Add whose display item is the item to add and whose action is supplied by
 * the caller.
 */
using System;
namespace Cyteno.Emaroo.Configuration;

public class AddConfigurationMergeStep : ConfigurationMergeStep
{
	public AddConfigurationMergeStep(ConfigurationMerge parent, string id, object itemToAdd, Action action)
		: base(parent, id, ConfigurationMergeStepKind.Add, itemToAdd, action)
	{
	}
}
