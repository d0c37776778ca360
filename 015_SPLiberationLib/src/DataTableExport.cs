/*
 * Writes a DataTableExportData grid to a TextWriter as an XML document. The output is a
 * declaration, a DataTable root, one tab-indented DataRow element per row, and inside it one
 * element per column named after that column's ColumnName. Values are formatted with the writer's
 * format provider and XML-escaped.
 */
using System.Text;
using System.Data;
using System.IO;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using SPLiberationLib.DwsWR;


namespace SPLiberationLib
{
  public  class DataTableExport : Export
  {
      protected  string _xmlVersion;
      public DataTableExport()
      {
          _xmlVersion = "1.0";
      }

      protected static readonly string ROOT_NODE = "DataTable";
      protected static readonly string ROW_NODE = "DataRow";

      protected static readonly string FMT_START_TAG = "<{0}>";
      protected static readonly string FMT_END_TAG = "</{0}>";
      protected static readonly string FMT_XML_HEAD = "<?xml version=\"{0}\" encoding=\"{1}\"?>";

      public override void ExportData(ExportData data, TextWriter tw)
      {
          DataTableExportData d = data as DataTableExportData;

          // The declared encoding is taken from the writer's own encoding WebName (for example
          // "utf-8"), so the declaration matches the bytes actually written.
          tw.WriteLine(FMT_XML_HEAD, _xmlVersion, tw.Encoding.WebName);
          tw.WriteLine( FMT_START_TAG,  ROOT_NODE);   // "<DataTable>"

          for (int row = 0; row < d.GetLength(DataTableExportData.Dimensions.Row); row++)
          {
              tw.Write(CommonFuncs.CreateTab(1));
              tw.WriteLine(FMT_START_TAG, ROW_NODE);  //"<DataRow>"

             for (int col = 0; col < d.GetLength(DataTableExportData.Dimensions.Column); col++)
              {
                  // The column name is used as the element name as it stands, so it has to be a
                  // valid XML name.
                  string colCaption = d.GetColumnCaption(col).ColumnName;
                  tw.Write(CommonFuncs.CreateTab(2));
                  tw.Write(FMT_START_TAG, colCaption);  //"<COLUMN_NAME>"
                  // The cell is converted with the writer's FormatProvider, then
                  // SecurityElement.Escape replaces <, >, &, quotes and apostrophes with entities;
                  // for example "a<b" is written as "a&lt;b".
                  tw.Write(System.Security.SecurityElement.Escape(System.Convert.ToString(d.GetValue(new int[] { row, col }), tw.FormatProvider)));
                  tw.Write(FMT_END_TAG, colCaption);  //"</COLUMN_NAME>"
                  tw.WriteLine();
              }

              tw.Write(CommonFuncs.CreateTab(1));
              tw.WriteLine(FMT_END_TAG, ROW_NODE);  //"</DataRow>"
          }
          tw.WriteLine(FMT_END_TAG, ROOT_NODE);   // "</DataTable>"
          
          // Flushing pushes buffered text to the underlying stream; the writer is not closed here,
          // so the caller still owns it.
          tw.Flush();
      }
  }
}//end of namespace SPLiberationLib
