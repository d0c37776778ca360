namespace TELDANEX.AlnoRix.Capture.Util
{
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows;
    /// <summary>Textbox class for getting integer, minus sign included, with input method of ime.</summary>
    public class NumberTextBoxForNuermic : NumberNumberTextBox
    {
        /// <summary>On key down.</summary>
        /// <param name="e">Event argument.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // If input key is not between 0 and 9 or minus, event is canceled.
            if ((e.Key >= System.Windows.Input.Key.D0 && e.Key <= System.Windows.Input.Key.D9 && (Keyboard.Modifiers & ModifierKeys.Shift) == 0) ||
                (e.Key >= System.Windows.Input.Key.NumPad0 && e.Key <= System.Windows.Input.Key.NumPad9) ||
                System.Windows.Input.Key.Delete == e.Key ||
                System.Windows.Input.Key.Back == e.Key ||
                System.Windows.Input.Key.Tab == e.Key ||
                System.Windows.Input.Key.OemMinus == e.Key)
            {
                // OemMinus is the main-keyboard minus; the numpad Subtract key stays blocked.
                // Pasting and dropping use the base check, which accepts negatives.
                e.Handled = false;
            }
            else
            {
                // Keys not listed above are swallowed; a minus may still be typed at any position
                // and is left for the validation rule to reject.
                e.Handled = true;
            }
        }
    }
}
