/*
 * Serves an admin page for guestbook messages: it lists them in a paged grid, opens one in a
 * detail panel, and approves, deletes or replies to it. Page_Load rebinds the grid on every
 * request, filtered by the DdlGbookSee value, and each grid command or button handler that changes
 * the data rebinds it again afterwards. Approve, delete and reply are refused, or the reply button
 * disabled, when the "skin" config cookie contains "Demo". Each of these changes is also written
 * to the log under the current forms-authentication user name.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;

namespace InformationInquiringSystem.administrator
{
	/// <summary>
	///GbookAdmin 的摘要说明。
	/// </summary>
	public class GbookAdmin : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.Button Button1; //回复留言
		protected System.Web.UI.WebControls.Button Button2; //取消回复
		protected System.Web.UI.WebControls.CheckBox CbQqh;
		protected System.Web.UI.WebControls.CheckBox CbShenhe;
		protected System.Web.UI.WebControls.Label LbUName;
		protected System.Web.UI.WebControls.Label LbContact;
		protected System.Web.UI.WebControls.Label LbTitle;
		protected System.Web.UI.WebControls.Label LbContent;
		protected System.Web.UI.HtmlControls.HtmlGenericControl SeeGbook;
		protected System.Web.UI.WebControls.Label LbGbookID;
		protected System.Web.UI.WebControls.TextBox TbAdminBack;
		protected System.Web.UI.WebControls.DropDownList DdlGbookSee;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The reply button is disabled whenever the "skin" cookie value contains "Demo", on
			// first load and on every postback.
			string strSysConfigCookie=Sys.GetSysConfigCookie(this,"skin");
			if(strSysConfigCookie.IndexOf("Demo")!=-1)
			{
				Button1.Enabled=false;
			}
			if (!IsPostBack) 
			{ 
				this.SeeGbook.Visible=false;
			}
			// This runs on postbacks too, before any grid or button handler, so those handlers see
			// the grid bound with the current filter; handlers that change data must rebind again.
			this.Fill_List(this.DdlGbookSee.SelectedValue);
			Response.Write("<script language=javascript>parent.Menu1.SetWindowTitle('- 留言管理 -');</script>");
			
		}

		#region 填充数据集


		/// <summary>
		/// 填充
		/// </summary>
		private void Fill_List(String IfGbookSee)
		{
			DAL mydb=new DAL();
			mydb.FillDataTable("SELECT * FROM GbookInformation ORDER BY GbookTime DESC",IfGbookSee);
			
			DataGrid1.DataSource=mydb.dt;
			DataGrid1.DataBind();
			// Clears any row selection so a highlighted row never points at a different message
			// after rebinding.
			DataGrid1.SelectedIndex=-1;
			
		}
		
		#endregion 填充数据集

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
			this.DataGrid1.ItemCommand+=new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_ItemCommand);
			this.DataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.OnPageChange);

			this.DataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemDataBound);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);

		}
		#endregion

		private void OnPageChange(object sender, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) 
		{
			DataGrid1.SelectedIndex=-1;
			// The page index is set before rebinding, because the bind in Page_Load used the old
			// index.
			DataGrid1.CurrentPageIndex = e.NewPageIndex;
			this.Fill_List(this.DdlGbookSee.SelectedValue);
		}

		#region 查看留言
		/// <summary>
		/// 查看留言
		/// </summary>
		/// <param name="xuhao"></param>
		private void Fill_Gbook(string xuhao)
		{ 
			string StrSql="select * from GbookInformation where GbookID="+xuhao;
			DAL mydb=new DAL();
			mydb.FillDataTable(StrSql,"SELECT * FROM GbookInformation where GbookID=");
				// If no row matches the ID, the detail panel keeps its previous state and fields.
				if (mydb.dt.Rows.Count > 0) 
				{ 
					this.SeeGbook.Visible=true;
					this.LbUName.Text
						= mydb.dt.Rows[0]["GbookUName"].ToString();
					this.LbContact.Text			
						= mydb.dt.Rows[0]["GbookContact"].ToString();
					this.LbTitle.Text							
						= mydb.dt.Rows[0]["GbookTitle"].ToString();
					this.LbContent.Text							
						= mydb.dt.Rows[0]["GbookContent"].ToString();
					this.LbGbookID.Text							
						= mydb.dt.Rows[0]["GbookID"].ToString();
					this.TbAdminBack.Text							
						= mydb.dt.Rows[0]["GbookAdminBack"].ToString();
					// Convert.ToBoolean on a string accepts only "True" or "False" in any case;
					// any other text, such as an empty value, throws a FormatException.
					this.CbQqh.Checked=Convert.ToBoolean(mydb.dt.Rows[0]["GbookSeeQQ"].ToString());
					this.CbShenhe.Checked=Convert.ToBoolean(mydb.dt.Rows[0]["GbookSee"].ToString());					
				}
		}

		#endregion 
       #region 审核留言
		/// <summary>
		/// 审核留言
		/// </summary>
		/// <param name="ID"></param>
		private void Check_Gbook(string ID)
		{
			DAL mydb=new DAL();
            
			// Concatenating the bool gives its text "True", so ID "5" yields "UPDATE
			// GbookInformation SET GbookSee=True where GbookID=5".
			string strSql="UPDATE GbookInformation SET GbookSee="+true+" where GbookID="+ID;
			
			mydb.ExecuteCmd(strSql);
			new Msg(this).Show("审核留言成功!");
			this.Fill_List(this.DdlGbookSee.SelectedValue);
			
		}

		#endregion 审核留言
        
		#region 删除留言
		/// <summary>
		/// 删除留言
		/// </summary>
		/// <param name="strID"></param>
		private void Delete_Gbook(string strID)
		{
			DAL mydb=new DAL();
			string strSql="DELETE FROM GbookInformation where GbookID="+strID;
			mydb.ExecuteCmd(strSql);
			
			new Msg(this).Show("删除留言成功!");
			this.Fill_List(this.DdlGbookSee.SelectedValue);
		}

		#endregion 
		#region 删除、审核或查看留言
		
		private void DataGrid1_ItemCommand(Object sender, DataGridCommandEventArgs e)
		{
			// "See" is not gated by the Demo check, so viewing works on a demo site; only approve
			// and delete are blocked.
			if (e.CommandName=="See") 
			{  
				this.Fill_Gbook(e.Item.Cells[0].Text); 
               
			}
			if (e.CommandName=="Shenhe")
			{
				if(Sys.GetSysConfigCookie(this,"skin").IndexOf("Demo")==-1) 
				{
					// Cell 0 holds the message ID and cell 1 the text used as the log prefix; the
					// log entry is written before the update runs.
					string strContent=e.Item.Cells[1].Text+":您审核了序号为"+e.Item.Cells[0].Text+"的留言!";
					Sys.WriteLog("GbookAdmin",this.Get_Username(),"Edit",strContent,true,System.DateTime.Now);
					this.Check_Gbook(e.Item.Cells[0].Text);
				}
				else 
				{
						new Msg(this).Show("演示站点下不允许修改！");
				}
			}
			if (e.CommandName=="Delete")
			{
				if(Sys.GetSysConfigCookie(this,"skin").IndexOf("Demo")==-1) 
				{
					TableCellCollection tcCollection=e.Item.Cells;
					string strContent=e.Item.Cells[1].Text+":您删除了序号为"+tcCollection[0].Text+"的留言!";
					Sys.WriteLog("GbookAdmin",this.Get_Username(),"Edit",strContent,true,System.DateTime.Now);
					this.Delete_Gbook(tcCollection[0].Text);
				}
				else 
				{
						new Msg(this).Show("演示站点下不允许修改！");
				}
			}
		}
		#endregion
		#region 得到当前登录用户名
		/// <summary>
		/// 得到当前登录用户名
		/// </summary>
		private string Get_Username()
		{
			// The cast throws InvalidCastException if the request's identity is not a
			// FormsIdentity.
			FormsIdentity id=(FormsIdentity)User.Identity;
			return id.Name;
		}

		#endregion 
		
		
		
		private void Button1_Click(object sender, System.EventArgs e)
		{
			DAL mydb=new DAL();
            
			// The ID comes from the label filled by Fill_Gbook, so a message must have been opened
			// first. Single quotes in the reply are doubled so it stays inside the SQL literal,
			// e.g. "it's" becomes "it''s".
			string strSql="UPDATE GbookInformation SET GbookSee="+this.CbShenhe.Checked+",GbookAdminBack='"+this.TbAdminBack.Text.Replace("'","''")+"' where GbookID="+this.LbGbookID.Text;
			
			mydb.ExecuteCmd(strSql);
			Sys.WriteLog("GbookAdmin",this.Get_Username(),"Edit",this.LbTitle.Text+":您回复了序号为"+this.LbGbookID.Text+"的留言!",true,System.DateTime.Now);
			// The detail panel is hidden before rebinding so the page returns to the list view.
			this.SeeGbook.Visible=false;
			this.Fill_List(this.DdlGbookSee.SelectedValue);
			new Msg(this).Show("回复留言成功!");
		}
        
		private void Button2_Click(object sender, System.EventArgs e)
		{
			this.SeeGbook.Visible=false;
		}

		private void DataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e) 
		{
			// Only data rows are styled; header, footer and pager rows are skipped.
			if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem) || (e.Item.ItemType == ListItemType.SelectedItem)) 
			{
				string myNotes=e.Item.Cells[7].Text.Trim();
				
                
				// Cell 7 is treated as holding a reply only if more than one character remains
				// after removing "<br>". For example, "<br>" leaves "" and "ok" leaves "ok", so
				// only the second marks cell 3.
				string tmpNote=myNotes.Replace("<br>","");
				if (tmpNote.Length>1) 
				{
					e.Item.Cells[3].Text="有";
				}
				if (e.Item.Cells[8].Text.ToLower()=="m")
					e.Item.Cells[1].ForeColor=Color.Gold;
				// A status cell whose text is "f" in any case is shown in italics; any other value
				// is replaced with the approved label.
				if (e.Item.Cells[6].Text.ToLower()== "f")
				{
					e.Item.Cells[4].Attributes.Add("Style","font-style:italic");
				}
				else
				{
					e.Item.Cells[4].Text="已审核";
				}
				e.Item.Cells[5].Attributes.Add("style","overflow-y:scroll;");
				
			}
			
		}

	}
}
