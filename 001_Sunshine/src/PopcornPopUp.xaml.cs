/*
 * Popcorn popup window whose code only closes it. Close(object, MouseEventArgs) fits a mouse-event
 * handler and calls Window's parameterless Close, not itself.
 */
using Sunshine.Classes;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Sunshine
{
    /// <summary>
    /// Logica di interazione per PopcornPopUp.xaml
    /// </summary>
    public partial class PopcornPopUp : Window
    {

        public PopcornPopUp()
        {
            InitializeComponent();            
        }

        public void Close(object o, MouseEventArgs e)
        {
            this.Close();
        }
    }
}
