/*
 * Header frame page that fills three labels on the first request. It shows the signed-in admin's
 * name from the Forms identity, the role text kept in the ticket's UserData, and a system name and
 * update time read from the site config cookie through Sys.GetSysConfigCookie.
 */
namespace InformationInquiringSystem.administrator
{
	using System;
	using System.Security.Principal;
	using System.Web;
	using System.Web.Security;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;

	public class top : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label LbAdminName;
		protected System.Web.UI.WebControls.Label LbAdminRole;
		protected System.Web.UI.WebControls.Label LbSysName;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				FormsIdentity Fid;

				// The cast requires Forms authentication; any other identity type throws here.
				Fid = (FormsIdentity)User.Identity ;
				FormsAuthenticationTicket Ticket=Fid.Ticket;
				LbAdminName.Text =Fid.Name ;
				// UserData is shown exactly as it was stored when the ticket was issued.
				LbAdminRole.Text = Ticket.UserData;
				// Both cookie keys are passed unchanged to Sys.GetSysConfigCookie, and its results
				// are joined with the fixed label text.
				LbSysName.Text =Sys.GetSysConfigCookie(this,"将您编写的本系统的名称读入cookies")+"(最后更新时间:"+Sys.GetSysConfigCookie(this,"将您编写的何时更新的时间戳读入cookies");
				
				
			}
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
