/*
 * Runs a page where the customer picks how many papers to buy for the current product mode, and
 * turns that count into a price. LoadPaper sets the three preview images for the mode, resets the
 * count to one and calls Update. SelectPaper, AddPaper and DeletePaper then change the count and
 * call Update again. Update rebuilds the captions and visibility, and writes Helper.Price and
 * Helper.SelectedPaper, which the shared MainWindow helper carries to the next screen. Accept
 * opens payment, except in Popcorn mode with list index 0 and a zero count, where it goes straight
 * to mail or printing.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Sunshine.Classes;

namespace Sunshine
{
    /// <summary>
    /// Логика взаимодействия для Paper.xaml
    /// </summary>
    public partial class Paper : Page
    {
        /// <summary>
        /// Count of units the page works with; Update copies it into Helper.SelectedPaper. In
        /// Biometric mode one unit is shown as four items, and in Popcorn mode with list index 0
        /// the value 0 stands for the free mail option.
        /// </summary>
        private int _paperCount;

        /// <summary>
        /// Sets only the button captions, so the page has no previews, count or price until
        /// LoadPaper is called.
        /// </summary>
        public Paper()
        {
            this.InitializeComponent();
            RejectButton.Content = MainWindow._language.PaperReject;
            AcceptButton.Content = MainWindow._language.PaperAccept;
        }

        /// <summary>
        /// Prepares the page for the mode stored in Helper.SelectedMenu and starts again from one
        /// unit.
        /// </summary>
        public void LoadPaper()
        {
            if(MainWindow._helper.SelectedMenu == (int)SELECTED.Biometric)
            {
                Paper1Image.Source = MainWindow._fileControl.Paper1Bio;
                Paper2Image.Source = MainWindow._fileControl.Paper2Bio;
                Paper3Image.Source = MainWindow._fileControl.Paper3Bio;
            }
            else if(MainWindow._helper.SelectedMenu == (int)SELECTED.Phone)
            {
                Paper1Image.Source = MainWindow._fileControl.Paper1Phone;
                Paper2Image.Source = MainWindow._fileControl.Paper2Phone;
                Paper3Image.Source = MainWindow._fileControl.Paper3Phone;
            }
            else if (MainWindow._helper.SelectedMenu == (int)SELECTED.Fotoroll)
            {
                Paper1Image.Source = MainWindow._fileControl.Paper1Fotoroll;
                Paper2Image.Source = MainWindow._fileControl.Paper2Fotoroll;
                Paper3Image.Source = MainWindow._fileControl.Paper3Fotoroll;
            }
            else
            {
                // Any mode not matched above, Funny and Popcorn included, gets the Funny previews;
                // in Popcorn mode with list index 0, Update later replaces them with the mail
                // layout.
                Paper1Image.Source = MainWindow._fileControl.Paper1Funny;
                Paper2Image.Source = MainWindow._fileControl.Paper2Funny;
                Paper3Image.Source = MainWindow._fileControl.Paper3Funny;
            }
            // Resetting to 1 drops any count left from an earlier visit to this page.
            // SelectedPaper is written before BiometricPriceCalculate runs, and Update runs last,
            // so it reads the prices as they stand after that call.
            _paperCount = 1;
            MainWindow._helper.SelectedPaper = _paperCount;
            MainWindow._helper.BiometricPriceCalculate();
            Update();
        }

        /// <summary>
        /// Handles a click on a preview image, and the clicked element's Tag gives the count.
        /// Convert.ToInt32 turns a missing Tag into 0 and throws FormatException for a Tag that is
        /// not a number; a sender that is not a FrameworkElement throws NullReferenceException.
        /// </summary>
        public void SelectPaper(object sender, System.Windows.Input.MouseEventArgs e)
        {
            _paperCount = Convert.ToInt32((sender as FrameworkElement).Tag);
            // In Popcorn mode with list index 0, the first image is the mail option, so the Tag is
            // lowered by one: a Tag of 1 becomes count 0, which Update shows as free, and a Tag of
            // 2 becomes count 1.
            if (MainWindow._helper.SelectedMenu == (int)SELECTED.Popcorn && MainWindow._camera.FunnyList.SelectedIndex == 0)
                _paperCount--;
            Update();
        }

        /// <summary>
        /// Adds one unit. Update separately disables the add button once the printer's paper count
        /// is reached.
        /// </summary>
        public void AddPaper(object sender, RoutedEventArgs e)
        {
            _paperCount++;
            // Caps the count at MaximumPaper. For example, with a maximum of 10, a count of 10
            // becomes 11 and is set back to 10.
            if (_paperCount >= MainWindow._fileControl.MaximumPaper)
                _paperCount = MainWindow._fileControl.MaximumPaper;
            Update();
        }

        /// <summary>
        /// Lowers the count with a floor of 1. In Popcorn mode the zero (mail) count can therefore
        /// only be reached through SelectPaper, not by deleting.
        /// </summary>
        public void DeletePaper(object sender, RoutedEventArgs e)
        {
            _paperCount--;
            if (_paperCount <= 1)
                _paperCount = 1;
            Update();
        }

        /// <summary>
        /// Goes back through Helper.Back. Update shows this button only in Popcorn mode with a list
        /// index other than 0.
        /// </summary>
        public void Reject(object sender, RoutedEventArgs e)
        {
            MainWindow._helper.Back();
        }

        public void Accept(object sender, RoutedEventArgs e)
        {
            // Reads Helper.SelectedPaper as Update last set it. In Popcorn mode with list index 0,
            // a count of 0 skips the payment screen entirely.
            if(MainWindow._helper.SelectedMenu == (int)SELECTED.Popcorn && MainWindow._camera.FunnyList.SelectedIndex == 0 && MainWindow._helper.SelectedPaper == 0)
            {
                // IsPopcornMail decides whether the zero-price option goes to the mail screen or
                // straight to the printer screen.
                if (MainWindow._fileControl.IsPopcornMail)
                    MainWindow._helper.Open(MENU.MAIL, true, true, "", false);
                else
                    MainWindow._helper.Open(MENU.PRINTER, true, true, "", false);
            }
            else
            {
                // The count is copied again because Update can change _paperCount after its own
                // copy, for example by forcing 2 in Popcorn mode or raising 0 to 1 in Funny mode.
                MainWindow._helper.SelectedPaper = _paperCount;
                MainWindow._helper.Open(MENU.PAYMENT, false, true, "", false);
            }
        }

        /// <summary>
        /// Recomputes the visible layout, the option labels, the total text and Helper.Price for
        /// the current menu and count. The branches are checked in order, so Funny wins
        /// over the Popcorn checks. Each branch writes Price, and the payment step depends on that
        /// value.
        /// </summary>
        public void Update()
        {
            // Reset on every call, because the Popcorn zero-count case below switches this caption
            // to the send-mail text.
            AcceptButton.Content = MainWindow._language.PaperAccept;
            // Copied before any branch below adjusts _paperCount, so the paper check that follows
            // uses the count exactly as the handlers left it.
            MainWindow._helper.SelectedPaper = _paperCount;

            //отображение кнопки добавления бумаги
            // A count equal to the paper left can still be accepted; only adding more is stopped.
            if (MainWindow._helper.SelectedPaper >= MainWindow._fileControl.PrinterPaper)
            {
                // PrinterPaper is compared with the unit count, not with the Biometric item count
                // of four per unit.
                AcceptButton.Visibility = MainWindow._helper.SelectedPaper > MainWindow._fileControl.PrinterPaper ? Visibility.Collapsed : Visibility.Visible;
                AddButton.IsEnabled = false;
            }
            else
            {
                AddButton.IsEnabled = true;
                AcceptButton.Visibility = Visibility.Visible;
            }
            #region SIZES
            //если выбор количества бумаги
            if (MainWindow._helper.SelectedMenu == (int)SELECTED.Funny)
            {
                // A count of 0 or less is raised to 1 because Funny has no free option;
                // SelectedPaper still holds the value copied above until the next Update or
                // Accept.
                if (_paperCount <= 0)
                    _paperCount = 1;
                Paper1Image.Visibility = Visibility.Visible;
                Paper2Image.Visibility = Visibility.Visible;
                Paper3Image.Visibility = Visibility.Visible;

                menu1_text.Visibility = Visibility.Visible;
                menu2_text.Visibility = Visibility.Visible;
                menu3_text.Visibility = Visibility.Visible;

                GridAdditional.Visibility = Visibility.Visible;

                // Reject is hidden in every mode except Popcorn with a list index other than 0.
                RejectButton.Visibility = Visibility.Collapsed;

                TitlePaper.Text = MainWindow._language.SelectionCount;

                // Each label joins the count, the language's Count word, the currency and the tier
                // price with spaces; for example 2, pcs, USD and 150 give "2 pcs USD 150".
                menu1_text.Text = "1" + " " + MainWindow._language.Count + " " + MainWindow._fileControl.Currency + " " +    MainWindow._fileControl.Funny_1_Paper_Price.ToString();
                menu2_text.Text = "2" + " " + MainWindow._language.Count + " " + MainWindow._fileControl.Currency + " " +   MainWindow._fileControl.Funny_2_Paper_Price.ToString();
                menu3_text.Text = "3" + " " + MainWindow._language.Count + " " + MainWindow._fileControl.Currency + " " +   MainWindow._fileControl.Funny_3_Paper_Price.ToString();

                // The first three counts use fixed tier prices from FileControl, each set on its
                // own rather than as a multiple of the one-unit price.
                if (_paperCount == 1)
                {
                    MainWindow._helper.Price = MainWindow._fileControl.Funny_1_Paper_Price;
                    Additional.Text = MainWindow._fileControl.Currency + " " +    MainWindow._fileControl.Funny_1_Paper_Price.ToString();
                    Additional.Visibility = Visibility.Visible;
                }
                else if (_paperCount == 2)
                {
                    MainWindow._helper.Price = MainWindow._fileControl.Funny_2_Paper_Price;
                    Additional.Text = MainWindow._fileControl.Currency + " " +   MainWindow._fileControl.Funny_2_Paper_Price.ToString();
                    Additional.Visibility = Visibility.Visible;
                }
                else if (_paperCount == 3)
                {
                    MainWindow._helper.Price = MainWindow._fileControl.Funny_3_Paper_Price;
                    Additional.Text = MainWindow._fileControl.Currency + " " +   MainWindow._fileControl.Funny_3_Paper_Price.ToString();
                    Additional.Visibility = Visibility.Visible;
                }
                else
                {

                    // Above three units, the price is the third-tier price plus one Additional
                    // price per extra unit. With a third-tier price of 300, an additional price of
                    // 80 and count 5, the loop runs for 4 and 5 and gives 460.
                    int SummPrice = MainWindow._fileControl.Funny_3_Paper_Price;
                    for (int i = 4; i <= _paperCount; i++)
                        SummPrice = SummPrice + MainWindow._fileControl.Funny_Additional_Price;
                    Additional.Text = MainWindow._fileControl.Currency + " " + SummPrice.ToString();
                    Additional.Visibility = Visibility.Visible;
                    MainWindow._helper.Price = SummPrice;
                }

                // Shows the unit count itself; only the Biometric branch scales it.
                PaperCount.Content = _paperCount.ToString() + " " + MainWindow._language.Count;

            }
            //если фанни и не выбор количества бумаги
            else if (MainWindow._helper.SelectedMenu == (int)SELECTED.Popcorn && MainWindow._camera.FunnyList.SelectedIndex != 0)
            {
                // This mode sells one fixed option. The count is forced to 2 but charged at the
                // one-unit Funny price, as the "1+1" label says, so any change the handlers make
                // is undone on the next Update.
                _paperCount = 2;

                Paper1Image.Visibility = Visibility.Collapsed;
                Paper2Image.Visibility = Visibility.Visible;
                Paper3Image.Visibility = Visibility.Collapsed;

                menu1_text.Visibility = Visibility.Collapsed;
                menu2_text.Visibility = Visibility.Visible;
                menu3_text.Visibility = Visibility.Collapsed;

                GridAdditional.Visibility = Visibility.Collapsed;

                RejectButton.Visibility = Visibility.Visible;

                TitlePaper.Text = MainWindow._language.PaperInfo;

                // Only the middle label is visible in this mode, so it alone gets text.
                menu2_text.Text = "1+1" + " " + MainWindow._language.Count + " " + MainWindow._fileControl.Currency + " " +   MainWindow._fileControl.Funny_1_Paper_Price.ToString();

                MainWindow._helper.Price = MainWindow._fileControl.Funny_1_Paper_Price;
            }
            //если последний фанни
            else if (MainWindow._helper.SelectedMenu == (int)SELECTED.Popcorn && MainWindow._camera.FunnyList.SelectedIndex == 0)
            {

                // The previews are reassigned on every Update in this mode. The first becomes the
                // mail image and the next two the one- and two-paper Funny images, so the three
                // positions match counts 0, 1 and 2 after SelectPaper lowers the Tag.
                Paper1Image.Source = MainWindow._fileControl.PaperMailFunny;
                Paper2Image.Source = MainWindow._fileControl.Paper1Funny;
                Paper3Image.Source = MainWindow._fileControl.Paper2Funny;

                Paper1Image.Visibility = Visibility.Visible;
                Paper2Image.Visibility = Visibility.Visible;
                Paper3Image.Visibility = Visibility.Visible;

                menu1_text.Visibility = Visibility.Visible;
                menu2_text.Visibility = Visibility.Visible;
                menu3_text.Visibility = Visibility.Visible;

                GridAdditional.Visibility = Visibility.Visible;

                RejectButton.Visibility = Visibility.Collapsed;

                TitlePaper.Text = MainWindow._language.PaperInfo;

                // The first label carries no price, matching count 0 costing nothing.
                menu1_text.Text = MainWindow._language.PaperInfo2;

                menu2_text.Text = "1" + " " + MainWindow._language.Count + " " + MainWindow._fileControl.Currency + " " +   MainWindow._fileControl.Funny_1_Paper_Price.ToString();
                menu3_text.Text = "2" + " " + MainWindow._language.Count + " " + MainWindow._fileControl.Currency + " " +   MainWindow._fileControl.Funny_2_Paper_Price.ToString();

                AcceptButton.Content = MainWindow._language.PaperAccept;

                // Count 0 sets the price to zero and changes the accept caption to the send-mail
                // text; Accept then opens MAIL or PRINTER instead of PAYMENT.
                if (_paperCount == 0)
                {
                    MainWindow._helper.Price = 0;
                    AcceptButton.Content = MainWindow._language.PaperSendMail;
                    Additional.Text = "";
                    Additional.Visibility = Visibility.Visible;
                }
                else
                if (_paperCount == 1)
                {
                    MainWindow._helper.Price = MainWindow._fileControl.Funny_1_Paper_Price;
                    Additional.Text = MainWindow._fileControl.Currency + " " +    MainWindow._fileControl.Funny_1_Paper_Price.ToString();
                    Additional.Visibility = Visibility.Visible;
                }
                else if (_paperCount == 2)
                {
                    MainWindow._helper.Price =  MainWindow._fileControl.Funny_2_Paper_Price;
                    Additional.Text = MainWindow._fileControl.Currency + " " +   MainWindow._fileControl.Funny_2_Paper_Price.ToString();
                    Additional.Visibility = Visibility.Visible;
                }
                else if (_paperCount == 3)
                {
                    MainWindow._helper.Price =  MainWindow._fileControl.Funny_3_Paper_Price;
                    Additional.Text = MainWindow._fileControl.Currency + " " +   MainWindow._fileControl.Funny_3_Paper_Price.ToString();
                    Additional.Visibility = Visibility.Visible;
                }
                else if (_paperCount > 3)
                {
                    // Uses the same above-three rule as the Funny branch; for example, count 4
                    // adds Funny_Additional_Price once to the third-tier price.
                    int SummPrice =  MainWindow._fileControl.Funny_3_Paper_Price;
                    for(int i=4; i <= _paperCount; i++)
                        SummPrice = SummPrice + MainWindow._fileControl.Funny_Additional_Price;
                    Additional.Text = MainWindow._fileControl.Currency + " " + SummPrice.ToString();
                    Additional.Visibility = Visibility.Visible;
                    MainWindow._helper.Price = SummPrice;
                }
                // Zero or a negative count is labelled with the free text instead of a number.
                if (_paperCount <= 0)
                    PaperCount.Content = MainWindow._language.PaperFree;
                else
                    PaperCount.Content = _paperCount.ToString() + " " + MainWindow._language.Count;
            }
            //если биометрия
            else if (MainWindow._helper.SelectedMenu == (int)SELECTED.Biometric)
            {
                Paper1Image.Visibility = Visibility.Visible;
                Paper2Image.Visibility = Visibility.Visible;
                Paper3Image.Visibility = Visibility.Visible;

                menu1_text.Visibility = Visibility.Visible;
                menu2_text.Visibility = Visibility.Visible;
                menu3_text.Visibility = Visibility.Visible;

                GridAdditional.Visibility = Visibility.Visible;

                RejectButton.Visibility = Visibility.Collapsed;

                TitlePaper.Text = MainWindow._language.SelectionCount;

                // Biometric tiers are labelled 4, 8 and 12 because each unit counts as four items.
                // The prices come from the _Real fields, read here as they stand after LoadPaper's
                // BiometricPriceCalculate call.
                menu1_text.Text = "4" + " " + MainWindow._language.Count + " " + MainWindow._fileControl.Currency + " " +   MainWindow._fileControl.Biometric_1_Paper_Price_Real.ToString();
                menu2_text.Text = "8" + " " + MainWindow._language.Count + " " + MainWindow._fileControl.Currency + " " +   MainWindow._fileControl.Biometric_2_Paper_Price_Real.ToString();
                menu3_text.Text = "12" + " " + MainWindow._language.Count + " " + MainWindow._fileControl.Currency + " " +   MainWindow._fileControl.Biometric_3_Paper_Price_Real.ToString();

                // No floor is applied in this branch. A count below 1 falls to the else branch,
                // where the loop does not run and the third-tier price is charged.
                if (_paperCount == 1)
                {
                    MainWindow._helper.Price = MainWindow._fileControl.Biometric_1_Paper_Price_Real;
                    Additional.Text = MainWindow._fileControl.Currency + " " +    MainWindow._fileControl.Biometric_1_Paper_Price_Real.ToString();
                    Additional.Visibility = Visibility.Visible;
                }
                else if (_paperCount == 2)
                {
                    MainWindow._helper.Price = MainWindow._fileControl.Biometric_2_Paper_Price_Real;
                    Additional.Text = MainWindow._fileControl.Currency + " " +   MainWindow._fileControl.Biometric_2_Paper_Price_Real.ToString();
                    Additional.Visibility = Visibility.Visible;
                }
                else if (_paperCount == 3)
                {
                    MainWindow._helper.Price = MainWindow._fileControl.Biometric_3_Paper_Price_Real;
                    Additional.Text = MainWindow._fileControl.Currency + " " +   MainWindow._fileControl.Biometric_3_Paper_Price_Real.ToString();
                    Additional.Visibility = Visibility.Visible;
                }
                else
                {
                    // For example, a third-tier price of 900, an additional price of 250 and count
                    // 4 give 1150, shown for 16 items.
                    int SummPrice =  MainWindow._fileControl.Biometric_3_Paper_Price_Real;
                    for (int i = 4; i <= _paperCount; i++)
                        SummPrice = SummPrice + MainWindow._fileControl.Biometric_Additional_Price_Real;
                    Additional.Text = MainWindow._fileControl.Currency + " " + SummPrice.ToString();
                    Additional.Visibility = Visibility.Visible;
                    MainWindow._helper.Price = SummPrice;
                }

                // The label shows items, four per unit, so count 3 reads as 12.
                PaperCount.Content = (_paperCount*4).ToString() + " " + MainWindow._language.Count;
            }
            //если наклейка телефона
            else if (MainWindow._helper.SelectedMenu == (int)SELECTED.Phone)
            {
                Paper1Image.Visibility = Visibility.Visible;
                Paper2Image.Visibility = Visibility.Visible;
                Paper3Image.Visibility = Visibility.Visible;

                menu1_text.Visibility = Visibility.Visible;
                menu2_text.Visibility = Visibility.Visible;
                menu3_text.Visibility = Visibility.Visible;

                GridAdditional.Visibility = Visibility.Visible;

                RejectButton.Visibility = Visibility.Collapsed;

                TitlePaper.Text = MainWindow._language.SelectionCount;

                // Phone uses its own price set, with the same structure as Funny: fixed prices for
                // 1, 2 and 3 units, and an added price for each unit above three.
                menu1_text.Text = "1" + " " + MainWindow._language.Count + " " + MainWindow._fileControl.Currency + " " +    MainWindow._fileControl.Phone_1_Paper_Price.ToString();
                menu2_text.Text = "2" + " " + MainWindow._language.Count + " " + MainWindow._fileControl.Currency + " " +   MainWindow._fileControl.Phone_2_Paper_Price.ToString();
                menu3_text.Text = "3" + " " + MainWindow._language.Count + " " + MainWindow._fileControl.Currency + " " +   MainWindow._fileControl.Phone_3_Paper_Price.ToString();

                if (_paperCount == 1)
                {
                    MainWindow._helper.Price = MainWindow._fileControl.Phone_1_Paper_Price;
                    Additional.Text = MainWindow._fileControl.Currency + " " +    MainWindow._fileControl.Phone_1_Paper_Price.ToString();
                    Additional.Visibility = Visibility.Visible;
                }
                else if (_paperCount == 2)
                {
                    MainWindow._helper.Price = MainWindow._fileControl.Phone_2_Paper_Price;
                    Additional.Text = MainWindow._fileControl.Currency + " " +   MainWindow._fileControl.Phone_2_Paper_Price.ToString();
                    Additional.Visibility = Visibility.Visible;
                }
                else if (_paperCount == 3)
                {
                    MainWindow._helper.Price = MainWindow._fileControl.Phone_3_Paper_Price;
                    Additional.Text = MainWindow._fileControl.Currency + " " +   MainWindow._fileControl.Phone_3_Paper_Price.ToString();
                    Additional.Visibility = Visibility.Visible;
                }
                else
                {
                    // The third-tier Phone price plus Phone_Additional_Paper_Price for each unit
                    // above three; count 6 adds it three times.
                    int SummPrice =  MainWindow._fileControl.Phone_3_Paper_Price;
                    for (int i = 4; i <= _paperCount; i++)
                        SummPrice = SummPrice + MainWindow._fileControl.Phone_Additional_Paper_Price;
                    Additional.Text = MainWindow._fileControl.Currency + " " + SummPrice.ToString();
                    Additional.Visibility = Visibility.Visible;
                    MainWindow._helper.Price = SummPrice;
                }

                PaperCount.Content = _paperCount.ToString() + " " + MainWindow._language.Count;

            }
            //если фотоприставка
            else if (MainWindow._helper.SelectedMenu == (int)SELECTED.Fotoroll)
            {
                Paper1Image.Visibility = Visibility.Visible;
                Paper2Image.Visibility = Visibility.Visible;
                Paper3Image.Visibility = Visibility.Visible;

                menu1_text.Visibility = Visibility.Visible;
                menu2_text.Visibility = Visibility.Visible;
                menu3_text.Visibility = Visibility.Visible;

                GridAdditional.Visibility = Visibility.Visible;

                RejectButton.Visibility = Visibility.Collapsed;

                TitlePaper.Text = MainWindow._language.SelectionCount;

                // Fotoroll follows the same tier structure with its own prices.
                menu1_text.Text = "1" + " " + MainWindow._language.Count + " " + MainWindow._fileControl.Currency + " " +    MainWindow._fileControl.Fotoroll_1_Paper_Price.ToString();
                menu2_text.Text = "2" + " " + MainWindow._language.Count + " " + MainWindow._fileControl.Currency + " " +   MainWindow._fileControl.Fotoroll_2_Paper_Price.ToString();
                menu3_text.Text = "3" + " " + MainWindow._language.Count + " " + MainWindow._fileControl.Currency + " " +   MainWindow._fileControl.Fotoroll_3_Paper_Price.ToString();

                if (_paperCount == 1)
                {
                    MainWindow._helper.Price = MainWindow._fileControl.Fotoroll_1_Paper_Price;
                    Additional.Text = MainWindow._fileControl.Currency + " " +    MainWindow._fileControl.Fotoroll_1_Paper_Price.ToString();
                    Additional.Visibility = Visibility.Visible;
                }
                else if (_paperCount == 2)
                {
                    MainWindow._helper.Price = MainWindow._fileControl.Fotoroll_2_Paper_Price;
                    Additional.Text = MainWindow._fileControl.Currency + " " +   MainWindow._fileControl.Fotoroll_2_Paper_Price.ToString();
                    Additional.Visibility = Visibility.Visible;
                }
                else if (_paperCount == 3)
                {
                    MainWindow._helper.Price = MainWindow._fileControl.Fotoroll_3_Paper_Price;
                    Additional.Text = MainWindow._fileControl.Currency + " " +   MainWindow._fileControl.Fotoroll_3_Paper_Price.ToString();
                    Additional.Visibility = Visibility.Visible;
                }
                else
                {
                    // Same rule as the other modes; count 4 adds Fotoroll_Additional_Paper_Price
                    // once to the third-tier price.
                    int SummPrice =  MainWindow._fileControl.Fotoroll_3_Paper_Price;
                    for (int i = 4; i <= _paperCount; i++)
                        SummPrice = SummPrice + MainWindow._fileControl.Fotoroll_Additional_Paper_Price;
                    Additional.Text = MainWindow._fileControl.Currency + " " + SummPrice.ToString();
                    Additional.Visibility = Visibility.Visible;
                    MainWindow._helper.Price = SummPrice;
                }
                
                // Fotoroll is the last case. A SelectedMenu value that matches none of the
                // branches leaves Price and the layout as they were.
                PaperCount.Content = _paperCount.ToString() + " " + MainWindow._language.Count;
            }
            #endregion
        }
    }
}
