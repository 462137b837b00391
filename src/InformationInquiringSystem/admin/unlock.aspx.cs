/*
 * Registration page that shows the contact details stored in Site_Info and lets an admin save the
 * name, phone, email and address back with one UPDATE. Page_Load fills the boxes only on the first
 * request. On every request it also reads the SN config cookie value. If that value contains 过期,
 * the page hides the serial box, shows BtnGm and disables submit. Both BtnGm and BtnBack redirect
 * to register.aspx.
 */
namespace InformationInquiringSystem.admin
{
	using System;
	using System.Security.Principal;
	using System.Web;
	using System.Web.Security;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using System.Data.OleDb;

	public class sys_unlock : System.Web.UI.Page
	{
		protected DAL myDB;
		protected System.Web.UI.WebControls.TextBox tbDeName;
		protected System.Web.UI.WebControls.TextBox tbPhone;
		protected System.Web.UI.WebControls.RequiredFieldValidator RfvTel;
		protected System.Web.UI.WebControls.TextBox tbEmail;
		protected System.Web.UI.WebControls.RequiredFieldValidator RfvEmail;
		protected System.Web.UI.WebControls.RegularExpressionValidator RevEmail;
		protected System.Web.UI.WebControls.TextBox tbAddress;
		protected System.Web.UI.WebControls.TextBox tbSN;
		protected System.Web.UI.WebControls.Button btnSubmit;
		protected System.Web.UI.WebControls.Button BtnGm;
		private MySecurity ms;
		protected System.Web.UI.WebControls.Button BtnBack;
		Sys Sys1 = new Sys();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
				ShowInit();

			// This is evaluated on postbacks too, so the visibility of these controls is
			// recomputed on every request.
			bool T1 = (Sys.GetSysConfigCookie(this,"SN").IndexOf("过期")!=-1);
			this.tbSN.Visible = !T1;
			this.BtnGm.Visible = T1;
			this.btnSubmit.Enabled = !T1;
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
			this.BtnGm.Click += new System.EventHandler(this.BtnGm_Click);
			this.BtnBack.Click += new System.EventHandler(this.BtnBack_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnSubmit_Click(object sender, System.EventArgs e)
		{
			String dname =tbDeName.Text.Trim();
			String telephone = tbPhone.Text.Trim();
			String email = tbEmail.Text.Trim();
			String address = tbAddress.Text.Trim();
			String msn = tbSN.Text.Trim();

			// There is no WHERE clause, so every row of Site_Info receives these four values, each
			// escaped by SqlText.
			string szlsql = "update Site_Info set dName = '"+ SqlText(dname) + "',"
				+"telephone='"+ SqlText(telephone) + "',"
				+"email = '" + SqlText(email) + "' ,"
				+"ConnAddress = '" + SqlText(address) +"'";


			// This local DAL hides the myDB field for the rest of the handler.
			DAL myDB = new DAL();

			try
			{

				myDB.ExecuteCmd(szlsql);
				// The config cookie is reset only after a successful update; the failure branch
				// only shows the error message.
				Sys.ReSetSysConfigCookie(this);
				Msg MessageBox = new Msg(this);
				MessageBox.Show("注册信息提交成功,感谢您的使用!");
			}
			catch(Exception Error)
			{
				
				Msg MessageBox = new Msg(this);
				MessageBox.Show("注册信息提交失败,请与技术员联系!错误:"+Error.Message);
			}
		}

		private static string SqlText(string value)
		{
			// This doubles single quotes in the same way as the site settings page, and a null
			// value becomes an empty string.
			return value == null ? "" : value.Replace("'", "''");
		}

		private void ShowInit()
		{
			string sql = "select * from Site_Info ";
			// If there are several rows, the last one read wins. The serial box is always cleared,
			// so it is never pre-filled.
			myDB.FillDataTable(sql,"新地址排序");
			myDB.ReadData(sql);
			OleDbDataReader MyData = myDB.Reader;
			while(MyData.Read())
			{
				tbDeName.Text = MyData["DName"].ToString();
				tbPhone.Text = MyData["Telephone"].ToString();
				tbEmail.Text = MyData["Email"].ToString();
				tbAddress.Text = MyData["ConnAddress"].ToString();
				tbSN.Text = ""; 
			}
			MyData.Close();

		}

		private void BtnGm_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("register.aspx");
		}

		private void BtnBack_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("register.aspx");
		}



		public sys_unlock()
		{
			// Each page instance gets its own DAL, which ShowInit uses.
			myDB = new DAL();
			ms = new MySecurity();
		}
	}
}
