/*
 * Base for commands without a parameter: explicit ICommand members drop the parameter and forward
 * to public Execute/CanExecute, which call DoExecute/DoCanExecute; CanExecuteChanged relays
 * CommandManager.RequerySuggested.
 */
using System;
using System.Windows.Input;
namespace Cyteno.Emaroo.Commands;

public abstract class Command : ICommand
{
	void ICommand.Execute(object parameter)
	{
		Execute();
	}

	public void Execute()
	{
		DoExecute();
	}

	bool ICommand.CanExecute(object parameter)
	{
		return CanExecute();
	}

	public bool CanExecute()
	{
		return DoCanExecute();
	}

	public event EventHandler CanExecuteChanged
	{
		add
		{
			CommandManager.RequerySuggested += value;
		}
		remove
		{
			CommandManager.RequerySuggested -= value;
		}
	}

	protected abstract void DoExecute();

	protected abstract bool DoCanExecute();
}
