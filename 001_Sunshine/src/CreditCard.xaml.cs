/*
 * Takes a card payment on a background thread so the page stays responsive while
 * D10IntegrationApi.D10Operation blocks. Load fills a PaymentRequest whose amount is the helper's
 * Price followed by ".00". A result code of 0 logs the sale and opens the next menu for the
 * selected product. Any other code puts the result description on the page through the Dispatcher.
 * Load returns as soon as the thread starts, so the outcome arrives later.
 */
using System.Windows;
using System.Windows.Controls;
using Sunshine.Classes;
using D10IntegrationLib;
using D10IntegrationLib.Utils;
using System.Threading;

namespace Sunshine
{
    /// <summary>
    /// Interaction logic for CreditCard.xaml
    /// </summary>
    public partial class CreditCard : Page
    {
        public CreditCard()
        {
            InitializeComponent();
        }

        public void Load()
        {
            ContinueWithCard.Text = MainWindow._language.ContinueWithPos;

            Thread thread = new Thread(() =>
            {

                PaymentRequest paymentRequest =
                new PaymentRequest();

                paymentRequest.IslemTipi = "odeme";
                paymentRequest.SatisTipi = "satis";
                paymentRequest.IstekReferansNumarasi = Utilities.GetRandom();
                // For a Price of 25 the amount sent is "25.00".
                paymentRequest.Tutar = MainWindow._helper.Price.ToString() + ".00";

                PaymentResponse OdemeSonuc = D10IntegrationApi.D10Operation(paymentRequest);

                // Only result code 0 counts as paid; every other code goes to the else branch.
                if (OdemeSonuc.Result.ResultCode == 0)
                {
                    Log.Write(LOG_TYPE.CREDIT_CARD, MainWindow._helper.Price.ToString() + MainWindow._fileControl.Currency + ";" + MainWindow._helper.SelectedMenu.ToString());
                    if (MainWindow._helper.SelectedMenu == (int)SELECTED.Funny) MainWindow._helper.Open(Sunshine.Classes.MENU.CAMERA, true, true, "", false);
                    if (MainWindow._helper.SelectedMenu == (int)SELECTED.Biometric) MainWindow._helper.Open(Sunshine.Classes.MENU.RULE, true, true, "", false);
                    if (MainWindow._helper.SelectedMenu == (int)SELECTED.Phone) MainWindow._helper.Open(Sunshine.Classes.MENU.QR, true, true, "", false);
                    // Popcorn is switched to Funny before the camera opens, and the camera's Load
                    // is called directly; the Funny check above has already run, so the camera is
                    // opened once.
                    if (MainWindow._helper.SelectedMenu == (int)SELECTED.Popcorn)
                    {
                        MainWindow._helper.SelectedMenu = (int)SELECTED.Funny;
                        MainWindow._helper.Open(Sunshine.Classes.MENU.CAMERA, true, true, "", false);
                        MainWindow._camera.Load();
                    }
                    if (MainWindow._helper.SelectedMenu == (int)SELECTED.Fotoroll) MainWindow._helper.Open(Sunshine.Classes.MENU.CAMERA, true, true, "", false);
                }
                else
                {
                    // On this worker thread CheckAccess returns false, so the text is set through
                    // the page's Dispatcher.
                    if (!this.CheckAccess()) this.Dispatcher.Invoke(() => ContinueWithCard.Text = OdemeSonuc.Result.ResultDesc);
                    else ContinueWithCard.Text = OdemeSonuc.Result.ResultDesc;
                }

            });
            thread.Start();
        }
    }
}
