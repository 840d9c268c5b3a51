/*
 * Builds the product-choice page: up to five tiles, each made of a picture, a label and a price,
 * shown or hidden by which products the shared settings enable. The constructor gives every tile
 * its picture from the configured panel image paths. LoadMenu then fills in labels and prices from
 * the shared language and settings objects, hides every tile, and lays out the enabled ones across
 * a seven-column grid whose widths depend on how many are enabled. SelectMenu handles a tile
 * click: it stores the chosen product on the shared helper and opens the next page for that
 * product, checking the connection first for the phone product. LoadMenu resets everything it
 * changes, so it can be run again to refresh the page.
 */
using Sunshine.Classes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Sunshine
{
    public partial class Menu : Page
    {
        /// <summary>
        /// Only sets the tile pictures. Texts, prices, visibility and grid positions are left to
        /// LoadMenu, so the page shows no labels or prices until LoadMenu is called.
        /// </summary>
        public Menu()
        {
            InitializeComponent();

            // Each tile gets its own brush. If one brush were reused and only its ImageSource
            // changed, every tile that shares it would show the last picture set.
            ImageBrush ib = new ImageBrush();
            // The Uri(string) constructor accepts only absolute URIs, so each MainPanel path has
            // to be a full path or URI. A relative value throws here and the page is never built.
            ib.ImageSource = new BitmapImage(new Uri(MainWindow._fileControl.MainPanel1));
            menu_1_fotograf.Background = ib;

            ib = new ImageBrush();
            ib.ImageSource = new BitmapImage(new Uri(MainWindow._fileControl.MainPanel2));
            menu_2_fotograf.Background = ib;

            ib = new ImageBrush();
            ib.ImageSource = new BitmapImage(new Uri(MainWindow._fileControl.MainPanel3));
            menu_3_fotograf.Background = ib;

            ib = new ImageBrush();
            ib.ImageSource = new BitmapImage(new Uri(MainWindow._fileControl.MainPanel4));
            menu_4_fotograf.Background = ib;

            ib = new ImageBrush();
            ib.ImageSource = new BitmapImage(new Uri(MainWindow._fileControl.MainPanel5));
            menu_5_fotograf.Background = ib;
        }

        /// <summary>
        /// Refreshes the whole page from the shared settings and language, in three stages. It
        /// fills the texts, then hides every tile and undoes the solo-layout changes, then builds
        /// the list of enabled products and picks one of five layouts by how many there are. Every
        /// layout rewrites all seven column widths and the column of every tile it shows. A hidden
        /// tile keeps whatever column it had before, which does no harm because it stays collapsed.
        /// </summary>
        public void LoadMenu()
        {
            menu_1_text.Text = MainWindow._language.Menu1;
            menu_2_text.Text = MainWindow._language.Menu2;
            menu_3_text.Text = MainWindow._language.Menu3;
            menu_4_text.Text = MainWindow._language.Menu4;
            menu_5_text.Text = MainWindow._language.Menu5;

            // The price label is the currency, one space, then the configured price. With Currency
            // "X" and a price of 15, the label reads "X 15".
            menu_1_tutar.Text = MainWindow._fileControl.Currency + " " + MainWindow._fileControl.Funny_1_Paper_Price;
            menu_2_tutar.Text = MainWindow._fileControl.Currency + " " + MainWindow._fileControl.Biometric_1_Paper_Price;
            menu_3_tutar.Text = MainWindow._fileControl.Currency + " " + MainWindow._fileControl.Phone_1_Paper_Price;
            // Tile 4 has no price from the settings. Its price line shows the PaperFree text from
            // the language instead.
            menu_4_tutar.Text = MainWindow._language.PaperFree;
            menu_5_tutar.Text = MainWindow._fileControl.Currency + " " + MainWindow._fileControl.Fotoroll_1_Paper_Price;

            // Önce Hepsini Collapse Ediyorum

            menu_1_fotograf.Visibility = Visibility.Collapsed;
            menu_1_tutar.Visibility = Visibility.Collapsed;
            menu_1_text.Visibility = Visibility.Collapsed;
            menu_2_fotograf.Visibility = Visibility.Collapsed;
            menu_2_tutar.Visibility = Visibility.Collapsed;
            menu_2_text.Visibility = Visibility.Collapsed;
            menu_3_fotograf.Visibility = Visibility.Collapsed;
            menu_3_tutar.Visibility = Visibility.Collapsed;
            menu_3_text.Visibility = Visibility.Collapsed;
            menu_4_fotograf.Visibility = Visibility.Collapsed;
            menu_4_tutar.Visibility = Visibility.Collapsed;
            menu_4_text.Visibility = Visibility.Collapsed;
            menu_5_fotograf.Visibility = Visibility.Collapsed;
            menu_5_tutar.Visibility = Visibility.Collapsed;
            menu_5_text.Visibility = Visibility.Collapsed;

            // Product 2's solo layout below moves the frame and changes its picture; both are put
            // back first.
            MainFrame.Margin = new Thickness(0);
            // This is the same path the constructor uses, so product 2 shows its normal picture in
            // every layout except the solo one, which swaps it below.
            menu_2_fotograf.Background = new ImageBrush(new BitmapImage(new Uri(MainWindow._fileControl.MainPanel2)));

            // Buradan Sonra Şasi 5 ayrı durumda açmaya başlıyor

            // Fotoğraflar Parsing
            string activeslide = string.Empty;
            // The tile numbers 1 to 5 added here match the number in the menu_N element names that
            // each layout branch below shows.
            if (MainWindow._fileControl.FunnyActive) activeslide += "1-";
            if (MainWindow._fileControl.BioActive) activeslide += "2-";
            if (MainWindow._fileControl.PhoneActive) activeslide += "3-";
            if (MainWindow._fileControl.PopcornActive) activeslide += "4-";
            if (MainWindow._fileControl.FotorollActive) activeslide += "5-";
            // Each enabled product adds its number and a trailing dash, always in ascending order
            // 1 to 5, so the dash removed here is the last one and the parts come out sorted. With
            // products 1, 3 and 4 enabled the string "1-3-4-" becomes "1-3-4" and splits into "1",
            // "3", "4". This ascending order is also the left-to-right order on screen in every
            // layout below. With no product enabled there are no parts and no layout applies.
            activeslide = activeslide.TrimEnd('-');
            // RemoveEmptyEntries matters when no product is enabled. Splitting the empty string
            // would otherwise give one empty part, the one-product branch would run, and
            // Convert.ToInt32("") would throw a FormatException. With it, the array is empty and
            // no branch runs, so all tiles stay hidden.
            string[] result = activeslide.Split(new[] { '-' }, StringSplitOptions.RemoveEmptyEntries);

            // Durum 1
            if (result.Count() == 1)
            {
                // Default single-tile layout: five equal 20-star columns, plus columns 5 and 6 cut
                // down to 1 pixel. Column 2 is the middle of the five, so a lone tile is centred.
                // The product 2 branch below replaces these widths.
                MainFrame.ColumnDefinitions[0].Width = new GridLength(20, GridUnitType.Star);
                MainFrame.ColumnDefinitions[1].Width = new GridLength(20, GridUnitType.Star);
                MainFrame.ColumnDefinitions[2].Width = new GridLength(20, GridUnitType.Star);
                MainFrame.ColumnDefinitions[3].Width = new GridLength(20, GridUnitType.Star);
                MainFrame.ColumnDefinitions[4].Width = new GridLength(20, GridUnitType.Star);
                MainFrame.ColumnDefinitions[5].Width = new GridLength(1, GridUnitType.Pixel);
                MainFrame.ColumnDefinitions[6].Width = new GridLength(1, GridUnitType.Pixel);

                // In this branch the loop runs exactly once. The checks are plain ifs rather than
                // else-ifs, but each part equals only one number, so only one block acts.
                foreach (string active in result)
                {
                    if (Convert.ToInt32(active) == 1)
                    {
                        // The picture, price and label of a tile are always moved together, so
                        // they share one column and stack in it.
                        Grid.SetColumn(menu_1_fotograf, 2);
                        Grid.SetColumn(menu_1_tutar, 2);
                        Grid.SetColumn(menu_1_text, 2);

                        menu_1_fotograf.Visibility = Visibility.Visible;
                        menu_1_tutar.Visibility = Visibility.Visible;
                        menu_1_text.Visibility = Visibility.Visible;
                    }
                    if (Convert.ToInt32(active) == 2)
                    {
                        // Product 2 alone gets its own layout. The frame is shifted 120 units left
                        // and 30 down, and this margin is cleared back to zero at the start of the
                        // next LoadMenu call.
                        MainFrame.Margin = new Thickness(-120, 30, 0, -30);
                        // Columns 0, 1, 2 and 4 shrink to 1 star each, while column 3 takes 20 of
                        // the 24 star units. Product 2's picture in column 3 therefore fills most
                        // of the width.
                        MainFrame.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Star);
                        MainFrame.ColumnDefinitions[1].Width = new GridLength(1, GridUnitType.Star);
                        MainFrame.ColumnDefinitions[2].Width = new GridLength(1, GridUnitType.Star);
                        MainFrame.ColumnDefinitions[3].Width = new GridLength(20, GridUnitType.Star);
                        MainFrame.ColumnDefinitions[4].Width = new GridLength(1, GridUnitType.Star);
                        MainFrame.ColumnDefinitions[5].Width = new GridLength(1, GridUnitType.Pixel);
                        MainFrame.ColumnDefinitions[6].Width = new GridLength(1, GridUnitType.Pixel);

                        Grid.SetColumn(menu_2_fotograf, 3);
                        Grid.SetColumn(menu_2_tutar, 3);
                        Grid.SetColumn(menu_2_text, 3);

                        ImageBrush imgbrush = new ImageBrush();
                        // The solo picture is looked up under the process's current working
                        // directory, not the configured panel paths. The Images folder must be
                        // reachable from there when the page loads.
                        imgbrush.ImageSource = new BitmapImage(new Uri(System.IO.Path.Combine(Directory.GetCurrentDirectory(), "Images/solo_bg.jpg")));
                        menu_2_fotograf.Background = imgbrush;

                        menu_2_fotograf.Visibility = Visibility.Visible;
                        // In the solo layout only the picture is shown. The price and label of
                        // product 2 stay collapsed.
                        menu_2_tutar.Visibility = Visibility.Collapsed;
                        menu_2_text.Visibility = Visibility.Collapsed;
                    }
                    if (Convert.ToInt32(active) == 3)
                    {
                        Grid.SetColumn(menu_3_fotograf, 2);
                        Grid.SetColumn(menu_3_tutar, 2);
                        Grid.SetColumn(menu_3_text, 2);

                        menu_3_fotograf.Visibility = Visibility.Visible;
                        menu_3_tutar.Visibility = Visibility.Visible;
                        menu_3_text.Visibility = Visibility.Visible;
                    }
                    if (Convert.ToInt32(active) == 4)
                    {
                        Grid.SetColumn(menu_4_fotograf, 2);
                        Grid.SetColumn(menu_4_tutar, 2);
                        Grid.SetColumn(menu_4_text, 2);

                        menu_4_fotograf.Visibility = Visibility.Visible;
                        menu_4_tutar.Visibility = Visibility.Visible;
                        menu_4_text.Visibility = Visibility.Visible;
                    }
                    if (Convert.ToInt32(active) == 5)
                    {
                        Grid.SetColumn(menu_5_fotograf, 2);
                        Grid.SetColumn(menu_5_tutar, 2);
                        Grid.SetColumn(menu_5_text, 2);

                        menu_5_fotograf.Visibility = Visibility.Visible;
                        menu_5_tutar.Visibility = Visibility.Visible;
                        menu_5_text.Visibility = Visibility.Visible;
                    }
                }
            }

            // Durum 2
            if (result.Count() == 2)
            {
                // Two tiles go into columns 2 and 4, and i steps by 2 after each placement. With
                // products 2 and 5 enabled, product 2 lands in column 2 and product 5 in column 4.
                int i = 2;
                // Columns 2 and 4 hold the tiles, at 25 of the 120 star units each. The 5-pixel
                // column 3 is the gap between them, and columns 0, 1, 5 and 6 are padding on both
                // sides.
                MainFrame.ColumnDefinitions[0].Width = new GridLength(25, GridUnitType.Star);
                MainFrame.ColumnDefinitions[1].Width = new GridLength(10, GridUnitType.Star);
                MainFrame.ColumnDefinitions[2].Width = new GridLength(25, GridUnitType.Star);
                MainFrame.ColumnDefinitions[3].Width = new GridLength(5, GridUnitType.Pixel);
                MainFrame.ColumnDefinitions[4].Width = new GridLength(25, GridUnitType.Star);
                MainFrame.ColumnDefinitions[5].Width = new GridLength(10, GridUnitType.Star);
                MainFrame.ColumnDefinitions[6].Width = new GridLength(25, GridUnitType.Star);

                // The parts are in ascending order, so the lower-numbered product always takes the
                // left slot.
                foreach (string active in result)
                {
                    if (Convert.ToInt32(active) == 1)
                    {
                        Grid.SetColumn(menu_1_fotograf, i);
                        Grid.SetColumn(menu_1_tutar, i);
                        Grid.SetColumn(menu_1_text, i);
                        // Adding 2 skips the gap column, so the next tile goes into the next wide
                        // column.
                        i = i + 2;

                        menu_1_fotograf.Visibility = Visibility.Visible;
                        menu_1_tutar.Visibility = Visibility.Visible;
                        menu_1_text.Visibility = Visibility.Visible;
                    }
                    if (Convert.ToInt32(active) == 2)
                    {
                        Grid.SetColumn(menu_2_fotograf, i);
                        Grid.SetColumn(menu_2_tutar, i);
                        Grid.SetColumn(menu_2_text, i);
                        i = i + 2;

                        menu_2_fotograf.Visibility = Visibility.Visible;
                        menu_2_tutar.Visibility = Visibility.Visible;
                        menu_2_text.Visibility = Visibility.Visible;
                    }
                    if (Convert.ToInt32(active) == 3)
                    {
                        Grid.SetColumn(menu_3_fotograf, i);
                        Grid.SetColumn(menu_3_tutar, i);
                        Grid.SetColumn(menu_3_text, i);
                        i = i + 2;

                        menu_3_fotograf.Visibility = Visibility.Visible;
                        menu_3_tutar.Visibility = Visibility.Visible;
                        menu_3_text.Visibility = Visibility.Visible;
                    }
                    if (Convert.ToInt32(active) == 4)
                    {
                        Grid.SetColumn(menu_4_fotograf, i);
                        Grid.SetColumn(menu_4_tutar, i);
                        Grid.SetColumn(menu_4_text, i);
                        i = i + 2;

                        menu_4_fotograf.Visibility = Visibility.Visible;
                        menu_4_tutar.Visibility = Visibility.Visible;
                        menu_4_text.Visibility = Visibility.Visible;
                    }
                    if (Convert.ToInt32(active) == 5)
                    {
                        Grid.SetColumn(menu_5_fotograf, i);
                        Grid.SetColumn(menu_5_tutar, i);
                        Grid.SetColumn(menu_5_text, i);
                        i = i + 2;

                        menu_5_fotograf.Visibility = Visibility.Visible;
                        menu_5_tutar.Visibility = Visibility.Visible;
                        menu_5_text.Visibility = Visibility.Visible;
                    }
                }
            }

            // Durum 3
            if (result.Count() == 3)
            {
                // Three tiles go into columns 1, 3 and 5. Starting at 1 and stepping by 2 lands on
                // each wide tile column in turn and skips the 5-pixel gaps at 2 and 4.
                int i = 1;
                // Five 25-star columns share the width: the tiles use columns 1, 3 and 5, and
                // columns 0 and 6 are equal margins. Columns 2 and 4 are fixed 5-pixel gaps.
                MainFrame.ColumnDefinitions[0].Width = new GridLength(25, GridUnitType.Star);
                MainFrame.ColumnDefinitions[1].Width = new GridLength(25, GridUnitType.Star);
                MainFrame.ColumnDefinitions[2].Width = new GridLength(5, GridUnitType.Pixel);
                MainFrame.ColumnDefinitions[3].Width = new GridLength(25, GridUnitType.Star);
                MainFrame.ColumnDefinitions[4].Width = new GridLength(5, GridUnitType.Pixel);
                MainFrame.ColumnDefinitions[5].Width = new GridLength(25, GridUnitType.Star);
                MainFrame.ColumnDefinitions[6].Width = new GridLength(25, GridUnitType.Star);

                // With products 1, 3 and 4 enabled, product 1 gets column 1, product 3 column 3
                // and product 4 column 5.
                foreach (string active in result)
                {
                    if (Convert.ToInt32(active) == 1)
                    {
                        Grid.SetColumn(menu_1_fotograf, i);
                        Grid.SetColumn(menu_1_tutar, i);
                        Grid.SetColumn(menu_1_text, i);
                        i = i + 2;

                        menu_1_fotograf.Visibility = Visibility.Visible;
                        menu_1_tutar.Visibility = Visibility.Visible;
                        menu_1_text.Visibility = Visibility.Visible;
                    }
                    if (Convert.ToInt32(active) == 2)
                    {
                        Grid.SetColumn(menu_2_fotograf, i);
                        Grid.SetColumn(menu_2_tutar, i);
                        Grid.SetColumn(menu_2_text, i);
                        i = i + 2;

                        menu_2_fotograf.Visibility = Visibility.Visible;
                        menu_2_tutar.Visibility = Visibility.Visible;
                        menu_2_text.Visibility = Visibility.Visible;
                    }
                    if (Convert.ToInt32(active) == 3)
                    {
                        Grid.SetColumn(menu_3_fotograf, i);
                        Grid.SetColumn(menu_3_tutar, i);
                        Grid.SetColumn(menu_3_text, i);
                        i = i + 2;

                        menu_3_fotograf.Visibility = Visibility.Visible;
                        menu_3_tutar.Visibility = Visibility.Visible;
                        menu_3_text.Visibility = Visibility.Visible;
                    }
                    if (Convert.ToInt32(active) == 4)
                    {
                        Grid.SetColumn(menu_4_fotograf, i);
                        Grid.SetColumn(menu_4_tutar, i);
                        Grid.SetColumn(menu_4_text, i);
                        i = i + 2;

                        menu_4_fotograf.Visibility = Visibility.Visible;
                        menu_4_tutar.Visibility = Visibility.Visible;
                        menu_4_text.Visibility = Visibility.Visible;
                    }
                    if (Convert.ToInt32(active) == 5)
                    {
                        Grid.SetColumn(menu_5_fotograf, i);
                        Grid.SetColumn(menu_5_tutar, i);
                        Grid.SetColumn(menu_5_text, i);
                        i = i + 2;

                        menu_5_fotograf.Visibility = Visibility.Visible;
                        menu_5_tutar.Visibility = Visibility.Visible;
                        menu_5_text.Visibility = Visibility.Visible;
                    }
                }
            }

            // Durum 4
            if (result.Count() == 4)
            {
                // Four tiles go into columns 0, 2, 4 and 6, starting at 0 and stepping by 2. With
                // products 1, 2, 4 and 5 enabled, product 4 takes column 4 and product 5 column 6.
                int i = 0;
                // The four even columns share the width equally at 25 stars each. The odd columns
                // are 5-pixel gaps, and no column is left as an outer margin.
                MainFrame.ColumnDefinitions[0].Width = new GridLength(25, GridUnitType.Star);
                MainFrame.ColumnDefinitions[1].Width = new GridLength(5, GridUnitType.Pixel);
                MainFrame.ColumnDefinitions[2].Width = new GridLength(25, GridUnitType.Star);
                MainFrame.ColumnDefinitions[3].Width = new GridLength(5, GridUnitType.Pixel);
                MainFrame.ColumnDefinitions[4].Width = new GridLength(25, GridUnitType.Star);
                MainFrame.ColumnDefinitions[5].Width = new GridLength(5, GridUnitType.Pixel);
                MainFrame.ColumnDefinitions[6].Width = new GridLength(25, GridUnitType.Star);

                foreach (string active in result)
                {
                    if (Convert.ToInt32(active) == 1)
                    {
                        Grid.SetColumn(menu_1_fotograf, i);
                        Grid.SetColumn(menu_1_tutar, i);
                        Grid.SetColumn(menu_1_text, i);
                        i = i + 2;

                        menu_1_fotograf.Visibility = Visibility.Visible;
                        menu_1_tutar.Visibility = Visibility.Visible;
                        menu_1_text.Visibility = Visibility.Visible;
                    }
                    if (Convert.ToInt32(active) == 2)
                    {
                        Grid.SetColumn(menu_2_fotograf, i);
                        Grid.SetColumn(menu_2_tutar, i);
                        Grid.SetColumn(menu_2_text, i);
                        i = i + 2;

                        menu_2_fotograf.Visibility = Visibility.Visible;
                        menu_2_tutar.Visibility = Visibility.Visible;
                        menu_2_text.Visibility = Visibility.Visible;
                    }
                    if (Convert.ToInt32(active) == 3)
                    {
                        Grid.SetColumn(menu_3_fotograf, i);
                        Grid.SetColumn(menu_3_tutar, i);
                        Grid.SetColumn(menu_3_text, i);
                        i = i + 2;

                        menu_3_fotograf.Visibility = Visibility.Visible;
                        menu_3_tutar.Visibility = Visibility.Visible;
                        menu_3_text.Visibility = Visibility.Visible;
                    }
                    if (Convert.ToInt32(active) == 4)
                    {
                        Grid.SetColumn(menu_4_fotograf, i);
                        Grid.SetColumn(menu_4_tutar, i);
                        Grid.SetColumn(menu_4_text, i);
                        i = i + 2;

                        menu_4_fotograf.Visibility = Visibility.Visible;
                        menu_4_tutar.Visibility = Visibility.Visible;
                        menu_4_text.Visibility = Visibility.Visible;
                    }
                    if (Convert.ToInt32(active) == 5)
                    {
                        Grid.SetColumn(menu_5_fotograf, i);
                        Grid.SetColumn(menu_5_tutar, i);
                        Grid.SetColumn(menu_5_text, i);
                        i = i + 2;

                        menu_5_fotograf.Visibility = Visibility.Visible;
                        menu_5_tutar.Visibility = Visibility.Visible;
                        menu_5_text.Visibility = Visibility.Visible;
                    }
                }
            }
            // Durum 5
            if (result.Count() == 5)
            {
                // All five tiles go into columns 0 to 4, one step apart with no gap columns
                // between them. Tile n ends up in column n minus 1.
                int i = 0;
                // Same widths as the single-tile default: five equal 20-star columns for the
                // tiles, and columns 5 and 6 cut down to 1 pixel.
                MainFrame.ColumnDefinitions[0].Width = new GridLength(20, GridUnitType.Star);
                MainFrame.ColumnDefinitions[1].Width = new GridLength(20, GridUnitType.Star);
                MainFrame.ColumnDefinitions[2].Width = new GridLength(20, GridUnitType.Star);
                MainFrame.ColumnDefinitions[3].Width = new GridLength(20, GridUnitType.Star);
                MainFrame.ColumnDefinitions[4].Width = new GridLength(20, GridUnitType.Star);
                MainFrame.ColumnDefinitions[5].Width = new GridLength(1, GridUnitType.Pixel);
                MainFrame.ColumnDefinitions[6].Width = new GridLength(1, GridUnitType.Pixel);

                foreach (string active in result)
                {
                    if (Convert.ToInt32(active) == 1)
                    {
                        Grid.SetColumn(menu_1_fotograf, i);
                        Grid.SetColumn(menu_1_tutar, i);
                        Grid.SetColumn(menu_1_text, i);
                        // Step by 1 rather than 2, because this layout puts no gap columns between
                        // tiles.
                        i++;

                        menu_1_fotograf.Visibility = Visibility.Visible;
                        menu_1_tutar.Visibility = Visibility.Visible;
                        menu_1_text.Visibility = Visibility.Visible;
                    }
                    if (Convert.ToInt32(active) == 2)
                    {
                        Grid.SetColumn(menu_2_fotograf, i);
                        Grid.SetColumn(menu_2_tutar, i);
                        Grid.SetColumn(menu_2_text, i);
                        i++;

                        menu_2_fotograf.Visibility = Visibility.Visible;
                        menu_2_tutar.Visibility = Visibility.Visible;
                        menu_2_text.Visibility = Visibility.Visible;
                    }
                    if (Convert.ToInt32(active) == 3)
                    {
                        Grid.SetColumn(menu_3_fotograf, i);
                        Grid.SetColumn(menu_3_tutar, i);
                        Grid.SetColumn(menu_3_text, i);
                        i++;

                        menu_3_fotograf.Visibility = Visibility.Visible;
                        menu_3_tutar.Visibility = Visibility.Visible;
                        menu_3_text.Visibility = Visibility.Visible;
                    }
                    if (Convert.ToInt32(active) == 4)
                    {
                        Grid.SetColumn(menu_4_fotograf, i);
                        Grid.SetColumn(menu_4_tutar, i);
                        Grid.SetColumn(menu_4_text, i);
                        i++;

                        menu_4_fotograf.Visibility = Visibility.Visible;
                        menu_4_tutar.Visibility = Visibility.Visible;
                        menu_4_text.Visibility = Visibility.Visible;
                    }
                    if (Convert.ToInt32(active) == 5)
                    {
                        Grid.SetColumn(menu_5_fotograf, i);
                        Grid.SetColumn(menu_5_tutar, i);
                        Grid.SetColumn(menu_5_text, i);
                        i++;

                        menu_5_fotograf.Visibility = Visibility.Visible;
                        menu_5_tutar.Visibility = Visibility.Visible;
                        menu_5_text.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// Click handler shared by the tiles. It reads the product number from the clicked
        /// element's Tag and stores it on the shared helper before choosing a page, so the chosen
        /// product stays recorded even on the error path. A number that matches no SELECTED value
        /// is still stored, but no page is opened.
        /// </summary>
        public void SelectMenu(object sender, MouseEventArgs e)
        {
            // The Tag has to hold text or a number that Convert.ToInt32 can read. A non-numeric
            // Tag throws here. A sender that is not a FrameworkElement makes the as-cast return
            // null, and reading its Tag then fails.
            MainWindow._helper.SelectedMenu = Convert.ToInt32((sender as FrameworkElement).Tag);

            if (MainWindow._helper.SelectedMenu == (int)SELECTED.Funny)
            {
                MainWindow._helper.Open(MENU.PAPER, false, true, "", false);
            }
            if (MainWindow._helper.SelectedMenu == (int)SELECTED.Biometric)
            {
                MainWindow._helper.Open(MENU.COUNTRY, false, true, "", false);
            }
            if (MainWindow._helper.SelectedMenu == (int)SELECTED.Phone)
            {
                // The phone product goes on only if the helper reports a working connection.
                // Otherwise the error page is opened with the PhoneNotConnected text as its
                // message.
                if (MainWindow._helper.CheckInternet())
                    MainWindow._helper.Open(MENU.PAPER, false, true, "", false);
                else
                {
                    MainWindow._helper.Open(MENU.ERROR, false, true, MainWindow._language.PhoneNotConnected, false);
                    // These two shared values are set right after the error page is opened, and
                    // the handler then returns without running the remaining checks.
                    MainWindow._fileControl.RemainingTime = 5;
                    MainWindow._fileControl.RemainingPage = -1;
                    return;
                }
            }
            if (MainWindow._helper.SelectedMenu == (int)SELECTED.Popcorn)
            {
                // The payment method is set to barcode before the barcode page opens, so that page
                // already sees the selection.
                MainWindow._helper.SelectedPayment = PAYMENT.BARCODE;
                MainWindow._helper.Open(MENU.BARCODE, false, true, "", false);
            }
            if (MainWindow._helper.SelectedMenu == (int)SELECTED.Fotoroll)
            {
                // The fotoroll product goes to the paper page through the same call used for the
                // funny and connected phone products.
                MainWindow._helper.Open(MENU.PAPER, false, true, "", false);
            }
        }
    }
}
