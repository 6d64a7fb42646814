/*
 * Event data carrying the previous and newly selected page; both are fixed at construction and
 * cannot be changed afterwards.
 */
using System;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Services
{
	public class PageChangedEventArgs : EventArgs
	{
		public PageViewModel OldPage { get; }

		public PageViewModel NewPage { get; }

		public PageChangedEventArgs(PageViewModel oldPage, PageViewModel newPage)
		{
			OldPage = oldPage;
			NewPage = newPage;
		}
	}
}
