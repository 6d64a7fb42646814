/*
 * Generic command base that turns WPF's untyped ICommand calls into typed DoExecute/DoCanExecute
 * overrides, along with helpers for finding the selected MRU item and a command backed by
 * delegates. Execute and CanExecute cast the incoming object to TParameter. Before the cast they
 * screen out null for value types, which cannot hold it. Change notification is handed to
 * CommandManager, so WPF decides on its own when to query CanExecute again. The SelectedMruItem
 * bases read the current page from an imported page-selection service and take the selected item
 * from it.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Input;
using Cyteno.Emaroo.Services;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Commands
{
    public abstract class Command<TParameter> : ICommand
    {
        protected abstract void DoExecute(TParameter parameter);

        protected abstract bool DoCanExecute(TParameter parameter);

        public void Execute(object parameter)
        {
            // A null parameter for a value-type TParameter, such as int, would fail the unboxing
            // cast, so it is silently ignored. For reference types, null passes through to
            // DoExecute.
            if (typeof(TParameter).IsValueType && parameter == null)
            {
                return;
            }

            // The cast throws InvalidCastException when the parameter is of some other type.
            DoExecute((TParameter)parameter);
        }

        public bool CanExecute(object parameter)
        {
            if (typeof(TParameter).IsValueType && parameter == null)
            {
                return false;
            }

            return DoCanExecute((TParameter)parameter);
        }

        #region ICommand Members

        /// <summary>
        /// Handlers are attached to CommandManager.RequerySuggested rather than to a private event,
        /// so subclasses never raise this themselves.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        #endregion
    }

    public abstract class SelectedMruItemCommand<TParameter> : Command<TParameter>
    {
        [Import(typeof(IPageSelectionService))]
        public IPageSelectionService PageSelectionService { get; set; }

        protected MruItemViewModel GetSelectedMruItem()
        {
            // Returns null when the service was not imported or when the current page is not an
            // MruListPageViewModel.
            return (PageSelectionService?.CurrentPage as MruListPageViewModel)?.SelectedMruItem;
        }
    }

    public abstract class SelectedMruItemCommand : Command
    {
        [Import]
        public IPageSelectionService PageSelectionService { get; set; }

        protected MruItemViewModel GetSelectedMruItem()
        {
            if (PageSelectionService == null)
            {
                return null;
            }

            var page = PageSelectionService.CurrentPage as MruListPageViewModel;

            return page?.SelectedMruItem;
        }
    }

    public abstract class SelectedMruItemAsyncCommand : AsyncCommand
    {
        [Import]
        public IPageSelectionService PageSelectionService { get; set; }

        protected MruItemViewModel GetSelectedMruItem()
        {
            if (PageSelectionService == null)
            {
                return null;
            }

            var page = PageSelectionService.CurrentPage as MruListPageViewModel;

            return page?.SelectedMruItem;
        }
    }

    public class ActionCommand : Command<object>
    {
        private readonly Action _executeAction;
        private readonly Func<bool> _determineCanExecute;

        public ActionCommand(Action executeAction, Func<bool> determineCanExecute)
        {
            _executeAction = executeAction;
            _determineCanExecute = determineCanExecute;
        }

        protected override void DoExecute(object parameter)
        {
            // The parameter is ignored because both delegates take no arguments.
            _executeAction();
        }

        protected override bool DoCanExecute(object parameter)
        {
            return _determineCanExecute();
        }
    }
}
