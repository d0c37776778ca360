using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ServiceModel;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;
using SPLiberationLib;

using HWND = System.IntPtr;   //__int64

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// ViewModel of ScanBrowse
    /// </summary>
    public partial class ScanBrowseViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// This function allows the UI of ToolBar on [Scan/Browse] Tab to reflect which mode is set as filter mode.
        /// </summary>
        private void SetFilterVisibility()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                //Initialize flags to false. Because base class WorkspaceViewModel is singleton,
                //flags which has been set when one tab is activated stays as the status and reflects as UI display.
                //For example, when FilterBlankPage is activated, that UI flag stays Enabled state after switching tab,
                //unless Unindexed tab is selected.
                FilterOffVisibility = false;
                // All flags are cleared before one is set, so at most one filter icon shows as
                // active. A FILTER_MODE value not listed below leaves every filter flag false.
                FilterMultifeedVisibility = false;
                FilterAIQCVisibility = false;
                FilterBlankPageVisibility = false;
                FilterMarkViewVisibility = false;
                FilterUnindexedVisibility = false;

                //Change filter icon on ToolBar based on the setting
                if (GlobalVariablesModel.m_FilterMode == SuspendJobBean.FILTER_MODE.FILTEROFF)
                {
                    FilterOffVisibility = true;
                }
                else if (GlobalVariablesModel.m_FilterMode == SuspendJobBean.FILTER_MODE.FILTERMULTIFEED)
                {
                    FilterMultifeedVisibility = true;
                }
                else if (GlobalVariablesModel.m_FilterMode == SuspendJobBean.FILTER_MODE.FILTERAIQC)
                {
                    FilterAIQCVisibility = true;
                }
                else if (GlobalVariablesModel.m_FilterMode == SuspendJobBean.FILTER_MODE.FILTERBLANCKPAGE)
                {
                    FilterBlankPageVisibility = true;
                }
                else if (GlobalVariablesModel.m_FilterMode == SuspendJobBean.FILTER_MODE.FILTERMARK)
                {
                    FilterMarkViewVisibility = true;
                }
                else if (GlobalVariablesModel.m_FilterMode == SuspendJobBean.FILTER_MODE.FILTERUNINDEXED)
                {
                    FilterUnindexedVisibility = true;
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetFilterVisibility.ErrorCode:{0}", e.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// This function allows the UI of ToolBar on [Scan/Browse] Tab to reflect which mode is set as Displaysharp mode.
        /// </summary>
        private void SetDisplaySharpVisibility()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                //Initialize flags to false. Because base class WorkspaceViewModel is singleton,
                //flags which has been set when one tab is activated stays as the status and reflects as UI display.
                //For example, when DisplaySharp is activated, that UI flag stays Enabled state after switching tab,
                //unless Unindexed tab is selected.
                DisplaySharp1ModeVisibility = false;
                // Cleared first for the same reason as the filter flags: any mode not listed below
                // leaves all three flags false.
                DisplaySharp2ModeVisibility = false;
                DisplaySharp3ModeVisibility = false;

                //Change Displaysharp icon on ToolBar based on the setting
                if (GlobalVariablesModel.m_DisplaySharpMode == Const.DISPLAYSHARP_MODE.DISPLAYSHARP1)
                {
                    DisplaySharp1ModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_DisplaySharpMode == Const.DISPLAYSHARP_MODE.DISPLAYSHARP2)
                {
                    DisplaySharp2ModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_DisplaySharpMode == Const.DISPLAYSHARP_MODE.DISPLAYSHARP3)
                {
                    DisplaySharp3ModeVisibility = true;
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetDisplaySharpVisibility.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// This function allows the UI of ToolBar on [Scan/Browse] Tab to reflect which mode is set as File mode.
        /// </summary>
        private void SetFileVisibility()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                //Initialize flags to false. Because base class WorkspaceViewModel is singleton,
                //flags which has been set when one tab is activated stays as the status and reflects as UI display.
                //For example, when Print is selected, that UI flag stays Enabled state after switching tab,
                //unless Unindexed tab is selected.
                InsertFileModeVisibility = false;
                // FILE_MODE.NONE shows the insert file icon as active. Any mode other than NONE or
                // PRINT leaves both flags false.
                PrintModeVisibility = false;

                //Change File icon on ToolBar based on the setting
                if (GlobalVariablesModel.m_FileMode == Const.FILE_MODE.INSERTFILE)
                {
                    InsertFileModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_FileMode == Const.FILE_MODE.PRINT)
                {
                    PrintModeVisibility = true;
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetFileVisibility.ErrorCode:{0}", e.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// This function update thumbnails to the image which Displaysharp mode is already applied on
        /// </summary>
        private void UpdateItemViewModel(int streamCoutner)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // The page info is fetched again for every item over the channel, so thumbnails
                // pick up files regenerated after a sharpness mode change. A failure on one page
                // stops the refresh of the remaining pages.
                for (var i = 0; i < itemViewModel.Count; i++)
                {
                    //Getting information of the page from process common
                    PageInfo pageInfo = ScanChannel.GetPageInfo(itemViewModel[i].iPageIndex);
                    //Update the thumbnail image by the information of the page from process common.
                    itemViewModel[i].UpdateImagePath(pageInfo.TempThumbnailFilePath);
                }
            }
            catch (System.ServiceModel.FaultException<PSCProcException> fe)
            {
                // A fault from the process shows the scan error dialog as well as logging. Any
                // other exception is only logged.
                Utilities.Instance.ShowScanErrorMessage(fe.Detail, CommonFunc.PROCESS_TYPE.NONE, false);
                LoggerPSC.Default.Error(string.Format("Failed to UpdateItemViewModel.ErrorCode:{0}", fe.Detail.ErrorCode));
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UpdateItemViewModel.ErrorCode:{0}", e.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// This function decides which color of Dsipaly Sharp icons is used as Enabled and Disabled.
        /// Based on Configuration, Display Sharp can have 1 to 3 mode each of which color(brand color or a Monochrome color)
        /// is described as "DisplaySharpColorList" in C#.
        /// </summary>
        private void SetDisplaySharpButtonColor()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                if (DisplaySharpColorList != null)
                {
                    //Reading common process parameter which tells if Code Sheet is activated
                    DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode;
                    // In document type mode the code sheet setting is taken from the suspended
                    // job; otherwise it comes from the document type bean. The icon path depends
                    // on this setting.
                    switchByCodeSheetMode = GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER ? GlobalVariablesModel.suspendJobBean.m_SwitchByCodeSheetMode : GlobalVariablesModel.documentTypeBean.m_SwitchByCodeSheetMode;

                    //Set the icon of Displaysharp 1 when it is configured
                    if (DisplaySharpColorList.Count >= 1)
                    {
                        DisplaySharp1Color = Utilities.GetToolBarDisplaySharpIconPath(DisplaySharpColorList[0], switchByCodeSheetMode);
                    }

                    //Set the icon of Displaysharp 2 when it is configured
                    if (DisplaySharpColorList.Count >= 2)
                    {
                        DisplaySharp2Color = Utilities.GetToolBarDisplaySharpIconPath(DisplaySharpColorList[1], switchByCodeSheetMode);
                    }

                    //Set the icon of Displaysharp 3 when it is configured
                    if (DisplaySharpColorList.Count >= 3)
                    {
                        DisplaySharp3Color = Utilities.GetToolBarDisplaySharpIconPath(DisplaySharpColorList[2], switchByCodeSheetMode);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetDisplaySharpColor.Error:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// zoom in/out on the screen
        /// </summary>
        public void ChangeZoomOnRectangleRange(bool bSetSize)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // This overload uses the origin (0,0) as the zoom point. When bSetSize is true the
                // viewer therefore scrolls to the top-left corner.
                ChangeZoomOnRectangleRange(new System.Windows.Point(0,0), bSetSize);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ChangeZoomOnRectangleRange.Error:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// zoom in/out on the screen
        /// Calculate image zoom rate and viewer image size based on newly selected rectangle area 
        /// </summary>
        public void ChangeZoomOnRectangleRange(System.Windows.Point zoomPoint, bool bSetSize)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                //If image temporary file is not generated, skip it.
                //Since generating process and page information generating is creating different file,
                //these two files do not get complete at the same time.
                if (view == null || view.ImageViewer == null || view.ImageViewer.VM == null ||
                        view.ImageViewer.VM.GetCurrentMultiImageControlViewModel() == null ||
                        view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1 == null ||
                        (view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.UriSource == null &&
                        view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.StreamSource == null) ||
                        ViewImageInstance.getImage() == null)
                {
                    // The End debug line is written here as well, because this early return skips
                    // the End line at the bottom of the method.
                    LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                //Real pixel length of image in image information
                double fImgWidth = ViewImageInstance.getImage().Width;
                double fImgHeight = ViewImageInstance.getImage().Height;

                //Length by multiply it with zoom ratio
                //Initialize rate magnify value.
                double rateMagnify = 0;

                //Calculate aspect ratio of Horizontal and Vertical lengths, and save it to "width_Rate"
                double width_Rate = fImgWidth / fImgHeight;

                if (bSetSize)       //zoom in/out
                {
                    double TemporaryVerticalLength = 0;
                    double TemporaryHorizontalLength = 0;

                    // The rectangle's longer side picks the axis that drives the zoom. The other
                    // length is then derived from the image aspect ratio, so the zoomed image is
                    // never distorted.
                    if (zoomOnRectangleWidth >= zoomOnRectangleHeight)
                    {
                        //Calculate magnified ratio by using rectangle range and ratio between length and width of image.
                        rateMagnify = this.calculateRateMagnify(zoomScale, true);

                        //Calculate the size of zoomed image.
                        TemporaryVerticalLength = fImgHeight * zoomScale * rateMagnify;
                        // Example: for a 1000x2000 image (width_Rate 0.5) at zoomScale 1 with
                        // rateMagnify 2, the vertical length is 2000*1*2 = 4000 and the horizontal
                        // length is 4000*0.5 = 2000.
                        TemporaryHorizontalLength = TemporaryVerticalLength * width_Rate;
                    }
                    else
                    {
                        //Calculate magnified ratio by using rectangle range and ratio between length and width of image.
                        rateMagnify = this.calculateRateMagnify(zoomScale, false);

                        //Calculate the size of zoomed image.
                        TemporaryHorizontalLength = fImgWidth * zoomScale * rateMagnify;
                        TemporaryVerticalLength = TemporaryHorizontalLength / width_Rate;
                    }

                    //Calculate the actual zoom ratio
                    this.zoomScale = TemporaryHorizontalLength / fImgWidth;

                    //Threshold value of zoomScale. If it is, make the threshold value the zoomScale.
                    if (this.zoomScale >= 4)
                    {
                        this.zoomScale = 4;
                    }
                    else if (this.zoomScale <= 0.25)
                    {
                        this.zoomScale = 0.25;
                    }

                    //change the size of scroll viewer based on the zoomed image.
                    this.ViewerSizeChange(TemporaryHorizontalLength, TemporaryVerticalLength);

                    //Calculate the position to set based on scroll viewer range
                    coodinatePointX = rateMagnify * zoomPoint.X;
                    coodinatePointY = rateMagnify * zoomPoint.Y;

                    //Set it to current scroll of scroll viewer
                    this.view.scrollViewer1.ScrollToHorizontalOffset(coodinatePointX);
                    this.view.scrollViewer1.ScrollToVerticalOffset(coodinatePointY);
                }
                else                //Change ratio and size of viewer based on current zoom ratio
                {
                    //Initialize new lengths of height and width
                    double viewerSize_Height = 0;
                    double viewerSize_Width = 0;
                    // Re-applies the current zoomScale without changing it. Example: a 1000x2000
                    // image at zoomScale 1.5 gives a viewer of 1500 by 3000.
                    viewerSize_Width = fImgWidth * zoomScale;
                    viewerSize_Height = viewerSize_Width / width_Rate;

                    //Change scroll viewer based on new image size
                    this.ViewerSizeChange(viewerSize_Width, viewerSize_Height);
                    // Restores the offsets saved by the last rectangle zoom, so resizing keeps the
                    // same position in view.
                    this.view.scrollViewer1.ScrollToHorizontalOffset(this.coodinatePointX);
                    this.view.scrollViewer1.ScrollToVerticalOffset(this.coodinatePointY);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ChangeZoomOnRectangleRange.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        /// <summary>
        /// calculate magnified rate based on selected range
        /// </summary>
        /// <returns>Magnified rate</returns>
        private double calculateRateMagnify(double tempZoomScale, bool WidthFlag)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            //Initialize rate of magnify
            double ratemagnify = 1;

            try
            {
                if (WidthFlag)
                {
                    // The rate is how many times the selected rectangle fits across the main
                    // layout. A wider rectangle gives a smaller rate, so it zooms in less.
                    ratemagnify = view.layout_Main.ActualWidth / zoomOnRectangleWidth;
                }
                else
                {
                    ratemagnify = view.layout_Main.ActualHeight / zoomOnRectangleHeight;
                }

                //Limit the zoom to 400%
                if ((tempZoomScale * ratemagnify) > 4)
                {
                    // Scales the rate down so that tempZoomScale * ratemagnify comes to exactly 4.
                    // For example, with a layout width of 800 and a rectangle width of 200 the
                    // rate is 4; at zoomScale 2 the product 8 exceeds 4, so the rate becomes 4 / 2 = 2.
                    ratemagnify = 4 / tempZoomScale;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to calculateRateMagnify.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

            // If an exception was caught above, the rate returned is whatever value it held at
            // that point; it starts at 1, which means no extra magnification.
            return ratemagnify;
        }

        /// <summary>
        /// Get pageIndex of check items in listbox
        /// </summary>
        /// <param name="items">ScanBrowseItemViewModel</param>
        /// <param name="pageIndexList">pageIndex of check items in listbox</param>
        private void GetSelectedItemPageIndexLst(List<ScanBrowseItemViewModel> items, out List<int> pageIndexList)
        {
            pageIndexList = new List<int>();
            foreach (ScanBrowseItemViewModel tempItem in items)
            {
                // Only checked items are collected, in list order. An empty or unchecked list
                // gives an empty result, never null.
                if (tempItem.isChecked == true)
                {
                    pageIndexList.Add(tempItem.IndexItem);
                }
            }
        }

        /// <summary>
        /// Check the scan button of the main window unless a configuration test is running
        /// </summary>
        private static void CheckMainWindowScanButton()
        {
            // During a configuration test the main window buttons are left unchanged.
            if (GlobalVariablesModel.m_ScanFromViewMode != Const.SCANFROMVIEW_MODE.FROMCONFIGTEST)
            {
                MainWindowViewModel mainWindowViewModel = WorkSpaceInstance.Instance.getMainWindowInstance();
                // The first flag marks the scan button as checked; the other three are cleared.
                mainWindowViewModel.SetMainWindowButtonChecked(true, false, false, false);
            }
        }

        /// <summary>
        /// Clear the status message of the main window
        /// </summary>
        private static void ClearStatusMessage()
        {
            App.mainWin.StatusMessage.Text = string.Empty;
        }
    }
}
