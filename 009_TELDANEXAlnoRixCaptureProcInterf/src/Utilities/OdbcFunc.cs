/*
 * Reads table lists, column lists and row data from an ODBC data source named by DSN, user and
 * password. Each public call builds its own connection string and opens a new connection.
 * GetKeyItemTable and GetChoiceList first call IsTableOrColumnExist, which opens two more
 * connections through GetTables and GetColumns, so one lookup opens three connections. Data
 * queries are tried in several SQL forms, with a plain or bracketed table name and a string or
 * numeric key, and the first form that runs is kept. Failures are logged through LoggerPSC and
 * reported through return values or out flags, except in GetTables and GetColumns when throwEx is
 * left true.
 */
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Runtime.ExceptionServices;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    public class OdbcFunc
    {
        private static OdbcFunc instance;
        /// <summary>
        /// Created on first access; the instance holds only the constant query formats.
        /// </summary>
        public static OdbcFunc Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new OdbcFunc();
                }

                return instance;
            }
        }

        /// <summary>
        /// データソースのクエリフォーマット
        /// </summary>
        private readonly string sqlSelectFormat1 = "SELECT {0} FROM {1}";
        /// <summary>
        /// データソースのクエリフォーマット
        /// </summary>
        private readonly string sqlSelectFormat2 = "SELECT {0} FROM [{1}]";
        /// <summary>
        /// データソースのクエリフォーマット（キーは文字列のパラメータ）
        /// </summary>
        private readonly string sqlWhereFormat1 = " WHERE {2} = ?";
        /// <summary>
        /// データソースのクエリフォーマット（キーは数値のパラメータ）
        /// </summary>
        private readonly string sqlWhereFormat2 = " WHERE {2} = ?";

        /// <summary>
        /// ODBC接続クラス
        /// </summary>
        private OdbcFunc()
        {

        }
        /// <summary>
        /// 取得対象のテーブル名を取得する
        /// </summary>
        /// <param name="dataSource">接続するDSN</param>
        /// <param name="userName">ユーザー名</param>
        /// <param name="password">パスワード</param>
        /// <param name="throwEx">例外を再スローするかどうか</param>
        /// <returns>テーブル名のリスト</returns>
        public List<string> GetTables(string dataSource, string userName, string password, bool throwEx = true)
        {
            OdbcConnection conn = null;

            try
            {
                List<string> tableList = new List<string>();
                string sqlstr = MakeConnString(dataSource, userName, password);
                conn = new OdbcConnection(sqlstr);
                //コネクションを開く
                conn.Open();
                // Each row the driver returns in the Tables collection adds one name, with no
                // filtering by table type.
                DataTable tables = conn.GetSchema("Tables");
                foreach (DataRow row in tables.Rows)
                {
                    // nameをカラムリストに追加する
                    string name = row["TABLE_NAME"].ToString();
                    tableList.Add(name);
                }

                //コネクションを閉じる
                conn.Close();

                //取得したリストをリターン
                return tableList;
            }
            catch (Exception ex)
            {
                // The error is logged before the choice below, so it is logged whether or not the
                // exception is rethrown.
                LoggerPSC.Default.Error(string.Format("Failed to GetTables.Error:{0}.", ex.Message));
                if (conn != null)
                {
                    conn.Close();
                }
                // With throwEx false a failure looks like a source with no tables;
                // IsTableOrColumnExist keeps the default of true and catches the rethrown
                // exception itself.
                if (!throwEx)
                {
                    return new List<string>();
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 取得対象のテーブルのカラム名を取得する
        /// </summary>
        /// <param name="dataSource">接続するDSN</param>
        /// <param name="userName">ユーザー名</param>
        /// <param name="password">パスワード</param>
        /// <param name="tableName">取得対象のテーブル名</param>
        /// <param name="throwEx">例外を再スローするかどうか</param>
        /// <returns>カラム名のリスト</returns>
        public List<string> GetColumns(string dataSource, string userName, string password, string tableName, bool throwEx = true)
        {
            OdbcConnection conn = null;

            try
            {
                List<string> columnList = new List<string>();
                string sqlstr = MakeConnString(dataSource, userName, password);
                conn = new OdbcConnection(sqlstr);
                //コネクションを開く
                conn.Open();
                DataTable columns = null;
                try
                {
                    //OdbcConnection.GetSchemaのDocに指定するサンプルのように取得し、
                    //Access等は動作しないので、指定するサンプルのように取得できなかった場合は、
                    //2番めのサンプルの方法で取得を試みる
                    DataTable restrictions = conn.GetSchema(DbMetaDataCollectionNames.Restrictions);
                    DataView dv = restrictions.DefaultView;
                    dv.RowFilter = "CollectionName = 'Columns'";
                    dv.Sort = "RestrictionNumber";
                    // Restriction values are placed by their sorted position. Only the TABLE_NAME
                    // slot is filled and the others stay null, which leaves those restrictions
                    // open.
                    string[] restrictValues = new string[dv.Count];
                    for (int count = 0; count < dv.Count; count++)
                    {
                        if (dv[count]["RestrictionName"].ToString() == "TABLE_NAME")
                        {
                            restrictValues[count] = tableName;
                        }
                    }
                    columns = conn.GetSchema("Columns", restrictValues);
                }
                catch
                {
                    columns = conn.GetSchema("Columns");
                }
                // Rows are filtered again by exact, case-sensitive table name, which matters after
                // the unrestricted fallback returns the columns of every table.
                foreach (DataRow row in columns.Rows)
                {
                    //対象とするテーブル名に紐づくカラムのみ取得
                    // nameをカラムリストに追加する
                    string _tablename = row["TABLE_NAME"].ToString();
                    if (_tablename == tableName)
                    {
                        columnList.Add(row["COLUMN_NAME"].ToString());
                    }
                }

                //コネクションを閉じる
                conn.Close();

                //取得したリストをリターン
                return columnList;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetColumns.Error:{0}.", ex.Message));
                if (conn != null)
                {
                    conn.Close();
                }
                // Same error rule as GetTables: an empty list when throwEx is false, otherwise the
                // exception propagates after the connection is closed.
                if (!throwEx)
                {
                    return new List<string>();
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 指定したキーの情報を取得
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="tableName"></param>
        /// <param name="keyColumn"></param>
        /// <param name="key"></param>
        /// <param name="selectErr">SQL実行失敗エラー: True: 失敗 、False: 失敗しない</param>
        /// <param name="isTableAndColumnExist">テーブルまたはカラムが存在するかどうか True:Exist False:Not Exist</param>
        /// <param name="searchColums"></param>
        /// <returns>キーの情報(DB・テーブルまたはカラムがない場合は、Nullを返す）</returns>
        public DataTable GetKeyItemTable(string dataSource, 
            string userName, 
            string password, 
            string tableName, 
            string keyColumn, 
            string key, 
            out bool selectErr,
            out bool isTableAndColumnExist,
            params string[] searchColums)
        {
            OdbcConnection conn = null;
            // This empty table is what comes back if an exception is raised before any query runs;
            // in that case selectErr stays false.
            DataTable returnTable = new DataTable();
            selectErr = false;
            isTableAndColumnExist = false;
            try
            {
                List<string> attrNames = new List<string>();
                // The key column is checked along with the search columns, so a lookup whose key
                // column is missing returns null.
                attrNames.Add(keyColumn);
                if (searchColums != null && searchColums.Length > 0)
                {
                    attrNames.AddRange(searchColums);
                }

                isTableAndColumnExist = this.IsTableOrColumnExist(dataSource, userName, password, tableName, out selectErr, attrNames.ToArray());
                if (!isTableAndColumnExist || selectErr)
                {
                    // Null here means either the table or a column was not found or the schema
                    // lookup failed; the two out flags tell these cases apart.
                    return null;
                }

                string sqlstr = MakeConnString(dataSource, userName, password);
                conn = new OdbcConnection(sqlstr);
                //コネクションを開く
                conn.Open();

                string retKeyColumn = keyColumn;
                // Names containing a space are wrapped in double quotes for the SQL text; the
                // plain name is still used for the existence check above.
                if (keyColumn.Contains(' '))
                {
                    retKeyColumn = string.Format("\"{0}\"", keyColumn);
                }

                //検索対象カラム文字始まる & 文字終わり; 文字列連結
                StringBuilder column = new StringBuilder();
                if (searchColums.Length == 0)
                {
                    column.Append("*");
                }
                else
                {
                    //Ver2038 対応 (EXCELのSQLクエリでKeyColumnがおかしく構築される部分の対応)
                    searchColums = FilterSearchColums(keyColumn, searchColums);
                    // After filtering, the key column is always the first selected column, even
                    // when the caller did not list it among the search columns.
                    for (int i = 0; i < searchColums.Length; i++)
                    {
                        string column1 = searchColums[i];
                        if (searchColums[i].Contains(' '))
                        {
                            column1 = string.Format("\"{0}\"", searchColums[i]);
                        }
                        if (i == searchColums.Length - 1)
                        {
                            column.Append(column1);
                        }
                        else
                        {
                            column.Append(column1 + ',');
                        }
                    }
                }


                bool err = false;
                // Four query forms are tried in order: plain table name with a string key, plain
                // with a numeric key, bracketed table name with a string key, and bracketed with a
                // numeric key. The two WHERE formats have the same text; only the type of the
                // bound parameter differs. For key "0012", attempts 0 and 2 bind the string "0012"
                // and attempts 1 and 3 bind the decimal 12.
                for (int now = 0; now < 4; now++)
                {
                    string sql = string.Empty;
                    switch (now)
                    {
                        case 0:
                            sql = sqlSelectFormat1 + sqlWhereFormat1;
                            break;
                        case 1:
                            sql = sqlSelectFormat1 + sqlWhereFormat2;
                            break;
                        case 2:
                            sql = sqlSelectFormat2 + sqlWhereFormat1;
                            break;
                        case 3:
                            sql = sqlSelectFormat2 + sqlWhereFormat2;
                            break;
                    }

                    OdbcCommand command = conn.CreateCommand();
                    command.CommandText = string.Format(sql, column, tableName, retKeyColumn);
                    // A null key is bound as an empty string. A key that is not a valid decimal is
                    // bound as a string in every attempt, so attempts 1 and 3 then repeat 0 and 2.
                    object keyValue = key ?? string.Empty;
                    decimal numericKey;
                    if ((now == 1 || now == 3) && decimal.TryParse(key, out numericKey))
                    {
                        keyValue = numericKey;
                    }
                    // ODBC binds parameters by position to the ? marker, so the name given here is
                    // not matched against the SQL text.
                    command.Parameters.AddWithValue("@key", keyValue);

                    // GetKeyTable returns an empty table with err true on failure, so a later
                    // successful attempt replaces it.
                    returnTable = GetKeyTable(tableName, command, out err);
                    if (!err)
                    {
                        break;
                    }
                }
                // selectErr comes from the last attempt only, so it is true only when all four
                // forms failed, and returnTable is then an empty table.
                selectErr = err;
                //コネクションを閉じる
                conn.Close();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetKeyItemTable.Error:{0}.", ex.Message));
                if (conn != null)
                {
                    conn.Close();
                }
            }
            return returnTable;
        }

        /// <summary>
        /// 指定したカラムの選択肢リストを取得
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="tableName"></param>
        /// <param name="column"></param>
        /// <param name="selectErr">SQL実行失敗エラー: True: 失敗 、False: 失敗しない</param>
        /// <param name="isTableAndColumnExist">テーブルまたはカラムが存在するかどうか True:Exist False:Not Exist</param>
        /// <returns>選択肢リスト(DB・テーブルまたはカラムがない場合は、Nullを返す）</returns>
        public List<string> GetChoiceList(string dataSource,
            string userName,
            string password,
            string tableName,
            string column,
            out bool selectErr,
            out bool isTableAndColumnExist)
        {
            OdbcConnection conn = null;

            selectErr = false;
            isTableAndColumnExist = false;
            // Starts as an empty list, which the catch block returns if the failure happens before
            // Select replaces it.
            List<string> choiceList = new List<string>();
            try
            {
                List<string> attrNames = new List<string>();
                attrNames.Add(column);

                isTableAndColumnExist = this.IsTableOrColumnExist(dataSource, userName, password, tableName, out selectErr, attrNames.ToArray());
                if (!isTableAndColumnExist || selectErr)
                {
                    return null;
                }

                string sqlstr = MakeConnString(dataSource, userName, password);
                conn = new OdbcConnection(sqlstr);
                //コネクションを開く
                conn.Open();

                string utilColoumn1 = column;
                if (column.Contains(' '))
                {
                    utilColoumn1 = string.Format("\"{0}\"", column);
                }

                // Two forms are tried, plain and then bracketed table name. An empty result from
                // the first also moves on to the second, so a column with no non-null values runs
                // both queries.
                for (int now = 0; now < 2; now++)
                {
                    string sql = string.Empty;
                    switch (now)
                    {
                        case 0:
                            sql = sqlSelectFormat1;
                            break;
                        case 1:
                            sql = sqlSelectFormat2;
                            break;
                    }

                    OdbcCommand command = conn.CreateCommand();
                    command.CommandText = string.Format(sql, utilColoumn1, tableName);

                    // The unquoted name is passed because Select looks the column up in the reader
                    // by name, where the quotes used in the SQL text do not appear.
                    this.Select(command, column, true, out choiceList);
                    if (choiceList != null && choiceList.Count > 0)
                    {
                        break;
                    }
                }

                //コネクションを閉じる
                conn.Close();

                // Null means the last query that ran failed; for example, a first query that
                // returns no rows followed by a failing bracketed query ends here with selectErr
                // true.
                if (null == choiceList)
                {
                    selectErr = true;
                }
                return choiceList;
            }
            catch (Exception ex)
            {
                selectErr = true;
                LoggerPSC.Default.Error(string.Format("Failed to GetChoiceList.Error:{0}.", ex.Message));
                if (conn != null)
                {
                    conn.Close();
                }
                return choiceList;
            }
        }

        /// <summary>
        /// Key項目設定の誤設定を防止する
        /// SelectされてないKeyColumnが増えすぎないように補正する。
        /// Ver2038 対応 (EXCELのSQLクエリでKeyColumnがおかしく構築される部分の対応)
        /// </summary>
        /// <param name="keyColumn"></param>
        /// <param name="srcColums"></param>
        /// <returns></returns>
        private string[] FilterSearchColums(string keyColumn, string[] srcColums)
        {
            // Puts the key column first and drops repeats: key ID with search columns Name, ID,
            // Name gives ID, Name.
            List<string> filterdColums = new List<string>();
            filterdColums.Add(keyColumn);
            foreach (string val in srcColums)
            {
                if (!filterdColums.Contains(val))
                {
                    filterdColums.Add(val);
                }
            }
            return filterdColums.ToArray();
        }

        /// <summary>
        /// keyの情報を取得する
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="command"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        private DataTable GetKeyTable(string tableName, OdbcCommand command, out bool err)
        {
            DataTable table = new DataTable(tableName);
            DataTable schemaTable = new DataTable();
            err = false;
            try
            {
                OdbcDataReader reader = command.ExecuteReader();
                schemaTable = reader.GetSchemaTable();

                // Columns are built from the reader's schema before any row is copied, so the
                // values array below lines up with them by position.
                this.InitDataTable(schemaTable, ref table);

                while (reader.Read())
                {
                    //読める情報は1000件
                    if (table.Rows.Count >= 1000)
                    {
                        // The check runs after Read, so the result holds at most 1000 rows and
                        // reading stops at the 1001st.
                        break;
                    }
                    object[] values = new object[reader.FieldCount];
                    reader.GetValues(values);
                    table.Rows.Add(values);
                }
                err = false;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetKeyTable.Error:{0}.", ex.Message));
                // On failure a new empty table replaces any partly filled one, so callers never
                // get partial rows.
                table = new DataTable();
                err = true;
            }
            return table;
        }

        private void InitDataTable(DataTable schemaTable, ref DataTable table)
        {
            for (int i = 0; i < schemaTable.Rows.Count; i++)
            {
                DataRow row = schemaTable.Rows[i];

                string columnName = string.Empty;
                string dataType = string.Empty;
                columnName = row[SchemaTableColumn.ColumnName].ToString();
                dataType = row[SchemaTableColumn.DataType].ToString();

                // The schema's DataType entry is a Type; its full name, such as System.Int32, is
                // resolved again through Type.GetType to type the column.
                DataColumn column = new DataColumn(columnName, Type.GetType(dataType));

                table.Columns.Add(column);
            }
        }

        /// <summary>
        /// データを取得する
        /// </summary>
        /// <param name="command"></param>
        /// <param name="column"></param>
        /// <param name="isChoiceLst">選択肢リストの取得条件になる : True 、設定したINIファイルによってBundle情報の取得条件になる : False</param>
        /// <returns></returns>
        public void Select(OdbcCommand command, string column, bool isChoiceLst, out List<string> valueLst)
        {
            try
            {
                OdbcDataReader reader = command.ExecuteReader();
                valueLst = new List<string>();
                while (reader.Read())
                {
                    // When isChoiceLst is false the loop stops as soon as one value has been
                    // collected, so only the first non-null value is returned. When it is true, up
                    // to 1000 non-null values are collected, duplicates included. Null cells are
                    // skipped and do not count toward either limit.
                    if ((!isChoiceLst || valueLst.Count >= 1000) &&
                        valueLst.Count != 0)
                    {
                        break;
                    }
                    int columnIndex = reader.GetOrdinal(column);
                    if (!reader.IsDBNull(columnIndex))
                    {
                        valueLst.Add(reader.GetValue(columnIndex).ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Select.Error:{0}.", ex.Message));
                // Null, not an empty list, marks a failed query; GetChoiceList relies on this to
                // tell a failure from an absence of data.
                valueLst = null;
            }
        }

        /// <summary>
        /// パラメータから、ODBC接続用の文字列を作成する
        /// </summary>
        /// <param name="dsn"></param>
        /// <param name="userId"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        private string MakeConnString(string dsn, string userId, string password)
        {
            // The three values are inserted as given into the DSN, UID and PWD keys.
            string connString
                = string.Format("DSN={0};UID={1};PWD={2};",
                                dsn, userId, password);

            return connString;
        }

        /// <summary>
        /// 指定したDBに指定したテーブルとカラムが存在するかどうか確認を行う。
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="tableName"></param>
        /// <param name="selectErr">SQL実行失敗エラー: True: 失敗 、False: 失敗しない</param>
        /// <param name="searchColums"></param>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        private bool IsTableOrColumnExist(string dataSource, string userName, string password, string tableName, out bool selectErr, params string[] searchColums)
        {
            // Returns true only when the table name is non-empty, at least one column is
            // requested, the table appears in the source's table list by exact match, and every
            // requested column appears in its column list.
            bool isExist = false;
            selectErr = false;
            try
            {
                if (!string.IsNullOrEmpty(tableName) &&
                    searchColums != null &&
                    searchColums.Length > 0)
                {
                    // GetTables and GetColumns are called with throwEx at its default of true, so
                    // their failures reach the catch below and set selectErr.
                    List<string> tables = this.GetTables(dataSource, userName, password);
                    if (tables != null && tables.Count > 0)
                    {
                        if (tables.Contains(tableName))
                        {
                            List<string> columns = GetColumns(dataSource, userName, password, tableName);
                            if (columns != null && columns.Count > 0)
                            {
                                int index = 0;
                                foreach (string col in searchColums)
                                {
                                    if (!columns.Contains(col))
                                    {
                                        break;
                                    }
                                    index++;
                                }
                                // The loop stops at the first missing column, so index equals the
                                // count only when all columns were found.
                                if (index == searchColums.Length)
                                {
                                    isExist = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // An empty table list counts as a query failure, whereas a table that is
                        // simply not in the list leaves selectErr false.
                        selectErr = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // The HandleProcessCorruptedStateExceptions attribute lets this catch also receive
                // corrupted-state exceptions, such as access violations, raised during the driver
                // calls.
                selectErr = true;
                LoggerPSC.Default.Error(string.Format("Failed to IsTableOrColumnExist.Error:{0}.", ex.Message));
            }
            return isExist;
        }
    }
}
