/*
 * Describes a control captured on screen: its window class, its position and size in WPF
 * coordinate types, its UI Automation id and a Guid. WebControlInfo adds a reference to another
 * WebControlInfo and an integer position, so a web element can be recorded together with a chain
 * of enclosing elements.
 */
using System;
using System.Windows;
using System.Xml.Serialization;

namespace SPLiberationLib
{
    /// <summary>
    /// XmlInclude lets XmlSerializer write and read a WebControlInfo stored where a FormControlInfo
    /// is declared.
    /// </summary>
    [XmlInclude(typeof(WebControlInfo))]
    public class FormControlInfo : ControlInfoBase
    {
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

        public Point Location
        {
            get
            {
                return _location;
            }

            set
            {
                _location = value;
            }
        }

        public Size Size
        {
            get
            {
                return _size;
            }

            set
            {
                _size = value;
            }
        }

        public string AutomationID
        {
            get
            {
                return _automationID;
            }

            set
            {
                _automationID = value;
            }
        }

        public Guid Guid
        {
            get
            {
                return _guid;
            }

            set
            {
                _guid = value;
            }
        }

        protected string _className;
        protected Point _location;
        protected Size _size;
        protected string _automationID;
        protected Guid _guid;
    }

    public class WebControlInfo : FormControlInfo
    {
        /// <summary>
        /// Each WebControlInfo can point to another one, so following Father repeatedly walks up
        /// the recorded chain.
        /// </summary>
        public WebControlInfo Father
        {
            get
            {
                return _father;
            }

            set
            {
                _father = value;
            }
        }

        public int Position
        {
            get
            {
                return _position;
            }

            set
            {
                _position = value;
            }
        }

        protected WebControlInfo _father;
        protected int _position;
    }
}
