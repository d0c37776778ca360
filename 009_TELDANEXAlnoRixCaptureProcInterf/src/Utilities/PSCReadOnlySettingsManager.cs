/*
 * Builds a settings object for the capture process by first filling in fixed defaults and
 * installation details read from the registry, then overriding them with name/value entries read
 * from an XML file in the current directory. The single shared instance comes from the lazily
 * created Instance property, and LoadSettings is the only public operation. LoadSettings calls
 * IsPremiumInstalled and GetPSCVersion before it touches the file, so registry-based values are
 * set even when the file is missing or unreadable. Each recognised entry is parsed, range-checked
 * and written to one field, with bad values logged or replaced by a default rather than failing
 * the whole load.
 */
using Microsoft.Win32;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.Xml;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    /////////////////////////////////////////////////////////////////////////////////
    // Class Name : PSCReadOnlySettings Manager (for PSC continuity)
    // Decription : Load the PSC readonly settings 
    // PublicMethodList
    //	+ LoadSettings(string fileName, ref PSCReadOnlySettings settings)
    //  - GetPSCVersion()
    //  - IsPremiumInstalled(ref string version)
    /////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// PSCReadOnlySettings manager class
    /// </summary>
    public class PSCReadOnlySettingsManager
    {
        /// <summary>
        /// The instance of PSCReadOnlySettingsManager
        /// </summary>
        private static PSCReadOnlySettingsManager instance;

        /// <summary>
        /// Gets the instance attribute of PSCReadOnlySettingsManager
        /// </summary>
        public static PSCReadOnlySettingsManager Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused on every later
                // read; the private constructor keeps this the only way to obtain one.
                if (instance == null)
                {
                    instance = new PSCReadOnlySettingsManager();
                }

                return instance;
            }
        }

        /// <summary>
        /// prevent construct 
        /// </summary>
        private PSCReadOnlySettingsManager()
        {
            // prevent construction
        }

        /// <summary>
        /// Loads the settings of UI registry data and INI setting file.
        /// </summary>
        /// <param name="fileName">The name of the setting file.</param>
        /// <param name="settings">The PSC readonly settings data referring to. </param>
        /// <returns>The result of load. True,normal. False,exception error</returns>
        public bool LoadSettings(string fileName, ref PSCReadOnlySettings settings)
        {
            // A null argument is replaced with a fresh object, and because the parameter is passed
            // by ref the caller receives that new object even if the method later returns false.
            if (settings == null)
            {
                settings = new PSCReadOnlySettings();
            }
            //default Operation when PSC.ini file not exist or have error
            string strVer = string.Empty;
            settings.m_bPremiumInstalled = this.IsPremiumInstalled(ref strVer);
            settings.m_str2DBarCodeVersion = strVer;
            settings.m_strPSCVersion = this.GetPSCVersion();
            // These starting values are the same fallbacks that the matching cases below restore
            // when a file value is out of range or fails to parse. As a result, a missing file and
            // a bad entry leave a field in the same state. Fields not set here, such as the
            // page-view memory and thumbnail size, keep whatever the passed-in object already
            // held.
            settings.m_iStorageCheckTimeOutReq = 10;
            settings.m_iTransmissionReq = 0;
            settings.m_iClientKeepAliveTimeOut = 300;
            settings.m_iDeleteReleasedJobTime = 23;
            settings.m_iTransmissionUnit = 2048;
            settings.m_bDoMd5Check = false;
            settings.m_bDoMd5CheckBeforeTrans = true;
            settings.m_strActivationUrl = "http://203.0.113.10/ActivationRESTService.svc/";
            settings.m_iDownloadTimeoutRetryTimes = 6;
            settings.m_iMaxFieldNumber = 20;
            settings.m_iRetryStartCount = 100;

            //Loads the new information from config file
            XmlDocument xmlDoc = new XmlDocument();
            // A null resolver stops the XML loader from fetching external DTDs or entities
            // referenced by the file.
            xmlDoc.XmlResolver = null;
            // The file name is resolved against CommonFunc.CurrentDirectory, so a relative name
            // like "PSC.ini" points into that directory rather than the process working directory.
            string strConfigPath = Path.Combine(CommonFunc.CurrentDirectory, fileName);
            if (File.Exists(strConfigPath))
            {
                try
                {
                    // Any load failure, such as malformed XML or an unreadable file, ends the
                    // method with false. The defaults assigned above stay in place.
                    xmlDoc.Load(strConfigPath);
                }
                catch
                {
                    xmlDoc = null;
                    return false;
                }
            }
            else
            {
                // A missing file also returns false, so callers cannot tell "no file" from "bad
                // file" by the return value. In both cases the settings object still holds the
                // defaults.
                xmlDoc = null;
                return false;
            }

            List<ObjectMode> objsg = new List<ObjectMode>();

            // Each ObjectMode in the returned list supplies a strName that selects one case below
            // and a strValue holding its text. A null list skips the loop, and the method still
            // reports success.
            objsg = XmlTool.Instance.GetXmlNodeValue(xmlDoc, "SETTINGS");

            if (objsg != null)
            {
                // Entries are applied in file order, so if a name appears twice the later entry's
                // value overwrites the earlier one.
                for (int i = 0; i < objsg.Count; i++)
                {
                    switch (objsg[i].strName)
                    {
                        // Flag entries like this one treat the text as an integer and set the flag
                        // only for exactly 1. For example, "1" gives true, while "0" or "2" give
                        // false. Text that is not a number, such as "yes", makes int.Parse throw,
                        // so the message is logged and the flag keeps its previous value.
                        case "ValidateISISScanButton":
                            {
                                try
                                {
                                    int t = int.Parse(objsg[i].strValue);
                                    settings.m_bValidateISISScanButton = (t == 1);
                                }
                                catch (Exception ex)
                                {
                                    LoggerPSC.Default.Error(ex.Message);
                                }
                            }
                            break;
                        case "NotShowTwainErrorMessage":
                            {
                                try
                                {
                                    int t = int.Parse(objsg[i].strValue);
                                    settings.m_bNotShowTwainErrorMessage = (t == 1);
                                }
                                catch (Exception ex)
                                {
                                    LoggerPSC.Default.Error(ex.Message);
                                }
                            }
                            break;
                        case "UseTiffinJPEG7":
                            {
                                try
                                {
                                    int t = int.Parse(objsg[i].strValue);
                                    settings.m_bUseTiffinJPEG7 = (t == 1);
                                }
                                catch (Exception ex)
                                {
                                    LoggerPSC.Default.Error(ex.Message);
                                }
                            }
                            break;
                        // Page-view memory falls back to 150 in two ways. Unparsable text makes
                        // TryParse fail, and a parsed value below 1 is caught by the second check.
                        // For example, "abc" gives 150, "0" gives 150, and "300" gives 300.
                        case "PageViewMemory":
                            {
                                // 初期値
                                const int defaultPageViewMemory = 150;

                                try
                                {
                                    int cnt = defaultPageViewMemory;

                                    // TryParse overwrites cnt even when it fails, which is why the
                                    // else branch assigns the constant rather than cnt.
                                    if (int.TryParse(objsg[i].strValue, out cnt))
                                    {
                                        settings.m_iMaxPageViewMemory = cnt;
                                    }
                                    else
                                    {
                                        settings.m_iMaxPageViewMemory = defaultPageViewMemory;
                                    }

                                    if (settings.m_iMaxPageViewMemory < 1)
                                    {
                                        settings.m_iMaxPageViewMemory = defaultPageViewMemory;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    LoggerPSC.Default.Error(ex.Message);
                                }
                            }
                            break;
                        case "BrowseThumbnailSize":
                            {
                                try
                                {
                                    // The thumbnail size is taken as parsed with no range check,
                                    // so zero or negative numbers pass through. Unparsable text is
                                    // logged and leaves the field unchanged.
                                    int nThumbnailSize = int.Parse(objsg[i].strValue);
                                    settings.m_iBrowseThumbnailSize = nThumbnailSize;
                                }
                                catch (Exception ex)
                                {
                                    LoggerPSC.Default.Error(ex.Message);
                                }
                            }
                            break;
                        case "IsReviewingDisplayPage":
                            {
                                try
                                {
                                    int t = int.Parse(objsg[i].strValue);
                                    settings.m_bReviewingDisplayPage = (t == 1);
                                }
                                catch (Exception ex)
                                {
                                    LoggerPSC.Default.Error(ex.Message);
                                }
                            }
                            break;
                        // Only positive values are kept. Zero, negatives and unparsable text all
                        // reset the field to 23, the same value assigned before the file was read.
                        case "ReleasedJobStorageTime":
                            {
                                try
                                {
                                    int iValue = int.Parse(objsg[i].strValue);
                                    if (iValue > 0)
                                    {
                                        settings.m_iDeleteReleasedJobTime = iValue;
                                    }
                                    else
                                    {
                                        settings.m_iDeleteReleasedJobTime = 23;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    settings.m_iDeleteReleasedJobTime = 23;
                                    LoggerPSC.Default.Error(ex.Message);
                                }
                            }
                            break;
                        case "MaxFieldNumber":
                            {
                                try
                                {
                                    int iValue = int.Parse(objsg[i].strValue);
                                    // The accepted range is 1 to 20 inclusive. For example, "15"
                                    // is kept, while "0", "21" or "x" give 20.
                                    if (iValue > 0 && iValue <= 20)
                                    {
                                        settings.m_iMaxFieldNumber = iValue;
                                    }
                                    else
                                    {
                                        settings.m_iMaxFieldNumber = 20;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    settings.m_iMaxFieldNumber = 20;
                                    LoggerPSC.Default.Error(ex.Message);
                                }
                            }
                            break;
                        case "ExtendIndexFileSetting":
                            {
                                try
                                {
                                    int t = int.Parse(objsg[i].strValue);
                                    settings.m_bExtendIndexFileSetting = (t == 1);
                                }
                                catch (Exception ex)
                                {
                                    LoggerPSC.Default.Error(ex.Message);
                                }
                            }
                            break;
                        case "ClientKeepAliveTimeOut":
                            {
                                try
                                {
                                    int iValue = int.Parse(objsg[i].strValue);
                                    // The bounds are exclusive, so the accepted range is 10 to
                                    // 719. For example, "10" is kept, while "9" and "720" both
                                    // fall back to 300, and so does unparsable text.
                                    if (iValue > 9 && iValue < 720)
                                    {
                                        settings.m_iClientKeepAliveTimeOut = iValue;
                                    }
                                    else
                                    {
                                        settings.m_iClientKeepAliveTimeOut = 300;  //default
                                    }
                                }
                                catch (Exception ex)
                                {
                                    settings.m_iClientKeepAliveTimeOut = 300;  //default
                                    LoggerPSC.Default.Error(ex.Message);
                                }
                            }
                            break;

                        case "StorageCheckTimeOutReq":
                            {
                                try
                                {
                                    int iValue = int.Parse(objsg[i].strValue);
                                    // The accepted range is 10 to 300 inclusive. For example,
                                    // "300" is kept, while "301" or "5" give the default of 10.
                                    if (iValue > 9 && iValue < 301)
                                    {
                                        settings.m_iStorageCheckTimeOutReq = iValue;
                                    }
                                    else
                                    {
                                        settings.m_iStorageCheckTimeOutReq = 10;  //default
                                    }
                                }
                                catch (Exception ex)
                                {
                                    settings.m_iStorageCheckTimeOutReq = 10;
                                    LoggerPSC.Default.Error(ex.Message);
                                }
                            }
                            break;

                        case "TransmissionReq":
                            {
                                try
                                {
                                    int iValue = int.Parse(objsg[i].strValue);
                                    // Zero is accepted and is also the default, so only negative
                                    // numbers or unparsable text are replaced.
                                    if (iValue >= 0)
                                    {
                                        settings.m_iTransmissionReq = iValue;
                                    }
                                    else
                                    {
                                        settings.m_iTransmissionReq = 0;    //default 
                                    }
                                }
                                catch (Exception ex)
                                {
                                    settings.m_iTransmissionReq = 0;    //default 
                                    LoggerPSC.Default.Error(ex.Message);
                                }
                            }
                            break;

                        case "TransmissionUnit":
                            {
                                try
                                {
                                    int iValue = int.Parse(objsg[i].strValue);
                                    // Any value of at least 1 is kept, with no upper limit. For
                                    // example, "0" gives 2048, while "4096" stays 4096.
                                    if (iValue >= 1)
                                    {
                                        settings.m_iTransmissionUnit = iValue;
                                    }
                                    else
                                    {
                                        settings.m_iTransmissionUnit = 2048;      //default
                                    }
                                }
                                catch (Exception ex)
                                {
                                    settings.m_iTransmissionUnit = 2048;
                                    LoggerPSC.Default.Error(ex.Message);
                                }
                            }
                            break;

                        // Unlike the first three flags, a parse failure here resets the flag to
                        // false, matching its starting value, instead of leaving it unchanged.
                        case "DoMd5Check":
                            {
                                try
                                {
                                    int t = int.Parse(objsg[i].strValue);
                                    settings.m_bDoMd5Check = (t == 1);
                                }
                                catch (Exception ex)
                                {
                                    settings.m_bDoMd5Check = false;
                                    LoggerPSC.Default.Error(ex.Message);
                                }
                            }
                            break;

                        // This flag starts as true and is reset to true on a parse failure, but
                        // any parsed number other than 1 turns it off. For example, "0" disables
                        // it and "abc" keeps it on.
                        case "DoMd5CheckBeforeTrans":
                            {
                                try
                                {
                                    int t = int.Parse(objsg[i].strValue);
                                    settings.m_bDoMd5CheckBeforeTrans = (t == 1);
                                }
                                catch (Exception ex)
                                {
                                    settings.m_bDoMd5CheckBeforeTrans = true;
                                    LoggerPSC.Default.Error(ex.Message);
                                }
                            }
                            break;

                        // Text entries like this copy the raw value as is, so an empty value in
                        // the file replaces any earlier text with an empty string.
                        case "OverviewGo":
                            {
                                try
                                {
                                    string str = objsg[i].strValue;
                                    settings.m_strOverviewGo = str;
                                }
                                catch (Exception ex)
                                {
                                    settings.m_strOverviewGo = string.Empty;
                                    LoggerPSC.Default.Error(ex.Message);
                                }
                            }
                            break;
                        case "HowToCreateGo":
                            {
                                try
                                {
                                    string str = objsg[i].strValue;
                                    settings.m_strHowToCreateGo = str;
                                }
                                catch (Exception ex)
                                {
                                    settings.m_strHowToCreateGo = string.Empty;
                                    LoggerPSC.Default.Error(ex.Message);
                                }
                            }
                            break;
                        case "TipsGo":
                            {
                                try
                                {
                                    string str = objsg[i].strValue;
                                    settings.m_strTipsGo = str;
                                }
                                catch (Exception ex)
                                {
                                    settings.m_strTipsGo = string.Empty;
                                    LoggerPSC.Default.Error(ex.Message);
                                }
                            }
                            break;
                        case "OnlineResource":
                            {
                                try
                                {
                                    string str = objsg[i].strValue;
                                    settings.m_strOnlineResource = str;
                                }
                                catch (Exception ex)
                                {
                                    settings.m_strOnlineResource = string.Empty;
                                    LoggerPSC.Default.Error(ex.Message);
                                }
                            }
                            break;
                        // From here to the update URLs, each value is copied directly with no
                        // parsing. No case in this run writes a log entry.
                        case "KnowledgeBase":
                            {
                                settings.m_strKnowledgeBase = objsg[i].strValue;
                            }
                            break;
                        case "UserForum":
                            {
                                settings.m_strUserForum = objsg[i].strValue;
                            }
                            break;
                        case "Tutorials":
                            {
                                settings.m_strTutorials = objsg[i].strValue;
                            }
                            break;
                        case "Address":
                            {
                                settings.m_strAddress = objsg[i].strValue;
                            }
                            break;
                        case "Sales":
                            {
                                settings.m_strSales = objsg[i].strValue;
                            }
                            break;
                        case "TechnicalAssistance":
                            {
                                settings.m_strTechnicalAssistance = objsg[i].strValue;
                            }
                            break;
                        case "Fax":
                            {
                                settings.m_strFax = objsg[i].strValue;
                            }
                            break;
                        case "Website":
                            {
                                settings.m_Website = objsg[i].strValue;
                            }
                            break;
                        case "Email":
                            {
                                settings.m_strEmail = objsg[i].strValue;
                            }
                            break;
                        case "UpdateWebsite":
                            {
                                settings.m_strUpdateWebsite = objsg[i].strValue;
                            }
                            break;
                        case "TellMeMore":
                            {
                                settings.m_strTellMeMoreUrl = objsg[i].strValue;
                            }
                            break;
                        case "Buy":
                            {
                                settings.m_strBuyUrl = objsg[i].strValue;
                            }
                            break;
                        case "RenewURL":
                            {
                                settings.m_strRenewUrl = objsg[i].strValue;
                            }
                            break;
                        case "LicHost":
                            {
                                try
                                {
                                    if (!string.IsNullOrEmpty(objsg[i].strValue))
                                    {
                                        settings.m_strActivationUrl = string.Format("{0}/ActivationRESTService.svc/", objsg[i].strValue);
                                    }
                                }
                                catch
                                {
                                    settings.m_strActivationUrl = "http://203.0.113.10/ActivationRESTService.svc/";
                                }
                            }
                            break;
                        // Zero is a valid count here. Negative numbers and unparsable text both
                        // resolve to 6, the same starting value.
                        case "DownloadTimeoutRetryTimes":
                            {
                                try
                                {
                                    int iValue = 6;
                                    if (int.TryParse(objsg[i].strValue, out iValue) &&
                                        iValue >= 0)
                                    {
                                        settings.m_iDownloadTimeoutRetryTimes = iValue;
                                    }
                                    else
                                    {
                                        settings.m_iDownloadTimeoutRetryTimes = 6;
                                    }
                                }
                                catch
                                {
                                    settings.m_iDownloadTimeoutRetryTimes = 6;
                                }
                            }
                            break;
                        case "OcrMode":
                            {
                                try
                                {
                                    // Any integer is accepted as the OCR mode with no range check.
                                    // Unparsable text sets 0 and logs the error.
                                    settings.m_iOcrMode = int.Parse(objsg[i].strValue);
                                }
                                catch (Exception ex)
                                {
                                    settings.m_iOcrMode = 0;
                                    LoggerPSC.Default.Error(ex.Message);
                                }
                            }
                            break;
                        case "RetryStartCount":
                            {
                                // 初期値
                                const int defaultRetryStartCount = 100;

                                try
                                {
                                    // The parsed value is written first and then corrected, so "0"
                                    // or "-5" end up as 100. Unparsable text also gives 100, and
                                    // in that case nothing is logged.
                                    settings.m_iRetryStartCount = int.Parse(objsg[i].strValue);
                                    if (settings.m_iRetryStartCount < 1)
                                    {
                                        settings.m_iRetryStartCount = defaultRetryStartCount;
                                    }
                                }
                                catch
                                {
                                    settings.m_iRetryStartCount = defaultRetryStartCount;
                                }
                            }
                            break;
                        case "DelayRefreshBatchManager":
                            {
                                // The raw text is passed to XmlTool.GetXMLBoolVal with false as
                                // its second argument. Unlike the integer flags above, this flag
                                // is not parsed here.
                                settings.m_bDelayRefreshBatchManager = XmlTool.GetXMLBoolVal(objsg[i].strValue, false);
                            }
                            break;
                        // Both update entries are stored as strings even though the field names
                        // start with m_b.
                        case "UpdateJP":
                            {
                                settings.m_bUpdateUrlJP = objsg[i].strValue;
                            }
                            break;
                        case "UpdateEN":
                            {
                                settings.m_bUpdateUrlEN = objsg[i].strValue;
                            }
                            break;
                        // Names with no matching case are ignored without logging, so misspelt
                        // entries have no effect.
                        default:
                            break;
                    }
                }
            }

            // True is returned once the file has loaded, even if individual entries failed to
            // parse and were logged or defaulted.
            return true;
        }

        /// <summary>
        /// Gets the PSC version from registory. 
        /// </summary>
        /// <returns>The version of PSC.</returns>
        private string GetPSCVersion()
        {
            // The version starts empty, so the method returns "" when neither registry key exists
            // or when any exception is caught.
            RegistryKey rk = null;
            string retVersion = "";
            try
            {
                // The direct path is tried first and the Wow6432Node path second. Wow6432Node is
                // the 32-bit view of the registry on 64-bit Windows, so a product installed by a
                // 32-bit installer is still found.
                rk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\TELDANEX\\AlnoRix Capture Lite");

                if (rk == null)
                {
                    rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\TELDANEX\AlnoRix Capture Lite");
                }

                if (rk != null)
                {
                    // A missing DisplayVersion value makes GetValue return null, and the string
                    // cast passes that null through, so the result can be null rather than empty.
                    // A value of a non-string type makes the cast throw, and the empty catch
                    // returns "" instead.
                    retVersion = (string)rk.GetValue("DisplayVersion");
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // The key is closed in finally so the handle is released whether the lookup
                // succeeded or threw.
                if (rk != null)
                {
                    rk.Close();
                }
            }
            return retVersion;
        }


        /// <summary>
        /// Checks is the added product installed and gets version.
        /// </summary>
        /// <param name="version">The version of added product.</param>
        /// <returns>The result of installation</returns>
        private bool IsPremiumInstalled(ref string version)
        {
            // Registory path of uninstall product.
            RegistryKey rk = null;
            // r stays 0 unless the Barcode value is read, so any failure to open the key or read
            // that value leads to a false result.
            int r = 0;
            try
            {
                // This uses the same lookup order as GetPSCVersion: the direct path first, then
                // the Wow6432Node path used for 32-bit installs on 64-bit Windows.
                rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\TELDANEX\2DBarcode");
                if (rk == null)
                {
                    rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\TELDANEX\2DBarcode");
                }

                if (rk != null)
                {
                    // The Barcode value must be stored as a DWORD for the int cast to succeed. A
                    // missing value or a different type throws, the empty catch swallows it, and r
                    // stays 0.
                    r = (int)rk.GetValue("Barcode");
                    // The version is read after r is set, so if Version is missing the ToString
                    // call throws after r is already 1. The method can then return true while the
                    // caller's version string keeps its earlier value.
                    version = rk.GetValue("Version").ToString();
                }
            }
            catch
            {
            }
            finally
            {
                if (rk != null)
                {
                    rk.Close();
                }                
            }

            // Only a Barcode value of exactly 1 counts as installed. For example, 0 or 2 both give
            // false.
            return r == 1;
        }

    }
}
