/*
 * Shows the countries from MainWindow._countries as a horizontally scrolling list, and picking one
 * stores its name in the shared helper and opens the document menu. LoadCountry clears the
 * selection, so picking the same country again still counts as a change, and records whether
 * exactly one country is listed. The Left and Right mouse handlers search the list's visual tree
 * for its ScrollViewer and move it 200 units either way.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Sunshine.Classes;

namespace Sunshine
{
    public partial class Country : Page
    {
        private bool _isCountrySingle;

        /// <summary>
        /// True only if the list held exactly one item at the last LoadCountry call; nothing else
        /// on this page changes it.
        /// </summary>
        public bool IsCountrySingle { get => _isCountrySingle; set => _isCountrySingle = value; }

        public Country()
        {
            InitializeComponent();

            SelectionCountry.Text = MainWindow._language.SelectionCountry;
            // The list is bound straight to the shared collection, so SelectCountry can use
            // SelectedIndex as an index into _countries.
            CountryList.ItemsSource = MainWindow._countries;
        }

        public void LoadCountry()
        {
            // Setting -1 raises SelectionChanged, which SelectCountry ignores through its
            // negative-index check.
            CountryList.SelectedIndex = -1;

            IsCountrySingle = false;
            if (CountryList.Items.Count == 1) IsCountrySingle = true;
        }

        /// <summary>
        /// Depth-first search that returns o itself or the first ScrollViewer among its
        /// descendants, or null if the subtree has none.
        /// </summary>
        public DependencyObject GetScrollViewer(DependencyObject o)
        {
            // Return the DependencyObject if it is a ScrollViewer  
            if (o is ScrollViewer)
            { return o; }

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(o); i++)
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

        private void SelectCountry(object sender, SelectionChangedEventArgs e)
        {
            if (CountryList.SelectedIndex < 0) return;
            MainWindow._helper.SelectedCountry = MainWindow._countries[CountryList.SelectedIndex].Name;
            MainWindow._helper.Open(Sunshine.Classes.MENU.DOCUMENT, false, true, "", false);
        }

        private void Left(object sender, MouseEventArgs e)
        {
            ScrollViewer sv = GetScrollViewer(CountryList) as ScrollViewer;

            if (sv != null)
            {
                // For example, at offset 500 a Left move asks for 300 and a Right move asks for
                // 700.
                sv.ScrollToHorizontalOffset(sv.HorizontalOffset - 200);
            }
        }

        private void Right(object sender, MouseEventArgs e)
        {
            ScrollViewer sv = GetScrollViewer(CountryList) as ScrollViewer;

            if (sv != null)
            {
                sv.ScrollToHorizontalOffset(sv.HorizontalOffset + 200);
            }
        }
    }
}
