// Stand-in for the Rife.Keyboard on-screen keyboard control, which NuGet does not serve. Its keys
// type into the focused TextBox or PasswordBox; its enter raises KeyUp with Key.Return there.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Rife.Keyboard
{
    public enum KeyboardState
    {
        enLetter,
        Numeric
    }

    public class Keyboard : UserControl
    {
        static readonly string[] Letters = { "1234567890", "qwertyuiop", "asdfghjkl", "zxcvbnm@._-" };
        static readonly string[] Digits = { "123", "456", "789", "0" };

        KeyboardState _state;

        public Keyboard()
        {
            KeyboardState = KeyboardState.enLetter;
        }

        public KeyboardState KeyboardState
        {
            get { return _state; }
            set
            {
                _state = value;
                var rows = new StackPanel();
                foreach (var keys in value == KeyboardState.Numeric ? Digits : Letters)
                {
                    var row = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Center };
                    foreach (var key in keys) row.Children.Add(Key(key.ToString(), () => Type(key)));
                    rows.Children.Add(row);
                }
                var last = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Center };
                last.Children.Add(Key("⌫", Backspace));
                last.Children.Add(Key("Enter", Enter));
                rows.Children.Add(last);
                Content = rows;
            }
        }

        static Button Key(string text, System.Action press)
        {
            // Keys take no focus, so the text box keeps it while they are pressed.
            var button = new Button { Content = text, Focusable = false, MinWidth = 60, MinHeight = 60, Margin = new Thickness(2) };
            button.Click += (s, e) => press();
            return button;
        }

        static void Type(char key)
        {
            if (System.Windows.Input.Keyboard.FocusedElement is TextBox box)
            {
                int caret = box.CaretIndex;
                box.Text = box.Text.Insert(caret, key.ToString());
                box.CaretIndex = caret + 1;
            }
            else if (System.Windows.Input.Keyboard.FocusedElement is PasswordBox password)
                password.Password += key;
        }

        static void Backspace()
        {
            if (System.Windows.Input.Keyboard.FocusedElement is TextBox box && box.CaretIndex > 0)
            {
                int caret = box.CaretIndex;
                box.Text = box.Text.Remove(caret - 1, 1);
                box.CaretIndex = caret - 1;
            }
            else if (System.Windows.Input.Keyboard.FocusedElement is PasswordBox password && password.Password.Length > 0)
                password.Password = password.Password.Substring(0, password.Password.Length - 1);
        }

        static void Enter()
        {
            if (!(System.Windows.Input.Keyboard.FocusedElement is UIElement target)) return;
            var source = PresentationSource.FromVisual(target);
            if (source == null) return;
            target.RaiseEvent(new KeyEventArgs(System.Windows.Input.Keyboard.PrimaryDevice, source, 0, System.Windows.Input.Key.Return)
            {
                RoutedEvent = System.Windows.Input.Keyboard.KeyUpEvent
            });
        }
    }
}
