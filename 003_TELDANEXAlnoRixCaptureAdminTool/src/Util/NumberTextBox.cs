/*
 * TextBox subclass that accepts only non-negative whole numbers, filtering keystrokes,
 * drag-and-drop and clipboard pastes. Pasted and dropped data go through IsDataValid, which reads
 * the data's text and requires it to parse as an int of zero or more. Key presses are filtered
 * separately by key code.
 */
using System;
#region

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

#endregion

namespace TELDANEX.AlnoRix.Capture.AdminTool.Util
{
    /// <summary>
    /// UI変換クラス
    /// </summary>
	public class NumberTextBox : TextBox
    {
	    #region Constructor

        static NumberTextBox()
        {
            // Registered once for the type in the static constructor, so the paste check applies
            // to every NumberTextBox instance.
            EventManager.RegisterClassHandler(
                typeof(NumberTextBox), DataObject.PastingEvent
                , new DataObjectPastingEventHandler(
                    (sender, e) =>
                    {
                        //クリップボードにペーストする場合、データが番号か判定する。
                        if (!IsDataValid(e.DataObject))
                        {
                            // Invalid paste data is replaced with empty text rather than
                            // cancelled, so the paste goes ahead but inserts nothing.
                            var data = new DataObject();
                            data.SetText(string.Empty);
                            e.DataObject = data;
                            e.Handled = false;
                        }
                    }));
        }

	    #endregion

        #region Protected Method
        /// <summary>
        /// Drop
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDrop(DragEventArgs e)
        {
            //Drop時、データが番号か判定する。 番号の場合、処理を続ける。それ以外、処理を拒否する。
            e.Handled = !IsDataValid(e.Data);
            base.OnDrop(e);
        }
        /// <summary>
        /// データが番号か判定する。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDragOver(DragEventArgs e)
        {
            //データが番号か判定する。 番号の場合、処理を続ける。それ以外、処理を拒否する。
            if (!IsDataValid(e.Data))
            {
                // Effects set to None shows the no-drop cursor while invalid data is dragged over
                // the box.
                e.Handled = true;
                e.Effects = DragDropEffects.None;
            }
            base.OnDragEnter(e);
        }
        /// <summary>
        /// スペースキーの入力を処理する。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            //スペースキーを入力する場合、
            if (e.Key == Key.Space)
            {
                //処理を拒否する。
                e.Handled = true;
            }
        }
        /// <summary>
        /// 数字キー、Delete、Back、Tab以外のキー入力を拒否する。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Allows top-row digits only without Shift, since Shift changes what those keys type,
            // plus keypad digits, Delete, Backspace and Tab; every other key is marked handled.
            // The base OnKeyDown is not called in either case.
            if (((int)Key.D0 <= (int)e.Key
                && (int)e.Key <= (int)Key.D9
                && (Keyboard.Modifiers & ModifierKeys.Shift) == 0)
                || ((int)Key.NumPad0 <= (int)e.Key
                    && (int)e.Key <= (int)Key.NumPad9)
                || Key.Delete == e.Key || Key.Back == e.Key || Key.Tab == e.Key)
            {
                e.Handled = false; return;
            }
            e.Handled = true;
        }
        #endregion
        #region Private Method
        /// <summary>
        /// データを判定する、番号だけは判定を成功する。 他の文字は判定を失敗する。
        /// </summary>
        /// <param name="data"></param>
        /// <returns>データが合格の場合true、それ以外はfalse</returns>
        private static bool IsDataValid(IDataObject data)
        {
            // Accepts text that is non-empty after trimming and parses as an int of 0 or more. For
            // example "42" and " 7 " pass, while "-3", "3.5", "abc" and values above
            // Int32.MaxValue fail. Null data or data without text also fails.
            bool ret = false;
            if (data != null)
            {
                var strText = data.GetData(DataFormats.Text) as string;
                if (!string.IsNullOrEmpty(strText != null ? strText.Trim() : null))
                {
                    var result = -1;
                    if (int.TryParse(strText, out result) && result >= 0)
                        ret = true;
                }
            }
            return ret;
        }
        #endregion
    }
}
