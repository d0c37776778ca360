/*
 * Reads the child elements of one named section under the settings document's root into ObjectMode
 * records, through a single lazily created instance.
 */
using System.Collections.Generic;
using System.Xml;

namespace TELDANEX.AlnoRix.Capture.DetectProc.Barcode
{
    internal class XmlTool
    {
        /// <summary>
        /// ノード属性列挙
        /// </summary>
        enum Art : int
        {
            /// <summary>
            /// The member names double as the attribute names read from each element, via ToString.
            /// </summary>
            name,
            value,
            typename,
            hotkey,
            tooltip
        };

        private static XmlTool instance;

        public static XmlTool Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new XmlTool();
                }

                return instance;
            }
        }

        /// <summary>
        /// ConstructorはInstanceのプロパティを介してのみ使用可能です。
        /// </summary>
        private XmlTool()
        { }

        /// <summary>
        /// xmlノードを取得
        /// </summary>
        /// <param name="xmlDoc">XmlDocument</param>
        /// <param name="strNodeName">nodeName</param>
        /// <returns>結果</returns>
        public List<ObjectMode> GetXmlNodeValue(XmlDocument xmlDoc, string strNodeName)
        {
            try
            {
                if (xmlDoc == null)
                {
                    return null;
                }

                //ルートノードを取得する
                XmlNode rootNode = xmlDoc.DocumentElement;
                if (rootNode == null)
                {
                    return null;
                }

                // The path is made relative to the root, so for a root named SETTINGS and section
                // LOG the query is SETTINGS/LOG.
                strNodeName = rootNode.Name + "/" + strNodeName;

                XmlNode xn = xmlDoc.SelectSingleNode(strNodeName);
                if (xn == null)
                {
                    return null;
                }

                XmlNodeList xnlist = xn.ChildNodes;

                List<ObjectMode> objectlist = new List<ObjectMode>();

                // Each child is cast to XmlElement, so a comment or text node among them throws
                // and the whole call returns null from the catch.
                foreach (XmlElement node in xnlist)
                {
                    // Elements without a name attribute are skipped. A missing hotkey is stored as
                    // None, and other missing attributes as empty strings.
                    if (!node.GetAttribute(Art.name.ToString()).Equals(""))
                    {
                        ObjectMode obj = new ObjectMode();
                        obj.strName = node.GetAttribute(Art.name.ToString());
                        obj.strValue = node.GetAttribute(Art.value.ToString());
                        obj.typeName = node.GetAttribute(Art.typename.ToString());
                        obj.strHotKey = node.GetAttribute(Art.hotkey.ToString());
                        if (obj.strHotKey == string.Empty)
                        {
                            obj.strHotKey = "None";
                        }
                        obj.strToolTip = node.GetAttribute(Art.tooltip.ToString());

                        objectlist.Add(obj);
                    }
                }

                return objectlist;
            }
            catch
            {
                // Null comes back for a null document, no root, a missing section or any
                // exception, so callers must treat null as no settings.
                return null;
            }
        }
    }
}
