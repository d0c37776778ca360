using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using SPLiberationLib.Properties;

namespace SPLiberationLib
{
    /// <summary>
    /// Helpers shared by the library: URL forms, the request XML sent to the web services, reading
    /// their per-method results, the file upload and the encryption of stored credentials.
    /// </summary>
    public static class CommonFuncs
    {
        /// <summary>
        /// What a request XML describes: a content type or the columns of a list.
        /// </summary>
        public enum XmlType
        {
            Content,
            Column,
        }

        /// <summary>
        /// Appends a slash unless the URL already ends with one.
        /// </summary>
        public static string PaddingSlash(string url)
        {
            return url.EndsWith("/") ? url : url + "/";
        }

        /// <summary>
        /// The URL one level up, ending with a slash: ".../a/b/" and ".../a/b" both give ".../a/".
        /// </summary>
        public static string GetFatherUrl(Uri url)
        {
            string s = url.ToString().TrimEnd('/');
            return s.Substring(0, s.LastIndexOf('/') + 1);
        }

        public static string CreateTab(int count)
        {
            return new string('\t', count);
        }

        /// <summary>
        /// The properties element of an update: ContentType with Name and Description, or List with
        /// Title and Description; a null value leaves its attribute out, so it stays unchanged.
        /// </summary>
        public static XmlNode CreateUpdateInfoXml(XmlType type, string name, string description)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement elem = doc.CreateElement(type == XmlType.Content ? "ContentType" : "List");
            if (name != null)
            {
                elem.SetAttribute(type == XmlType.Content ? "Name" : "Title", name);
            }
            if (description != null)
            {
                elem.SetAttribute("Description", description);
            }
            return elem;
        }

