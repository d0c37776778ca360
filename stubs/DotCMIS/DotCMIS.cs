// Stand-in for DotCMIS, the CMIS client library that 008 CMISFunc uses (no package serves it).
// Only the members CMISFunc and DocumentTypeBeanImplementation call. It talks to no server: the
// AtomPub URL names a local folder (a file URI or path; any other URL maps to
// %TEMP%\DotCMIS\<host>\<path>), each sub folder of it is a repository (a library), and the
// folders and documents created are kept as folders and files in it. Per folder, the hidden
// sub folder ".cmis" keeps each document's properties and check-out state; the optional file
// ".cmis\columns" in a repository's folder lists its columns, one "Id<TAB>DisplayName<TAB>Type"
// a line (Type: a DotCMIS.Enums.PropertyType name).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using DotCMIS.Client;
using DotCMIS.Client.Impl;
using DotCMIS.Data;
using DotCMIS.Enums;

namespace DotCMIS
{
    /// <summary>
    /// Names of the session parameters.
    /// </summary>
    public static class SessionParameter
    {
        public const string BindingType = "org.apache.chemistry.dotcmis.binding.spi.type";
        public const string AtomPubUrl = "org.apache.chemistry.dotcmis.binding.atompub.url";
        public const string User = "org.apache.chemistry.dotcmis.user";
        public const string Password = "org.apache.chemistry.dotcmis.password";
    }

    /// <summary>
    /// Binding types.
    /// </summary>
    public static class BindingType
    {
        public const string AtomPub = "atompub";
    }
}

namespace DotCMIS.Enums
{
    /// <summary>
    /// Type of a property.
    /// </summary>
    public enum PropertyType
    {
        Boolean,
        Id,
        Integer,
        DateTime,
        Decimal,
        Html,
        String,
        Uri
    }

    /// <summary>
    /// When a property can be changed.
    /// </summary>
    public enum Updatability
    {
        ReadOnly,
        ReadWrite,
        WhenCheckedOut,
        OnCreate
    }

    /// <summary>
    /// Version state of a created document.
    /// </summary>
    public enum VersioningState
    {
        None,
        Major,
        Minor,
        CheckedOut
    }
}

namespace DotCMIS.Data
{
    /// <summary>
    /// Content of a document.
    /// </summary>
    public interface IContentStream
    {
        string FileName { get; set; }
        string MimeType { get; set; }
        long? Length { get; set; }
        Stream Stream { get; set; }
    }

    /// <summary>
    /// Actions the current user may take on an object.
    /// </summary>
    public interface IAllowableActions
    {
        HashSet<string> Actions { get; }
    }

    /// <summary>
    /// Definition of a property.
    /// </summary>
    public interface IPropertyDefinition
    {
        Updatability? Updatability { get; }
    }
}

namespace DotCMIS.Data.Impl
{
    /// <summary>
    /// Content of a document.
    /// </summary>
    public class ContentStream : IContentStream
    {
        public string FileName { get; set; }
        public string MimeType { get; set; }
        public long? Length { get; set; }
        public Stream Stream { get; set; }
    }
}

namespace DotCMIS.Client
{
    /// <summary>
    /// A repository.
    /// </summary>
    public interface IRepository
    {
        string Name { get; }
        ISession CreateSession();
    }

    /// <summary>
    /// A session on one repository.
    /// </summary>
    public interface ISession
    {
        IFolder GetRootFolder();
        ICmisObject GetObjectByPath(string path);
    }

    /// <summary>
    /// A folder or a document.
    /// </summary>
    public interface ICmisObject
    {
        string Name { get; }
    }

    /// <summary>
    /// List of children.
    /// </summary>
    public interface IItemEnumerable<T> : IEnumerable<T>
    {
    }

    /// <summary>
    /// A folder.
    /// </summary>
    public interface IFolder : ICmisObject
    {
        string Path { get; }
        IFolder CreateFolder(IDictionary<string, object> properties);
        IDocument CreateDocument(IDictionary<string, object> properties, IContentStream contentStream, VersioningState? versioningState);
        IItemEnumerable<ICmisObject> GetChildren();
    }

    /// <summary>
    /// A document.
    /// </summary>
    public interface IDocument : ICmisObject
    {
        IAllowableActions AllowableActions { get; }
        bool? IsVersionSeriesCheckedOut { get; }
        string VersionSeriesCheckedOutBy { get; }
        IList<IProperty> Properties { get; }
        void CheckOut();
        void CheckIn(bool major, IDictionary<string, object> properties, IContentStream contentStream, string checkinComment);
        void CancelCheckOut();
    }

