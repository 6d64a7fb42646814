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
    public static class TimestampHelper
    {
        public static string GetTimestamp() { throw new System.NotImplementedException(); }
        public static long ToLong(string timestamp) { throw new System.NotImplementedException(); }
        public static string FromLong(long timestamp) { throw new System.NotImplementedException(); }
        public static string GetDisplayTextFromTimestamp(string timestamp) { throw new System.NotImplementedException(); }
        public static bool IsNewer(string existing, string imported) { throw new System.NotImplementedException(); }
    }
}
