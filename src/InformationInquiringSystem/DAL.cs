/*
 * Wraps an OLE DB connection to a Jet database file and runs SQL text against it for the rest of
 * the program. The constructors only build the connection string, resolving the file path against
 * the web application's physical folder except in the two-argument form. Query methods create
 * their adapter or command on that one connection, and results are also kept in the public ds, dt
 * and Reader fields, which each call replaces or extends. ReadData leaves the connection open, so
 * DataReaderClose must follow it.
 */
using System;
using System.Web;
using System.Data.OleDb;
using System.Data;
using System.Configuration;

namespace InformationInquiringSystem
{
    public class DAL
    {
        /// <summary>
        /// 数据库连接
        /// </summary>
        public OleDbConnection OleDbCon;
        /// <summary>
        /// 创建适配器
        /// </summary>
        public OleDbDataAdapter OleDbAdapter;
        /// <summary>
        ///创建命令
        /// </summary>
        public OleDbCommand OleCmd;
        /// <summary>
        ///创建读取器
        /// </summary>
        public OleDbDataReader Reader;
        public DataSet ds;
        public DataTable dt;
        private String strCon;
        public DAL()
        {
            OleCmd = new OleDbCommand();
            ds = new DataSet();
            string getPhysical = HttpContext.Current.Request.PhysicalApplicationPath;
            // The physical application path is joined by plain concatenation, so the setting must
            // hold a path relative to the application's root folder.
            strCon = getPhysical + ConfigurationSettings.AppSettings["GeographicalName"];//Provider=Microsoft.Jet.OLEDB.4.0; Data Source=..\DataBase\ResourceDB.mdb
            strCon = @"Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + strCon;
            connect(strCon);
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="strCon1">构造函数重构</param>
        public DAL(String strCon1)
        {
            OleCmd = new OleDbCommand();
            ds = new DataSet();
            string getPhysical = HttpContext.Current.Request.PhysicalApplicationPath;
            strCon1 = @"Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + getPhysical + strCon1;//Provider=Microsoft.Jet.OLEDB.4.0; Data Source=..\DataBase\ResourceDB.mdb
            connect(strCon1);
        }
        /// <summary>
        /// 构造函数的重构
        /// </summary>
        /// <param name="strcon">连接字符串</param>
        /// <param name="yes">yes表示连接字符串，否则为相对路径</param>
        public DAL(string strcon, bool yes)
        {
            OleCmd = new OleDbCommand();
            ds = new DataSet();
            // Here strcon is taken as the complete file path with no application root prepended,
            // so no current HTTP request is needed.
            strcon = @"Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + strcon;
            connect(strcon);
        }
        /// <summary>
        /// 建立连接
        /// </summary>
        /// <param name="str"></param>
        private void connect(string str)
        {
            // The connection is only created here; it is opened later by ExecuteCmd, by ReadData,
            // or by an adapter's Fill.
            OleDbCon = new OleDbConnection(str);
        }
        /// <summary>
        /// 填充数据集合
        /// </summary>
        /// <param name="strSql">Sql语句</param>
        /// <param name="tableName">表名称</param>
        public void FillDataSet(string strSql, string tableName)
        {
            OleDbAdapter = new OleDbDataAdapter(strSql, OleDbCon);
            // Fill opens a closed connection itself; reusing a tableName adds the new rows to the
            // table already held in ds.
            OleDbAdapter.Fill(ds, tableName);
            OleDbCon.Close();
        }
        /// <summary>
        /// 填充DataTable
        /// </summary>
        /// <param name="strSql"></param>
        /// <param name="tableName"></param>
        public void FillDataTable(string strSql, string tableName)
        {
            FillDataSet(strSql, tableName);
            // dt refers to the table inside ds, so later fills under the same name change it too.
            dt = ds.Tables[tableName];
        }
        /// <summary>
        /// 给命令赋Sql语句
        /// </summary>
        /// <param name="strSql"></param>
        private void sqlCommand(string strSql)
        {
            OleCmd.Connection = OleDbCon;
            OleCmd.CommandText = strSql;//SQL语句
        }
        /// <summary>
        /// 执行命令
        /// </summary>
        /// <param name="strSql">Sql语句</param>
        public int ExecuteCmd(string strSql)
        {
            int ret;
            sqlCommand(strSql);
            if (OleDbCon.State == ConnectionState.Closed)
            {
                OleDbCon.Open();
            }
            try
            {
                // Returns the number of affected rows; the finally block closes the connection
                // whether or not the statement fails.
                ret = OleCmd.ExecuteNonQuery();
            }
            finally
            {
                OleDbCon.Close();
            }
            return ret;
        }
        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="strSql">Sql语句</param>
        public void ReadData(string strSql)
        {
            sqlCommand(strSql);
            if (OleDbCon.State == ConnectionState.Closed)
            {
                OleDbCon.Open();
            }
            try
            {
                // On success the connection stays open because the reader needs it; only a failure
                // closes it here before rethrowing.
                Reader = OleCmd.ExecuteReader(CommandBehavior.SingleRow);
            }
            catch
            {
                OleDbCon.Close();
                throw;
            }
        }
        /// <summary>
        /// 关闭读取器和连接
        /// </summary>
        public void DataReaderClose()
        {
            // Requires a prior successful ReadData, since Reader is otherwise null or already
            // closed.
            Reader.Close();
            OleDbCon.Close();
        }
        public System.Data.DataTable getDataTable(string strSql, string TableName)
        {
            // A fresh DataSet per call keeps results from piling up in ds the way FillDataSet
            // does; dt is updated as a side effect.
            System.Data.DataSet ds1 = new DataSet();
            OleDbAdapter = new OleDbDataAdapter(strSql, OleDbCon);
            OleDbAdapter.Fill(ds1, TableName);
            dt = ds1.Tables[TableName];
            return dt;
        }
        public System.Data.DataSet getDataSet(string strSql, string TableName)
        {
            System.Data.DataSet ds1 = new DataSet();
            // Same as getDataTable, but returns the whole DataSet instead of one table and leaves
            // dt untouched.
            OleDbAdapter = new OleDbDataAdapter(strSql, OleDbCon);
            OleDbAdapter.Fill(ds1, TableName);
            return ds1;
        }
    }
}
