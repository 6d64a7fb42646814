/*
 * Hosts the export confirmation window. The constructor picks an icon bitmap scaling mode from the
 * display's DPI and exposes it as a bindable property, and the export button closes the dialog
 * with a true result.
 */
using System.Windows;
using Cyteno.Emaroo.Helpers;
using System.Windows.Media;

namespace Cyteno.Emaroo.Dialogs
{
    public partial class ExportConfigurationDialog : Window
    {
        public ExportConfigurationDialog()
        {
            InitializeComponent();
            IconScalingMode = DpiHelper.IsRunningOnHighDpiDisplay ? BitmapScalingMode.HighQuality : BitmapScalingMode.NearestNeighbor;
        }

        /// <summary>
        /// Defaults to Unspecified, but the constructor always overwrites it.
        /// </summary>
        public static readonly DependencyProperty IconScalingModeProperty = DependencyProperty.Register(nameof(IconScalingMode), typeof(BitmapScalingMode), typeof(ExportConfigurationDialog), new PropertyMetadata(BitmapScalingMode.Unspecified));
        public BitmapScalingMode IconScalingMode
        {
            get => (BitmapScalingMode)GetValue(IconScalingModeProperty);
            set => SetValue(IconScalingModeProperty, value);
        }

        private void HandleExportButtonClicked(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
