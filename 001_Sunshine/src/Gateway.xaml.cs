/*
 * Takes a barcode typed or scanned into a text box and checks it through the shared helper's
 * CheckBarcode. On Return the box is disabled while the check is awaited. The result's second item
 * then becomes the status text, and the box is cleared and enabled again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Sunshine.Classes;

namespace Sunshine
{
    public partial class Gateway : Page
    {
        public Gateway()
        {
            InitializeComponent();
            BarkodTextBox.Text = "";
            GatewayInfo.Text = MainWindow._language.GatewayInfo;
            BarkodTextBox.Focus();
            BarkodTextBox.IsEnabled = true;
            Player.Barkod();
        }

        public void Keyboard(object sender, MouseEventArgs e)
        {
            MainWindow._helper.Open(Sunshine.Classes.MENU.NUMERIC, false,true, "", false);
        }

        private async void Control(object sender, KeyEventArgs e)
        {
            // Other keys are left unhandled, so they reach the text box as input.
            if (!(e.Key == Key.Return)) return;

            e.Handled = true;
            Player.Click();

            GatewayInfo.Text = MainWindow._language.CheckingBarcode;
            BarkodTextBox.IsEnabled = false;

            var result = await MainWindow._helper.CheckBarcode(BarkodTextBox.Text);
            GatewayInfo.Text = result.Item2;
            BarkodTextBox.Text = "";
            BarkodTextBox.IsEnabled = true;
        }
    }
}
