/*
 * Shows a custom action's name, executable path, arguments, working directory and a list of macro
 * name/value pairs through dependency properties that the window's XAML binds to. The caller sets
 * these properties before showing the window. The submit handler closes the window with a true
 * result. Two handlers resize the window as its expandable section opens or closes, switching
 * between a fixed height and a freely resizable one.
 */
using System.Collections.Generic;
using System.Windows;

namespace Cyteno.Emaroo.Dialogs
{
    public partial class CustomActionDebugInfoDialog : Window
    {
        public CustomActionDebugInfoDialog()
        {
            InitializeComponent();
            // The window is its own DataContext, so XAML bindings can reach the dependency
            // properties below by name without a separate view model.
            DataContext = this;
        }

        private void HandleSubmitButtonClicked(object sender, RoutedEventArgs e)
        {
            // On a window opened with ShowDialog, setting DialogResult closes it and makes
            // ShowDialog return true.
            DialogResult = true;
        }

        public static readonly DependencyProperty CustomActionNameProperty = DependencyProperty.Register(nameof(CustomActionName), typeof(string), typeof(CustomActionDebugInfoDialog), new PropertyMetadata(null));
        public string CustomActionName
        {
            get => (string)GetValue(CustomActionNameProperty);
            set => SetValue(CustomActionNameProperty, value);
        }

        public static readonly DependencyProperty ExecutablePathProperty = DependencyProperty.Register(nameof(ExecutablePath), typeof(string), typeof(CustomActionDebugInfoDialog), new PropertyMetadata(null));
        public string ExecutablePath
        {
            get => (string)GetValue(ExecutablePathProperty);
            set => SetValue(ExecutablePathProperty, value);
        }

        public static readonly DependencyProperty ArgumentsProperty = DependencyProperty.Register(nameof(Arguments), typeof(string), typeof(CustomActionDebugInfoDialog), new PropertyMetadata(null));
        public string Arguments
        {
            get => (string)GetValue(ArgumentsProperty);
            set => SetValue(ArgumentsProperty, value);
        }

        public static readonly DependencyProperty WorkingDirectoryProperty = DependencyProperty.Register(nameof(WorkingDirectory), typeof(string), typeof(CustomActionDebugInfoDialog), new PropertyMetadata(null));
        public string WorkingDirectory
        {
            get => (string)GetValue(WorkingDirectoryProperty);
            set => SetValue(WorkingDirectoryProperty, value);
        }

        /// <summary>
        /// This is an array of pairs, not a dictionary, so bindings see the pairs in the order the
        /// caller supplies them. It is null until set.
        /// </summary>
        public static readonly DependencyProperty AllMacrosProperty = DependencyProperty.Register(nameof(AllMacros), typeof(KeyValuePair<string, string>[]), typeof(CustomActionDebugInfoDialog), new PropertyMetadata(null));
        public KeyValuePair<string, string>[] AllMacros
        {
            get => (KeyValuePair<string, string>[])GetValue(AllMacrosProperty);
            set => SetValue(AllMacrosProperty, value);
        }

        private void HandleExpanded(object sender, RoutedEventArgs e)
        {
            // While the section is open, manual sizing with a 500 minimum and an effectively
            // unbounded maximum lets the user resize the window freely.
            SizeToContent = SizeToContent.Manual;
            MinHeight = 500;
            MaxHeight = int.MaxValue;
        }

        private void HandleCollapsed(object sender, RoutedEventArgs e)
        {
            // Sizing goes back to content height, and MinHeight equal to MaxHeight pins the window
            // at 370 so it cannot be resized vertically while collapsed.
            SizeToContent = SizeToContent.Height;
            MinHeight = 370;
            MaxHeight = 370;
        }
    }
}
