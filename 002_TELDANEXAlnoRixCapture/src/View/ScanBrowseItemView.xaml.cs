/*
 * Code-behind for one item in the scan browse list, plus a converter that adds a number to a bound
 * double. Presses on the page image and right-clicks go to the item's ScanBrowseItemViewModel. The
 * check box's Checked and Unchecked events find the enclosing ScanBrowseView and report to its
 * ScanBrowseViewModel. A left-button release on the check box sets doCountCheck, which the next
 * Checked or Unchecked event consumes to count the change once. The handlers wired in InitHandler
 * are removed again when the control unloads.
 */
namespace TELDANEX.AlnoRix.Capture.View {
    using System.Windows.Controls;
    using System;
    using System.Windows.Interop;
    using System.Windows;
    using System.Runtime.InteropServices;
    using System.Windows.Media.Animation;
    using TELDANEX.AlnoRix.Capture.ViewModel;
    using System.Windows.Media;
    using System.Windows.Input;
    using TELDANEX.AlnoRix.Capture.Util;
    using TELDANEX.AlnoRix.Capture.Model;
    using System.Windows.Data;
    using System.CodeDom.Compiler;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
    
    /// <summary>
    /// ScanBrowseItemView.xaml の相互作用ロジック
    /// </summary>
    public partial class ScanBrowseItemView : UserControl {
        /// <summary>
        /// Handlers are kept in fields so the Unloaded callback can detach the same delegate
        /// instances.
        /// </summary>
        private MouseButtonEventHandler handlerPrevMouseRightButtonUp;
        private MouseButtonEventHandler handlerPrevMouseLeftButtonUp;
        /// <summary>
        /// Set by a left-button release on the check box and cleared by the Checked or Unchecked
        /// handler that follows; only then is CountCheckedDocuments called.
        /// </summary>
        private bool doCountCheck;

        public ScanBrowseItemView() {
            try {
                InitializeComponent();
            }
            catch (System.Exception objException) {
			    LoggerPSC.Default.Error("Failed to ScanBrowseItemView.ErrorCode:" + objException.Message);
		    }
        }

        private void picPanel_Loaded(object sender, RoutedEventArgs e) {
            try {
                InitHandler();
                // One index panel stays visible: the Arabic-style one when the language style is
                // Arabic, the other one otherwise.
                if(GlobalVariablesModel.LANGUAGESTYLE.m_bArabicStyle) {
                    this.indexPanel.Visibility = System.Windows.Visibility.Hidden;
                } else {
                    this.indexPanelForArabic.Visibility = System.Windows.Visibility.Hidden;
                }
            }
            catch (System.Exception objException) {
			    LoggerPSC.Default.Error("Failed to picPanel_Loaded.ErrorCode:" + objException.Message);
		    }
        }

        private void InitHandler() {
            try {
                // Unloaded detaches the subscriptions made below, which InitHandler adds again
                // each time Loaded runs.
                this.Unloaded += (_, __) => {
                    if (handlerPrevMouseLeftButtonUp != null) checkBox1.PreviewMouseLeftButtonUp -= handlerPrevMouseLeftButtonUp;
                    if (handlerPrevMouseRightButtonUp != null) this.PreviewMouseRightButtonUp -= handlerPrevMouseRightButtonUp;
                };

                // Preview events arrive before the check box toggles on release, so the flag is
                // already set when Checked or Unchecked runs.
                this.handlerPrevMouseLeftButtonUp = (sender, e) => {
                    doCountCheck = true;// to prevent execute CheckBrowseItem() of Check-event from ScanBrowseItemView's CheckBox, when it already executed in ScanBrowseItemViewModel.ItemClickedUp()
                };

                this.handlerPrevMouseRightButtonUp = (sender, e) => {
                    // A right-click on an unchecked item first replays a press and a release on
                    // it, selecting it as a left click would, and only then are the menu items
                    // updated.
                    if (this.checkBox1.IsChecked != true) {
                        ((ScanBrowseItemViewModel)this.DataContext).ItemClickedDown(sender, e);
                        ((ScanBrowseItemViewModel)this.DataContext).ItemClickedUp(sender, e);
                    }

                    ((ScanBrowseItemViewModel)this.DataContext).UpdateMenuItem();
                };

                this.checkBox1.PreviewMouseLeftButtonUp += this.handlerPrevMouseLeftButtonUp;
                this.PreviewMouseRightButtonUp += this.handlerPrevMouseRightButtonUp;
            }
            catch (System.Exception objException) {
			    LoggerPSC.Default.Error("Failed to InitHandler.ErrorCode:" + objException.Message);
		    }
        }

