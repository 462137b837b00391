/*
 * On the first load, the page shows the notice, reads BGLBBH from the system config cookie,
 * queries the matching Q_LEADER table joined to Q_OPTION, and binds the rows to Repeater1, newest
 * QTIME first; if there are no rows it shows a message instead.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace InformationInquiringSystem
{
	/// <summary>
	/// InquireList 的摘要说明。
	/// </summary>
	public class InquireList : PageBase
	{
		protected System.Web.UI.WebControls.Label LbNotice;
		protected System.Web.UI.WebControls.Label LbTitle;
		protected System.Web.UI.WebControls.Repeater Repeater1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl d;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Postbacks skip the query and binding.
			if(!IsPostBack)
			{
				Sys.SetNotice(this,LbNotice);
			
				// The number becomes the table-name prefix; for example, 3 selects table
				// 3Q_LEADER.
				int BGLBBH = Convert.ToInt32(Sys.GetSysConfigCookie(this, "BGLBBH"));

				// PROGRESS maps ISENDLINE '0' to 正常 and '1' to 超期; any other value yields NULL.
				string sql = "SELECT A.*,( CASE A.ISENDLINE WHEN '0' THEN '正常' WHEN '1' THEN '超期' END ) AS PROGRESS,B.BGMC FROM "
					+ BGLBBH
					+ "Q_LEADER A,Q_OPTION B WHERE A.TYPEID=B.BGBH "
					+ DateTime.Now.ToShortDateString()
					+ " AND B.MY_YEAR="
					+ DateTime.Now.ToShortDateString()
					+ " ORDER BY A.QTIME DESC ";
				DAL _DAL = new DAL();
				_DAL.FillDataTable(sql, "dt");

				// Returning here leaves the repeater unbound.
				if(_DAL.dt.Rows.Count<= 0)
				{
					new Msg(this).Show("没有可用记录！");
					return;
				}

				this.Repeater1.DataSource = _DAL.dt;
				this.Repeater1.DataBind();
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

		public InquireList()
		{
		}
	}
}
