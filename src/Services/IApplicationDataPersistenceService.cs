/*
 * Holds the application's persistent data and writes it out on Save.
 */
using Cyteno.Emaroo.Configuration;

namespace Cyteno.Emaroo.Services
{
    public interface IApplicationDataPersistenceService
    {
        PersistentApplicationData2 ApplicationData { get; }

        void Save();
    }
}
