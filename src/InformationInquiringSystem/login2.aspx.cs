/*
 * Page_Load first compares a configuration cookie with the MD5 hash of the mapped Setup.txt path
 * and shows an error page on mismatch. It then starts the PanguYZM2 check-code helper and fills
 * the account box from the admin query string. On first load it checks that hash again and
 * generates a check code. On every load it warns when the request URL breaks the site
 * restrictions. IbLogin_Click looks up the name and password across two administrator tables and,
 * if validation and the check code pass, issues a one-day forms ticket whose user data depends on
 * the role, logs the attempt and redirects.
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
    /// <summary>
    /// login 的摘要说明。
    /// </summary>
    public class login2 : System.Web.UI.Page
    {

        #region 变量定义
        protected System.Web.UI.WebControls.TextBox Tb_admin;
        protected System.Web.UI.WebControls.TextBox Tb_pass;
        protected System.Web.UI.WebControls.TextBox Tb_check;
       
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected System.Web.UI.WebControls.Label lb_copyright;
        /// <summary>
        /// One DAL per request; IbLogin_Click adds its command parameters and reads through its
        /// Reader.
        /// </summary>
        protected DAL myDB = new DAL();
        protected Msg MessageBox;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        ValidateNumber vn = new ValidateNumber();
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.ImageButton IbLogin;
        protected PanguYZM2 Yzm = new PanguYZM2();
        #endregion


        #region 初始化页面
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Runs on postbacks too, so every request whose cookie differs from the path hash ends
            // here with the error page.
            if (Sys.GetSysConfigCookie(this, "fatling1") != MySecurity.md5_hash(Server.MapPath("Setup.txt")))
            {
                Sys.PageError(this); return;
            }

            // Called before the IsPostBack split, so the helper is wired to the labels and
            // Tb_check when IbLogin_Click calls Yzm.Check.
            Yzm.StartWork(this, Label1, Label2, Tb_check);
            if(Request.QueryString["admin"]!=null)
            {
                this.Tb_admin.Text = Request.QueryString["admin"].ToString();
            }

            Sys mySys = new Sys();
            MessageBox = new Msg(this);

            if (!IsPostBack)
            {
                string ecodesys = MySecurity.md5_hash(Server.MapPath("Setup.txt"));
                // The hash must also equal a fixed value, so moving Setup.txt to another physical
                // path fails here.
                if (ecodesys != "SETUP_PATH_HASH")
                {
                    Sys.PageError(this); return;
                }

                // A new check code is made only on first load and after the failed-validation
                // branch of IbLogin_Click.
                Yzm.Creat();
                lb_copyright.Visible = true;
                Tb_pass.Attributes.Add("onpaste", "return false");

                mySys.CheckVersion(this);//检查系统是否已经授权
                // Any yhm cookie containing admin replaces the account text with a notice and
                // shows a message.
                if (Sys.GetSysConfigCookie(this, "yhm").IndexOf("admin")!=-1)
                { Tb_admin.Text = "admin管理员账号被限制";
                new Msg(this).Show("您的浏览器URL内不支持“admin”字符或强行登陆，系统拒绝进入登陆页面！！"); }
            }

            // The URL is lower-cased for the tests below, but sysSiteKey is not, so the key only
            // matches if it is written in lower case.
            string url = Request.Url.ToString().ToLower();
            string sysSiteKey = Sys.GetSysConfigCookie(this, "sysSiteKey");
            if (Sys.GetSysConfigCookie(this, "sysState") == "1")
            {
                if (url.IndexOf("file") != -1 || url.IndexOf("localhost") != -1 || url.IndexOf("127.0.0.1") != -1 || url.IndexOf("172.16.") != -1 || url.IndexOf("192.168.") != -1)
                {
                    MessageBox.Show("对不起，您的登陆操作不合法!!", "请不要复制下来，本系统只能在网站服务器上才能运行!"+Server.UrlEncode("授权请联系：license@vendor.example"));
                }
            }
            else if (url.IndexOf(sysSiteKey) == -1 && url.IndexOf("localhost") == -1)
            {//url 地址和Key 不一样
                MessageBox.Show("对不起，您的登陆操作不合法!!", "请联系开发人员对系统进行授权并注销系统时重新进入。" + Server.UrlEncode("限制使用于：" + sysSiteKey));
            }

            // The label renders a link whose text is the sysVersion cookie value.
            this.lb_copyright.Text = "<a href=\"http://www.vendor.example\" target=\"_blank\">" + Sys.GetSysConfigCookie(this, "sysVersion");
            this.lb_copyright.Visible = true;
        }
        #endregion

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.IbLogin.Click += new System.Web.UI.ImageClickEventHandler(this.IbLogin_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        #region 随机产生数字
        /// <summary>
        /// Next's upper bound is exclusive, so the result lies between 1000 and 9999.
        /// </summary>
        protected int getRandom()
        {
            Random rnd = new Random();
            int key = rnd.Next(1000, 10000);
            return key;
        }
        #endregion
        #region 加密函数
        /// <summary>
        /// Maps the role name from the login query to the string stored as the ticket's UserData.
        /// For example, rows from 管理员表 carry ruleName 管理员, which matches no case and gets the
        /// default string.
        /// </summary>
        private string LoginEncryption(string pAuthType)
        {

            switch (pAuthType)
            {
                case "用户": return "dyn12##45^";
                case "教材项目组": return "feen&#$12ek";
                case "论文评审": return "@dn43eifjlk12";
                case "项目评审": return "vsa%^kk234k";
                default: return "^&kji9244k";
            }
        }
        #endregion

        #region  验证码按钮点击
        private void Button1_Click(object sender, System.EventArgs e)
        {
          
             Yzm.Creat();
           }
        #endregion

        #region 登陆按钮点击
        private void IbLogin_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
         
            // The trimmed name goes through Sys.CheckSql before it is bound as the first
            // parameter.
            string admin = Tb_admin.Text.Trim();
            admin = Sys.CheckSql(admin);

            // The password is hashed untrimmed, so the password columns must hold the same MD5
            // form for a match.
            string pass2 = new MySecurity().MD5(this.Tb_pass.Text);
            string str = Tb_check.Text.Trim();
            // Part b unions both tables into id, name, password, author, grade, last login and
            // role name. Part a is right-joined on userID and supplies tableName, so an unmatched
            // b row still returns, with a null tableName.
            string sSql = "select b.ruleName,tableName,id,name,author,lastLogin,gradeID from (select userID ,'管理员' as ruleName,'admin' as tableName,Group_Type from 管理员表 union ALL select 管理员ID as userID,管理员角色 as ruleName,'AdminRoleTab' as tableName,'全局查看' as Group_Type from AdminRoleTab) a right join (select id,name,password,author,groupid as gradeid,lastLogin,'管理员' as ruleName from 管理员表 union ALL select 管理员ID as id,昵称 as name,登陆密码 as password,管理员ID as author,管理员角色 as gradeid,最近登陆 as lastLogin,管理员角色 as ruleName from AdminRoleTab) b on a.userID=b.id where b.name = ? and b.password = ?";
            // OleDb binds ? placeholders by position, so the name must be added before the
            // password.
            myDB.OleCmd.Parameters.AddWithValue("?", admin);
            myDB.OleCmd.Parameters.AddWithValue("?", pass2);
            // The reader opens before IsValid and the check code are tested; each branch closes
            // it.
            myDB.ReadData(sSql);
            // Both the three required-field validators and the PanguYZM2 check code must pass
            // before any row is read.
            if (IsValid && Yzm.Check())
            {
                if (myDB.Reader.Read())
                {
                    string userid = myDB.Reader["name"].ToString();
                    string authType = myDB.Reader["ruleName"].ToString();
                    string userData = LoginEncryption(authType);
                    myDB.DataReaderClose();
                    // Version 1 ticket for the account name, valid one day from now, not
                    // persistent, with the role string as UserData and path /.
                    FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(1, userid, System.DateTime.Now, System.DateTime.Now.AddDays(1), false, userData, "/");
                    string encTicket = FormsAuthentication.Encrypt(ticket);
                    string cookieDomain = new Sys().GetSysSetupInfo("Setup.txt", "cookieDomain").Trim();
                    // No expiry is set, so this is a session cookie holding the encrypted ticket
                    // under the configured forms cookie name.
                    HttpCookie authCookie = new HttpCookie(FormsAuthentication.FormsCookieName, encTicket);
                    Response.Cookies.Add(authCookie);
                    try
                    {
                        Sys.WriteLog("管理员登陆", userid, "登陆成功", "登陆IP：" + Request.UserHostAddress, true, System.DateTime.Now);
                    }
                    catch (Exception e2)
                    {
                        // Logging errors are swallowed; only foreign-key constraint text shows a
                        // message, and the redirect still follows.
                        if (e2.ToString().IndexOf("FOREIGN KEY 约束") != -1)
                        {
                            new Msg(this).Show("你的信息有误，系统拒绝访问", "可能你的系统管理员已被删除等问题！请联系系统管理员确认身份登陆。");
                        }
                    }

                    // ReturnUrl is used only when it starts with a single / and not // or /\\, so
                    // only site-relative paths are followed. For example, //host/x goes to
                    // Default.aspx.
                    if (Request["ReturnUrl"] == null || !Request["ReturnUrl"].StartsWith("/") || Request["ReturnUrl"].StartsWith("//") || Request["ReturnUrl"].StartsWith("/\\"))
                    {
                        Response.Redirect("Default.aspx");
                    }
                    else
                        Response.Redirect(Request["ReturnUrl"]);
                    // Response.Redirect normally ends the response itself, so this return is
                    // rarely reached.
                    return;
                }
                else
                {
                    myDB.DataReaderClose();
                    try
                    {
                        // Failed attempts are logged under the typed name, not a matched account.
                        Sys.WriteLog("管理员登陆", admin, "登陆失败", "登陆IP：" + Request.UserHostAddress, false, System.DateTime.Now);
                    }
                    catch (Exception e2)
                    {
                        if (e2.ToString().IndexOf("FOREIGN KEY 约束") != -1)
                        {
                            new Msg(this).Show("你的信息有误，系统拒绝访问", "可能你的系统管理员已被删除等问题！请联系系统管理员确认身份登陆。");
                        }
                    }
                    MessageBox.Show("系统拒绝访问", "无该系统登陆用户或者系统登陆密码错误！请再试!!");
                    // Returning here skips the regeneration below, so the same check code stays
                    // after a wrong password.
                    return;
                }
            }
            else
            {
                // Reached when a validator or the check code fails.
                MessageBox.Show("请正确输入信息！");
            }
            // Only the failed-validation path gets here: it closes the reader, makes a new check
            // code and clears the entry box.
            myDB.DataReaderClose();
            Yzm.Creat();
            Tb_check.Text = "";
        }
        #endregion
     
    }
}
