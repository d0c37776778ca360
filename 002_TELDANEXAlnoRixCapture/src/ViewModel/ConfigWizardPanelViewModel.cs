/*
 * Builds the read-only text summaries shown in the config wizard's right panel from a profile
 * bean: the profile name, scan source, release destination, field count, separation settings and a
 * test message. Each summary lives in a string property whose setter raises a property-changed
 * notification with that property's name, so bound view elements refresh. The two-argument
 * constructor fills every summary once, either from the profile or, when it is null, with empty or
 * "none" defaults. The public Update methods can later refresh a single summary. The batch
 * separator line is added for a non-null profile only when the pro-version check passes.
 */
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;
using System;
using System.Linq;
using TELDANEX.AlnoRix.Capture.Model;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// ViewModel of the right panel on Config Wizard
    /// </summary>
    public class ConfigWizardPanelViewModel : WorkspaceViewModel
    {
        //The profile information that are currently displayed on the main form
        public DocumentTypeBean m_UsingdocumentProfileInfo;
        public ConfigWizardPanelView view;

        public string _mark { get; set; }
        /// <summary>
        /// Backing fields for the six summary properties; writing them directly skips the change
        /// notification, so assign through the properties.
        /// </summary>
        private string wizardProfileName;
        private string wizardSource;
        private string wizardRelease;
        private string wizardMeta;
        private string wizardSepa;
        private string wizardTest;
        /// <summary>
        /// Each setter passes its own property name as a literal, so renaming a property without
        /// updating that string stops bound views from refreshing.
        /// </summary>
        public string WizardProfileName
        {
            get
            {
                return wizardProfileName;
            }
            set
            {
                wizardProfileName = value;
                base.OnPropertyChanged("WizardProfileName");
            }
        }
        public string WizardSource
        {
            get
            {
                return wizardSource;
            }
            set
            {
                wizardSource = value;
                base.OnPropertyChanged("WizardSource");
            }
        }
        public string WizardRelease
        {
            get
            {
                return wizardRelease;
            }
            set
            {
                wizardRelease = value;
                base.OnPropertyChanged("WizardRelease");
            }
        }
        public string WizardMetaData
        {
            get
            {
                return wizardMeta;
            }
            set
            {
                wizardMeta = value;
                base.OnPropertyChanged("WizardMetaData");
            }
        }
        public string WizardSeparation
        {
            get
            {
                return wizardSepa;
            }
            set
            {
                wizardSepa = value;
                base.OnPropertyChanged("WizardSeparation");
            }
        }
        public string WizardTest
        {
            get
            {
                return wizardTest;
            }
            set
            {
                wizardTest = value;
                base.OnPropertyChanged("WizardTest");
            }
        }

        /// <summary>
        /// Leaves every summary and the profile reference null; nothing is filled until an Update
        /// method is called.
        /// </summary>
        public ConfigWizardPanelViewModel()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mark">UI flag</param>
        /// <param name="usingdocumentProfileInfo">Profile information</param>
        public ConfigWizardPanelViewModel(string mark, DocumentTypeBean usingdocumentProfileInfo)
        {
            LoggerPSC.Default.Debug(string.Format(@"ConfigWizardPanelViewModel.cs {0}:Start"
                                                    , System.Reflection.MethodBase.GetCurrentMethod()));

            _mark = mark;

            m_UsingdocumentProfileInfo = usingdocumentProfileInfo;
            // A null profile still gets every summary set, so the panel shows defaults rather than
            // stale or null text.
            if (m_UsingdocumentProfileInfo != null)
            {
                UpdateWizardName(m_UsingdocumentProfileInfo.m_strDocumentTypeName);
                UpdateWizardSource(m_UsingdocumentProfileInfo);
                UpdateWizardRelease(m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo);
                // The metadata summary depends only on how many field settings the profile has,
                // not on their contents.
                UpdateWizardMetaData(m_UsingdocumentProfileInfo.FieldSettingsList.Count);
                UpdateWizardSeparation(m_UsingdocumentProfileInfo);
                // The test summary starts empty on both paths and is only filled through
                // UpdateWizardTest.
                UpdateWizardTest(string.Empty);
            }
            else
            {
                UpdateWizardName(string.Empty);
                // Null yields an empty source and, from GetSeparatorString, both separator lines
                // reading "none".
                UpdateWizardSource(null);
                // NONE has no case of its own in GetReleaseToString and falls to the default,
                // giving the "none" radio text.
                UpdateWizardRelease(DocumentTypeBean.LINKING_TYPE.NONE);
                UpdateWizardMetaData(0);
                UpdateWizardSeparation(null);
                UpdateWizardTest(string.Empty);
            }

            LoggerPSC.Default.Debug(string.Format(@"ConfigWizardPanelViewModel.cs {0}:End"
                                                    , System.Reflection.MethodBase.GetCurrentMethod()));

        }

        /// <summary>
        /// get release destination
        /// </summary>
        /// <param name="m_ReleaseTo">release destination</param>
        /// <returns>Display text</returns>
        private string GetReleaseToString(DocumentTypeBean.LINKING_TYPE m_ReleaseTo)
        {
            string strRelease = string.Empty;

            // Any destination not listed here, including NONE, shows as the "none" text.
            switch (m_ReleaseTo)
            {
                case DocumentTypeBean.LINKING_TYPE.FTP:
                    strRelease = Strings.RadioFTP;
                    break;
                case DocumentTypeBean.LINKING_TYPE.SPS:
                    strRelease = Strings.RadioSharePoint;
                    break;
                case DocumentTypeBean.LINKING_TYPE.RELEASEAPI:
                    strRelease = Strings.RadioAPP;
                    break;
                case DocumentTypeBean.LINKING_TYPE.NETWORK:
                    strRelease = Strings.CheckboxNetworkFolder;
                    break;               
                default:
                    strRelease = Strings.RadioNone;
                    break;
            }

            return strRelease;
        }

        /// <summary>
        /// get separator config
        /// </summary>
        /// <param name="doctypeBean">profile</param>
        /// <returns>separator config</returns>
        private string GetSeparatorString(DocumentTypeBean doctypeBean)
        {
            if(null == doctypeBean)
            {
                // With no profile, both the document and the batch line are produced regardless of
                // the pro-version check, unlike the non-null path below.
                return String.Format(Strings.LabelSepAreaDocSummary, Strings.StrConfigUseNone) + "\n" + String.Format(Strings.LabelSepAreaBatchSummary, Strings.StrConfigUseNone);
            }
            
            string strSepar = string.Empty;

            string docSeparator = GetSeparatorShowString(doctypeBean.DocSeparator);
            
            // The newline is appended before the version check, so for a non-pro version the
            // result ends with a trailing line break and no batch line.
            strSepar = String.Format(Strings.LabelSepAreaDocSummary, docSeparator) + "\n";

            if (GlobalVariablesModel.IsPSCProVersion())
            {
                string batchSeparator = GetSeparatorShowString(doctypeBean.BatchSeparator);
                strSepar += String.Format(Strings.LabelSepAreaBatchSummary, batchSeparator);
            }

            return strSepar;
        }

        /// <summary>
        /// get separator config
        /// </summary>
        /// <param name="separator">Separator setting</param>
        /// <returns>Separator settings string</returns>
        private string GetSeparatorShowString(Separator separator)
        {
            if (null == separator)
            {
                return Strings.StrConfigUseNone;
            }
            // Every branch below overwrites this initial value.
            string showStr = string.Empty;

            // Only patch code can combine with another method: patch code plus barcode gives
            // "patch, barcode". Otherwise the first enabled flag in the order barcode, blank page,
            // zonal OCR, page count wins. For example, barcode plus blank page shows only the
            // barcode text.
            if (separator.m_bUsePatchCodeSep)
            {
                showStr = Strings.ToolTipPatchSep;

                if (separator.m_bUseBarcodeSep)
                {
                    showStr = showStr + Strings.strCommaSymbol + " " + Strings.CheckConfigBarcode;
                }
            }
            else if (separator.m_bUseBarcodeSep)
            {
                showStr = Strings.CheckConfigBarcode;
            }
            else if (separator.m_bUseBlankPageSep)
            {
                showStr = Strings.StrBlankPage;
            }
            else if (separator.m_bUseOcrSep)
            {
                showStr = Strings.LabelZonalOCR;
            }
            else if (separator.m_bUsePageCountSep)
            {
                showStr = Strings.StrPageCount;
            }
            else
            {
                // Reached when no separation flag is set, giving the same "none" text as a null
                // separator.
                showStr = Strings.StrConfigUseNone;
            }

            return showStr;
        }

        /// <summary>
        /// Public so the panel can refresh the name without rebuilding the view model.
        /// </summary>
        public void UpdateWizardName(string strProfileName)
        {
            WizardProfileName = strProfileName;
        }

        public void UpdateWizardSource(DocumentTypeBean doctypeBean)
        {
            if (null == doctypeBean)
            {
                WizardSource = string.Empty;
                return;
            }

            // The source shows two lines: the scanner name with its port removed, then the
            // converted driver profile name.
            WizardSource = Utilities.GetScannerNameWithoutPort(doctypeBean.m_strScannerName) + "\n"
                + CommonFunc.ConvertDriverProfileName(doctypeBean.m_strProfileSelected,false);
        }

        public void UpdateWizardRelease(DocumentTypeBean.LINKING_TYPE releaseTo)
        {
            // The release text comes from the switch in GetReleaseToString.
            WizardRelease = GetReleaseToString(releaseTo);
        }

        public void UpdateWizardMetaData(int iFieldCount)
        {
            // The wording for the count, including zero, is produced by the shared utility, not
            // here.
            WizardMetaData = Utilities.GetWizardMetaDataInfo(iFieldCount);
        }

        public void UpdateWizardSeparation(DocumentTypeBean doctypeBean)
        {
            // A null profile is accepted and produces the "none" summary for both separator lines.
            WizardSeparation = GetSeparatorString(doctypeBean);
        }

        public void UpdateWizardTest(string strShow)
        {
            // Stored as given, so an empty string clears the test summary.
            WizardTest = strShow;
        }
    }
}
