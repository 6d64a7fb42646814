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
    public static class FileHelper
    {
        public static string ApplicationDataDirectoryPath => throw new System.NotImplementedException();
        public static string VersionIndependentApplicationDataDirectoryPath => throw new System.NotImplementedException();
        public static string MarkerFileRootDirectoryPath => throw new System.NotImplementedException();
        public static void ClearMarkerFileRootDirectory() { throw new System.NotImplementedException(); }
        public static string GetDirectoryPath(string path) { throw new System.NotImplementedException(); }
        public static string GetValidFileName(string name) { throw new System.NotImplementedException(); }
    }
}
