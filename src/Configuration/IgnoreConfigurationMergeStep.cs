/*
 * Merge step of kind Ignore whose action is empty, so Execute changes nothing.
 */
namespace Cyteno.Emaroo.Configuration;

public class IgnoreConfigurationMergeStep : ConfigurationMergeStep
{
	public IgnoreConfigurationMergeStep(ConfigurationMerge parent, string id, object incomingItemToIgnore)
		: base(parent, id, ConfigurationMergeStepKind.Ignore, incomingItemToIgnore, delegate
		{
		})
	{
	}
}
