/*
 * Holds one choice in a configuration merge: its kind, owner, id, the item shown for it, and a
 * delegate that carries the choice out when Execute is called.
 */
using System;
namespace Cyteno.Emaroo.Configuration;

public class ConfigurationMergeStep
{
	private readonly Action _action;

	public ConfigurationMerge Parent { get; }

	public string Id { get; }

	public object DisplayItem { get; }

	public ConfigurationMergeStepKind Kind { get; }

	protected ConfigurationMergeStep(ConfigurationMerge parent, string id, ConfigurationMergeStepKind kind, object displayItem, Action action)
	{
		Parent = parent;
		Id = id;
		DisplayItem = displayItem;
		Kind = kind;
		_action = action;
	}

	/// <summary>
	/// Runs whatever delegate the subclass passed in; the Ignore step passes an empty one.
	/// </summary>
	public void Execute()
	{
		_action();
	}
}
