/*
 * Helpers for the capture application's profile checks, zone-recognition tests and context help.
 * The checks decide whether an auto-release profile needs an edit page, whether a name matches a
 * reserved Windows device word, and whether a destination folder string is acceptable; none of
 * them throws, and each logs errors and falls back to a fixed result. The barcode and OCR test
 * helpers copy a detection rectangle from the profile and pass it to DocumentBeanChannel,
 * returning Const.EMPTY_STRING on failure. Help opens a topic from a compiled help file, or, in
 * the Pro edition, a web-help page. The web path works in two steps: ShowWebBrowserHelp stores the
 * target URL in GlobalVariablesModel and starts a timer, and dispatcherTimer_Tick later sends the
 * browser there once WaitForNavigated finds the help window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.IO;
using System.Linq;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using System.Diagnostics;
using System.Reflection;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.ViewModel;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Threading;

namespace TELDANEX.AlnoRix.Capture.Util
{
    public partial class Utilities
    {
        /// <summary>
        /// Returns false when an auto-release profile builds a release file name from a token that
        /// must be filled in by hand, and true otherwise. Profiles without m_bReleaseAfterScan
        /// always get true. A false result returns straight from the loop and skips the End debug
        /// log.
        /// </summary>
        public bool CheckDisplayEditPageDuringAutoRelease(DocumentTypeBean documentTypeBean)
        {
            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:Start", MethodBase.GetCurrentMethod()));

            //Retrieve profile information
            if (documentTypeBean.m_bReleaseAfterScan)
            {
                try
                {
                    // Exactly the first three folder and schema entries are examined. If the list
                    // holds fewer, indexing past its end throws, the catch logs it, and the method
                    // returns true.
                    for (int iReleaseCount = 0; iReleaseCount < 3; iReleaseCount++)
                    {
                        // Entries with m_bUseOutputFolder off are skipped, so their file-name
                        // tokens never force the edit page.
                        if (documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[iReleaseCount].m_bUseOutputFolder)
                        {
                            //Screen transition when the EDIT STR or the Page Counter is used for the release target file name in Auto mode to edit the page

                            if (documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[iReleaseCount].m_strImageFileName.Contains("<EDITSTR>") ||

                                        (documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[iReleaseCount].m_strImageFileName.Contains("<Page Counter>") &&
                                        documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[iReleaseCount].m_bEditPageCounter &&

                                        (!documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bLinkUpWithPrinter || (documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bLinkUpWithPrinter && !documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bPrintPageCounter))) ||

                                        (documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[iReleaseCount].m_strImageFileName.Contains("<Document Counter>") &&
                                        documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[iReleaseCount].m_bEditDocumentCounter)
                                )
                            {
                                // The tokens are matched with case-sensitive Contains. <Page
                                // Counter> counts only when the imprinter is not printing the page
                                // counter, because the printer-link test reduces to "not linked,
                                // or linked without m_bPrintPageCounter". Example: "<Page
                                // Counter>" with m_bEditPageCounter set, linked to the printer and
                                // m_bPrintPageCounter set, does not trigger. The same name with
                                // the printer unlinked returns false.
                                return false;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while reading the profile is only logged. Control then falls
                    // through to the true result.
                    LoggerPSC.Default.Error(string.Format("Failed to SettingsModel.ErrorCode:{0}", ex.Message));
                }
            }

            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", MethodBase.GetCurrentMethod()));
            // Reached when release-after-scan is off, when no checked entry uses an edit token, or
            // after a caught exception.
            return true;
        }

        /// <summary>
        /// Returns false when the name, with spaces trimmed and upper-cased, equals any word in
        /// Const.arrayWindowsDeviceWord, and true otherwise.
        /// </summary>
        public bool CheckWindowsDevice(string strFileName)
        {
            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                foreach (string WindowsDeviceWord in Const.arrayWindowsDeviceWord)
                {
                    // Only the space character is trimmed, so tabs or other whitespace stay part
                    // of the name. Because the input is upper-cased before the comparison, only
                    // upper-case entries in the array can ever match. Example: if the array held
                    // "W1", the input " w1 " becomes "W1" and matches, giving false.
                    if (strFileName.Trim(' ').ToUpper().CompareTo(WindowsDeviceWord) == 0)
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // A null file name throws here, is logged, and the method returns true, so a null
                // name is treated as not being a device word.
                LoggerPSC.Default.Error(string.Format("Failed to CheckWindowsDevice.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", MethodBase.GetCurrentMethod()));
            return true;
        }

        /// <summary>
        /// Wraps CheckWindowsDevice so that a name written as a tag, such as "&lt;X&gt;", is
        /// checked as its inner text. Any other string is checked unchanged.
        /// </summary>
        public bool CheckStringForWindowsDevice(string strFileName)
        {
            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // IndexOf finds the first '>'. Only when that first '>' is also the last character
                // is the string treated as a tag.
                int iResult = strFileName.IndexOf(">");
                string strTemp = strFileName;
                bool bResult = false;
                // The != -1 test is needed for the empty string. There IndexOf returns -1 and
                // Length - 1 is also -1, so without it "" would take the tag branch. Example:
                // "<ABC>" gives index 4, and its length is 5, so the tag branch is taken. "<A>B>"
                // gives index 2 against a length of 5, so the whole string is checked as is.
                if ((iResult == (strFileName.Length - 1)) && (iResult != -1))
                {
                    // Cutting at the '>' drops it. Replacing "<" with Const.EMPTY_STRING then
                    // strips every '<', so "<ABC>" is checked as "ABC".
                    strTemp = strTemp.Substring(0, iResult);
                    bResult = CheckWindowsDevice(strTemp.Replace("<", Const.EMPTY_STRING));

                    if (!bResult)
                    {
                        LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", MethodBase.GetCurrentMethod()));
                        return false;
                    }
                }
                else
                {
                    // Strings that are not a closed tag, including "" and names without '>', are
                    // checked whole.
                    bResult = CheckWindowsDevice(strTemp);

                    if (!bResult)
                    {
                        LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", MethodBase.GetCurrentMethod()));
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // A null name fails at IndexOf, is logged under the CheckWindowsDevice label, and
                // ends with true.
                LoggerPSC.Default.Error(string.Format("Failed to CheckWindowsDevice.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", MethodBase.GetCurrentMethod()));
            return true;
        }

        /// <summary>
        /// Confirm whether you specify a path string is appropriate 
        /// </summary>
        public bool CheckFolderStringNGPath(DocumentTypeBean.LINKING_TYPE ReleaseTo, string strFolder, DocumentTypeBean usingdocumentProfileInfo)
        {
            // Returns true when strFolder is an accepted destination for the given release type.
            // The result depends on the release type, on a rule expression resolved through
            // CommonFunc.GetRulesValues, and finally on the literal path format. Any exception,
            // such as Substring on a string that is too short, lands in the catch and yields
            // false.
            try
            {
                bool bResult = true;
                // For RELEASEAPI, a profile with m_bIsRequiresAccess sets bResult to false. This
                // sends it to the final else branch, which accepts without checking the format. An
                // API profile without that flag goes through the full rule and path checks.
                if (ReleaseTo == DocumentTypeBean.LINKING_TYPE.RELEASEAPI)
                {
                    //REST API
                    if (usingdocumentProfileInfo.DestinationSettings.m_ReleaseAPIInfo.m_bIsRequiresAccess)
                    {
                        // Confirms the availability or direct input
                        bResult = false;
                    }
                }

                //Check format and not Sharepoint or API
                if (ReleaseTo == DocumentTypeBean.LINKING_TYPE.NETWORK)
                {
                    //Check relative path
                    string driveFolderChk = strFolder.Substring(0, 1);
                    // For NETWORK, only a string whose first character is '/' is accepted. Any
                    // other NETWORK string leaves the if chain and reaches the false result. An
                    // empty string makes Substring throw, which also gives false.
                    if (driveFolderChk.Equals("/"))
                    {
                        //Relative path
                        return true;
                    }
                }
                else if (ReleaseTo != DocumentTypeBean.LINKING_TYPE.SPS && bResult == true &&
                          ReleaseTo != DocumentTypeBean.LINKING_TYPE.FILENET_CPS)
                {
                    //Is valid if there is a reference to the database
                    bool bisBarcode = false;
                    // Parses strFolder as a rule expression against the profile. bisBarcode is
                    // filled by the call but not read here.
                    List<RuleOject> List_RuleOject = CommonFunc.GetRulesValues(strFolder, false, usingdocumentProfileInfo, "", ref bisBarcode);

                    // Only the first parsed rule decides the result. Later rules in the list are
                    // ignored.
                    if (List_RuleOject != null && List_RuleOject.Count > 0)
                    {
                        // A folder taken from a choice list is accepted without any format check.
                        if (List_RuleOject[0].rulesType == RULES_TYPE.CHOICELIST)
                        {
                            //As a result of analyzing the form, designated as a List
                            return true;
                        }
                        else if (List_RuleOject[0].rulesType == RULES_TYPE.META_DATA)
                        {
                            foreach (Field FieldInfo in usingdocumentProfileInfo.FieldSettingsList)
                            {
                                // For a metadata rule, the first value in rulesValueList is
                                // compared as a string with each field's m_strFieldID to find the
                                // field it refers to. This cast assumes the values are held in a
                                // List<object>.
                                if (((List<object>)List_RuleOject[0].rulesValueList)[0].ToString() == FieldInfo.m_strFieldID)
                                {
                                    // A field that supplies the original file name is accepted,
                                    // since the path then comes from the source file.
                                    if (FieldInfo.m_FieldType == DocumentTypeBean.FIELD_TYPE.SYSTEM &&
                                        FieldInfo.m_SystemValueType == DocumentTypeBean.SYSTEM_VALUE_TYPE.ORIGINAL_FILE_NAME)
                                    {
                                        //As a result of analyzing the form, designated as the path
                                        return true;
                                    }
                                    else if (FieldInfo.m_FieldType == DocumentTypeBean.FIELD_TYPE.COMBINATION)
                                    {
                                        // For a combination field, each component ID is looked up
                                        // among all fields. The string is accepted if any
                                        // component is a SYSTEM field of type ORIGINAL_FILE_NAME.
                                        for (int i = 0; i < FieldInfo.m_strCombinationMetaDataIDList.Count; i++)
                                        {
                                            foreach (Field FieldInfo_Combi in usingdocumentProfileInfo.FieldSettingsList)
                                            {
                                                if (FieldInfo_Combi.m_strFieldID == FieldInfo.m_strCombinationMetaDataIDList[i] &&
                                                    FieldInfo_Combi.m_FieldType == DocumentTypeBean.FIELD_TYPE.SYSTEM &&
                                                    FieldInfo_Combi.m_SystemValueType == DocumentTypeBean.SYSTEM_VALUE_TYPE.ORIGINAL_FILE_NAME)
                                                {
                                                    //Analysis of the organization, if you specify a path by specifying the field value by the combination
                                                    return true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    //The drive letter, to determine whether the input format
                    string driveFolderChk = strFolder.Substring(0, 3);
                    // Drive form means a letter, then ":\". Example: "C:\Out" has "C" as its first
                    // character and ":\" as its next two, so it passes. A string shorter than
                    // three characters throws on the Substring above, so "C:" ends in the catch
                    // with false.
                    if (Regex.IsMatch(driveFolderChk.Substring(0, 1), "[A-Za-z]") && driveFolderChk.Substring(1, 2).Equals(":\\"))
                    {
                        //It is valid when you specify the format
                        return true;
                    }

                    //UNC path, to determine whether the input format
                    driveFolderChk = strFolder.Substring(0, 2);
                    // The literal is two backslashes, the start of a UNC path such as
                    // "\\server\share". A string that is just "\\" never gets here, because the
                    // three-character Substring above has already thrown.
                    if (driveFolderChk.Equals("\\\\"))
                    {
                        //It is valid when you specify the format
                        return true;
                    }
                }
                else
                {
                    //There is a need to enter, Sharepoint, API, TotalConnect
                    //If different from empty string, it is assumed that you are specifying a correct path
                    //If it is an empty string, this function should not have been called, I decided it.
                    return true;
                }
            }
            catch (Exception ex)
            {
                // The exception message is logged and the method falls through to false.
                LoggerPSC.Default.Error(string.Format("Failed to CheckFolderStringNGPath.ErrorCode:{0}", ex.Message));
            }
            // Reached by non-slash NETWORK paths, strings matching no accepted form, and all
            // caught exceptions.
            return false;
        }

        /// <summary>
        /// Runs barcode detection on one image file inside the barcode type's detection range. It
        /// returns the detected string, or Const.EMPTY_STRING if the call throws.
        /// </summary>
        public string testBarcode(string strFilePath, BarCode barcodetype)
        {
            string strTestResult =  Const.EMPTY_STRING;
            // The rectangle is built before the try, so a null barcodetype or BarcodeSepRange
            // throws to the caller instead of being logged.
            Proc.Interface.Bean.RECT rect = new Proc.Interface.Bean.RECT();
            rect.top = barcodetype.BarcodeSepRange.m_iDetectRangeTop;
            rect.left = barcodetype.BarcodeSepRange.m_iDetectRangeLeft;
            rect.right = barcodetype.BarcodeSepRange.m_iDetectRangeRight;
            rect.bottom = barcodetype.BarcodeSepRange.m_iDetectRangeBottom;
            try
            {
                // Each Is-flag turns one symbology on or off for this detection. The flags are
                // passed in the fixed order that GetBarcodeString expects.
                strTestResult = DocumentBeanChannel.GetBarcodeString(strFilePath, rect,
                    barcodetype.IsBarcodeTypeCodabar, 
                    barcodetype.IsBarcodeTypeCode128, 
                    barcodetype.IsBarcodeTypeCode39,
                    barcodetype.IsBarcodeTypeITF,
                    barcodetype.IsBarcodeTypeUpcEanJan,
                    barcodetype.IsBarcodeTypePDF417,
                    barcodetype.IsBarcodeTypeQRCode,
                    barcodetype.IsBarcodeTypeDataMatrix,
                    barcodetype.IsBarcodeTypeAztecCode
                    );
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("testBarcode.Error{0}", ex.Message));
            }
            // On failure strTestResult still holds its initial Const.EMPTY_STRING, so callers
            // cannot tell "nothing found" apart from an error by the result alone.
            return strTestResult;
        }

        /// <summary>
        /// Runs zone OCR on one image file using the OCR field's own detection range, language, ICR
        /// mode and text length. The page rotation is converted into a rotation number for the OCR
        /// call.
        /// </summary>
        public string testOCR(string strFilePath, OCR oCRtype, ConfigImage FieldImage)
        {
            string strTestResult = Const.EMPTY_STRING;
            try
            {
                //Rotation of the image
                int iRotateNo = -1;
                // Only ORIENTATION_0, ORIENTATION_270 and ORIENTATION_90 are mapped. Any other
                // orientation keeps iRotateNo at -1, and that value is passed to GetZoneOcrString
                // unchanged.
                if (FieldImage.m_PageRotate == PageInfo.ORIENTATION.ORIENTATION_0)
                {
                    //Returns the form image as a forward
                    iRotateNo = 0;
                }
                else if (FieldImage.m_PageRotate == PageInfo.ORIENTATION.ORIENTATION_270)
                {
                    //Returns the form image 90 degrees counterclockwise
                    iRotateNo = Const.NUM_INT_2;
                }
                else if (FieldImage.m_PageRotate == PageInfo.ORIENTATION.ORIENTATION_90)
                {
                    //Returns the form image 90 degrees clockwise
                    iRotateNo = Const.NUM_INT_1;
                }

                // The OCR zone comes from oCRtype.OcrSepRange, and it is built inside the try, so
                // a null range is logged and yields Const.EMPTY_STRING.
                Proc.Interface.Bean.RECT rect = new Proc.Interface.Bean.RECT();
                rect.top = oCRtype.OcrSepRange.m_iDetectRangeTop;
                rect.left = oCRtype.OcrSepRange.m_iDetectRangeLeft;
                rect.right = oCRtype.OcrSepRange.m_iDetectRangeRight;
                rect.bottom = oCRtype.OcrSepRange.m_iDetectRangeBottom;

                LoggerPSC.Default.Debug("GetZoneOcrString Start");

                // The shared job folder from GlobalVariablesModel is passed as the OCR working
                // location, so it must already be set when this runs.
                strTestResult = DocumentBeanChannel.GetZoneOcrString(strFilePath, GlobalVariablesModel.GetJobShareFolder(), rect, oCRtype.iOCRLanguage, iRotateNo, oCRtype.iIcrModeType, oCRtype.iIcrTextLength);

                LoggerPSC.Default.Debug("GetZoneOcrString End");
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("testOCR.Error{0}", ex.Message));
            }
            // Returns the recognised text, or Const.EMPTY_STRING when the OCR call throws.
            return strTestResult;
        }

        /// <summary>
        /// Same flow as testOCR, but the zone, ICR mode and text length come from the manual-entry
        /// parameters instead of oCRtype. Only the OCR language is still read from oCRtype.
        /// </summary>
        public string testManualEntry(string strFilePath, OCR oCRtype, DetectRange ManualDetectRange, ConfigImage FieldImage, DocumentTypeBean.ICR_MODETYPE ManialEntryIcrModeType, int ManialEntryIcrTextLength)
        {
            string strTestResult = Const.EMPTY_STRING;
            try
            {
                //Rotation of the image
                int iRotateNo = -1;
                // Here ORIENTATION_270 maps to Const.NUM_INT_1 and ORIENTATION_90 to
                // Const.NUM_INT_2. Any other orientation leaves -1.
                if (FieldImage.m_PageRotate == PageInfo.ORIENTATION.ORIENTATION_0)
                {
                    //Returns the form image as a forward
                    iRotateNo = 0;
                }
                else if (FieldImage.m_PageRotate == PageInfo.ORIENTATION.ORIENTATION_270)
                {
                    //Returns the form image 90 degrees counterclockwise
                    iRotateNo = Const.NUM_INT_1;
                }
                else if (FieldImage.m_PageRotate == PageInfo.ORIENTATION.ORIENTATION_90)
                {
                    //Returns the form image 90 degrees clockwise
                    iRotateNo = Const.NUM_INT_2;
                }

                // The rectangle is copied from ManualDetectRange, the range passed in by the
                // caller, not from oCRtype.OcrSepRange.
                Proc.Interface.Bean.RECT rect = new Proc.Interface.Bean.RECT();
                rect.top = ManualDetectRange.m_iDetectRangeTop;
                rect.left = ManualDetectRange.m_iDetectRangeLeft;
                rect.right = ManualDetectRange.m_iDetectRangeRight;
                rect.bottom = ManualDetectRange.m_iDetectRangeBottom;

                LoggerPSC.Default.Debug("GetZoneOcrString Start");

                // The caller's ICR mode and text length replace the values stored on oCRtype for
                // this single call.
                strTestResult = DocumentBeanChannel.GetZoneOcrString(strFilePath, GlobalVariablesModel.GetJobShareFolder(), rect, oCRtype.iOCRLanguage, iRotateNo, ManialEntryIcrModeType, ManialEntryIcrTextLength);

                LoggerPSC.Default.Debug("GetZoneOcrString End");
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("testOCR.Error{0}", ex.Message));
            }
            return strTestResult;
        }

        #region Show Help

        /// <summary>
        /// Entry point for help. overViewHelpNum 0 asks for help on the current screen, and 1, 2
        /// and 3 ask for fixed overview topics.
        /// </summary>
        public void ShowHelp(int overViewHelpNum)
        {
            // Non-Pro editions use the compiled help file. The Pro edition uses the web help shown
            // in the browser.
            if(!GlobalVariablesModel.IsPSCProVersion()) 
            {
                ShowCHMHelp(overViewHelpNum);
            }
            else 
            {
                ShowWebBrowserHelp(overViewHelpNum);
            }
        }

        /// <summary>
        /// Picks a topic page inside PSC.chm and opens it. "about_psc.html" stays as the topic when
        /// nothing below matches, for example for overViewHelpNum 4 or a screen not listed.
        /// </summary>
        public void ShowCHMHelp(int overViewHelpNum)
        {
            string htmlFile = "about_psc.html";

            // workspaces[0] is taken as the active screen. The list is read outside the try, so an
            // empty workspace list throws to the caller when overViewHelpNum is 0.
            ObservableCollection<WorkspaceViewModel> workspaces = WorkSpaceInstance.Instance.getInstance();
            if (overViewHelpNum == 0)
            {
                // The screen is identified by substring tests on the full type name of the first
                // workspace view model. The tests run top to bottom, and the first one that
                // matches wins.
                string viewName = workspaces[0].GetType().ToString();
                if (viewName.Contains("ScanDocListView"))
                {
                    htmlFile = "scan-rel.html";
                }
                else if (viewName.Contains("ScanBrowseView") 
                        || viewName.Contains("ScanFullPageView") 
                        || viewName.Contains("ScanThumbnailView") 
                        || viewName.Contains("ScanTwoPageView"))
                {
                    // On the scan page views, the scan topic is used when the view was opened from
                    // the scan document list or the suspended job is in SCAN state. The test-scan
                    // topic is used for config-test or TEST_SCAN. Otherwise the default topic
                    // stays.
                    if (GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMSCANDOCLIST ||
                        GlobalVariablesModel.suspendJobBean.m_JobState == SuspendJobBean.JOB_STATE.SCAN)
                    {
                        htmlFile = "scanedit-rel.html";
                    }
                    else if (GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMCONFIGTEST ||
                            GlobalVariablesModel.suspendJobBean.m_JobState == SuspendJobBean.JOB_STATE.TEST_SCAN)
                    {
                        htmlFile = "dbox_conf_testscan.html";
                    }
                }
                else if (viewName.Contains("BatchManagerView"))
                {
                    htmlFile = "batch-rel.html";
                }
                else if (viewName.Contains("ConfigDocListView"))
                {
                    htmlFile = "conf-rel.html";
                }
                else if (viewName.Contains("ConfigNameSettingView"))
                {
                    htmlFile = "dbox_conf_name.html";
                    // The name page defaults to its own topic. Only when the view and its VM exist
                    // and SubViewNum is 1 does it switch to the batch counter topic.
                    ConfigNameSettingView configNameSettingView = WorkSpaceInstance.Instance.getConfigNameSettingView();
                    if (configNameSettingView != null && configNameSettingView.VM != null)
                    {
                        if (configNameSettingView.VM.SubViewNum == Const.NUM_INT_1)
                        {//Batch
                            htmlFile = "dbox_setcount_batch.html";
                        }
                    }
                }
                else if (viewName.Contains("ConfigSourceSettingView"))
                {
                    htmlFile = "scantab-rel.html";
                }
                else if (viewName.Contains("ConfigDestinatoinSettingView"))
                {
                    // If the destination view or its VM is null, none of the branches below run
                    // and htmlFile stays "about_psc.html". The "destination-rel.html" fallback
                    // applies only when the VM exists but SubViewNum is not 1 to 6.
                    ConfigDestinatoinSettingView configDestinatoinSettingView = WorkSpaceInstance.Instance.getConfigDestinatoinSettingView();
                    if (configDestinatoinSettingView != null && configDestinatoinSettingView.VM != null)
                    {
                        if (configDestinatoinSettingView.VM.SubViewNum == Const.NUM_INT_1)
                        {//Network
                            htmlFile = "dbox_conf_setnf.html";
                        }
                        else if (configDestinatoinSettingView.VM.SubViewNum == Const.NUM_INT_2)
                        {//SharePoint
                            htmlFile = "dbox_conf_setsp.html";
                        }
                        else if (configDestinatoinSettingView.VM.SubViewNum == Const.NUM_INT_3)
                        {//FTP
                            htmlFile = "dbox_conf_setftp.html";
                        }
                        else if (configDestinatoinSettingView.VM.SubViewNum == Const.NUM_INT_4)
                        {//Other Applications
                            htmlFile = "dbox_conf_setapli.html";
                        }
                        else if (configDestinatoinSettingView.VM.SubViewNum == Const.NUM_INT_5)
                        {//PDF File
                            htmlFile = "dbox_conf_setpdf_jpeg.html";
                        }
                        else if (configDestinatoinSettingView.VM.SubViewNum == Const.NUM_INT_6)
                        {//Page Counter
                            htmlFile = "dbox_setcounter.html";
                        }
                        else
                        {
                            htmlFile = "destination-rel.html";
                        }
                    }
                }
                else if (viewName.Contains("ConfigMetaDataSettingView"))
                {
                    // SubViewNum 3 selects the OCR field topic, and any other value selects the
                    // general metadata topic. A null view or VM leaves the default.
                    ConfigMetaDataSettingView configMetaDataSettingView = WorkSpaceInstance.Instance.getConfigMetaDataSettingView();
                    if (configMetaDataSettingView != null && configMetaDataSettingView.VM != null)
                    {
                        if (configMetaDataSettingView.VM.SubViewNum == Const.NUM_INT_3)
                        {//OCR
                            htmlFile = "dbox_conf_ocr_field.html";
                        }
                        else
                        {//Normal
                            htmlFile = "meta-rel.html";
                        }
                    }
                }
                else if (viewName.Contains("ConfigSeparationSettingView"))
                {
                    // SubViewNum 1 selects the separation OCR field topic, and any other value
                    // selects the general separation topic. A null view or VM leaves the default.
                    ConfigSeparationSettingView configSeparationSettingView = WorkSpaceInstance.Instance.getConfigSeparationSettingView();
                    if (configSeparationSettingView != null && configSeparationSettingView.VM != null)
                    {
                        if (configSeparationSettingView.VM.SubViewNum == Const.NUM_INT_1)
                        {//OCR
                            htmlFile = "dbox_conf_ocr_field_sep.html";
                        }
                        else
                        {//Normal
                            htmlFile = "sepa-rel.html";
                        }
                    }
                }
                else if (viewName.Contains("ConfigTestSettingView"))
                {
                    htmlFile = "dbox_conf_test.html";
                }
            }
            else if (overViewHelpNum == 1)
            {
                // The numbered overviews ignore the current screen and use fixed topics.
                htmlFile = "opr_flowscan.html";
            }
            else if (overViewHelpNum == 2)
            {
                htmlFile = "conf-rel.html";
            }
            else if (overViewHelpNum == 3)
            {
                htmlFile = "opr_useful_functions.html";
            }

            try
            {
                string chmFilePath = "PSC.chm";
                // PSC.chm is expected directly in the installation directory.
                string chmFile = Path.Combine(CommonFunc.GetInstallationDirectory(), chmFilePath);
                // When the help file is missing, nothing is shown and nothing is logged.
                if (File.Exists(chmFile))
                {
                    // The "file.chm::/path" form names a page inside a compiled HTML Help file.
                    // Example: overViewHelpNum 1 opens PSC.chm::/psc/topic/opr_flowscan.html.
                    chmFile = chmFile + "::/psc/topic/" + htmlFile;
                    HtmlHelp(0, chmFile, 0x0001, "");
                }
            }
            catch (Exception ex)
            {
                // Failures from the HtmlHelp call or the path handling are only logged, and no
                // help window opens.
                LoggerPSC.Default.Error(string.Format("Failed to Open chm File.Error{0}", ex.Message));
            }
        }

        /// <summary>
        /// Builds the web-help URL for the current screen and stores it in
        /// GlobalVariablesModel.htmlFolderFile. It then opens a blank page and starts a timer, and
        /// dispatcherTimer_Tick later sends the browser to the stored URL. The URL is built by
        /// plain concatenation, so the installation directory must end with a path separator.
        /// </summary>
        public void ShowWebBrowserHelp(int overViewHelpNum)
        {
            // Set HTML file path
            GlobalVariablesModel.htmlFolderFile = CommonFunc.GetInstallationDirectory() + "WebHelp\\index.htm";

            // As with the compiled help, workspaces[0] is read outside the try, so an empty list
            // throws when overViewHelpNum is 0.
            ObservableCollection<WorkspaceViewModel> workspaces = WorkSpaceInstance.Instance.getInstance();
            if (overViewHelpNum == 0)
            {
                // The part after '#' names the topic that index.htm opens. Example: on the scan
                // document list the final URL ends in
                // "index.htm#getting_started\scanning_a_batch.htm".
                if (workspaces[0].GetType().ToString().Contains("ScanDocListView"))
                {
                    GlobalVariablesModel.htmlFolderFile = GlobalVariablesModel.htmlFolderFile + "#getting_started\\scanning_a_batch.htm";
                }
                else if (workspaces[0].GetType().ToString().Contains("ScanBrowseView") 
                    || workspaces[0].GetType().ToString().Contains("ScanFullPageView") 
                    || workspaces[0].GetType().ToString().Contains("ScanThumbnailView") 
                    || workspaces[0].GetType().ToString().Contains("ScanTwoPageView"))
                {
                    // Scan or QC jobs, and views opened from the scan document list or from config
                    // test, get the image-quality topic. Index jobs get the indexing topic. If
                    // none of these hold, the URL stays at plain index.htm.
                    if (GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMSCANDOCLIST ||
                        GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMCONFIGTEST ||
                        GlobalVariablesModel.suspendJobBean.IsScanJobBean() ||
                        GlobalVariablesModel.suspendJobBean.IsQCJobBean())
                    {
                        GlobalVariablesModel.htmlFolderFile = GlobalVariablesModel.htmlFolderFile + "#getting_started\\verifying_image_quality_overview.htm";
                    }
                    else if (GlobalVariablesModel.suspendJobBean.IsIndexJobBean())
                    {
                        GlobalVariablesModel.htmlFolderFile = GlobalVariablesModel.htmlFolderFile + "#getting_started\\indexing_overview.htm";
                    }
                }
                else if (workspaces[0].GetType().ToString().Contains("BatchManagerView"))
                {
                    GlobalVariablesModel.htmlFolderFile = GlobalVariablesModel.htmlFolderFile + "#getting_started\\managing_batches.htm";
                }
                else if (workspaces[0].GetType().ToString().Contains("ConfigDocListView"))
                {
                    GlobalVariablesModel.htmlFolderFile = GlobalVariablesModel.htmlFolderFile + "#configuration\\configure_profiles_overview.htm";
                }
                else if (workspaces[0].GetType().ToString().Contains("ConfigNameSettingView"))
                {
                    GlobalVariablesModel.htmlFolderFile = GlobalVariablesModel.htmlFolderFile + "#windows\\Name.htm";
                }
                else if (workspaces[0].GetType().ToString().Contains("ConfigSourceSettingView"))
                {
                    GlobalVariablesModel.htmlFolderFile = GlobalVariablesModel.htmlFolderFile + "#windows\\source.htm";
                }
                else if (workspaces[0].GetType().ToString().Contains("ConfigDestinatoinSettingView"))
                {
                    // A null destination view or VM leaves the URL at plain index.htm. A VM whose
                    // SubViewNum is outside 1 to 6 gets the general Destination topic.
                    ConfigDestinatoinSettingView configDestinatoinSettingView = WorkSpaceInstance.Instance.getConfigDestinatoinSettingView();
                    if (configDestinatoinSettingView != null && configDestinatoinSettingView.VM != null)
                    {
                        if (configDestinatoinSettingView.VM.SubViewNum == Const.NUM_INT_1)
                        {//Network
                            GlobalVariablesModel.htmlFolderFile = GlobalVariablesModel.htmlFolderFile + "#windows\\network_folder_location.htm";
                        }
                        else if (configDestinatoinSettingView.VM.SubViewNum == Const.NUM_INT_2)
                        {//SharePoint
                            GlobalVariablesModel.htmlFolderFile = GlobalVariablesModel.htmlFolderFile + "#windows\\sharepoint_options.htm";
                        }
                        else if (configDestinatoinSettingView.VM.SubViewNum == Const.NUM_INT_3)
                        {//FTP
                            GlobalVariablesModel.htmlFolderFile = GlobalVariablesModel.htmlFolderFile + "#windows\\ftp_options.htm";
                        }
                        else if (configDestinatoinSettingView.VM.SubViewNum == Const.NUM_INT_4)
                        {//Other Applications
                            GlobalVariablesModel.htmlFolderFile = GlobalVariablesModel.htmlFolderFile + "#windows\\other_application_options.htm";
                        }
                        else if (configDestinatoinSettingView.VM.SubViewNum == Const.NUM_INT_5)
                        {//PDF File
                            GlobalVariablesModel.htmlFolderFile = GlobalVariablesModel.htmlFolderFile + "#windows\\pdf_options.htm";
                        }
                        else if (configDestinatoinSettingView.VM.SubViewNum == Const.NUM_INT_6)
                        {//Page Counter
                            GlobalVariablesModel.htmlFolderFile = GlobalVariablesModel.htmlFolderFile + "#windows\\counter_rules.htm";
                        }
                        else
                        {
                            GlobalVariablesModel.htmlFolderFile = GlobalVariablesModel.htmlFolderFile + "#windows\\Destination.htm";
                        }
                    }
                }
                else if (workspaces[0].GetType().ToString().Contains("ConfigMetaDataSettingView"))
                {
                    // SubViewNum 1 to 4 each select their own metadata topic, any other value gets
                    // Meta_Data.htm, and a null view or VM leaves plain index.htm.
                    ConfigMetaDataSettingView configMetaDataSettingView = WorkSpaceInstance.Instance.getConfigMetaDataSettingView();
                    if (configMetaDataSettingView != null && configMetaDataSettingView.VM != null)
                    {
                        if (configMetaDataSettingView.VM.SubViewNum == Const.NUM_INT_1)
                        {//Choice List
                            GlobalVariablesModel.htmlFolderFile = GlobalVariablesModel.htmlFolderFile + "#windows\\choice_list.htm";
                        }
                        else if (configMetaDataSettingView.VM.SubViewNum == Const.NUM_INT_2)
                        {//Database Lookup
                            GlobalVariablesModel.htmlFolderFile = GlobalVariablesModel.htmlFolderFile + "#windows\\database_lookup.htm";
                        }
                        else if (configMetaDataSettingView.VM.SubViewNum == Const.NUM_INT_3)
                        {//Define Metadata Fields
                            GlobalVariablesModel.htmlFolderFile = GlobalVariablesModel.htmlFolderFile + "#windows\\field_attribute_define_area.htm";
                        }
                        else if (configMetaDataSettingView.VM.SubViewNum == Const.NUM_INT_4)
                        {//Index Field - System
                            GlobalVariablesModel.htmlFolderFile = GlobalVariablesModel.htmlFolderFile + "#windows\\index_field_attributes_-_system.htm";
                        }
                        else
                        {//Normal
                            GlobalVariablesModel.htmlFolderFile = GlobalVariablesModel.htmlFolderFile + "#windows\\Meta_Data.htm";
                        }
                    }
                }
                else if (workspaces[0].GetType().ToString().Contains("ConfigSeparationSettingView"))
                {
                    // SubViewNum 1 selects the separation field-definition topic, and any other
                    // value selects Separation.htm.
                    ConfigSeparationSettingView configSeparationSettingView = WorkSpaceInstance.Instance.getConfigSeparationSettingView();
                    if (configSeparationSettingView != null && configSeparationSettingView.VM != null)
                    {
                        if (configSeparationSettingView.VM.SubViewNum == Const.NUM_INT_1)
                        {//defineField
                            GlobalVariablesModel.htmlFolderFile = GlobalVariablesModel.htmlFolderFile + "#windows\\separation_field_attribute_define_area.htm";
                        }
                        else
                        {//Normal
                            GlobalVariablesModel.htmlFolderFile = GlobalVariablesModel.htmlFolderFile + "#windows\\Separation.htm";
                        }
                    }
                }
                else if (workspaces[0].GetType().ToString().Contains("ConfigTestSettingView"))
                {
                    GlobalVariablesModel.htmlFolderFile = GlobalVariablesModel.htmlFolderFile + "#windows\\Test.htm";
                }
            }
            else if (overViewHelpNum == 1)
            {
                // Overview numbers 1 to 3 map to fixed getting-started and common-task topics,
                // whatever the current screen is.
                GlobalVariablesModel.htmlFolderFile = GlobalVariablesModel.htmlFolderFile + "#getting_started\\how_alnorix_capture_works.htm";
            }
            else if (overViewHelpNum == 2)
            {
                GlobalVariablesModel.htmlFolderFile = GlobalVariablesModel.htmlFolderFile + "#getting_started\\How_Profiles_Work.htm";
            }
            else if (overViewHelpNum == 3)
            {
                GlobalVariablesModel.htmlFolderFile = GlobalVariablesModel.htmlFolderFile + "#common_tasks\\common_tasks.htm";
            }

            try
            {
                // The WebBrowser is created once and kept in GlobalVariablesModel, so later help
                // requests reuse the same instance.
                if (GlobalVariablesModel.browserHelp == null)
                {
                    GlobalVariablesModel.browserHelp = new WebBrowser();
                }

                // The timer is also created once and reused. It runs on the dispatcher of the
                // thread that creates it.
                if (GlobalVariablesModel.dispatcherTimer == null)
                {
                    GlobalVariablesModel.dispatcherTimer = new DispatcherTimer(System.Windows.Threading.DispatcherPriority.Normal);
                }

                // A blank page is opened first under the frame name "AlnoRix Capture". The
                // tick handler then looks for that window title before it sends the real topic to
                // the same frame.
                Uri url = new Uri(CommonFunc.GetInstallationDirectory() + "WebHelp\\blank.htm");
                GlobalVariablesModel.browserHelp.Navigate(url, "AlnoRix Capture", null, null);
                // TimeSpan with a single argument counts in 100-nanosecond ticks, so helpTimeSpan
                // is the poll interval in ticks.
                GlobalVariablesModel.dispatcherTimer.Interval = new TimeSpan(GlobalVariablesModel.helpTimeSpan);
                // The handler removes itself on every tick, so it is attached here for the first
                // poll of this request.
                GlobalVariablesModel.dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
                // Resetting the counter gives each help request a full retry budget, measured
                // against helpTimeOut.
                GlobalVariablesModel.helpTimeCount = 0;
                GlobalVariablesModel.dispatcherTimer.Start();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Help Open blank.htm:{0}", ex.Message));
            }
        }

        # region WebBrowser Help
        #region Help Timer
        /// <summary>
        /// Check if the important processing Help.html
        /// </summary>
        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            // The handler detaches and stops the timer first, so each poll runs once. It is
            // attached again only when another poll is needed.
            GlobalVariablesModel.dispatcherTimer.Tick -= dispatcherTimer_Tick;
            GlobalVariablesModel.dispatcherTimer.Stop();

            // The counter is increased before the timeout test. Example: if helpTimeOut were ten
            // times helpTimeSpan, polls 1 to 9 retry and poll 10 logs the timeout.
            GlobalVariablesModel.helpTimeCount = GlobalVariablesModel.helpTimeCount + 1;

            // Once a window with the frame's title is found, the real topic is sent to the same
            // named frame, replacing blank.htm.
            if (WaitForNavigated("AlnoRix Capture"))
            {
                try
                {
                    // htmlFolderFile is the value ShowWebBrowserHelp stored just before starting
                    // the timer. A later help request overwrites it, and that changes which topic
                    // this navigation opens.
                    GlobalVariablesModel.browserHelp.Navigate(new Uri(GlobalVariablesModel.htmlFolderFile), "AlnoRix Capture", null, null);
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to Help Open {0}:{1}", GlobalVariablesModel.htmlFolderFile, ex.Message));
                }
            }
            else
            {
                // While the number of polls is below helpTimeOut / helpTimeSpan, the handler is
                // attached again and the timer restarted for another poll.
                if (GlobalVariablesModel.helpTimeCount < (GlobalVariablesModel.helpTimeOut / GlobalVariablesModel.helpTimeSpan))
                {
                    GlobalVariablesModel.dispatcherTimer.Tick += dispatcherTimer_Tick;
                    GlobalVariablesModel.dispatcherTimer.Start();
                }
                else
                {
                    // After the budget runs out, the timer stays stopped with no handler attached,
                    // and the blank page is left as it is.
                    LoggerPSC.Default.Error("Show HelpTime out");
                }
            }
        }


        /// <summary>
        /// Looks through all running processes for an "iexplore" process whose main window title
        /// contains targetFrameName. It brings that window forward and returns true, or returns
        /// false if no such process is found or any error occurs.
        /// </summary>
        public bool WaitForNavigated(string targetFrameName)
        {
            try
            {
                // Only process names equal to "iexplore" are matched, so a help window shown by
                // any other browser is never found and the timer runs until the timeout.
                Process[] processes = Process.GetProcesses();
                foreach (Process p in processes)
                {
                    //cause frame can't use DOM object, so using process handle and find it.

                    if (p.MainWindowTitle.IndexOf(targetFrameName) >= 0 && p.ProcessName.Equals("iexplore"))
                    {
                        // MainWindowHandle is the handle of the process's main window, and the
                        // Win32 window calls use it.
                        IntPtr id = p.MainWindowHandle;
                        // IsIconic reports whether the window is minimized. That decides between
                        // restoring it and just showing and focusing it.
                        bool isMini = IsIconic(id);
                        if (isMini)
                        {
                            // Show command 9 is the Win32 SW_RESTORE value, so a minimized help
                            // window is restored to its earlier size.
                            ShowWindowAsync(id, 9);
                        }
                        else
                        {
                            // Show command 1 is SW_SHOWNORMAL. SetForegroundWindow then tries to
                            // bring the already open help window to the front.
                            ShowWindowAsync(id, 1);
                            SetForegroundWindow(id);
                        }
                        // Returns at the first matching process. Any other matching windows are
                        // left untouched.
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to WaitForNavigated.ErrorCode:{0}", ex.Message));
            }
            // Returned when no process matches or when enumerating the processes throws. A throw
            // is logged first.
            return false;
        }
        #endregion
        # endregion
        #endregion
    }
}
