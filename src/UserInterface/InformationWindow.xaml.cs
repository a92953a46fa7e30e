/*
 * Holds a read-only string key/value pair for list entries, and backs a WPF window whose button is
 * wired in its XAML to buttonClose.
 */
using System.Windows;
using System.Windows.Controls;


namespace MeldaLix.userInterface
{
    class ComboItemString
    {

        string _key;
        string _value;

        /// <summary>
        /// Both fields are set only here, so an entry never changes after it is built.
        /// </summary>
        public ComboItemString(string key, string value)
        {
            _key = key;
            _value = value;
        }

        public string key
        {
            get { return _key; }
        }

        public string value
        {
            get { return _value; }
        }

    }

    /// <summary>
    /// Interaction logic for InformationWindow.xaml
    /// </summary>
    public partial class InformationWindow : Window
    {
        public InformationWindow()
        {
            // Builds the button from the XAML and hooks its Click to buttonClose.
            InitializeComponent();
        }
        private void buttonClose(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
