using System;

namespace Cyteno.Emaroo.ExecutableProviders.Explorer
{
    /// <summary>
    /// Explorer needs no lookup: it is %SYSTEMROOT%\explorer.exe. Its MRU providers read the
    /// 64-bit or the 32-bit registry view, which on a 64-bit OS show the same typed paths, so the
    /// x64 provider serves a 64-bit OS and the x86 provider a 32-bit OS.
    /// </summary>
    public class ExplorerExecutableProvider : ExecutableProvider
    {
        protected ExplorerExecutableProvider(string id, bool isFor64BitOperatingSystem) : base(id, "_Explorer", FileFormatType.Mixed)
        {
            ExecutableFullPath = Environment.ExpandEnvironmentVariables(@"%SYSTEMROOT%\explorer.exe");
            ExecutableAvailability = Environment.Is64BitOperatingSystem == isFor64BitOperatingSystem ? ExecutableAvailability.Available : ExecutableAvailability.NotAvailable;
        }
    }
}
