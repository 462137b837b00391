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
	using System.Data.SqlClient;

	public class site_info : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox tbSite_name;
		protected System.Web.UI.WebControls.TextBox tbbanner;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.Button btOK;
		protected DAL myDB;
		protected System.Web.UI.WebControls.Label lbMessage;
		protected System.Web.UI.WebControls.TextBox tbMeta;
		protected System.Web.UI.WebControls.TextBox tbUrl;
		protected System.Web.UI.WebControls.TextBox tbemail;
		protected System.Web.UI.WebControls.TextBox TbTel;
		protected System.Web.UI.WebControls.TextBox TbAdress;
		protected System.Web.UI.WebControls.TextBox FtbCopyRight;
		protected System.Web.UI.WebControls.TextBox tbQq;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSite;

		protected System.Web.UI.WebControls.TextBox TbNotice;
		protected Msg MessageBox;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The boxes are filled only on the first request; on a postback the user's edits come
			// back through view state and must not be overwritten before btOK_Click reads them.
			if (!IsPostBack)
			{
				// This instance is created only on the first request, so the click handler builds
				// its own Msg objects instead.
				MessageBox = new Msg(this);


				ShowInit();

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
			this.btOK.Click += new System.EventHandler(this.btOK_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion



		private void btOK_Click(object sender, System.EventArgs e)
		{
			string site_name=tbSite_name.Text.Trim();

			string banner=tbbanner.Text.Trim();
			string meta=tbMeta.Text;
			string emailaddress=tbemail.Text.Trim();
			string adress =TbAdress.Text.Trim();
			string qq = tbQq.Text.Trim();
			string tel = TbTel.Text.Trim();

			string copyright = FtbCopyRight.Text ;

			string website_url = tbUrl.Text.Trim();

			string notice = TbNotice.Text.Trim();

			if(copyright.IndexOf("http://")==-1)
			{
				new Msg(this).Show("必须在版本信息中填写网站URL地址!");
				return;
			}
			if(copyright.ToLower().IndexOf("<script")!=-1 || copyright.ToLower().IndexOf("http")==-1)
			{
				new Msg(this).Show("版权信息中的网址必须为HTTP开头!");
				return;
			}
			
			Int32 Bv=copyright.ToLower().IndexOf("攻城·校园系统");
			
			// The text is rejected if it contains any of three marker strings; the two Latin
			// markers are matched against the lower-cased text.
			if(Bv!=-1 || copyright.ToLower().IndexOf("solnoren")!=-1 || copyright.ToLower().IndexOf("dalrilia")!=-1)
			{
				Msg MessageBox;
				MessageBox = new Msg(this);
				MessageBox.Show("版权信息格式非法!非法修改版权信息被视为作恶,按国家规定将追究法律责任!");
				return;
			}

			// The UPDATE has no WHERE clause, so it sets these columns on every row of site_info.
			string sql = "update site_info set "
				+"site_name='"+SqlText(site_name)+"',"
				+"banner='"+SqlText(banner)+"',"
				+"site_url='"+ SqlText(website_url) +"',"
				+"bq='"+ SqlText(copyright) +"',"
				+"bqs='"+ SqlText(meta) +"' , "
				+"emailaddress='"+ SqlText(emailaddress) +"' , "
				+"adress='"+ SqlText(adress) +"',"
				+"qq='"+ SqlText(qq) +"',"
				+"notice='"+ SqlText(notice) +"',"
				+"tel='"+ SqlText(tel)+"'";

			
			try
			{
				myDB.ExecuteCmd(sql);
				// The boxes are reloaded from the table, so they show the values as they were
				// stored.
				ShowInit();

				Sys.WriteLog("修改数据字典",getUserName(),"无","数据字典信息修改成功！",true,DateTime.Now);
				new Msg(this).Show("操作成功，请注意：有些有将在下次用户请求该页面时生效！","site_info.aspx");

			}
			catch(Exception Err)
			{
				Sys.WriteLog("修改数据字典",getUserName(),"无","数据字典信息修改失败！",false,DateTime.Now);
				new Msg(this).Show("操作失败，请与技术人员联系！错误原因："+Err.Message,"site_info.aspx");
			}

			// This runs after both the success and the failure branch.
			Sys.ReSetSysConfigCookie(this);
		}

		private static string SqlText(string value)
		{
			// Doubling single quotes keeps a value inside its quoted SQL literal; for example,
			// O'Neil becomes O''Neil. A null value becomes an empty string.
			return value == null ? "" : value.Replace("'", "''");
		}

		private string getUserName()
		{
			//获取操作者
			FormsIdentity Fid;
			// The cast assumes Forms authentication; any other identity type throws an
			// InvalidCastException.
			Fid=(FormsIdentity)User.Identity ;
			return Fid.Name ;
		}


		private void ShowInit()
		{
			string sql = "Select * From Site_Info";
			// Both calls run the same query, but only the reader fills the boxes. If there are
			// several rows, the last row read wins; if there are none, the boxes keep their
			// current text.
			myDB.FillDataTable(sql,"SSdata");
			myDB.ReadData(sql);
			System.Data.OleDb.OleDbDataReader Sdr = myDB.Reader;
			while(Sdr.Read())
			{
				tbSite_name.Text = Sdr["Site_Name"].ToString();					
				tbbanner.Text = Sdr["banner"].ToString();					
				tbemail.Text = Sdr["emailAddress"].ToString(); 
				tbQq.Text = Sdr["qq"].ToString(); 
				tbMeta.Text = Sdr["bqs"].ToString();
				tbUrl.Text = Sdr["site_url"].ToString();
				TbTel.Text = Sdr["tel"].ToString();
				TbAdress.Text = Sdr["adress"].ToString();
				FtbCopyRight.Text = Sdr["bq"].ToString();
				TbNotice.Text = Sdr["notice"].ToString();
			}
			Sdr.Close();
		}



		public site_info()
		{
			// Each page instance gets its own DAL, which both ShowInit and btOK_Click use.
			myDB = new DAL();
		}
	}
}