        private void checkBox1_Checked(object sender, RoutedEventArgs e) {
            try {
                // Nothing is reported unless an enclosing ScanBrowseView is found and the sender
                // is a CheckBox.
                ScanBrowseView parentItem = Utilities.SearchParentItem<ScanBrowseView>(this);
                CheckBox cboxSrc = sender as CheckBox;

                if (parentItem != null && cboxSrc != null) {
                    // Checked indicator boxes in the parent view are cleared before the new check
                    // is recorded.
                    ResetIndicatorCheckState<CheckBox>(parentItem);
                    ScanBrowseViewModel vm = parentItem.DataContext as ScanBrowseViewModel;
                    if (vm != null) {
                        vm.CheckBrowseItem(cboxSrc.IsChecked.Value, ((ScanBrowseItemViewModel)this.DataContext), doCountCheck);
                        vm.SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.NONE); // to not show Unchecked-Storyboard by deleting Checked item
                        if (doCountCheck) {
                            doCountCheck = false; // for reset
                            vm.CountCheckedDocuments(1, false);
                        }
                    }
                }
            }
            catch (System.Exception objException) {
			    LoggerPSC.Default.Error("Failed to checkBox1_Checked.ErrorCode:" + objException.Message);
		    }
        }

        /// <summary>
        /// A press on the page image hands the click to the item's view model, which selects the
        /// page (alone, or with Ctrl or Shift held).
        /// </summary>
        private void documentImage_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            try {
                ((ScanBrowseItemViewModel)this.DataContext).ItemClickedDown(sender, e);
            }
            catch (System.Exception objException) {
                LoggerPSC.Default.Error("Failed to documentImage_PreviewMouseLeftButtonDown.ErrorCode:" + objException.Message);
            }
        }

        /// <summary>
        /// The release on the page image ends the click begun in the press handler.
        /// </summary>
        private void documentImage_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            try {
                ((ScanBrowseItemViewModel)this.DataContext).ItemClickedUp(sender, e);
            }
            catch (System.Exception objException) {
                LoggerPSC.Default.Error("Failed to documentImage_PreviewMouseLeftButtonUp.ErrorCode:" + objException.Message);
            }
        }

        /// <summary>
        /// Unlike the Checked handler, this one makes no CheckBrowseItem call; it resets the
        /// storyboard state and, after a direct click, updates the count.
        /// </summary>
        private void checkBox1_Unchecked(object sender, RoutedEventArgs e) {
            try {
                ScanBrowseView parentItem = Utilities.SearchParentItem<ScanBrowseView>(this);

                if (parentItem != null) {
                    ScanBrowseViewModel vm = parentItem.DataContext as ScanBrowseViewModel;
                    if (vm != null) {
                        vm.SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.NONE); // to not show Unchecked-Storyboard by deleting Checked item
                    }
                    if (doCountCheck) {
                        doCountCheck = false; // for reset
                        vm.CountCheckedDocuments(1, false);
                    }
                }
            }
            catch (System.Exception objException) {
			    LoggerPSC.Default.Error("Failed to checkBox1_Unchecked.ErrorCode:" + objException.Message);
		    }
        }

        // checked x to ckbIndicator
        public static CheckBox ResetIndicatorCheckState<T>(Visual parent) where T :Visual {
            // Depth-first walk: a child that is not a CheckBox is searched recursively, and a
            // checked CheckBox named ckbIndicator or ckbIndicatorAfter is unchecked and ends the
            // loop at its level. A match found in a nested call comes back already unchecked, so
            // the caller's test fails and it goes on with the next sibling. The result is the
            // match, or whatever the last child examined yielded, which may be null.
            CheckBox cbox = null;

            try {
			    int iVisualCount = VisualTreeHelper.GetChildrenCount(parent);
			    for (int iIndex = 0; iIndex < iVisualCount; iIndex++) {
				    Visual childVisual = (Visual)VisualTreeHelper.GetChild(parent, iIndex);
				    cbox = childVisual as CheckBox;
			        if (cbox == null) {
                        cbox = ResetIndicatorCheckState<T>(childVisual);
                    }
                    if (cbox != null && cbox.IsChecked == true && (cbox.Name == "ckbIndicator" || cbox.Name == "ckbIndicatorAfter")) {
                        cbox.IsChecked = false;

                        break;
                    }
                }
            }
            catch(System.Exception objException) {
			    LoggerPSC.Default.Error("Failed to GetVisualChild.ErrorCode:" + objException.Message);
		    }
            return cbox;
        } 
    }

    public class AddValueConverter : IValueConverter {
        /// <summary>
        /// Adds the parameter to the bound value, so a value of 12.5 with parameter "4" gives 16.5.
        /// If the value is not a boxed double, both stay 0 and the result is 0. A parameter that
        /// fails to parse, or is null, returns the value alone. Parsing uses the current culture.
        /// </summary>
        public object Convert(object value, System.Type targetType,object parameter, System.Globalization.CultureInfo culture) {
       	    double dValue = 0;
            double dParameter = 0;

            try {
            	dValue = (double)value;
	            dParameter = double.Parse((string)parameter);
            }
            catch (System.Exception objException) {
		        LoggerPSC.Default.Error("Failed to Convert.ErrorCode:" + objException.Message);
	        }

            return dValue + dParameter;
        }
        /// <summary>
        /// Converting back is not supported; null is returned for any input.
        /// </summary>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            return null;
        }
    }    
}
