/*
 * Application object: loads its XAML, copies a list-item setting into a static helper flag, keeps
 * tooltips open once startup runs, and clears a marker directory in the background. Its MainWindow
 * is an import that composition must fill before the window is shown.
 */
using Cyteno.Emaroo.Helpers;
using Cyteno.Emaroo.Properties;
using System.ComponentModel.Composition;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Cyteno.Emaroo
{
    public partial class App
    {
        public App()
        {
            InitializeComponent();

            ObfuscationHelper.ObfuscationEnabled = Settings.Default.ObfuscateListItems;

            this.Startup += (s, e) =>
                {
                    // int.MaxValue milliseconds keeps a tooltip open for about 24.8 days. WPF
                    // accepts one metadata override per type, and Startup fires once.
                    ToolTipService.ShowDurationProperty.OverrideMetadata(typeof(DependencyObject), new FrameworkPropertyMetadata(int.MaxValue));
                };
            // Runs off the UI thread, and any exception is swallowed so that a cleanup failure
            // never reaches the user.
            Task.Factory.StartNew(() => 
            {
                try
                {
                    FileHelper.ClearMarkerFileRootDirectory();
                }
                catch (Exception)
                {
                }
            });
        }

        [Import(typeof(MainWindow))]
        public new System.Windows.Window MainWindow
        {
            get
            {
                return base.MainWindow;
            }
            set
            {
                base.MainWindow = value;
            }
        }
    }
}
