/*
 * Lets an administrator manage the files in one subfolder of the site's upload directory: upload a
 * file into it, list its files in a grid, and delete files singly or by checkbox. PathFolder turns
 * the folder text box into an absolute path under the upload root, and every upload, listing and
 * delete goes through it. DirBind reads that folder into a DataTable, and DataGridBind sorts the
 * table and binds it to the grid after each change. Page_Load ends the response before any button
 * handler runs when the Admin cookie value contains the blocked role text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Data.SqlClient;
using InformationInquiringSystem.admin;
namespace InformationInquiringSystem.administrator 
{
	/// <summary>
	/// Upload 的摘要说明。
	/// </summary>
	public partial class UpFiles : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button BtnUpLoad;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFrom1;
		protected System.Web.UI.WebControls.Button BtnDels;
		protected System.Web.UI.WebControls.Button BtnChangeF;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.TextBox TbFolderName;
		protected string Folder="";
	

		/// <summary>
		/// The grid is bound only on the first request; postbacks rely on view state until a
		/// handler rebinds it.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack) 
			{
				DataGridBind();		
			}
			// This check runs on every request, postbacks included, so a blocked user never
			// reaches the click handlers; Response.End stops page processing here.
			string str=Sys.GetSysConfigCookie(this,"Admin");
			if(str.IndexOf("系统管理员")!=-1)
			{
				BtnUpLoad.Enabled=false;
				BtnDels.Enabled=false;
				BtnChangeF.Enabled=false;
				Response.Write("<script language='javascript'>alert('对不起，你不是TOP管理员不允许修改!');window.location.href=\"data_bak.aspx\";</script>");
				Response.End();
				return;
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
		
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
			this.DataGrid1.DeleteCommand += new DataGridCommandEventHandler(this.DataGrid1_DeleteCommand);
			this.DataGrid1.ItemDataBound += new DataGridItemEventHandler(this.DataGrid1_ItemDataBound);
			this.BtnDels.Click += new System.EventHandler(this.BtnDels_Click);
			this.BtnChangeF.Click += new System.EventHandler(this.BtnChangeF_Click);
			this.BtnUpLoad.Click += new System.EventHandler(this.BtnUpLoad_Click);
		}
		#endregion

		private void BtnUpLoad_Click(object sender, System.EventArgs e)
		{
			// Commas on both sides make the match exact, so ".as" or ".asp" do not match ".aspx".
			// For example, "A.ASPX" becomes ",.aspx," and is rejected, while a name with no
			// extension gives ",," and is allowed.
			if(",.aspx,.ashx,.asmx,.asax,.ascx,.master,.config,.soap,.rem,.svc,".IndexOf(","+Path.GetExtension(upFrom1.PostedFile.FileName).ToLower()+",")!=-1)
			{
				new Msg(this).Show("不允许上传网站程序文件！");
				return;
			}
			// Path.GetFileName drops any client-side directory part, and an existing file with the
			// same name is overwritten.
			upFrom1.PostedFile.SaveAs(PathFolder()+Path.GetFileName(upFrom1.PostedFile.FileName));
			DataGridBind();
		}

		private void DataGrid1_DeleteCommand(object sender, DataGridCommandEventArgs e)
		{
			DirectoryInfo Dir=new DirectoryInfo(PathFolder());
			// The text in cell 1 is used as a search pattern, so the file is deleted only if it
			// exists in the current folder.
			FileInfo[] Files=Dir.GetFiles(e.Item.Cells[1].Text);
			foreach(FileInfo MyFile in Files)
			{
				FileInfo ActualFile= new FileInfo(PathFolder()+e.Item.Cells[1].Text);
				if(ActualFile.Exists)
				{
					 try
					{
						ActualFile.Delete();
						new Msg(this).Show("你删除的【"+e.Item.Cells[1].Text+"】成功");
						DataGridBind();
					}
					catch(Exception err)
					{
						new Msg(this).Show("删除文件时发生错误！:"+err.Message);
					}
				}
			} 
		}
				

		/// <summary>
		/// Builds the table's schema column by column; DataGrid columns bound by these names must
		/// match them.
		/// </summary>
		private DataTable DirBind()
		{
			
			DataTable DirD =new DataTable();   
			DataColumn DirColumn;
			DirColumn= new DataColumn();
			DirColumn.ColumnName="PathFolder";
			DirColumn.DataType=Type.GetType("System.String");
			DirD.Columns.Add(DirColumn);
			DirColumn= new DataColumn();
			DirColumn.ColumnName="PathFile";
			DirColumn.DataType=Type.GetType("System.String");
			DirD.Columns.Add(DirColumn);
			DirColumn= new DataColumn();
			DirColumn.ColumnName="DateTimeF";
			DirColumn.DataType=Type.GetType("System.DateTime");
			DirD.Columns.Add(DirColumn);
			DirColumn= new DataColumn();
			DirColumn.ColumnName="IsFolder";
			DirColumn.DataType=Type.GetType("System.String");
			DirD.Columns.Add(DirColumn);
			
			DirColumn= new DataColumn();
			DirColumn.ColumnName="Size";
			DirColumn.DataType=Type.GetType("System.Int64");
			DirD.Columns.Add(DirColumn);
			try
			{
				string MyDir= PathFolder();
				DirectoryInfo Directoryclass = new DirectoryInfo(MyDir);
				FileInfo[] DicrNames = Directoryclass.GetFiles("*.*");
				foreach(FileInfo DicrName in DicrNames)
				{
					if(DicrName.Exists)
					{
						DataRow dr=DirD.NewRow();
						dr["IsFolder"]=DicrName.Name;	
						// Removes any occurrence of the file's name without its extension followed
						// by a hyphen; most names pass through unchanged.
						dr["PathFolder"]=DicrName.Name.Replace(Path.GetFileNameWithoutExtension(DicrName.Name)+"-","");
						// The virtual link is built from the raw text box value, not the
						// normalised path.
						dr["PathFile"]="~/upload/"+TbFolderName.Text+"/"+DicrName.Name;
						dr["DateTimeF"]=DicrName.CreationTime;
						dr["Size"]=DicrName.Length;
						DirD.Rows.Add(dr) ;
					}
		
				}
			}
			catch(Exception)
			{
				new Msg(this).Show("您要删除的"+TbFolderName.Text+"文件失败！请仔细阅读【WEB文件删除管理】!");
			}
			
			return DirD;
			
		}
		private string PathFolder()
		{
			// Appending a separator and normalising both paths makes the prefix test below compare
			// whole directory names.
			string MyRoot=Path.GetFullPath(Server.MapPath("~/upload/")+"/");
			string MyDir=Path.GetFullPath(MyRoot+TbFolderName.Text.Trim()+"/");
			// For example, "images" resolves to the root plus "images\" and passes, while "..\bin"
			// resolves outside the root and throws.
			if(!MyDir.StartsWith(MyRoot,StringComparison.Ordinal))
			{
				throw new ArgumentException("目录名称无效："+TbFolderName.Text);
			}
			return MyDir;
		}
		private string UserStr()
		{
			System.Security.Principal.IIdentity CurrentUser = HttpContext.Current.User.Identity;
			// Requires forms authentication, because the cast fails for any other identity type.
			FormsIdentity Curruser = (FormsIdentity)CurrentUser; 
			return Curruser.Name;	
		}
	
		private void FilesDeleteDir(string DandF)
		{
			// Deletes only the top-level files of the mapped folder; each failure is reported and
			// the loop moves on to the next file.
			DirectoryInfo Directoryclass = new DirectoryInfo(Server.MapPath(DandF));
			FileInfo[] DicrNames = Directoryclass.GetFiles("*.*");
			foreach(FileInfo DicrName in DicrNames)
			{
				if(DicrName.Exists)
				{
					try
					{
						DicrName.Delete();        
						
					}
					catch(Exception e)
					{
						new Msg(this).Show("放弃删除的文件有错:"+e.Message);
					}
				}
		
			}
		}

		private void BtnChangeF_Click(object sender, System.EventArgs e)
		{
			if(Sys.GetSysConfigCookie(this,"Admin").IndexOf("系统管理员")!=-1)
			{
				new Msg(this).Show("对不起，你不是TOP管理员不允许修改!");
			}
			else
			{
				// Reports success and relists the grid for whatever folder the text box now names.
				new Msg(this).Show("你要修改的文件夹更改成功");
				DataGridBind();	
			}	
		}
	

		private void DataGridBind()
		{
			DataTable DirD=DirBind();
			DataView DataSourceView=DirD.DefaultView;
			// The largest files are listed first.
			DataSourceView.Sort="Size  DESC";
			DataGrid1.DataSource = DataSourceView;
			DataGrid1.DataBind();		
		}

		private void DataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			if((e.Item.ItemType == ListItemType.AlternatingItem) || (e.Item.ItemType == ListItemType.Item))
			{
				e.Item.Attributes.Add("onmouseover", "this.style.backgroundColor='#E8F5B7',this.style.fontSize='5.5pt'");
				e.Item.Attributes.Add("onmouseout", "this.style.backgroundColor='#ffffff'");
			}

			if((e.Item.ItemType == ListItemType.AlternatingItem) || (e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.EditItem))
			{

				e.Item.Cells[e.Item.Cells.Count-1].Attributes.Add("onclick","if(confirm('确定删除文件【"+HttpUtility.JavaScriptStringEncode(e.Item.Cells[0].Text)+"】吗?')) javascript:OpenWindow('')"); 
				if(e.Item.Cells[2].Text.Length>40)
				{
					// Long display text is shortened to the first 33 characters of the name, then
					// "...", then the text of cell 3.
					e.Item.Cells[2].Text=e.Item.Cells[1].Text.Substring(0,33)+"..."+e.Item.Cells[3].Text;

				}
			}
			if(Sys.GetSysConfigCookie(this,"Admin").IndexOf("系统管理员")!=-1)
			{
				e.Item.Cells[e.Item.Cells.Count-1].Text="<a style=\"color:red\">删除</a>"; 
			}

			
		}

		private void BtnDels_Click(object sender, System.EventArgs e)
		{
			try
			{
				foreach(DataGridItem MyDataGridItem in DataGrid1.Items)  
				 { 
					// Assumes every row template contains a CheckBox with this ID.
					CheckBox MtCheckBox=(CheckBox)MyDataGridItem.FindControl("CheckBox1"); 
					if(MtCheckBox.Checked==true)
					{ 
						string Str=MyDataGridItem.Cells[1].Text;

						DirectoryInfo Dir=new DirectoryInfo(PathFolder());
						
						FileInfo[] Files=Dir.GetFiles(Str);
						foreach(FileInfo MyFile in Files)
						{
							if(MyFile.Exists)
							{
								MyFile.Delete();
							}
						}
					}
				}
				DataGridBind();		
				new Msg(this).Show("删除成功");
			}
			catch(Exception eErr)
			{
				new Msg(this).Show("删除失败:"+eErr.Message);
			}
		}

		private void BtnCopys_Click(object sender, System.EventArgs e)
		{
			DataGridBind();			
		}
	}
}
