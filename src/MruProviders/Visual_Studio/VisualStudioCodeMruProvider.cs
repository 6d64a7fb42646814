using System;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Cyteno.Emaroo.Helpers;
using Cyteno.Emaroo.MruProviders;
using Cyteno.Emaroo.ViewModels;
using Microsoft.Data.Sqlite;
using System.Text;
using System.Web.Script.Serialization;

namespace Cyteno.Emaroo.MruProviders.Visual_Studio
{
	public class VisualStudioCodeMruProvider : MruProvider
	{
		private readonly string _userConfigFilePathUpToVersion1Dot64;
		private readonly string _sqliteDatabaseFilePath;
		protected VisualStudioCodeMruProvider(string id) : base(id, true)
		{
			_userConfigFilePathUpToVersion1Dot64 =
				Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Code\storage.json");

			_sqliteDatabaseFilePath =
				Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Code\User\globalStorage\state.vscdb");
		}

		public override MruItemKind ItemKind => MruItemKind.Mixed;

		protected override MruItemViewModel[] DoCollectMruItems()
		{
			string jsonText = null;

			// The state database is preferred. The JSON file is read only when the database is
			// missing or yields no value.
			if (File.Exists(_sqliteDatabaseFilePath))
			{
				jsonText = GetTextFromSqlite();
			}

			if (jsonText == null && File.Exists(_userConfigFilePathUpToVersion1Dot64))
			{
				jsonText = File.ReadAllText(_userConfigFilePathUpToVersion1Dot64, Encoding.UTF8);
			}

			// A missing file, a missing key and an empty value all give an empty list rather than
			// an error.
			if (string.IsNullOrEmpty(jsonText))
			{
				return Array.Empty<MruItemViewModel>();
			}

			return CollectMruItemsFromJson(jsonText);
		}

		private string GetTextFromSqlite()
        {
			try
			{
				//Use read-only connection so that VSC's storage can be used without blocking writes
				var connection = new SqliteConnection($"Data Source={_sqliteDatabaseFilePath};Mode=ReadOnly;");
				connection.Open();

				try
				{
					if (connection.State != System.Data.ConnectionState.Open)
					{
						return null;
					}

					var selectRecentlyOpenedListCmd = connection.CreateCommand();
					// LIKE with no wildcards acts as an equality match on the key. Only the first
					// matching row is read.
					selectRecentlyOpenedListCmd.CommandText = "SELECT value FROM ItemTable WHERE key LIKE 'history.recentlyOpenedPathsList'";

					var reader = selectRecentlyOpenedListCmd.ExecuteReader();
					if (reader.Read())
					{
						return reader.GetString(0);
					}
				}
				finally
                {
					// Close runs on every exit, including the early return and a throw from the
					// query. The exception then reaches the outer catch, so this method returns
					// null instead of failing.
					connection.Close();
                }
			}
			catch
			{
				//If data can't be read from VSC's database for whatever reason, 
				//simply do nothing as the caller of this method will then try to read json storage file instead.
			}

			//If function completes with this line, it indicates failure to retrieve data from database and returns null
			return null;
		}

