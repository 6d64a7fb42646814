/*
 * Declares the exported Office providers for Word, PowerPoint and Excel from 2007 to 2016, each an
 * MEF IExecutableProvider with its own id. The 2013 and earlier classes derive from
 * OfficeExecutableProvider, whose key embeds the version number text. The 2016 Professional
 * classes derive from Office2016ExecutableProvider and read the shared 16.0 Common InstallRoot,
 * while the other 2016 classes derive from Office2016o365ExecutableProvider. The 2007 classes use
 * only the 32-bit view; every other product and version appears twice, once for the 64-bit view
 * and once for the 32-bit view.
 */
using System.ComponentModel.Composition;
using Microsoft.Win32;

namespace Cyteno.Emaroo.ExecutableProviders.Office
{
    [Export(typeof(IExecutableProvider))]
    public class PowerPoint2016Professionalx64ExecutableProvider : Office2016ExecutableProvider
    {
        /// <summary>
        /// The 2016 Professional base reads the common InstallRoot for every product, so the
        /// product name given here does not pick a different key. Only the executable name
        /// distinguishes PowerPoint from Word.
        /// </summary>
        public PowerPoint2016Professionalx64ExecutableProvider() : base(RegistryView.Registry64, "POWERPNT.EXE", "PowerPoint", "_PowerPoint", "powerpoint2016Professionalx64") { }
    }

    [Export(typeof(IExecutableProvider))]
    public class PowerPoint2016x64ExecutableProvider : Office2016o365ExecutableProvider
    {
        public PowerPoint2016x64ExecutableProvider() : base(RegistryView.Registry64, "POWERPNT.EXE", "PowerPoint", "_PowerPoint", "powerpoint2016x64") { }
    }

    [Export(typeof(IExecutableProvider))]
    public class PowerPoint2016Professionalx86ExecutableProvider : Office2016ExecutableProvider
    {
        /// <summary>
        /// On a 64-bit OS, Registry32 makes the 2016 base map a path under the 64-bit Program Files
        /// folder back to the x86 folder.
        /// </summary>
        public PowerPoint2016Professionalx86ExecutableProvider() : base(RegistryView.Registry32, "POWERPNT.EXE", "PowerPoint", "_PowerPoint", "powerpoint2016Professionalx86") { }
    }

    [Export(typeof(IExecutableProvider))]
    public class PowerPoint2016x86ExecutableProvider : Office2016o365ExecutableProvider
    {
        public PowerPoint2016x86ExecutableProvider() : base(RegistryView.Registry32, "POWERPNT.EXE", "PowerPoint", "_PowerPoint", "powerpoint2016x86") { }
    }

    [Export(typeof(IExecutableProvider))]
    public class Word2016Professionalx64ExecutableProvider : Office2016ExecutableProvider
    {
        public Word2016Professionalx64ExecutableProvider() : base(RegistryView.Registry64, "WINWORD.EXE", "Word", "_Word", "word2016Professionalx64") { }
    }

    [Export(typeof(IExecutableProvider))]
    public class Word2016x64ExecutableProvider : Office2016o365ExecutableProvider
    {
        public Word2016x64ExecutableProvider() : base(RegistryView.Registry64, "WINWORD.EXE", "Word", "_Word", "word2016x64") { }
    }

    /// <summary>
    /// The argument order differs from the 2016 bases: view, version, product, executable, display
    /// name, id.
    /// </summary>
    [Export(typeof(IExecutableProvider))]
    public class Word2013x64ExecutableProvider : OfficeExecutableProvider
    {
        public Word2013x64ExecutableProvider() : base(RegistryView.Registry64, "15.0", "Word", "WINWORD.EXE", "_Word 2013", "word2013x64") { }
    }

    [Export(typeof(IExecutableProvider))]
    public class Word2016Professionalx86ExecutableProvider : Office2016ExecutableProvider
    {
        public Word2016Professionalx86ExecutableProvider() : base(RegistryView.Registry32, "WINWORD.EXE", "Word", "_Word", "word2016Professionalx86") { }
    }

    [Export(typeof(IExecutableProvider))]
    public class Word2016x86ExecutableProvider : Office2016o365ExecutableProvider
    {
        public Word2016x86ExecutableProvider() : base(RegistryView.Registry32, "WINWORD.EXE", "Word", "_Word", "word2016x86") { }
    }

    [Export(typeof(IExecutableProvider))]
    public class Word2013x86ExecutableProvider : OfficeExecutableProvider
    {
        public Word2013x86ExecutableProvider() : base(RegistryView.Registry32, "15.0", "Word", "WINWORD.EXE", "_Word 2013", "word2013x86") { }
    }

