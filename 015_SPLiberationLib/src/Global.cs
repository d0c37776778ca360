using System;
using System.Xml;
using System.Reflection;
using System.Windows.Automation;
using System.Windows.Forms;
using System.IO;

namespace SPLiberationLib
{
    /// <summary>
    /// Process-wide state shared by the library; Init must run before any profile, search or XML
    /// lookup uses pc, userSettings or xnm.
    /// </summary>
    public static class Global
    {
        public static readonly string XML_NAMESPACE = "http://schemas.microsoft.com/sharepoint/soap/";
        public static readonly string XML_NAMESPACE_RESPONSE = "urn:Microsoft.Search.Response";
        public static readonly string XML_NAMESPACE_DOCUMENT = "urn:Microsoft.Search.Response.Document";
        public static readonly string XML_NAMESPACE_PROPERTIES = "urn:Microsoft.Search.Response.Document.Document";
        public static readonly string XML_NAMESPACE_ROWSET_SCHEMA = "#RowsetSchema";
        public static readonly string SOURCE_ID = "SPLiberationLib";
        public static readonly string DEFAULT_CUSTOM_GROUP = "ユーザー設定の列";
        public static readonly string HIDDEN_GROUP = "_Hidden";
        public static readonly string APP_FOLDER = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\TELDANEX\SPLiberation\";
        /// <summary>
        /// Resolved at type load from the entry assembly, or from this library when the host has no
        /// managed entry assembly.
        /// </summary>
        public static readonly string EXE_FOLDER = Path.GetDirectoryName((Assembly.GetEntryAssembly() ?? typeof(Global).Assembly).Location);
        public static readonly string SERACH_PROPERTIES_SYMBOL = "SPLiberation_";
        public static readonly NameAndDisplayName ALL_FIELDS = new NameAndDisplayName("DEFAULTPROPERTIES", "全項目対象");
        public static readonly string DEFAULT_APP_LOGNAME = "app.log";

        public static ProfileController pc;
        public static Logger logger;
        public static UserSettings userSettings;

        /// <summary>
        /// Prefix map for XPath queries against web service and search responses; stays null until
        /// Init runs.
        /// </summary>
        public static XmlNamespaceManager xnm;

        public static void Init(ProfileController.AppType appType)
        {
            // The controller must be built before the logger starts, because its constructor
            // creates Global.userSettings and the settings file.
            pc = new ProfileController(appType);
            LogManager.StartLogger();

            xnm = new XmlNamespaceManager(new NameTable());
            xnm.AddNamespace("x", XML_NAMESPACE);
            xnm.AddNamespace("z", XML_NAMESPACE_ROWSET_SCHEMA);
            xnm.AddNamespace("a", XML_NAMESPACE_RESPONSE);
            xnm.AddNamespace("b", XML_NAMESPACE_DOCUMENT);
            xnm.AddNamespace("c", XML_NAMESPACE_PROPERTIES);
        }

        /// <summary>
        /// Only stops the logger; settings are not saved here, so callers must call Save
        /// themselves.
        /// </summary>
        public static void Finalize(ProfileController.AppType appType)
        {
            LogManager.EndLogger();
        }
    }
}
