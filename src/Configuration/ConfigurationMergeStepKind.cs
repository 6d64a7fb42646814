namespace Cyteno.Emaroo.Configuration;

/// <summary>
/// What a merge step does with an imported item.
/// </summary>
public enum ConfigurationMergeStepKind
{
	Add,
	Ignore,
	Keep,
	Update,
	Replace
}
