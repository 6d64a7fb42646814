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
    public static class MarkerFileHelper
    {
        public static void AddHideInListMarker(string path, MruItemKind kind) { throw new System.NotImplementedException(); }
        public static bool RemoveHideInListMarker(string path, MruItemKind kind) { throw new System.NotImplementedException(); }
        public static string GetHideInListMarkerFilePath(string path, MruItemKind kind) { throw new System.NotImplementedException(); }
        public static bool CheckHideInListMarkerExists(string path, MruItemKind kind) { throw new System.NotImplementedException(); }
        public static bool CheckAdminRightsMarkerExists(string path, MruItemKind kind) { throw new System.NotImplementedException(); }
    }
}
