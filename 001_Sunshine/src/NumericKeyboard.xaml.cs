using Rife.Keyboard;
using Sunshine.Classes;
using System.Windows.Controls;
using System.Windows.Input;

namespace Sunshine
{
    /// <summary>
    /// Interaction logic for NumericKeyboard.xaml
    /// </summary>
    public partial class NumericKeyboard : Page
    {
        public NumericKeyboard()
        {
            InitializeComponent();
            Keyboard.KeyboardState = KeyboardState.Numeric;
            BarkodText.Text = "";
            NumericInfo.Text = MainWindow._language.GatewayInfo;
            BarkodText.IsEnabled = true;
            BarkodText.Focus();
        }

        /// <summary>
        /// Runs on every key release but acts only on Return. The box is disabled while the barcode
        /// is checked, so no second check can start before the first one finishes.
        /// </summary>
        public async void Control(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return) return;
            e.Handled = true;
            Player.Click();
            NumericInfo.Text = MainWindow._language.CheckingBarcode;
            BarkodText.IsEnabled = false;

            var result = await MainWindow._helper.CheckBarcode(BarkodText.Text);
            // The message returned by the check is shown, then the box is focused again and
            // cleared for the next entry.
            NumericInfo.Text = result.Item2;
            BarkodText.IsEnabled = true;
            BarkodText.Focus();
            BarkodText.Text = "";
        }
    }
}
