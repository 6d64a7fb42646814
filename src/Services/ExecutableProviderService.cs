/*
 * Exposes executable providers by id. MEF imports every exported IExecutableProvider into
 * Providers, whose setter rebuilds an id lookup that GetProvider reads.
 */
using Cyteno.Emaroo.ExecutableProviders;

using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;

namespace Cyteno.Emaroo.Services
{
	[Export(typeof(IExecutableProviderService))]
	public class ExecutableProviderService : IExecutableProviderService
	{
		#region Construction

		public ExecutableProviderService()
		{
			// Does nothing.
		}

		#endregion

		#region IExecutableProviderService Members

		public IExecutableProvider GetProvider(string id)
		{
			if (!this._executableProviderById.TryGetValue(id, out var provider))
			{
				// An unknown id throws ArgumentException instead of returning null.
				throw new ArgumentException($"No executable provider with the ID \"{id}\" available", nameof(id));
			}
			return provider;
		}

		#endregion

		#region Fields

		private readonly Dictionary<string, IExecutableProvider> _executableProviderById = new Dictionary<string, IExecutableProvider>();

		private IEnumerable<IExecutableProvider> _executableProviders;

		#endregion

		#region Properties

		[ImportMany(typeof(IExecutableProvider))]
		public IEnumerable<IExecutableProvider> Providers
		{
			get => this._executableProviders;
			set
			{
				// Clearing first keeps ids from a previously assigned collection from lingering.
				this._executableProviderById.Clear();
				this._executableProviders = value;
				if (this._executableProviders == null)
				{
					return;
				}
				foreach(var provider in this._executableProviders)
				{
					// Indexer assignment lets a later provider with a duplicate id replace the
					// earlier one instead of throwing.
					this._executableProviderById[provider.Id] = provider;
				}
			}
		}

		#endregion
	}
}
