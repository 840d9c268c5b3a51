/*
 * Lists the documents from MainWindow._documents for the country chosen earlier, showing that
 * country's name and flag above a horizontally scrolling list. LoadDocuments records whether
 * exactly one document is listed, clears the selection, and reads SelectedCountry from the shared
 * helper, which Country.SelectCountry fills in. Choosing a document stores its name in the helper
 * and opens the paper menu. The Left and Right mouse handlers find the list's ScrollViewer in the
 * visual tree and scroll it 200 units.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Sunshine.Classes;

namespace Sunshine
{
    public partial class Document : Page
    {
        private bool _isDocumentSingle;

        /// <summary>
        /// Set only in LoadDocuments: true when the list holds exactly one document.
        /// </summary>
        public bool IsDocumentSingle { get => _isDocumentSingle; set => _isDocumentSingle = value; }

        public Document()
        {
            InitializeComponent();

            SelectionDocument.Text = MainWindow._language.SelectionDocument;
            DocumentList.ItemsSource = MainWindow._documents;
        }

        public void LoadDocuments()
        {
            IsDocumentSingle = false;
            if (DocumentList.Items.Count == 1) IsDocumentSingle = true;

            // Resetting to -1 raises SelectionChanged, which SelectDocument ignores, and lets the
            // same document be chosen again.
            DocumentList.SelectedIndex = -1;
            CountryName.Text = MainWindow._helper.SelectedCountry;

            this.Update();
        }

        /// <summary>
        /// Matches by name. If several countries match, the last one's image wins, and if none
        /// matches, Flag keeps its earlier image.
        /// </summary>
        private void Update()
        {
            foreach (var country in MainWindow._countries)
            {
                if (country.Name == MainWindow._helper.SelectedCountry)
                {
                    Flag.Source = country.ImageData;
                }
            }
        }

        private void SelectDocument(object sender, SelectionChangedEventArgs e)
        {
            if (DocumentList.SelectedIndex < 0) return;
            // SelectedIndex lines up with _documents because the list is bound directly to that
            // collection.
            MainWindow._helper.SelectedDocument = MainWindow._documents[DocumentList.SelectedIndex].Name;
            MainWindow._helper.Open(Sunshine.Classes.MENU.PAPER, false, true, "", false);
        }

        /// <summary>
        /// Returns o or the first ScrollViewer found depth-first among its descendants, or null if
        /// there is none.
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

        private void Left(object sender, MouseEventArgs e)
        {
            ScrollViewer sv = GetScrollViewer(DocumentList) as ScrollViewer;

            if (sv != null)
            {
                // For example, offset 400 becomes 200 here and 600 in Right.
                sv.ScrollToHorizontalOffset(sv.HorizontalOffset - 200);
            }
        }

        private void Right(object sender, MouseEventArgs e)
        {
            ScrollViewer sv = GetScrollViewer(DocumentList) as ScrollViewer;

            if (sv != null)
            {
                sv.ScrollToHorizontalOffset(sv.HorizontalOffset + 200);
            }
        }
    }
}
