/*
 * Retry page whose accept button opens the ALPHA menu when BioKeyboardActive is set, and otherwise
 * returns to the CAMERA menu.
 */
using System.Windows;
using System.Windows.Controls;

namespace Sunshine
{
    /// <summary>
    /// Interaction logic for Invalid.xaml
    /// </summary>
    public partial class Invalid : Page
    {
        public Invalid()
        {
            InitializeComponent();

            AcceptButton.Content = MainWindow._language.InvalidRepeat;
            InvalidInfo.Text = MainWindow._language.InvalidInfo;
        }

        private void Accept(object o, RoutedEventArgs e)
        {
            if (MainWindow._fileControl.BioKeyboardActive) MainWindow._helper.Open(Sunshine.Classes.MENU.ALPHA, false, true, "", false);
            else MainWindow._helper.Open(Sunshine.Classes.MENU.CAMERA, true, true, "", false);
        }
    }
}
