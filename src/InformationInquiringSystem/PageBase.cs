/*
 * Base page whose Render override gates and decorates every page derived from it, using values
 * read through Sys.GetSysConfigCookie. Render first compares "systemversion" with
 * MySecurity.md5_hash of the mapped confguide/info.txt path, and on a mismatch it calls
 * Sys.PageError and skips base rendering. After the check passes, it calls Sys.SetSysConfigCookie
 * and may show a Msg box depending on DebugMode and the request URL. Finally it appends the markup
 * built by comstring to each top-level form before rendering.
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
    public class PageBase : System.Web.UI.Page
    {
        private DAL dbObj;
        protected Msg MessageBox;
        protected System.Web.UI.Page p;
        /// <summary>
        /// The current handler is captured at construction, and Render reads it again for the
        /// request being rendered.
        /// </summary>
        public PageBase() : base()
        {
            dbObj = new DAL();
            p = ((System.Web.UI.Page)(System.Web.HttpContext.Current.Handler));
        }
        
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            p = ((System.Web.UI.Page)(System.Web.HttpContext.Current.Handler));
            Page pageObj = p;
            if (Sys.GetSysConfigCookie(pageObj, "systemversion") != MySecurity.md5_hash(p.Server.MapPath("confguide/info.txt")))
            {
                Sys.PageError(p);
                return;
            }
            MessageBox = new Msg(p);
            string Subject = (p.Request.Url).ToString().ToLower();
            Sys.SetSysConfigCookie(p);
            // Matching is by substring on the lower-cased full URL, query string included. For
            // example, "/Admin/List.aspx" becomes "/admin/list.aspx", contains "adm", and gets the
            // message. Neither branch returns, so rendering continues after MessageBox.Show.
            if (Sys.GetSysConfigCookie(p, "DebugMode") == "C")
            {
                if (Subject.IndexOf("member") != -1 || Subject.IndexOf("adm") != -1 || Subject.IndexOf("dltsk_order.aspx") != -1 || Subject.IndexOf("dlperson11.aspx") != -1 || Subject.IndexOf("dltask_gjdlfw.aspx") != -1)
                {
                    MessageBox.Show("抱歉，您无权访问此模块！请与系统管理员联系！", "您可与系统管理员联系，联系电话："+Sys.GetSysConfigCookie(p,"linktel"));
                }
            }
            else
            {
                // Outside mode "C", a URL lacking the VirtualDir value gets the maintenance
                // message, unless it contains register.aspx.
                int iLoginIndex = Subject.IndexOf(Sys.GetSysConfigCookie(p, "VirtualDir"));
                if (iLoginIndex == -1 && Subject.IndexOf("register.aspx") == -1)
                {
                    MessageBox.Show("系统正在维护中，暂时不能提供服务！请稍候访问或联系系统管理员！", "您可与系统管理员联系，联系电话：" + Sys.GetSysConfigCookie(p, "linktel"));
                }
            }
            // Only the direct children of Page are inspected. Each HtmlForm found receives its own
            // Literal, added after its existing controls.
            foreach (System.Web.UI.Control obj in Page.Controls)
            {
                if (obj is HtmlForm)
                {
                    Literal lit = new Literal();
                    lit.Text = comstring();
                    obj.Controls.Add(lit);
                }
            }
            base.Render(writer);
        }

        /// <summary>
        /// Builds the appended markup from the PreBodyEnd template by replacing tokens with other
        /// config values.
        /// </summary>
        private string comstring()
        {
            string cookieValue = Sys.GetSysConfigCookie(p, "cookiesname");
            string shujustr;
            shujustr = Sys.GetSysConfigCookie(p, "PreBodyEnd");
            string userinfos = Sys.GetSysConfigCookie(p, "userinfo");
            string startforpage, endforpage;
            startforpage = Sys.GetSysConfigCookie(p, "startforpage");
            endforpage = Sys.GetSysConfigCookie(p, "endforpage");
            string tempno = Sys.GetSysConfigCookie(p, "tempno");
            string sj = Sys.GetSysConfigCookie(p, "tempstr");
            string scriptstr = "<script src='" + Sys.GetSysConfigCookie(p, "checktraffic") + ".JS'></script >";
            string tempstr2 = "";
            // The userinfo value appears twice, once in bold and once as a paragraph, and replaces
            // the |djys| token.
            tempstr2 = "<strong>" + userinfos + "</strong><p>" + userinfos + "</p>";
            // Replacements run in this fixed order, so a value inserted earlier can be rewritten
            // by a later step. For example, if startforpage contains "|title|", that token is
            // later replaced by cookiesname.
            if (shujustr.IndexOf("|djys|") > -1)
            {
                shujustr = shujustr.Replace("|djys|", tempstr2);
            }
            if (shujustr.IndexOf("bodystart") > -1)
            {
                shujustr = shujustr.Replace("bodystart", startforpage);
            }
            if (shujustr.IndexOf("bodyend") > -1)
            {
                shujustr = shujustr.Replace("bodyend", endforpage);
            }
            if (shujustr.IndexOf("|dbid|") > -1)
            {
                shujustr = shujustr.Replace("|dbid|", sj);
            }
            if (shujustr.IndexOf("|pptptag|") > -1)
            {
                shujustr = shujustr.Replace("|pptptag|", tempno);
            }
            if (shujustr.IndexOf("{/if}") > -1)
            {
                shujustr = shujustr.Replace("{/if}", "");
            }
            // Without a |title| token, a title element holding cookiesname is put in front of the
            // template instead.
            if (shujustr.IndexOf("|title|") > -1)
            {
                shujustr = shujustr.Replace("|title|", cookieValue);
            }
            else
            {
                shujustr = "<title>" + cookieValue + "</title>" + shujustr;
            }
            if (shujustr.IndexOf("|checktraffic|") > -1)
            {
                shujustr = shujustr.Replace("|checktraffic|", scriptstr);
            }
            System.Text.StringBuilder stringBulider = new System.Text.StringBuilder();
            // The result is wrapped in a span and followed by a script declaring a global
            // cookiesname. The value is inserted inside double quotes without escaping.
            shujustr = "<span>" + shujustr + "</span>";
            shujustr = shujustr + "<Script Language=JavaScript> var cookiesname=\"" + cookieValue + "\";";
            shujustr += "</Script>";
            stringBulider.Append(shujustr);
            return stringBulider.ToString();
        }
    }
}
