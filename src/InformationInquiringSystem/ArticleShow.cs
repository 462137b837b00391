/*
 * Shows one item from Item_Index picked by the "id" query string. On the first request it loads
 * the row and redirects if the row has a url. Otherwise it fills the content, author, date and
 * subtitle controls, sets the heading and writes a title tag. A missing id, or no matching row,
 * hides the page and writes "param" instead.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace InformationInquiringSystem
{
    public class ArticleShow : PageBase
    {
        protected System.Web.UI.WebControls.Label LbTitle;
        protected System.Web.UI.WebControls.Literal LtConnect;
        protected System.Web.UI.WebControls.Label LbATitle;

        protected System.Web.UI.WebControls.Label LbAa;

        protected System.Web.UI.WebControls.Label LbNotice;
        protected System.Web.UI.WebControls.Label Lbat;
        protected System.Web.UI.HtmlControls.HtmlGenericControl d;


        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Everything happens on the first request only; postbacks keep whatever state the controls
        /// restore.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                if (Request.QueryString["id"] != null)
                {
                    // The raw id goes through Sys.CheckSql here, and LoaderItem then converts it
                    // with Convert.ToInt32, which throws on non-numeric text.
                    string strid = Sys.CheckSql(Request.QueryString["id"]);
                    LoaderItem(strid);
                    Sys.SetNotice(this, LbNotice);
                }
                else
                {
                    SetErr("param");
                }
            }
        }

        /// <summary>
        /// Only rows with both CommendStart=1 and Recommend=1 qualify, so an existing but unflagged
        /// id is treated like a bad parameter.
        /// </summary>
        private void LoaderItem(string strid)
        {
            string sqlIndex = "select * from Item_Index where CommendStart=1 and Recommend=1 and id =" + Convert.ToInt32(strid);
            DAL dal_1 = new DAL();
            dal_1.FillDataTable(sqlIndex, "default");
            if (dal_1.dt.Rows.Count < 1)
            {
                SetErr("param");
                return;
            }
            else
            {
                // A non-blank url turns the item into a link. The return keeps the rest of the
                // fields from being bound if execution continues after the redirect.
                if (dal_1.dt.Rows[0]["url"].ToString().Trim() != "")
                {
                    Response.Redirect(dal_1.dt.Rows[0]["url"].ToString());
                    return;
                }

                //Content 
                LtConnect.Text = dal_1.dt.Rows[0]["Content"].ToString();

                //AUTHOR
                LbAa.Text = dal_1.dt.Rows[0]["Author"].ToString();

                // DateTime.Parse uses the current culture and throws if PostTime cannot be parsed.
                DateTime dt = DateTime.Parse(dal_1.dt.Rows[0]["PostTime"].ToString());
                Lbat.Text = dt.ToShortDateString();

                LbATitle.Text = dal_1.dt.Rows[0]["ATitle"].ToString();

                // A search visit gets a fixed heading. Otherwise the heading comes from the item's
                // ClassID, and it is left unchanged when no class row matches.
                if (Request.QueryString["type"] == "search")
                {
                    LbTitle.Text = "搜索结果";
                }
                else
                {
                    string sqlClass = "select ClassName from Item_Class where id=" + dal_1.dt.Rows[0]["ClassID"].ToString();
                    DAL dal_2 = new DAL();
                    dal_2.FillDataTable(sqlClass, "default");
                    if (dal_2.dt.Rows.Count > 0)
                        LbTitle.Text = dal_2.dt.Rows[0][0].ToString();
                }

                // The title tag is written directly to the response, combining the heading with
                // the row's Title column.
                Response.Write("<title>" + LbTitle.Text + " - " + dal_1.dt.Rows[0]["Title"].ToString() + "</title>");
            }
        }


        /// <summary>
        /// Hiding the page stops its controls from rendering, so only the who text reaches the
        /// client.
        /// </summary>
        private void SetErr(String who)
        {
            this.Visible = false;
            Response.Write(who);
        }
        /// <summary>
        /// Wiring Page_Load here attaches it before the load phase runs.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
    }
}
