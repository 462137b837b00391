/*
 * Writes a centred banner table straight into the response from Page_Load and hides the page's own
 * controls. The heading depends on Sys.CheckAdminUserLevel: level 1 gets the configured centre
 * name with the platform title, and every other level gets the same title with a data-query-user
 * suffix. Both branches open the same div, table, tbody and first row. Shared code then adds a
 * greeting row with the encoded user name and closes the tags, so any new branch must open that
 * same structure.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace InformationInquiringSystem.administrator
{
    public class main : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl GuanFangSysInfo;

        /// <summary>
        /// This instance is used for the level check, while configuration values are read through
        /// the static Sys.GetSysConfigCookie.
        /// </summary>
        Sys s = new Sys();
        protected DAL myDB = new DAL();
        protected DAL myDB2 = new DAL();
        protected DAL myDB3 = new DAL();
        protected System.Web.UI.WebControls.Label LbSysE;
        protected System.Web.UI.WebControls.Label LbTime;
        protected System.Web.UI.WebControls.Label LbName;
        protected System.Web.UI.WebControls.HyperLink Hl;
        protected System.Web.UI.WebControls.Label LbUrl;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // A hidden page skips rendering the markup declared in the .aspx, so only the
            // Response.Write output below is shown.
            this.Visible = false;

            // Only an exact value of 1 takes this heading; 0, 2 or any other value falls to the
            // else branch.
            if (s.CheckAdminUserLevel() == 1)
            {
                Response.Write("<div align=\"center\">");
                Response.Write("<table class=\"Tableline1\" width=\"760px\" cellspacing=\"1\" border=\"0\" align=\"center\" >");
                Response.Write("<tbody>");
                Response.Write("<tr>");
                Response.Write("<th colspan=4 height=\"50\" bgcolor=\"#ffffff\" align=\"center\" >");
                Response.Write("<font size=\"5\" color=\"#336666\"><strong>");
                // The configured name is encoded before it is concatenated into raw HTML, because
                // Response.Write adds no escaping.
                Response.Write(HttpUtility.HtmlEncode(Sys.GetSysConfigCookie(this, "ZhongXinMingCheng")) + "问询平台");
                Response.Write("</strong></font>");
                Response.Write("</th>");
                Response.Write("</tr>");
            }
            else
            {
                Response.Write("<div align=\"center\">");
                Response.Write("<table class=\"Tableline1\" width=\"760px\" cellspacing=\"1\" border=\"0\" align=\"center\" >");
                Response.Write("<tbody>");
                Response.Write("<tr>");
                Response.Write("<th colspan=4 height=\"50\" bgcolor=\"#ffffff\" align=\"center\" >");
                Response.Write("<font size=\"5\" color=\"#336666\"><strong>");
                Response.Write(HttpUtility.HtmlEncode(Sys.GetSysConfigCookie(this, "ZhongXinMingCheng")) + "问询平台(数据查询用户)");
                Response.Write("</strong></font>");
                Response.Write("</th>");
                Response.Write("</tr>");
            }
            // This row is written for both levels and depends on the table each branch opened
            // above it.
            Response.Write("<tr class=\"TrBg4\" height=\"25px\">");
            Response.Write("<th width=\"20%\" align=\"center\">欢迎您</th>");
            Response.Write("<th width=\"15%\"></th>");
            // The user name is encoded for the same reason as the centre name, since it is written
            // into the cell markup unescaped otherwise.
            Response.Write("<th width=\"65%\">" + HttpUtility.HtmlEncode(Sys.GetSysConfigCookie(this, "UserName")) + "，您当前使用的“数字化校园评教管理系统”的版本是：V8.0</th>");
            Response.Write("</tr>");

            // Closes tbody, table and div in reverse order of opening, matching the structure both
            // branches began.
            Response.Write("</tbody>");
            Response.Write("</table>");
            Response.Write("</div>");
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Wires Page_Load to Load; without it, no banner would be written.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion


    }
}
