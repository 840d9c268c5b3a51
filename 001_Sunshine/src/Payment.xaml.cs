/*
 * Shows the choice of payment methods and sends the user to the chosen method's menu. LoadPayments
 * sets the localized labels and hides all five tiles. It then takes the allowed methods for the
 * selected menu from MainWindow._fileControl, copies that list, and drops cash when the validator
 * is off or the cash device is disconnected. With one method left it opens that method's menu
 * directly. With two to five it sizes the nine grid columns and places the tiles in list order.
 * SelectPayment handles a tile click by reading the tile's Tag as a PAYMENT value and opening the
 * matching menu.
 */
using Sunshine.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Xml.Linq;

namespace Sunshine
{
    /// <summary>
    /// Logica di interazione per Payment.xaml
    /// </summary>
    public partial class Payment : Page
    {
        /// <summary>
        /// Backing field for Payments; after LoadPayments it holds the filtered copy, not the list
        /// stored in MainWindow._fileControl.
        /// </summary>
        List<PAYMENT> _payments;

        public Payment()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Methods offered on the last load, in the order the tiles were placed.
        /// </summary>
        public List<PAYMENT> Payments
        {
            get { return _payments; }
            set { _payments = value; }
        }

        /// <summary>
        /// Rebuilds the page on every call, so labels, visibility, columns and the method list all
        /// reflect the current MainWindow state. It needs PaymentType to have at least nine column
        /// definitions, because index 8 is written in every branch for two to five methods.
        /// </summary>
        public void LoadPayments()
        {
            // Texts are reassigned on each load, so a language change in MainWindow._language
            // shows up the next time the page is loaded.
            PaymentInfo.Text = MainWindow._language.PaymentInfo;
            payment1_text.Text = MainWindow._language.Payment1;
            payment2_text.Text = MainWindow._language.Payment2;
            payment3_text.Text = MainWindow._language.Payment3;
            payment4_text.Text = MainWindow._language.Payment4;
            payment5_text.Text = MainWindow._language.Payment5;

            // Every tile and its label is hidden first. Only methods found in the list are made
            // visible below, so a tile shown by an earlier load does not linger.
            Payment1.Visibility = Visibility.Hidden;
            payment1_text.Visibility = Visibility.Hidden;
            Payment2.Visibility = Visibility.Hidden;
            payment2_text.Visibility = Visibility.Hidden;
            Payment3.Visibility = Visibility.Hidden;
            payment3_text.Visibility = Visibility.Hidden;
            Payment4.Visibility = Visibility.Hidden;
            payment4_text.Visibility = Visibility.Hidden;
            Payment5.Visibility = Visibility.Hidden;
            payment5_text.Visibility = Visibility.Hidden;
            ////PAYMENT CHECK
            Payments = new List<PAYMENT>();
            // Separate ifs against the shared selection. If SelectedMenu matches none of them,
            // Payments stays the empty list assigned above. Then no branch below runs, and every
            // tile stays hidden.
            if (MainWindow._helper.SelectedMenu == (int)SELECTED.Funny) Payments = MainWindow._fileControl.Payment_funny;
            if (MainWindow._helper.SelectedMenu == (int)SELECTED.Biometric) Payments = MainWindow._fileControl.Payment_bio;
            if (MainWindow._helper.SelectedMenu == (int)SELECTED.Phone) Payments = MainWindow._fileControl.Payment_phone;
            if (MainWindow._helper.SelectedMenu == (int)SELECTED.Popcorn) Payments = MainWindow._fileControl.Payment_funny;
            if (MainWindow._helper.SelectedMenu == (int)SELECTED.Fotoroll) Payments = MainWindow._fileControl.Payment_fotoroll;

            // A copy, so that removing cash below leaves the configured list whole for later loads.
            Payments = new List<PAYMENT>(Payments);
            //Rimuovo pagamento contanti se il validatore è disabilitato
            if (MainWindow._fileControl.ValidatorActive == false) Payments.Remove(PAYMENT.CASH);
            // Cash is dropped only when a cash object exists and reports Connected as false. A
            // null _cash leaves the list as the validator check left it.
            if (MainWindow._cash != null) { if (MainWindow._cash.Connected == false) Payments.Remove(PAYMENT.CASH); }
            ////SKIP DA UNO
            if (Payments.Count() == 1)
            {
                // Exactly one method remains, so the choice screen is skipped and that method's
                // menu is opened directly. A value matching none of these five opens nothing.
                if (Payments[0] == PAYMENT.CASH) MainWindow._helper.Open(MENU.CASH);
                if (Payments[0] == PAYMENT.BARCODE) MainWindow._helper.Open(MENU.BARCODE);
                if (Payments[0] == PAYMENT.CREDIT_CARD) MainWindow._helper.Open(MENU.CREDIT_CARD);
                if (Payments[0] == PAYMENT.FREEPASS) MainWindow._helper.Open(MENU.FREEPASS);
                if (Payments[0] == PAYMENT.GATEWAY) MainWindow._helper.Open(MENU.GATEWAY);
                // The selection is recorded after Open has been called, and then the helper's
                // Navigator is popped.
                MainWindow._helper.SelectedPayment = Payments[0];
                MainWindow._helper.Navigator.Pop();
            }
            else
            {
                // The column layouts below centre the tiles. Each branch gives 25 stars to the
                // columns that will hold tiles and 5 stars to the gaps and margins. The count
                // decides how many outer 5-star columns are left over on each side.
                if (Payments.Count() == 2)
                {
                    // The two tiles go to columns 3 and 5.
                    int ct = 3;

                    // Widths 5,5,5,25,5,25,5,5,5 sum to 85 stars. Each tile column gets about 29%
                    // of the width, with 15 stars of margin on each side.
                    PaymentType.ColumnDefinitions[0].Width = new GridLength(5, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[1].Width = new GridLength(5, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[2].Width = new GridLength(5, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[3].Width = new GridLength(25, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[4].Width = new GridLength(5, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[5].Width = new GridLength(25, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[6].Width = new GridLength(5, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[7].Width = new GridLength(5, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[8].Width = new GridLength(5, GridUnitType.Star);


                    // Tiles take slots in list order, not in tile number order. For example,
                    // [BARCODE, CASH] puts Payment2 in column 3 and Payment1 in column 5. Each
                    // placed tile advances the column by 2, skipping the 5-star gap. A duplicate
                    // entry moves the same tile again and leaves an empty slot.
                    foreach (PAYMENT pay in Payments)
                    {

                        // Each method has a fixed tile pair: CASH uses Payment1, BARCODE Payment2,
                        // CREDIT_CARD Payment3, GATEWAY Payment4 and FREEPASS Payment5. The tile
                        // and its label share a column.
                        if (pay == PAYMENT.CASH)
                        {
                            Grid.SetColumn(Payment1, ct);
                            Grid.SetColumn(payment1_text, ct);
                            Payment1.Visibility = Visibility.Visible;
                            payment1_text.Visibility = Visibility.Visible;
                            ct = ct + 2;
                        }
                        if (pay == PAYMENT.BARCODE)
                        {
                            Grid.SetColumn(Payment2, ct);
                            Grid.SetColumn(payment2_text, ct);
                            Payment2.Visibility = Visibility.Visible;
                            payment2_text.Visibility = Visibility.Visible;
                            ct = ct + 2;
                        }
                        if (pay == PAYMENT.CREDIT_CARD)
                        {
                            Grid.SetColumn(Payment3, ct);
                            Grid.SetColumn(payment3_text, ct);
                            Payment3.Visibility = Visibility.Visible;
                            payment3_text.Visibility = Visibility.Visible;
                            ct = ct + 2;
                        }
                        if (pay == PAYMENT.GATEWAY)
                        {
                            Grid.SetColumn(Payment4, ct);
                            Grid.SetColumn(payment4_text, ct);
                            Payment4.Visibility = Visibility.Visible;
                            payment4_text.Visibility = Visibility.Visible;
                            ct = ct + 2;
                        }
                        if (pay == PAYMENT.FREEPASS)
                        {
                            Grid.SetColumn(Payment5, ct);
                            Grid.SetColumn(payment5_text, ct);
                            Payment5.Visibility = Visibility.Visible;
                            payment5_text.Visibility = Visibility.Visible;
                            ct = ct + 2;
                        }
                    }
                }
                // Three tiles go to columns 2, 4 and 6.
                if (Payments.Count() == 3)
                {
                    int qz = 2;
                    // Widths 5,5,25,5,25,5,25,5,5 sum to 105 stars, leaving 10 stars of margin on
                    // each side of the three tiles.
                    PaymentType.ColumnDefinitions[0].Width = new GridLength(5, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[1].Width = new GridLength(5, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[2].Width = new GridLength(25, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[3].Width = new GridLength(5, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[4].Width = new GridLength(25, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[5].Width = new GridLength(5, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[6].Width = new GridLength(25, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[7].Width = new GridLength(5, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[8].Width = new GridLength(5, GridUnitType.Star);


                    // Same placement rule as the two-tile case, with the column starting at 2: the
                    // first listed method lands in column 2, the second in 4, the third in 6.
                    foreach (PAYMENT pay in Payments)
                    {

                        if (pay == PAYMENT.CASH)
                        {
                            Grid.SetColumn(Payment1, qz);
                            Grid.SetColumn(payment1_text, qz);
                            Payment1.Visibility = Visibility.Visible;
                            payment1_text.Visibility = Visibility.Visible;
                            qz = qz + 2;
                        }
                        if (pay == PAYMENT.BARCODE)
                        {
                            Grid.SetColumn(Payment2, qz);
                            Grid.SetColumn(payment2_text, qz);
                            Payment2.Visibility = Visibility.Visible;
                            payment2_text.Visibility = Visibility.Visible;
                            qz = qz + 2;
                        }
                        if (pay == PAYMENT.CREDIT_CARD)
                        {
                            Grid.SetColumn(Payment3, qz);
                            Grid.SetColumn(payment3_text, qz);
                            Payment3.Visibility = Visibility.Visible;
                            payment3_text.Visibility = Visibility.Visible;
                            qz = qz + 2;
                        }
                        if (pay == PAYMENT.GATEWAY)
                        {
                            Grid.SetColumn(Payment4, qz);
                            Grid.SetColumn(payment4_text, qz);
                            Payment4.Visibility = Visibility.Visible;
                            payment4_text.Visibility = Visibility.Visible;
                            qz = qz + 2;
                        }
                        if (pay == PAYMENT.FREEPASS)
                        {
                            Grid.SetColumn(Payment5, qz);
                            Grid.SetColumn(payment5_text, qz);
                            Payment5.Visibility = Visibility.Visible;
                            payment5_text.Visibility = Visibility.Visible;
                            qz = qz + 2;
                        }
                    }
                }
                // Four tiles go to columns 1, 3, 5 and 7.
                if (Payments.Count() == 4)
                {
                    int ri = 1;

                    // Widths 5,25,5,25,5,25,5,25,5 sum to 125 stars. Only the outer 5-star columns
                    // 0 and 8 remain as margins.
                    PaymentType.ColumnDefinitions[0].Width = new GridLength(5, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[1].Width = new GridLength(25, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[2].Width = new GridLength(5, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[3].Width = new GridLength(25, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[4].Width = new GridLength(5, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[5].Width = new GridLength(25, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[6].Width = new GridLength(5, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[7].Width = new GridLength(25, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[8].Width = new GridLength(5, GridUnitType.Star);

                    // Same placement rule, starting at column 1 and stepping by 2 up to column 7.
                    foreach (PAYMENT pay in Payments)
                    {

                        if (pay == PAYMENT.CASH)
                        {
                            Grid.SetColumn(Payment1, ri);
                            Grid.SetColumn(payment1_text, ri);
                            Payment1.Visibility = Visibility.Visible;
                            payment1_text.Visibility = Visibility.Visible;
                            ri = ri + 2;
                        }
                        if (pay == PAYMENT.BARCODE)
                        {
                            Grid.SetColumn(Payment2, ri);
                            Grid.SetColumn(payment2_text, ri);
                            Payment2.Visibility = Visibility.Visible;
                            payment2_text.Visibility = Visibility.Visible;
                            ri = ri + 2;
                        }
                        if (pay == PAYMENT.CREDIT_CARD)
                        {
                            Grid.SetColumn(Payment3, ri);
                            Grid.SetColumn(payment3_text, ri);
                            Payment3.Visibility = Visibility.Visible;
                            payment3_text.Visibility = Visibility.Visible;
                            ri = ri + 2;
                        }
                        if (pay == PAYMENT.GATEWAY)
                        {
                            Grid.SetColumn(Payment4, ri);
                            Grid.SetColumn(payment4_text, ri);
                            Payment4.Visibility = Visibility.Visible;
                            payment4_text.Visibility = Visibility.Visible;
                            ri = ri + 2;
                        }
                        if (pay == PAYMENT.FREEPASS)
                        {
                            Grid.SetColumn(Payment5, ri);
                            Grid.SetColumn(payment5_text, ri);
                            Payment5.Visibility = Visibility.Visible;
                            payment5_text.Visibility = Visibility.Visible;
                            ri = ri + 2;
                        }
                    }
                }
                // All five methods use the even columns 0, 2, 4, 6 and 8. There is no outer
                // margin, only the four 5-star gaps between tiles. A count above five matches no
                // branch, so every tile stays hidden.
                if (Payments.Count() == 5)
                {
                    int rr = 0;

                    // Widths alternate 25 and 5 stars, starting and ending with 25, for a total of
                    // 145 stars.
                    PaymentType.ColumnDefinitions[0].Width = new GridLength(25, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[1].Width = new GridLength(5, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[2].Width = new GridLength(25, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[3].Width = new GridLength(5, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[4].Width = new GridLength(25, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[5].Width = new GridLength(5, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[6].Width = new GridLength(25, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[7].Width = new GridLength(5, GridUnitType.Star);
                    PaymentType.ColumnDefinitions[8].Width = new GridLength(25, GridUnitType.Star);

                    // Same placement rule, starting at column 0. The fifth tile lands in column 8,
                    // the last column.
                    foreach (PAYMENT pay in Payments)
                    {

                        if (pay == PAYMENT.CASH)
                        {
                            Grid.SetColumn(Payment1, rr);
                            Grid.SetColumn(payment1_text, rr);
                            Payment1.Visibility = Visibility.Visible;
                            payment1_text.Visibility = Visibility.Visible;
                            rr = rr + 2;
                        }
                        if (pay == PAYMENT.BARCODE)
                        {
                            Grid.SetColumn(Payment2, rr);
                            Grid.SetColumn(payment2_text, rr);
                            Payment2.Visibility = Visibility.Visible;
                            payment2_text.Visibility = Visibility.Visible;
                            rr = rr + 2;
                        }
                        if (pay == PAYMENT.CREDIT_CARD)
                        {
                            Grid.SetColumn(Payment3, rr);
                            Grid.SetColumn(payment3_text, rr);
                            Payment3.Visibility = Visibility.Visible;
                            payment3_text.Visibility = Visibility.Visible;
                            rr = rr + 2;
                        }
                        if (pay == PAYMENT.GATEWAY)
                        {
                            Grid.SetColumn(Payment4, rr);
                            Grid.SetColumn(payment4_text, rr);
                            Payment4.Visibility = Visibility.Visible;
                            payment4_text.Visibility = Visibility.Visible;
                            rr = rr + 2;
                        }
                        if (pay == PAYMENT.FREEPASS)
                        {
                            Grid.SetColumn(Payment5, rr);
                            Grid.SetColumn(payment5_text, rr);
                            Payment5.Visibility = Visibility.Visible;
                            payment5_text.Visibility = Visibility.Visible;
                            rr = rr + 2;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Click handler for the tiles. The sender must be a Grid, or the cast throws. Its Tag must
        /// convert to an integer, or Convert.ToInt32 throws.
        /// </summary>
        private void SelectPayment(object sender, MouseEventArgs e)
        {
            // The Tag is converted to an integer and then to PAYMENT. For example, a Tag holding
            // the number of the CASH value selects cash. An integer that is not a defined PAYMENT
            // value is still stored, but it matches none of the checks below, so no menu opens.
            MainWindow._helper.SelectedPayment = (PAYMENT)Enum.ToObject(typeof(PAYMENT), Convert.ToInt32(((Grid)sender).Tag));

            // Unlike the single-method path in LoadPayments, the selection is stored before the
            // menu opens, and the Navigator is not popped here.
            if (MainWindow._helper.SelectedPayment == PAYMENT.CASH) MainWindow._helper.Open(MENU.CASH);
            if (MainWindow._helper.SelectedPayment == PAYMENT.BARCODE) MainWindow._helper.Open(MENU.BARCODE);
            if (MainWindow._helper.SelectedPayment == PAYMENT.CREDIT_CARD) MainWindow._helper.Open(MENU.CREDIT_CARD);
            if (MainWindow._helper.SelectedPayment == PAYMENT.GATEWAY) MainWindow._helper.Open(MENU.GATEWAY);
            if (MainWindow._helper.SelectedPayment == PAYMENT.FREEPASS) MainWindow._helper.Open(MENU.FREEPASS);
        }
    }
}
