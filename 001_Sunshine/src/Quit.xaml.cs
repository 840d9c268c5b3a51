/*
 * Lets an operator control the app by typing a code. The constructor puts the on-screen keyboard
 * into letter mode, then empties and focuses the password box. On Return, the typed text picks one
 * action: quit, reopen the menu after a printer check, relaunch, power off the PC, or by default
 * go back to the menu.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Sunshine.Classes;

namespace Sunshine
{
    // Interaktionslogik für Quit.xaml
    public partial class Quit : Page
    {
        public Quit()
        {
            InitializeComponent();

            Keyboard.KeyboardState = Rife.Keyboard.KeyboardState.enLetter;
            KeyboardText.Password = "";
            KeyboardText.Focus();
            
        }

        private void Enter(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return) return;
            // Marking Return handled keeps it from reaching other handlers. Codes must match
            // exactly; only "off" is lowercased first, so "OFF" also works.
            e.Handled = true;

            if (string.Equals(KeyboardText.Password, "3686"))
                MainWindow.Quit();
            //Testmodus beenden
            else if (string.Equals(KeyboardText.Password, "3681"))
            {
                // If the printer check fails, nothing opens and this page stays shown.
                if (MainWindow._printer.CheckPrinter())
                    MainWindow._helper.Open(MENU.MENU, true, false);
            }
            //Neustarten
            else if (string.Equals(KeyboardText.Password, "3680"))
            {
                System.Diagnostics.Process.Start(System.Windows.Application.ResourceAssembly.Location);
                System.Windows.Application.Current.Shutdown();
            }
            else if (string.Equals(KeyboardText.Password.ToLower(), "off"))
            {
                System.Diagnostics.Process.Start("shutdown","/s /t 0");
            }
            else
            {
                MainWindow._helper.Open(MENU.MENU, true, false);
            }
        }
    }
}
