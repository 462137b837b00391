/*
 * Serves a guestbook page that lists public, non-deleted GuestBook rows ten per page and also
 * accepts new entries. Page_Load starts Yzm on every request, then either hides the list (any act
 * other than browse) or binds it through BindData on first load. On a postback, BtnLiuYan_Click
 * runs after Page_Load, checks Yzm and inserts the entry through DAL.
 */
namespace InformationInquiringSystem
{
	using System;
	using System.Web.UI.WebControls;


	/// <summary>
	/// Gbook 的摘要说明。
	/// </summary>
	public class Gbook : InformationInquiringSystem.PageBase
	{
		protected System.Web.UI.WebControls.Label LbTitle;
		protected System.Web.UI.WebControls.CheckBox CbQqh;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.TextBox TbNc;
		protected System.Web.UI.WebControls.TextBox TbLxfs;
		protected System.Web.UI.WebControls.TextBox TbTitle;
		protected System.Web.UI.WebControls.Repeater Repeater1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.Image headIco;
		protected System.Web.UI.WebControls.HyperLink HlCkly;
		protected System.Web.UI.WebControls.HyperLink HlWrite;
		protected System.Web.UI.HtmlControls.HtmlGenericControl WriteDiv;
		protected System.Web.UI.HtmlControls.HtmlGenericControl ViewDiv;
		protected System.Web.UI.HtmlControls.HtmlSelect selectHead;
		protected System.Web.UI.WebControls.Button BtnGoto;
		protected System.Web.UI.WebControls.Label LbGbNo;
		protected System.Web.UI.WebControls.TextBox tbyz;
		protected System.Web.UI.WebControls.Label LbYz1;
		protected System.Web.UI.WebControls.Label LbYz2;
		protected System.Web.UI.HtmlControls.HtmlGenericControl d;
		protected System.Web.UI.WebControls.TextBox TbNr;
		protected System.Web.UI.WebControls.Label LbPage;
		protected System.Web.UI.WebControls.Label LbNotice;
		protected System.Web.UI.WebControls.Button BtnLiuYan;
		/// <summary>
		/// Each page instance gets its own Yzm, and Page_Load calls StartWork on it before any
		/// Check or Creat call.
		/// </summary>
		protected PanguYZM2 Yzm=new PanguYZM2();

