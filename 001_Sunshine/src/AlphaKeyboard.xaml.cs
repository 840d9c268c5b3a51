/*
 * Handles a text-entry page: the constructor shows and focuses KeyboardText, TextChangeHandler
 * collapses a second ".com" in the typed text, and pressing Enter hands the text to
 * MainWindow._helper as BioInfoText before opening the camera menu.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Sunshine.Classes;


namespace Sunshine
{
    /// <summary>
    /// Interaction logic for AlphaKeyboard.xaml
    /// </summary>
    public partial class AlphaKeyboard : Page
    {
        public AlphaKeyboard()
        {
            InitializeComponent();

            AlphaSendInfo.Visibility = System.Windows.Visibility.Hidden;
            KeyboardText.Visibility = System.Windows.Visibility.Visible;
            KeyboardText.Focus();

            AlphaInfo.Text = MainWindow._language.AlphaInfo;
        }

        private void TextChangeHandler(object sender, TextChangedEventArgs args)
        {
            // Splitting on ".com" yields one more piece than there are occurrences, so more than
            // two pieces means it was typed at least twice.
            string[] checks = KeyboardText.Text.Split(new string[] { ".com" }, StringSplitOptions.None);

            if (checks.Count() > 2)
            {
                string newText = checks[0].Split(new char[] { '@' })[0] + checks[1];
                KeyboardText.Text = newText + ".com";
                // Puts the caret at the end after replacing the text.
                KeyboardText.SelectionStart = KeyboardText.Text.Length;
            }
        }

        private void Enter(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // BioInfoText must be set before Open so that the camera menu can read it.
                MainWindow._helper.BioInfoText = KeyboardText.Text;
                MainWindow._helper.Open(MENU.CAMERA, false, true, "", false);
                Player.Click();
            }
            // Focus is restored after every key, including Return.
            KeyboardText.Focus();
        }
    }
}
