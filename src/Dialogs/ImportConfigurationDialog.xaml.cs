/*
 * Hosts the import confirmation window. It chooses an icon scaling mode from the display's DPI in
 * the constructor, fixes its minimum height once it is first rendered, and closes with a true
 * result when the import button is clicked.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Cyteno.Emaroo.Helpers;

namespace Cyteno.Emaroo.Dialogs
{
    public partial class ImportConfigurationDialog : Window
    {
        public ImportConfigurationDialog()
        {
            InitializeComponent();
            IconScalingMode = DpiHelper.IsRunningOnHighDpiDisplay ? BitmapScalingMode.HighQuality : BitmapScalingMode.NearestNeighbor;
        }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            // ActualHeight is only known after layout, so the height at first render becomes the
            // floor and the user cannot shrink the window below it.
            MinHeight = ActualHeight;
        }

        public static readonly DependencyProperty IconScalingModeProperty = DependencyProperty.Register(nameof(IconScalingMode), typeof(BitmapScalingMode), typeof(ImportConfigurationDialog), new PropertyMetadata(BitmapScalingMode.Unspecified));
        public BitmapScalingMode IconScalingMode
        {
            get => (BitmapScalingMode)GetValue(IconScalingModeProperty);
            set => SetValue(IconScalingModeProperty, value);
        }

        private void HandleImportButtonClicked(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
