/*
 * Shows the localized rule text and a localized accept button. Accepting opens the ALPHA menu when
 * BioKeyboardActive is set, otherwise the CAMERA menu, both with OSK false.
 */
using System.Windows;
using System.Windows.Controls;
using Sunshine.Classes;

namespace Sunshine
{
    /// <summary>
    /// Interaktionslogik für Rule.xaml
    /// </summary>
    public partial class Rule : Page
    {
        public Rule()
        {
            InitializeComponent();

            RuleInfo.Text = MainWindow._language.RuleInfo;

            AcceptButton.Content = MainWindow._language.PaperAccept;
        }

        private void Accept(object o, RoutedEventArgs e)
        {
            if (MainWindow._fileControl.BioKeyboardActive)
                MainWindow._helper.Open(MENU.ALPHA, false, true, OSK: false);
            else
                MainWindow._helper.Open(MENU.CAMERA, true, true, OSK: false);
        }
    }
}
