/*
 * Declares one MEF-exported IExecutableProvider for each Adobe product release and architecture.
 * Each class has a single member: a parameterless constructor that forwards constants to an
 * Illustrator, InDesign or Photoshop base class. Every constructor passes a RegistryView, a
 * lowercase key spelled like the class name without "ExecutableProvider", and an
 * underscore-prefixed name string. The Illustrator and Photoshop bases also take a version string,
 * while the InDesign base takes none. Classes ending in x86 always pass Registry32 and those
 * ending in x64 always pass Registry64, and both classes of one release pass identical name and
 * version strings. None of these classes adds state, so a MEF container importing
 * IExecutableProvider can build each one on its own through that constructor.
 */
using System.ComponentModel.Composition;
using Microsoft.Win32;

namespace Cyteno.Emaroo.ExecutableProviders.Adobe
{
    // CC 2015
    [Export(typeof (IExecutableProvider))]
    public class IllustratorCC2015x86ExecutableProvider : IllustratorExecutableProvider
    {
        /// <summary>
        /// Registry32 makes the lookup read the 32-bit registry view, so an x86 install is found
        /// even from a 64-bit process. The key must equal the matching MRU provider's key.
        /// </summary>
        public IllustratorCC2015x86ExecutableProvider() : base(RegistryView.Registry32, "illustratorcc2015x86",
            "_Illustrator CC 2015", "19")
        {
        }
    }

    // CC 2015
    [Export(typeof (IExecutableProvider))]
    public class IllustratorCC2015x64ExecutableProvider : IllustratorExecutableProvider
    {
        /// <summary>
        /// This is the x64 twin of the class above, passing the same "_Illustrator CC 2015" and
        /// "19". Only Registry64 and the key suffix "x64" tell the two apart.
        /// </summary>
        public IllustratorCC2015x64ExecutableProvider() : base(RegistryView.Registry64, "illustratorcc2015x64",
            "_Illustrator CC 2015", "19")
        {
        }
    }

