/*
 * Lets a signed-in administrator change their own password. Page_Load disables the submit button
 * when the IsDemo config value contains "yes". The submit handler looks for a row matching the
 * forms-authenticated name and the MD5 output of the old password, and only if one exists writes
 * the MD5 output of the new password. Outcomes and errors are shown through Msg.
 */
namespace InformationInquiringSystem.admin
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Web.Security;

	/// <summary>
	/// changepassword 的摘要说明。
	/// </summary>
	public class changepassword : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button btnSubmit;

		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox TBOriginalPass;
		protected System.Web.UI.WebControls.TextBox TBNew;
		protected System.Web.UI.WebControls.TextBox TBConfirm;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label LbDemoInfo;
		/// <summary>
		/// Created in the constructor and used only by the submit handler.
		/// </summary>
		DAL ai;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// IndexOf matches any value containing "yes", such as "yes" or "yesno", and turns on
			// demo mode.
			if(Sys.GetSysConfigCookie(this,"IsDemo").IndexOf("yes")!=-1)
			{
				btnSubmit.Enabled=false;
				LbDemoInfo.Text="在线演示系统不允许操作管理员的密码！";
			}
			// 在此处放置用户代码以初始化页面
		}
#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
			this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		public changepassword()
		{
			ai=new DAL();
		}
		private void btnSubmit_Click(object sender, System.EventArgs e)
		{
			// Stops here when the required or compare validators failed, so no query runs.
			if(!Page.IsValid)
				return;
			
			FormsIdentity id; 
			// The cast assumes forms authentication, and any other identity type throws here.
			id=(FormsIdentity)User.Identity; 
			string loginName = id.Name; 
			string password;
			password=new MySecurity().MD5(TBOriginalPass.Text);
			// Single quotes in the login name are doubled for the SQL literal, while the hash is
			// inserted unchanged.
			string strSQL="select * from iis_admin where admin='"+loginName.Replace("'","''")+"'"+" and password='"+password+"'";
			DataTable temptab=ai.getDataTable(strSQL,"iis_admin");
			// Zero rows means the name and old-password pair did not match.
			if(temptab.Rows.Count!=0)
			{
				MySecurity s=new MySecurity();
				password=s.MD5(TBNew.Text);
				strSQL="update iis_admin set password='"+password+"'"+" where admin='"+loginName.Replace("'","''")+"'";
				try
				{
					ai.ExecuteCmd(strSQL);
					Msg msg=new Msg(this);
					msg.Show("您的密码已成功重置！");
					// The logged detail shows asterisks in place of the new password.
					Sys.WriteLog(Sys.LOG_OP_OTHER,Sys.getAdminName(this),"重置密码",loginName+"新密码:"+"******",true,System.DateTime.Now);
				}
				catch(Exception er)
				{
					Msg msg=new Msg(this);
					msg.Show(er.Message);
				}
				finally
				{
					// Runs only on the update path, so the no-match branch never disposes these.
					ai.OleCmd.Dispose();
					ai.OleDbCon.Dispose();
				}
			}
			else
			{
				Msg msg=new Msg(this);
				msg.Show("原密码不正确!");
			}
		}
	}
}
