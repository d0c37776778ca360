/*
 * Shows one scanned page thumbnail with a selection check box, and passes its mouse and check-box
 * input on to its ScanThumbnailItemViewModel and to the ScanThumbnailViewModel of the enclosing
 * ScanThumbnailView. On load it attaches preview mouse handlers, which it detaches again on
 * unload, and it leaves visible only the index panel that matches the language style. A
 * left-button release on the check box sets doCountCheck before the box toggles. The Checked and
 * Unchecked handlers therefore call CountCheckedDocuments only for toggles made with the mouse,
 * and then clear the flag. Checking a box also unchecks any checked indicator check box found in
 * the owner's visual tree.
 */
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.ViewModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Utilities = TELDANEX.AlnoRix.Capture.Util.Utilities;

namespace TELDANEX.AlnoRix.Capture.View
{
    /// <summary>
    ///  スキャンドキュメントアイテムのViewクラス
    /// </summary>
    public partial class ScanThumbnailItemView : UserControl
    {
        /// <summary>
        /// Both handlers are kept in fields so that the Unloaded handler can detach the same
        /// delegate instances it attached.
        /// </summary>
        private MouseButtonEventHandler handlerPrevMouseRightButtonUp;
        private MouseButtonEventHandler handlerPrevMouseLeftButtonUp;
        /// <summary>
        /// Set by a left release on the check box and cleared by the Checked or Unchecked handler
        /// that follows. It tells them the toggle came from the mouse rather than from code.
        /// </summary>
        private bool doCountCheck;

