/*
 * Connects to an SP site through SPLiberationLib and fills lists that callers then pick from by
 * index: libraries, then content types, then columns. ConnectToSite builds a WebServiceInfo from
 * strURL and the credentials and fills either _LibraryList (library names from the scan proc
 * channel, for a CMIS repositories URL) or LibraryList (DocumentInfoPacket entries).
 * GetContentsTypeList(i) reads LibraryList[i].ID, and GetColumnList(j) reads ContentsTypelist[j],
 * so the calls must run in that order. Each failure is logged or swallowed and reported as false.
 */
namespace TELDANEX.AlnoRix.Capture.Util
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Forms;

    using TELDANEX.AlnoRix.Capture.Model;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
    using TELDANEX.AlnoRix.Capture.ViewModel;



    using SPLiberationLib;

    using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
    using TELDANEX.AlnoRix.Capture.Proc.Interface;


    /// <summary>SP connection section class.</summary>
    public class LinkSharpPoint
    {
        /// <summary>SPLiberationLib object.</summary>
        protected WebServiceInfo _wsInfo;

        /// <summary>
        /// IDocumentTypeBean interface object.
        /// </summary>
        private TELDANEX.AlnoRix.Capture.Proc.Interface.IDocumentTypeBean DocumentBeanChannel
        {
            // Each read asks CommunicationTool for the SCAN proc and fetches its channel again, so
            // no channel is held by this class.
            get
            {
                return CommunicationTool.Instance.GetProc(Proc.Interface.Utilities.CommonFunc.PROC_KEY.SCAN ).GetDocumentTypeBeanChannel(true);
            }
        }

        /// <summary>Gets or sets SP URL.</summary>
        public string strURL { get; set; }

        /// <summary>Gets or sets SP ID.</summary>
        public string strID { get; set; }

        /// <summary>Gets or sets SP PWD.</summary>
        public string strPassword { get; set; }

        /// <summary>Gets or sets Windows Auth check.</summary>
        public bool bWindowsAuth { get; set; }

        /// <summary>Gets or sets library list of SP.</summary>
        public List<DocumentInfoPacket> LibraryList { get; set; }

        /// <summary>
        /// Library names filled only by the CMIS branch of ConnectToSite; LibraryList is left
        /// untouched on that branch.
        /// </summary>
        public List<string> _LibraryList { get; set; }

        /// <summary>Gets or sets content type list of SP.</summary>
        public List<ContentInfoPacket> ContentsTypelist { get; set; }

        /// <summary>Gets or sets column list of SP.</summary>
        public List<ColumnInfoPacket> Columnlist { get; set; }

        /// <summary>Constructor of LinkSharpPoint.</summary>
        public LinkSharpPoint()
        {
            // All lists start empty, so callers can read counts and bind to them before any
            // connection.
            this.LibraryList = new List<DocumentInfoPacket>();
            this._LibraryList = new List<string>();
            this.ContentsTypelist = new List<ContentInfoPacket>();
            this.Columnlist = new List<ColumnInfoPacket>();
        }

        /// <summary>Connect To SP site and retrieve information for libraries.</summary>
        /// <returns>For success, true.  For failure, false.</returns>
        public bool ConnectToSite()
        {
            // Only the general-exception path logs the matching End line; success and WebException
            // return without it.
            LoggerPSC.Default.Debug(String.Format("Utilities.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // Empty strings are what WebServiceInfo receives when bWindowsAuth is true; strID
                // and strPassword are then ignored.
                string strwstUsername = string.Empty;
                string strwstPassword = string.Empty;

                // Set user info if user is authenticated.
                if (!bWindowsAuth)
                {
                    strwstUsername = this.strID;
                    strwstPassword = this.strPassword;
                }

                // _wsInfo is set before any request runs, so isInitialed reports true even if the
                // library request below then fails.
                this._wsInfo = new WebServiceInfo(this.strURL, strwstUsername, strwstPassword, "");
                DocumentsInfo clsDocInfo = new DocumentsInfo(this._wsInfo);

                // A plain substring test picks the branch. A URL containing
                // "_vti_bin/cmis/rest?getRepositories" goes through the proc channel with the same
                // credentials; any other URL is read through DocumentsInfo.
                if (strURL.Contains("_vti_bin/cmis/rest?getRepositories"))
                {
                    _LibraryList = this.DocumentBeanChannel.GetLibraries(this.strURL,strwstUsername,strwstPassword);
                    // Only null counts as failure here; an empty name list returns true.
                    if (_LibraryList == null)
                        return false;
                }
                else
                {
                    this.LibraryList = clsDocInfo.GetDocumentList();

                }
            }
            catch (System.Net.WebException e)
            {
                // WebException returns false without logging, unlike every other failure in this
                // class.
                return false;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(String.Format("Failed to ConnectToSite(Exception).Error:{0}", e.Message));
                LoggerPSC.Default.Debug(String.Format("Utilities.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));

                return false;
            }

            return true;
        }

        /// <summary>Whether initialized or not.</summary>
        /// <returns>If initialized, is true.  Else is false.</returns>
        public bool isInitialed()
        {
            // Only checks that some call has built _wsInfo, not that it ever succeeded.
            if (null == this._wsInfo)
                return false;

            return true;
        }

        /// <summary>Retrieve contents type list.</summary>
        /// <param name="iindex">Index.</param>
        /// <returns>For success, is true.  For failure is false.</returns>
        public bool GetContentsTypeList(int iindex)
        {
            try
            {
                string strwstUsername = string.Empty;
                string strwstPassword = string.Empty;

                if (!bWindowsAuth)
                {
                    strwstUsername = this.strID;
                    strwstPassword = this.strPassword;
                }

                // Rebuilds _wsInfo from the current properties, so credential or URL changes since
                // ConnectToSite take effect here.
                this._wsInfo = new WebServiceInfo(this.strURL, strwstUsername, strwstPassword, "");

                ContentsInfoForDoc conInfo = new ContentsInfoForDoc(this._wsInfo);

                // An index outside LibraryList throws, which the general catch turns into false; a
                // fresh instance that only took the CMIS branch has an empty LibraryList.
                this.ContentsTypelist = conInfo.GetContentTypeList(this.LibraryList[iindex].ID);
            }
            catch (System.Net.WebException e)
            {
                LoggerPSC.Default.Error(String.Format("Failed to GetContentsTypeList.Error:{0}", e.Message));
                return false;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(String.Format("Failed to GetContentsTypeList.Error:{0}", e.Message));
                return false;
            }
            return true;
        }

        /// <summary>Retrieve column list.</summary>
        /// <param name="iContentsTypeindex">Content type index.</param>
        /// <returns>For success, is true.  For failure is false.</returns>
        public bool GetColumnList(int iContentsTypeindex)
        {
            try
            {
                // Reuses _wsInfo as left by the last ConnectToSite or GetContentsTypeList; this
                // method never builds it.
                ContentsInfo conInfo = new ContentsInfo(this._wsInfo);
                SiteColumnsInfo siteInfo = new SiteColumnsInfo(this._wsInfo);

                // The chosen type is fetched again by ID and name, and its returned ID, not the
                // list entry's, selects the columns.
                ContentInfoPacket contentsTypeinfo = conInfo.GetContentType(this.ContentsTypelist[iContentsTypeindex].ID, this.ContentsTypelist[iContentsTypeindex].Name);
                this.Columnlist = siteInfo.GetContentTypeColumnList(contentsTypeinfo.ID);
            }
            catch (System.Net.WebException e)
            {
                LoggerPSC.Default.Error(String.Format("Failed to GetColumnList.Error:{0}", e.Message));
                return false;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(String.Format("Failed to GetColumnList.Error:{0}", e.Message));
                return false;
            }
            return true;
        }
    }
}
