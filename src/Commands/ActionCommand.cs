/*
 * Adapts two delegates into a Command<T>: DoExecute runs the given action and DoCanExecute returns
 * the given predicate's result for the same parameter.
 */
using System;
namespace Cyteno.Emaroo.Commands;

public class ActionCommand<T> : Command<T>
{
	private readonly Action<T> _executeAction;

	private readonly Func<T, bool> _determineCanExecute;

	public ActionCommand(Action<T> executeAction, Func<T, bool> determineCanExecute)
	{
		_executeAction = executeAction;
		_determineCanExecute = determineCanExecute;
	}

	protected override void DoExecute(T parameter)
	{
		_executeAction(parameter);
	}

	protected override bool DoCanExecute(T parameter)
	{
		return _determineCanExecute(parameter);
	}
}
