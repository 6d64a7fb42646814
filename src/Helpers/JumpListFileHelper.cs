using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;
using Cyteno.Emaroo.Configuration;
using Cyteno.Emaroo.MruProviders;
using Cyteno.Emaroo.Services.Macros;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Helpers
{
    // SKELETON: to be written for real
    public static class JumpListFileHelper
    {
        public static string AutomaticDestinationsDirectoryPath => throw new System.NotImplementedException();
        public static string CustomDestinationsDirectoryPath => throw new System.NotImplementedException();
        public static string FindApplicationIdFromMarkerFile(string markerFilePath, DateTime earliestModificationDate) { throw new System.NotImplementedException(); }
    }
}
