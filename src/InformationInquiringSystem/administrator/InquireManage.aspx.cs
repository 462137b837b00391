/*
 * Runs the administrator page for inquiry projects stored in the InquireInquireList table.
 * Page_Load reads query-string keys (cmd, isFirst, isSucess, getExcel) to choose which of Table1
 * to Table4 is shown: the project list, the add/edit form, the upload form or a worksheet view.
 * Button handlers build SQL by concatenation through SqlText, SqlNumber and SqlName. They insert,
 * update or delete projects, create and remove per-project folders, and read and write Excel
 * workbooks through the Jet OLE DB provider. Worksheet editing depends on DataGrid2's header
 * binding on first load filling DdlDg1 and DdlDg2, whose selections Button1 and Button2 later use
 * as column names.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Data.OleDb;

namespace InformationInquiringSystem.administrator
{
    public class InquireManage : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label LbEditTitle;
        protected System.Web.UI.WebControls.TextBox TbInquireName;
        protected System.Web.UI.WebControls.TextBox TbInquireStartTime;
        protected System.Web.UI.WebControls.TextBox TbInquireEndTime;
        protected FreeTextBoxControls.FreeTextBox FtbInquireTmp;
        protected System.Web.UI.WebControls.Button BtnIsert;
        protected System.Web.UI.WebControls.Button BtnEdit;
        protected System.Web.UI.WebControls.Button BtnBack;
        protected System.Web.UI.HtmlControls.HtmlTable Table1;
        protected System.Web.UI.HtmlControls.HtmlTable Table2;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.HtmlControls.HtmlTable Table3;
        protected System.Web.UI.WebControls.Button BtnUpload;
        protected System.Web.UI.WebControls.Button BtnBack2;
        protected System.Web.UI.WebControls.Label LbSize;
        protected System.Web.UI.WebControls.Label LbType;
        protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.HtmlControls.HtmlTable Table4;
        protected System.Web.UI.WebControls.DataGrid DataGrid2;
        protected System.Web.UI.WebControls.TextBox TbChangeData;
        protected System.Web.UI.WebControls.DropDownList DdlDg2;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Button Button2;
        protected System.Web.UI.WebControls.DropDownList DdlDg1;
        protected System.Web.UI.WebControls.TextBox TbChangeData2;
        protected System.Web.UI.WebControls.HyperLink HyperLink1;
        protected System.Web.UI.WebControls.CheckBox CbIsNo1;
        protected System.Web.UI.HtmlControls.HtmlTableRow editExcelCmdRow;
        protected FreeTextBoxControls.FreeTextBox FtbPrintTmp;
        protected FreeTextBoxControls.FreeTextBox FtbInquireInfo;
        protected System.Web.UI.WebControls.DataGrid DataGrid1;

        #region "主页面加载时所用到方法"

        private void Page_Load(object sender, System.EventArgs e)
        {
            // This row is hidden on every request, postbacks included, because it comes before the
            // IsPostBack return.
            editExcelCmdRow.Visible = false;
            //判断Cookie
            String strCookie = Sys.GetSysConfigCookie(this, "G_Cookie");
            // IndexOf matches a "1" anywhere in the value, so "10" or "0,1" also disable the three
            // buttons. Because this runs before the postback return, the buttons stay disabled on
            // every request.
            if (strCookie.IndexOf("1") != -1)
            {
                Response.Write("<script language=javascript>javascript:alert('管理员还没有添加项目，请尽快申请项目!');</script>");
                BtnIsert.Enabled = false;
                BtnEdit.Enabled = false;
                BtnUpload.Enabled = false;
            }
            // Postbacks stop here, so the dates, grid and table visibility keep their view-state
            // values. Click handlers then read what the user typed rather than freshly reset
            // defaults.
            if (IsPostBack)
            {
                return;
            }
            #region "初始化申报项目列表时时间"
            TbInquireStartTime.Text = DateTime.Now.ToShortDateString();
            // AddMonths clamps to the end of a shorter month, so a start of 31 January gives an
            // end of 28 or 29 February.
            TbInquireEndTime.Text = DateTime.Now.AddMonths(1).ToShortDateString();
            #endregion
            FillDataGrid();
            #region "页面显示控制"
            // These blocks are separate ifs, not else-ifs, so several can match one request, and
            // the last one to set visibility wins. For example, getExcel at the end resets the
            // view to Table1 whatever cmd chose.
            if (Request["isSucess"] == "sucess")
            {
                //创建目录（情报目录）
                string InquireListPath = Server.MapPath("FILES/INFORMATIONFILE/" + SqlNumber(Request["inquireID"]));
                Directory.CreateDirectory(InquireListPath);
                new Msg(this).Show("创建成功！请上传情报文件！", "administrator/Sucess.aspx?cmd=addInquireFile");
            }
            // With no cmd but isFirst=Yes, this list view is immediately overridden by the edit
            // branch below.
            if (Request["cmd"] == null)
            {
                //显示管理表格
                Table1.Visible = true;
                Table2.Visible = false;
                Table3.Visible = false;
                Table4.Visible = false;
            }
            //删除单个申报项目
            if (Request["cmd"] == "delInquireFile")
            {
                Table1.Visible = true;
                Table2.Visible = false;
                Table3.Visible = false;
                Table4.Visible = false;
                // The deletion runs on a plain GET carrying cmd=delInquireFile; no button or
                // postback is involved.
                delInquireFile(Request["inquireID"]);
            }
            //添加或编辑申报项目
            if (Request["isFirst"] == "Yes" || Request["cmd"] == "addInquire")
            {
                Table2.Visible = true;
                Table1.Visible = false;
                Table3.Visible = false;
                Table4.Visible = false;
                if (Request["cmd"] == "addInquire")
                {
                    LbEditTitle.Text = "添加申报项目";
                    BtnIsert.Visible = true;
                }
                else
                {
                    LbEditTitle.Text = "编辑申报项目";
                    BtnEdit.Visible = true;
                    getInquire(Request["inquireID"]);
                }
            }
            if (Request["cmd"] == "addInquireFile")
            {
                Table3.Visible = true;
                Table1.Visible = false;
                Table4.Visible = false;
                Table2.Visible = false;
            }
            //显示项目电子表格
            if (Request["cmd"] == "editExcel")
            {
                Table3.Visible = false;
                Table1.Visible = false;
                this.Table4.Visible = true;
                Table2.Visible = false;
                // This branch reads getInquireID, a different key from the inquireID used by the
                // other branches.
                BindInquire(Request["getInquireID"]);
            }
            #endregion
            #region "导出EXCEL"
            // The download name in the header keeps the raw getFilename, but the file read from
            // disk uses the SqlName-filtered form. Because char.IsLetterOrDigit accepts CJK
            // letters, "报表 1" is sent as "报表 1.xls" but read from disk as "报表1.xls".
            if (Request["getExcel"] == "getExcel")
            {
                Table1.Visible = true;
                Table3.Visible = false;
                Table2.Visible = false;
                Table4.Visible = false;
                //生成EXCEL
                Response.Clear();
                Response.Buffer = true;
                Response.Charset = "GB2312";
                Response.ContentType = "application/ms-excel;charset=GB2312";
                Response.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(Request["getFilename"] + ".xls", System.Text.Encoding.GetEncoding("GB2312")));
                Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
                Response.WriteFile(Server.MapPath("FILES/INFORMATIONFILE/TEMP/") + SqlName(Request["getFilename"]) + ".xls");
                // Response.End stops the page here, so the page's own HTML is not appended to the
                // spreadsheet bytes.
                Response.End();
            }
            #endregion
        }
        #endregion
        #region "Ｗebform 设计器生成的代码"

        override protected void OnInit(EventArgs e)
        {

            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent attaches Page_Load to Load before base.OnInit runs, so the
            // handler is in place before the Load event fires.
            base.OnInit(e);
        }

        /// <summary>
        ///设计器支持所需的方法 - 不要使用代码编辑器修改
        ///此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.DataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemDataBound);
            this.BtnIsert.Click += new System.EventHandler(this.BtnIsert_Click);
            this.BtnEdit.Click += new System.EventHandler(this.BtnEdit_Click);
            this.BtnBack.Click += new System.EventHandler(this.BtnBack_Click);
            this.BtnUpload.Click += new System.EventHandler(this.BtnUpload_Click);
            this.BtnBack2.Click += new System.EventHandler(this.BtnBack_Click);
            this.DataGrid2.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGrid2_PageIndexChanged);
            this.DataGrid2.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid2_ItemDataBound);
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            this.Button2.Click+=new EventHandler(Button2_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        #region "SQL 值处理"
        //文本值中的单引号转义
        private static string SqlText(string value)
        {
            // A null value passes through unchanged. Otherwise each quote is doubled, so O'Brien
            // becomes O''Brien and stays inside the quoted SQL literal.
            if (value == null)
            {
                return value;
            }
            return value.Replace("'", "''");
        }
        //编号只允许为整数
        private static string SqlNumber(string value)
        {
            int number;
            // TryParse accepts surrounding whitespace and a sign, so " 7 " gives "7" and "-3"
            // gives "-3". Null, "abc" or a value beyond the int range gives "0".
            if (int.TryParse(value, out number))
            {
                return number.ToString();
            }
            return "0";
        }
        //文件名只保留字母、数字及 _ . -
        private static string SqlName(string value)
        {
            // A null value passes through unchanged. In that case a concatenation such as the
            // export path ends up as just ".xls".
            if (value == null)
            {
                return value;
            }
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char c in value)
            {
                // Slashes, spaces and other punctuation are dropped but dots are kept, so "../a
                // b.xls" becomes "..ab.xls".
                if (char.IsLetterOrDigit(c) || c == '_' || c == '.' || c == '-')
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
        #endregion
        #region "添加申报项目"
        private void BtnIsert_Click(Object sender, EventArgs e)
        {
            DAL myDAL = new DAL();
            string mySQLCn;
            mySQLCn = "select InquireID From InquireInquireList";
            myDAL.FillDataTable(mySQLCn, "InquireInquireList");
            // Every ID is fetched only to count the rows. Convert.ToInt32 of a null setting gives
            // 0, which refuses every insert, and a non-numeric setting throws.
            if (myDAL.dt.Rows.Count >= Convert.ToInt32(Sys.GetSysConfigCookie(this, "G_InquireCount")))
            {
                new Msg(this).Show("该系统申请项目的数量已达上限！");
                return;
            }
            String iInquireName=TbInquireName.Text.Trim();
            String iInquireStartTime=TbInquireStartTime.Text.Trim();
            String iInquireEndTime=TbInquireEndTime.Text.Trim();
            string iInquireTempFile = FtbInquireTmp.Text.Trim();
            string iInquireInfo = FtbInquireInfo.Text.Trim();
            string iInquirePrintTmp = FtbPrintTmp.Text.Trim();
            // Literal SQL pieces alternate with escaped values, so every value, including the two
            // dates, is written as a quoted text literal.
            string[] sql = new string[13];
            sql[0] = "insert into InquireInquireList(InquireName,InquireStartTime,InquireEndTime,InquireTempFile,InquireInfo,InquirePrintTmp) values('";
            sql[1] = SqlText(iInquireName);
            sql[2] = "','";
            sql[3] = SqlText(iInquireStartTime);
            sql[4] = "','";
            sql[5] = SqlText(iInquireEndTime);
            sql[6] = "','";
            sql[7] = SqlText(iInquireTempFile);
            sql[8] = "','";
            sql[9] = SqlText(iInquireInfo);
            sql[10] = "','";
            sql[11] = SqlText(iInquirePrintTmp);
            sql[12] = "')";
            string m_strSQLCn;
            m_strSQLCn = String.Concat(sql);
            //获取最新的InquireID
            string mySQLID = "select InquireID from InquireInquireList order by InquireID desc";
            DAL myData2 = new DAL();

            DAL myData = new DAL();
            try
            {
                myData.ExecuteCmd(m_strSQLCn);
                try
                {
                    myData2.FillDataTable(mySQLID, "InquireInquireList");
                    // This folder is under Components/XC-Updater/DownPath/Info, not the
                    // FILES/INFORMATIONFILE folder tested by the list. If this step fails, the row
                    // has already been inserted, and the inner catch reports the failure
                    // separately from a failed insert.
                    Directory.CreateDirectory(Server.MapPath("./Components/XC-Updater/DownPath/Info/" + myData2.dt.Rows[0]["inquireid"].ToString()));
                    new Msg(this).Show("添加成功，开始上传项目相关文件！", "administrator/Sucess.aspx?cmd=addInquireFile");
                }
                catch
                {
                    new Msg(this).Show("系统错误，项目创建失败！");
                }
            }
            catch
            {
                new Msg(this).Show("添加失败！");
            }
        }
        #endregion
        #region "返回上一页"
        private void BtnBack_Click(Object sender, EventArgs e)
        {
            Response.Redirect("Verify.aspx?cmd=login");
        }
        #endregion
        #region "编辑提出申报表的基本信息"
        private void getInquire(String getInquireID)
        {
            // If no row matches, the method returns and leaves the form with the default dates
            // from Page_Load. DateTime.Parse throws if a stored date cannot be parsed.
            string mySQLCn = "select * from InquireInquireList where InquireID=" + SqlNumber(getInquireID);
            DAL myData = new DAL();
            myData.FillDataTable(mySQLCn, "InquireInquireList");
            if (myData.dt.Rows.Count <= 0)
            {
                return;
            }
            TbInquireName.Text = myData.dt.Rows[0]["InquireName"].ToString().Trim();
            TbInquireStartTime.Text = DateTime.Parse(myData.dt.Rows[0]["InquireStartTime"].ToString().Trim()).ToShortDateString();
            TbInquireEndTime.Text = DateTime.Parse(myData.dt.Rows[0]["InquireEndTime"].ToString().Trim()).ToShortDateString();
            FtbInquireTmp.Text = myData.dt.Rows[0]["InquireTempFile"].ToString().Trim();
            FtbInquireInfo.Text = myData.dt.Rows[0]["InquireInfo"].ToString().Trim();
            FtbPrintTmp .Text = myData.dt.Rows[0]["InquirePrintTmp"].ToString().Trim();

        }
        #endregion
        #region "文件上传"
        private void BtnUpload_Click(Object sender, EventArgs e)
        {
            // optionType comes from the query string, not a form field, and is reduced to an
            // integer. It picks the subfolder TEMP/<n>/, and a missing value gives TEMP/0/.
            string optionType = SqlNumber(Request["optionType"]);
            #region 上传单个文总
            //上传情报文件
            string sSavePath = "FILES/INFORMATIONFILE/TEMP/" + optionType + "/";
            // The size limit and allowed type come from label text, so a non-numeric LbSize throws
            // here. Only the codes "error", "sizelimit" and a "filevadded" prefix count as
            // failures; any other return is treated as success.
            string FileMessage = Sys.UpFileAdmin(this, upFile, sSavePath, Convert.ToInt32(LbSize.Text), LbType.Text, "正在上传情报文件...");
            if (FileMessage != "error" && FileMessage != "sizelimit" && !FileMessage.StartsWith("filevadded"))
            {
                string strCn2;
                // Data Source is the upload folder itself, opened with the Excel provider. The
                // select runs through ExecuteNonQuery with any error ignored, so its outcome never
                // changes the success message.
                strCn2 = @"Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + Server.MapPath("FILES/INFORMATIONFILE/TEMP/" + optionType) + @";Extended Properties=Excel 8.0;";
                OleDbCommand myCommand = new OleDbCommand();
                OleDbConnection myConn = new OleDbConnection(strCn2);
                myCommand.Connection = myConn;
                myConn.Open();
                string strSQL;
                strSQL = "select * from InquireFileList";
                myCommand.CommandText = strSQL;
                try
                {
                    myCommand.ExecuteNonQuery();
                }
                catch
                { }
                myConn.Close();
                new Msg(this).Show("上传情报文件成功", "administrator/Sucess.aspx?cmd=addInquireFile");
            }
            // The three return codes are distinct, so at most one of these messages is shown.
            if (FileMessage.StartsWith("filevadded"))
            {
                new Msg(this).Show("请选择合法的情报文件！");
            }
            if (FileMessage == "sizelimit")
            {
                new Msg(this).Show("情报文件太大，请检查源文件。");
            }
            if (FileMessage == "error")
            {
                new Msg(this).Show("上传情报文件失败！");
            }
            #endregion
        }
        #endregion
        #region "一次显示目录中的文件信息"
        private void FillDataGrid()
        {
            String strCn;
            // Rows are listed newest first, matching the descending order the insert relies on for
            // the latest ID.
            strCn = "select * from InquireInquireList order by InquireID desc";
            DAL myData = new DAL();
            myData.FillDataTable(strCn, "InquireInquireList");
            DataGrid1.DataSource = myData.dt;
            DataGrid1.DataBind();
        }
        #endregion
        #region "全部弹出窗口"
        private void DataGrid1_ItemDataBound(Object sender, DataGridItemEventArgs e)
        {
            // Only data rows get past this check, because header, footer and pager rows have no
            // project cells.
            if (e.Item.ItemType == ListItemType.Header || e.Item.ItemType == ListItemType.Footer || e.Item.ItemType == ListItemType.Pager)
            {
                return;
            }
            //编辑情况标题
            if (Sys.GetSysConfigCookie(this, "G_Cookie").IndexOf("1") != -1)
            {
                // Cell positions follow the grid's column order: cell 0 names the project folder,
                // cell 1 supplies the edit link's inquireID, and cells 5 to 9 are status cells.
                e.Item.Cells[5].Text = "修改";
            }
            else
            {
                AttributeCollection myAtrr = e.Item.Cells[5].Attributes;
                // Clicking the cell reloads the page with isFirst=Yes, which makes Page_Load show
                // Table2 and fill it through getInquire.
                String strScript = "javascript:document.location='InquireManage.aspx?inquireID=" + e.Item.Cells[1].Text + "&isFirst=Yes'";
                myAtrr.Add("onClick", strScript);
            }
            if (Directory.Exists(Server.MapPath("FILES/INFORMATIONFILE/" + e.Item.Cells[0].Text)))
            {
                e.Item.Cells[6].Text = "已生成";
            }
            else
            {
                // When the folder is missing, the template check below also fails, so cells 8 and
                // 9 are overwritten. Cell 7 keeps the text set here, while cell 8 ends up with the
                // upload prompt and cell 9 with the not-generated text.
                e.Item.Cells[7].Text = "未生成";
                e.Item.Cells[8].Text = "未生成";
                e.Item.Cells[9].Text = "暂无文件信息库";
            }
            //判断打印模板是否生成
            if (File.Exists(Server.MapPath("FILES/INFORMATIONFILE/" + e.Item.Cells[0].Text + "/template.xls")))
            {
                return;
            }
            e.Item.Cells[9].Text = "未生成";
            e.Item.Cells[8].Text = "上传相关文档";
        }
        #endregion
        #region "编辑项目信息"
        private void BtnEdit_Click(Object sender, EventArgs e)
        {
            String iInquireName=TbInquireName.Text.Trim();
            String iInquireStartTime=TbInquireStartTime.Text.Trim();
            String iInquireEndTime=TbInquireEndTime.Text.Trim();
            string iInquireTempFile = FtbInquireTmp.Text.Trim();
            string iInquireInfo = FtbInquireInfo.Text.Trim();
            string iInquirePrintTmp = FtbPrintTmp.Text.Trim();
            // The ID comes from the query string through SqlNumber, so a page opened without
            // inquireID updates the row where InquireID=0.
            string[] sql ={
            "update InquireInquireList set ",
            "InquireName='"+SqlText(iInquireName)+"',InquireStartTime='",SqlText(iInquireStartTime)+"',InquireEndTime='"
            ,SqlText(iInquireEndTime)+"',","InquireTempFile='",SqlText(iInquireTempFile)+"',",
            "InquireInfo='", SqlText(iInquireInfo) + "',",
            "InquirePrintTmp='",SqlText(iInquirePrintTmp),
            "' where InquireID=" +SqlNumber(Request["inquireID"])
            };
            String mySQLCn = String.Concat(sql);
            try
            {
                DAL myData = new DAL();
                myData.ExecuteCmd(mySQLCn);
                new Msg(this).Show("恭喜，编辑成功！", "administrator/Sucess.aspx");
            }
            catch
            {
                new Msg(this).Show("系统错误！");
            }
        }
        #endregion
        //显示项目电子表格
        private void BindInquire(String getInquireID)
        {
            String strCn;
            // The workbook is the file Update/InquireExcel/<getInquireID> after SqlName filtering.
            // The adapter fills from the connection string, reading the whole of Sheet1$.
            strCn = @"Provider=Microsoft.Jet.OLEDB.4.0; Data Source="
            + Server.MapPath("Update/InquireExcel/" + SqlName(getInquireID)) + @";Extended Properties=Excel 8.0;";
            OleDbConnection myTmpConnection = new OleDbConnection(strCn);
            myTmpConnection.Open();
            string strSQL = "select * from [Sheet1$]";
            OleDbDataAdapter myDAd = new OleDbDataAdapter(strSQL, strCn);
            DataSet myDS = new DataSet();
            myDAd.Fill(myDS);
            DataGrid2.DataSource = myDS;
            DataGrid2.DataBind();
            myTmpConnection.Close();
        }
        //
        //删除项目及其目录中所有内容
        private void delInquireFile(String getFilename)
        {
            // The row is deleted before the folder. If Directory.Delete fails, for example because
            // the folder is missing, the row is already gone and the message shows the raw,
            // unfiltered ID.
            string strID = SqlNumber(getFilename);
            string strCn = "delete from InquireInquireList where InquireID=" + strID;
            DAL myData = new DAL();
            myData.ExecuteCmd(strCn);
            try
            {
                Directory.Delete(Server.MapPath("FILES/INFORMATIONFILE/" + strID), true);
                new Msg(this).Show("删除成功！", "administrator/Sucess.aspx?cmd=addInquireFile");
            }
            catch
            {
                new Msg(this).Show("在服务器上无法找到该目录:" + getFilename);
            }
        }
        //
        private void DataGrid2_PageIndexChanged(Object sender, DataGridPageChangedEventArgs e)
        {
            // The grid keeps no data source between requests, so the workbook is read again for
            // the new page.
            DataGrid2.CurrentPageIndex = e.NewPageIndex;
            BindInquire(Request["getInquireID"]);
        }
        //
        private void DataGrid2_ItemDataBound(Object sender, DataGridItemEventArgs e)
        {
            // On postbacks the header row is skipped, so the two drop-downs are filled only once,
            // on the first binding, and paging does not add duplicate entries.
            if (!IsPostBack || e.Item.ItemType != ListItemType.Header)
            {
                if (e.Item.ItemType == ListItemType.Header)
                {
                    // The loop starts at 1 to leave out column 0, the hidden key column. Each
                    // item's value is the column position, so header text in column 3 gets value
                    // "3", which Button1 turns into column F3.
                    for (int i = 1; i < e.Item.Cells.Count; i++)
                    {
                        DdlDg2.Items.Add(new ListItem(e.Item.Cells[i].Text, i.ToString()));
                        DdlDg1.Items.Add(new ListItem(e.Item.Cells[i].Text, i.ToString()));
                    }
                    return;
                }
                //隐藏第一列并设置第二列的点击事件
                e.Item.Cells[0].Attributes.Add("style", "display:none");
                AttributeCollection myAtrr = e.Item.Cells[1].Attributes;
                String strScript = "javascript:location.href='view/Info.aspx'";
                myAtrr.Add("onClick", strScript);
            }
        }
        //
        private void Button1_Click(Object sender, EventArgs e)
        {
            // An empty box or "0" counts as no input, and the prompt text written into the box
            // shows the warning in red.
            if (TbChangeData.Text.Trim() == "" || TbChangeData.Text.Trim() =="0")
            {
                new Msg(this).Show("警告：请输入修改内容");
                TbChangeData.Text = "请输入修改内容";
                TbChangeData.ForeColor = System.Drawing.Color.Red;
                return;
            }
            string sDataFile = Server.MapPath("Update/InquireExcel/" + SqlName(Request["getInquireID"]));
            String strCn;
            strCn = @"Provider=Microsoft.Jet.OLEDB.4.0; Data Source="
            + sDataFile + @";Extended Properties=Excel 8.0;";
            OleDbCommand myCmd = new OleDbCommand();
            OleDbConnection myCn = new OleDbConnection(strCn);
            myCmd.Connection = myCn;
            myCn.Open();
            // DataGrid2.Items holds only the rows on the current page, so checked rows on other
            // pages are never updated.
            foreach (DataGridItem myRow in DataGrid2.Items)
            {
                CheckBox cx = (CheckBox)myRow.FindControl("BoxDg2");
                String strRecord;
                String strSqlCmd;
                String strSqlCmd2;
                if (cx.Checked)
                {
                    // The key is escaped but not quoted, so a cell reading 5 gives "where F1=5", a
                    // numeric comparison.
                    strRecord = myRow.Cells[0].Text;
                    String[] Sql = {
                        "update [sheet1$] set F",
                        DdlDg2.SelectedValue, "='", SqlText(TbChangeData.Text.Trim()),
                        "' where F1=", SqlText(strRecord)
                        };
                    strSqlCmd = String.Concat(Sql);
                    // The bracketed form is tried only if the plain one throws. If it also throws,
                    // the exception leaves the loop and the remaining checked rows are not
                    // updated.
                    String[] Sql2 ={
                        "update [sheet1$] set [F",
                        DdlDg2.SelectedValue, "]='", SqlText(TbChangeData.Text.Trim()),
                        "' where [F1]=", SqlText(strRecord)
                        };
                    strSqlCmd2 = String.Concat(Sql2);
                    myCmd.CommandText = strSqlCmd;
                    try
                    {
                        myCmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        myCmd.CommandText = strSqlCmd2;
                        myCmd.ExecuteNonQuery();                     
                    }
                }
            }
            myCn.Close();
            // The workbook is read again so the grid shows the written values whether or not any
            // row was checked.
            BindInquire(Request["getInquireID"]);//按成功编辑，无论是否变化
            new Msg(this).Show("编辑完毕");
        }
        //
        //保存电子表格
        private void Button2_Click(Object sender, EventArgs e)
        {
            // If the box still holds its prompt text, the grid is rebound and nothing is saved.
            if (TbChangeData2.Text == "请输入保存文件名")
            {
                BindInquire(Request["getInquireID"]);
                return;
            }
            string sDataFile = Server.MapPath("Update/InquireExcel/" + SqlName(Request["getInquireID"]));
            string strCn;
            strCn = @"Provider=Microsoft.Jet.OLEDB.4.0; Data Source="
            + sDataFile + @";Extended Properties=Excel 8.0;";
            OleDbConnection myConnection = new OleDbConnection(strCn);
            myConnection.Open();
            // Only the target file name is filtered. The selected header text of DdlDg1 goes into
            // the column list verbatim.
            string strFileName = SqlName(TbChangeData2.Text.Trim());
            // This is Jet's SELECT ... INTO form with an Excel 8.0 target, copying the chosen
            // column of sheet1$ into a new workbook named after the filtered name.
            string[] Sql2 ={
            "select ",
            DdlDg1.SelectedItem.Text,
            " into [",
            strFileName,
            ".xls] Excel 8.0 from [sheet1$]"
            };
            string strCn3;
            strCn3 = String.Concat(Sql2);
            string strCn2;
            // This fallback omits the brackets and the Excel 8.0 type, so Jet creates the target
            // as a table inside the open workbook. Errors from both attempts are swallowed, so a
            // failed save shows no message.
            strCn2 = String.Concat("select ", DdlDg1.SelectedItem.Text, " into ", strFileName);
            DataSet myDS = new DataSet();
            try
            {
                OleDbDataAdapter myDAd;
                myDAd = new OleDbDataAdapter(strCn3, strCn);
                myDAd.Fill(myDS);
                DataGrid2.DataSource = myDS;
                DataGrid2.DataBind();
            }
            catch
            {
                try
                {
                    OleDbDataAdapter myDAd;
                    myDAd = new OleDbDataAdapter(strCn2, strCn);
                    myDAd.Fill(myDS);
                    DataGrid2.DataSource = myDS;
                    DataGrid2.DataBind();
                }
                catch
                { }
            }
            myConnection.Close();
        }



    }
}