    /// <summary>
    /// Export lets a MEF container supply this class wherever IExecutableProvider is imported.
    /// Removing the attribute silently drops the provider from composition, with no compile error.
    /// </summary>
    [Export(typeof (IExecutableProvider))]
    public class IllustratorCC2024x64ExecutableProvider : IllustratorExecutableProvider
    {
        /// <summary>
        /// The key is the class name lowercased with "ExecutableProvider" removed:
        /// IllustratorCC2024x64 becomes "illustratorcc2024x64".
        /// </summary>
        public IllustratorCC2024x64ExecutableProvider() : base(RegistryView.Registry64, "illustratorcc2024x64",
            "_Illustrator CC 2024", "28")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class IllustratorCC2023x64ExecutableProvider : IllustratorExecutableProvider
    {
        /// <summary>
        /// The name string keeps the space and capitals ("_Illustrator CC 2023"), while the key
        /// drops both ("illustratorcc2023x64").
        /// </summary>
        public IllustratorCC2023x64ExecutableProvider() : base(RegistryView.Registry64, "illustratorcc2023x64",
            "_Illustrator CC 2023", "27")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class IllustratorCC2022x64ExecutableProvider : IllustratorExecutableProvider
    {
        /// <summary>
        /// The 2022 x64 class and the 2022 x86 class further down both pass "26". Only the
        /// RegistryView and the key suffix differ.
        /// </summary>
        public IllustratorCC2022x64ExecutableProvider() : base(RegistryView.Registry64, "illustratorcc2022x64",
            "_Illustrator CC 2022", "26")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class IllustratorCC2021x64ExecutableProvider : IllustratorExecutableProvider
    {
        /// <summary>
        /// This is the 2021 release with version "25". The 2021 x86 class passes Registry32 with
        /// these same two strings.
        /// </summary>
        public IllustratorCC2021x64ExecutableProvider() : base(RegistryView.Registry64, "illustratorcc2021x64",
            "_Illustrator CC 2021", "25")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class IllustratorCC2020x64ExecutableProvider : IllustratorExecutableProvider
    {
        /// <summary>
        /// Like every Illustrator class in this file, the version is a bare integer string such as
        /// "24", without the ".0" that the Photoshop classes append.
        /// </summary>
        public IllustratorCC2020x64ExecutableProvider() : base(RegistryView.Registry64, "illustratorcc2020x64",
            "_Illustrator CC 2020", "24")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class IllustratorCC2019x64ExecutableProvider : IllustratorExecutableProvider
    {
        /// <summary>
        /// This is the 2019 release with version "23", also passed by the 2019 x86 class.
        /// </summary>
        public IllustratorCC2019x64ExecutableProvider() : base(RegistryView.Registry64, "illustratorcc2019x64",
            "_Illustrator CC 2019", "23")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class IllustratorCC2018x64ExecutableProvider : IllustratorExecutableProvider
    {
        /// <summary>
        /// This is the 2018 release with version "22". The matching x86 class is declared later in
        /// the file, after the InDesign classes.
        /// </summary>
        public IllustratorCC2018x64ExecutableProvider() : base(RegistryView.Registry64, "illustratorcc2018x64",
            "_Illustrator CC 2018", "22")
        {
        }
    }

    // CC 2017
    [Export(typeof (IExecutableProvider))]
    public class IllustratorCC2017x64ExecutableProvider : IllustratorExecutableProvider
    {
        /// <summary>
        /// This is the 2017 release with version "21", the same string the 2017 x86 class passes.
        /// </summary>
        public IllustratorCC2017x64ExecutableProvider() : base(RegistryView.Registry64, "illustratorcc2017x64",
            "_Illustrator CC 2017", "21")
        {
        }
    }

    /// <summary>
    /// A C# identifier cannot contain a dot, so the class name spells the release "2015_5". The key
    /// copies that spelling, while the name string keeps "2015.5".
    /// </summary>
    [Export(typeof (IExecutableProvider))]
    public class IllustratorCC2015_5x64ExecutableProvider : IllustratorExecutableProvider
    {
        /// <summary>
        /// Version "20" lies between the "19" of the CC 2015 classes and the "21" of the CC 2017
        /// classes.
        /// </summary>
        public IllustratorCC2015_5x64ExecutableProvider() : base(RegistryView.Registry64, "illustratorcc2015_5x64",
            "_Illustrator CC 2015.5", "20")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class IllustratorCC2022x86ExecutableProvider : IllustratorExecutableProvider
    {
        /// <summary>
        /// This is the x86 counterpart of the 2022 x64 class: Registry32 and a key ending in "x86",
        /// with the same "_Illustrator CC 2022" and "26".
        /// </summary>
        public IllustratorCC2022x86ExecutableProvider() : base(RegistryView.Registry32, "illustratorcc2022x86",
            "_Illustrator CC 2022", "26")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class IllustratorCC2021x86ExecutableProvider : IllustratorExecutableProvider
    {
        /// <summary>
        /// This is 2021 x86: Registry32 with "25", matching the 2021 x64 class.
        /// </summary>
        public IllustratorCC2021x86ExecutableProvider() : base(RegistryView.Registry32, "illustratorcc2021x86",
            "_Illustrator CC 2021", "25")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class IllustratorCC2020x86ExecutableProvider : IllustratorExecutableProvider
    {
        /// <summary>
        /// This is 2020 x86: Registry32 with "24", matching the 2020 x64 class.
        /// </summary>
        public IllustratorCC2020x86ExecutableProvider() : base(RegistryView.Registry32, "illustratorcc2020x86",
            "_Illustrator CC 2020", "24")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class IllustratorCC2019x86ExecutableProvider : IllustratorExecutableProvider
    {
        /// <summary>
        /// This is 2019 x86: Registry32, key "illustratorcc2019x86" and version "23".
        /// </summary>
        public IllustratorCC2019x86ExecutableProvider() : base(RegistryView.Registry32, "illustratorcc2019x86",
            "_Illustrator CC 2019", "23")
        {
        }
    }

    /// <summary>
    /// The InDesign classes derive from InDesignExecutableProvider. Its constructor receives three
    /// arguments here (view, key and name string) and no version string.
    /// </summary>
    [Export(typeof (IExecutableProvider))]
    public class InDesignCC2023x64ExecutableProvider : InDesignExecutableProvider
    {
        /// <summary>
        /// Lowercasing turns "InDesign" into "indesign" in the key, giving "indesigncc2023x64" from
        /// the name string "_InDesign CC 2023".
        /// </summary>
        public InDesignCC2023x64ExecutableProvider() : base(RegistryView.Registry64, "indesigncc2023x64",
            "_InDesign CC 2023")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class InDesignCC2022x64ExecutableProvider : InDesignExecutableProvider
    {
        /// <summary>
        /// This is 2022 x64. The 2022 x86 class passes the same "_InDesign CC 2022" with
        /// Registry32.
        /// </summary>
        public InDesignCC2022x64ExecutableProvider() : base(RegistryView.Registry64, "indesigncc2022x64",
            "_InDesign CC 2022")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class InDesignCC2021x64ExecutableProvider : InDesignExecutableProvider
    {
        /// <summary>
        /// This is 2021 x64, reading through the 64-bit registry view.
        /// </summary>
        public InDesignCC2021x64ExecutableProvider() : base(RegistryView.Registry64, "indesigncc2021x64",
            "_InDesign CC 2021")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class InDesignCC2020x64ExecutableProvider : InDesignExecutableProvider
    {
        /// <summary>
        /// This is 2020 x64. Its x86 twin differs only in view and key suffix.
        /// </summary>
        public InDesignCC2020x64ExecutableProvider() : base(RegistryView.Registry64, "indesigncc2020x64",
            "_InDesign CC 2020")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class InDesignCC2019x64ExecutableProvider : InDesignExecutableProvider
    {
        /// <summary>
        /// This is 2019 x64, with the name string "_InDesign CC 2019".
        /// </summary>
        public InDesignCC2019x64ExecutableProvider() : base(RegistryView.Registry64, "indesigncc2019x64",
            "_InDesign CC 2019")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class InDesignCC2018x64ExecutableProvider : InDesignExecutableProvider
    {
        /// <summary>
        /// This is 2018 x64, the oldest InDesign release declared in this file.
        /// </summary>
        public InDesignCC2018x64ExecutableProvider() : base(RegistryView.Registry64, "indesigncc2018x64",
            "_InDesign CC 2018")
        {
        }
    }

    /// <summary>
    /// The InDesign x86 classes mirror the x64 classes above from 2022 down to 2018, changing only
    /// Registry64 to Registry32 and "x64" to "x86" in the key.
    /// </summary>
    [Export(typeof (IExecutableProvider))]
    public class InDesignCC2022x86ExecutableProvider : InDesignExecutableProvider
    {
        /// <summary>
        /// This is 2022 x86: Registry32 with "_InDesign CC 2022".
        /// </summary>
        public InDesignCC2022x86ExecutableProvider() : base(RegistryView.Registry32, "indesigncc2022x86",
            "_InDesign CC 2022")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class InDesignCC2021x86ExecutableProvider : InDesignExecutableProvider
    {
        /// <summary>
        /// This is 2021 x86: Registry32 with "_InDesign CC 2021".
        /// </summary>
        public InDesignCC2021x86ExecutableProvider() : base(RegistryView.Registry32, "indesigncc2021x86",
            "_InDesign CC 2021")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class InDesignCC2020x86ExecutableProvider : InDesignExecutableProvider
    {
        /// <summary>
        /// This is 2020 x86: Registry32 with "_InDesign CC 2020".
        /// </summary>
        public InDesignCC2020x86ExecutableProvider() : base(RegistryView.Registry32, "indesigncc2020x86",
            "_InDesign CC 2020")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class InDesignCC2019x86ExecutableProvider : InDesignExecutableProvider
    {
        /// <summary>
        /// This is 2019 x86: Registry32 with "_InDesign CC 2019".
        /// </summary>
        public InDesignCC2019x86ExecutableProvider() : base(RegistryView.Registry32, "indesigncc2019x86",
            "_InDesign CC 2019")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class InDesignCC2018x86ExecutableProvider : InDesignExecutableProvider
    {
        /// <summary>
        /// This is 2018 x86: Registry32 with "_InDesign CC 2018".
        /// </summary>
        public InDesignCC2018x86ExecutableProvider() : base(RegistryView.Registry32, "indesigncc2018x86",
            "_InDesign CC 2018")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class IllustratorCC2018x86ExecutableProvider : IllustratorExecutableProvider
    {
        /// <summary>
        /// This is 2018 x86: Registry32 and "22", the same version string as the 2018 x64 class.
        /// </summary>
        public IllustratorCC2018x86ExecutableProvider() : base(RegistryView.Registry32, "illustratorcc2018x86",
            "_Illustrator CC 2018", "22")
        {
        }
    }

    // CC 2017
    [Export(typeof (IExecutableProvider))]
    public class IllustratorCC2017x86ExecutableProvider : IllustratorExecutableProvider
    {
        /// <summary>
        /// This is 2017 x86: Registry32 and "21", matching the 2017 x64 class.
        /// </summary>
        public IllustratorCC2017x86ExecutableProvider() : base(RegistryView.Registry32, "illustratorcc2017x86",
            "_Illustrator CC 2017", "21")
        {
        }
    }

    // CC 2015.5
    [Export(typeof (IExecutableProvider))]
    public class IllustratorCC2015_5x86ExecutableProvider : IllustratorExecutableProvider
    {
        /// <summary>
        /// The key "illustratorcc2015_5x86" keeps the underscore, the name string keeps "2015.5",
        /// and the version is "20", as for the x64 class.
        /// </summary>
        public IllustratorCC2015_5x86ExecutableProvider() : base(RegistryView.Registry32, "illustratorcc2015_5x86",
            "_Illustrator CC 2015.5", "20")
        {
        }
    }

    // CC
    [Export(typeof (IExecutableProvider))]
    public class IllustratorCCx64ExecutableProvider : IllustratorExecutableProvider
    {
        /// <summary>
        /// This is the plain CC release without a year: key "illustratorccx64", name string
        /// "_Illustrator CC" and version "17".
        /// </summary>
        public IllustratorCCx64ExecutableProvider() : base(RegistryView.Registry64, "illustratorccx64",
            "_Illustrator CC", "17")
        {
        }
    }

    // CC
    [Export(typeof (IExecutableProvider))]
    public class IllustratorCCx86ExecutableProvider : IllustratorExecutableProvider
    {
        /// <summary>
        /// This is the x86 twin of the plain CC class, also passing "17".
        /// </summary>
        public IllustratorCCx86ExecutableProvider() : base(RegistryView.Registry32, "illustratorccx86",
            "_Illustrator CC", "17")
        {
        }
    }

    // CS6
    [Export(typeof (IExecutableProvider))]
    public class IllustratorCS6x64ExecutableProvider : IllustratorExecutableProvider
    {
        /// <summary>
        /// This is CS6 x64. Its "16" is the lowest Illustrator version string in this file.
        /// </summary>
        public IllustratorCS6x64ExecutableProvider() : base(RegistryView.Registry64, "illustratorcs6x64",
            "_Illustrator CS6", "16")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class IllustratorCS6x86ExecutableProvider : IllustratorExecutableProvider
    {
        /// <summary>
        /// This is CS6 x86: Registry32 with the same "_Illustrator CS6" and "16".
        /// </summary>
        public IllustratorCS6x86ExecutableProvider() : base(RegistryView.Registry32, "illustratorcs6x86",
            "_Illustrator CS6", "16")
        {
        }
    }

    // CC 2015
    [Export(typeof (IExecutableProvider))]
    public class PhotoshopCC2015x64ExecutableProvider : PhotoshopExecutableProvider
    {
        /// <summary>
        /// Photoshop classes pass version strings with a ".0" suffix. CC 2015 uses "90.0" for both
        /// its x64 and x86 classes.
        /// </summary>
        public PhotoshopCC2015x64ExecutableProvider() : base(RegistryView.Registry64, "photoshopcc2015x64",
            "_Photoshop CC 2015", "90.0")
        {
        }
    }

    // CC 2015
    [Export(typeof (IExecutableProvider))]
    public class PhotoshopCC2015x86ExecutableProvider : PhotoshopExecutableProvider
    {
        /// <summary>
        /// This is CC 2015 x86: Registry32 with the same "90.0" as the x64 class above.
        /// </summary>
        public PhotoshopCC2015x86ExecutableProvider() : base(RegistryView.Registry32, "photoshopcc2015x86",
            "_Photoshop CC 2015", "90.0")
        {
        }
    }

    // Photoshop CC 2024
    [Export(typeof(IExecutableProvider))]
    public class PhotoshopCC2024x64ExecutableProvider : PhotoshopExecutableProvider
    {
        /// <summary>
        /// This is 2024 x64. Its "180.0" is the highest Photoshop version string in this file.
        /// </summary>
        public PhotoshopCC2024x64ExecutableProvider() : base(RegistryView.Registry64, "photoshopcc2024x64",
            "_Photoshop CC 2024", "180.0")
        {
        }
    }


    // Photoshop CC 2023
    [Export(typeof(IExecutableProvider))]
    public class PhotoshopCC2023x64ExecutableProvider : PhotoshopExecutableProvider
    {
        /// <summary>
        /// This is 2023 x64 with version "170.0".
        /// </summary>
        public PhotoshopCC2023x64ExecutableProvider() : base(RegistryView.Registry64, "photoshopcc2023x64",
            "_Photoshop CC 2023", "170.0")
        {
        }
    }


    [Export(typeof (IExecutableProvider))]
    public class PhotoshopCC2022x64ExecutableProvider : PhotoshopExecutableProvider
    {
        /// <summary>
        /// This is 2022 x64 with "160.0", which the 2022 x86 class also passes.
        /// </summary>
        public PhotoshopCC2022x64ExecutableProvider() : base(RegistryView.Registry64, "photoshopcc2022x64",
            "_Photoshop CC 2022", "160.0")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class PhotoshopCC2021x64ExecutableProvider : PhotoshopExecutableProvider
    {
        /// <summary>
        /// This is 2021 x64 with "150.0", which the 2021 x86 class also passes.
        /// </summary>
        public PhotoshopCC2021x64ExecutableProvider() : base(RegistryView.Registry64, "photoshopcc2021x64",
            "_Photoshop CC 2021", "150.0")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class PhotoshopCC2020x64ExecutableProvider : PhotoshopExecutableProvider
    {
        /// <summary>
        /// This is 2020 x64 with "140.0".
        /// </summary>
        public PhotoshopCC2020x64ExecutableProvider() : base(RegistryView.Registry64, "photoshopcc2020x64",
            "_Photoshop CC 2020", "140.0")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class PhotoshopCC2019x64ExecutableProvider : PhotoshopExecutableProvider
    {
        /// <summary>
        /// This is 2019 x64 with "130.0".
        /// </summary>
        public PhotoshopCC2019x64ExecutableProvider() : base(RegistryView.Registry64, "photoshopcc2019x64",
            "_Photoshop CC 2019", "130.0")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class PhotoshopCC2018x64ExecutableProvider : PhotoshopExecutableProvider
    {
        /// <summary>
        /// This is 2018 x64 with "120.0".
        /// </summary>
        public PhotoshopCC2018x64ExecutableProvider() : base(RegistryView.Registry64, "photoshopcc2018x64",
            "_Photoshop CC 2018", "120.0")
        {
        }
    }

    // CC 2017
    [Export(typeof (IExecutableProvider))]
    public class PhotoshopCC2017x64ExecutableProvider : PhotoshopExecutableProvider
    {
        /// <summary>
        /// This is 2017 x64 with "110.0".
        /// </summary>
        public PhotoshopCC2017x64ExecutableProvider() : base(RegistryView.Registry64, "photoshopcc2017x64",
            "_Photoshop CC 2017", "110.0")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class PhotoshopCC2015_5x64ExecutableProvider : PhotoshopExecutableProvider
    {
        /// <summary>
        /// The key uses "2015_5" like the class name, the name string keeps "2015.5", and the
        /// version is "100.0".
        /// </summary>
        public PhotoshopCC2015_5x64ExecutableProvider() : base(RegistryView.Registry64, "photoshopcc2015_5x64",
            "_Photoshop CC 2015.5", "100.0")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class PhotoshopCC2022x86ExecutableProvider : PhotoshopExecutableProvider
    {
        /// <summary>
        /// This is 2022 x86: Registry32 with "160.0".
        /// </summary>
        public PhotoshopCC2022x86ExecutableProvider() : base(RegistryView.Registry32, "photoshopcc2022x86",
            "_Photoshop CC 2022", "160.0")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class PhotoshopCC2021x86ExecutableProvider : PhotoshopExecutableProvider
    {
        /// <summary>
        /// This is 2021 x86: Registry32 with "150.0".
        /// </summary>
        public PhotoshopCC2021x86ExecutableProvider() : base(RegistryView.Registry32, "photoshopcc2021x86",
            "_Photoshop CC 2021", "150.0")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class PhotoshopCC2020x86ExecutableProvider : PhotoshopExecutableProvider
    {
        /// <summary>
        /// This is 2020 x86: Registry32 with "140.0".
        /// </summary>
        public PhotoshopCC2020x86ExecutableProvider() : base(RegistryView.Registry32, "photoshopcc2020x86",
            "_Photoshop CC 2020", "140.0")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class PhotoshopCC2019x86ExecutableProvider : PhotoshopExecutableProvider
    {
        /// <summary>
        /// This is 2019 x86: Registry32 with "130.0".
        /// </summary>
        public PhotoshopCC2019x86ExecutableProvider() : base(RegistryView.Registry32, "photoshopcc2019x86",
            "_Photoshop CC 2019", "130.0")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class PhotoshopCC2018x86ExecutableProvider : PhotoshopExecutableProvider
    {
        /// <summary>
        /// This is 2018 x86: Registry32 with "120.0".
        /// </summary>
        public PhotoshopCC2018x86ExecutableProvider() : base(RegistryView.Registry32, "photoshopcc2018x86",
            "_Photoshop CC 2018", "120.0")
        {
        }
    }

    // CC 2017
    [Export(typeof (IExecutableProvider))]
    public class PhotoshopCC2017x86ExecutableProvider : PhotoshopExecutableProvider
    {
        /// <summary>
        /// This is 2017 x86: Registry32 with "110.0".
        /// </summary>
        public PhotoshopCC2017x86ExecutableProvider() : base(RegistryView.Registry32, "photoshopcc2017x86",
            "_Photoshop CC 2017", "110.0")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class PhotoshopCC2015_5x86ExecutableProvider : PhotoshopExecutableProvider
    {
        /// <summary>
        /// This is 2015.5 x86: Registry32, key "photoshopcc2015_5x86" and "100.0".
        /// </summary>
        public PhotoshopCC2015_5x86ExecutableProvider() : base(RegistryView.Registry32, "photoshopcc2015_5x86",
            "_Photoshop CC 2015.5", "100.0")
        {
        }
    }

    /// <summary>
    /// This is the plain CC release: the key "photoshopccx64" and the name string "_Photoshop CC"
    /// carry no year.
    /// </summary>
    [Export(typeof (IExecutableProvider))]
    public class PhotoshopCCx64ExecutableProvider : PhotoshopExecutableProvider
    {
        /// <summary>
        /// The values are set per release, not computed.
        /// </summary>
        public PhotoshopCCx64ExecutableProvider() : base(RegistryView.Registry64, "photoshopccx64", "_Photoshop CC",
            "70.0")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class PhotoshopCCx86ExecutableProvider : PhotoshopExecutableProvider
    {
        /// <summary>
        /// This is CC x86: Registry32 with the same "_Photoshop CC" and "70.0" as the x64 class.
        /// </summary>
        public PhotoshopCCx86ExecutableProvider() : base(RegistryView.Registry32, "photoshopccx86", "_Photoshop CC",
            "70.0")
        {
        }
    }

    [Export(typeof (IExecutableProvider))]
    public class PhotoshopCS6x64ExecutableProvider : PhotoshopExecutableProvider
    {
        /// <summary>
        /// This is CS6 x64. Its "60.0" is the lowest Photoshop version string in this file.
        /// </summary>
        public PhotoshopCS6x64ExecutableProvider() : base(RegistryView.Registry64, "photoshopcs6x64", "_Photoshop CS6",
            "60.0")
        {
        }
    }
}
