using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Security;

namespace InformationInquiringSystem.admin
{
	public partial class admin : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		DAL dal;
		MySecurity ms;

		public admin()
		{
            dal = new DAL();
            ms = new MySecurity();
		}
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.Button btnOK;
		protected System.Web.UI.WebControls.Button btnCancle;
		protected System.Web.UI.WebControls.TextBox tbName;
		protected System.Web.UI.WebControls.TextBox tbPass;
		protected System.Web.UI.WebControls.DropDownList tbType;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox tbEmail;
		protected System.Web.UI.WebControls.TextBox tbQQ;
		protected System.Web.UI.WebControls.TextBox tbTel;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.Label LbRed;
		protected System.Web.UI.WebControls.Label LbBlue;
		protected System.Web.UI.WebControls.Label LbGreen;
		protected System.Web.UI.HtmlControls.HtmlGenericControl AdminList;
		protected System.Web.UI.WebControls.Label LbAqua;
		protected System.Web.UI.WebControls.TextBox TbRealName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.Label LbClass1;
		protected System.Web.UI.WebControls.Label LbClass2;
		protected System.Web.UI.WebControls.Label LbClass3;
		protected System.Web.UI.WebControls.Label LbInformationInquiringSystem1;
		protected System.Web.UI.WebControls.Label LbInformationInquiringSystem2;
		protected System.Web.UI.WebControls.Label LbInformationInquiringSystem3;
		protected System.Web.UI.WebControls.Label LbInformationInquiringSystem4;
		protected System.Web.UI.WebControls.Label LbInformationInquiringSystem5;
		protected System.Web.UI.WebControls.LinkButton LbtnAdd;
		
		Msg MessageBox;
		private void Page_Init(object sender,EventArgs e) 
		{
			MessageBox=new Msg(this);
			if(!Page.IsPostBack)
			{
				BindData();
				Panel1.Visible=false;
			}
            if (Sys.FindPower(this) != "1")
            {
                this.LbtnAdd.Enabled = false;
                this.btnOK.Enabled = false;
            }
		}

		private void BindData()
		{
            string SQL = "Select QZ_AutoID, 用户名,密码,权限,Email,QQ,电话,真实姓名 From [Admin] order by QZ_AutoID";
			dal.FillDataTable(SQL,"admin");
			DataGrid1.DataSource=dal.dt;
			DataGrid1.DataBind();
		}

