/*
 * Holds the settings and descriptors for add-ons. AddonsSettings extends the user settings with
 * file types, site entries, search properties and a global scanner record, and it turns each added
 * WebServiceInfo into an add-on specific site entry. AddonsInfo describes one add-on of type
 * Search or Capture. It holds the add-on's document id, library path, button name, application
 * path, window class and window name, and the controls captured for it. A Capture add-on also gets
 * a scanner record.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SPLiberationLib
{
    public class AddonsSettings : UserSettings
    {
        /// <summary>
        /// base() runs first, then all four members get empty values, so a new settings object
        /// starts with no null lists.
        /// </summary>
        public AddonsSettings() : base()
        {
            _fileTypeList = new List<string>();
            _SPSiteDataList = new List<SiteSetting>();
            _searchProperties = new List<NameAndDisplayName>();
            _globalScannerInfo = new GlobalScannerInfo();
        }

        /// <summary>
        /// The service info is converted into an SPSiteInfo of the SPSiteInfoForAddons type and
        /// wrapped in a SiteSetting. When the conversion returns null, or the site list is null,
        /// the call adds nothing and raises no error.
        /// </summary>
        public override void Add(WebServiceInfo wsInfo)
        {
            SPSiteInfo si = SPSiteInfo.FromWebServiceInfo(wsInfo, typeof(SPSiteInfoForAddons));
            if (si != null && _SPSiteDataList != null)
            {
                _SPSiteDataList.Add(new SiteSetting(si));
            }
        }

        public int SearchMaxCount
        {
            set
            {
                _searchMaxCount = value;
            }
            get
            {
                return _searchMaxCount;
            }
        }

        /// <summary>
        /// The upper bound for search results is 5000 unless it is set. The setter takes any int
        /// without a range check.
        /// </summary>
        protected int _searchMaxCount = 5000;
    }

    public class AddonsInfo
    {
        public enum AddonsType
        {
            Search,
            Capture
        }

        /// <summary>
        /// The public constructor chains through this one, which ensures that ControlItems is
        /// always a non-null empty list at the start.
        /// </summary>
        protected AddonsInfo()
        {
            _controlItems = new List<ControlInfoBase>();
        }

        /// <summary>
        /// Only a Capture add-on gets a ScannerInfo here. For Search, Scanner stays null until it
        /// is assigned.
        /// </summary>
        public AddonsInfo(AddonsType type) : this()
        {
            _type = type;

            if (type == AddonsType.Capture)
            {
                _scannerInfo = new ScannerInfo();
            }
        }

        public AddonsType Type
        {
            get
            {
                return _type;
            }

            set
            {
                _type = value;
            }
        }

        public Guid DocId
        {
            get
            {
                return _docId;
            }

            set
            {
                _docId = value;
            }
        }

        public string LibPath
        {
            get
            {
                return _libPath;
            }

            set
            {
                _libPath = value;
            }
        }

        public string BtnName
        {
            get
            {
                return _btnName;
            }

            set
            {
                _btnName = value;
            }
        }

        public string AppPath
        {
            get
            {
                return _appPath;
            }

            set
            {
                _appPath = value;
            }
        }

        public string ClassName
        {
            get
            {
                return _className;
            }

            set
            {
                _className = value;
            }
        }

        public string WindowName
        {
            get
            {
                return _windowName;
            }

            set
            {
                _windowName = value;
            }
        }

        /// <summary>
        /// The property is read-only, so callers add and remove controls on the returned list
        /// itself and cannot swap in another list.
        /// </summary>
        public List<ControlInfoBase> ControlItems
        {
            get
            {
                return _controlItems;
            }
        }

        public ScannerInfo Scanner
        {
            get
            {
                return _scannerInfo;
            }

            set
            {
                _scannerInfo = value;
            }
        }

        /// <summary>
        /// The base URI is held through a method pair rather than a property. It stays null until
        /// SetBaseUri is called.
        /// </summary>
        public void SetBaseUri(Uri baseUri)
        {
            _baseUri = baseUri;
        }

        public Uri GetBaseUri()
        {
            return _baseUri;
        }

        protected AddonsType _type;
        protected Guid _docId;
        protected string _libPath;
        protected string _btnName;
        protected string _appPath;
        protected string _className;
        protected string _windowName;
        protected List<ControlInfoBase> _controlItems;
        protected ScannerInfo _scannerInfo;
        protected Uri _baseUri;
    }
}
