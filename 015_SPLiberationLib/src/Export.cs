using System.IO;
using System.Text;

namespace SPLiberationLib
{
    public abstract class Export
    {
        protected Export()
        {
        }

        /// <summary>
        /// Subclasses write the format; the path overloads own and close the file.
        /// </summary>
        public abstract void ExportData(ExportData data, TextWriter tw);

        public void ExportData(ExportData data, string path)
        {
            ExportData(data, path, Encoding.UTF8);
        }

        public void ExportData(ExportData data, string path, Encoding encoding)
        {
            // Overwrites any existing file; the default is UTF-8 with a byte order mark.
            using (StreamWriter sw = new StreamWriter(path, false, encoding))
            {
                ExportData(data, sw);
            }
        }
    }
}
