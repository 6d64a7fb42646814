/*
 * Holds the current page, moves to a page by id or by position, and raises an event when the page
 * changes.
 */
using System;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Services
{
	public interface IPageSelectionService
	{
		PageViewModel CurrentPage { get; }

		event EventHandler<PageChangedEventArgs> CurrentPageChanged;

		void GotoPage(string id);

		void GotoNextPage();

		void GotoPreviousPage();

		void GotoFirstPage();
	}
}
