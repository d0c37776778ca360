/*
 * Uploads files and their captured field values to a document library through CMIS over AtomPub.
 * Init opens a session on the repository whose name matches, and every later call uses that stored
 * session. UploadFile rebuilds each file's subfolder path under the library root, creating folders
 * as needed. It then adds a new major-version document, or checks in a new version of a same-named
 * one after asking the static SPSOverWrite handlers. Unless skipped, a second check-in copies the
 * page's field values onto matching library properties, and uploadStep records which of the two
 * steps was running when a failure occurred.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using CommonFunc = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc;
using DotCMIS;
using DotCMIS.Client;
using DotCMIS.Client.Impl;
using DotCMIS.Data;
using DotCMIS.Data.Impl;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using FieldInfo = TELDANEX.AlnoRix.Capture.API.Batch.FieldInfo;
using TELDANEX.AlnoRix.Capture.API.Batch;
using TELDANEX.AlnoRix.Capture.API.Util;
using DotCMIS.Enums;

namespace TELDANEX.AlnoRix.Capture.Proc
{
    public class CMISFunc
    {
        #region Private Property

        /// <summary>
        /// Application's main window; GetFieldInfo reads its PermanetBatch to look up the captured
        /// field values.
        /// </summary>
        private MainWindow MainWin { get { return App.mainWin; } }

        #endregion

        #region Private Variable

        private SessionFactory factory;
        private ISession session;
        /// <summary>
        /// Static, so subscribers are shared by every instance; doOverWrite treats having no
        /// subscriber as permission to overwrite.
        /// </summary>
        public static event SPSOverWriteEventHandler SPSOverWrite;
        /// <summary>
        /// Set by the public UploadFile for the whole call; IsHideField and GetFieldInfo read the
        /// field settings from it while the private UploadFile runs.
        /// </summary>
        private DocumentTypeBean documentTypeBean;

        #endregion

        public delegate bool SPSOverWriteEventHandler(string fileName);

        #region Private Method
        
        #region KeepOverWrite

        /// <summary>
        /// Returns true when nobody is subscribed; otherwise the subscribers decide, and with
        /// several subscribers the value returned by the last one invoked wins, as with any
        /// multicast delegate.
        /// </summary>
        private bool doOverWrite(string fileName)
        {
            return SPSOverWrite == null || SPSOverWrite(fileName);
        }

        /// <summary>
        /// Step in progress for the current file: reset to UPLOAD_DOC for each file and raised to
        /// UPLOAD_META_DATA just before the metadata check-in, so the public UploadFile can report
        /// through its out parameter which step failed.
        /// </summary>
        private ProcFunc.SPS_UPLOAD_STEP uploadStep = ProcFunc.SPS_UPLOAD_STEP.UPLOAD_DOC;
        #endregion

        #region FunctionCMIS

        #region GetRepositories
        /// <summary>
        /// Get repositroy list by CMIS API
        /// </summary>
        /// <param name="url"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public IList<IRepository> GetRepositories(string url, string userName, string password)
        {
            // Replaces the stored factory and only lists repositories; no session is kept, so Init
            // is still needed before the other calls.
            factory = SessionFactory.NewInstance();
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters[SessionParameter.BindingType] = BindingType.AtomPub;
            parameters[SessionParameter.AtomPubUrl] = url;
            parameters[SessionParameter.User] = userName;
            parameters[SessionParameter.Password] = password;
            //Set NTLM Sso
            parameters["org.apache.chemistry.dotcmis.binding.auth.classname"] = "DotCMIS.Binding.NtlmAuthenticationProvider";
            return factory.GetRepositories(parameters);
        }
        #endregion

        #region Init
        /// <summary>
        /// Init cmis function(create a new sessionFactory,session)
        /// </summary>
        /// <param name="url"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="libraryName"></param>
        /// <returns></returns>
        public bool Init(string url, string userName, string password, string libraryName)
        {
            // Any failure is logged and reported as false, and session keeps its earlier value.
            // This includes a library name that matches no repository: GetRepository then returns
            // null and CreateSession throws a NullReferenceException.
            try
            {
                factory = SessionFactory.NewInstance();
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                parameters[SessionParameter.BindingType] = BindingType.AtomPub;
                parameters[SessionParameter.AtomPubUrl] = url;
                parameters[SessionParameter.User] = userName;
                parameters[SessionParameter.Password] = password;
                //Set NTLM SSO
                parameters["org.apache.chemistry.dotcmis.binding.auth.classname"] = "DotCMIS.Binding.NtlmAuthenticationProvider";
                IRepository repository = GetRepository(libraryName, parameters);
                session = GetSession(repository);

                return true;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Init.Error:{0}", ex.Message));
                return false;
            }
        }
        #endregion

        #region GetProperties

        /// <summary>
        /// The properties of the library's documents: those of the first document found in the
        /// library (its root folder first, then its folders), or an empty list when it holds none.
        /// Init must have succeeded first.
        /// </summary>
        /// <returns></returns>
        public IList<IProperty> GetProperties()
        {
            // Breadth-first walk: folders are visited level by level, and the first document met
            // in a folder's child order ends the search, so a document near the root wins over
            // deeper ones. Without a session from Init, session is null and this throws.
            Queue<IFolder> folders = new Queue<IFolder>();
            folders.Enqueue(session.GetRootFolder());
            while (folders.Count > 0)
            {
                foreach (ICmisObject o in folders.Dequeue().GetChildren())
                {
                    IDocument document = o as IDocument;
                    if (document != null)
                    {
                        return document.Properties;
                    }
                    if (o is IFolder)
                    {
                        folders.Enqueue((IFolder)o);
                    }
                }
            }
            return new List<IProperty>();
        }
        #endregion

        #region UploadFile

        /// <summary>
        /// Upload File to Sharepoint
        /// </summary>
        /// <param name="fileLst"></param>
        /// <param name="indexLst"></param>
        /// <param name="dir"></param>
        /// <param name="documentTypeBean"></param>
        /// <returns></returns>
        public bool UploadFile(string[] fileLst, int[] indexLst, Dictionary<int, List<int>> docPageLst, string dir, DocumentTypeBean documentTypeBean, out ProcFunc.SPS_UPLOAD_STEP step, bool bSkipFieldInfo)
        {
            // Success value; on failure the catch overwrites it with uploadStep.
            step = ProcFunc.SPS_UPLOAD_STEP.UPLOAD_DOC;
            try
            {
                // Kept in a field because IsHideField and GetFieldInfo need the field settings
                // while the private UploadFile runs.
                this.documentTypeBean = documentTypeBean;
                for (int i = 0; i < fileLst.Length; i++)
                {
                    uploadStep = ProcFunc.SPS_UPLOAD_STEP.UPLOAD_DOC;

                    string fileFullName = fileLst[i];
                    string fileName = Path.GetFileName(fileFullName);
                    // Opens or creates the remote folder that matches the file's path below dir,
                    // so the library keeps the local subfolder layout.
                    IFolder folder = GetFolder(session, fileFullName, dir, fileName);

                    // Files pair with indexLst by position. File i gets page index indexLst[i],
                    // unless it lies beyond indexLst or is an index file; then -1 is passed and no
                    // field values are written. Example: three files with indexLst {0, 5} upload
                    // with page indexes 0, 5 and -1.
                    if (i < indexLst.Length && !ProcFunc.IsIndexFile(fileFullName))
                    {
                        int[] pageLst = null;
                        // docPageLst is keyed by page index; a null dictionary or a missing key
                        // passes null pages to GetFieldInfo.
                        if (docPageLst != null && docPageLst.ContainsKey(indexLst[i]))
                        {
                            pageLst = docPageLst[indexLst[i]].ToArray();
                        }
                        UploadFile(folder, fileFullName, indexLst[i], pageLst, bSkipFieldInfo);
                    }
                    else
                    {
                        UploadFile(folder, fileFullName, -1, null, bSkipFieldInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                // Files uploaded before the failing one stay in the library; the caller learns
                // only false and the step that failed.
                LoggerPSC.Default.Error(string.Format("Failed to UploadFile.Error:{0}", ex.Message));
                step = uploadStep;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Exact, case-sensitive match on the repository name; the first match wins, and null comes
        /// back when none matches.
        /// </summary>
        private IRepository GetRepository(string name, Dictionary<string, string> parameters)
        {


            IList<IRepository> repositories = factory.GetRepositories(parameters);
            IRepository retRepository = null;
            foreach (IRepository repository in repositories)
            {
                if (repository.Name.Equals(name))
                {
                    retRepository = repository;
                    break;
                }
            }
            return retRepository;
        }

        private ISession GetSession(IRepository repository)
        {
            return repository.CreateSession();
        }

        private IFolder GetFolder(ISession session, string fileFullName, string saveFolder, string fileName)
        {
            IFolder root = session.GetRootFolder();
            IFolder folder = root;

            // Cuts saveFolder's length off the front and the file name's length off the back, so
            // fileFullName must start with saveFolder and end with fileName; a shorter
            // fileFullName makes Remove throw ArgumentOutOfRangeException. Example: saveFolder
            // C:\out and C:\out\A\B\x.pdf give \A\B\, then /A/B/, then folders A and B, opened or
            // created under the root in that order.
            string folderName = fileFullName;
            folderName = folderName.Remove(0, saveFolder.Length);
            folderName = folderName.Remove(folderName.Length - fileName.Length, fileName.Length);

            List<string> lstFolderName = GetFolderList(folderName.Replace('\\', '/'));
            foreach (string name in lstFolderName)
            {
                // Each step starts from the folder returned by the previous one, so the chain
                // walks down one level per name; with no names the root itself is returned.
                folder = CreateFolder(session, folder, string.Format("{0}", name));
            }
            return folder;
        }

        private List<string> GetFolderList(string folderName)
        {
            List<string> retList = new List<string>();
            // RemoveEmptyEntries drops the empty pieces from leading, trailing and doubled
            // slashes, so /A/B/ yields just A and B.
            retList.AddRange(folderName.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
            return retList;
        }

        private IFolder CreateFolder(ISession session, IFolder folder, string folderName)
        {
            Dictionary<string, object> properties = new Dictionary<string, object>();
            IFolder retFolder = null;
            // The root's path is already '/', so it is handled apart to avoid building '//name'.
            if (folder.Path == "/")
            {
                retFolder = GetFolder(session, string.Format("/{0}", folderName));
            }
            else
            {
                retFolder = GetFolder(session, string.Format("{0}/{1}", folder.Path, folderName));
            }
            // An existing folder at that path is reused; only a missing one is created, named
            // folderName with the base folder type.
            if (retFolder == null)
            {
                properties["cmis:name"] = folderName;
                properties["cmis:objectTypeId"] = "cmis:folder";
                retFolder = folder.CreateFolder(properties);
            }
            return retFolder;
        }

        private IFolder GetFolder(ISession session, string absoluteFolder)
        {
            ICmisObject retObj = null;
            IFolder retFolder = null;
            // Any lookup failure, such as a path that does not exist, yields null. A path naming a
            // non-folder object also yields null, which makes CreateFolder try to create the
            // folder.
            try
            {
                retObj = session.GetObjectByPath(absoluteFolder);
                retFolder = retObj as IFolder;
            }
            catch
            {
                retFolder = null;
            }
            return retFolder;
        }

        private bool GetFieldInfo(ref Dictionary<string, object> properties, int pageIndex, int[] docPageLst, IList<IProperty> propertyLst)
        {
            int iMetaDataSetCnt = 0;

            // A page index of -1 skips the lookup entirely, leaving the count at zero and the
            // result false.
            if (pageIndex > -1)
            {
                // Gets this page's captured fields, passing the number of configured fields and
                // the main window's batch; no fields means nothing to write.
                FieldInfo[] fis = ProcFunc.GetFiledLst(pageIndex, docPageLst, documentTypeBean.FieldSettingsList.Count, MainWin.PermanetBatch);
                if (fis == null || fis.Length == 0)
                    return false;

                foreach (FieldInfo fi in fis)
                {
                    if (IsHideField(fi.FieldID))
                    {
                        continue;
                    }
                    // Fields map to library properties by matching the property's display name to
                    // the field name, first match only; fields with no match are dropped silently.
                    IProperty p1 = propertyLst.Where(pp => pp.DisplayName == fi.FieldName).FirstOrDefault();
                    if (p1 != null)
                    {
                        // Counted on a name match, before conversion, so a matched field later
                        // skipped for an empty value still makes the method return true.
                        iMetaDataSetCnt ++;
                        // Typed properties get a parsed value when the text parses. Otherwise
                        // non-empty text is passed as is, and empty or null text is skipped, since
                        // continue moves on to the next field. Example for an Integer property: 12
                        // is stored as the number 12, abc as the string abc, and an empty result
                        // sets nothing.
                        switch (p1.PropertyType)
                        {
                            case DotCMIS.Enums.PropertyType.Boolean:
                                bool b1 = false;
                                // Boolean.TryParse accepts only true or false, in any letter case,
                                // so values like 1 or yes take the text path.
                                if (Boolean.TryParse(fi.FieldResult, out b1))
                                {
                                    properties[p1.Id] = b1;
                                }
                                else
                                {
                                    if (string.IsNullOrEmpty(fi.FieldResult))
                                    {
                                        continue;
                                    }
                                    properties[p1.Id] = fi.FieldResult;
                                }
                                break;
                            case DotCMIS.Enums.PropertyType.DateTime:
                                DateTime d1 = DateTime.Now;
                                // Parsing goes through ProcFunc with the field's own settings; d1
                                // is always overwritten by the out argument, so its DateTime.Now
                                // start value is never stored.
                                if (ProcFunc.ConvertStringToDateTimeFormat(fi, fi.FieldResult, out d1))
                                {
                                    properties[p1.Id] = d1;
                                }
                                else
                                {
                                    if (string.IsNullOrEmpty(fi.FieldResult))
                                    {
                                        continue;
                                    }
                                    properties[p1.Id] = fi.FieldResult;
                                }
                                break;
                            case DotCMIS.Enums.PropertyType.Decimal:
                                decimal d2 = 0;
                                // Decimal.TryParse uses the current culture's number format.
                                if (Decimal.TryParse(fi.FieldResult, out d2))
                                {
                                    properties[p1.Id] = d2;
                                }
                                else
                                {
                                    if (string.IsNullOrEmpty(fi.FieldResult))
                                    {
                                        continue;
                                    }
                                    properties[p1.Id] = fi.FieldResult;
                                }
                                break;
                            case DotCMIS.Enums.PropertyType.Integer:
                                int i1 = 0;
                                if (Int32.TryParse(fi.FieldResult, out i1))
                                {
                                    properties[p1.Id] = i1;
                                }
                                else
                                {
                                    if (string.IsNullOrEmpty(fi.FieldResult))
                                    {
                                        continue;
                                    }
                                    properties[p1.Id] = fi.FieldResult;
                                }
                                break;
                            case DotCMIS.Enums.PropertyType.Html:
                            case DotCMIS.Enums.PropertyType.Id:
                            case DotCMIS.Enums.PropertyType.String:
                            case DotCMIS.Enums.PropertyType.Uri:
                                // Text-like properties take the field text unchanged, including
                                // empty or null text.
                                properties[p1.Id] = fi.FieldResult;
                                break;
                            default:
                                properties[p1.Id] = fi.FieldResult;
                                break;
                        }
                    }
                }
            }
            if (iMetaDataSetCnt > 0)
                return true;
            else
                return false;
        }

        private void UploadFile(IFolder folder, string fileName, int pageIndex, int[] docPageLst, bool bSkipFieldInfo)
        {
            // Reads the whole file into memory so the content can be served from a MemoryStream;
            // FileMode.Open throws if the file is missing.
            byte[] fileBytes = null;
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                fileBytes = new byte[fs.Length];
                fs.Read(fileBytes, 0, (int)fs.Length);
                fs.Flush();
                fs.Close();
            }

            ContentStream contentStream = new ContentStream();
            contentStream.FileName = Path.GetFileName(fileName);
            // The MIME type comes from the file extension through the MIMETypes lookup.
            contentStream.MimeType = MIMETypes.Instance.GetMIMEType(Path.GetExtension(fileName));
            contentStream.Length = fileBytes.Length;
            contentStream.Stream = new MemoryStream(fileBytes);

            IItemEnumerable<ICmisObject> objects = folder.GetChildren();
            IDocument document = null;
            // The same dictionary carries the name and document type for the content upload, then
            // later receives the field values for the metadata check-in.
            Dictionary<string, object> properties = new Dictionary<string, object>();

            properties["cmis:name"] = Path.GetFileName(fileName);
            properties["cmis:objectTypeId"] = "cmis:document";

            bool bNeedUpdate = false;
            // Looks for a same-named document in the target folder; its allowable actions decide
            // how the new content is stored.
            foreach (ICmisObject o in objects)
            {
                document = o as IDocument;

                if (document != null && document.Name == Path.GetFileName(fileName))
                {
                    // A document that can be checked out gets a new major version through
                    // check-out then check-in, but only with consent from doOverWrite. A refusal
                    // throws, which ends this file and, through the public UploadFile's catch, the
                    // rest of the batch.
                    if (document.AllowableActions.Actions.Contains("canCheckOut"))
                    {
                        //canCheckOut
                        if (doOverWrite(fileName))
                        {
                            document.CheckOut();
                            document.CheckIn(true, properties, contentStream, "");
                            bNeedUpdate = true;
                            break;
                        }
                        else
                        {
                            throw new FaultException<PSCProcException>(new PSCProcException { ErrorCode = 10051 });
                        }
                    }
                    else if (document.AllowableActions.Actions.Contains("canCheckIn"))
                    {
                        //canCheckIn
                        document.CheckIn(true, properties, contentStream, "");
                        bNeedUpdate = true;
                        break;
                    }
                    else
                    {
                        //err
                        if (document.IsVersionSeriesCheckedOut == true && !string.IsNullOrEmpty(document.VersionSeriesCheckedOutBy))
                        {
                            // Another user holds the check-out, so the fault names the file and
                            // that user; when the document allows neither action and nobody holds
                            // it, the fault names only the file.
                            PSCProcException pe = new PSCProcException();
                            pe.ErrorCode = 10052;
                            pe.ParaList = new List<string>();
                            pe.ParaList.Add(fileName);
                            pe.ParaList.Add(document.VersionSeriesCheckedOutBy);
                            throw new FaultException<PSCProcException>(pe);
                        }
                        else
                        {
                            PSCProcException pe = new PSCProcException();
                            pe.ErrorCode = 10053;
                            pe.ParaList = new List<string>();
                            pe.ParaList.Add(fileName);
                            throw new FaultException<PSCProcException>(pe);
                        }
                    }
                }
                // Cleared after every non-matching child, so document is null if the loop ends
                // without a break and a new document is created; only a break leaves it set.
                document = null;
            }

            if (document == null)
            {
                // New documents start as a major version.
                document = folder.CreateDocument(properties, contentStream, VersioningState.Major);
                bNeedUpdate = true;
            }

            // The upload has used the content stream by now, so it is closed; the metadata
            // check-in below sends no content.
            contentStream.Stream.Flush();
            contentStream.Stream.Close();

            // bSkipFieldInfo suppresses the metadata step for both new and replaced documents.
            if (bSkipFieldInfo)
            {
                bNeedUpdate = false;
            }

            if (document != null)
            {
                // Field values are written as a further version through check-out and check-in
                // with null content, which keeps the uploaded file and changes only properties.
                // This step runs only when the document currently allows check-out.
                if (bNeedUpdate && document.AllowableActions.Actions.Contains("canCheckOut"))
                {
                    try
                    {
                        IList<IProperty> p1 = document.Properties;
                        if (GetFieldInfo(ref properties, pageIndex, docPageLst, p1))
                        {
                            // Set before the check-out so a failure in it or in the check-in is
                            // reported as a metadata failure.
                            uploadStep = ProcFunc.SPS_UPLOAD_STEP.UPLOAD_META_DATA;
                            document.CheckOut();
                            document.CheckIn(true, properties, null, "");
                        }
                    }
                    catch
                    {
                        // Cancels the check-out so the document is not left checked out, then
                        // rethrows for the public UploadFile to log and report uploadStep.
                        document.CancelCheckOut();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the last '/'-separated segment, e.g. sites/a/Docs gives Docs; a trailing slash
        /// gives an empty string.
        /// </summary>
        private string GetLibraryName(string library)
        {
            string[] str = library.Split('/');
            return str[str.Length - 1];
        }

        /// <summary>
        /// Used for get true or false
        /// </summary>
        /// <param name="fieldID"></param>
        /// <returns></returns>
        private bool IsHideField(string fieldID)
        {
            bool bRes = false;
            if (documentTypeBean != null)
            {
                // The first setting with the same field ID (case-sensitive) decides; no bean or no
                // match means the field is not hidden.
                foreach (var field in documentTypeBean.FieldSettingsList)
                {
                    if (field.m_strFieldID.Equals(fieldID))
                    {
                        bRes = field.m_bIsHideField;
                        break;
                    }
                }
            }
            return bRes;
        }
        #endregion

        #endregion
        #endregion
    }
}
