/*
 * Code-behind for one field row in the scan field panel: it forwards mouse and touch presses to
 * the row's ScanFieldItemViewModel, commits text box and combo box values through
 * UpdateCurrentField, and decides whether a choice drop-down may stay open. On focus it marks the
 * enclosing ScanFullPageView through bIsFieldGotFocus. It sends keyboard focus to that page's
 * btnLostFocus when an image tool is active or the field is disabled, and otherwise may pick the
 * panel's first field. Every handler catches and logs its exceptions, so a failure inside one
 * never reaches WPF event dispatch. Each handler casts DataContext to ScanFieldItemViewModel, so a
 * null DataContext or one of another type ends in a logged exception and no action.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.ViewModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Control.Interface;
using TELDANEX.AlnoRix.Capture.Model;
using System.Collections.Generic;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

namespace TELDANEX.AlnoRix.Capture.View.UIParts
{
    /// <summary>
    /// ScanFieldItemView.xaml の相互作用ロジック
    /// </summary>
    public partial class ScanFieldItemView : UserControl
    {
        /// <summary>
        /// Initializes ScanFieldItemView class.
        /// </summary>
        public ScanFieldItemView()
        {
            try
            {
                // A failure here is only logged, so the control can exist without its XAML
                // elements having been built.
                this.InitializeComponent();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanFieldItemView.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// A press anywhere on the field, its text box included, makes it the selected field.
        /// </summary>
        private void fieldItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                ((ScanFieldItemViewModel)this.DataContext).ItemClickedDown(sender, e);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to fieldItem_PreviewMouseLeftButtonDown.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// A touch on the field; the view model ignores the mouse events a touch raises.
        /// </summary>
        private void fieldItem_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            try
            {
                ((ScanFieldItemViewModel)this.DataContext).ItemTouchedDown(sender, e);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to fieldItem_PreviewTouchDown.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Set curresponding field information
        /// </summary>
        /// <param name="sender">
        /// <see cref="object"/>
        /// </param>
        /// <param name="e">
        /// <see cref="RoutedEventArgs"/>
        /// </param>
        private void fieldResult_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // The host page is looked up by walking up from this control; when no
                // ScanFullPageView encloses the row, the handler does nothing.
                ScanFullPageView scanFullPageView = Utilities.SearchParentItem<ScanFullPageView>(this);
                if (scanFullPageView != null && scanFullPageView.RightPanel != null)
                {
                    // This flag stays set until textBoxFieldResult_LostFocus clears it again.
                    scanFullPageView.bIsFieldGotFocus = true;
                    var m_ViewModel = scanFullPageView.RightPanel.DataContext as ScanFieldViewModel;
                    // -1 means no field has been chosen; it is only replaced by a non-negative
                    // index.
                    int focusIndex = -1; // Find fillinable index

                    // If it's magnify and draw zone, disable field cursorlook
                    if ((scanFullPageView.VM != null
                        && (scanFullPageView.VM.IsDrawZoneChecked == true || scanFullPageView.VM.IsMagnifierChecked || scanFullPageView.VM.IsZoomOnRectangleChecked)))
                    {
                        // While draw-zone, magnifier or zoom-on-rectangle mode is on, the field
                        // text box is not allowed to keep keyboard focus.
                        scanFullPageView.btnLostFocus.Focus();
                    }
                    else
                    {
                        // Focusing a row only chooses a field when the panel has no selection yet,
                        // and the field chosen is the first one GetFirstFieldIndex returns, not
                        // necessarily this row.
                        if (m_ViewModel != null && m_ViewModel.SelectedIndex == -1)
                        {
                            if (((ScanFieldItemViewModel)this.DataContext).IsFieldEnabled)
                            {
                                focusIndex = WorkSpaceInstance.Instance.GetFirstFieldIndex();
                                // A negative result means no field was found, so SelectedIndex
                                // keeps its -1.
                                if (focusIndex >= 0)
                                {
                                    m_ViewModel.SelectedIndex = focusIndex;
                                }
                            }
                            else
                            {
                                // A disabled field gives its focus straight away to btnLostFocus,
                                // so it cannot be typed into.
                                scanFullPageView.btnLostFocus.Focus();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to fieldResult_GotFocus.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// fieldItem lost focus, update current field
        /// </summary>
        /// <param name="sender">
        /// <see cref="object"/>
        /// </param>
        /// <param name="e">
        /// <see cref="RoutedEventArgs"/>
        /// </param>
        private void textBoxFieldResult_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clears the flag that fieldResult_GotFocus set on the same page.
                ScanFullPageView scanFullPageView = Utilities.SearchParentItem<ScanFullPageView>(this);
                if (scanFullPageView != null)
                {
                    scanFullPageView.bIsFieldGotFocus = false;
                }

                // Only a TextBox sender is committed; any other sender type leaves the view model
                // unchanged.
                if (sender != null)
                {
                    TextBox textBoxField = sender as TextBox;
                    if (textBoxField != null)
                    {
                        ((ScanFieldItemViewModel)this.DataContext).UpdateCurrentField(textBoxField.Text);
                    }
                }
            }
            catch (Exception ex)
            {
                // The text reaches the view model only when the box loses focus, not on each
                // keystroke.
                LoggerPSC.Default.Debug(string.Format("Failed to InputTextChanged.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// ChoiceField List SelectionChanged
        /// </summary>
        /// <param name="sender">
        /// ChoiceField List
        /// </param>
        /// <param name="e">
        /// e <see cref="SelectionChangedEventArgs"/>
        /// </param>
        private void ChoiceList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                string value = string.Empty;
                // With no selection (SelectedValue null), nothing is committed and the empty
                // initial value is never sent.
                if (comboBoxFieldResult != null && comboBoxFieldResult.SelectedValue != null)
                {
                    // The committed value is the ToString of SelectedValue, not the displayed
                    // item.
                    value = comboBoxFieldResult.SelectedValue.ToString();
                    ((ScanFieldItemViewModel)this.DataContext).UpdateCurrentField(value);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Debug(string.Format("Failed to ChoiceList_SelectionChanged.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// ChoiceField List opened.
        /// </summary>
        /// <param name="sender">
        /// ChoiceField List
        /// </param>
        /// <param name="e">
        /// <see cref="EventArgs"/>
        /// </param>
        private void ChoiceList_DropDownOpened(object sender, EventArgs e)
        {
            try
            {
                // The sticky setting is read from FieldSettingsList at this row's FieldIndex; an
                // index outside the list throws and is only logged.
                bool bSticky = GlobalVariablesModel.documentTypeBean.FieldSettingsList[((ScanFieldItemViewModel)this.DataContext).FieldIndex].m_bSticky;
                // A sticky field can only be chosen on a document's first page: for a sticky field
                // on page two, IsOpenChoiceList is set false and the list shuts, while on page one
                // OpenChoiceListField runs.
                if (bSticky && !ScanFullPageViewModel.IsFirstPageInDocument)
                {
                    ((ScanFieldItemViewModel)this.DataContext).IsOpenChoiceList = false;
                }
                else
                {
                    ((ScanFieldItemViewModel)this.DataContext).OpenChoiceListField();
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Debug(string.Format("Failed to ChoiceList_DropDownOpened.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// ChoiceField List closed.
        /// </summary>
        /// <param name="sender">
        /// ChoiceField List
        /// </param>
        /// <param name="e">
        /// <see cref="EventArgs"/>
        /// </param>
        private void ChoiceList_DropDownClosed(object sender, EventArgs e)
        {
            // Resetting this flag matters because ScanFieldView's key handler skips Up, Down and
            // shortcut navigation while IsOpenChoiceList is true.
            try
            {
                ((ScanFieldItemViewModel)this.DataContext).IsOpenChoiceList = false;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Debug(string.Format("Failed to ChoiceList_DropDownClosed.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Show the arrow cursor while moving over the zoom canvas
        /// </summary>
        /// <param name="sender">
        /// popup canvas <see cref="Canvas"/>
        /// </param>
        /// <param name="e">
        /// Mouse event <see cref="MouseEventArgs"/>
        /// </param>
        private void canvas_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // Mouse.OverrideCursor applies to the whole application and stays in force until
                // other code resets it; it is set again on every move.
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to canvas_MouseMove.ErrorCode:{0}", ex.Message));
            }
        }
    }
}
