/*
 * Base for ICommand implementations whose work is a Task: Execute awaits DoExecute, ignores calls
 * while an earlier run is still pending, and CanExecuteChanged relays
 * CommandManager.RequerySuggested.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
namespace Cyteno.Emaroo.Commands;

public abstract class AsyncCommand : ICommand
{
	private bool _executing;

	protected abstract Task DoExecute(object parameter);

	protected abstract bool DoCanExecute(object parameter);

	public async void Execute(object parameter)
	{
		// The flag is cleared in finally, so a faulted DoExecute still allows later runs.
		if (_executing)
		{
			return;
		}
		try
		{
			_executing = true;
			await DoExecute(parameter);
		}
		finally
		{
			_executing = false;
		}
	}

	public bool CanExecute(object parameter)
	{
		return DoCanExecute(parameter);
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
}
