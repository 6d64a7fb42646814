/*
 * Declares one MEF-exported IMruProvider for each Adobe product release and architecture. Each
 * class has a single member: a parameterless constructor that passes one lowercase key to an
 * Illustrator, InDesign or Photoshop base class. Unlike the executable providers, these classes
 * pass no registry view, name string or version, so the key alone marks the release and the
 * architecture. Each key is the class name lowercased with "MruProvider" removed, and most of them
 * are the same strings the executable providers pass for the same class name prefix, such as
 * "photoshopcc2018x64".
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Adobe
{
    // CC 2015
    [Export(typeof (IMruProvider))]
    public class IllustratorCC2015x86MruProvider : IllustratorMruProvider
    {
        /// <summary>
        /// Only the key is passed, so "x86" here survives solely as the key's suffix.
        /// </summary>
        public IllustratorCC2015x86MruProvider() : base("illustratorcc2015x86")
        {
        }
    }

    [Export(typeof (IMruProvider))]
    public class IllustratorCC2015x64MruProvider : IllustratorMruProvider
    {
        /// <summary>
        /// This key differs from the one above only in its "x64" suffix.
        /// </summary>
        public IllustratorCC2015x64MruProvider() : base("illustratorcc2015x64")
        {
        }
    }

    /// <summary>
    /// The key has to match the 2024 executable provider.
    /// </summary>
    [Export(typeof (IMruProvider))]
    public class IllustratorCC2024x64MruProvider : IllustratorMruProvider
    {
        /// <summary>
        /// IllustratorCC2024x64 lowercased gives "illustratorcc2024x64".
        /// </summary>
        public IllustratorCC2024x64MruProvider() : base("illustratorcc2024x64")
        {
        }
    }

    [Export(typeof (IMruProvider))]
    public class IllustratorCC2018x64MruProvider : IllustratorMruProvider
    {
        /// <summary>
        /// This is the 2018 x64 key. The 2018 x86 class follows after the InDesign pair.
        /// </summary>
        public IllustratorCC2018x64MruProvider() : base("illustratorcc2018x64")
        {
        }
    }

    // CC 2017
    [Export(typeof (IMruProvider))]
    public class IllustratorCC2017x64MruProvider : IllustratorMruProvider
    {
        /// <summary>
        /// This is the 2017 x64 key, "illustratorcc2017x64".
        /// </summary>
        public IllustratorCC2017x64MruProvider() : base("illustratorcc2017x64")
        {
        }
    }

    // CC 2015.5
    [Export(typeof (IMruProvider))]
    public class IllustratorCC2015_5x64MruProvider : IllustratorMruProvider
    {
        /// <summary>
        /// The key keeps the class name's "2015_5" spelling rather than "2015.5".
        /// </summary>
        public IllustratorCC2015_5x64MruProvider() : base("illustratorcc2015_5x64")
        {
        }
    }

    [Export(typeof (IMruProvider))]
    public class InDesignCC2018x64MruProvider : InDesignMruProvider
    {
        /// <summary>
        /// The InDesign base takes the same single key argument as the Illustrator and Photoshop
        /// bases.
        /// </summary>
        public InDesignCC2018x64MruProvider() : base("indesigncc2018x64")
        {
        }
    }

    [Export(typeof (IMruProvider))]
    public class InDesignCC2018x86MruProvider : InDesignMruProvider
    {
        /// <summary>
        /// This is the x86 twin of the InDesign 2018 class above, differing only in the key suffix.
        /// </summary>
        public InDesignCC2018x86MruProvider() : base("indesigncc2018x86")
        {
        }
    }

    [Export(typeof (IMruProvider))]
    public class IllustratorCC2018x86MruProvider : IllustratorMruProvider
    {
        /// <summary>
        /// This is the 2018 x86 key, "illustratorcc2018x86".
        /// </summary>
        public IllustratorCC2018x86MruProvider() : base("illustratorcc2018x86")
        {
        }
    }

    // CC 2017
    [Export(typeof (IMruProvider))]
    public class IllustratorCC2017x86MruProvider : IllustratorMruProvider
    {
        /// <summary>
        /// This is the 2017 x86 key, "illustratorcc2017x86".
        /// </summary>
        public IllustratorCC2017x86MruProvider() : base("illustratorcc2017x86")
        {
        }
    }

    // CC 2015.5
    [Export(typeof (IMruProvider))]
    public class IllustratorCC2015_5x86MruProvider : IllustratorMruProvider
    {
        /// <summary>
        /// This is the 2015.5 x86 key, again spelled with an underscore.
        /// </summary>
        public IllustratorCC2015_5x86MruProvider() : base("illustratorcc2015_5x86")
        {
        }
    }

    // CC
    [Export(typeof (IMruProvider))]
    public class IllustratorCCx64MruProvider : IllustratorMruProvider
    {
        /// <summary>
        /// The plain CC key carries no year: "illustratorccx64".
        /// </summary>
        public IllustratorCCx64MruProvider() : base("illustratorccx64")
        {
        }
    }

    // CC
    [Export(typeof (IMruProvider))]
    public class IllustratorCCx86MruProvider : IllustratorMruProvider
    {
        /// <summary>
        /// The plain CC x86 key is "illustratorccx86".
        /// </summary>
        public IllustratorCCx86MruProvider() : base("illustratorccx86")
        {
        }
    }

    // CS6
    [Export(typeof (IMruProvider))]
    public class IllustratorCS6x64MruProvider : IllustratorMruProvider
    {
        /// <summary>
        /// The CS6 x64 key is "illustratorcs6x64".
        /// </summary>
        public IllustratorCS6x64MruProvider() : base("illustratorcs6x64")
        {
        }
    }

    // CS6
    [Export(typeof (IMruProvider))]
    public class IllustratorCS6x86MruProvider : IllustratorMruProvider
    {
        /// <summary>
        /// The CS6 x86 key is "illustratorcs6x86".
        /// </summary>
        public IllustratorCS6x86MruProvider() : base("illustratorcs6x86")
        {
        }
    }


    // CC 2015
    [Export(typeof (IMruProvider))]
    public class PhotoshopCC2015x64MruProvider : PhotoshopMruProvider
    {
        /// <summary>
        /// Photoshop keys begin with lowercase "photoshop", as in "photoshopcc2015x64".
        /// </summary>
        public PhotoshopCC2015x64MruProvider() : base("photoshopcc2015x64")
        {
        }
    }

    // CC 2015
    [Export(typeof (IMruProvider))]
    public class PhotoshopCC2015x86MruProvider : PhotoshopMruProvider
    {
        /// <summary>
        /// This is the CC 2015 x86 key, "photoshopcc2015x86".
        /// </summary>
        public PhotoshopCC2015x86MruProvider() : base("photoshopcc2015x86")
        {
        }
    }

    [Export(typeof (IMruProvider))]
    public class PhotoshopCC2024x64MruProvider : PhotoshopMruProvider
    {
        /// <summary>
        /// This is the 2024 x64 key, "photoshopcc2024x64".
        /// </summary>
        public PhotoshopCC2024x64MruProvider() : base("photoshopcc2024x64")
        {
        }
    }

    [Export(typeof (IMruProvider))]
    public class PhotoshopCC2018x64MruProvider : PhotoshopMruProvider
    {
        /// <summary>
        /// This is the 2018 x64 key, "photoshopcc2018x64".
        /// </summary>
        public PhotoshopCC2018x64MruProvider() : base("photoshopcc2018x64")
        {
        }
    }

    // CC 2017
    [Export(typeof (IMruProvider))]
    public class PhotoshopCC2017x64MruProvider : PhotoshopMruProvider
    {
        /// <summary>
        /// This is the 2017 x64 key, "photoshopcc2017x64".
        /// </summary>
        public PhotoshopCC2017x64MruProvider() : base("photoshopcc2017x64")
        {
        }
    }

    // CC 2015.5
    [Export(typeof (IMruProvider))]
    public class PhotoshopCC2015_5x64MruProvider : PhotoshopMruProvider
    {
        /// <summary>
        /// This is the 2015.5 x64 key, using the underscore spelling.
        /// </summary>
        public PhotoshopCC2015_5x64MruProvider() : base("photoshopcc2015_5x64")
        {
        }
    }

    [Export(typeof (IMruProvider))]
    public class PhotoshopCC2018x86MruProvider : PhotoshopMruProvider
    {
        /// <summary>
        /// This is the 2018 x86 key, "photoshopcc2018x86".
        /// </summary>
        public PhotoshopCC2018x86MruProvider() : base("photoshopcc2018x86")
        {
        }
    }

    // CC 2017
    [Export(typeof (IMruProvider))]
    public class PhotoshopCC2017x86MruProvider : PhotoshopMruProvider
    {
        /// <summary>
        /// This is the 2017 x86 key, "photoshopcc2017x86".
        /// </summary>
        public PhotoshopCC2017x86MruProvider() : base("photoshopcc2017x86")
        {
        }
    }

    // CC 2015.5
    [Export(typeof (IMruProvider))]
    public class PhotoshopCC2015_5x86MruProvider : PhotoshopMruProvider
    {
        /// <summary>
        /// This is the 2015.5 x86 key, "photoshopcc2015_5x86".
        /// </summary>
        public PhotoshopCC2015_5x86MruProvider() : base("photoshopcc2015_5x86")
        {
        }
    }

    // CC
    [Export(typeof (IMruProvider))]
    public class PhotoshopCCx86MruProvider : PhotoshopMruProvider
    {
        /// <summary>
        /// The plain CC x86 key is "photoshopccx86", with no year.
        /// </summary>
        public PhotoshopCCx86MruProvider() : base("photoshopccx86")
        {
        }
    }

    // CC
    [Export(typeof (IMruProvider))]
    public class PhotoshopCCx64MruProvider : PhotoshopMruProvider
    {
        /// <summary>
        /// The plain CC x64 key is "photoshopccx64".
        /// </summary>
        public PhotoshopCCx64MruProvider() : base("photoshopccx64")
        {
        }
    }

    // CS6
    [Export(typeof (IMruProvider))]
    public class PhotoshopCS6x64MruProvider : PhotoshopMruProvider
    {
        /// <summary>
        /// The CS6 x64 key is "photoshopcs6x64".
        /// </summary>
        public PhotoshopCS6x64MruProvider() : base("photoshopcs6x64")
        {
        }
    }

    // CS6
    [Export(typeof (IMruProvider))]
    public class PhotoshopCS6x86MruProvider : PhotoshopMruProvider
    {
        /// <summary>
        /// The CS6 x86 key is "photoshopcs6x86".
        /// </summary>
        public PhotoshopCS6x86MruProvider() : base("photoshopcs6x86")
        {
        }
    }
}