		private MruItemViewModel[] CollectMruItemsFromJson(string jsonText)
		{
			// Each path form maps to one converter. The default converters are used when the JSON
			// names the arrays directly. The branches below swap in the converter that matches the
			// layout that was found.
			var items = new List<MruItemViewModel>();

			Func<object, FolderOrWorkspace> folderPathProcessing = GetUnmodifiedValue;
			Func<object, string> filePathProcessing = GetFileUnmodified;

			Dictionary<string, dynamic> configFile;
			try
			{
				var serializer = new JavaScriptSerializer();
				// JSON objects deserialize to Dictionary<string, object> and arrays to ArrayList,
				// which the casts and pattern checks below rely on.
				configFile = serializer.Deserialize<Dictionary<string, dynamic>>(jsonText);
			}
			catch (Exception)
			{
				//When the Code storage file is not in JSON format, cancel
				configFile = null;
			}

			if (configFile == null)
			{
				return Array.Empty<MruItemViewModel>();
			}

			ArrayList rawFolders = null;
			ArrayList rawFiles = null;

			// A top-level "entries" array takes priority over "openedPathsList". The same array
			// feeds both folders and files. Each converter returns null for entries of the other
			// kind, so no entry is listed twice.
			if (configFile.ContainsKey("entries"))
			{
				try
				{
					// The dynamic value is assigned to an ArrayList, so a non-array value throws
					// at runtime and lands in the catch. That resets both lists so the older
					// layouts are tried next.
					rawFolders = configFile["entries"];

					//"Entries" contain folders in the form of FolderUri
					folderPathProcessing = GetFromFolderUriOrWorkspace;

					rawFiles = configFile["entries"];

					//"Entries" contain files in the form of FileUri
					filePathProcessing = GetFileFromEntry;
				}
				catch
				{
					//Structure of "entries" wasn't as expected
					rawFolders = null;
					rawFiles = null;
				}
			}

			//Try to read MRU from (Code Version 1.55 up to) 1.63
			if (rawFolders == null && configFile.ContainsKey("openedPathsList"))
            {
				try
                {
					// Each older layout is tried only while rawFolders is still null. A missing
					// key or a value that isn't an array throws, so the next key name gets its
					// turn.
					rawFolders = configFile["openedPathsList"]["entries"];

					//Entries in (Code Version 1.55 up to) 1.63 are FolderUris contained in an object called folderUri
					folderPathProcessing = GetFromFolderUriOrWorkspace;
				}
				catch
                {
					//Unknown forma of "entries" of "openedPathsList", e.g. in 1.50 no entries where available at all
                }

				//Try to read MRU from (Code Version 1.48 up to) 1.58
				if (rawFolders == null)
				{
					try
					{
						rawFolders = configFile["openedPathsList"]["workspaces3"];

						//Entries in (Code Version 1.48 up to) 1.58 are named "workspaces3", however type did not change
						folderPathProcessing = GetFromFileUriOrWorkspace3Info;
					}
					catch
					{
						//Unknown structure of "entries" of "openedPathsList", e.g. in 1.50 no entries where available at all
					}
				}

				//Try to read MRU from (Code Version 1.43 up to) 1.47
				if (rawFolders == null)
				{
					try
					{
						rawFolders = configFile["openedPathsList"]["workspaces2"];

						//Entries in (Code Version 1.43 up to) 1.47 are type "FileUri" called "workspaces2"
						folderPathProcessing = GetFromFileUriOrWorkspace2Info;
					}
					catch
					{
						//Unknown structure of "entries" of "openedPathsList", e.g. in 1.50 no entries where available at all
					}
				}

				//Try to read MRU from (Code Version 1.36 up to) 1.42
				if (rawFolders == null)
				{
					try
					{
						// No converter is assigned here, so GetUnmodifiedValue stays in effect and
						// each string is taken as a plain directory path.
						rawFolders = configFile["openedPathsList"]["workspaces"];
						//Entries in (Code Version 1.36 up to) 1.42 contain names "workspaces" (type (x,y))
					}
					catch
					{
						//Unknown structure of "entries" of "openedPathsList", e.g. in 1.50 no entries where available at all
					}
				}

				//Try to read MRU from (Code Version 1.35 and maybe earlier)
				if (rawFolders == null)
				{
					try
					{
						rawFolders = configFile["openedPathsList"]["folders"];
						//Entries in (Code Version 1.35 and maybe earlier) where called "folders"
					}
					catch
					{
						//Unknown structure of "entries" of "openedPathsList", e.g. in 1.50 no entries where available at all
					}
				}
			}

			//Folders
			if (rawFolders != null)
			{
				// Entries the converter rejects (null result) are dropped, so a malformed entry
				// never stops the rest of the list.
				var recentFolders = rawFolders
					.Cast<object>()
					.Select(rawFolderOrWorkspace => new
					{
						rawValue = rawFolderOrWorkspace,
						folderOrWorkspace = folderPathProcessing(rawFolderOrWorkspace)
					})
					.Where(a => a.folderOrWorkspace != null)
					.Select(a => new MruItemViewModel(false)
					{
						Kind = a.folderOrWorkspace.MruItemKind,
						RawValue = a.folderOrWorkspace.FullPath,
						FullItemPath = a.folderOrWorkspace.FullPath,
						ParentPath = FileHelper.GetDirectoryPath(a.folderOrWorkspace.FullPath),
						LocalName = Path.GetFileName(a.folderOrWorkspace.FullPath)
					});
				items.AddRange(recentFolders);
			}

			//Files
			if (rawFiles == null)
			{
				//Entries
				try
				{
					rawFiles = configFile["openedPathsList"]["entries"];

					//Entries in (Code Version 1.55 up to) 1.63 are FileUris contained indirectly in an object called fileUri
					filePathProcessing = GetFileFromEntry;
				}
				catch
				{
					//Unknown structure of "entries" of "openedPathsList"
				}

				//files2
				if (rawFiles == null)
				{
					try
					{
						rawFiles = configFile["openedPathsList"]["files2"];

						//Entries in (Code Version LESS THAN 1.35) are FileUris directly in array "files2"
						filePathProcessing = GetFileFromFileUri;
					}
					catch
					{
						//Unknown structure of "entries" of "openedPathsList"
					}
				}

				//files
				if (rawFiles == null)
				{
					try
					{
						// No converter is assigned here, so GetFileUnmodified passes the strings
						// through as paths.
						rawFiles = configFile["openedPathsList"]["files"];

						//Entries in (Code Version 1.35 up to) 1.42 are Files names directly in array "files"
					}
					catch
					{
						//Unknown structure of "entries" of "openedPathsList"
					}
				}
			}

			if (rawFiles != null)
			{
				var recentFiles = rawFiles
					.Cast<object>()
					.Select(rawFileEntry => new
					{
						rawValue = rawFileEntry,
						file = filePathProcessing(rawFileEntry)
					})
					.Where(a => a.file != null)
					.Select(a => new MruItemViewModel(false)
					{
						Kind = MruItemKind.File,
						RawValue = a.file,
						FullItemPath = a.file,
						ParentPath = FileHelper.GetDirectoryPath(a.file),
						LocalName = Path.GetFileName(a.file)
					});
				items.AddRange(recentFiles);
			}

			// Folders and workspaces always come before files, each group in the order the JSON
			// stores them.
			return items.ToArray();
		}

