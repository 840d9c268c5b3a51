/*
 * Shows the error text passed to its constructor on a page.
 */
using System.Windows;
using System.Windows.Controls;

namespace Sunshine
{
    public partial class Error : Page
    {
        public Error(string error)
        {
            InitializeComponent();
            Message.Text = error;
        }
    }
}
