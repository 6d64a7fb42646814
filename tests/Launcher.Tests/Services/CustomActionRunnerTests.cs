/*
 * Checks CustomActionRunner in three areas: when CanRun offers a custom action for a page and its
 * selected item, how Run reports a failure, and how Debug shows the expanded action and starts
 * what the dialog hands back. Every test gets its own temporary folder with an empty tool.exe. The
 * runner is composed from the real runner, availability provider and macro service, with the error
 * reporter and dialog service replaced by recording doubles. Tests then inspect what the doubles
 * collected: the reports after Run, and what the dialog was shown during Debug.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Threading;
using Cyteno.Emaroo.Configuration;
using Cyteno.Emaroo.ExecutableProviders;
using Cyteno.Emaroo.MruProviders;
using Cyteno.Emaroo.Services;
using Cyteno.Emaroo.Services.Macros;
using Cyteno.Emaroo.ViewModels;
using Xunit;

namespace Cyteno.Emaroo.Tests.Services
{
    public class CustomActionRunnerTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance, and xUnit builds one instance per test, so every test gets its
        /// own folder, reporter and dialog.
        /// </summary>
        private readonly string _directory = Path.Combine(Path.GetTempPath(), "CustomActionRunnerTests-" + Guid.NewGuid().ToString("N"));
        private readonly string _executablePath;
        private readonly string _itemPath;
        private readonly RecordingErrorReporter _errorReporter = new RecordingErrorReporter();
        private readonly DebugDialogDouble _debugDialog = new DebugDialogDouble();
        private readonly ICustomActionRunner _runner;

        public CustomActionRunnerTests()
        {
            Directory.CreateDirectory(_directory);
            _executablePath = Path.Combine(_directory, "tool.exe");
            // An empty file is enough, because the tests only need tool.exe to exist.
            File.WriteAllText(_executablePath, string.Empty);
            // The item file is never created; tests set the item's states directly instead.
            _itemPath = Path.Combine(_directory, "document.txt");

            // Composed as the program does, with the two dialog-showing services as doubles.
            var container = new CompositionContainer(
                new TypeCatalog(typeof(CustomActionRunner), typeof(ExecutableAvailabilityProvider), typeof(MacroReplacementService)),
                CompositionOptions.DisableSilentRejection);
            // The doubles go in as exported values under their interfaces, so parts importing
            // those interfaces receive them and the tests can read what they recorded.
            var batch = new CompositionBatch();
            batch.AddExportedValue<IErrorReporter>(_errorReporter);
            batch.AddExportedValue<ICustomActionDialogService>(_debugDialog);
            container.Compose(batch);
            _runner = container.GetExportedValue<ICustomActionRunner>();
        }

        public void Dispose()
        {
            // Deleted recursively, since a test may leave files such as started.txt behind.
            Directory.Delete(_directory, recursive: true);
        }

        /// <summary>
        /// Each row gives the item macro in the arguments, the item kind, the file state, the
        /// directory state, and whether CanRun should allow the action. $(FilePath) passes for an
        /// existing file, hidden or not, and fails for a missing file or a directory item.
        /// $(DirPath) depends only on the directory state, so a missing file in an existing folder
        /// still passes. $(FileOrDirPath) accepts a directory item.
        /// </summary>
        [Theory]
        [InlineData("\"$(FilePath)\"", MruItemKind.File, FileSystemItemState.Exists, FileSystemItemState.Exists, true)]
        [InlineData("\"$(FilePath)\"", MruItemKind.File, FileSystemItemState.ExistsButIsHidden, FileSystemItemState.Exists, true)]
        [InlineData("\"$(FilePath)\"", MruItemKind.File, FileSystemItemState.NotFound, FileSystemItemState.Exists, false)]
        [InlineData("\"$(FilePath)\"", MruItemKind.Directory, FileSystemItemState.DoesNotApply, FileSystemItemState.Exists, false)]
        [InlineData("\"$(DirPath)\"", MruItemKind.File, FileSystemItemState.NotFound, FileSystemItemState.Exists, true)]
        [InlineData("\"$(DirPath)\"", MruItemKind.File, FileSystemItemState.Exists, FileSystemItemState.NotFound, false)]
        [InlineData("\"$(FileOrDirPath)\"", MruItemKind.Directory, FileSystemItemState.DoesNotApply, FileSystemItemState.Exists, true)]
        public void CanRunChecksTheItemMacrosAgainstTheSelectedItem(string arguments, MruItemKind kind, FileSystemItemState fileState, FileSystemItemState directoryState, bool expected)
        {
            var mruItem = new MruItemViewModel(false) { Kind = kind, FullItemPath = _itemPath, FileState = fileState, DirectoryState = directoryState };

            Assert.Equal(expected, _runner.CanRun(CreateAction(_executablePath, arguments), new ExecutableProviderDouble(_executablePath), mruItem));
        }

        [Fact]
        public void CanRunOffersAnActionOnlyForTheItemKindItSupports()
        {
            var provider = new ExecutableProviderDouble(_executablePath);
            var fileItem = new MruItemViewModel(false) { Kind = MruItemKind.File, FullItemPath = _itemPath };
            var directoryItem = new MruItemViewModel(false) { Kind = MruItemKind.Directory, FullItemPath = _directory };
            // The two actions differ only in their supported item kind, so each pair of assertions
            // isolates that setting.
            var directoryAction = CreateAction(_executablePath, "--help");
            directoryAction.SupportedItemKind = CustomActionSupportedItemKind.Directory;
            var fileAction = CreateAction(_executablePath, "--help");
            fileAction.SupportedItemKind = CustomActionSupportedItemKind.File;

            Assert.False(_runner.CanRun(directoryAction, provider, fileItem));
            Assert.True(_runner.CanRun(directoryAction, provider, directoryItem));
            Assert.True(_runner.CanRun(fileAction, provider, fileItem));
            Assert.False(_runner.CanRun(fileAction, provider, directoryItem));
        }

        [Fact]
        public void CanRunWithoutSelectedItemRefusesOnlyActionsThatNeedOne()
        {
            var provider = new ExecutableProviderDouble(_executablePath);

            // With a null item only the arguments decide: either item macro refuses, while plain
            // text passes.
            Assert.False(_runner.CanRun(CreateAction(_executablePath, "\"$(FilePath)\""), provider, null));
            Assert.False(_runner.CanRun(CreateAction(_executablePath, "\"$(DirPath)\""), provider, null));
            Assert.True(_runner.CanRun(CreateAction(_executablePath, "--new-window"), provider, null));
        }

        [Fact]
        public void CanRunRefusesAnActionWhoseExecutableIsMissing()
        {
            var missingExecutablePath = Path.Combine(_directory, "missing.exe");

            // $(ExeFilePath) expands to the provider's executable path. So the same action is
            // refused for missing.exe and offered for the empty tool.exe.
            Assert.False(_runner.CanRun(CreateAction("$(ExeFilePath)", "--help"), new ExecutableProviderDouble(missingExecutablePath), null));
            Assert.True(_runner.CanRun(CreateAction("$(ExeFilePath)", "--help"), new ExecutableProviderDouble(_executablePath), null));
        }

        [Fact]
        public void RunReportsTheProblemWhenTheActionHasNoExecutable()
        {
            var action = CreateAction(string.Empty, "--help");

            Assert.False(_runner.Run(action, new ExecutableProviderDouble(_executablePath), null));

            var report = Assert.Single(_errorReporter.Reports);
            // The expected message names the action by the DisplayName that CreateAction gives it.
            Assert.Equal("Error executing Tool.", report.Message);
            Assert.NotNull(report.Exception);
        }

        [Fact]
        public void RunReportsTheProblemWhenTheExecutableFailsToStart()
        {
            // The action names missing.exe directly rather than through $(ExeFilePath), so the
            // provider's existing tool.exe plays no part.
            var action = CreateAction(Path.Combine(_directory, "missing.exe"), "--help");

            Assert.False(_runner.Run(action, new ExecutableProviderDouble(_executablePath), null));

            // A failed process start surfaces as Win32Exception, which the runner is expected to
            // pass on unchanged in its report.
            Assert.IsType<System.ComponentModel.Win32Exception>(Assert.Single(_errorReporter.Reports).Exception);
        }

        [Fact]
        public void DebugShowsTheExpandedActionAndStartsNothingWhenCancelled()
        {
            _debugDialog.Confirms = false;
            var mruItem = new MruItemViewModel(false) { Kind = MruItemKind.File, FullItemPath = _itemPath };

            // Debug returns false on cancel, and the Assert.Empty below shows that a cancel is not
            // reported as a problem.
            Assert.False(_runner.Debug(CreateAction("$(ExeFilePath)", "\"$(FilePath)\""), new ExecutableProviderDouble(_executablePath), mruItem));

            Assert.Equal(_executablePath, _debugDialog.ShownExecutablePath);
            // The dialog receives the arguments already expanded, with their quotes kept.
            Assert.Equal("\"" + _itemPath + "\"", _debugDialog.ShownArguments);
            Assert.Contains(_debugDialog.ShownMacros, macro => macro.Key == "$(FilePath)" && macro.Value == _itemPath);
            Assert.Empty(_errorReporter.Reports);
        }

        [Fact]
        public void DebugStartsWhatTheUserEditedInTheDialog()
        {
            // The edited executable, arguments and working directory together write a file into
            // the working directory.
            _debugDialog.Confirms = true;
            _debugDialog.EditedExecutablePath = "/bin/sh";
            _debugDialog.EditedArguments = "-c \"echo started > started.txt\"";
            _debugDialog.EditedWorkingDirectory = _directory;

            // The action's own tool.exe and --help never run, because the dialog double swaps in
            // /bin/sh and the command that writes started.txt.
            Assert.True(_runner.Debug(CreateAction(_executablePath, "--help"), new ExecutableProviderDouble(_executablePath), null));

            var startedFilePath = Path.Combine(_directory, "started.txt");
            // Polls every 50 ms, up to 100 times (five seconds), because the started process runs
            // independently of the test.
            for (var i = 0; i < 100 && !File.Exists(startedFilePath); i++)
            {
                Thread.Sleep(50);
            }

            Assert.True(File.Exists(startedFilePath));
            Assert.Empty(_errorReporter.Reports);
        }

        private static CustomActionViewModel CreateAction(string executablePath, string arguments)
        {
            // Only DisplayName, ExecutablePath and Arguments are set; everything else, such as
            // SupportedItemKind, keeps its default unless a test changes it.
            return new CustomActionViewModel(new CustomActionConfiguration { DisplayName = "Tool", ExecutablePath = executablePath, Arguments = arguments });
        }

        /// <summary>
        /// Every value is fixed except the executable path, which is what $(ExeFilePath) is
        /// expected to expand to. It always reports itself Available.
        /// </summary>
        private class ExecutableProviderDouble : IExecutableProvider
        {
            public ExecutableProviderDouble(string executableFullPath)
            {
                ExecutableFullPath = executableFullPath;
            }

            public string Id => "notepad";

            public string RawDisplayName => "_Notepad";

            public string DisplayName => "Notepad";

            public string ExecutableFullPath { get; }

            public string ParameterTemplate => "\"{0}\"";

            public ExecutableAvailability ExecutableAvailability => ExecutableAvailability.Available;
        }

        /// <summary>
        /// Keeps every report in call order. A report given without an exception is stored with
        /// null, so tests can tell which overload was called.
        /// </summary>
        private class RecordingErrorReporter : IErrorReporter
        {
            public List<(string Message, Exception Exception)> Reports { get; } = new List<(string Message, Exception Exception)>();

            public void ReportProblem(string message)
            {
                Reports.Add((message, null));
            }

            public void ReportProblem(string message, Exception exception)
            {
                Reports.Add((message, exception));
            }
        }

        /// <summary>
        /// Stands in for the debug dialog: records what it was shown, then confirms or cancels,
        /// handing back the edits it was given.
        /// </summary>
        private class DebugDialogDouble : ICustomActionDialogService
        {
            public bool Confirms { get; set; }

            public string EditedExecutablePath { get; set; }

            public string EditedArguments { get; set; }

            public string EditedWorkingDirectory { get; set; }

            public string ShownExecutablePath { get; private set; }

            public string ShownArguments { get; private set; }

            public KeyValuePair<string, string>[] ShownMacros { get; private set; }

            public bool Edit(CustomActionViewModel customAction, string title, string productId)
            {
                // None of these tests edits an action, so a call here fails the test with this
                // exception.
                throw new NotSupportedException();
            }

            public bool ShowDebugInfoBeforeRun(string customActionName, ref string executablePath, ref string arguments, ref string workingDirectory, KeyValuePair<string, string>[] allMacros)
            {
                ShownExecutablePath = executablePath;
                ShownArguments = arguments;
                ShownMacros = allMacros;

                // A null edit keeps the runner's value, so a test can change just one of the three
                // values.
                executablePath = EditedExecutablePath ?? executablePath;
                arguments = EditedArguments ?? arguments;
                workingDirectory = EditedWorkingDirectory ?? workingDirectory;
                return Confirms;
            }
        }
    }
}
