/*
 * Four exported providers that share one executable name and two display strings. They differ only
 * in base class, registry view and id string. RegistryView.Registry64 and Registry32 decide which
 * view of the registry the base class searches, so each x64 and x86 class looks in its own view.
 * Each id string is unique, so every variant can be told apart.
 */
using System.ComponentModel.Composition;
using Microsoft.Win32;

namespace Cyteno.Emaroo.ExecutableProviders.Office
{
    /// <summary>
    /// Excel 2016 in the four variants that Word and PowerPoint 2016 have: the Professional
    /// classes find an MSI install through Common\InstallRoot, the others a click-to-run install.
    /// </summary>
    [Export(typeof(IExecutableProvider))]
    public class Excel2016Professionalx64ExecutableProvider : Office2016ExecutableProvider
    {
        public Excel2016Professionalx64ExecutableProvider() : base(RegistryView.Registry64, "EXCEL.EXE", "Excel", "E_xcel", "excel2016Professionalx64") { }
    }

    [Export(typeof(IExecutableProvider))]
    public class Excel2016Professionalx86ExecutableProvider : Office2016ExecutableProvider
    {
        public Excel2016Professionalx86ExecutableProvider() : base(RegistryView.Registry32, "EXCEL.EXE", "Excel", "E_xcel", "excel2016Professionalx86") { }
    }

    [Export(typeof(IExecutableProvider))]
    public class Excel2016x64ExecutableProvider : Office2016o365ExecutableProvider
    {
        public Excel2016x64ExecutableProvider() : base(RegistryView.Registry64, "EXCEL.EXE", "Excel", "E_xcel", "excel2016x64") { }
    }

    [Export(typeof(IExecutableProvider))]
    public class Excel2016x86ExecutableProvider : Office2016o365ExecutableProvider
    {
        public Excel2016x86ExecutableProvider() : base(RegistryView.Registry32, "EXCEL.EXE", "Excel", "E_xcel", "excel2016x86") { }
    }
}
