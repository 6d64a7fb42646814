using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using Cyteno.Emaroo.MruProviders;
using Cyteno.Emaroo.Services;

namespace Cyteno.Emaroo.Tests.Providers
{
	/// <summary>
	/// Composes the providers MruProviderCatalog lists with the services they import, as Startup
	/// does. FileIconProvider cannot even be loaded under Mono (its GetImage returns a WPF type), so
	/// the icon provider is imported as null; listing items never asks it for an icon.
	/// </summary>
	internal static class ProviderTestSupport
	{
		public static IMruProviderService ComposeProviders(IMruItemGlobalExclusionsService exclusionsService = null)
		{
			var catalog = new AggregateCatalog(
				new MruProviderCatalog(MruProviderCatalogOptions.None),
				new TypeCatalog(typeof(MruProviderService), typeof(FileSystemItemStateService)));
			var container = new CompositionContainer(catalog, CompositionOptions.DisableSilentRejection);
			var batch = new CompositionBatch();
			batch.AddExportedValue(exclusionsService ?? new MruItemGlobalExclusionsService());
			batch.AddExportedValue<IFileIconProvider>(null);
			container.Compose(batch);
			return container.GetExportedValue<IMruProviderService>();
		}
	}

	/// <summary>
	/// A file an application keeps below %APPDATA%, written for a test and removed afterwards with
	/// the directories the test had to create for it, deepest first.
	/// </summary>
	internal sealed class ApplicationDataFile : IDisposable
	{
		private readonly List<string> _createdPaths = new List<string>();

		public ApplicationDataFile(string relativePath, string content)
		{
			string path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), relativePath);
			Write(path, content);
			// A relative path written with backslashes (as Blend's and Affinity's are) is one file
			// name to Mono's File.Exists, while XmlTextReader goes through a URI and reads the
			// backslashes as directory separators; the file is written for both.
			if (path.IndexOf('\\') >= 0)
			{
				Write(path.Replace('\\', '/'), content);
			}
		}

		/// <summary>
		/// Created directories go only while empty, as other tests may use them at the same time.
		/// </summary>
		public void Dispose()
		{
			foreach (string path in _createdPaths)
			{
				if (File.Exists(path))
				{
					File.Delete(path);
				}
				else if (Directory.Exists(path) && Directory.GetFileSystemEntries(path).Length == 0)
				{
					Directory.Delete(path);
				}
			}
		}

		private void Write(string path, string content)
		{
			string directory = System.IO.Path.GetDirectoryName(path);
			var missingDirectories = new List<string>();
			for (string missing = directory; !Directory.Exists(missing); missing = System.IO.Path.GetDirectoryName(missing))
			{
				missingDirectories.Add(missing);
			}
			Directory.CreateDirectory(directory);
			File.WriteAllText(path, content);
			_createdPaths.Add(path);
			_createdPaths.AddRange(missingDirectories);
		}
	}

	internal sealed class ScratchDirectory : IDisposable
	{
		public ScratchDirectory()
		{
			Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "mru-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path);
		}

		public string Path { get; }

		/// <summary>Creates an empty file (and its directories) below the scratch directory.</summary>
		public string CreateFile(string relativePath)
		{
			string path = System.IO.Path.Combine(Path, relativePath);
			Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
			File.WriteAllText(path, string.Empty);
			return path;
		}

		public string CreateDirectory(string relativePath)
			=> Directory.CreateDirectory(System.IO.Path.Combine(Path, relativePath)).FullName;

		public void Dispose() => Directory.Delete(Path, true);
	}
}