		private string GetFileFromEntry(object entry)
		{
			// Plain strings and any other non-object entries are not file entries. Folder and
			// workspace entries lack "fileUri", so they also give null here.
			if (!(entry is Dictionary<string, dynamic> entryDict))
			{
				return null;
			}

			if (entryDict.ContainsKey("fileUri"))
			{
				string fileUri = entryDict["fileUri"] as string;
				if (fileUri != null)
				{
					return GetFileFromFileUri(fileUri);
				}
			}

			return null;
		}

		private FolderOrWorkspace GetFromFolderUriOrWorkspace(object entry)
        {
			if (!(entry is Dictionary<string, dynamic> entryDict))
			{
				return null;
			}

			if (entryDict.ContainsKey("folderUri"))
			{
				if (entryDict["folderUri"] is string folderUriRaw)
				{
					var folderUri = new Uri(folderUriRaw);
					return new FolderOrWorkspace()
					{
						MruItemKind = MruItemKind.Directory,
						FullPath = folderUri.LocalPath.Replace('/', '\\').TrimEnd('\\')
					};
				}
			}

			if (entryDict.ContainsKey("workspace"))
			{
				if(!(entryDict["workspace"] is Dictionary<string, dynamic> workspaceInfoDict))
				{
					return null;
				}

				if(workspaceInfoDict.ContainsKey("configPath"))
				{
					if (workspaceInfoDict["configPath"] is string configPath)
					{
						// A workspace is listed by its config file, so its kind is File rather
						// than Directory.
						Uri configPathAsUri = new Uri(configPath);
						return new FolderOrWorkspace()
						{
							MruItemKind = MruItemKind.File,
							FullPath = configPathAsUri.LocalPath.Replace('/', '\\').TrimEnd('\\')
						};
					}
				}
			}

			return null;
		}

		private string GetFileFromFileUri(object rawFile)
		{
			string fileUri = rawFile as string;
			if (fileUri == null)
			{
				return null;
			}

			Uri file = new Uri(fileUri);
			return file.LocalPath.Replace('/', '\\').TrimEnd('\\');
		}

		private string GetFileUnmodified(object rawFile)
		{
			string filePath = rawFile as string;
			if (filePath == null)
			{
				return null;
			}

			return filePath;
		}

		private FolderOrWorkspace GetFromFileUriOrWorkspace3Info(object rawFolderOrWorkspace)
		{
			if (rawFolderOrWorkspace is string folderUriRaw)
			{
				var folderUri = new Uri(folderUriRaw);
				return new FolderOrWorkspace()
				{
					MruItemKind = MruItemKind.Directory,
					FullPath = folderUri.LocalPath.Replace('/', '\\').TrimEnd('\\')
				};
			}
			if (rawFolderOrWorkspace is Dictionary<string, dynamic> rawWorkspaceInfoDict)
			{
				// The indexer throws KeyNotFoundException when "configURIPath" is absent. Only a
				// present but non-string value returns null.
				string configURIPath = rawWorkspaceInfoDict["configURIPath"] as string;
				if (configURIPath == null)
				{
					return null;
				}

				Uri configURI = new Uri(configURIPath);

				return new FolderOrWorkspace()
				{
					MruItemKind = MruItemKind.File,
					FullPath = configURI.LocalPath.Replace('/', '\\').TrimEnd('\\')
				};
			}

			return null;
		}

		private FolderOrWorkspace GetFromFileUriOrWorkspace2Info(object rawFolderOrWorkspace)
		{
			if (rawFolderOrWorkspace is string folderUriRaw)
			{
				var folderUri = new Uri(folderUriRaw);
				return new FolderOrWorkspace()
				{
					MruItemKind = MruItemKind.Directory,
					FullPath = folderUri.LocalPath.Replace('/', '\\').TrimEnd('\\')
				};
			}
			if (rawFolderOrWorkspace is Dictionary<string, dynamic> rawWorkspaceInfoDict)
			{
				// Here "configPath" is used as a literal path without URI conversion. As with
				// configURIPath above, a missing key throws rather than returning null.
				string configPath = rawWorkspaceInfoDict["configPath"] as string;
				if (configPath == null)
				{
					return null;
				}

				return new FolderOrWorkspace()
				{
					MruItemKind = MruItemKind.File,
					FullPath = configPath
				};
			}

			return null;
		}

		/// <summary>
		/// Only a string entry is a path; any other entry gives null, so the Where filter drops it.
		/// </summary>
		private FolderOrWorkspace GetUnmodifiedValue(object value)
		{
			if (!(value is string)) return null;
			return new FolderOrWorkspace()
			{
				MruItemKind = MruItemKind.Directory,
				FullPath = value as string
			};
		}

		private class FolderOrWorkspace
		{
			public MruItemKind MruItemKind;
			public string	   FullPath;
		}
	}
}
