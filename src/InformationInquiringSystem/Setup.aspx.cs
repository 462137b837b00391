/*
 * One-time setup page: clicking the button stores the trimmed text-box value as pi_user of the
 * PSN_Admin row with id 1, resets the system config cookie and renames this page's file to
 * setup.COMed, then shows a message for each outcome.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace InformationInquiringSystem
{
	public class Setup : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button BtnTj;
		protected System.Web.UI.WebControls.TextBox TbSn;


		private void Page_Load(object sender, System.EventArgs e)
		{
		}
		
			
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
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
			BtnTj.Click += new System.EventHandler(this.BtnTj_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		private void BtnTj_Click(object sender, System.EventArgs e)
		{
			DAL dao = new DAL();
			// Doubling single quotes keeps a value like O'Neil inside the SQL literal as O''Neil.
			string cmd = "update PSN_Admin set pi_user='" + TbSn.Text.Trim().Replace("'", "''") + "'  where id=1 ";
			try
			{
				dao.ExecuteCmd(cmd);
				// Reached only when the update did not throw.
				Sys.ReSetSysConfigCookie(this);
				// Rename failures are caught separately because the database change has already
				// been applied.
				try
				{
					System.IO.File.Move(Server.MapPath("../") + "InformationInquiringSystem/Setup.aspx", Server.MapPath("../") + "InformationInquiringSystem/setup.COMed");//设置完毕后，将Setup.aspx另存为其他文件
					new Msg(this).Show("功能设置成功","Login.aspx");
				}
				catch
				{
					new Msg(this).Show("功能设置失败，请手动将Setup.aspx另存为其他文件","AdLogin.aspx");
				}
			}
			catch (Exception exp)
			{
				// Catches failures from the update and from the cookie reset.
				new Msg(this).Show("功能设置失败，请检查说明文件！" + exp.Message,"AdLogin.aspx");
			}
		}
	}
}
