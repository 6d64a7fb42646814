using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Dialogs
{
    /// <summary>
    /// Turns an item's custom indentation into a left margin; other values get none.
    /// </summary>
    public class IndentationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var indentation = (value as ICustomIndentation)?.GetIndentation() ?? 0;
            return new Thickness(indentation, 0, 0, 0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
