/*
 * Fills a literal with values read through Sys.GetSysConfigCookie for the logged-in member, and
 * reveals a "tdtggRight" control on the hosting page if one exists. OnInit attaches Page_Load to
 * Load, so this runs on every load of the control.
 */
using System;
using System.Web;
using System.Web.UI;

namespace InformationInquiringSystem
{
    public class meta : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.Literal Literal1;
        private DAL dz = new DAL();
        private void Page_Load(object sender, EventArgs e)
        {
            string MemberName = Sys.GetSysConfigCookie(Page, "MemberName");
            string SystemId = Sys.GetSysConfigCookie(this.Page, "ID_GLXT");
            // Member name and system id are joined with nothing between them; for example, "ann"
            // and "7" give "ann7".
            string MemberSystem = MemberName + "" + SystemId;
            string CookieValue = Sys.GetSysConfigCookie(this.Page, "");
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(Environment.NewLine);
            sb.Append("" + MemberSystem + "");
            sb.Append(Environment.NewLine);
            sb.Append("");
            sb.Append(Environment.NewLine);
            sb.Append("");
            sb.Append(Environment.NewLine);
            sb.Append("" + MemberName + "");
            sb.Append(Environment.NewLine);
            sb.Append("" + CookieValue + "");
            sb.Append(Environment.NewLine);
            // The assembled text is HTML-decoded before display, so encoded entities in the cookie
            // values render as their characters.
            Literal1.Text = Server.HtmlDecode(sb.ToString());
            // Looks on the page handling the current request, not inside this control, so the
            // control can reveal an element outside itself.
            Page page = (Page)HttpContext.Current.Handler;
            if (page.FindControl("tdtggRight") != null)
            {
                System.Web.UI.Control tggRight = page.FindControl("tdtggRight");
                tggRight.Visible = true;
            }
        }

        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