    /// <summary>
    /// A property of a document.
    /// </summary>
    public interface IProperty
    {
        string Id { get; }
        string LocalName { get; }
        string DisplayName { get; }
        PropertyType PropertyType { get; }
        IPropertyDefinition PropertyDefinition { get; }
    }
}

namespace DotCMIS.Client.Impl
{
    /// <summary>
    /// Entry point: lists the repositories of the folder the AtomPub URL names.
    /// </summary>
    public class SessionFactory
    {
        private const string CheckedOutByKey = "cmis:versionSeriesCheckedOutBy";

        /// <summary>
        /// Creates a factory.
        /// </summary>
        public static SessionFactory NewInstance()
        {
            return new SessionFactory();
        }

        /// <summary>
        /// Lists the repositories: the sub folders of the URL's folder.
        /// </summary>
        public IList<IRepository> GetRepositories(IDictionary<string, string> parameters)
        {
            string root = GetRootFolder(parameters[SessionParameter.AtomPubUrl]);
            string user;
            parameters.TryGetValue(SessionParameter.User, out user);
            Directory.CreateDirectory(root);
            return Directory.GetDirectories(root)
                .Where(d => !IsHidden(d))
                .Select(d => (IRepository)new Repository(d, user ?? string.Empty))
                .ToList();
        }

        private static string GetRootFolder(string url)
        {
            Uri uri;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri) && !uri.IsFile)
            {
                List<string> parts = new List<string> { System.IO.Path.GetTempPath(), "DotCMIS", uri.Host };
                parts.AddRange(uri.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
                return System.IO.Path.Combine(parts.ToArray());
            }
            return uri != null ? uri.LocalPath : url;
        }

        internal static bool IsHidden(string path)
        {
            return System.IO.Path.GetFileName(path) == ".cmis";
        }

        private class Repository : IRepository
        {
            private readonly string folder;
            private readonly string user;

            public Repository(string folder, string user)
            {
                this.folder = folder;
                this.user = user;
            }

            public string Name
            {
                get { return System.IO.Path.GetFileName(folder); }
            }

            public ISession CreateSession()
            {
                return new Session(folder, user);
            }
        }

        private class Session : ISession
        {
            internal readonly string RootPath;
            internal readonly string User;
            internal readonly List<string[]> Columns = new List<string[]>();

            public Session(string rootPath, string user)
            {
                RootPath = rootPath;
                User = user;
                string columnsFile = System.IO.Path.Combine(rootPath, ".cmis", "columns");
                if (File.Exists(columnsFile))
                {
                    foreach (string line in File.ReadAllLines(columnsFile))
                    {
                        string[] column = line.Split('\t');
                        if (column.Length == 3)
                        {
                            Columns.Add(column);
                        }
                    }
                }
            }

            public IFolder GetRootFolder()
            {
                return new Folder(this, "/");
            }

            public ICmisObject GetObjectByPath(string path)
            {
                string local = ToLocal(path);
                if (Directory.Exists(local))
                {
                    return new Folder(this, path);
                }
                if (File.Exists(local))
                {
                    return new Document(this, local);
                }
                throw new FileNotFoundException("Object not found: " + path);
            }

            internal string ToLocal(string path)
            {
                string[] parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                return System.IO.Path.Combine(new[] { RootPath }.Concat(parts).ToArray());
            }
        }

        private class Folder : IFolder
        {
            private readonly Session session;

            public Folder(Session session, string path)
            {
                this.session = session;
                Path = path;
            }

            public string Path { get; private set; }

            public string Name
            {
                get { return Path == "/" ? string.Empty : System.IO.Path.GetFileName(Path); }
            }

            public IFolder CreateFolder(IDictionary<string, object> properties)
            {
                string name = Convert.ToString(properties["cmis:name"]);
                string path = (Path == "/" ? "" : Path) + "/" + name;
                Directory.CreateDirectory(session.ToLocal(path));
                return new Folder(session, path);
            }

            public IDocument CreateDocument(IDictionary<string, object> properties, IContentStream contentStream, VersioningState? versioningState)
            {
                string name = Convert.ToString(properties["cmis:name"]);
                string local = System.IO.Path.Combine(session.ToLocal(Path), name);
                if (File.Exists(local))
                {
                    throw new IOException("Document already exists: " + name);
                }
                Document document = new Document(session, local);
                document.Write(properties, contentStream);
                return document;
            }

            public IItemEnumerable<ICmisObject> GetChildren()
            {
                string local = session.ToLocal(Path);
                ItemList children = new ItemList();
                foreach (string dir in Directory.GetDirectories(local).Where(d => !IsHidden(d)))
                {
                    children.Add(new Folder(session, (Path == "/" ? "" : Path) + "/" + System.IO.Path.GetFileName(dir)));
                }
                foreach (string file in Directory.GetFiles(local))
                {
                    children.Add(new Document(session, file));
                }
                return children;
            }
        }

