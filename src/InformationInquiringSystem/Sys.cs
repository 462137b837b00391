/*
 * Gathers helpers for ASP.NET pages: small string and date checks, SQL text builders that read
 * settings through DAL, a log writer, Forms-authentication lookups, file uploads and deletes, and
 * an error page writer. Instance methods share one DAL held in myDB, so each query replaces the
 * table the previous one left there. SetSysConfigCookie loads the first rows of three settings
 * tables into one encrypted, 30-minute cookie. GetSysConfigCookie and SetNotice call it before
 * reading, so a missing cookie is rebuilt on demand. Pages pass themselves in so the static
 * methods can reach Request, Response, Server and User.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using System.Data.OleDb;
using System.IO;

namespace InformationInquiringSystem
{
    /// <summary>
    /// Sys 的摘要说明。
    /// </summary>
    public class Sys
    {
        /// <summary>
        /// Shared by the instance query methods; GetSysSetupInfoDAL hands this same object out, so
        /// a caller holding it sees its table replaced by the next query made through this Sys.
        /// </summary>
        protected DAL myDB;
        protected DAL myDB2;
        private MySecurity ms = new MySecurity();
        private int Version = 1;
        public const string LOG_OP_OTHER = "其他操作";
        /// <summary>
        /// Each Sys instance builds its own DAL objects, so separate instances do not share query
        /// results.
        /// </summary>
        public Sys()
        {
            myDB = new DAL();
            myDB2 = new DAL();
        }

        /// <summary>
        /// Drops the last character and splits the rest on dots, e.g. "a.b.c." gives a, b and c; an
        /// empty string throws because Remove gets a start index of -1.
        /// </summary>
        public string[] GetXueKeName(string tmp)
        {
            string[] s;
            string zhuan = tmp.Remove(tmp.Length - 1, 1);
            s = zhuan.Split(new char[] { '.' });
            return s;
        }
        /// <summary>
        /// Returns the text with every occurrence of KeyStr replaced; an empty KeyStr is found at
        /// index 0 and then makes Replace throw.
        /// </summary>
        public string ReplaceStr(string tmpStr, string KeyStr, string ComStr)
        {
            if (tmpStr.IndexOf(KeyStr) != -1)
            {
                tmpStr = tmpStr.Replace(KeyStr, ComStr);
            }
            return tmpStr;
        }
        //取得系统设置表的某些常规参数
        public string GetSysSetupInfo(string table, string field)
        {
            string s;
            s = "select " + field + " from " + table;
            myDB.FillDataTable(s, table);
            myDB.ReadData(s);
            System.Data.OleDb.OleDbDataReader odr = myDB.Reader;
            string myStr = "null";
            while (odr.Read())
            {

                myStr = Convert.ToString(odr[field]);
            }
            odr.Close();
            return myStr;
        }
        //整个表的数据
        public DAL GetSysSetupInfoDAL(string table)
        {
            string s;
            s = "select * from " + table;
            myDB.FillDataTable(s, table);

            return myDB;
        }

        //取得系统设置表的某些常规参数
        public string GetSysSetupInfo(string table, string field, string fieldSx, int id)
        {
            string s;
            s = "select " + field + " from " + table + " where " + fieldSx + "=" + id;
            myDB.FillDataTable(s, table);
            myDB.ReadData(s);
            System.Data.OleDb.OleDbDataReader odr = myDB.Reader;
            string myStr = "null";
            while (odr.Read())
            {
                myStr = Convert.ToString(odr[field]);
            }
            odr.Close();
            return myStr;
        }

        //取得系统设置表的某些常规参数
        public string GetDataBase(string table, string field, int id)
        {
            string s;
            s = " select " + field + " from " + table + " where id = " + id;
            myDB.FillDataTable(s, table);
            myDB.ReadData(s);
            System.Data.OleDb.OleDbDataReader odr = myDB.Reader;
            string myStr = "";
            while (odr.Read())
            {
                myStr = Convert.ToString(odr[field]);
            }
            odr.Close();
            return myStr;
        }

        /// <summary>
        /// Uses a fresh DAL per call, so its result is independent of any Sys instance; id is
        /// pasted into the SQL text as given.
        /// </summary>
        public static DAL GetDataBase(string table, string id)
        {
            DAL myDB = new DAL();
            string s;
            s = @"select * from " + table + " where id = " + id;
            myDB.FillDataTable(s, table);


            return myDB;
        }

        /// <summary>
        /// Rows for the user "test" are not written. The bool becomes True or False and the time
        /// uses the current culture's default text form, both inside the SQL text.
        /// </summary>
        public static void WriteLog(string LogType, string LogUser, string LogCmd, string LogTarget, bool LogSuccess, DateTime LogTime)
        {
            if (LogUser != "test")
            {
                string sql = @"INSERT INTO [sys_Log] ([LogType], [LogUser], [LogCmd],[LogTarget] , [LogSuccess],[LogTime])
VALUES ('" + EscapeSql(LogType) + "','" + EscapeSql(LogUser) + "','" + EscapeSql(LogCmd) + "','" + EscapeSql(LogTarget) + "' ," + LogSuccess + ",'" + LogTime + "')";
                DAL myDB = new DAL();
                myDB.ExecuteCmd(sql);
            }
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted literal; a null becomes
        /// an empty piece of the concatenated SQL.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 检查时间格式
        /// 1999-1-1
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public bool CheckDate(string str)
        {
            // The pattern takes year-month-day with years 1600 to 9999, one- or two-digit month
            // and day, and per-month day limits. February 29 passes only in a year divisible by 4
            // but not 100, or by 400.
            bool IsDate = false;
            string strRegex = @"^((((1[6-9]|[2-9]\d)\d{2})-(0?[13578]|1[02])-(0?[1-9]|[12]\d|3[01]))|(((1[6-9]|[2-9]\d)\d{2})-(0?[13456789]|1[012])-(0?[1-9]|[12]\d|30))|(((1[6-9]|[2-9]\d)\d{2})-0?2-(0?[1-9]|1\d|2[0-8]))|(((1[6-9]|[2-9]\d)(0[48]|[2468][048]|[13579][26])|((16|[2468][048]|[3579][26])00))-0?2-29))$";
            Regex re = new Regex(strRegex, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
            if (re.IsMatch(str))
            {
                IsDate = true;
            }
            return IsDate;
        }

        /// <summary>
        /// 检查时间格式
        /// 1999-1-1
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public bool CheckTime(string str)
        {
            // True when Convert.ToDateTime can parse the text under the current culture; only a
            // FormatException counts as failure.
            bool IsTime = false;
            try
            {
                Convert.ToDateTime(str);
                IsTime = true;
            }
            catch (FormatException)
            {
                IsTime = false;
            }
            return IsTime;
        }
        public static string CheckSql(string tmpStr)
        {
            // Each token is removed as a plain, case-sensitive substring wherever it occurs,
            // including inside longer words, in the order listed.
            string[] sqlStr = { "exec", "insert", "select", "delete", "update", "count", "*", "%", "chr", "mid", "master", "truncate", "char","declare",";","or","-","+"};
            foreach (string ss in sqlStr)
            {
                if (tmpStr.IndexOf(ss) != -1)
                {
                    tmpStr = tmpStr.Replace(ss, "");
                }
            }
            return tmpStr;
        }
        public static string TrueSql(string tmpStr)
        {
            // Lowercases first, so the keyword removal below matches regardless of the input's
            // case.
            string[] sqlStr = { "exec", "insert", "select", "delete", "update", "count", "*", "%", "chr", "mid", "master", "truncate", "char", "declare"};
            tmpStr = tmpStr.ToLower();
            // oldStr and NewStr are paired by index and applied in order, so later pairs see
            // earlier output. For example "a!=b" turns into "a<>b" before the "=" pair runs, and
            // spaces made by the "=" pair are not turned into &nbsp;.
            string[] oldStr = { "&lt;", "&gt;", "&nbsp;", "", "", "", "", "&quot;", " ", "!=", "or", "and", "=", "'", "&amp;", "or", "-","+" };
            string[] NewStr = { "<", ">", "", "", "", "", "", "\"", "&nbsp;", "<>", " ", " ", " ", "''", "&", " or", "&#45;","&#43;" };

            foreach (string s in sqlStr)
            {
                if (tmpStr.IndexOf(s) != -1)
                    tmpStr = tmpStr.Replace(s, "");
            }
            for(int i=0;i<oldStr.Length;i++)
            {
                // Empty entries are skipped because Replace throws on an empty search string.
                if (oldStr[i].Length > 0 && tmpStr.IndexOf(oldStr[i]) != -1)
                    tmpStr = tmpStr.Replace(oldStr[i], NewStr[i]);
            }

            return tmpStr;
        }

        public static string getAdminName(System.Web.UI.Page p)
        {
            // Throws InvalidCastException when the request was not authenticated through Forms
            // authentication.
            FormsIdentity myid = (FormsIdentity)p.User.Identity;
            return myid.Name;
        }

        public static string FindPower(System.Web.UI.Page p)
        {
            FormsIdentity myid = (FormsIdentity)p.User.Identity;
            // The ticket's UserData holds the power value that CheckIsClassAdmin compares and
            // CheckAdminUserLevel parses.
            return myid.Ticket.UserData;
        }
        public int CheckAdminUserLevel()
        {
            // Reads the current request's handler as a Page; a UserData value that is not an
            // integer makes Convert throw.
            return Convert.ToInt32(FindPower((System.Web.UI.Page)HttpContext.Current.Handler));
        }
        public static void delDirtoryFiles(System.Web.UI.Page p, string Folder)
        {

            // Only files matching *.pm directly in the mapped folder are removed; subfolders are
            // left alone.
            DirectoryInfo dir = new DirectoryInfo(p.Server.MapPath(Folder));
            System.IO.FileInfo[] files = dir.GetFiles("*.pm");
            foreach (System.IO.FileInfo delFile in files)
            {
                if (delFile.Exists)
                {
                    try
                    {
                        delFile.Delete();
                    }
                    catch (Exception err)
                    {
                        // A failed delete is reported on the page and the loop goes on to the next
                        // file.
                        new Msg(p).Show("b" + err.Message);
                    }
                }
            }
        }

        public void CheckVersion(System.Web.UI.Page page)
        {
        }

        //检查这用户登录的是否是这个班主任
        public static bool CheckIsClassAdmin(string AdminList, System.Web.UI.Page P)
        {
            string[] a;
            bool IsClassAdmin = false;
            string sql1, admin;
            DAL myQuery;
            int i;
            // AdminList holds ids separated by '|', e.g. "3|7|" gives 3, 7 and an empty entry that
            // the loop skips.
            a = AdminList.Split('|');
            // A ticket carrying this exact power value passes without any database lookup.
            if (FindPower(P) == "721edfc4e875773d56a")   //第一站长登录
            {
                IsClassAdmin = true;
                return IsClassAdmin;
            }

            for (i = 0; i < a.Length; i++)
            {
                if (a[i].Length <= 0)
                    continue;

                sql1 = "select ItemClass_ID,Manage_Name from sys_itemClassAdminList where RelationID=" + a[i];
                myQuery = new DAL();
                myQuery.FillDataTable(sql1, "sys_itemClassAdminList");
                if (myQuery.dt.Rows.Count <= 0)
                    continue;

                admin = getAdminName(P);

                // Only the first row's Manage_Name is compared. The loop does not stop on a match,
                // so the result is true if any listed id belongs to the logged-in name.
                if (admin == myQuery.dt.Rows[0]["Manage_Name"].ToString())
                {
                    IsClassAdmin = true;
                }
            }
            return IsClassAdmin;
        }

        public static string getAdminName(string admin_id)
        {
            string sql1;
            DAL myQuery;
            sql1 = "SELECT  [Manage_Name] FROM manage_users where Manage_Name='admin'" + admin_id;
            myQuery = new DAL();
            myQuery.FillDataTable(sql1, "sys_itemClassAdminList");
            if (myQuery.dt.Rows.Count > 0)
                return myQuery.dt.Rows[0][0].ToString();
            else
                return "无";
        }

        public static bool SetSysConfigCookie(System.Web.UI.Page p)
        {
            string myUserLoginCookiesName = FormsAuthentication.FormsCookieName + "newsys_info";
            HttpCookie myUserLoginCookies = p.Request.Cookies[myUserLoginCookiesName];

            // An existing cookie in the request is trusted as current, so no database read happens
            // until it expires or is cleared.
            if (myUserLoginCookies != null)
            {
                return true;
            }

            myUserLoginCookies = new HttpCookie(FormsAuthentication.FormsCookieName + "newsys_info");
            myUserLoginCookies.Value = "";
            TimeSpan CookiesDate = new TimeSpan(0, 0, 30, 0, 0);
            // Expires 30 minutes after it is built, after which the next call rebuilds it from the
            // database.
            myUserLoginCookies.Expires = DateTime.Now + CookiesDate;

            string SelectSql = "SELECT * FROM [info_school]";
            string SelectSqlAll = "SELECT * FROM [academy] ORDER BY id ASC";
            string SelectSql1 = "SELECT * FROM [sys_Setup] order by id ASC";
            DAL myDataAccess = new DAL();
            DAL myDataAccessAll = new DAL();
            DAL myDataAccessAll1 = new DAL();
            myDataAccess.FillDataTable(SelectSql, "newsys_info");
            myDataAccessAll.FillDataTable(SelectSqlAll, "academy");
            myDataAccessAll1.FillDataTable(SelectSql1, "sys_setup");

            // Only row 0 of each table is used; an empty table throws here, before the try block,
            // so no redirect happens for that case.
            myUserLoginCookies["Setup1"] = MySecurity.EncryptSys(myDataAccessAll1.dt.Rows[0]["Setup1"].ToString());
            myUserLoginCookies["Setup2"] = MySecurity.EncryptSys(myDataAccessAll1.dt.Rows[0]["Setup2"].ToString());
            myUserLoginCookies["Setup3"] = MySecurity.EncryptSys(myDataAccessAll1.dt.Rows[0]["Setup3"].ToString());
            myUserLoginCookies["Setup4"] = MySecurity.EncryptSys(myDataAccessAll1.dt.Rows[0]["Setup4"].ToString());
            myUserLoginCookies["Setup5"] = MySecurity.EncryptSys(myDataAccessAll1.dt.Rows[0]["Setup5"].ToString());
            myUserLoginCookies["Setup6"] = MySecurity.EncryptSys(myDataAccessAll1.dt.Rows[0]["Setup6"].ToString());
            myUserLoginCookies["Setup7"] = MySecurity.EncryptSys(myDataAccessAll1.dt.Rows[0]["Setup7"].ToString());
            myUserLoginCookies["Setup8"] = MySecurity.EncryptSys(myDataAccessAll1.dt.Rows[0]["Setup8"].ToString());
            myUserLoginCookies["Setup9"] = MySecurity.EncryptSys(myDataAccessAll1.dt.Rows[0]["Setup9"].ToString());
            myUserLoginCookies["Setup10"] = MySecurity.EncryptSys(myDataAccessAll1.dt.Rows[0]["Setup10"].ToString());
            // Academy1 is first decoded with Decrypt2 and then re-encrypted with EncryptSys, so
            // all cookie values share one encoding for DecryptSys.
            myUserLoginCookies["Academy1"] = MySecurity.EncryptSys(MySecurity.Decrypt2(myDataAccessAll.dt.Rows[0]["Academy1"].ToString()));
            myUserLoginCookies["Academy2"] = MySecurity.EncryptSys(myDataAccessAll.dt.Rows[0]["Academy2"].ToString());
            // Every column of the first info_school row becomes a cookie key under its column
            // name; SetNotice reads the News key this way.
            foreach (System.Data.DataColumn dc in myDataAccess.dt.Columns)
                myUserLoginCookies[dc.ColumnName] = MySecurity.EncryptSys(myDataAccess.dt.Rows[0][dc].ToString());

            try
            {
                myUserLoginCookies["Option1"] = MySecurity.EncryptSys("Value1");
                myUserLoginCookies["Option2"] = MySecurity.EncryptSys("Value2");
                myUserLoginCookies["Option3"] = MySecurity.EncryptSys("Value3");
                myUserLoginCookies["Option4"] = MySecurity.EncryptSys("Value4");
                myUserLoginCookies["Option5"] = MySecurity.EncryptSys("");
                myUserLoginCookies["Option6"] = MySecurity.EncryptSys("Value6");
                p.Response.Cookies.Add(myUserLoginCookies);
                // Putting the cookie into the request too lets GetSysConfigCookie read it during
                // the same request, before the browser sends it back.
                p.Request.Cookies.Set(myUserLoginCookies);
                return true;
            }
            catch (Exception)
            {
                p.Response.Redirect("query_l/SendValue.aspx?L=LC3.aspx");
                return false;
            }
        }

        public static void ReSetSysConfigCookie(System.Web.UI.Page p)   //刷新cookie
        {
            string myUserLoginCookiesName = FormsAuthentication.FormsCookieName + "newsys_info";

            if (p.Request.Cookies[myUserLoginCookiesName] != null)
            {
                // Expiring it in the past makes the browser drop it, so the next request rebuilds
                // it; this request's copy is still readable.
                p.Request.Cookies[myUserLoginCookiesName].Expires = DateTime.Now.AddDays(-1);
                p.Response.Cookies.Add(p.Request.Cookies[myUserLoginCookiesName]);
            }
            else
                SetSysConfigCookie(p);
        }

        public static string GetSysConfigCookie(System.Web.UI.Page p, string CookieKey)
        {
            // Ensures the cookie exists first, which may cost three queries when it is absent.
            SetSysConfigCookie(p);
            string myUserLoginCookiesName = FormsAuthentication.FormsCookieName + "newsys_info";
            HttpCookie myUserLoginCookies = p.Request.Cookies[myUserLoginCookiesName];
            string CookieValue;
            try
            {
                CookieValue = MySecurity.DecryptSys(myUserLoginCookies[CookieKey].ToString());
            }
            catch
            {
                // A missing key makes the indexer return null and ToString throw, so absent or
                // undecryptable values come back as the text "null".
                CookieValue = "null";
            }
            return CookieValue;
        }

        public static void SetNotice(System.Web.UI.Page p, Label aa)
        {
            // Each GetSysConfigCookie call decrypts again; the "null" text from a failed read
            // leaves the label empty.
            if ((GetSysConfigCookie(p, "News") != null) && (GetSysConfigCookie(p, "News") != "null"))
            {
                aa.Text = GetSysConfigCookie(p, "News");
            }
            else
            {
                aa.Text = "";
            }
        }

        //在fileupload表添加一条记录。。返回id
        public static string UpFile(System.Web.UI.Page p, HtmlInputFile upFileBox,
           string SaveName, int LimetedFileLength_Kb,
           string FileType)
        {
            //判断后缀是否正确
            string[] FileTypeS = FileType.ToLower().Split(',');
            bool IsIn = false;
            string fileName = upFileBox.PostedFile.FileName.ToLower();
            string oldExt = Path.GetExtension(fileName);

            // The allowed list is split on commas without trimming, so "jpg,gif" matches ".JPG"
            // after lowercasing, but " gif" in "jpg, gif" never matches.
            for (int i = 0; i < FileTypeS.Length; i++)
            {
                if (FileTypeS[i] == oldExt.Replace(".", ""))
                    IsIn = true;
            }
            //判断后缀是否正确
            if (IsIn)
            {

                // The limit is in kilobytes, e.g. 200 allows up to 204800 bytes; a file of exactly
                // that size passes.
                int allowedFileLength = LimetedFileLength_Kb * 1024;
                if (allowedFileLength >= upFileBox.PostedFile.ContentLength)
                {
                    try
                    {
                        // Saves into a files folder under the current page's directory, keeping
                        // the upload's own extension.
                        upFileBox.PostedFile.SaveAs(p.Server.MapPath("files") + "\\" + SaveName + oldExt);
                        return SaveName + oldExt;
                    }
                    catch
                    {
                        return "error";
                    }

                }
                else
                {
                    return "图片大小不合适";
                }
            }
            else
            {
                return "图片只能为";
            }
        }

        /// <summary>
        /// Same checks as UpFile, but saves one folder up and reports failures with the codes
        /// sizelimit and filevadded followed by the allowed list.
        /// </summary>
        public static string UpFileAdmin(System.Web.UI.Page p, HtmlInputFile upFileBox,
           string SaveName, int LimetedFileLength_Kb,
           string FileType)
        {
            //判断后缀是否正确
            string[] FileTypeS = FileType.ToLower().Split(',');
            bool IsIn = false;
            string fileName = upFileBox.PostedFile.FileName.ToLower();
            string oldExt = Path.GetExtension(fileName);

            for (int i = 0; i < FileTypeS.Length; i++)
            {
                if (FileTypeS[i] == oldExt.Replace(".", ""))
                    IsIn = true;
            }
            //判断后缀是否正确
            if (IsIn)
            {
                int allowedFileLength = LimetedFileLength_Kb * 1024;
                if (allowedFileLength >= upFileBox.PostedFile.ContentLength)
                {
                    try
                    {
                        upFileBox.PostedFile.SaveAs(p.Server.MapPath("../files") + "\\" + SaveName + oldExt);
                        return SaveName + oldExt;
                    }
                    catch
                    {
                        return "error";
                    }
                }
                else
                {
                    return "sizelimit";
                }
            }
            else
            {
                return "filevadded" + FileType;
            }

        }

        /// <summary>
        /// Accepts the upload by its real extension but saves and returns it under SaveName with
        /// NewType as the extension.
        /// </summary>
        public static string UpFileAdmin(System.Web.UI.Page p, HtmlInputFile upFileBox,
           string SaveName, int LimetedFileLength_Kb,
           string FileType, string NewType)
        {
            //判断后缀是否正确
            string[] FileTypeS = FileType.ToLower().Split(',');
            bool IsIn = false;
            string fileName = upFileBox.PostedFile.FileName.ToLower();
            string oldExt = Path.GetExtension(fileName);

            for (int i = 0; i < FileTypeS.Length; i++)
            {
                if (FileTypeS[i] == oldExt.Replace(".", ""))
                    IsIn = true;
            }
            //判断后缀是否正确
            if (IsIn)
            {

                int allowedFileLength = LimetedFileLength_Kb * 1024;
                if (allowedFileLength >= upFileBox.PostedFile.ContentLength)
                {
                    try
                    {
                        upFileBox.PostedFile.SaveAs(p.Server.MapPath("../files") + "\\" + SaveName + "." + NewType);
                        return SaveName + "." + NewType;
                    }
                    catch
                    {
                        return "error";
                    }
                }
                else
                {
                    return "sizelimit";
                }
            }
            else
            {
                return "filevadded" + FileType;
            }

        }

        public static string GetTimeNowStr()
        {
            // Strips the afternoon marker, dashes and colons from the current culture's default
            // time text; spaces and any other separators stay.
            return DateTime.Now.ToString().Replace("下午", "").Replace("-", "").Replace(":", "");
        }

        public static void PageError(System.Web.UI.Page thisP)
        {
            #region html
            // Hiding the page stops its controls from rendering, so only the HTML written below
            // reaches the client.
            thisP.Visible = false;
            thisP.Response.Write("<html>");
            thisP.Response.Write(Environment.NewLine);
            thisP.Response.Write("<head>");
            thisP.Response.Write(Environment.NewLine);
            thisP.Response.Write("<title>Error</title>");
            thisP.Response.Write(Environment.NewLine);
            thisP.Response.Write("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />");
            thisP.Response.Write(Environment.NewLine);
            thisP.Response.Write("<style type=\"text/css\">");
            thisP.Response.Write(Environment.NewLine);
            thisP.Response.Write("body { font-size: 12px; }");
            thisP.Response.Write(Environment.NewLine);
            thisP.Response.Write("</style>");
            thisP.Response.Write(Environment.NewLine);
            thisP.Response.Write("</head>");
            thisP.Response.Write(Environment.NewLine);
            thisP.Response.Write("<body>");
            thisP.Response.Write(Environment.NewLine);
            thisP.Response.Write("<table width=\"100%\" border=\"0\">");
            thisP.Response.Write(Environment.NewLine);
            thisP.Response.Write("<tr>");
            thisP.Response.Write(Environment.NewLine);
            thisP.Response.Write("<td align=\"center\">");
            thisP.Response.Write(Environment.NewLine);
            thisP.Response.Write("<table width=\"500\" border=\"1\" cellpadding=\"5\">");
            thisP.Response.Write(Environment.NewLine);
            thisP.Response.Write("<tr>");
            thisP.Response.Write(Environment.NewLine);
            thisP.Response.Write("<td>");
            thisP.Response.Write(Environment.NewLine);
            thisP.Response.Write("<b>页面错误</b>");
            thisP.Response.Write(Environment.NewLine);
            thisP.Response.Write("</td>");
            thisP.Response.Write(Environment.NewLine);
            thisP.Response.Write("</tr>");
            thisP.Response.Write(Environment.NewLine);
            thisP.Response.Write("<tr>");
            thisP.Response.Write(Environment.NewLine);
            thisP.Response.Write("<td>");
            thisP.Response.Write(Environment.NewLine);
            thisP.Response.Write("页面出现错误,请稍后再试。");
            thisP.Response.Write(Environment.NewLine);
            thisP.Response.Write("<br />");
            thisP.Response.Write(Environment.NewLine);
            // The requested URL is HTML-encoded before it goes into the markup.
            thisP.Response.Write("请求地址: " + HttpUtility.HtmlEncode(thisP.Page.Request.RawUrl) + "<br />");
            thisP.Response.Write(Environment.NewLine);
            thisP.Response.Write("</td>");
            thisP.Response.Write(Environment.NewLine);
            thisP.Response.Write("</tr>");
            thisP.Response.Write(Environment.NewLine);
            thisP.Response.Write("</table>");
            thisP.Response.Write(Environment.NewLine);
            thisP.Response.Write("</td></tr></table>");
            thisP.Response.Write(Environment.NewLine);
            thisP.Response.Write("</body></html>");
            #endregion
        }
    }
}
