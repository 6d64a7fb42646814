/*
 * Shows a text message to the user and returns nothing.
 */
namespace Cyteno.Emaroo.Services
{
    public interface IUserMessageService
    {
        void ShowMessage(string message);
    }
}
