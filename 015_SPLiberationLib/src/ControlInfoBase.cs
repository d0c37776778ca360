/*
 * Abstract base that holds four strings for a control (a name, a mapping name, a mapping native
 * name and a value), each exposed as a plain get/set property over a protected field.
 */
using System.Xml.Serialization;

namespace SPLiberationLib
{
    /// <summary>
    /// XmlInclude lets XmlSerializer write and read a FormControlInfo wherever a
    /// ControlInfoBase-typed member or element holds one.
    /// </summary>
    [XmlInclude(typeof(FormControlInfo))]
    abstract public class ControlInfoBase
    {
        protected string _name;
        protected string _mappingName;
        protected string _mappingNativeName;
        protected string _value;

        public string Name
        {
            set
            {
                _name = value;
            }
            get
            {
                return _name;
            }
        }
        public string MappingName
        {
            set
            {
                _mappingName = value;
            }
            get
            {
                return _mappingName;
            }
        }
        public string MappingNativeName
        {
            set
            {
                _mappingNativeName = value;
            }
            get
            {
                return _mappingNativeName;
            }
        }
        public string Value
        {
            set
            {
                _value = value;
            }
            get
            {
                return _value;
            }
        }
    }
}
