/*
 * Classifies file and directory paths into FileStateInfo values holding existence, a
 * hidden-in-list marker and an admin-rights marker. Only absolute file URIs are examined; anything
 * else is Unknown. For a bare UNC host such as "\\server", a ping decides the state instead of
 * Directory.Exists. Lower-cased host names known to be reachable are collected whenever a UNC item
 * exists or a host answers, and they let later checks skip pinging. Ping tasks are shared per host
 * so concurrent callers wait on one ping, and their results are kept for the life of the instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Cyteno.Emaroo.Commands;
using Cyteno.Emaroo.Helpers;
using Cyteno.Emaroo.MruProviders;

namespace Cyteno.Emaroo.Services
{
    [Export(typeof(FileSystemItemStateService))]
    public class FileSystemItemStateService
    {
        /// <summary>
        /// Name pinged once by GetAdressOfNonExistingHost; replies from other hosts that carry the
        /// same address are treated as not answering.
        /// </summary>
        private const string _UnreachableHostName = "F06B85D4DEA7441F9263F2F09C08A60C";

        /// <summary>
        /// Null until the first lookup; IPAddress.None if that ping threw.
        /// </summary>
        private IPAddress _unreachableHostAddress;

        /// <summary>
        /// "C:\data\x.txt" and "\\server\share" both parse as file URIs and return true;
        /// "data\x.txt" fails as a relative path and returns false.
        /// </summary>
        public static bool IsLocal(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            if (!Uri.TryCreate(path, UriKind.Absolute, out Uri uri))
            {
                return false;
            }

            return uri.IsFile;
        }

        private readonly List<string> _reachableHostNames = new List<string>();

        #region Fields

        private readonly object _pingTaskLock = new object();

        /// <summary>
        /// Entries are never removed, so a host's first ping result, positive or negative, answers
        /// every later root check for it.
        /// </summary>
        private readonly Dictionary<string, Task<bool>> _pingTasks = new Dictionary<string, Task<bool>>();

        #endregion Fields

        #region Methods

        public FileStateInfo GetFileStateInfo(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || !Uri.TryCreate(fileName, UriKind.Absolute, out Uri uri) || !uri.IsFile)
            {
                return FileStateInfo.Unknown;
            }

            var fileExists = File.Exists(fileName);
            var physicalState = fileExists ? FileSystemItemState.Exists : FileSystemItemState.DoesNotExist;

            // An existing file on a share proves its host reachable, so later root checks for that
            // host skip the ping.
            if (uri.IsUnc && fileExists)
            {
                RegisterReachableHost(uri);
            }

            AdminRightsPreference preference = AdminRightsPreference.Undetermined;

            if (fileExists)
            {
                if (MarkerFileHelper.CheckHideInListMarkerExists(fileName, MruItemKind.File))
                {
                    physicalState = FileSystemItemState.ExistsButIsHidden;
                }

                // Preference stays Undetermined for a missing file; otherwise the marker chooses
                // Demanded or Suppressed.
                preference = MarkerFileHelper.CheckAdminRightsMarkerExists(fileName, MruItemKind.File) ? AdminRightsPreference.Demanded : AdminRightsPreference.Suppressed;
            }

            return new FileStateInfo(physicalState, preference);
        }

        public FileStateInfo GetDirectoryStateInfo(string directoryName)
        {
            if (!Uri.TryCreate(directoryName, UriKind.Absolute, out Uri uri) || !uri.IsFile)
            {
                return FileStateInfo.Unknown;
            }

            var directoryExists = !string.IsNullOrEmpty(directoryName) && Directory.Exists(directoryName);
            var physicalState = directoryExists ? FileSystemItemState.Exists : FileSystemItemState.DoesNotExist;

            if (uri.IsUnc)
            {
                // "\\server" and "\\server\" have AbsolutePath "/", whereas "\\server\share" has
                // "/share", so only a bare host counts as a root here.
                var uriIsUncRoot = string.IsNullOrEmpty(uri.AbsolutePath) || uri.AbsolutePath == "/";
                if (uriIsUncRoot)
                {
                    if (IsHostReachable(uri))
                    {
                        RegisterReachableHost(uri);
                        physicalState = FileSystemItemState.Exists;
                    }
                    else
                    {
                        physicalState = FileSystemItemState.HostDidNotAnswerPing;
                    }
                }
            }

            if (uri.IsUnc && directoryExists)
            {
                RegisterReachableHost(uri);
            }

            AdminRightsPreference preference = AdminRightsPreference.Undetermined;

            // A root that answered ping is Exists but directoryExists is still false, so its
            // markers are not checked and its preference stays Undetermined.
            if (directoryExists)
            {
                if (MarkerFileHelper.CheckHideInListMarkerExists(directoryName, MruItemKind.Directory))
                {
                    physicalState = FileSystemItemState.ExistsButIsHidden;
                }

                preference = MarkerFileHelper.CheckAdminRightsMarkerExists(directoryName, MruItemKind.Directory) ? AdminRightsPreference.Demanded : AdminRightsPreference.Suppressed;
            }

            return new FileStateInfo(physicalState, preference);
        }

        private bool IsHostReachable(Uri uri)
        {
            var key = GetNormalizedHostName(uri);
            lock (_reachableHostNames)
            {
                if (_reachableHostNames.Contains(key))
                {
                    return true;
                }
            }

            // The task is created unstarted and registered under the lock, so exactly one caller
            // per host starts it and the lock is not held while it runs.
            Task<bool> hostReactsToPing;
            bool startPingTask;
            lock (_pingTaskLock)
            {
                startPingTask = !_pingTasks.TryGetValue(key, out hostReactsToPing);
                if (startPingTask)
                {
                    hostReactsToPing = new Task<bool>(() => HostReactsToPing(uri));
                    _pingTasks[key] = hostReactsToPing;
                }
            }

            if (startPingTask)
            {
                hostReactsToPing.Start();
            }

            // Blocks the calling thread until the ping finishes; every caller for the same host
            // gets the same result.
            return hostReactsToPing.Result;
        }

        [DebuggerStepThrough]
        private bool HostReactsToPing(Uri uri)
        {
            var isReachable = false;
            try
            {
                PingReply pingResult;
                using (var ping = new Ping())
                {
                    pingResult = ping.Send(uri.Host);
                }
                // Success requires a reply, a Success status and an address that differs from the
                // one recorded for the constant name.
                if ((pingResult != null) && (pingResult.Status == IPStatus.Success) && !Equals(pingResult.Address, GetAdressOfNonExistingHost()))
                {
                    isReachable = true;
                }
            }
            catch (Exception)
            {
                /* something went wrong */
            }

            return isReachable;
        }

        [DebuggerNonUserCode]
        private IPAddress GetAdressOfNonExistingHost()
        {
            // The lookup runs once; if it threw, IPAddress.None is stored and compared instead.
            if (_unreachableHostAddress == null)
            {
                try
                {
                    PingReply pingReply;
                    using (var ping = new Ping())
                    {
                        pingReply = ping.Send(_UnreachableHostName);
                    }
                    if (pingReply != null)
                    {
                        _unreachableHostAddress = pingReply.Address;
                    }
                }
                catch (Exception)
                {
                    _unreachableHostAddress = IPAddress.None;
                }
            }

            return _unreachableHostAddress;
        }

        private void RegisterReachableHost(Uri uri)
        {
            var key = GetNormalizedHostName(uri);
            // The list itself is the lock, matching the read in IsHostReachable.
            lock (_reachableHostNames)
            {
                if (!_reachableHostNames.Contains(key))
                {
                    _reachableHostNames.Add(key);
                }
            }
        }

        /// <summary>
        /// Lower-casing lets "SERVER" and "server" share reachable-host and ping-task entries.
        /// </summary>
        private static string GetNormalizedHostName(Uri uri)
        {
            return uri.Host.ToLower();
        }

        #endregion Methods
    }

    /// <summary>
    /// Immutable pair of physical state and admin-rights preference; Unknown is one shared instance
    /// whose preference is Undetermined.
    /// </summary>
    public class FileStateInfo
    {
        #region Properties

        public FileSystemItemState FileSystemItemState { get; }
        public AdminRightsPreference AdminRightsPreference { get; }

        #endregion Properties

        #region Construction

        static FileStateInfo()
        {
            Unknown = new FileStateInfo(FileSystemItemState.Unknown);
        }

        public FileStateInfo(FileSystemItemState state, AdminRightsPreference preference = AdminRightsPreference.Undetermined)
        {
            FileSystemItemState = state;
            AdminRightsPreference = preference;
        }

        public static FileStateInfo Unknown { get; }

        #endregion Construction
    }
}