        public ScanThumbnailItemView()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                // A failure while building the markup is only logged, so the control still exists
                // without its content.
                LoggerPSC.Default.Error(string.Format("Failed to ScanThumbnailItemView.ErrorCode:{0}", ex.Message));
            }
        }

        private void picPanel_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                InitHandler();

                // Both index panels are declared, and only the one matching the language style
                // stays visible.
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bArabicStyle)
                {
                    indexPanel.Visibility = Visibility.Collapsed;
                }
                else
                {
                    indexPanelForArabic.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to picPanel_Loaded.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// ハンドラを初期化する
        /// </summary>
        private void InitHandler()
        {
            try
            {
                // The preview release tunnels to the check box before the box toggles on release,
                // so the flag is already set when Checked or Unchecked runs.
                this.handlerPrevMouseLeftButtonUp = new MouseButtonEventHandler((sender, e) =>
                {
                    doCountCheck = true;
                });

                // An unchecked item is first selected by replaying a press and a release through
                // the view model, so that UpdateMenuItem works on this item. An already checked
                // item keeps the current selection.
                this.handlerPrevMouseRightButtonUp = new MouseButtonEventHandler((sender, e) =>
                {
                    if (this.checkBox1.IsChecked == false)
                    {
                        ((ScanThumbnailItemViewModel)DataContext).ItemClickedDown(sender, e);
                        ((ScanThumbnailItemViewModel)DataContext).ItemClickedUp(sender, e);
                    }
                    ((ScanThumbnailItemViewModel)DataContext).UpdateMenuItem();
                });

                this.checkBox1.PreviewMouseLeftButtonUp += this.handlerPrevMouseLeftButtonUp;
                this.PreviewMouseRightButtonUp += this.handlerPrevMouseRightButtonUp;

                // Loaded can run again after the control is reattached, and each run builds new
                // delegates, so the ones held at that moment are the ones removed here.
                this.Unloaded += (p, q) =>
                {
                    if (this.handlerPrevMouseRightButtonUp != null)
                    {
                        this.PreviewMouseRightButtonUp -= this.handlerPrevMouseRightButtonUp;
                    }
                    if (this.handlerPrevMouseLeftButtonUp != null)
                    {
                        this.checkBox1.PreviewMouseLeftButtonUp -= this.handlerPrevMouseLeftButtonUp;
                    }
                };
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to InitHandler.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// A press on the page image selects it through the view model. The button itself handles
        /// the bubbling press, so the preview event is used.
        /// </summary>
        private void documentImage_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                ((ScanThumbnailItemViewModel)DataContext).ItemClickedDown(sender, e);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to documentImage_PreviewMouseLeftButtonDown.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// The release on the page image ends the selection, or opens the full page after a double
        /// click.
        /// </summary>
        private void documentImage_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                ((ScanThumbnailItemViewModel)DataContext).ItemClickedUp(sender, e);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to documentImage_PreviewMouseLeftButtonUp.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// チェックボックスのチェックイベント
        /// </summary>
        private void checkBox1_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Walks up the visual tree to the list view that holds this item. If none is
                // found, nothing happens.
                ScanThumbnailView owner = Utilities.SearchParentItem<ScanThumbnailView>(this);
                CheckBox checkBox = sender as CheckBox;

                if (owner != null && checkBox != null)
                {
                    // Runs before the view model hears of the check, so a checked indicator box
                    // under the owner is cleared first.
                    ResetIndicatorCheckState<CheckBox>(owner);
                    ScanThumbnailViewModel thumbnailVM = owner.DataContext as ScanThumbnailViewModel;
                    if (thumbnailVM != null)
                    {
                        // doCountCheck is passed along, so the view model also learns whether the
                        // user made this check.
                        thumbnailVM.CheckThumbnailItem(checkBox.IsChecked.Value, (ScanThumbnailItemViewModel)DataContext, doCountCheck);
                        thumbnailVM.SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.INVALID);
                        // A check set from code leaves the flag false, and the count call is
                        // skipped.
                        if (this.doCountCheck)
                        {
                            this.doCountCheck = false;
                            thumbnailVM.CountCheckedDocuments(1, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to checkBox1_Checked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// チェックボックスのチェック解除イベント
        /// </summary>
        private void checkBox1_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ScanThumbnailView owner = Utilities.SearchParentItem<ScanThumbnailView>(this);
                if (owner != null)
                {
                    ScanThumbnailViewModel thumbnailVM = owner.DataContext as ScanThumbnailViewModel;
                    if (thumbnailVM != null)
                    {
                        thumbnailVM.SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.INVALID);
                    }
                    // Works like the Checked handler: CountCheckedDocuments is called only for a
                    // mouse toggle, and the flag is reset.
                    if (this.doCountCheck)
                    {
                        this.doCountCheck = false;
                        thumbnailVM.CountCheckedDocuments(1, false);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to checkBox1_Unchecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Resets the indicator check state.
        /// インジケータのチェック状態をリセットする
        /// </summary>
        public static CheckBox ResetIndicatorCheckState<T>(Visual parent) where T : Visual
        {
            // Overwritten for each child examined. It is returned as it stands after the last
            // child looked at.
            CheckBox ret = null;
            try
            {
                // Depth-first walk below parent. A CheckBox child is tested but not searched
                // further, and any other child is searched recursively.
                int count = VisualTreeHelper.GetChildrenCount(parent);
                for (int i = 0; i < count; i++)
                {
                    Visual child = (Visual)VisualTreeHelper.GetChild(parent, i);
                    ret = child as CheckBox;
                    if (ret == null)
                    {
                        ret = ResetIndicatorCheckState<T>(child);
                    }

                    if (ret != null)
                    {
                        if (ret.IsChecked == true)
                        {
                            // Only the two indicator names are reset. Other checked boxes, such as
                            // item check boxes, are left alone.
                            if (ret.Name == "ckbIndicator"
                                || ret.Name == "ckbIndicatorAfter")
                            {
                                ret.IsChecked = false;
                                // This break ends only the loop at this depth. The caller receives
                                // the box already unchecked, so it does not break and goes on to
                                // its remaining children. For example, with checked indicators
                                // under two different children of the owner, both are cleared. A
                                // second indicator among siblings at the same depth is not
                                // reached.
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetVisualChild.ErrorCode:{0}", err.Message));
            }
            // The result may be null, a box that is not an indicator, or an indicator just
            // unchecked. checkBox1_Checked does not use it.
            return ret;
        }
    }
}
