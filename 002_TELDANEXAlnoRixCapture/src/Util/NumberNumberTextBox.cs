namespace TELDANEX.AlnoRix.Capture.Util
{
    using System;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows;

    /// <summary>Numerictextbox class for getting integer with input method of ime.</summary>
    public class NumberNumberTextBox : TextBox
    {
        /// <summary>Delegate proc for pasting action.</summary>
        private static DataObjectPastingEventHandler pasteHandler;

        /// <summary>Constructor.</summary>
        static NumberNumberTextBox()
        {
            // One class-level handler covers every NumberNumberTextBox and every subclass of it.
            EventManager.RegisterClassHandler(
                typeof(NumberNumberTextBox),
                DataObject.PastingEvent,
                new DataObjectPastingEventHandler((sender, e) =>
                {
                    if (!IsDataValid(e.DataObject))
                    {
                        // Invalid pasted text is replaced by an empty string, so the paste inserts
                        // nothing.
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
            // Handled is set only for invalid data, which blocks the base TextBox from inserting
            // it.
            e.Handled = !IsDataValid(e.Data);
            base.OnDrop(e);
        }

        /// <summary>On drag over.</summary>
        /// <param name="e">Event argument.</param>
        protected override void OnDragOver(DragEventArgs e)
        {
            if (!IsDataValid(e.Data))
            {
                // Effects None shows the no-drop cursor for data that is not an integer.
                e.Handled = true; // = Cancel event.
                e.Effects = DragDropEffects.None;
            }

            // Forwards to the drag-enter handler of the base class, not the drag-over one.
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

            // Whitespace-only or missing text fails here before parsing is tried.
            if (!string.IsNullOrEmpty(_text?.Trim()))
            {
                int _result = -1;
                if (int.TryParse(_text, out _result))
                {
                    // Unlike NumberTextBox, a negative value such as -5 is accepted; only an int
                    // parse failure rejects.
                    _isvalid = true;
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
                // Space has to be blocked in preview, because OnKeyDown alone does not stop it.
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
                e.Handled = false;
            }
            else
            {
                // Every other key is swallowed, including the minus key, which only the subclass
                // allows.
                e.Handled = true;
            }
        }
    }
}
