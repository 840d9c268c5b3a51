/*
 * Shows a waiting page whose info text and continue-button label come from the current language
 * object. Pressing the button hands navigation to the shared helper's Back.
 */
using System.Windows;
using System.Windows.Controls;
using Sunshine.Classes;

namespace Sunshine
{
    /// <summary>
    /// Interaktionslogik für wait.xaml
    /// </summary>
    public partial class Wait : Page
    {
        public Wait()
        {
            //=======================Standard-Init===========================
            InitializeComponent();
            //Texte laden
            WaitInfo.Text = MainWindow._language.WaitInfo;
            //Buttontexte
            AcceptContinue.Content = MainWindow._language.CardContinue;
        }

        //===========================================================================
        // Ja
        //===========================================================================    
        private void Accept(object sender, RoutedEventArgs e)
        {
            // Uses the shared helper rather than this page's own navigation, so the helper alone
            // decides which page appears next.
            MainWindow._helper.Back();
        }
    }
}
