/*
 * Lets the user pick an interface language from the shared MainWindow._languages list, then
 * applies it, opens the menu and closes the window. The Left and Right handlers scroll the list
 * sideways, and they find the list's inner ScrollViewer by walking the visual tree recursively.
 */
using Sunshine.Classes;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Sunshine
{
    /// <summary>
    /// Interaction logic for LanguageSelection.xaml
    /// </summary>
    public partial class LanguageSelection : Window
    {
        public LanguageSelection()
        {
            InitializeComponent();

            // No item is selected at the start, and SelectLanguage returns early while the index
            // is -1.
            LanguageList.SelectedIndex = -1;

            LanguageList.ItemsSource = MainWindow._languages;
        }

        /// <summary>
        /// Depth-first search that returns o itself if it is a ScrollViewer. Otherwise it returns
        /// the first ScrollViewer found among its descendants in child order, or null if the
        /// subtree has none.
        /// </summary>
        public DependencyObject GetScrollViewer(DependencyObject o)
        {
            // Return the DependencyObject if it is a ScrollViewer
            if (o is ScrollViewer)
            {
                return o;
            }
            else
            {
                for (var i = 0; i < VisualTreeHelper.GetChildrenCount(o); i++)
                {
                    var child = VisualTreeHelper.GetChild(o, i);

                    var result = GetScrollViewer(child);
                    if (result == null)
                    {
                        continue;
                    }
                    else
                    {
                        return result;
                    }
                }
                return null;
            }
        }

        private void SelectLanguage(object sender, SelectionChangedEventArgs e)
        {
            if (LanguageList.SelectedIndex < 0) return;

            // The selected index is used directly on MainWindow._languages, so positions only
            // match because that same list is the ItemsSource set in the constructor; the name is
            // passed upper-cased.
            MainWindow.SetLanguage(MainWindow._languages[LanguageList.SelectedIndex].Name.ToUpper());

            MainWindow._helper.Open(MENU.MENU, true, false, "", false);

            this.Close();
        }

        private void Left(object sender, MouseEventArgs e)
        {
            var scrollViewer = GetScrollViewer(LanguageList) as ScrollViewer;

            if (scrollViewer != null)
            {
                // Each call moves the view 200 units to the left; Right moves it the same amount
                // the other way.
                scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset - 200);
            }
        }

        private void Right(object sender, MouseEventArgs e)
        {
            var scrollViewer = GetScrollViewer(LanguageList) as ScrollViewer;

            if (scrollViewer != null)
            {
                scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset + 200);
            }
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }
    }
}
