namespace Cyteno.Emaroo.Services
{
    public interface IApplicationRestartService
    {
        /// <summary>
        /// Starts the program again and ends this instance.
        /// </summary>
        void Restart();
    }
}
