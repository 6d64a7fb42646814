/*
 * Writes the given bytes to a marker file in a new GUID-named folder under the marker root, starts
 * the product's executable on that file, then checks once a second for an application id in the
 * jump list entry for the file. When an id is found, it is set on the product's jump-list MRU
 * provider. DoExecute starts a run by setting IsRunning to true, which starts the timer. Each tick
 * either finishes the run, reports that the launched process has exited, or starts the timer
 * again. Setting IsRunning to false is the single teardown path.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Windows.Threading;
using Cyteno.Emaroo.ExecutableProviders;
using Cyteno.Emaroo.Helpers;
using Cyteno.Emaroo.MruProviders;
using Cyteno.Emaroo.Services;

namespace Cyteno.Emaroo.Commands.Implementations
{
    public class CompleteSetupCommand : Command, INotifyPropertyChanged
    {
        /// <summary>
        /// Ticks on the dispatcher of the thread that built the command, so the tick handler and
        /// the IsRunning setter run on that thread.
        /// </summary>
        private readonly DispatcherTimer _retryTimer = new DispatcherTimer();
        private readonly string _productId;
        private readonly byte[] _markerFileBytes;
        private readonly string _markerFileExtension;

        private IExecutableProviderService _executableProviderService;
        private bool _isRunning;
        /// <summary>
        /// Taken at the start of each run and passed with the marker path to the jump list lookup
        /// as the earliest modification time to consider.
        /// </summary>
        private DateTime _earliestModificationDate;
        private string _markerFilePath;
        private IMruProviderService _mruProviderService;
        private JumpListBasedMruProvider _mruProvider;
        private Process _runningProcess;

        protected CompleteSetupCommand(
            string productId,
            byte[] markerFileBytes,
            string markerFileExtension)
        {
            _productId = productId;
            _markerFileBytes = markerFileBytes;
            _markerFileExtension = markerFileExtension;

            _retryTimer.Interval = TimeSpan.FromSeconds(1);
            _retryTimer.Tick += HandleRetryTimerTick;
        }

        #region Imports

        [Import]
        public IExecutableProviderService ExecutableProviderService
        {
            get { return _executableProviderService; }
            set { _executableProviderService = value; }
        }

        [Import]
        public IMruProviderService MruProviderService
        {
            get { return _mruProviderService; }
            set
            {
                _mruProviderService = value;

                if (_mruProviderService != null)
                {
                    // The provider for this product is resolved once, when the service is
                    // imported. The `as` cast yields null when the returned provider is not
                    // jump-list based.
                    _mruProvider = _mruProviderService.GetProvider(_productId) as JumpListBasedMruProvider;
                }
            }
        }

        [Import]
        private IErrorReporter ErrorReporter { get; set; }

        #endregion

        public string Id
        {
            get { return _productId; }
        }

        protected override void DoExecute()
        {
            _earliestModificationDate = DateTime.Now;
            // Setting IsRunning starts the retry timer before the file exists. Every failure path
            // below sets it back to false, which stops the timer and clears the marker folders.
            IsRunning = true;

            IExecutableProvider provider = ExecutableProviderService.GetProvider(_productId);

            // The "N" format gives 32 hex digits with no hyphens. The same value names both the
            // folder and the file, for example root\<guid>\<guid> followed by the extension, so
            // each run gets a folder of its own.
            string markerFileName = Guid.NewGuid().ToString("N");
            string markerDirectoryPath = Path.Combine(FileHelper.MarkerFileRootDirectoryPath, markerFileName);
            string markerFileNameWithExtension = markerFileName + _markerFileExtension;
            _markerFilePath = Path.Combine(markerDirectoryPath, markerFileNameWithExtension);

            try
            {
                Directory.CreateDirectory(markerDirectoryPath);

                using (var stream = File.OpenWrite(_markerFilePath))
                {
                    stream.Write(_markerFileBytes, 0, _markerFileBytes.Length);
                }
            }
            catch (Exception ex)
            {
                ErrorReporter.ReportProblem("Error creating \"" + _markerFilePath + "\"", ex);
                IsRunning = false;
                return;
            }

            // The {0} placeholder in the provider's template is replaced with the full marker
            // path.
            string openArguments = string.Format(provider.ParameterTemplate, _markerFilePath);
            // With ErrorDialog off, a failed start shows no system dialog and surfaces only as the
            // exception reported below.
            var startInfo = new ProcessStartInfo(provider.ExecutableFullPath, openArguments)
            {
                ErrorDialog = false,
                WorkingDirectory = markerDirectoryPath
            };

            string openErrorMessage = "Error opening " + provider.DisplayName + " located in\n"
                + "\"" + provider.ExecutableFullPath + "\".";

            try
            {
                // Process.Start can return null when no new process resource is started. The exit
                // check in the tick is then skipped, and polling continues until the marker is
                // found.
                _runningProcess = Process.Start(startInfo);
            }
            catch (Exception ex)
            {
                ErrorReporter.ReportProblem(openErrorMessage, ex);
                IsRunning = false;
            }
        }

        protected override bool DoCanExecute()
        {
            // Disables the command while a setup run is in progress.
            return !IsRunning;
        }

        public bool IsRunning
        {
            get { return _isRunning; }
            set
            {
                // Skips repeated assignments, so teardown and the change notification run only on
                // a real transition.
                if (_isRunning == value)
                {
                    return;
                }

                _isRunning = value;

                if (value == false)
                {
                    if (_retryTimer.IsEnabled)
                    {
                        _retryTimer.Stop();
                    }

                    if (_runningProcess != null)
                    {
                        try
                        {
                            if (!_runningProcess.HasExited)
                            {
                                // Asks the application to close its main window, and Close then
                                // releases the Process object's resources.
                                _runningProcess.CloseMainWindow();
                            }
                            _runningProcess.Close();
                            _runningProcess = null;
                        }
                        catch (Exception)
                        {
                            // Ignore all exceptions as we already have some notion
                            // of been in some unknown state.
                        }
                    }

                    try
                    {
                        // Deletes everything under the marker root, not only this run's folder.
                        FileHelper.ClearMarkerFileRootDirectory();
                    }
                    catch (Exception)
                    {
                        // Ignore all exceptions as there really isn't much more
                        // we can do at this point.
                    }
                }
                else
                {
                    _retryTimer.Start();
                }

                // CallerMemberName fills in "IsRunning" as the property name.
                RaisePropertyChanged();
            }
        }

        private void HandleRetryTimerTick(object sender, EventArgs e)
        {
            // The timer stays stopped on every exit from this handler except the final Start, so a
            // finished or failed check leaves no pending tick.
            _retryTimer.Stop();

            try
            {
                if (File.Exists(_markerFilePath))
                {
                    string appId = JumpListFileHelper.FindApplicationIdFromMarkerFile(_markerFilePath,
                        _earliestModificationDate);

                    // A non-null id means the jump list has recorded the marker file. Fixing that
                    // id on the provider completes the setup.
                    if (appId != null)
                    {
                        _mruProvider.ApplicationIdProvider = new ConstantApplicationIdProvider(appId);
                        IsRunning = false;
                        return;
                    }
                }

                // Checked only after the marker lookup, so an id found on the same tick that the
                // process exits still counts as success.
                if ((_runningProcess != null) && _runningProcess.HasExited)
                {
                    IsRunning = false;
                    IExecutableProvider provider = _executableProviderService.GetProvider(_productId);
                    ErrorReporter.ReportProblem(provider.DisplayName + " was closed\nbefore Emaroo could finish the setup.\n\nPlease try again.");
                    return;
                }
            }
            catch (Exception ex)
            {
                ErrorReporter.ReportProblem("Unexpected error", ex);
                IsRunning = false;
                return;
            }

            // The marker is not yet recorded and the process is still running, so the check runs
            // again after one second.
            _retryTimer.Start();
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // Copying the handler to a local keeps a concurrent unsubscribe from leaving a null
            // delegate between the check and the call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
