/*
 * On each load, fills a label with the HTML-encoded value that Sys.GetSysConfigCookie returns for
 * the key "ZhongXinMingCheng", and sets a hyperlink's display text and target. Page_Load runs only
 * because InitializeComponent, called from OnInit, attaches it to the page's Load event.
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
    public class Left : System.Web.UI.Page
    {
        protected HtmlGenericControl MenuTitle1;
        protected HtmlGenericControl MenuTitle2;
        protected HtmlGenericControl MenuTitle3;
        protected HtmlGenericControl MenuTitle4;
        protected HtmlGenericControl MenuSys;
        protected HtmlGenericControl MenuCMS;
        protected HtmlGenericControl MenuStu;
        protected HtmlGenericControl MenuConfig;
        protected HtmlGenericControl MenuCopyRight;
        protected System.Web.UI.WebControls.HyperLink HplClassText;
        protected System.Web.UI.WebControls.HyperLink HplInformationInquiringSystemText;
        protected System.Web.UI.WebControls.Label LbCopyDep;
        protected System.Web.UI.WebControls.HyperLink HlSysUrl;
        protected System.Web.UI.HtmlControls.HtmlGenericControl MenuTitle5;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Encoding makes characters such as < or & in the configured value show as text
            // instead of being parsed as markup.
            this.LbCopyDep.Text = HttpUtility.HtmlEncode(Sys.GetSysConfigCookie(this, "ZhongXinMingCheng"));
            // HyperLink.Text is rendered without HTML encoding, so the span tags in this string
            // reach the browser as real markup.
            this.HlSysUrl.Text = "<span style=\"FONT-SIZE: 9pt\">敬告:請以1024X768但解析度来瀏覧此系统</span><br /> \n<span style=\"FONT-SIZE: 9pt\">";
            HlSysUrl.NavigateUrl = "http://sp.schoolportal.example/portal/";
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Attaches Page_Load to Load before the base lifecycle continues; if this call were
        /// dropped, neither label nor link would be filled.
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
