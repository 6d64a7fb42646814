using Cyteno.Emaroo.ViewModels;

using System;
using System.ComponentModel.Composition;
using System.Linq;

namespace Cyteno.Emaroo.Services
{
	/// <summary>
	/// Provides access to the currently selected page, i.e. the page that is currently
	/// displayed. Also allows cycling forwards and backwards through pages. Cycling through
	/// the pages skips pages that do not show any items at all (or a message indicating
	/// the absence of items). Cycling a single step forwards from the last visible page
	/// wraps around to the first visible page, i.e. pages are arranged in a circular order.
	/// Likewise, cycling a single step backwards circularly.
	/// </summary>
	[Export(typeof(IPageSelectionService))]
	public class PageSelectionService : IPageSelectionService
	{
		#region Methods

		public void GotoNextPage()
		{
			string nextPageId = null;
			// Scans forward from the current index only. If no visible page follows, it wraps to
			// the first visible page. For example, with pages 0 to 3, page 3 hidden and page 2
			// current, the next page is 0.
			for (int pageIndex = CurrentInternalPageIndex + 1; pageIndex < this.PageCollectionProvider.Pages.Count; pageIndex++)
			{
				var nextPage = this.PageCollectionProvider.Pages[pageIndex];
				if (nextPage.IsVisible)
				{
					nextPageId = nextPage.Id;
					break;
				}
			}
			if (nextPageId != null)
			{
				this.GotoPage(nextPageId);
			}
			else
			{
				this.GotoFirstPage();
			}
		}

		public void GotoPreviousPage()
		{
			string prevPageId = null;
			// Mirrors the forward scan. If no visible page comes before the current one, it wraps
			// to the last visible page.
			for (int pageIndex = CurrentInternalPageIndex - 1; pageIndex >= 0; pageIndex--)
			{
				var previousPage = this.PageCollectionProvider.Pages[pageIndex];
				if (previousPage.IsVisible)
				{
					prevPageId = previousPage.Id;
					break;
				}
			}
			if (prevPageId != null)
			{
				this.GotoPage(prevPageId);
			}
			else
			{
				this.GotoLastPage();
			}
		}

		public void GotoPage(string id)
		{
			if (id == null)
			{
				throw new ArgumentNullException(nameof(id));
			}
			// An unknown id falls back to the first visible page. A known but hidden page is still
			// selected.
			var targetPage = this.PageCollectionProvider.Pages.FirstOrDefault(page => page.Id == id);
			if (targetPage != null)
			{
				// The setter indexes Pages with this value, so a page's Index has to equal its
				// position in Pages.
				this.CurrentInternalPageIndex = targetPage.Index;
			}
			else
			{
				this.GotoFirstPage();
			}
		}

		public void GotoFirstPage()
		{
			// With no visible page, the selection stays as it is and no event is raised.
			var firstPage = this.PageCollectionProvider.Pages.FirstOrDefault(page => page.IsVisible);
			if (firstPage != null)
			{
				this.CurrentInternalPageIndex = firstPage.Index;
			}
		}

		public void GotoLastPage()
		{
			var lastPage = this.PageCollectionProvider.Pages.LastOrDefault(page => page.IsVisible);
			if (lastPage != null)
			{
				this.CurrentInternalPageIndex = lastPage.Index;
			}
		}

		protected virtual void OnCurrentPageChanged(PageChangedEventArgs args)
			=> this.CurrentPageChanged?.Invoke(this, args);

		#endregion

		#region Fields

		private bool _anyPageSelected = false;

		private PageViewModel _previouslySelectedPage = null;

		private int _currentInternalPageIndex;

		#endregion

		#region Properties

		[Import]
		public IPageCollectionProvider PageCollectionProvider { get; set; }

		private int CurrentInternalPageIndex
		{
			get => this._currentInternalPageIndex;
			set
			{
				// The first assignment always raises the change event, even when it keeps index 0,
				// so the initial page is announced. Later assignments of the same index are
				// ignored.
				if (this._anyPageSelected)
				{
					if (this._currentInternalPageIndex == value)
					{
						return;
					}
				}
				else
				{
					this._anyPageSelected = true;
				}
				this._currentInternalPageIndex = value;
				// An out-of-range index or an exception from a handler is swallowed. The index
				// stays set, but _previouslySelectedPage is not updated.
				try
				{
					var newPage = this.PageCollectionProvider.Pages[this._currentInternalPageIndex];
					this.OnCurrentPageChanged(new PageChangedEventArgs(this._previouslySelectedPage, newPage));
					this._previouslySelectedPage = this.PageCollectionProvider.Pages[this._currentInternalPageIndex];
				}
				catch
				{
					// Does nothing
				}
			}
		}

		/// <summary>
		/// Before any page has been selected, this is the page at index 0.
		/// </summary>
		public PageViewModel CurrentPage => this.PageCollectionProvider.Pages[this.CurrentInternalPageIndex];

		#endregion

		#region Events

		public event EventHandler<PageChangedEventArgs> CurrentPageChanged;

		#endregion
	}
}