    /// <summary>
    /// Version 15.0 and product PowerPoint select
    /// SOFTWARE\Microsoft\Office\15.0\PowerPoint\InstallRoot.
    /// </summary>
    [Export(typeof(IExecutableProvider))]
    public class PowerPoint2013x64ExecutableProvider : OfficeExecutableProvider
    {
        public PowerPoint2013x64ExecutableProvider() : base(RegistryView.Registry64, "15.0", "PowerPoint", "POWERPNT.EXE", "_PowerPoint 2013", "powerpoint2013x64") { }
    }

    [Export(typeof(IExecutableProvider))]
    public class PowerPoint2013x86ExecutableProvider : OfficeExecutableProvider
    {
        public PowerPoint2013x86ExecutableProvider() : base(RegistryView.Registry32, "15.0", "PowerPoint", "POWERPNT.EXE", "_PowerPoint 2013", "powerpoint2013x86") { }
    }

    [Export(typeof(IExecutableProvider))]
    public class Excel2013x64ExecutableProvider : OfficeExecutableProvider
    {
        public Excel2013x64ExecutableProvider() : base(RegistryView.Registry64, "15.0", "Excel", "EXCEL.EXE", "E_xcel 2013", "excel2013x64") { }
    }

    [Export(typeof(IExecutableProvider))]
    public class Excel2013x86ExecutableProvider : OfficeExecutableProvider
    {
        public Excel2013x86ExecutableProvider() : base(RegistryView.Registry32, "15.0", "Excel", "EXCEL.EXE", "E_xcel 2013", "excel2013x86") { }
    }

    /// <summary>
    /// For 2007 only a 32-bit view class exists, so its id carries no x64 or x86 suffix.
    /// </summary>
    [Export(typeof(IExecutableProvider))]
    public class Excel2007ExecutableProvider : OfficeExecutableProvider
    {
        public Excel2007ExecutableProvider() : base(RegistryView.Registry32, "12.0", "Excel", "EXCEL.EXE", "E_xcel 2007", "excel2007") { }
    }

    /// <summary>
    /// Version 14.0 selects the 2010 keys. The x64 and x86 classes share version and product and
    /// differ only in view and id.
    /// </summary>
    [Export(typeof(IExecutableProvider))]
    public class Excel2010x64ExecutableProvider : OfficeExecutableProvider
    {
        public Excel2010x64ExecutableProvider() : base(RegistryView.Registry64, "14.0", "Excel", "EXCEL.EXE", "E_xcel 2010", "excel2010x64") { }
    }

    [Export(typeof(IExecutableProvider))]
    public class Excel2010x86ExecutableProvider : OfficeExecutableProvider
    {
        public Excel2010x86ExecutableProvider() : base(RegistryView.Registry32, "14.0", "Excel", "EXCEL.EXE", "E_xcel 2010", "excel2010x86") { }
    }

    [Export(typeof(IExecutableProvider))]
    public class PowerPoint2007ExecutableProvider : OfficeExecutableProvider
    {
        public PowerPoint2007ExecutableProvider() : base(RegistryView.Registry32, "12.0", "PowerPoint", "POWERPNT.EXE", "_PowerPoint 2007", "powerpoint2007") { }
    }

    [Export(typeof(IExecutableProvider))]
    public class PowerPoint2010x64ExecutableProvider : OfficeExecutableProvider
    {
        public PowerPoint2010x64ExecutableProvider() : base(RegistryView.Registry64, "14.0", "PowerPoint", "POWERPNT.EXE", "_PowerPoint 2010", "powerpoint2010x64") { }
    }

    [Export(typeof(IExecutableProvider))]
    public class PowerPoint2010x86ExecutableProvider : OfficeExecutableProvider
    {
        public PowerPoint2010x86ExecutableProvider() : base(RegistryView.Registry32, "14.0", "PowerPoint", "POWERPNT.EXE", "_PowerPoint 2010", "powerpoint2010x86") { }
    }

    [Export(typeof(IExecutableProvider))]
    public class Word2007ExecutableProvider : OfficeExecutableProvider
    {
        public Word2007ExecutableProvider() : base(RegistryView.Registry32, "12.0", "Word", "WINWORD.EXE", "_Word 2007", "word2007") { }
    }

    [Export(typeof(IExecutableProvider))]
    public class Word2010x64ExecutableProvider : OfficeExecutableProvider
    {
        public Word2010x64ExecutableProvider() : base(RegistryView.Registry64, "14.0", "Word", "WINWORD.EXE", "_Word 2010", "word2010x64") { }
    }

    [Export(typeof(IExecutableProvider))]
    public class Word2010x86ExecutableProvider : OfficeExecutableProvider
    {
        public Word2010x86ExecutableProvider() : base(RegistryView.Registry32, "14.0", "Word", "WINWORD.EXE", "_Word 2010", "word2010x86") { }
    }
}
