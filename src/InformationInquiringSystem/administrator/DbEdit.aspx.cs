/*
 * Lets an administrator type a SQL statement and run it against the database. On each load,
 * Page_Load registers a client variable i_confirm and a confirming onclick on the button, then
 * disables the input unless the user holds SUPER_ADMIN_POWER with no lock marker, or when a demo
 * marker is set. OnInit wires the handlers, and BtnCmdSql_Click executes the trimmed text through
 * DAL, logs it and reports the outcome.
 */
namespace InformationInquiringSystem.administrator
{
    using System;
    using System.Web;
    using System.Web.UI.WebControls;

    public class DbEdit : System.Web.UI.Page
    {



        protected System.Web.UI.WebControls.Button BtnCmdSql;
        protected System.Web.UI.WebControls.TextBox TbSqlStr;

        private void Page_Load(object sender, System.EventArgs e) {
            System.Text.StringBuilder jsBuilder;
            string scriptStr;
            jsBuilder = new System.Text.StringBuilder ();
            jsBuilder.Append ("<script language=\"javascript\">");
            jsBuilder.Append ("\r\n");
            jsBuilder.Append ("var i_confirm=\'n\';");
            jsBuilder.Append ("</script>");
            scriptStr = jsBuilder.ToString ();
            // The key check registers the script block once per page, so i_confirm is declared
            // only once.
            if (!base .IsClientScriptBlockRegistered ("BtnCmdSqlOnclick")) {
                RegisterClientScriptBlock ("BtnCmdSqlOnclick", scriptStr);
            }
            // The prompt appears only while i_confirm is 'n', and returning false from the handler
            // cancels the postback.
            BtnCmdSql.Attributes.Add ("onclick", "if(i_confirm==\'n\'){saveEvent();document.forms.result.BtnCmdSql.focus();if(!confirm(\"要执行此SQL语句吗？\"))return false;}");

            // Failing either test, a lower power or the lock marker in the config cookie, locks
            // the editor.
            if (Sys.FindPower (this) != "SUPER_ADMIN_POWER"
                || Sys.GetSysConfigCookie (this, "SYS_CONFIG_KEY").IndexOf ("SYS_CONFIG_LOCK") != -1) {
                BtnCmdSql.Enabled = false;
                TbSqlStr.Enabled = false;
                TbSqlStr.ReadOnly = true;
                TbSqlStr.Text = "NO_PERMISSION_TEXT";
            }

            // This check stands apart from the power test, so demo mode disables the controls even
            // for a super administrator.
            if (Sys.GetSysConfigCookie (this, "SYS_DEMO_KEY").IndexOf ("SYS_DEMO_FLAG") != -1) {
                BtnCmdSql.Enabled = false;
                TbSqlStr.Enabled = false;
                Response.Write ("DEMO_MODE_MESSAGE");
            }
		}

        protected override void OnInit(System.EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.BtnCmdSql.Click += new System.EventHandler(this.BtnCmdSql_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        private void BtnCmdSql_Click(object sender, System.EventArgs e)
        {
            // Load runs before Click, so Enabled reflects this request's permission checks.
            if (!BtnCmdSql.Enabled)
                return;
            string strSql = TbSqlStr.Text.Trim();
            DAL dbo = new DAL();
            try
            {
                dbo.ExecuteCmd(strSql);
                // The log entry is written only after ExecuteCmd returns, so a failed statement is
                // never logged.
                Sys.WriteLog("增删改数据库", Sys.getAdminName(this), "", Sys.TrueSql(TbSqlStr.Text), true, System.DateTime.Now);
                new Msg(this).Show("执行成功！");
            }
            catch (Exception ex)
            {
                new Msg(this).Show(ex.Message);
            }
        }

    }
}
