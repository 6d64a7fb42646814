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
    public static class VersionHelper
    {
        public static Version GetCurrentVersion() { throw new System.NotImplementedException(); }
        public static Task<Version> GetLatestReleasedVersionAsync() { throw new System.NotImplementedException(); }
        public static decimal GetCurrentVersionAsMajorMinorDecimalValue() { throw new System.NotImplementedException(); }
        public static string GetCurrentVersionAsFullText() { throw new System.NotImplementedException(); }
        public static string GetCurrentVersionAsMajorMinorRevision() { throw new System.NotImplementedException(); }
    }
}
