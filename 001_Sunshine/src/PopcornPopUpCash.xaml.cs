/*
 * Popcorn cash popup window whose code only closes it. Close(object, MouseEventArgs) fits a
 * mouse-event handler and calls Window's parameterless Close, not itself.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Sunshine
{
    /// <summary>
    /// Logica di interazione per PopcornPopUpCash.xaml
    /// </summary>
    public partial class PopcornPopUpCash : Window
    {

        public PopcornPopUpCash()
        {
            InitializeComponent();            
        }

        public void Close(object o, MouseEventArgs e)
        {
            this.Close();
        }
    }
}