        /// <summary>
        /// One Method element per column, numbered from 1; each column keeps its number in MethodId
        /// so that SetResultInfo can hand the server's result back to it. Columns of a list are
        /// sent as Field elements, columns of a content type as FieldRef elements.
        /// </summary>
        public static XmlNode CreateColumnXmlInfo(XmlType type, List<ColumnInfoPacket> columns, ColumnInfoPacket.Oper oper)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement(type == XmlType.Content ? "FieldRefs" : "Fields");
            int id = 1;
            foreach (ColumnInfoPacket cip in columns)
            {
                cip.MethodId = (id++).ToString();
                XmlElement method = doc.CreateElement("Method");
                method.SetAttribute("ID", cip.MethodId);
                root.AppendChild(method);

                if (type == XmlType.Content)
                {
                    XmlElement fieldRef = doc.CreateElement("FieldRef");
                    fieldRef.SetAttribute("ID", cip.ID);
                    if (oper != ColumnInfoPacket.Oper.Delete)
                    {
                        fieldRef.SetAttribute("Name", cip.Name);
                    }
                    method.AppendChild(fieldRef);
                    continue;
                }

                XmlElement field = doc.CreateElement("Field");
                method.AppendChild(field);
                if (oper != ColumnInfoPacket.Oper.Add)
                {
                    field.SetAttribute("Name", cip.Name);
                }
                if (oper == ColumnInfoPacket.Oper.Delete)
                {
                    continue;
                }
                field.SetAttribute("Type", cip._Type);
                field.SetAttribute("DisplayName", cip.DisplayName);
                if (oper == ColumnInfoPacket.Oper.Add)
                {
                    field.SetAttribute("Group", cip.Group);
                    field.SetAttribute("SourceID", cip.SourceID);
                }
                ColumnInfoPacket.Choice choice = cip.Content as ColumnInfoPacket.Choice;
                if (cip.Type == ColumnInfoPacket.ColType.Choice && choice != null)
                {
                    XmlElement choices = doc.CreateElement("CHOICES");
                    foreach (string c in choice.Choices)
                    {
                        choices.AppendChild(doc.CreateElement("CHOICE")).InnerText = c;
                    }
                    field.AppendChild(choices);
                    field.AppendChild(doc.CreateElement("Default")).InnerText = choice.DefaultChoice;
                }
            }
            return root;
        }

        /// <summary>
        /// Gives each column whose Method result carries an error code other than 0x00000000 that
        /// error; columns with no result, or a successful one, keep no error.
        /// </summary>
        public static void SetResultInfo(List<ColumnInfoPacket> columns, XmlNodeList methods)
        {
            foreach (XmlNode method in methods)
            {
                string id = DataPacketBase.GetAttributeValue(method.Attributes["ID"]);
                string code = DataPacketBase.GetTextNodeValue(method.SelectSingleNode("./x:ErrorCode", Global.xnm));
                if (code == "0x00000000")
                {
                    continue;
                }
                ColumnInfoPacket cip = columns.Find(c => c.MethodId == id);
                if (cip != null)
                {
                    cip.ErrInfo = new ColumnInfoPacket.ErrorInfo(code, DataPacketBase.GetTextNodeValue(method.SelectSingleNode("./x:ErrorText", Global.xnm)));
                }
            }
        }

        /// <summary>
        /// The ViewFields element listing the given field names in order.
        /// </summary>
        public static XmlNode CreateViewFields(List<string> columnNames)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("ViewFields");
            foreach (string name in columnNames)
            {
                XmlElement fieldRef = doc.CreateElement("FieldRef");
                fieldRef.SetAttribute("Name", name);
                root.AppendChild(fieldRef);
            }
            return root;
        }

        public static Uri UploadFile(string filepath, Uri urlFolder, ICredentials cred)
        {
            return UploadFile(filepath, urlFolder, cred, null);
        }

        /// <summary>
        /// Puts the file into the folder and returns its address there. The file is sent by an HTTP
        /// PUT first and, when that fails, through the Copy service; when both fail the error
        /// carries the two exceptions in Data[0] and Data[1]. Nothing is sent once the worker is
        /// asked to cancel.
        /// </summary>
        public static Uri UploadFile(string filepath, Uri urlFolder, ICredentials cred, BackgroundWorker worker)
        {
            Uri url = new Uri(PaddingSlash(urlFolder.ToString()) + Path.GetFileName(filepath));
            if (worker != null && worker.CancellationPending)
            {
                return url;
            }

            Exception ex0;
            try
            {
                using (WebClient wc = new WebClient())
                {
                    wc.Credentials = cred;
                    wc.UploadFile(url, "PUT", filepath);
                }
                return url;
            }
            catch (Exception ex)
            {
                ex0 = ex;
            }

            try
            {
                CopyWR.Copy copy = new CopyWR.Copy();
                copy.Url = PaddingSlash(urlFolder.ToString()) + "_vti_bin/Copy.asmx";
                copy.Credentials = cred;
                CopyWR.CopyResult[] results;
                copy.CopyIntoItems(url.ToString(), new string[] { url.ToString() }, new CopyWR.FieldInformation[0], File.ReadAllBytes(filepath), out results);
                if (results[0].ErrorCode != CopyWR.CopyErrorCode.Success)
                {
                    throw new SPException(results[0].ErrorMessage);
                }
                return url;
            }
            catch (Exception ex1)
            {
                SPException error = new SPException(string.Format(Resources.MSGID08, url));
                error.Data[0] = ex0;
                error.Data[1] = ex1;
                throw error;
            }
        }

        /// <summary>
        /// A null text gives no bytes, so that Decrypt gives null back.
        /// </summary>
        public static byte[] Encrypt(string text, SymmetricAlgorithm provider)
        {
            if (text == null)
            {
                return new byte[0];
            }
            using (provider)
            using (ICryptoTransform t = provider.CreateEncryptor())
            {
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                return t.TransformFinalBlock(bytes, 0, bytes.Length);
            }
        }

        public static string Decrypt(byte[] data, SymmetricAlgorithm provider)
        {
            if (data.Length == 0)
            {
                return null;
            }
            using (provider)
            using (ICryptoTransform t = provider.CreateDecryptor())
            {
                return Encoding.UTF8.GetString(t.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static SymmetricAlgorithm GetProviderForUser()
        {
            return CreateProvider("User");
        }

        public static SymmetricAlgorithm GetProviderForPwd()
        {
            return CreateProvider("Pwd");
        }

        public static SymmetricAlgorithm GetProviderForDomain()
        {
            return CreateProvider("Domain");
        }

        /// <summary>
        /// Each stored value has its own key, derived from its purpose.
        /// </summary>
        private static SymmetricAlgorithm CreateProvider(string purpose)
        {
            RijndaelManaged provider = new RijndaelManaged();
            using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(Global.SOURCE_ID + purpose, Encoding.UTF8.GetBytes(Global.SOURCE_ID + ".SiteSetting"), 1000))
            {
                provider.Key = kdf.GetBytes(32);
                provider.IV = kdf.GetBytes(16);
            }
            return provider;
        }
    }
}
