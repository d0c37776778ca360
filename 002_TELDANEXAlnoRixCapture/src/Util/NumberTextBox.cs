/*
 * TextBox that accepts only non-negative whole numbers. Typed keys are filtered in the key
 * handlers; pasted and dropped text go through IsDataValid, which needs non-blank text that parses
 * as an int and is 0 or more.
 */
namespace TELDANEX.AlnoRix.Capture.Util
{
    using System;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows;

    /// <summary>Textbox class for getting positive integer.</summary>
    public class NumberTextBox : TextBox
    {
        /// <summary>Delegate proc for pasting action.</summary>
        private static DataObjectPastingEventHandler pasteHandler;

        /// <summary>Constructor</summary>
        static NumberTextBox()
        {
            // Registered once in the static constructor, so this one paste handler covers every
            // instance; invalid paste data is swapped for empty text, so the paste inserts nothing
            // instead of being cancelled.
            EventManager.RegisterClassHandler(
                typeof(NumberTextBox),
                DataObject.PastingEvent,
                new DataObjectPastingEventHandler((sender, e) =>
                {
                    if (!IsDataValid(e.DataObject))
                    {
                        DataObject _newData = new DataObject();
                        _newData.SetText(string.Empty);
                        e.DataObject = _newData;
                        e.Handled = false;
                    }
                }));
        }

        /// <summary>On Drop.</summary>
        /// <param name="e">Event argument.</param>
        protected override void OnDrop(DragEventArgs e)
        {
            // Invalid data is flagged as handled before the base class sees the drop.
            e.Handled = !IsDataValid(e.Data);
            base.OnDrop(e);
        }

        /// <summary>On drag over.</summary>
        /// <param name="e">Event argument.</param>
        protected override void OnDragOver(DragEventArgs e)
        {
            if (!IsDataValid(e.Data))
            {
                e.Handled = true; // = Cancel event.
                e.Effects = DragDropEffects.None;
            }

            base.OnDragEnter(e);
        }

        /// <summary>Validation of data.</summary>
        /// <param name="data">IDataObject object.</param>
        /// <returns>For valid, true.  For invalid, false.</returns>
        private static bool IsDataValid(IDataObject data)
        {
            bool _isvalid = false;
            string _text = null;
            if (data != null)
            {
                _text = data.GetData(DataFormats.Text) as string;
            }

            // Null, empty or whitespace-only text is invalid. Examples: "42" passes; "-5" parses
            // but fails the 0 check; "3000000000" overflows int and fails TryParse.
            if (!string.IsNullOrEmpty(_text?.Trim()))
            {
                int _result = -1;
                if (int.TryParse(_text, out _result))
                {
                    if (0 <= _result)
                    {
                        _isvalid = true;
                    }
                }
            }

            return _isvalid;
        }

        /// <summary>On preview key down.</summary>
        /// <param name="e">Event argument.</param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Keyboard Spacekey is not allowed.
            if (e.Key == System.Windows.Input.Key.Space)
            {
                // Space is blocked in the preview stage; the base OnPreviewKeyDown is never
                // called.
                e.Handled = true;
            }
        }

        /// <summary>On key down.</summary>
        /// <param name="e">Event argument.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // If input key is not between 0 and 9, event is canceled.
            if ((e.Key >= System.Windows.Input.Key.D0 && e.Key <= System.Windows.Input.Key.D9 && (Keyboard.Modifiers & ModifierKeys.Shift) == 0) ||
                (e.Key >= System.Windows.Input.Key.NumPad0 && e.Key <= System.Windows.Input.Key.NumPad9) ||
                System.Windows.Input.Key.Delete == e.Key ||
                System.Windows.Input.Key.Back == e.Key ||
                System.Windows.Input.Key.Tab == e.Key)
            {
                // Allowed: top-row digits without Shift (so Shift+1 is refused), numpad digits,
                // Delete, Backspace and Tab.
                e.Handled = false;
            }
            else
            {
                // Any other key, arrows and Enter included, is marked handled here, and the base
                // OnKeyDown is never called.
                e.Handled = true;
            }
        }
    }


}
