using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;

namespace SPLiberationLib
{
    /// <summary>
    /// Builds query XML by string concatenation; content is appended as given, with no escaping.
    /// </summary>
    public abstract class SearchXmlNode
    {
        public abstract string Name { get; }

        protected List<SearchXmlNode> _subItems;
        protected string _content;

        public SearchXmlNode()
        {
            _subItems = new List<SearchXmlNode>();
            _content = string.Empty;
        }

        public string ToXml()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(StartNode);
            // A node with children writes only the children, and any content it holds is then
            // ignored.
            if (SubItems.Count > 0)
            {
                foreach (SearchXmlNode node in _subItems)
                {
                    sb.Append(node.ToXml());
                }
            }
            else
            {
                sb.Append(_content);
            }
            sb.Append(EndNode);

            return sb.ToString();
        }

        public List<SearchXmlNode> SubItems
        {
            get { return _subItems; }
        }

        public string Content
        {
            get { return _content; }
        }

        public string StartNode
        {
            get { return string.Format("<{0}>", Name); }
        }

        public string EndNode
        {
            get { return string.Format("</{0}>", Name); }
        }
    }
}