        private class ItemList : List<ICmisObject>, IItemEnumerable<ICmisObject>
        {
        }

        private class Document : IDocument
        {
            private readonly Session session;
            private readonly string file;

            public Document(Session session, string file)
            {
                this.session = session;
                this.file = file;
            }

            public string Name
            {
                get { return System.IO.Path.GetFileName(file); }
            }

            public IAllowableActions AllowableActions
            {
                get
                {
                    AllowableActionSet actions = new AllowableActionSet();
                    string by = VersionSeriesCheckedOutBy;
                    if (string.IsNullOrEmpty(by))
                    {
                        actions.Actions.Add("canCheckOut");
                    }
                    else if (by == session.User)
                    {
                        actions.Actions.Add("canCheckIn");
                        actions.Actions.Add("canCancelCheckOut");
                    }
                    return actions;
                }
            }

            public bool? IsVersionSeriesCheckedOut
            {
                get { return !string.IsNullOrEmpty(VersionSeriesCheckedOutBy); }
            }

            public string VersionSeriesCheckedOutBy
            {
                get
                {
                    string by;
                    return ReadProperties().TryGetValue(CheckedOutByKey, out by) ? by : null;
                }
            }

            public IList<IProperty> Properties
            {
                get
                {
                    List<IProperty> list = new List<IProperty>
                    {
                        new Property("cmis:objectId", "Object Id", PropertyType.Id, Updatability.ReadOnly),
                        new Property("cmis:name", "Name", PropertyType.String, Updatability.ReadWrite)
                    };
                    foreach (string[] column in session.Columns)
                    {
                        list.Add(new Property(column[0], column[1], (PropertyType)Enum.Parse(typeof(PropertyType), column[2]), Updatability.ReadWrite));
                    }
                    return list;
                }
            }

            public void CheckOut()
            {
                if (!AllowableActions.Actions.Contains("canCheckOut"))
                {
                    throw new InvalidOperationException("Document is checked out: " + Name);
                }
                Dictionary<string, string> stored = ReadProperties();
                stored[CheckedOutByKey] = session.User;
                WriteProperties(stored);
            }

            public void CheckIn(bool major, IDictionary<string, object> properties, IContentStream contentStream, string checkinComment)
            {
                if (!AllowableActions.Actions.Contains("canCheckIn"))
                {
                    throw new InvalidOperationException("Document is not checked out: " + Name);
                }
                Write(properties, contentStream);
                CancelCheckOut();
            }

            public void CancelCheckOut()
            {
                Dictionary<string, string> stored = ReadProperties();
                stored.Remove(CheckedOutByKey);
                WriteProperties(stored);
            }

            internal void Write(IDictionary<string, object> properties, IContentStream contentStream)
            {
                if (contentStream != null)
                {
                    using (FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write))
                    {
                        contentStream.Stream.CopyTo(fs);
                    }
                }
                Dictionary<string, string> stored = ReadProperties();
                foreach (KeyValuePair<string, object> property in properties ?? new Dictionary<string, object>())
                {
                    stored[property.Key] = Convert.ToString(property.Value, CultureInfo.InvariantCulture);
                }
                WriteProperties(stored);
            }

            private string PropertiesFile
            {
                get { return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(file), ".cmis", Name); }
            }

            private Dictionary<string, string> ReadProperties()
            {
                Dictionary<string, string> stored = new Dictionary<string, string>();
                if (File.Exists(PropertiesFile))
                {
                    foreach (string line in File.ReadAllLines(PropertiesFile))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0)
                        {
                            stored[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                    }
                }
                return stored;
            }

            private void WriteProperties(Dictionary<string, string> stored)
            {
                Directory.CreateDirectory(System.IO.Path.GetDirectoryName(PropertiesFile));
                File.WriteAllLines(PropertiesFile, stored.Select(p => p.Key + "\t" + (p.Value ?? string.Empty).Replace('\n', ' ')));
            }
        }

        private class AllowableActionSet : IAllowableActions
        {
            private readonly HashSet<string> actions = new HashSet<string>();

            public HashSet<string> Actions
            {
                get { return actions; }
            }
        }

        private class Property : IProperty, IPropertyDefinition
        {
            public Property(string id, string displayName, PropertyType type, Updatability updatability)
            {
                Id = id;
                LocalName = id;
                DisplayName = displayName;
                PropertyType = type;
                Updatability = updatability;
            }

            public string Id { get; private set; }
            public string LocalName { get; private set; }
            public string DisplayName { get; private set; }
            public PropertyType PropertyType { get; private set; }
            public Updatability? Updatability { get; private set; }

            public IPropertyDefinition PropertyDefinition
            {
                get { return this; }
            }
        }
    }
}
