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
    public static class CollectionExtensions
    {
        public static bool RemoveFirst<T>(this IList<T> list, Func<T, bool> predicate) { throw new System.NotImplementedException(); }
        public static bool Contains<T>(this IEnumerable<T> items, Func<T, bool> predicate) { throw new System.NotImplementedException(); }
    }
}
