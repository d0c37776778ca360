/*
 * Rebuilds the SharePoint field list (newSPSFieldList) when the user picks a SharePoint library or
 * content type, and exposes the authentication switches for the SharePoint and network login
 * inputs. CMIS-style URLs go through CheckIsSharePointLibraryIndexChange, which reads properties
 * with DocumentBeanChannel.GetPropertiesOnCmisServer. Other URLs go through
 * CheckIsSharePointContentsTypeChange, which the iContentsType setter calls in the Pro version; it
 * passes each server column through AddNewSPSFieldList, FindUsingSPSFieldFromList and
 * SetSPSFieldsInfo. Both paths reuse existing field settings whose SharePoint column ID matches,
 * stop at GlobalVariablesModel.m_bFieldMaxNumber fields and then renumber clashing field IDs. A
 * declined prompt, a failed server call or any exception sets bMarkLibraryReback or
 * bMarkContentTypeReback instead of building a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Helper;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Properties;
using System.Security;
using System.Reflection;
using System.ServiceModel.Security;
using System.Windows.Forms;
using TELDANEX.AlnoRix.Capture.View;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.ServiceModel;

using SPLiberationLib;
using System.Diagnostics;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ConfigDestinatoinSettingViewModel : WorkspaceViewModel
    {
        #region "FIELD"

        //SharePoint START

        /// <summary>
        /// Check whether the SharePoint LibraryIndex has been changed or not
        /// </summary>
        /// <param name="iValur">Target index</param>
        public void CheckIsSharePointLibraryIndexChange(int iValur)
        {
            LoggerPSC.Default.Debug(string.Format(@"ConfigDestinatoinSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // This path serves only URLs that contain the CMIS repository query, and only
                // while no cancel is in progress and the job has not been saved, so a saved job is
                // never resynced here.
                if ((m_strSharePointURL != "") && m_strSharePointURL.Contains("_vti_bin/cmis/rest?getRepositories") && (!bIsCancelTo && !m_bIsJobSaved))
                {
                    // With no library URL selected the method does nothing, and no reback flag is
                    // set.
                    if (m_strSharePointLibraryUrl != string.Empty)
                    {
                        // Declining leaves newSPSFieldList as it was and sets bMarkLibraryReback.
                        MessageBoxResult result = Utilities.Instance.PSCMessageBox(Strings.MsgConfirmSyncSharePoint, Const.MESSAGE_TYPE.QUESTION, MessageBoxButton.YesNo);
                        if (result == MessageBoxResult.Yes)
                        {
                            string strID = string.Empty;
                            string strPass = string.Empty;
                            // With Windows authentication the ID and password stay empty strings,
                            // and those empty values are what the server call receives.
                            if (!m_bSharePointWindowsAuth)
                            {
                                strID = m_strID;
                                strPass = m_strSharePointPassword;
                            }
                            //Getpropertylist on sharepoint server
                            var GetpropertylistOnsharepointserver = DocumentBeanChannel.GetPropertiesOnCmisServer(m_strSharePointURL, strID, strPass, this.m_strSharePointLibraryUrl);
                            // A null result is treated as a connection failure; a non-null result
                            // with no entries still produces a new, empty newSPSFieldList.
                            if (GetpropertylistOnsharepointserver != null)
                            {
                                // The previous newSPSFieldList is discarded. Each entry's key
                                // becomes the field name and its value becomes the SharePoint
                                // column ID used for matching.
                                newSPSFieldList = new List<Field>();
                                bool bSameWithUsingInfo;
                                Field fieldTmp;
                                foreach (var key in GetpropertylistOnsharepointserver)
                                {
                                    bSameWithUsingInfo = false;
                                    //Create Field
                                    fieldTmp = ConfigDocTypeFunc.CreateField(key.Key, DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY, false);
                                    //Set Colunm Id
                                    fieldTmp.FieldFromSharpointID = key.Value;
                                    // With no stored field settings, every server property becomes
                                    // a fresh manual-entry field.
                                    if (m_UsingdocumentProfileInfo.FieldSettingsList.Count == 0)
                                    {
                                        newSPSFieldList.Add(fieldTmp);
                                    }
                                    else
                                    {
                                        // The first stored setting with the same column ID wins.
                                        // That stored object itself goes into the new list, so its
                                        // other settings carry over and only its name is replaced
                                        // by the server's name.
                                        for (int i = 0; i < m_UsingdocumentProfileInfo.FieldSettingsList.Count; i++ )
                                        {
                                            if (fieldTmp.FieldFromSharpointID == m_UsingdocumentProfileInfo.FieldSettingsList[i].FieldFromSharpointID)
                                            {
                                                //Copy field name only from the HDD. Because a LCID is exists in GetpropertylistOnsharepointserver.
                                                m_UsingdocumentProfileInfo.FieldSettingsList[i].m_strFieldName = fieldTmp.m_strFieldName;
                                                //Add new field setting list
                                                newSPSFieldList.Add(m_UsingdocumentProfileInfo.FieldSettingsList[i]);
                                                bSameWithUsingInfo = true;
                                                break;
                                            }
                                        }

                                        //Add new field setting list
                                        if (!bSameWithUsingInfo)
                                        {
                                            newSPSFieldList.Add(fieldTmp);
                                        }
                                    }
                                    // The cap is checked after each add, so the loop stops once
                                    // the list holds exactly the maximum. For example, with a
                                    // maximum of 30, the 31st and later properties are never
                                    // looked at.
                                    if (newSPSFieldList.Count == GlobalVariablesModel.m_bFieldMaxNumber)
                                    {
                                        break;
                                    }
                                }
                                //Fix Field ID
                                for (int i = 0; i < newSPSFieldList.Count; i++)
                                {
                                    for (int j = 0; j < newSPSFieldList.Count; j++)
                                    {
                                        if (i == j)
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            if (newSPSFieldList[i].m_strFieldID == newSPSFieldList[j].m_strFieldID)
                                            {
                                                // Example: two fields both holding "ID3" give "3",
                                                // which becomes 4, so the later one becomes "ID4".
                                                // If another field already holds "ID4", a later pair
                                                // comparison bumps that one as well.
                                                newSPSFieldList[j].m_strFieldID = "ID" + (Convert.ToInt64(newSPSFieldList[j].m_strFieldID.Replace("ID", "")) + 1).ToString();
                                                continue;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The Yes/No result of this error box is ignored; the failure only
                                // sets the reback flag.
                                Utilities.Instance.PSCMessageBox(Strings.MsgFailedToConnectSharePoint, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                                bMarkLibraryReback = true;
                            }
                        }
                        else
                        {
                            bMarkLibraryReback = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception, including an ID that cannot be parsed, ends in the reback flag,
                // and only its message is logged.
                bMarkLibraryReback = true;
                LoggerPSC.Default.Error(string.Format(@"Failed to CheckIsSharePointLibraryIndexChange.ErrorCode:{0}", ex.Message));
                
            }
            LoggerPSC.Default.Debug(string.Format(@"ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// The setter discards whatever is assigned, so the list can change only through
        /// _ContentTypeList.
        /// </summary>
        public List<string> strContentsTypeList
        {
            get
            {
                return _ContentTypeList;
            }
            set
            {
                return;
            }
        }
        
        public int iContentsType
        {
            get{
                return _iContentsTypeIndex;
            }
            set
            {
                // Values above Count are dropped without any notification. A value equal to Count
                // passes this guard, is stored, and leaves the content type name unchanged.
                // Example: with 3 types, 4 is ignored and 3 is stored without a name.
                if (value > strContentsTypeList.Count)
                {
                    return;
                }

                // The old name is captured before the index changes; the comparisons below use it
                // to decide whether the selection really changed.
                strPrevContentTye = m_strSharePointContentsType;
                _iContentsTypeIndex = value;

                // An in-range index picks its name, and -1 clears the name. Any other value keeps
                // the previous name.
                if ((_iContentsTypeIndex != -1) && (strContentsTypeList.Count != 0) && (_iContentsTypeIndex < strContentsTypeList.Count))
                {
                    m_strSharePointContentsType = strContentsTypeList[_iContentsTypeIndex];
                }
                else if (_iContentsTypeIndex < 0)
                {
                    m_strSharePointContentsType = string.Empty;
                }

                OnPropertyChanged("iContentsType");

                // Only the Pro version checks content type changes. Other versions clear
                // bMarkContentTypeReback and never resync.
                if (GlobalVariablesModel.IsPSCProVersion())
                {
                    // Once a job is saved, a real change to another non-empty type is refused: the
                    // error box appears only when no cancel is in progress, but the reback flag is
                    // set either way.
                    if ((m_bIsJobSaved) &&
                        (strContentsTypeList.Count != 0) &&
                        !string.IsNullOrEmpty(m_strSharePointContentsType) &&
                        strPrevContentTye != m_strSharePointContentsType)
                    {
                        if (!bIsCancelTo)
                        {
                            Utilities.Instance.PSCMessageBox(Strings.MsgCannotChgSharepoint, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        }
                        bMarkContentTypeReback = true;
                    }
                    // The resync call is made on any real name change, even after the refusal
                    // above. It then returns early because it also checks m_bIsJobSaved.
                    if(strPrevContentTye != m_strSharePointContentsType)
                        CheckIsSharePointContentsTypeChange();
                }
                else
                {
                    bMarkContentTypeReback = false;
                }
            }
        }

        /// <summary>
        /// Check whether the SharePoint ContentType has been changed or not
        /// </summary>
        public void CheckIsSharePointContentsTypeChange()
        {
            LoggerPSC.Default.Debug(string.Format(@"ConfigDestinatoinSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // This is the counterpart of the library check: only non-CMIS URLs are handled
                // here.
                if ((m_strSharePointURL != "") && !m_strSharePointURL.Contains("_vti_bin/cmis/rest?getRepositories"))
                {
                    // A resync needs a loaded content type list, a selected type name, no cancel
                    // in progress and an unsaved job. Otherwise nothing changes and no flag is
                    // set.
                    if ((strContentsTypeList.Count != 0) && (!bIsCancelTo && !m_bIsJobSaved) && !string.IsNullOrEmpty(m_strSharePointContentsType))
                    {
                        MessageBoxResult result = Utilities.Instance.PSCMessageBox(Strings.MsgConfirmSyncSharePoint, Const.MESSAGE_TYPE.QUESTION, MessageBoxButton.YesNo);
                        if (result == MessageBoxResult.Yes)
                        {
                            string strID = string.Empty;
                            string strPass = string.Empty;
                            // Windows authentication again passes empty credentials.
                            if (!m_bSharePointWindowsAuth)
                            {
                                strID = m_strID;
                                strPass = m_strSharePointPassword;
                            }
                            //Get SharePoint info
                            WebServiceInfo webInfo = new WebServiceInfo(m_strSharePointURL, strID, strPass);
                            DocumentsInfo _documentInfo = new DocumentsInfo(webInfo);
                            // The library list is fetched again and indexed by _iLibraryIndex. An
                            // index outside that list throws, and the catch turns that into a
                            // content type reback.
                            List<DocumentInfoPacket> _documentInfoPacket = _documentInfo.GetDocumentList();
                            DocumentInfoPacket _docInfoPacket = _documentInfoPacket.ToList()[_iLibraryIndex];
                            ColumnsInfo _colInfo = new ColumnsInfo(webInfo);
                            // Columns are requested for the chosen library and content type
                            // together. A null list counts as a failed connection.
                            List<ColumnInfoPacket> _allColumnInfoPacket = _colInfo.GetColumnList(_docInfoPacket, m_strSharePointContentsType);
                            if (_allColumnInfoPacket != null)
                            {
                                newSPSFieldList = new List<Field>();
                                Field fieldTmp;
                                foreach (var colInfoPack in _allColumnInfoPacket)
                                {
                                    // FileLeafRef is SharePoint's file name column, so it is never
                                    // turned into a field.
                                    if (colInfoPack.Name != "FileLeafRef")
                                    {
                                        //Create Field
                                        fieldTmp = ConfigDocTypeFunc.CreateField(colInfoPack.DisplayName, DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY, false);
                                        //Set Colunm Id
                                        // sharepoint 2013 対応
                                        fieldTmp.FieldFromSharpointID = colInfoPack.ID;
                                        //Add Field information
                                        AddNewSPSFieldList(fieldTmp, colInfoPack);
                                    }
                                }

                                //Fix Field ID
                                for (int i = 0; i < newSPSFieldList.Count; i++)
                                {
                                    for (int j = 0; j < newSPSFieldList.Count; j++)
                                    {
                                        if (i == j)
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            if (newSPSFieldList[i].m_strFieldID == newSPSFieldList[j].m_strFieldID)
                                            {
                                                newSPSFieldList[j].m_strFieldID = "ID" + (Convert.ToInt64(newSPSFieldList[j].m_strFieldID.Replace("ID","")) + 1).ToString();
                                                continue;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // As in the library path, the button choice is ignored and only
                                // the reback flag records the failure.
                                Utilities.Instance.PSCMessageBox(Strings.MsgFailedToConnectSharePoint, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                                bMarkContentTypeReback = true;
                            }
                        }
                        else
                        {
                            bMarkContentTypeReback = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                // Exceptions from any of the server helpers end here. The partly built
                // newSPSFieldList is left as it is.
                bMarkContentTypeReback = true;
                LoggerPSC.Default.Error(string.Format(@"Failed to CheckIsSharePointContentsTypeChange.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format(@"ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// add New SPSField List
        /// </summary>
        /// <param name="field"></param>
        /// <param name="colInfoPack"></param>
        private void AddNewSPSFieldList(Field field, ColumnInfoPacket colInfoPack)
        {
            LoggerPSC.Default.Debug(string.Format(@"ConfigDestinatoinSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Once the cap is reached, each further column returns here. The caller's loop keeps
            // running but adds nothing.
            if (newSPSFieldList.Count >= GlobalVariablesModel.m_bFieldMaxNumber)
            {
                LoggerPSC.Default.Debug(string.Format(@"ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                return;
            }

            //Find Field using information with Field SharePoint Column ID
            Field tmpField = FindUsingSPSFieldFromList(field.FieldFromSharpointID);

            // A stored setting with this column ID is reused: it takes the new display name, then
            // the server's column properties are laid over its own.
            if (tmpField != null)
            {
                //Copy field name only from the HDD. Because a LCID is exists in colInfoPack.
                tmpField.m_strFieldName = field.m_strFieldName;
                //Set new field setting information with SharePoint Column information
                SetSPSFieldsInfo(tmpField, colInfoPack);
                newSPSFieldList.Add(tmpField);
            }
            else
            {
                //Set new field setting information with SharePoint Column information
                SetSPSFieldsInfo(field, colInfoPack);
                //Add new field setting list
                newSPSFieldList.Add(field);
            }
            LoggerPSC.Default.Debug(string.Format(@"ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Find using SPSField from List
        /// </summary>
        /// <param name="strSPSID">Target SharePoint ID</param>
        /// <returns>Field information from SharePoint Column Information</returns>
        private Field FindUsingSPSFieldFromList(string strSPSID)
        {
            // A null or empty column ID never matches, so such a column always becomes a new
            // field.
            if (string.IsNullOrEmpty(strSPSID))
            {
                return null;
            }

            // If several stored settings share one column ID, only the first is returned and
            // reused.
            return m_UsingdocumentProfileInfo.FieldSettingsList.
        FirstOrDefault(p => strSPSID == p.FieldFromSharpointID);
        }

        /// <summary>
        /// Set new field setting information with SharePoint Column information
        /// </summary>
        /// <param name="field"></param>
        /// <param name="colInfoPack"></param>
        private void SetSPSFieldsInfo(Field field, ColumnInfoPacket colInfoPack)
        {
            LoggerPSC.Default.Debug(string.Format(@"ConfigDestinatoinSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Missing column metadata leaves the field exactly as it was passed in, apart from
            // nothing being set.
            if ((field == null) || (colInfoPack == null) || (colInfoPack.FieldInfoPacket == null))
            {
                LoggerPSC.Default.Debug(string.Format(@"ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                return;
            }
            FieldInfoPacketBase fieldInfo = colInfoPack.FieldInfoPacket;
            //Set is required information
            if (field.m_FieldType != DocumentTypeBean.FIELD_TYPE.NONE)
            {
                if (fieldInfo.Required != null)
                {
                    ConfigDocTypeFunc.SetFieldRequired(field, fieldInfo.Required.Value);
                }
            }
            //Convert SPS enforead unique info to local field
            field.SPSColumnInfo.EnforceUniqueValue = fieldInfo.EnforceUniqueValues;

            switch (fieldInfo.Type)
            {
                //Set text type information
                case SPLiberationLib.ColumnType.TEXT:
                    TextColumnInfo textInfo = fieldInfo as TextColumnInfo;
                    field.SPSColumnInfo.ColumnType = SPSColType.TEXT;
                    if (fieldInfo.EnforceUniqueValues == null)
                    {
                        field.SPSColumnInfo.EnforceUniqueValue = false;
                    }
                    // A positive server maximum turns on the length check and shows the field. If
                    // the stored minimum exceeds the new maximum, it falls back to 1; for example,
                    // minimum 10 with maximum 5 becomes minimum 1.
                    if (textInfo.MaxLength > 0)
                    {
                        field.m_bUseLength = true;
                        field.m_iMaxLength = textInfo.MaxLength;
                        if (field.m_iMaxLength < field.m_iMinLength)
                        {
                            field.m_iMinLength = 1;
                        }
                        field.m_bIsHideField = false;
                    }
                    break;
                //Set number type information
                case SPLiberationLib.ColumnType.NUMBER:
                    NumberColumnInfo numberInfo = fieldInfo as NumberColumnInfo;
                    field.SPSColumnInfo.ColumnType = SPSColType.NUMBER;
                    field.SPSColumnInfo.NumShowAsPercent = numberInfo.Percentage;
                    field.SPSColumnInfo.Decimals = numberInfo.Decimals;
                    // Number columns always enable range checking with the server's bounds and
                    // make the field visible.
                    field.m_bUseNumericValue = true;
                    field.m_dMinNumericValue = numberInfo.MinValue;
                    field.m_dMaxNumericValue = numberInfo.MaxValue;
                    field.m_bIsHideField = false;
                    break;
                //Set currency type information
                case SPLiberationLib.ColumnType.CURRENCY:
                    CurrencyColumnInfo currencyInfo = fieldInfo as CurrencyColumnInfo;
                    field.SPSColumnInfo.ColumnType = SPSColType.CURRENCY;
                    int lcid;
                    // The currency locale arrives as text. When it does not parse as an integer,
                    // CommonFunc.CURRENCY_DEFAULT_LCID is used instead.
                    if (!int.TryParse(currencyInfo.LCID, out lcid))
                    {
                        lcid = CommonFunc.CURRENCY_DEFAULT_LCID;
                    }
                    field.SPSColumnInfo.CurrencyFormat = lcid;
                    field.SPSColumnInfo.Decimals = currencyInfo.Decimals;
                    // Currency bounds and decimals go into the same numeric range settings as a
                    // number column.
                    field.m_bUseNumericValue = true;
                    field.m_dMinNumericValue = currencyInfo.MinValue;
                    field.m_dMaxNumericValue = currencyInfo.MaxValue;
                    field.m_bIsHideField = false;
                    break;
                    //Set dateandtime type information
                case SPLiberationLib.ColumnType.DATETIME:
                    DateTimeColumnInfo datetimeInfo = fieldInfo as DateTimeColumnInfo;
                    field.SPSColumnInfo.ColumnType = SPSColType.DATETIME;
                    // Date and time columns carry only format information; visibility and length
                    // or range checks are left as they were.
                    field.SPSColumnInfo.DateTimeFormat = datetimeInfo.DatetimeFormat;
                    field.SPSColumnInfo.DateTimeDisplayFormat = datetimeInfo.DisplayFormat;
                    break;
                //Set boolean type information
                case SPLiberationLib.ColumnType.BOOLEAN:
                    field.SPSColumnInfo.ColumnType = SPSColType.BOOL;
                    field.SPSColumnInfo.EnforceUniqueValue = null;
                    break;
                //Set other type as system default information
                case SPLiberationLib.ColumnType.COMPUTED:
                case SPLiberationLib.ColumnType.LOOKUP:
                    field.SPSColumnInfo.ColumnType = SPSColType.OTHER;
                    field.SPSColumnInfo.EnforceUniqueValue = null;
                    break;
                // Note, URL and multi-choice columns also map to OTHER but keep the server's
                // unique-value flag.
                case SPLiberationLib.ColumnType.NOTE:
                case SPLiberationLib.ColumnType.URL:
                case SPLiberationLib.ColumnType.MULTICHOICE:
                    field.SPSColumnInfo.ColumnType = SPSColType.OTHER;
                    break;
                //Set unknow type as system default information
                default:
                    // Any column type not listed above gets NONE.
                    field.SPSColumnInfo.ColumnType = SPSColType.NONE;
                    break;
            }
            LoggerPSC.Default.Debug(string.Format(@"ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        //SharePoint END

        public bool CheckSharePointWindowsAuth
        {
            get
            {
                return m_bSharePointWindowsAuth;
            }
            set
            {
                // Turning Windows authentication on disables the ID input, and turning it off
                // enables it. The SharePointIDIsEnabled setter already raises its own
                // notification, so it is raised twice here.
                m_bSharePointWindowsAuth = value;
                SharePointIDIsEnabled = !value;
                OnPropertyChanged("CheckSharePointWindowsAuth");
                OnPropertyChanged("SharePointIDIsEnabled");
            }
        }

        public bool SharePointIDIsEnabled
        {
            get
            {
                return sharePointIDIsEnabled;
            }
            set
            {
                sharePointIDIsEnabled = value;
                OnPropertyChanged("SharePointIDIsEnabled");
            }
        }

        public string strNetworkID
        {
            get
            {
                return m_strNetworkID;
            }
            set
            {
                // Only space characters are trimmed, and a null value throws. The OK button state
                // is re-announced because it depends on the ID.
                m_strNetworkID = value.Trim(' ');
                OnPropertyChanged("strNetworkID");
                OnPropertyChanged("EnabledNetworkBtnOK");
            }
        }

        public string strNetworkPassword
        {
            get
            {
                return m_strNetworkPassword;
            }
            set
            {
                // The password is stored exactly as typed, with no trimming.
                m_strNetworkPassword = value;
                OnPropertyChanged("strNetworkPassword");
            }
        }

        public bool CheckNetworkWindowsAuth
        {
            get
            {
                return m_bNetworkWindowsAuth;
            }
            set
            {
                // NetworkIsEnabled raises its own notification, and the OK button state is
                // re-announced because switching authentication mode can change whether OK is
                // allowed.
                m_bNetworkWindowsAuth = value;
                NetworkIsEnabled = !value;
                OnPropertyChanged("CheckNetworkWindowsAuth");
                OnPropertyChanged("EnabledNetworkBtnOK");
            }
        }

        public bool NetworkIsEnabled
        {
            get
            {
                return networkIsEnabled;
            }
            set
            {
                networkIsEnabled = value;
                OnPropertyChanged("NetworkIsEnabled");
            }
        }
        #endregion
    }
}
