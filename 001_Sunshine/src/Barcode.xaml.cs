/*
 * Barcode entry page. Both constructors clear, enable and focus BarkodText and call Player.Barkod,
 * differing only in the prompt shown in Info. Control waits for Return, then sends the text to
 * MainWindow._helper.CheckBarcode and shows the result, while Keyboard opens the numeric menu on a
 * mouse event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Sunshine.Classes;

namespace Sunshine
{
    /// <summary>
    /// Interaction logic for Barcode.xaml
    /// </summary>
    public partial class Barcode : Page
    {
        public Barcode()
        {
            InitializeComponent();
            BarkodText.Text = "";
            Info.Text = MainWindow._language.BarcodeInfo;
            BarkodText.IsEnabled = true;
            BarkodText.Focus();
            Player.Barkod();
        }

        /// <summary>
        /// Same as the parameterless constructor, but Title replaces the language prompt.
        /// </summary>
        public Barcode(string Title)
        {
            InitializeComponent();
            BarkodText.Text = "";
            Info.Text = Title;
            BarkodText.IsEnabled = true;
            BarkodText.Focus();
            Player.Barkod();
        }

        public void Keyboard(object sender, MouseEventArgs e)
        {
            MainWindow._helper.Open(MENU.NUMERIC, false, true, "", false);
        }

        /// <summary>
        /// An async void event handler, so the UI thread keeps running while CheckBarcode is
        /// awaited.
        /// </summary>
        private async void Control(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Marking Return handled stops it from being processed further by the box.
                e.Handled = true;
                Player.Click();
                Info.Text = MainWindow._language.CheckingBarcode;
                // The box stays disabled until the await completes, so no second scan is entered
                // during a check.
                BarkodText.IsEnabled = false;

                var code = await MainWindow._helper.CheckBarcode(BarkodText.Text);

                // Item2 of the result is shown as the message. The box is then re-enabled,
                // focused again and cleared for the next scan.
                Info.Text = code.Item2;

                BarkodText.IsEnabled = true;
                BarkodText.Focus();
                BarkodText.Text = "";              
            }
            else
            {
                // Keys other than Return are left unhandled and reach the text box normally.
                return;
            }
        }
    }
}
