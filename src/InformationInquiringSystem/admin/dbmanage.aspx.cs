/*
 * Backs up, lists, downloads, deletes and restores copies of the application's .MDB database file,
 * all kept in the ~/sqlbackup folder. A backup copies the live file named by the dbfilepath app
 * setting to a name typed in TextBox1, and BindGrd then reloads the grid from the folder's files,
 * newest first. Grid row commands rebuild each file's path from the base name in the first cell.
 * Every successful action is logged through Sys.WriteLog with the Forms ticket user name, and
 * edition cookie checks turn off downloading and restoring.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;

namespace InformationInquiringSystem.admin
{
	/// <summary>
	/// dbmanage 的摘要说明。
	/// </summary>
	public class dbmanage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lbName;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Button btnBackup;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.Button BtnDown;
		protected System.Web.UI.WebControls.Button BtnUp;
		protected System.Web.UI.HtmlControls.HtmlInputFile File1;
		protected Msg MessageBox;
		/// <summary>
		/// Filled from the SN cookie on every load, and read by the DownLoad command to decide
		/// whether downloading is refused.
		/// </summary>
		protected string SnEdition = "";
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			MessageBox = new Msg(this);
			SnEdition  = Sys.GetSysConfigCookie(this,"SN");
			if(!IsPostBack)
				BindGrd();
			// This runs on postbacks too, so the buttons stay disabled and the script alert is
			// written ahead of the page markup on every request while the Edition cookie holds the
			// marker text.
			if(Sys.GetSysConfigCookie(this,"Edition").IndexOf("限制")!=-1)
			{
				BtnUp.Enabled = false;
				BtnDown.Enabled = false;
				Response.Write("<script>alert('试用版本功能受限！');</script>");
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
			this.btnBackup.Click += new System.EventHandler(this.btnBackup_Click);
			this.DataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemDataBound);
			this.BtnUp.Click += new System.EventHandler(this.BtnUp_Click);
			this.BtnDown.Click += new System.EventHandler(this.BtnDown_Click);
			this.DataGrid1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_ItemCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	
		private void DataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows get prompts, not header or footer rows. Cells 2 and 3 hold the
			// restore and delete link buttons, and cell 1 supplies the text shown in the prompt.
			// Cancelling the confirm dialog stops the postback.
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				((LinkButton)(e.Item.Cells[2].Controls[0])).Attributes.Add("onclick","return confirm('确认要还原"+e.Item.Cells[1].Text+"吗?')");
				((LinkButton)(e.Item.Cells[3].Controls[0])).Attributes.Add("onclick","return confirm('确认要删除"+e.Item.Cells[1].Text+"吗?')");
			}
		}
	
		private void btnBackup_Click(object sender, System.EventArgs e)
		{
			string newFile = "";
			//备分数据库文件
            if (!System.IO.Directory.Exists(Server.MapPath("~/sqlbackup")))
            {
                System.IO.Directory.CreateDirectory(Server.MapPath("~/sqlbackup"));
            }
            newFile = TextBox1.Text.Trim();
            // Only dots and backslashes are rejected. For example, input "weekly" becomes
            // ~/sqlbackup/weekly.MDB, while "weekly.bak" is refused.
            if (newFile.IndexOf(".") != -1 || newFile.IndexOf("\\") != -1)
            {
                MessageBox.Show("请不要使用.!");
                return;
            }
            newFile = Server.MapPath("~/sqlbackup/") + newFile + ".MDB";
            try
            {
                //任务：执行数据库备分操作，将原DB架构复制到目标目录下
                string oldfilename = Request.PhysicalApplicationPath +
                    System.Configuration.ConfigurationSettings.AppSettings["dbfilepath"];
                FileInfo fn = new FileInfo(newFile);
                // An existing backup is never replaced, even though the copy below passes
                // overwrite true.
                if (fn.Exists)
                {
                    MessageBox.Show("文件已存在!");
                    return;
                }
                else
                {
                    System.IO.File.Copy(@oldfilename, @newFile, true);
                    // This local Msg hides the MessageBox field for the rest of this block.
                    Msg MessageBox = new Msg(this);
                    Sys.WriteLog("备份", GetUserName(), "备份数据库", "备份数据库到：" + TextBox1.Text.Trim(), true, DateTime.Now);
                    MessageBox.Show("备份数据库成功到：" + TextBox1.Text.Trim() + " 目录下！");
                    TextBox1.Text = "";
                    // Rebinding makes the new backup show at the top of the grid.
                    BindGrd();
                }
            }
            catch (Exception ae)
            {
                Msg MessageBox = new Msg(this);
                TextBox1.Text = "";
                MessageBox.Show("备份失败：" + ae.Message);
                return;
            }
        }
	
		/// <summary>
		/// Builds a two-column table from the *.MDB files in ~/sqlbackup and creates the folder if
		/// it is missing. An empty folder yields a table with no rows.
		/// </summary>
		private DataTable FillDbList()
		{
			DataTable dt = new DataTable();
			DataColumn dc = new DataColumn();
			dc.ColumnName = "FileName";
			dc.DataType = System.Type.GetType("System.String");
			dt.Columns.Add(dc);
			dc = new DataColumn();
			dc.ColumnName = "DateTime";
			dc.DataType = System.Type.GetType("System.DateTime");
			dt.Columns.Add(dc);
			if (!System.IO.Directory.Exists(Server.MapPath("~/sqlbackup")))
			{
				System.IO.Directory.CreateDirectory(Server.MapPath("~/sqlbackup"));
			}
			DirectoryInfo dir=new DirectoryInfo(Server.MapPath("~/sqlbackup"));
			FileInfo[] files=dir.GetFiles("*.MDB");
			foreach(FileInfo fl in files)
			{
				if(fl.Exists)
				{
					DataRow dr=dt.NewRow();
					// Drops the extension, so "weekly.MDB" is stored as "weekly". The command
					// handlers add ".MDB" back to this name.
					dr["FileName"]=fl.Name.Substring(0,fl.Name.LastIndexOf('.'));
					// The grid's date and its sort order come from the file's creation time, not
					// its last write time.
					dr["DateTime"]=fl.CreationTime;
					dt.Rows.Add(dr);
				}
			}
			return dt;
		}
	
		private void BindGrd()
		{
			DataTable dt=FillDbList();
			DataView dv=dt.DefaultView;
			dv.Sort="DateTime"+" desc";
			DataGrid1.DataSource=dv;
			DataGrid1.DataBind();
		}
	
		private String GetUserName()
		{
			System.Web.Security.FormsIdentity id;
			// The cast throws InvalidCastException if the user's identity is not a FormsIdentity.
			id = (System.Web.Security.FormsIdentity)User.Identity; 
			FormsAuthenticationTicket ticket = id.Ticket;
			return ticket.Name;
		}
	
		private void DataGrid1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Every branch finds its file from cell 0 of the clicked row, which holds the base
			// name without ".MDB".
			switch(e.CommandName)
			{
				case "DownLoad":
					if(SnEdition.IndexOf("限制")!=-1)
					{
						MessageBox.Show("试用版本不能下载备份文件，要使用下载功能请向开发商购买注册码！");
						return;
					}
					string fileName = Server.MapPath("~/sqlbackup/") + e.Item.Cells[0].Text + ".MDB";
					fileName = fileName.Replace("'","");
					// Any name containing "program", in any letter case, is refused here and in
					// the Delete branch.
					int filecount=e.Item.Cells[0].Text.ToLower().IndexOf("program");
					//判断如果下载文件是不是MDB文件如原程序，那么程序退出给出警告提示
					if(filecount!=-1)
					{
						MessageBox.Show("此文件不可下载!");
						return;
					}
					try
					{
						Sys.WriteLog("下载",GetUserName(),"下载数据库","~/sqlbackup/" + e.Item.Cells[0].Text,true,(System.DateTime.Now));
						// Clear removes page output that was already buffered, so the response
						// holds only the file. Response.End then stops the rest of the page from
						// running.
						Response.Clear();
						Response.Buffer=true;
						Response.Charset="GB2312";
						Response.ContentType="application/unknown";
						// The download name is URL-encoded as UTF-8, while the body encoding is
						// set to GB2312.
						Response.AddHeader("Content-Disposition","attachment;filename="+System.Web.HttpUtility.UrlEncode(e.Item.Cells[0].Text+".MDB",System.Text.Encoding.GetEncoding("UTF-8")));
						Response.ContentEncoding=System.Text.Encoding.GetEncoding("GB2312");
						Response.WriteFile(fileName);
						Response.End();
					}
					catch
					{
						new Msg(this).Show("下载文件失败!");
						return;
					}
					break;
				case "Delete":
					string MyFile = Server.MapPath("~/sqlbackup/") + e.Item.Cells[0].Text + ".MDB";
					MyFile = MyFile.Replace("'","");
					FileInfo fn = new FileInfo(MyFile);
					// The FileInfo is created before this check, but the file is deleted only
					// after the check passes.
					if(e.Item.Cells[0].Text.ToLower().IndexOf("program")!=-1)
					{
						MessageBox.Show("此文件不可删除!");
						return;
					}
					try
					{
						fn.Delete(); 
						Sys.WriteLog("删除备份",GetUserName(),"删除备份成功","删除备份：" + e.Item.Cells[0].Text,true,(System.DateTime.Now));
						MessageBox.Show("删除备份成功!");
						BindGrd();
					}
					catch(Exception ae)
					{
						MessageBox.Show("操作失败:" + ae.Message);
						return;
					}
					break;
				case "Restore":
					// Unlike Download and Delete, this path keeps any apostrophes, and it has no
					// edition check.
					string RestoreFile = Server.MapPath("~/sqlbackup/") + e.Item.Cells[0].Text + ".MDB";
					FileInfo restoreInfo = new FileInfo(RestoreFile);
					try
					{
						string oldfilename = Request.PhysicalApplicationPath+
							System.Configuration.ConfigurationSettings.AppSettings["dbfilepath"];	
						// Overwrites the live database file at dbfilepath with the chosen backup.
						restoreInfo.CopyTo(oldfilename,true); 
						Sys.WriteLog("还原备份",GetUserName(),"还原备份成功","还原备份：" + RestoreFile,true,(System.DateTime.Now));
						MessageBox.Show("还原备份成功!");
					}
					catch(Exception ae)
					{
                        // The false argument records this log entry as a failure.
                        Sys.WriteLog("备份删除", GetUserName(), "备份还原失败", "还原备份：" + RestoreFile, false, (System.DateTime.Now));
						MessageBox.Show("操作失败:" + ae.Message);
						return;
					}
					break;
				default:
					// Commands other than the three above are ignored.
					return;
			}	
		}

		/// <summary>
		/// Streams the live database file named by dbfilepath, not a backup. The download is named
		/// after whatever is in TextBox1.
		/// </summary>
		private void BtnDown_Click(object sender, System.EventArgs e)
		{

			if(Sys.GetSysConfigCookie(this,"Edition").IndexOf("限制")!=-1)
			{
				// The check reads the Edition cookie again, so it applies even if the button's
				// disabled state is bypassed.
				MessageBox.Show("试用版本不能还原备份文件，要使用还原功能请向开发商购买注册码！");
				return;
			}

			try
			{ 
				string oldfilename = Request.PhysicalApplicationPath;
				string newfilename = System.Configuration.ConfigurationSettings.AppSettings["dbfilepath"];
                string path = oldfilename + newfilename;
                Sys.WriteLog("下载", GetUserName(), "下载数据库", "/sqlbackup/" + TextBox1.Text.Trim(), true, (System.DateTime.Now));
                Response.Clear();
                Response.Buffer = true;
                Response.Charset = "GB2312";
                Response.ContentType = "application/unknown";
                Response.AddHeader("Content-Disposition", "attachment;filename=" + System.Web.HttpUtility.UrlEncode(TextBox1.Text + ".MDB", System.Text.Encoding.GetEncoding("UTF-8")));
                Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
                Response.WriteFile(path);
                Response.End();
			}
            catch (Exception ae)
            {
                Msg MessageBox = new Msg(this);
                TextBox1.Text = "";
                MessageBox.Show("下载失败：" + ae.Message);
                return;
			}
		}
	
		private void BtnUp_Click(object sender, System.EventArgs e)
		{
		
		}

	}
}
