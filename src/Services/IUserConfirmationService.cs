namespace Cyteno.Emaroo.Services
{
    /// <summary>
    /// Asks the user to confirm or cancel.
    /// </summary>
    public interface IUserConfirmationService
    {
        bool Confirm(string message);

        bool Confirm(string message, string caption);

        /// <summary>
        /// Shows a notice the user can accept or cancel; true when accepted.
        /// </summary>
        bool NotifyWithCancel(string message);
    }
}
