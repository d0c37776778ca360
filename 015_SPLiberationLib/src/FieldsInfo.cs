using System;
using System.IO;
using System.Net;
using SPLiberationLib.CopyWR;

namespace SPLiberationLib
{
    /// <summary>
    /// Reads and writes the field values of an uploaded file through the Copy service.
    /// </summary>
    public class FieldsInfo
    {
        public static readonly string FIELD_FILELEAFREF = "FileLeafRef";
        public static readonly string FIELD_CONTENTTYPE = "ContentType";

        protected WebServiceInfo _wsInfo;

        public FieldsInfo(WebServiceInfo wsInfo)
        {
            _wsInfo = wsInfo;
        }

        /// <summary>
        /// The fields of the uploaded file as its content type defines them. When contentTypeName
        /// is given and the file has another content type, the file is first moved to that type, so
        /// the fields returned are that type's. serverFileRealName gets the name the file has on
        /// the server.
        /// </summary>
        public FieldInformation[] GetContentTypeItem(string fileUrl, ref string serverFileRealName, string contentTypeName)
        {
            Copy copy = _wsInfo.GetWebService(WRType.Copy) as Copy;
            FieldInformation[] fields;
            byte[] stream;
            copy.GetItem(fileUrl, out fields, out stream);

            if (!string.IsNullOrEmpty(contentTypeName) && GetValue(fields, FIELD_CONTENTTYPE) != contentTypeName)
            {
                FieldInformation ct = new FieldInformation();
                ct.InternalName = FIELD_CONTENTTYPE;
                ct.Value = contentTypeName;
                CopyInto(copy, fileUrl, fileUrl, new FieldInformation[] { ct }, stream);
                copy.GetItem(fileUrl, out fields, out stream);
            }

            serverFileRealName = GetValue(fields, FIELD_FILELEAFREF);
            return fields;
        }

        /// <summary>
        /// Writes the field values to the uploaded file, which is stored again under its server name
        /// (the name in its address when serverFileRealName is empty) in the library at libraryUrl,
        /// taken relative to the site. The file is sent again, so timeout (ms) grows with its size.
        /// </summary>
        public void UpdateListItemProperties(string fileUrl, string serverFileRealName, FieldInformation[] fields, string libraryUrl, int timeout)
        {
            Copy copy = _wsInfo.GetWebService(WRType.Copy) as Copy;
            copy.Timeout = timeout;
            FieldInformation[] current;
            byte[] stream;
            copy.GetItem(fileUrl, out current, out stream);

            string name = string.IsNullOrEmpty(serverFileRealName) ? Path.GetFileName(new Uri(fileUrl).LocalPath) : serverFileRealName;
            string destUrl = CommonFuncs.PaddingSlash(new Uri(_wsInfo.BaseUri, libraryUrl).ToString()) + name;
            CopyInto(copy, fileUrl, destUrl, fields, stream);
        }

        /// <summary>
        /// Deletes the uploaded file.
        /// </summary>
        public void DeleteListItem(string fileUrl)
        {
            WebRequest request = WebRequest.Create(fileUrl);
            request.Method = "DELETE";
            request.Credentials = _wsInfo.Cred;
            request.GetResponse().Close();
        }

        protected void CopyInto(Copy copy, string sourceUrl, string destUrl, FieldInformation[] fields, byte[] stream)
        {
            CopyResult[] results;
            copy.CopyIntoItems(sourceUrl, new string[] { destUrl }, fields, stream, out results);
            if (results[0].ErrorCode != CopyErrorCode.Success)
            {
                throw new SPException(results[0].ErrorMessage);
            }
        }

        /// <summary>
        /// The value of the field with that internal name, or null.
        /// </summary>
        protected static string GetValue(FieldInformation[] fields, string internalName)
        {
            FieldInformation field = Array.Find(fields ?? new FieldInformation[0], f => f.InternalName == internalName);
            return field == null ? null : field.Value;
        }
    }
}
