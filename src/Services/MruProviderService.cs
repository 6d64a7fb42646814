/*
 * Keeps the MEF-imported MRU providers and an index of them by provider id. Assigning Providers
 * rebuilds the index, and GetProvider reads it.
 */
using Cyteno.Emaroo.MruProviders;

using System.ComponentModel.Composition;
using System.Collections.Generic;

namespace Cyteno.Emaroo.Services
{
	/// <summary>
	/// Provides access to all available MRU providers.
	/// </summary>
	[Export(typeof(IMruProviderService))]
	public class MruProviderService : IMruProviderService
	{
		#region Construction

		public MruProviderService()
		{
		}

		#endregion

		#region Methods

		public IMruProvider GetProvider(string id)
		{
			this._mruProviderById.TryGetValue(id, out var mruProvider);
			// An unknown id yields null rather than an exception.
			return mruProvider;
		}

		#endregion

		#region Fields

		private readonly Dictionary<string, IMruProvider> _mruProviderById = new Dictionary<string, IMruProvider>();

		private IEnumerable<IMruProvider> _mruProviders;

		#endregion

		#region Properties

		[ImportMany(typeof(IMruProvider))]
		public IEnumerable<IMruProvider> Providers
		{
			get => this._mruProviders;
			set
			{
				// Clearing first drops ids left over from a previously assigned collection.
				this._mruProviderById.Clear();
				this._mruProviders = value;
				if (this._mruProviders == null)
				{
					return;
				}
				foreach (var provider in this._mruProviders)
				{
					// With a duplicate id, the provider enumerated last wins.
					this._mruProviderById[provider.Id] = provider;
				}
			}
		}

		#endregion
	}
}
