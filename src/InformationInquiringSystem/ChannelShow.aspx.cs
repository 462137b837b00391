/*
 * Renders one channel page from the SimpleNews rows picked by the ChannelID query value. On the
 * first request only, Page_Load loads the channel row through GetDataTable and hands it to Bind.
 * Bind can redirect to an outside address, write a header block, or list the channel's items
 * twenty per page with numbered page links. Error hides the page's controls and writes its message
 * straight to the response. GetDataTable returns null after an error, so Bind stops early.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Drawing.Printing;

namespace InformationInquiringSystem
{
    /// <summary>
    /// ChannelShow Summary description.
    /// </summary>
    public class ChannelShow : PageBase
    {
        protected System.Web.UI.WebControls.Label LbTitle;
        protected System.Web.UI.WebControls.Literal LtConnect;
        protected System.Web.UI.WebControls.DataList DataList1;
        protected System.Web.UI.WebControls.Label LbGbNo;
        protected System.Web.UI.WebControls.DropDownList DdlGuestBookNo;
        protected System.Web.UI.WebControls.DropDownList DdlGuestBookNo2;
        protected System.Web.UI.WebControls.ImageButton IbtnGoto;
        protected System.Web.UI.HtmlControls.HtmlGenericControl NewListDivControl;
        protected System.Web.UI.WebControls.Label LbPage;
        protected System.Web.UI.WebControls.Label LbNotice;
        protected System.Web.UI.HtmlControls.HtmlGenericControl d;
      
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Postbacks skip all loading, so the page is built only on the initial GET.
            if (!IsPostBack)
            {
                NewListDivControl.Visible = false;
                if (Request.QueryString["ChannelID"] != null)
                {
                    // int.Parse throws FormatException if the value left after Sys.CheckSql is not
                    // an integer.
                    Bind(GetDataTable(int.Parse(Sys.CheckSql(Request.QueryString["ChannelID"]))));
                }
                else
                {
                    Error("频道参数不存在");
                }
                Sys.SetNotice(this, LbNotice);
            }
        }

        DataTable GetDataTable(int ID)//获得当前频道资料
        {
            DataTable dt = null;//置空

            if (dt == null)
            {
                string strSql = "select * from SimpleNews where CId=" + ID;
                DAL dal = new DAL();
                dal.FillDataTable(strSql, "ChannelShow");

                // An unknown channel id yields zero rows; Error runs and null is returned, which
                // makes Bind return at once.
                if (dal.dt.Rows.Count <= 0)
                {
                    Error("没有该频道");
                }
                else
                {
                    dt = dal.dt;
                }
            }
            return dt;
        }

        private void Bind(DataTable dt)
        {
            if (dt == null)
            {
                return;
            }
            // Only the first row is read; every later setting comes from this channel record.
            DataRow row = dt.Rows[0];

            //无过渡========================================
            if (row["cScreen"].ToString() == "显示")
            {
                if (dt.Rows[0]["OutChannel"].ToString() != "")
                {
                    // Response.Redirect(url) ends the response here, so the later branches do not
                    // run on a successful redirect.
                    Response.Redirect(dt.Rows[0]["OutChannel"].ToString());//无过渡
                }
                else
                {
                    // With an empty OutChannel the error is written, but execution still falls
                    // through to the checks below.
                    Error("外部频道地址不存在");
                }
            }																		   //========================================无过渡

            // A bit column read through ToString gives "True" or "False", hence the string
            // comparison.
            if (row["cIsConnect"].ToString() == "True")//头部过渡
            {
                LbTitle.Text = HttpUtility.HtmlEncode(dt.Rows[0]["cName"].ToString());
                if (row["cConnect"].ToString().Trim() == "")
                {
                    LtConnect.Text = "继续浏览7根据您选择的左侧菜单选择";
                }
                else
                {
                    LtConnect.Text = dt.Rows[0]["cConnect"].ToString();
                }
                // Text sent with Response.Write during Load comes before the page's own rendered
                // markup.
                Response.Write(string.Concat(@" <link rel='stylesheet' href='Tips/Wtips_Template.css' type='text/css'> <div class='contentDiv'>", dt.Rows[0]["cConnect"].ToString(), "</div>"));
            }																		   //头部过渡结束

            if (row["cScreen"].ToString() == "显示频道列表")
            {
                NewListDivControl.Visible = true;
                LbTitle.Text = HttpUtility.HtmlEncode(dt.Rows[0]["cName"].ToString());
                Response.Write(string.Concat(@" <link rel='stylesheet' href='Tips/Wtips_Template.css' type='text/css'><div class='contentDiv'>", HttpUtility.HtmlEncode(dt.Rows[0]["cName"].ToString()), "</div>"));

                string strSql = "select * from SimpleNews where CHasNextChannel = 1 and CHasNextChannelID ='" + dt.Rows[0]["CId"].ToString() + "'";
                // This query uses the same filter and ordering as the page queries below, so its
                // row count matches the set being paged.
                string strSql2 = @"select * from SimpleNews where cScreen='显示' and cChannel = '" + dt.Rows[0]["CId"].ToString() + "' order by cIsTop desc,cIsShow desc,cId desc";

                DAL dal = new DAL();
                DAL dal2 = new DAL();

                dal.FillDataTable(strSql, "ChannelShow");
                dal2.FillDataTable(strSql2, "ChannelShow");

                int count = dal2.dt.Rows.Count;
                LbGbNo.Text = count.ToString();
                // Pages hold 20 rows each: 45 rows give Math.Ceiling(2.25) = 3 pages; 0 rows give
                // 0 pages and no links.
                int pageCount = Convert.ToInt32(Math.Ceiling(count / 20d));

                if (Request["page"] != null)
                {
                    // Request["page"] searches the query string, form, cookies and server
                    // variables; Convert.ToInt32 throws on non-numeric text.
                    int page = Convert.ToInt32(Request["page"]);
                    LbPage.Text = "";
                    for (int i = 1; i <= pageCount; i++)
                    {
                        string no = i.ToString();
                        // The current page's link is drawn in bold; the others are plain.
                        if (page == i)
                        {
                            LbPage.Text = LbPage.Text + " <a id='page" + no + "' href='ChannelShow.aspx?ChannelID=" + dt.Rows[0]["CId"].ToString() + "&page=" + no + "'><b>" + no + "</b></a>";
                        }
                        else
                        {
                            LbPage.Text = LbPage.Text + " <a id='page" + no + "' href='ChannelShow.aspx?ChannelID=" + dt.Rows[0]["CId"].ToString() + "&page=" + no + "'>" + no + "</a>";
                        }
                    }

                    // For page 3, skip is 40, so the query takes the top 20 rows whose cId is not
                    // among the first 40 under the same ordering. A page past the end returns no
                    // rows.
                    int skip = (page - 1) * 20;
                    int pageSize = 20;
                    string strSql3 = "select top " + pageSize + " * from SimpleNews where cScreen='显示' and cChannel = '" + dt.Rows[0]["CId"].ToString() + "' and cId not in (select top " + skip + " cId from SimpleNews where cScreen='显示' and cChannel = '" + dt.Rows[0]["CId"].ToString() + "' order by cIsTop desc,cIsShow desc,cId desc) order by cIsTop desc,cIsShow desc,cId desc";
                    // Page 1 has nothing to skip, so a plain top 20 replaces the nested query.
                    if (page == 1)
                    {
                        strSql3 = "select top 20 * from SimpleNews where cScreen='显示' and cChannel = '" + dt.Rows[0]["CId"].ToString() + "' order by cIsTop desc,cIsShow desc,cId desc";
                    }
                    DAL dal3 = new DAL();
                    dal3.FillDataTable(strSql3, "ChannelShow");

                    DataList1.DataSource = dal3.dt;
                    DataList1.DataBind();
                }
                else
                {
                    // With no page parameter, the first 20 rows are shown and no link is bolded.
                    DAL dal3 = new DAL();
                    dal3.FillDataTable("select top 20 * from SimpleNews where cScreen='显示' and cChannel = '" + dt.Rows[0]["CId"].ToString() + "' order by cIsTop desc,cIsShow desc,cId desc", "ChannelShow");
                    DataList1.DataSource = dal3.dt;
                    DataList1.DataBind();

                    LbPage.Text = "";
                    for (int i = 1; i <= pageCount; i++)
                    {
                        string no = i.ToString();
                        LbPage.Text = LbPage.Text + " <a id='page" + no + "' href='ChannelShow.aspx?ChannelID=" + dt.Rows[0]["CId"].ToString() + "&page=" + no + "'>" + no + "</a>";
                    }
                }

                // An empty channel replaces the connect text with a notice and hides the list
                // again.
                if (dal2.dt.Rows.Count < 1)
                {
                    LtConnect.Text = "该频道暂无信息";
                    NewListDivControl.Visible = false;
                }
            }
        }

        //错误信息==================
        private void Error(string e)
        {
            // Hiding the page stops its controls from rendering, so the written message is what
            // the client sees.
            this.Visible = false;
            Response.Write(e);
        }
        //错误信息==================

        /// <summary>
        /// 创建设计器时所需的方法
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            // Load is wired to Page_Load before base.OnInit runs, so the handler is in place for
            // the Load stage.
            InitializeComponent();
            base.OnInit(e);
        }



        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
