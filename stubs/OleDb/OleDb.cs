// 替身：System.Data.OleDb 与 Jet OLE DB 提供程序（Microsoft Access 的引擎，只在 Windows 上有）的替身。
// 只有程序调用的成员；SQL 交给 Mono.Data.Sqlite（Debian 的 Mono 自带，用系统的 libsqlite3），
// 因此这里的 .mdb 文件是 SQLite 数据库。Jet SQL 中 SQLite 不认识的部分在执行前改写：
// LEFT/RIGHT 函数、按位置绑定的 ? 与 @名称 参数、FROM [表] IN "文件"。
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Members take DbType values so CreateCommand can cast them straight across, unlike the real
    /// OleDbType, whose values are OLE DB type codes.
    /// </summary>
    public enum OleDbType
    {
        VarChar = DbType.String,
        Date = DbType.DateTime,
        Double = DbType.Double
    }

    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
    }

    public class OleDbConnection
    {
        internal SqliteConnection sqliteConnection;

        public OleDbConnection(string connectionString)
        {
            string strDataSource = "";
            foreach (string strPart in connectionString.Split(';'))
            {
                string[] strPair = strPart.Split(new char[] { '=' }, 2);
                if (strPair.Length == 2 && strPair[0].Trim().ToLower() == "data source")
                {
                    strDataSource = strPair[1].Trim().Replace('\\', '/');
                }
            }
            // Keys other than Data Source, such as Provider, are ignored here, unlike OleDb, which
            // needs a Provider key.
            this.sqliteConnection = new SqliteConnection("Data Source=" + strDataSource + ";FailIfMissing=True");
        }

        public ConnectionState State
        {
            get { return this.sqliteConnection.State; }
        }

        public void Open()
        {
            this.sqliteConnection.Open();
        }

        public void Close()
        {
            this.sqliteConnection.Close();
        }

        /// <summary>
        /// 用户表的列表，第 3 列（下标 2）为表名
        /// </summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            // Both arguments are ignored and user tables are always returned, unlike OleDb, which
            // picks the schema by the GUID and filters by the restrictions.
            SqliteCommand cmd = new SqliteCommand("SELECT NULL AS TABLE_CATALOG, NULL AS TABLE_SCHEMA, name AS TABLE_NAME, 'TABLE' AS TABLE_TYPE FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite%' ORDER BY name", this.sqliteConnection);
            DataTable dtTable = new DataTable("Tables");
            using (SqliteDataReader reader = cmd.ExecuteReader())
            {
                dtTable.Load(reader);
            }
            return dtTable;
        }
    }

    public class OleDbParameter
    {
        public OleDbType? OleDbType;

        public object Value;
    }

    public class OleDbParameterCollection : List<OleDbParameter>
    {
        /// <summary>
        /// The name is dropped, unlike OleDb, which keeps it as ParameterName; in both, values bind
        /// by position.
        /// </summary>
        public OleDbParameter Add(string parameterName, OleDbType oleDbType)
        {
            OleDbParameter parameter = new OleDbParameter { OleDbType = oleDbType };
            this.Add(parameter);
            return parameter;
        }

        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            OleDbParameter parameter = new OleDbParameter { Value = value };
            this.Add(parameter);
            return parameter;
        }
    }

    public class OleDbCommand
    {
        private string strCommandText;

        private OleDbConnection connection;

        public OleDbParameterCollection Parameters = new OleDbParameterCollection();

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            this.strCommandText = cmdText;
            this.connection = connection;
        }

        /// <summary>
        /// Jet SQL 改写为 SQLite 的 SQL，参数按位置绑定
        /// </summary>
        private SqliteCommand CreateCommand(string strSql)
        {
            strSql = Regex.Replace(strSql, @"\bLEFT\s*\(([^,()]+),([^()]+)\)", "substr($1,1,$2)", RegexOptions.IgnoreCase);
            strSql = Regex.Replace(strSql, @"\bRIGHT\s*\(([^,()]+),([^()]+)\)", "substr($1,-($2))", RegexOptions.IgnoreCase);
            strSql = Regex.Replace(strSql, @"@\w+", "?");
            SqliteCommand cmd = new SqliteCommand(strSql, this.connection.sqliteConnection);
            foreach (OleDbParameter parameter in this.Parameters)
            {
                SqliteParameter sqliteParameter = new SqliteParameter { Value = parameter.Value };
                if (parameter.OleDbType != null)
                {
                    sqliteParameter.DbType = (DbType)parameter.OleDbType;
                }
                cmd.Parameters.Add(sqliteParameter);
            }
            return cmd;
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(this.CreateCommand(this.strCommandText).ExecuteReader());
        }

        public object ExecuteScalar()
        {
            return this.CreateCommand(this.strCommandText).ExecuteScalar();
        }

        public int ExecuteNonQuery()
        {
            //Jet 的 FROM [表] IN "文件"：附加该文件执行本语句
            Match inFile = Regex.Match(this.strCommandText, @"\bFROM\s+(\[[^\]]+\])\s+IN\s+""([^""]+)""", RegexOptions.IgnoreCase);
            if (!inFile.Success)
            {
                return this.CreateCommand(this.strCommandText).ExecuteNonQuery();
            }
            SqliteCommand cmd = new SqliteCommand("ATTACH DATABASE ? AS jetin", this.connection.sqliteConnection);
            cmd.Parameters.Add(new SqliteParameter { Value = inFile.Groups[2].Value.Replace('\\', '/') });
            cmd.ExecuteNonQuery();
            try
            {
                return this.CreateCommand(this.strCommandText.Replace(inFile.Value, "FROM jetin." + inFile.Groups[1].Value)).ExecuteNonQuery();
            }
            finally
            {
                new SqliteCommand("DETACH DATABASE jetin", this.connection.sqliteConnection).ExecuteNonQuery();
            }
        }
    }

    public class OleDbDataReader
    {
        private SqliteDataReader reader;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            this.reader = reader;
        }

        public bool Read()
        {
            return this.reader.Read();
        }

        public object this[string name]
        {
            get { return this.reader[name]; }
        }
    }
}
