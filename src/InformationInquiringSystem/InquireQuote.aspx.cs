/*
 * Looks up one cooperation record by the numeric "n" query value and fills the page from its
 * hezuotable row. It then loads the delimited file 合作信息.txt from the /Temp/<n> folder into a
 * hidden DataGrid. Literal2 keeps that file's column names joined by '|'. Because the grid and
 * literals come back from view state, both buttons can match the trimmed, lower-cased name and
 * phone against cells 1 and 2 of each grid row, then fill each "|column|" placeholder of a
 * template with the matching row's cells. BindData must run on the first request with "n" for the
 * grid to have rows, and both buttons need IsValid and Yzm.Check() to pass first.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;


namespace InformationInquiringSystem
{
    /// <summary>
    /// Code-behind page whose controls are wired in InitializeComponent, which OnInit calls before
    /// base.OnInit, so the handlers exist before Load and postback events fire.
    /// </summary>
    public class InquireQuote : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label LbTitle;
        /// <summary>
        /// Holds the wonotepath value of the record; it stays visible while the other literals are
        /// hidden.
        /// </summary>
        protected System.Web.UI.WebControls.Literal Literal3;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox TextBox2;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.TextBox Textbox3;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Button BtnChaXun;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.DataGrid DataGrid1;
        /// <summary>
        /// Template from worutpath that BtnChaXun fills; hidden, but its Text still returns on
        /// postback.
        /// </summary>
        protected System.Web.UI.WebControls.Literal Literal1;
        /// <summary>
        /// Column names of the text file joined as "A|B|C|", read back on postback to know which
        /// placeholders exist.
        /// </summary>
        protected System.Web.UI.WebControls.Literal Literal2;
        /// <summary>
        /// Template from woprintpath that Button1 fills instead of Literal1.
        /// </summary>
        protected System.Web.UI.WebControls.Literal Literal4;
        /// <summary>
        /// Result area, shown only after a row matches.
        /// </summary>
        protected System.Web.UI.WebControls.Literal Literal5;
        /// <summary>
        /// Created in the constructor so it exists before OnInit and Page_Load use it.
        /// </summary>
        protected PanguYZM2 Yzm;

        public InquireQuote()
        {
            Yzm = new PanguYZM2();
            ViewStateEncryptionMode = ViewStateEncryptionMode.Always;//表格里的姓名、电话随视图状态发往客户端，须加密
        }
        #region WebForm Design

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.BtnChaXun.Click += new EventHandler(this.BtnChaXun_Click);
            this.Button1.Click += new EventHandler(this.Button1_Click);
            Load += Page_Load;
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Runs on every request, postback or not, and before any click handler, so the button
            // handlers' Yzm.Check() always follows this call.
            Yzm.StartWork(this, Label4, Label5, Textbox3);//检查防盗链
            //IsPostback检查是不是第一次进入本页面
            if (!IsPostBack)
            {
                //给验证码赋值
                if (Request["n"] != null)//判断是否已登陆验证码框架已经初始化过了 
                {
                    Yzm.Creat();//产生随机验证码，建议不加这个，等待验证的赋值
                    // The raw "n" value goes through Sys.CheckSql before BindData parses it.
                    string Id = Sys.CheckSql(Request["n"]);//获取前台传值
                    //填充表格

                    BindData(Id);

                }
                else
                {
                    // Hiding the page keeps its controls from rendering when no "n" is given.
                    this.Visible = false;
                    new Msg(this).Show("请先登录后查询", "");
                }
            }
        }
        #endregion

        /// <summary>
        /// Fills the header from the database row, then binds the per-record text file to
        /// DataGrid1; returns early, with nothing bound, when the id matches no row.
        /// </summary>
        private void BindData(string id)

        {
            //获取文件url
            int n;
            // TryParse leaves n at 0 on failure, e.g. "12a" queries id=0, and the SQL only ever
            // sees the digits of n.
            int.TryParse(id, out n);//编号不是数字时按0查询，提示输入正确的编号
            string sql = "select * from hezuotable where id=" + n.ToString();

            DAL db = new DAL();
            //DAL专门处理SQL
            //查询
            db.FillDataTable(sql, "info");

            //判别是否有订单信息
            if (db.dt.Rows.Count > 0)
            {
                LbTitle.Text = db.dt.Rows[0]["title"].ToString();
                // Response.Write during Load puts this script ahead of the page's own markup in
                // the response.
                Response.Write(" <script>window.document.title='查询合作信息：" + db.dt.Rows[0]["allpath"].ToString() + "'</script>");
                Literal3.Text = db.dt.Rows[0]["wonotepath"].ToString();
                Literal1.Text = db.dt.Rows[0]["worutpath"].ToString();
                Literal4.Text = db.dt.Rows[0]["woprintpath"].ToString();
                // Literal1 and Literal4 keep their Text in view state even while invisible, which
                // is how the buttons read the templates later.
                Literal1.Visible = false;//隐藏，表格统一填充
                Literal2.Visible = false;//隐藏，表格统一填充
                Literal4.Visible = false;//隐藏自动填充内容
                Literal5.Visible = false;//隐藏自动填充内容
            }
            else//没有该订单
            {
                this.Visible = false;
                new Msg(this).Show("请输入正确的合作信息编号");
                return;
            }

            //查询“订单扩展信息”档期表

            String path = "/Temp/";//文件目录
            // The Jet text driver treats Data Source as a folder and each file in it as a table;
            // HDR=Yes takes the first line as column names. For n=7 the folder is
            // Server.MapPath("/Temp/7").
            string connPath = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Server.MapPath(path + n.ToString()) + ";Extended Properties='text;HDR=Yes;FMT=Delimited'";
         
            OleDbConnection conn = new OleDbConnection(connPath);
            conn.Open();
            conn.Close();

            string filesql = "select * from [合作信息.txt]";
            OleDbDataAdapter myDal = new OleDbDataAdapter(filesql, connPath);
            DataSet myDs = new DataSet();//创建DataSet对象

            myDal.Fill(myDs);//填充

            //显示
            Label1.Text = myDs.Tables[0].Columns[1].ColumnName;
            // Columns are zero-based, so these labels show the headers of the second and third
            // columns, the same cells 1 and 2 the buttons compare against.
            Label2.Text = myDs.Tables[0].Columns[2].ColumnName;
            Literal2.Text = "";
            for (int i = 0; i < myDs.Tables[0].Columns.Count; i++)
            {
                // For columns A, B, C this builds "A|B|C|"; the trailing '|' yields an empty last
                // element after Split, which is why the button loops stop at Length - 1.
                Literal2.Text = Literal2.Text + myDs.Tables[0].Columns[i].ColumnName + "|";
            }

            // Filling each placeholder by index assumes the grid generates one cell per file
            // column in file order, so cell i holds column i.
            DataGrid1.DataSource = myDs;
            DataGrid1.DataBind();

            // Only rendering stops; the bound Items are still saved and rebuilt on postback for
            // the search loops.
            DataGrid1.Visible = false;//隐藏grid里原有内容
        }
        //查询订单

        private void BtnChaXun_Click(object sender, System.EventArgs e)
        {
            //检查防盗链
            if (!IsValid || !Yzm.Check())
            {
                // Runs Yzm.Creat() again before returning, so a new value is set for the next try.
                Yzm.Creat();//产生随机验证码，建议不加这个，等待验证的赋值
                new Msg(this).Show("验证码错误，请重试");
                return;
            }
            
            Literal5.Visible = false;
            //清除产生的内容
            bool flag = false;

            //获取TextBox数据
            String UserName = (TextBox1.Text.Trim().ToLower());//输入的姓名
            // Both inputs and cell texts are lower-cased, so the match ignores case; the inputs
            // are also trimmed, but the cells are not.
            String UserPassWord = (TextBox2.Text.Trim().ToLower());//输入的电话

            //顺序搜索list里的记录缓存

            foreach (DataGridItem aDataGridItem in DataGrid1.Items)
            {
                string connstr, jgStr;
                string[] arrayStr;

                //获取name和密码

                if ((UserName == aDataGridItem.Cells[1].Text.ToLower()) && (UserPassWord == aDataGridItem.Cells[2].Text.ToLower()))
                {
                    // Convert.ToInt32 throws on a non-numeric "n", unlike BindData, which falls
                    // back to 0.
                    connstr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + System.Web.HttpContext.Current.Server.MapPath(@"/Temp/" + System.Convert.ToInt32(Sys.CheckSql(Request["n"]))) + ";Extended Properties='text;HDR=Yes;FMT=Delimited'";
                    OleDbCommand myComm = new OleDbCommand();//创建command对象
                    //创建command对象，用于执行SQL语言

                    OleDbConnection myConn = new OleDbConnection(connstr);
                    myComm.Connection = myConn;//指定Command对象的数据做接
                    myConn.Open();//打开数据库
                    string newTable;

                    // Adds the first cell's text to the column list of the statement.
                    newTable = "create table resultInfo(答卷编号,姓名,电话号码,E_mail,答题时间," + aDataGridItem.Cells[0].Text;

                    myComm.CommandText = newTable;

                    //执行Command对象的SQL语言
                    try
                    {
                        myComm.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        // A failure of the statement goes to Msg, and the method goes on to build
                        // the result anyway.
                        new Msg(this).Show(ex.Message);
                    }
                    myConn.Close();

                    //绑定结果
                    jgStr = Literal1.Text;//数据库里询问的问题
                    string jgStr1 = Literal2.Text;//获取自动生成的
                    arrayStr = jgStr1.Split('|');
                    for (int i = 0; i < arrayStr.Length - 1; i++)
                    {

                        // The 等级评定 column is not replaced by its bare cell text; its placeholder
                        // gets Request["n"] and the cell text joined with string.Concat.
                        if (arrayStr[i] != "等级评定")
                        {
                            //替换
                            Sys bh = new Sys();
                            // Placeholder and cell share index i; e.g. header "Phone" at index 2
                            // sends "|Phone|" and cell 2's text to ReplaceStr.
                            jgStr = bh.ReplaceStr(jgStr, "|" + arrayStr[i] + "|", aDataGridItem.Cells[i].Text);
                        }
                        else
                        {
                            Sys bh = new Sys();
                            string[] linkStr = new string[5];
                            linkStr[0] = "";
                            linkStr[1] = Request["n"];
                            linkStr[2] = "";
                            linkStr[3] = aDataGridItem.Cells[i].Text;
                            linkStr[4] = "";
                            jgStr = bh.ReplaceStr(jgStr, "|" + arrayStr[i] + "|", string.Concat(linkStr));
                        }
                    }

                    Literal5.Visible = true;
                    Literal5.Text = "<font color=red>" + jgStr + "</font>";
                    flag = true;
                    // Only the first matching row is used; rows after it keep their visibility.
                    break;
                }
                else
                {
                    // Rows before the match are hidden; if nothing matches, every row ends up
                    // hidden.
                    aDataGridItem.Visible = false;
                }

            }

            // flag stays false when no row matched both name and phone.
            if (flag == false)
            {
                new Msg(this).Show("查询条件有误，请核对合作细节编号！");
            }
        }

        //读订单

        private void Button1_Click(object sender, System.EventArgs e)
        {

            //检查防盗链

            if (IsValid && Yzm.Check())
            {
                // Same matching as BtnChaXun, but it fills the Literal4 template and writes the
                // result straight to the response.
                bool flag = false;

                //获取TextBox数据
                String UserName = (TextBox1.Text.Trim().ToLower());//输入的姓名
                String UserPassWord = (TextBox2.Text.Trim().ToLower());//输入的电话

                //顺序搜索list里的记录缓存

                foreach (DataGridItem aDataGridItem in DataGrid1.Items)
                {
                    string connstr, jgStr;
                    string[] arrayStr;

                    //获取name和密码

                    if ((UserName == aDataGridItem.Cells[1].Text.ToLower()) && (UserPassWord == aDataGridItem.Cells[2].Text.ToLower()))
                    {
                        connstr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + System.Web.HttpContext.Current.Server.MapPath(@"/Temp/" + System.Convert.ToInt32(Sys.CheckSql(Request["n"]))) + ";Extended Properties='text;HDR=Yes;FMT=Delimited'";
                        OleDbCommand myComm = new OleDbCommand();//创建command对象
                        //创建command对象，用于执行SQL语言

                        OleDbConnection myConn = new OleDbConnection(connstr);
                        myComm.Connection = myConn;//指定Command对象的数据做接
                        myConn.Open();//打开数据库
                        string newTable;

                        newTable = "create table resultInfo(答卷编号,姓名,电话号码,E_mail,答题时间," + aDataGridItem.Cells[0].Text;

                        myComm.CommandText = newTable;

                        //执行Command对象的SQL语言
                        try
                        {
                            myComm.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            new Msg(this).Show(ex.Message);
                        }
                        myConn.Close();

                        //绑定结果
                        jgStr = Literal4.Text;//数据库里询问的问题
                        string jgStr1 = Literal2.Text;//获取自动生成的
                        arrayStr = jgStr1.Split('|');
                        for (int i = 0; i < arrayStr.Length - 1; i++)
                        {
                            if (arrayStr[i] != "等级评定")
                            {
                                //替换
                                Sys bh = new Sys();
                                jgStr = bh.ReplaceStr(jgStr, "|" + arrayStr[i] + "|", aDataGridItem.Cells[i].Text);
                            }
                            else
                            {
                                Sys bh = new Sys();
                                string[] linkStr = new string[5];
                                linkStr[0] = "";
                                linkStr[1] = Request["n"];
                                linkStr[2] = "";
                                linkStr[3] = aDataGridItem.Cells[i].Text;
                                linkStr[4] = "";
                                jgStr = bh.ReplaceStr(jgStr, "|" + arrayStr[i] + "|", string.Concat(linkStr));
                            }
                        }

                        // With the page invisible, its controls do not render, so the client gets
                        // only what Response.Write emits here.
                        this.Page.Visible = false;
                        Response.Write("" + LbTitle.Text + "");
                        Response.Write("" + jgStr + "");
                        Response.Write("");

                        flag = true;
                        break;
                    }
                    else
                    {
                        aDataGridItem.Visible = false;
                    }

                }

                if (flag == false)
                {
                    new Msg(this).Show("查询条件有误，请核对合作细节编号！");
                    return;
                }

            }
            else
            {
                // Validation or Yzm.Check() failed; Creat() runs again before Msg gets the error
                // text.
                Yzm.Creat();//产生随机验证码，建议不加这个，等待验证的赋值
                new Msg(this).Show("验证码错误，请重试");

                return;
            }
        }

    }
}
