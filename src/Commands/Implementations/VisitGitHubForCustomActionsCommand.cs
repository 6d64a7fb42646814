/*
 * Opens a fixed web address in the default browser through the shell; a failure to start is
 * reported instead of thrown. The command is always enabled. MEF fills the ErrorReporter import
 * even though the property is private.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.Commands.Implementations
{
    [Export]
    public class VisitGitHubForCustomActionsCommand : Command
    {
        [Import]
        private Services.IErrorReporter ErrorReporter { get; set; }

        protected override void DoExecute()
        {
            try
            {
                System.Diagnostics.Process.Start("https://custom-actions.example/repository");
            }
            catch (System.Exception exception)
            {
                this.ErrorReporter.ReportProblem("Error opening the default web browser.", exception);
            }
        }

        protected override bool DoCanExecute()
        {
            return true;
        }
    }
}
