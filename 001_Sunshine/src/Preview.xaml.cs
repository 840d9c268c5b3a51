/*
 * Shows one image in three layouts (one, two and four copies) and lets the user pick a layout
 * before continuing. Load fills every slot from shared MainWindow state. In the Funny menu it uses
 * the last captured photo under the selected template overlay; in the Phone menu it uses the image
 * from PrinterHelper with no overlay. Select, driven by each element's Tag, stores the chosen
 * layout in MainWindow._helper.SelectedPreview, highlights its border and reveals the accept
 * button. Accept reads that value and opens the printer or mail screen, depending on the menu and
 * the file-control flags.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Sunshine.Classes;

namespace Sunshine
{
    /// <summary>
    /// Preview.xaml etkileşim mantığı
    /// </summary>
    public partial class Preview : Page
    {
        public Preview()
        {
            InitializeComponent();
            // Both labels are read from MainWindow._language at construction, so it must already
            // be set when this page is created.
            PreviewInfo.Text = MainWindow._language.PreviewInfo;
            AcceptButton.Content = MainWindow._language.CameraTakePrint;
        }

        /// <summary>
        /// Rebinds every preview slot for the current menu; only Funny and Phone change anything,
        /// so any other menu leaves the previous images and selection in place.
        /// </summary>
        public void Load()
        {
            if (MainWindow._helper.SelectedMenu == (int)SELECTED.Funny)
            {
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                // OnLoad decodes the whole file at EndInit, so the photo file is not held open
                // after loading.
                image.CacheOption = BitmapCacheOption.OnLoad;
                // Last() throws on an empty list, so at least one capture must exist before Load
                // runs in the Funny menu.
                image.UriSource = new Uri(MainWindow._camera.CapturedPhotoPathList.Last());
                image.Rotation = Rotation.Rotate90;
                image.EndInit();

                Preview_1_Real.Source = image;
                // Template is picked by the camera's SelectedIndex, which must lie within
                // _funnyPNG.
                Preview_1_Template.Source = MainWindow._funnyPNG[MainWindow._camera.SelectedIndex].ImageData;

                Preview_2_1_Real.Source = image;
                Preview_2_1_Template.Source = MainWindow._funnyPNG[MainWindow._camera.SelectedIndex].ImageData;
                Preview_2_2_Real.Source = image;
                Preview_2_2_Template.Source = MainWindow._funnyPNG[MainWindow._camera.SelectedIndex].ImageData;

                Preview_3_1_Real.Source = image;
                Preview_3_1_Template.Source = MainWindow._funnyPNG[MainWindow._camera.SelectedIndex].ImageData;
                Preview_3_2_Real.Source = image;
                Preview_3_2_Template.Source = MainWindow._funnyPNG[MainWindow._camera.SelectedIndex].ImageData;
                Preview_3_3_Real.Source = image;
                Preview_3_3_Template.Source = MainWindow._funnyPNG[MainWindow._camera.SelectedIndex].ImageData;
                Preview_3_4_Real.Source = image;
                Preview_3_4_Template.Source = MainWindow._funnyPNG[MainWindow._camera.SelectedIndex].ImageData;

                // New images clear the highlight and hide Accept, so the user has to choose a
                // layout again.
                Preview_1_Border.BorderBrush = Brushes.LightGray;
                Preview_2_Border.BorderBrush = Brushes.LightGray;
                Preview_3_Border.BorderBrush = Brushes.LightGray;
                AcceptButton.Visibility = Visibility.Hidden;
            }

            if (MainWindow._helper.SelectedMenu == (int)SELECTED.Phone)
            {
                // Phone preselects layout 1, yet its border is still reset to gray and Accept
                // hidden below until Select runs.
                MainWindow._helper.SelectedPreview = 1;
                PrinterHelper _printerHelper = new PrinterHelper();
                
                // Only Item1 is used here, as the image location; Item2 is ignored by this page.
                Tuple<string, string> _tupleFacePhoneImage = _printerHelper.PhonePrePrintedImage();
                BitmapImage image = new BitmapImage(new Uri(_tupleFacePhoneImage.Item1));

                Preview_1_Real.Source = image;
                // Clearing templates removes any Funny overlay left from an earlier Load.
                Preview_1_Template.Source = null;

                Preview_2_1_Real.Source = image;
                Preview_2_1_Template.Source = null;
                Preview_2_2_Real.Source = image;
                Preview_2_2_Template.Source = null;

                Preview_3_1_Real.Source = image;
                Preview_3_1_Template.Source = null;
                Preview_3_2_Real.Source = image;
                Preview_3_2_Template.Source = null;
                Preview_3_3_Real.Source = image;
                Preview_3_3_Template.Source = null;
                Preview_3_4_Real.Source = image;
                Preview_3_4_Template.Source = null;

                Preview_1_Border.BorderBrush = Brushes.LightGray;
                Preview_2_Border.BorderBrush = Brushes.LightGray;
                Preview_3_Border.BorderBrush = Brushes.LightGray;
                AcceptButton.Visibility = Visibility.Hidden;
            }
        }

        private void Accept(object sender, RoutedEventArgs e)
        {
            // Only layouts 1 to 3 proceed; any other value, or a menu whose flags are all false,
            // leaves the page as it is.
            if (MainWindow._helper.SelectedPreview > 0 && MainWindow._helper.SelectedPreview <= 3)
            {
                if (MainWindow._helper.SelectedMenu == (int)SELECTED.Funny)
                {
                    // Print is checked before mail, so when both flags are set the printer screen
                    // opens.
                    if (MainWindow._fileControl.IsFunnyPrint)
                    {
                        MainWindow._helper.Open(MENU.PRINTER, true, true, "", false);
                        return;
                    }

                    if (MainWindow._fileControl.IsFunnyMail)
                    {
                        MainWindow._helper.Open(MENU.MAIL, true, true, "", false);
                        return;
                    }
                }

                if (MainWindow._helper.SelectedMenu == (int)SELECTED.Phone)
                {
                    if (MainWindow._fileControl.IsPhonePrint)
                    {
                        MainWindow._helper.Open(MENU.PRINTER, true, true, "", false);

                        return;
                    }

                    if (MainWindow._fileControl.IsPhoneMail)
                    {
                        MainWindow._helper.Open(MENU.MAIL, true, true, "", false);
                        return;
                    }
                }
            }
        }

        private void Select(object sender, MouseEventArgs e)
        {
            // Tag is converted with Convert.ToInt32; a Tag of "2" selects the middle layout, and a
            // null Tag gives 0, which matches no branch.
            MainWindow._helper.SelectedPreview = Convert.ToInt32((((FrameworkElement)sender).Tag));
            // Each branch turns exactly one border green and the other two gray.
            if (MainWindow._helper.SelectedPreview == 1)
            {
                Preview_1_Border.BorderBrush = Brushes.LightGreen;
                Preview_2_Border.BorderBrush = Brushes.LightGray;
                Preview_3_Border.BorderBrush = Brushes.LightGray;
                AcceptButton.Visibility = Visibility.Visible;
            }
            else if (MainWindow._helper.SelectedPreview == 2)
            {
                Preview_1_Border.BorderBrush = Brushes.LightGray;
                Preview_2_Border.BorderBrush = Brushes.LightGreen;
                Preview_3_Border.BorderBrush = Brushes.LightGray;
                AcceptButton.Visibility = Visibility.Visible;
            }
            else if (MainWindow._helper.SelectedPreview == 3)
            {
                Preview_1_Border.BorderBrush = Brushes.LightGray;
                Preview_2_Border.BorderBrush = Brushes.LightGray;
                Preview_3_Border.BorderBrush = Brushes.LightGreen;
                AcceptButton.Visibility = Visibility.Visible;
            }
        }
    }
}