		private void Page_Load(object sender, System.EventArgs e)
		{
			Yzm.StartWork(this,LbYz1,LbYz2,tbyz);

			Sys.SetNotice(this,LbNotice);

			// A missing act or act=browse selects the list view; any other value shows only the
			// form, and that branch also runs on postbacks.
			if(Request.QueryString["act"]!=null && Request.QueryString["act"]!="browse")
			{
				ViewDiv.Visible=false;
			}
			else
			{
				// In list mode a postback returns here, so the WriteDiv class and Yzm.Creat below
				// are skipped.
				if(IsPostBack)
					return;

				ViewDiv.Visible=true;
				BindData();
			}
				
			WriteDiv.Attributes.Add("class","USER_CURRENT");
			Yzm.Creat();
		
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
			this.BtnLiuYan.Click += new System.EventHandler(this.BtnLiuYan_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 自定义函数

		private void BindData()
		{

			// Concatenating bools puts the words True and False into the SQL; the first query gets
			// the newest ten rows and the second the total count used for paging.
			string str="Select top 10 Title,Author,Nr,HeadNo,IsPublic,RePost,DateAndTime,IP from GuestBook where IsPublic="+true+" and IsDel="+false+" Order By ID Desc";
			string strm="SELECT COUNT(*) AS NUM FROM GuestBook where IsPublic="+true+" and IsDel="+false;

			DAL dal=new DAL(),daln=new DAL();
			dal.FillDataTable(str,"GuestBook");
			daln.FillDataTable(strm,"GbNo");
			int intRc=System.Convert.ToInt32(daln.dt.Rows[0]["NUM"]);
			LbGbNo.Text=intRc.ToString();

			// Ten rows per page, rounded up: 25 rows gives Ceiling(2.5) = 3 pages, and zero rows
			// gives no links.
			int pagecount=System.Convert.ToInt32(Math.Ceiling(intRc/10.0));

			if(Request["pageid"]!=null)
			{
				// A non-numeric pageid makes Convert.ToInt32 throw.
				int page=Convert.ToInt32(Request["pageid"]); 

				LbPage.Text="";
				for(int i=1;i<=pagecount;i++)
				{
					string str1=i.ToString();
					if(page==i)
					{
						LbPage.Text=LbPage.Text+@"<a href=/admin/Gbook.aspx?pageid="+str1+@" title=第"+str1+@"页><b>当前页"+str1+@"</b></a> ";
					}
					else
					{
						LbPage.Text=LbPage.Text+@"<a href=/admin/Gbook.aspx?pageid="+str1+@" title=第"+str1+@"页>[<font color=#FF0000>"+str1+@"</font>]</a> ";
					}
				}

				// Rows to skip: pageid 3 gives 20, so the query takes the top 10 whose ID is not
				// among the 20 newest matching IDs.
				int npage=(page-1)*10;
				int npagesize=10;

				string strnp="select top "+npagesize+" Title,Author,Nr,HeadNo,IsPublic,RePost,DateAndTime,IP from GuestBook where ID not in (select top "+npage+" ID from GuestBook where IsPublic="+true+" and IsDel="+false+" Order By ID Desc) and IsPublic="+true+" and IsDel="+false+" Order By ID Desc";
				// Page 1 skips nothing, so the plain top-10 query is used instead.
				if(page==1)
					strnp="select top 10 Title,Author,Nr,HeadNo,IsPublic,RePost,DateAndTime,IP from GuestBook where IsPublic="+true+" and IsDel="+false+" Order By ID Desc";

				DAL dalp=new DAL();
				dalp.FillDataTable(strnp,"GuestBook");

				Repeater1.DataSource=dalp.dt;
				Repeater1.DataBind();
			}
			else
			{
				if(Request.QueryString["act"]!=null && Request.QueryString["act"]!="browse")
				{
					Repeater1.Visible=false;
				}
				else
				{
					Repeater1.DataSource=dal.dt;
					Repeater1.DataBind();
				}

				LbPage.Text="";
				// Without pageid, no link is marked as current, even though the newest ten rows
				// are shown.
				for(int i=1;i<=pagecount;i++)
				{
					string str1=i.ToString();
					LbPage.Text=LbPage.Text+@"<a href=/admin/Gbook.aspx?pageid="+str1+@" title=第"+str1+@"页>[<font color=#FF0000>"+str1+@"</font>]</a> ";
				}
			}
				
		}

		#endregion

		private void BtnLiuYan_Click(object sender, System.EventArgs e)
		{
			bool CheckResult=Yzm.Check();

			if(CheckResult)
			{
				// Text fields go through Sys.TrueSql before being spliced into the INSERT; Nr is
				// not trimmed.
				string Author=Sys.TrueSql(TbNc.Text.Trim());
				string Title=Sys.TrueSql(TbTitle.Text.Trim());
				string LxFs=Sys.TrueSql(TbLxfs.Text.Trim());
				string Nr=Sys.TrueSql(TbNr.Text);
				string HeadNo=selectHead.Value;
				bool IsPublic=CbQqh.Checked;
				DateTime DateAndTime=System.DateTime.Now;
				string sql="INSERT INTO GuestBook(Author,Title,Email,Nr,IsPublic,DateAndTime,HeadNo,RePostAdmin,RePost,HandlerPwd,IP)";
				// HeadNo is the only value passed as a parameter, filling the single ?
				// placeholder; DateAndTime is written in the server culture's default format.
				sql=sql+" VALUES('"+Author+"','"+Title+"','"+LxFs+"','"+Nr+@"',"+IsPublic+@",'"+DateAndTime+@"',?,'','','','')";

				DAL objdal=new DAL();
				objdal.OleCmd.Parameters.AddWithValue("?",HeadNo);
				objdal.ExecuteCmd(sql);
							
				new Msg(this).Show("提交完毕，等待管理员回复，请记住你的姓名。");

				// Fields are cleared only after an insert; a failed check keeps the entered text
				// and calls Creat again.
				TbNc.Text="";
				TbLxfs.Text="";
				TbTitle.Text="";
				TbNr.Text="";
				CbQqh.Checked=false;
			}
			else
			{
				new Msg(this).Show("验证码错误。");
				Yzm.Creat();
			}
		}


	}
}
