/*
 * Holds the application-wide settings as one serializable data contract: sort choices for the
 * profile and job lists, log-output switches, terminal flags, window placements, storage and
 * update-check options, column widths and keyboard shortcut tables. The constructor gives every
 * member a default, builds eight temporary icon names and then registers the default shortcuts
 * through SetShortcutList. SetShortcutList sends each entry, by its category number, into one of
 * seven lists. Each list must exist before its SetShortcutList calls run, which is why the
 * constructor creates each list just before filling it. These defaults hold only for instances
 * built with new, because the DataContract serializers do not run constructors.
 */
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text.RegularExpressions;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    /// <summary>
    /// Members missing from stored data come back as null, false or 0 rather than the constructor
    /// defaults. A list member added later can therefore be null after older data is loaded.
    /// </summary>
    [DataContract]
    public class PSCSettings
    {
        /// <summary>
        /// The members have no explicit values, so their numbers follow declaration order (HIGH =
        /// 0). Inserting or reordering members changes what a serializer that writes enums as
        /// integers stores.
        /// </summary>
        [DataContract]
        public enum IMAGE_QUALITY
        {
            [EnumMember]
            HIGH,
            [EnumMember]
            MEDIUM,
            [EnumMember]
            LOW
        }

        /// <summary>
        /// Both the config-page and the scan-page profile lists use this enum, and each has its own
        /// OrderUp flag.
        /// </summary>
        [DataContract]
        public enum ORDER_WAY
        {
            [EnumMember]
            MODIFYTIME,
            [EnumMember]
            NAME,
            [EnumMember]
            CREATIONTIME
        }

        /// <summary>
        /// Seven sort keys for the job list. m_JobOrderWay picks one of them and m_bJobOrderUp goes
        /// with it.
        /// </summary>
        [DataContract]
        public enum JOB_ORDER_WAY
        {
            [EnumMember]
            JOBBATCHNAME,
            [EnumMember]
            JOBSTATE,
            [EnumMember]
            JOBSTATUS,
            [EnumMember]
            JOBCREATIONDATE,
            [EnumMember]
            JOBPRIORITY,
            [EnumMember]
            JOBOPERATOR,
            [EnumMember]
            JOBREMARKS
        }

        public PSCSettings()
        {
            // The sharing folder starts at CommonFunc.TempDirectory rather than at an empty string
            // like the other paths.
            m_strSharingFolder = CommonFunc.TempDirectory;
            m_strLogoImageFilePath = string.Empty;
            m_strDescription = string.Empty;
            m_bDisplaySampleProfile = true;
            m_ThumbnailQuality = IMAGE_QUALITY.HIGH;
            m_bIsGrayScale = true;
            m_bIsSingleClick = true;
            m_DriverType = DocumentTypeBean.DRIVER_TYPE.TWAIN;
            // Both profile lists start ordered by modification time and the job list by batch
            // name, with all three OrderUp flags false.
            m_ConfigDocumentProfileOrderWay = ORDER_WAY.MODIFYTIME;
            m_ScanDocumentProfileOrderWay = ORDER_WAY.MODIFYTIME;
            m_JobOrderWay = JOB_ORDER_WAY.JOBBATCHNAME;
            m_bConfigDocumentOrderUp = false;
            m_bScanDocumentOrderUp = false;
            m_bJobOrderUp = false;
            // The job column widths start at 0, while the document and browse list widths further
            // down start at 512.
            m_dJobBatchNameWidth = 0;
            m_dJobStateWidth = 0;
            m_dJobStatusWidth = 0;
            m_dJobCreationDateWidth = 0;
            m_dJobOperatorWidth = 0;
            m_dJobRemarksWidth = 0;
            // Created empty here; the DocumentProfileInfo entries are added by callers.
            DocumentProfileList = new List<DocumentProfileInfo>();
            // All sixteen log-output switches start false.
            m_bOutPutMessageLog = false;
            m_bOutPutEventLog = false;
            m_bOutPutJamEventLog = false;
            m_bOutPutMultifeedEventLog = false;
            m_bOutPutOtherErrorLogEvent = false;
            m_bOutPutScanEventLog = false;
            m_bOutPutPageDeletedEventLog = false;
            m_bOutPutCreatedBatchLog = false;
            m_bOutPutStartQCLog = false;
            m_bOutPutEndQCLog = false;
            m_bOutPutStartScanLog = false;
            m_bOutPutEndScanLog = false;
            m_bOutPutStartIndexingLog = false;
            m_bOutPutEndIndexingLog = false;
            m_bOutPutStartReleaseLog = false;
            m_bOutPutEndReleaseLog = false;
            // The stop-scan hot key starts as an empty string, not null.
            m_strHotKeyStopScan = string.Empty;
            // The lists are created here so that a new instance can be added to without null
            // checks.
            m_strEventScanFileList = new List<string>();
            m_strIconList = new List<string>();
            this.m_strDocumentTypeIconList = new List<string>();
            // Each window gets its own new WindowPlacement: one for the main window and one for
            // the admin tool window.
            m_WindowPlacement = new WindowPlacement();
            m_WindowForAdminToolPlacement = new WindowPlacement();
            m_bOverViewNotShow = false;
            // All three terminal flags start true.
            m_bScanTerminal = true;
            m_bQCTerminal = true;
            m_bIndexTerminal = true;
            // Password use starts false, and both the password and its confirm string start empty.
            m_bUsePassword = false;
            m_bAutoShowNextQCAndIndexJob = true;
            m_bIsShowConfirmingMessage = true;
            m_strAdminPassword = string.Empty;
            m_strAdminPasswordConfirm = string.Empty;
            // The loop below fills this list with eight generated names.
            m_strTempIconList = new List<string>();
            m_bIsCheckedHigh = true;
            m_bIscheckedNormal = true;
            m_iMaxDocumentProfileNumber = 100;

            // Runs for i = 1 through 8, because the bound 9 is exclusive.
            for (int i = 1; i < 9; i++)
            {
                // The {0:D2} format pads to two digits, so i = 1 gives "01.png" and i = 8 gives
                // "08.png".
                m_strTempIconList.Add(string.Format("{0:D2}.png", i));
            }
            // The storage server address and work folder start empty, while m_bIsMyStorageSever
            // starts true.
            m_strSettingsVersion = string.Empty;
            m_strStorageSeverAddress = string.Empty;
            m_strStorageSeverWorkFolder = string.Empty;
            m_bIsMyStorageSever = true;
            // Automatic checking starts on with an interval of 2 in m_iUpdateWeeks. The last-check
            // and last-notification values are strings, empty until first set.
            m_bIsCheckAutomaticall = true;
            m_iUpdateWeeks = 2;
            m_bIsCheckUpdateAvailable = false;
            m_strLastUpdateCheck = string.Empty;
            m_strLastUpdateNotification = string.Empty;
            m_dDocListWidth = 512;
            m_dBrowseListWidth = 512;

            m_bShowSummary = false;
            m_bShowSummaryForView = false;

            // Each shortcut list is assigned just before its SetShortcutList calls.
            // SetShortcutList adds to the list chosen by category, and would throw
            // NullReferenceException if that list were still null.
            shortcutConfigList = new List<ShortcutInfo>();
            // Category 0 goes to shortcutConfigList. The order of the calls sets the order of
            // entries within each list.
            SetShortcutList(0, "New", "Ctrl + N");
            SetShortcutList(0, "Edit", "Ctrl + E");
            SetShortcutList(0, "Clone", "Ctrl + C");
            SetShortcutList(0, "Delete", "Delete");

            // Category 1 fills shortcutBatchManagerList.
            shortcutBatchManagerList = new List<ShortcutInfo>();
            SetShortcutList(1, "Edit", "F2");
            SetShortcutList(1, "Delete", "Delete");

            // Category 2 fills shortcutToolbarList with ten entries.
            shortcutToolbarList = new List<ShortcutInfo>();
            SetShortcutList(2, "Copy", "Ctrl + C");
            SetShortcutList(2, "Paste", "Ctrl + V");
            SetShortcutList(2, "Cut", "Ctrl + X");
            SetShortcutList(2, "Delete", "Delete");
            SetShortcutList(2, "Undo", "Ctrl + Z");
            SetShortcutList(2, "Redo", "Ctrl + Y");
            // Key names are plain text joined with " + ", for example "Ctrl + OemPlus".
            SetShortcutList(2, "Zoom In", "Ctrl + OemPlus");
            SetShortcutList(2, "Zoom Out", "Ctrl + OemMinus");
            SetShortcutList(2, "Previous Page", "Ctrl + PageUp");
            SetShortcutList(2, "Next Page", "Ctrl + Next");

            // Category 3 holds a single entry.
            shortcutImageOperationList = new List<ShortcutInfo>();
            SetShortcutList(3, "Select All Image", "Ctrl + A");

            // Category 4. "Ctrl + Next" and "Ctrl + PageUp" also appear in category 2, because
            // each category is a separate list and nothing here checks for repeated keys.
            shortcutFieldPanelList = new List<ShortcutInfo>();
            SetShortcutList(4, "Next Doc", "Enter");
            SetShortcutList(4, "Previous Doc", "Shift + Enter");
            SetShortcutList(4, "Last Doc", "Ctrl + Next");
            SetShortcutList(4, "First Doc", "Ctrl + PageUp");
            SetShortcutList(4, "Open Choice List", "Ctrl + F");
            SetShortcutList(4, "Switch between viewer and field panel", "Ctrl + Tab");

            // Category 5 reuses "Ctrl + A" from category 3 in the same way.
            shortcutDrawZoneList = new List<ShortcutInfo>();
            SetShortcutList(5, "Zoom In", "Z");
            SetShortcutList(5, "Zoom Out", "Shift + Z");
            SetShortcutList(5, "Select current zone", "Alt + Z");
            SetShortcutList(5, "Select all zones", "Ctrl + A");
            SetShortcutList(5, "Get out of draw zone mode", "Escape");

            // Category 6 is the highest category that SetShortcutList routes.
            shortcutIndexBatchOperationList = new List<ShortcutInfo>();
            SetShortcutList(6, "Complete Batch", "Ctrl + Enter");
            SetShortcutList(6, "Suspend Batch", "Ctrl + S");
            SetShortcutList(6, "Cancel Batch", "Ctrl + Delete");
        }

        /// <summary>
        /// Builds one ShortcutInfo from the three arguments and appends it to the list for its
        /// category. For example, (2, "Copy", "Ctrl + C") lands in shortcutToolbarList. A category
        /// outside 0 to 6 matches no branch, so the entry is built and then dropped without an
        /// error.
        /// </summary>
        private void SetShortcutList(int iCategory, string strEngFunctionItem, string strDefaultShortcut)
        {
            // A new object is made on each call, so no two entries share an instance.
            ShortcutInfo shortcutInfo = new ShortcutInfo();
            shortcutInfo.iCategory = iCategory;
            shortcutInfo.strEnglishFunctionItem = strEngFunctionItem;
            shortcutInfo.strShortcutKey = strDefaultShortcut;
            // The target list must already exist. If the list for the matching category is null,
            // Add throws NullReferenceException.
            if (iCategory == 0)
            {
                shortcutConfigList.Add(shortcutInfo);
            }
            else if (iCategory == 1)
            {
                shortcutBatchManagerList.Add(shortcutInfo);
            }
            else if (iCategory == 2)
            {
                shortcutToolbarList.Add(shortcutInfo);
            }
            else if (iCategory == 3)
            {
                shortcutImageOperationList.Add(shortcutInfo);
            }
            else if (iCategory == 4)
            {
                shortcutFieldPanelList.Add(shortcutInfo);
            }
            else if (iCategory == 5)
            {
                shortcutDrawZoneList.Add(shortcutInfo);
            }
            else if (iCategory == 6)
            {
                shortcutIndexBatchOperationList.Add(shortcutInfo);
            }
        }

        [DataMember]
        public string m_strSharingFolder { get; set; }
        [DataMember]
        public string m_strLogoImageFilePath { get; set; }
        [DataMember]
        public string m_strDescription { get; set; }
        [DataMember]
        public bool m_bDisplaySampleProfile { get; set; }
        [DataMember]
        public IMAGE_QUALITY m_ThumbnailQuality { get; set; }
        [DataMember]
        public bool m_bUsePassword { get; set; }
        [DataMember]
        public string m_strAdminPassword { get; set; }
        [DataMember]
        public string m_strAdminPasswordConfirm { get; set; }
        [DataMember]
        public bool m_bIsGrayScale { get; set; }
        [DataMember]
        public bool m_bIsSingleClick { get; set; }
        /// <summary>
        /// Uses the DRIVER_TYPE enum declared in DocumentTypeBean rather than one declared in this
        /// class.
        /// </summary>
        [DataMember]
        public DocumentTypeBean.DRIVER_TYPE m_DriverType { get; set; }
        [DataMember]
        public ORDER_WAY m_ConfigDocumentProfileOrderWay { get; set; }
        [DataMember]
        public bool m_bConfigDocumentOrderUp { get; set; }
        [DataMember]
        public ORDER_WAY m_ScanDocumentProfileOrderWay { get; set; }
        [DataMember]
        public bool m_bScanDocumentOrderUp { get; set; }
        [DataMember]
        public JOB_ORDER_WAY m_JobOrderWay { get; set; }
        [DataMember]
        public bool m_bJobOrderUp { get; set; }

        /// <summary>
        /// Data contract names come from the property names. Renaming this or any other member
        /// changes its stored key unless DataMember is given a Name.
        /// </summary>
        [DataMember]
        public List<DocumentProfileInfo> DocumentProfileList { get; set; }

        [DataMember]
        public bool m_bOutPutMessageLog { get; set; }
        [DataMember]
        public bool m_bOutPutEventLog { get; set; }
        [DataMember]
        public bool m_bOutPutScanEventLog { get; set; }
        [DataMember]
        public bool m_bOutPutPageDeletedEventLog { get; set; }
        [DataMember]
        public bool m_bOutPutJamEventLog { get; set; }
        [DataMember]
        public bool m_bOutPutMultifeedEventLog { get; set; }
        [DataMember]
        public bool m_bOutPutCreatedBatchLog { get; set; }
        [DataMember]
        public bool m_bOutPutStartQCLog { get; set; }
        [DataMember]
        public bool m_bOutPutEndQCLog { get; set; }
        [DataMember]
        public bool m_bOutPutStartScanLog { get; set; }
        [DataMember]
        public bool m_bOutPutEndScanLog { get; set; }
        [DataMember]
        public bool m_bOutPutStartIndexingLog { get; set; }
        [DataMember]
        public bool m_bOutPutEndIndexingLog { get; set; }
        [DataMember]
        public bool m_bOutPutStartReleaseLog { get; set; }
        [DataMember]
        public bool m_bOutPutEndReleaseLog { get; set; }
        [DataMember]
        public bool m_bOutPutOtherErrorLogEvent { get; set; }

        [DataMember]
        public string m_strHotKeyStopScan { get; set; }

        [DataMember]
        public List<string> m_strEventScanFileList { get; set; }

        //windowPlacement information(main page window)
        [DataMember]
        public WindowPlacement m_WindowPlacement { get; set; }

        //windowPlacement information(admin tool page window)
        [DataMember]
        public WindowPlacement m_WindowForAdminToolPlacement { get; set; }

        [DataMember]
        public bool m_bOverViewNotShow { get; set; }

        [DataMember]
        public List<string> m_strDocumentTypeIconList { get; set; }

        [DataMember]
        public bool m_bScanTerminal { get; set; }
        [DataMember]
        public bool m_bQCTerminal { get; set; }
        [DataMember]
        public bool m_bIndexTerminal { get; set; }

        [DataMember]
        public bool m_bAutoShowNextQCAndIndexJob { get; set; }

        [DataMember]
        public bool m_bIsShowConfirmingMessage { get; set; }

        [DataMember]
        public List<string> m_strIconList { get; set; }
        /// <summary>
        /// On a new instance this holds the eight generated names "01.png" to "08.png". After
        /// loading, it holds whatever list the stored data supplied.
        /// </summary>
        [DataMember]
        public List<string> m_strTempIconList { get; set; }

        [DataMember]
        public string m_strSettingsVersion { get; set; }
        /// <summary>
        /// The edition (CommonFunc.RELEASE_VERSION_*) whose title the admin tool shows; not kept
        /// in settings.xml.
        /// </summary>
        [DataMember]
        public string m_ApVersion { get; set; }
        [DataMember]
        public string m_strStorageSeverAddress { get; set; }
        [DataMember]
        public string m_strStorageSeverWorkFolder { get; set; }
        [DataMember]
        public bool m_bIsMyStorageSever { get; set; }

        /// <summary>
        /// The job column widths, one each for batch name, state, status, creation date, operator
        /// and remarks, all defaulting to 0.
        /// </summary>
        [DataMember]
        public double m_dJobBatchNameWidth{ get; set; }
        [DataMember]
        public double m_dJobStateWidth { get; set; }
        [DataMember]
        public double m_dJobStatusWidth { get; set; }
        [DataMember]
        public double m_dJobCreationDateWidth { get; set; }
        [DataMember]
        public double m_dJobOperatorWidth { get; set; }
        [DataMember]
        public double m_dJobRemarksWidth { get; set; }
        [DataMember]
        public double m_dBrowseListWidth { get; set; }
        [DataMember]
        public double m_dDocListWidth { get; set; }

        [DataMember]
        public bool m_bShowSummary { get; set; }
        [DataMember]
        public bool m_bShowSummaryForView { get; set; }

        [DataMember]
        public bool m_bIsCheckedHigh { get; set; }
        [DataMember]
        public bool m_bIscheckedNormal { get; set; }
        [DataMember]
        public int m_iMaxDocumentProfileNumber { get; set; }

        [DataMember]
        public bool m_bIsCheckAutomaticall { get; set; }
        /// <summary>
        /// The update interval count, 2 by default.
        /// </summary>
        [DataMember]
        public int m_iUpdateWeeks { get; set; }
        [DataMember]
        public bool m_bIsCheckUpdateAvailable { get; set; }
        /// <summary>
        /// Kept as strings rather than date types, and empty by default.
        /// </summary>
        [DataMember]
        public string m_strLastUpdateCheck { get; set; }
        [DataMember]
        public string m_strLastUpdateNotification { get; set; }

        // shortcut
        [DataMember]
        public List<ShortcutInfo> shortcutConfigList { get; set; }
        [DataMember]
        public List<ShortcutInfo> shortcutBatchManagerList { get; set; }
        [DataMember]
        public List<ShortcutInfo> shortcutToolbarList { get; set; }
        [DataMember]
        public List<ShortcutInfo> shortcutImageOperationList { get; set; }
        [DataMember]
        public List<ShortcutInfo> shortcutFieldPanelList { get; set; }
        [DataMember]
        public List<ShortcutInfo> shortcutDrawZoneList { get; set; }
        [DataMember]
        public List<ShortcutInfo> shortcutIndexBatchOperationList { get; set; }
    }
}
