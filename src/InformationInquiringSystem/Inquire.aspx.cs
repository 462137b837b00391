/*
 * Looks up one visitor row by two typed values, shows a template filled from that row, and deletes
 * the row from its database once it has been found. On first load, the "key" request value becomes
 * an integer that picks a folder under /i/. A settings table read through DAL supplies the title
 * and templates, which are kept in hidden literals, and the folder's u.mdb Visitor table is loaded
 * into a hidden DataGrid. On postback both buttons walk the grid rows kept from that load:
 * BtnChaXun shows the result inside the page through Literal5, while Button1 writes it as a bare
 * page and then sends the browser back.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace InformationInquiringSystem
{
    /// <summary>
    /// Inquire 的摘要说明
    /// </summary>
    public class Inquire : PageBase
    {
        protected System.Web.UI.WebControls.Label LbNotice;
        protected System.Web.UI.WebControls.Label LbTitle;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.TextBox TextBox2;
        protected System.Web.UI.WebControls.DataGrid DataGrid1;
        /// <summary>
        /// Holds the template that BtnChaXun fills in; placeholders have the form {ColumnName}.
        /// </summary>
        protected System.Web.UI.WebControls.Literal Literal1;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Button BtnChaXun;
        protected System.Web.UI.WebControls.Button Button1;
        /// <summary>
        /// Holds the Visitor column names joined with "|", so the postback handlers can map
        /// placeholders to cell positions.
        /// </summary>
        protected System.Web.UI.WebControls.Literal Literal2;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.TextBox Textbox3;
        protected System.Web.UI.HtmlControls.HtmlGenericControl d;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected System.Web.UI.WebControls.Literal Literal3;
        /// <summary>
        /// Holds the template that Button1 fills in.
        /// </summary>
        protected System.Web.UI.WebControls.Literal Literal4;
        /// <summary>
        /// Receives the filled BtnChaXun result; it is hidden again until a match is found.
        /// </summary>
        protected System.Web.UI.WebControls.Literal Literal5;
        protected PanguYZM2 Yzm;

        public Inquire()
        {
            // Created in the constructor so that it exists before Page_Load passes it the
            // controls.
            Yzm = new PanguYZM2();
            ViewStateEncryptionMode = ViewStateEncryptionMode.Always;//表格里的访客记录随视图状态发往客户端，须加密
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, while Creat runs only on first load and
            // after a failed check.
            Yzm.StartWork(this, Label4, Label5, Textbox3);
            if (!IsPostBack)
            {
                if (Request["key"] == null)
                {
                    // With no key, nothing is bound, so the grid stays empty and a later postback
                    // finds no match.
                    this.Visible = false;
                    new Msg(this).Show("您不能进行查询请联系客服人员！", "false");
                    return;
                }
                else
                {
                    Yzm.Creat();
                    BindData(Sys.CheckSql(Request["key"]));
                }
            }
        }

        void BindData(string bianhao)
        {
            // A non-numeric key throws FormatException and a key beyond the int range throws
            // OverflowException; a key of "12" gives the folder "/i/12".
            int num = Convert.ToInt32(bianhao);

            string tanchu = "/i/" + num;

            DAL dal = new DAL();
            dal.FillDataTable("select * from dingzhi", tanchu);
            if (dal.dt.Rows.Count > 0)
            {
                // Only the first settings row is used.
                LbTitle.Text = dal.dt.Rows[0]["title"].ToString();
                // The script is written straight to the response, so it comes before the page
                // markup.
                Response.Write(string.Concat("<script>window.showModalDialog('",dal.dt.Rows[0]["gundongtanchu"].ToString(),"',window,'')</script>"));
                Literal1.Text = dal.dt.Rows[0]["neirong"].ToString();
                Literal3.Text = dal.dt.Rows[0]["gundongcanshu"].ToString();
                Literal4.Text = dal.dt.Rows[0]["heji"].ToString();
                // Hidden literals still keep their Text across postbacks, which is where the click
                // handlers read the templates and the column list.
                Literal1.Visible = false;
                Literal2.Visible = false;
                Literal4.Visible = false;
                Literal5.Visible = false;
            }
            else
            {
                this.Visible = false;
                new Msg(this).Show("您不能进行查询请联系客服人员！");
                return;
            }

            string connectionString = string.Concat("Provider=Microsoft.Jet.OLEDB.4.0; Data Source=", Server.MapPath("/i/" + num.ToString()), "/u.mdb");//链接你的数据库
            
            OleDbConnection conn = new OleDbConnection(connectionString);
            // Opening the connection only tests that the folder's u.mdb can be reached; the
            // connection is closed at once, and the adapter below opens its own.
            try
            {
                conn.Open();
            }
            catch (Exception)
            {
                this.Page.Visible = false;
                Response.Write("您不能被查询请联系客服人员！");
                return;
            }
            conn.Close();
            string sqlstr;
            // The "canshu" cookie value sets an upper bound on ids: a value of 50 loads only rows
            // whose id is 50 or less.
            int i = Convert.ToInt32(Sys.GetSysConfigCookie(this, "canshu"));
            sqlstr = "select * from Visitor where id<=" + i;
            DataSet ds = new DataSet();
            OleDbDataAdapter oda = new OleDbDataAdapter(sqlstr, connectionString);
            oda.Fill(ds);
            // Column 1 and column 2 name the two inputs, so the table needs at least three columns
            // or this line throws.
            Label1.Text = ds.Tables[0].Columns[1].ColumnName;
            Label2.Text = ds.Tables[0].Columns[2].ColumnName;
            Literal2.Text = string.Empty;
            // For columns id, name and code this builds "id|name|code|", with a trailing separator
            // that makes Split return an empty last element.
            for (int j = 0; j < ds.Tables[0].Columns.Count; j++)
            {
                Literal2.Text = Literal2.Text + ds.Tables[0].Columns[j].ColumnName + "|";
            }
            // The grid is bound but hidden; its rows survive into the postback, where the handlers
            // read them without querying again.
            DataGrid1.DataSource = ds;
            DataGrid1.DataBind();
            DataGrid1.Visible = false;
        }

        protected override void OnInit(EventArgs e)
        {
            // The handlers are attached before base.OnInit so that the Load and Click events are
            // wired in time.
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.BtnChaXun.Click += new System.EventHandler(this.BtnChaXun_Click);
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        private void BtnChaXun_Click(object sender, EventArgs e)
        {
            // Both page validation and Yzm.Check must pass; otherwise control reaches the end of
            // the method, where Creat runs again and a rejection message is shown.
            if (IsValid)
            {
                if (Yzm.Check())
                {
                    bool flag = false;
                    Literal5.Visible = false;
                    // Only the input is trimmed, and both sides are lowercased, so the match
                    // ignores case but not spaces inside the cell text.
                    string input1 = TextBox1.Text.Trim().ToLower();
                    string input2 = TextBox2.Text.Trim().ToLower();
                    // The first matching row wins, and the loop breaks after it; each non-matching
                    // row checked before it is hidden.
                    foreach (DataGridItem dataGridItem in DataGrid1.Items)
                    {
                        if (input1 == dataGridItem.Cells[1].Text.ToLower() && input2 == dataGridItem.Cells[2].Text.ToLower())
                        {
                            // The folder path is rebuilt from Request["key"] in the same way as in
                            // BindData, but relative to the page.
                            string path = "./i/" + Convert.ToInt32(Sys.CheckSql(Request["key"]));
                            string connectionString = string.Concat("Provider=Microsoft.Jet.OLEDB.4.0; Data Source=", Server.MapPath(path),"/u.mdb");
                            OleDbCommand myCommand = new OleDbCommand();
                            OleDbConnection conn = new OleDbConnection(connectionString);
                            myCommand.Connection = conn;
                            conn.Open();
                            // The matched row is deleted by the id in cell 0, so a visitor record
                            // can be found only once. If the delete fails, the message is shown
                            // and the template is still filled.
                            string sql = "delete from Visitor where id=?";
                            myCommand.CommandText = sql;
                            myCommand.Parameters.AddWithValue("?", dataGridItem.Cells[0].Text);
                            try
                            {
                                myCommand.ExecuteNonQuery();
                            }
                            catch (Exception ex)
                            {
                                new Msg(this).Show(ex.Message);
                            }
                            conn.Close();
                            string html = Literal1.Text;
                            string liebiao = Literal2.Text;
                            // With "id|name|pic|", arr is {"id","name","pic",""}; the bound
                            // arr.Length - 1 skips the trailing empty element, and num 0 to 2
                            // replaces {id}, {name} and {pic} with cells 0 to 2, so column order
                            // must match the grid's cell order.
                            string[] arr = liebiao.Split('|');
                            int num = 0;
                            while (num < arr.Length - 1)
                            {
                                if (arr[num] != "")
                                {
                                    html = new Sys().ReplaceStr(html, string.Concat("{", arr[num], "}"), dataGridItem.Cells[num].Text);
                                }
                                else
                                {
                                    // Only an empty column name reaches this branch; the cell text
                                    // is then used as a file name under i/ followed by the raw
                                    // key.
                                    html = new Sys().ReplaceStr(html, string.Concat("{", arr[num], "}"), "<img src='i/" + Request["key"] + "/" + dataGridItem.Cells[num].Text + "' />");
                                }
                                num++;
                            }
                            Literal5.Visible = true;
                            Literal5.Text = "<div align='left'>" + html + "</div>";
                            flag = true;
                            break;
                        }
                        else
                        {
                            dataGridItem.Visible = false;
                        }
                    }
                    // Without a match, the not-found message is shown, and the return also skips
                    // the rejection at the end.
                    if (!flag)
                    {
                        new Msg(this).Show("对不起找不到您要查询的信息，请重新检查您的信息！");
                    }
                    return;
                }
            }
            Yzm.Creat();
            new Msg(this).Show("对不起,您的操作不符合系统过滤条件！");
        }
        /// <summary>
        /// Matches and deletes exactly as BtnChaXun does, but fills the template from Literal4 and
        /// replaces the whole response.
        /// </summary>
        private void Button1_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                if (Yzm.Check())
                {
                    bool flag = false;
                    string input1 = TextBox1.Text.Trim().ToLower();
                    string input2 = TextBox2.Text.Trim().ToLower();
                    foreach (DataGridItem dataGridItem in DataGrid1.Items)
                    {
                        if (input1 == dataGridItem.Cells[1].Text.ToLower() && input2 == dataGridItem.Cells[2].Text.ToLower())
                        {
                            string path = "./i/" + Convert.ToInt32(Sys.CheckSql(Request["key"]));
                            string connectionString = string.Concat("Provider=Microsoft.Jet.OLEDB.4.0; Data Source=", Server.MapPath(path), "/u.mdb");
                            OleDbCommand myCommand = new OleDbCommand();
                            OleDbConnection conn = new OleDbConnection(connectionString);
                            myCommand.Connection = conn;
                            conn.Open();
                            string sql = "delete from Visitor where id=?";
                            myCommand.CommandText = sql;
                            myCommand.Parameters.AddWithValue("?", dataGridItem.Cells[0].Text);
                            try
                            {
                                myCommand.ExecuteNonQuery();
                            }
                            catch (Exception ex)
                            {
                                new Msg(this).Show(ex.Message);
                            }
                            conn.Close();
                            // The template comes from Literal4; the column list is the same
                            // Literal2 list.
                            string html = Literal4.Text;
                            string liebiao = Literal2.Text;
                            string[] arr = liebiao.Split('|');
                            int num = 0;
                            while (num < arr.Length - 1)
                            {
                                if (arr[num] != "")
                                {
                                    string key = string.Concat("{", arr[num], "}");
                                    string value = dataGridItem.Cells[num].Text;
                                    html = new Sys().ReplaceStr(html, key, value);
                                }
                                else
                                {
                                    string key = string.Concat("{", arr[num], "}");
                                    html = new Sys().ReplaceStr(html, key, "<img src='i/" + Request["key"] + "/" + dataGridItem.Cells[num].Text + "' />");
                                }
                                num++;
                            }
                            // Hiding the page leaves only the three writes below as the response
                            // body.
                            this.Page.Visible = false;
                            base.Response.Write(string.Concat("<title>", LbTitle.Text, "</title>"));
                            base.Response.Write(string.Concat("<div align='left'>", html, "</div>"));
                            // The script sends the browser back to the referring page, replacing
                            // the output just written.
                            base.Response.Write("<script>window.location.href = document.referrer;</script>");
                            flag = true;
                            break;
                        }
                        else
                        {
                            dataGridItem.Visible = false;
                        }
                    }
                    // As in BtnChaXun, an unmatched query shows the not-found message and returns
                    // before the rejection.
                    if (!flag)
                    {
                        new Msg(this).Show("对不起找不到您要查询的信息，请重新检查您的信息！");
                    }
                    return;
                }
            }
            Yzm.Creat();
            new Msg(this).Show("对不起,您的操作不符合系统过滤条件！");
        }
    }
}