		#region 关联其它方法的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.Init += new System.EventHandler(this.Page_Init);
			this.DataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemDataBound);
			this.DataGrid1.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dataGrid_CancelCommand);
			this.DataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dataGrid_DeleteCommand);
			this.DataGrid1.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dataGrid_EditCommand);
			this.DataGrid1.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_UpdateCommand);
			this.LbtnAdd.Click += new System.EventHandler(this.AddAdminClick);
			this.btnOK.Click += new System.EventHandler(this.AddAdmin);
			this.btnCancle.Click += new System.EventHandler(this.CancleOption);
		}
		#endregion

		private void DataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.Item||e.Item.ItemType==ListItemType.AlternatingItem||e.Item.ItemType==ListItemType.EditItem)
			{
				if(Sys.FindPower(this)=="1")
				{
					e.Item.Cells[e.Item.Cells.Count-1].Attributes.Add("onclick","javascript:return confirm('真的要将管理员"+e.Item.Cells[1].Text+"删除吗？');");
				}
				else
				{
					e.Item.Cells[5].Text="";
					if(Sys.getAdminName(this).ToLower()!=e.Item.Cells[1].Text.ToLower())
					{
						e.Item.Cells[4].Text=""+e.Item.Cells[0].Text+"";
					}
				}
			}

			if(e.Item.ItemType==ListItemType.Item||e.Item.ItemType==ListItemType.AlternatingItem)
			{	
				string Type=((DataBoundLiteralControl)e.Item.Cells[3].Controls[0]).Text;
				if(Type.Trim()=="1")
				{
					e.Item.Cells[3].Text="管理员";
				}
				if(Type.Trim()=="2")
				{
					e.Item.Cells[3].Text="编辑员";
				}
				if(Type.Trim()=="9")
				{
					e.Item.Cells[3].Text="错误用户";
				}
				if(Type.Trim()=="3")
				{
					e.Item.Cells[3].ForeColor=LbAqua.ForeColor;
				}
			}
		}

		private void dataGrid_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			DataGrid1.EditItemIndex=-1;
			BindData();
		}

		private string GetUserName()
		{
			System.Web.Security.FormsIdentity id;
			id=(FormsIdentity)this.User.Identity;
			return id.Name;
		}

		private void dataGrid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(Sys.FindPower(this)!="1")
				return;
			string sqlCmd="Delete From Admin Where QZ_AutoID="+int.Parse(e.Item.Cells[0].Text);
			if((e.Item.Cells[1].Text=="admin")||(e.Item.Cells[1].Text==""))
			{
				MessageBox.Show("\\\"系统管理员 & 当前活动的管理员  不允许删除\\\"","");
				return;
			}
			try
			{
				dal.ExecuteCmd(sqlCmd);
				Sys.WriteLog("",GetUserName(),"删除",e.Item.Cells[1].Text,true,System.DateTime.Now);
				MessageBox.Show("\\\"成功退订\\\"","");
				BindData();
			}
			catch(Exception ex)
			{
				MessageBox.Show("\\\"您操作的视频不存在或已经删除"+ex.Message);
			}
		}
		private void dataGrid_EditCommand(System.Object sender, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			this.ViewState["UserName"]=e.Item.Cells[3].Text.Trim();
            Response.Redirect("admin_edit.aspx?id=" + e.Item.Cells[0].Text.Trim());
		}
		private void DataGrid1_UpdateCommand(System.Object sender, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//得到编辑项，并修改SQL 语句进行数据库更新
			TextBox tb=(TextBox)e.Item.Cells[1].Controls[0];
			string UserName=tb.Text;
			string Pass=ms.MD5(((TextBox)e.Item.Cells[2].Controls[0]).Text);
			string Type=((DropDownList)e.Item.Cells[3].Controls[1]).SelectedValue;
            string sqlcmd = "UPDATE [ADMIN] SET 用户名='" + UserName.Replace("'", "''") + "',密码='" + Pass + "',权限='" + Type.Replace("'", "''") + "' WHERE QZ_AutoID=" + int.Parse(e.Item.Cells[0].Text);
			try
			{
				string SQL="SELECT * FROM [ADMIN] WHERE 用户名='"+UserName.Replace("'","''")+"' AND QZ_AutoID<>"+int.Parse(e.Item.Cells[0].Text);
				DataTable dt_=dal.getDataTable(SQL,"getName");
				if(dt_.Rows.Count!=0)
				{	
					throw new Exception("当前系统已经存在相同的用户名！");
				}
				dal.ExecuteCmd(sqlcmd);
				MessageBox.Show("\\\"成功更新\\\"");
				DataGrid1.EditItemIndex=-1;
				BindData();
			}
			catch (Exception ex)
			{
				MessageBox.Show("\\\"数据更新出错！"+ex.Message);
			}
		}

		private void AddAdminClick(object sender, System.EventArgs e)
		{
			AdminList.Visible=false;
			Panel1.Visible=true;
		}

		private void AddAdmin(object o,System.EventArgs e)
		{
			if(Sys.FindPower(this)!="1")
				return;
			string  UserName,Pass,Type,Email,QQ,Tel,RealName;
			
			UserName=tbName.Text.Trim();
			Pass=ms.MD5(tbPass.Text);
			Type=tbType.SelectedValue;
			Email=tbEmail.Text.Trim();
			QQ=tbQQ.Text.Trim();
			Tel=tbTel.Text.Trim();
			RealName=TbRealName.Text.Trim();


            string cmd = "INSERT INTO Admin (用户名,密码,权限,Email,QQ,电话,真实姓名) values('" + UserName.Replace("'", "''") + "','" + Pass + "','" + Type.Replace("'", "''") + "','" + Email.Replace("'", "''") + "','" + QQ.Replace("'", "''") + "','" + Tel.Replace("'", "''") + "','" + RealName.Replace("'", "''") + "')";
			try
			{
				string SQL="Select * From [Admin] where 用户名='"+UserName.Replace("'","''")+"'";
				DataTable dt=dal.getDataTable(SQL,"getName");
				if(dt.Rows.Count!=0)
				{
					throw new Exception("当前系统已经存在相同的用户名！");
				}
				dal.ExecuteCmd(cmd);
				Sys.WriteLog("系统通知",GetUserName(),"添加",UserName,true,System.DateTime.Now);
				MessageBox.Show("\\\"添加用户成功\\\"");
				//清空数据
				tbName.Text="";
				tbPass.Text="";
				tbEmail.Text="";
				tbQQ.Text="";
				tbTel.Text="";
			}
			catch(Exception ex)
			{
				MessageBox.Show(""+ex.Message);
			}
			finally
			{
				dal.OleCmd.Dispose();
				dal.OleDbCon.Dispose();
			}
		}

		private void CancleOption(object sender, System.EventArgs e)
		{
			AdminList.Visible=true;
			BindData();
			Panel1.Visible=false;
		}
	}
}
