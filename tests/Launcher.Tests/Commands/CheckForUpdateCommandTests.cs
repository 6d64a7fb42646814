/*
 * Tests the update check end to end against a local HTTP endpoint. Each test points the
 * LatestReleasedVersionUrl setting at a loopback address and composes CheckForUpdateCommand
 * through MEF. One test double stands in for the error, confirmation and message services. The
 * test runs the command, waits for the first call on the double, and asserts which method answered
 * and with what text.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Cyteno.Emaroo.Commands.Implementations;
using Cyteno.Emaroo.Helpers;
using Cyteno.Emaroo.Properties;
using Cyteno.Emaroo.Services;
using Xunit;

namespace Cyteno.Emaroo.Tests.Commands
{
    public class CheckForUpdateCommandTests
    {
        [Fact]
        public async Task NewerReleasedVersionOffersTheWebsite()
        {
            var current = VersionHelper.GetCurrentVersion();
            // Raises the minor part, so for a current version 2.3.1 the server sends "2.4.0".
            var newer = new Version(current.Major, current.Minor + 1, 0).ToString(3);

            var user = await RunCheckAgainstServerAsync(newer);

            Assert.Equal(nameof(IUserConfirmationService.Confirm), user.Outcome);
            Assert.Contains("the latest version is " + newer + ".", user.Text);
        }

        [Fact]
        public async Task SameReleasedVersionTellsUpToDate()
        {
            var user = await RunCheckAgainstServerAsync(VersionHelper.GetCurrentVersion().ToString(3));

            Assert.Equal(nameof(IUserMessageService.ShowMessage), user.Outcome);
            Assert.Contains("is up-to-date", user.Text);
        }

        [Fact]
        public async Task UnreachableServerIsReported()
        {
            // Nothing listens on the free port, so the request cannot connect and the command must
            // report a problem with an exception.
            var user = await RunCheckAsync("http://127.0.0.1:" + GetFreePort() + "/latest-version.txt");

            Assert.Equal(nameof(IErrorReporter.ReportProblem), user.Outcome);
            Assert.NotNull(user.Exception);
        }

        private static async Task<UserDouble> RunCheckAgainstServerAsync(string releasedVersionText)
        {
            var prefix = "http://127.0.0.1:" + GetFreePort() + "/";
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(prefix);
                listener.Start();
                // Not awaited yet, so the server loop runs while the command sends its request.
                var serving = ServeAsync(listener, releasedVersionText);

                var user = await RunCheckAsync(prefix + "latest-version.txt");

                // Stopping the listener makes the pending GetContextAsync fail, which ends
                // ServeAsync; awaiting it then passes any other server error on to the test.
                listener.Stop();
                await serving;
                return user;
            }
        }

        private static async Task ServeAsync(HttpListener listener, string body)
        {
            // Answers every request with the same text until the listener stops; the filter
            // swallows exceptions only once the listener is no longer listening.
            try
            {
                while (true)
                {
                    var context = await listener.GetContextAsync();
                    var bytes = Encoding.UTF8.GetBytes(body);
                    context.Response.ContentType = "text/plain";
                    context.Response.ContentLength64 = bytes.Length;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            }
            catch (Exception) when (!listener.IsListening)
            {
                // Stopped by the test.
            }
        }

        /// <summary>
        /// Composes the command as the program does, runs it and waits for the one answer it gives
        /// the user. The confirmation is declined, so no browser is opened.
        /// </summary>
        private static async Task<UserDouble> RunCheckAsync(string latestReleasedVersionUrl)
        {
            // The setting is shared across the process, so finally restores the earlier URL even
            // when an assertion fails.
            var savedUrl = Settings.Default.LatestReleasedVersionUrl;
            Settings.Default.LatestReleasedVersionUrl = latestReleasedVersionUrl;
            try
            {
                var user = new UserDouble();
                // DisableSilentRejection makes composition throw on an unsatisfied import instead
                // of dropping the part.
                using (var container = new CompositionContainer(
                           new TypeCatalog(typeof(CheckForUpdateCommand), typeof(VisitWebsiteCommand)),
                           CompositionOptions.DisableSilentRejection))
                {
                    // One double is registered for all three contracts, so whichever the command
                    // calls records the outcome.
                    container.ComposeExportedValue<IErrorReporter>(user);
                    container.ComposeExportedValue<IUserConfirmationService>(user);
                    container.ComposeExportedValue<IUserMessageService>(user);

                    ICommand command = container.GetExportedValue<CheckForUpdateCommand>();
                    command.Execute(null);

                    // The answer may come after Execute returns, so the test waits for the
                    // double's signal for at most 30 seconds.
                    var finished = await Task.WhenAny(user.Answered.Task, Task.Delay(TimeSpan.FromSeconds(30)));
                    Assert.True(finished == user.Answered.Task, "The update check gave the user no answer.");
                }
                return user;
            }
            finally
            {
                Settings.Default.LatestReleasedVersionUrl = savedUrl;
            }
        }

        /// <summary>
        /// Port 0 lets the operating system pick a free loopback port, which is read and then
        /// released for the caller.
        /// </summary>
        private static int GetFreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private class UserDouble : IErrorReporter, IUserConfirmationService, IUserMessageService
        {
            /// <summary>
            /// Only the first answer completes it, but later answers still overwrite Outcome, Text
            /// and Exception.
            /// </summary>
            public TaskCompletionSource<bool> Answered { get; } = new TaskCompletionSource<bool>();

            public string Outcome { get; private set; }

            public string Text { get; private set; }

            public Exception Exception { get; private set; }

            public void ReportProblem(string message) => Answer(nameof(ReportProblem), message, null);

            public void ReportProblem(string message, Exception exception) => Answer(nameof(ReportProblem), message, exception);

            public bool Confirm(string message) => Answer(nameof(Confirm), message, null);

            public bool Confirm(string message, string caption) => Answer(nameof(Confirm), message, null);

            public bool NotifyWithCancel(string message) => Answer(nameof(NotifyWithCancel), message, null);

            public void ShowMessage(string message) => Answer(nameof(ShowMessage), message, null);

            private bool Answer(string outcome, string text, Exception exception)
            {
                Outcome = outcome;
                Text = text;
                Exception = exception;
                Answered.TrySetResult(true);
                // Returning false declines every Confirm and NotifyWithCancel call.
                return false;
            }
        }
    }
}
