/*
 * Binds the menu repeater, on every load including postbacks, to the MenuBar rows whose MenuM or
 * MenM column marks them for display, sorted by MenuID.
 */
namespace InformationInquiringSystem
{
    using System;
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Data;

	/// <summary>
	///		MenuBar 的摘要说明。
	/// </summary>
    public class MenuBar : System.Web.UI.UserControl
	{
        protected System.Web.UI.WebControls.Repeater Repeater1;


        #region 初始化页面
        private void Page_Load(object sender, System.EventArgs e)
        {
           
            DAL myDB1 = new DAL();
            // Concatenating the bool true puts the text True into the query, so MenuM is compared
            // with the string True.
            string sSql = "select * from MenuBar where MenuM='" + true + "' or MenM='1' order by MenuID";
            myDB1.FillDataTable(sSql, "table1");
            // FillDataTable must run before this line, because the repeater binds to myDB1.dt
            // right after that call.
            Repeater1.DataSource = myDB1.dt;
            Repeater1.DataBind();
        }
        #endregion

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
