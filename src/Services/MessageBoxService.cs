/*
 * Sends each of its messages through one private Show, which uses the main window as the owner
 * when one exists. ReportProblem with an exception adds that exception's text to the message and
 * then calls the plain overload, so problems appear as OK boxes with the error icon. Confirm and
 * NotifyWithCancel turn the button the user pressed into a bool.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;

namespace Cyteno.Emaroo.Services
{
    /// <summary>
    /// Reports problems, asks for confirmation and shows messages in message boxes owned by the
    /// main window.
    /// </summary>
    [Export(typeof(IErrorReporter))]
    [Export(typeof(IUserConfirmationService))]
    [Export(typeof(IUserMessageService))]
    public class MessageBoxService : IErrorReporter, IUserConfirmationService, IUserMessageService
    {
        private const string _DefaultCaption = "Emaroo";

        public void ReportProblem(string message)
        {
            Show(message, _DefaultCaption, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// The exception's message is shown below the message.
        /// </summary>
        public void ReportProblem(string message, Exception exception)
        {
            if (exception != null)
            {
                // Two newlines leave a blank line between the message and the exception's own
                // text.
                message += Environment.NewLine + Environment.NewLine + exception.Message;
            }

            ReportProblem(message);
        }

        public bool Confirm(string message)
        {
            return Confirm(message, _DefaultCaption);
        }

        public bool Confirm(string message, string caption)
        {
            // Only Yes gives true; any other result gives false.
            return Show(message, caption, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }

        public bool NotifyWithCancel(string message)
        {
            // Only OK gives true; Cancel, or closing the box, gives false.
            return Show(message, _DefaultCaption, MessageBoxButton.OKCancel, MessageBoxImage.Information) == MessageBoxResult.OK;
        }

        public void ShowMessage(string message)
        {
            Show(message, _DefaultCaption, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        private static MessageBoxResult Show(string message, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            // Before the main window exists (e.g. while composing) the box has no owner.
            var owner = Application.Current?.MainWindow;
            if (owner == null)
            {
                return MessageBox.Show(message, caption, button, icon);
            }

            return MessageBox.Show(owner, message, caption, button, icon);
        }
    }
}
