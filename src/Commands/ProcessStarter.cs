using System;
using System.ComponentModel;
using System.Diagnostics;
using Cyteno.Emaroo.Services;

namespace Cyteno.Emaroo.Commands
{
    /// <summary>
    /// Starts a process for the commands that open something.
    /// </summary>
    internal static class ProcessStarter
    {
        /// <summary>
        /// The Win32 error of a start the user declined at the elevation prompt.
        /// </summary>
        internal const int ErrorCancelled = 1223;

        /// <summary>
        /// True when the process started. A start the user declined ends silently; any other
        /// failure is reported with the message.
        /// </summary>
        public static bool TryStart(ProcessStartInfo processStartInfo, IErrorReporter errorReporter, string errorMessage)
        {
            try
            {
                Process.Start(processStartInfo);
                return true;
            }
            catch (Win32Exception exception) when (exception.NativeErrorCode == ErrorCancelled)
            {
                return false;
            }
            catch (Exception exception)
            {
                errorReporter.ReportProblem(errorMessage, exception);
                return false;
            }
        }
    }
}
