using System.ComponentModel.Composition;
using System.Windows;

namespace Cyteno.Emaroo
{
    // SKELETON: to be written for real
    [Export(typeof(MainWindow))]
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
