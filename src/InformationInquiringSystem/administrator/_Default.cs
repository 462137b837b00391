namespace InformationInquiringSystem.administrator
{
    using System;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using FreeTextBoxControls;
    using Security;

    /// <summary>
    /// _Default 的摘要说明。
    /// </summary>
    public class _Default : System.Web.UI.Page
    {
        
	
	
		
	/// <summary>
	/// Handles the Load event of the Page control.
	/// </summary>
	/// <param name="sender">The source of the event.</param>
	/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
	private void Page_Load(object sender, System.EventArgs e)
	{
      Response.Write("<html>");
      Response.Write("<head></head>");
      Response.Write("<frameset rows=\"70,*\">");
      Response.Write("<frame name=\"topFrame\" scrolling=no target=\"contents\" src=\"top.aspx\">");
      Response.Write("<frameset cols=\"" + HttpUtility.HtmlAttributeEncode(Sys.GetSysConfigCookie(this, "frmface")) + "," + HttpUtility.HtmlAttributeEncode(Sys.GetSysConfigCookie(this, "frmview")) + "\">");
      Response.Write("<frame name=\"navi\" scrolling=auto target=\"contents\" src=\"navi.aspx\">");
      Response.Write("<frame name=\"contents\" scrolling=auto src=\"contents.aspx\">");
      Response.Write("</frameset>");
      Response.Write("</frameset>");
      Response.Write("<noframes>");
      Response.Write("<body></body>");
      Response.Write("</noframes>");
      Response.Write("</html>");
      
		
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
