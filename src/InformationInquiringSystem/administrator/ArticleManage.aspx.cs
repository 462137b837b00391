/*
 * Manages articles in article_Info, grouped by the categories in article_sort, with a list view
 * (NewListDiv) and an add/edit form (SeeGbook) that are shown in turn. Page_Load checks whether
 * the "ReadOnly" config cookie contains "&AdminArticle&" and, if so, disables every write button.
 * On the first request it fills both category drop-downs and binds the grid for the selected
 * category. Add, edit and delete handlers build SQL by string concatenation, escaping text with
 * SqlText and reducing ids to integers with SqlId, then rebind the grid through
 * DdlArticleSort_SelectedIndexChanged.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;
namespace InformationInquiringSystem.administrator
{

	public partial class ArticleManage : Page
	{
		/// <summary>
		/// Cells are read by index: 1 holds the article id, 2 the title, 5 and 6 are overwritten
		/// for read-only or locked rows, and 7 holds the lock flag as text.
		/// </summary>
		protected DataGrid DataGrid1;
		protected LinkButton LbtnAddNews;
		protected HtmlGenericControl SeeGbook;
		protected FreeTextBoxControls.FreeTextBox TbArticle_Content;
		protected Button BtnAdd;
		protected Button BtnBack;
		protected TextBox TbArticle_Title;
		protected TextBox TbArticle_Author;
		protected TextBox TbArticle_Link;
		protected DropDownList DdlAlst;
		protected RequiredFieldValidator RequiredFieldValidator1;
		protected RequiredFieldValidator RequiredFieldValidator2;
		protected Button BtnEdit;
		/// <summary>
		/// Holds the id of the article being edited and is cleared when a new one is started.
		/// </summary>
		protected Label LbAID;
		protected Button BtnUppic;
		/// <summary>
		/// Passed to Sys.UpFileAdmin as the size limit and shown with "KB" in the size error, so it
		/// must parse as an integer.
		/// </summary>
		protected Label LbZjzSize;
		protected HtmlInputFile upFilePic;
		protected CheckBox CbIsLock;
		protected DropDownList DdlArticleSort;
		protected Button BtnDelCmd;
		protected Label LbZjzType;
		protected HtmlGenericControl NewListDiv;
	
		private void Page_Load(object sender,System.EventArgs e){/// <summary>
			/// 页面加载调用函数（由@Page Language="C#"指定用该页面加载调用的函数）
			/// </summary>
			/// <param name="sender">对象</param>
			/// <param name="e">参数</param>	
			
			//判断页面个人权限
				if(Sys.GetSysConfigCookie(this,"ReadOnly").IndexOf("&AdminArticle&")!=-1){//是否只读权限
					Response.Write("<script>parent.txtFun.value=\"文章管理[管理文章/只读]模块\";</script>");
					BtnAdd.Enabled=false;//只读权限
					BtnEdit.Enabled=false;//只读权限
					BtnUppic.Enabled=false;//只读权限
					BtnDelCmd.Enabled=false;//只读权限
				}

				// The read-only check above runs on every postback, but lists and grid are bound
				// only on the first request.
				if(!IsPostBack){
					GetAlstHand();//绑定专栏类别	
					SeeGbook.Visible=false;
					// GetAlstHand leaves the first item selected, which is the lowest category id.
					// With no categories the value is empty, and SqlId turns it into "0".
					DdlArticleSort_SelectedIndexChanged(DdlArticleSort.SelectedValue);//产生数据表
				}
		}
		protected override void OnInit(EventArgs e)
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
			this.BtnAdd.Click += new System.EventHandler(this.BtnAdd_Click);
			this.BtnEdit.Click += new System.EventHandler(this.BtnEdit_Click);
			this.BtnBack.Click += new System.EventHandler(this.BtnBack_ServerClick);
			this.BtnUppic.Click += new System.EventHandler(this.BtnUppic_ServerClick);
			this.BtnDelCmd.Click += new System.EventHandler(this.BtnDelCmd_Click);
			this.LbtnAddNews.Click += new System.EventHandler(this.BtnAdd_ServerClick);
			this.LbtnAddNews.Click += new System.EventHandler(this.LbtnAddNews_ServerClick);
			this.DataGrid1.ItemCommand += new DataGridCommandEventHandler(this.DataGrid1_ItemCommand);
			this.DataGrid1.PageIndexChanged += new DataGridPageChangedEventHandler(this.DataGrid1_PageIndexChanged);
			this.DataGrid1.ItemDataBound += new DataGridItemEventHandler(this.DataGrid_ItemDataBound);
		}

		private void BtnAdd_ServerClick(object sender, System.EventArgs e) {/// <summary>
			/// 增加按钮
			/// </summary>
			SeeGbook.Visible=true;
			TbArticle_Author.Text=GetUserName();
			TbArticle_Title.Text="";TbArticle_Link.Text="";TbArticle_Content.Text="";
			// An empty id marks the form as a new article rather than an edit.
			LbAID.Text="";
			NewListDiv.Visible=false;
			BtnAdd.Visible=true;
			BtnEdit.Visible=false;
		}
	
		private void BtnAdd_Click(object sender, System.EventArgs e) {/// <summary>
			/// 增加执行句
			/// </summary>
			int ddlint=int.Parse(DdlAlst.SelectedValue);
			string Title=TbArticle_Title.Text;//标题
			string Author=TbArticle_Author.Text;//来源
			string Link=TbArticle_Link.Text;//链接
			string Content=TbArticle_Content.Text;//内容
			bool isLock=CbIsLock.Checked;//判断是否锁定
			DateTime AddTime=System.DateTime.Now;
			// The bool and DateTime go in through their default ToString, so the stored text
			// depends on the server culture. ddlint comes from int.Parse, which throws on an empty
			// value such as the placeholder item SeeArticle can add.
			string SQLString="Insert into article_Info(aCid,aTitle,aAuthor,aLink,aAddTime,aContent,aIsLock) values ("+ddlint+",'"+SqlText(Title)+"','"+SqlText(Author)+"','"+SqlText(Link)+"','"+AddTime+"','"+SqlText(Content)+"',"+isLock+")";
			DAL MyAdo=new DAL();
			MyAdo.ExecuteCmd(SQLString);
			Sys.WriteLog("&AdminArticle&",GetUserName(),"article_Info",Title,true,System.DateTime.Now);
			new Msg(this).Show("添加 成功！");
			SeeGbook.Visible=false;NewListDiv.Visible=true;
			//重新绑定
			DdlArticleSort_SelectedIndexChanged(DdlArticleSort.SelectedValue);
		}
		/// <summary>
		/// 执行用户名名称
		/// </summary>
		/// <returns></returns>
		private string GetUserName()
		{
			// The cast throws InvalidCastException if the current identity is not a FormsIdentity.
			System.Web.Security.FormsIdentity id=(FormsIdentity) User.Identity;
			return id.Name;
		}
		
		private void BtnEdit_Click(object sender, System.EventArgs e) {/// <summary>
			/// 编辑按扭
			/// </summary>
			int ddlint=int.Parse(DdlAlst.SelectedValue);
			string Title=TbArticle_Title.Text;//标题
			string Author=TbArticle_Author.Text;//来源
			string Link=TbArticle_Link.Text;//链接
			string Content=TbArticle_Content.Text;//内容
			DateTime AddTime=System.DateTime.Now;
			bool isLock=CbIsLock.Checked;//判断是否锁定
			// aAddTime is reset to the current time on every edit. An empty or non-numeric LbAID
			// becomes "where id=0".
			string SQLString="update article_Info set aCid="+ddlint+",aTitle='"+SqlText(Title)+"',aAuthor='"+SqlText(Author)+"',aLink='"+SqlText(Link)+"',aAddTime='"+AddTime+"',aIsLock="+isLock+",aContent='"+SqlText(Content)+"' where id="+SqlId(LbAID.Text);
			DAL MyAdo=new DAL();
			Sys.WriteLog("&AdminArticle&",GetUserName(),"article_Info",Title,true,System.DateTime.Now);
			MyAdo.ExecuteCmd(SQLString);
			new Msg(this).Show("修改 成功！");
			SeeGbook.Visible=false;NewListDiv.Visible=true;
			//重新绑定
			DdlArticleSort_SelectedIndexChanged(DdlArticleSort.SelectedValue);
		}
		
		private void BtnBack_ServerClick(object sender, System.EventArgs e) {/// <summary>
			/// 返回上一节点
			/// </summary>
			SeeGbook.Visible=false;
			NewListDiv.Visible=true;
		}
	
		private void DelArticle(string Nid){/// <summary>
			/// 删除活动核心调用函数
			/// </summary>
			DAL MyAdo=new DAL();
			string SQLString="delete from article_Info where id="+SqlId(Nid);
			MyAdo.ExecuteCmd(SQLString);
		}
			
		//绑定列表下拉菜单
		private void GetAlstHand(){
			// Both lists get the same rows in id order, so their values match. Clearing them first
			// stops repeat calls from adding duplicates.
			DAL MyAdo=new DAL();
			string SQLstr="select id,aName from article_sort order by id";
			MyAdo.FillDataTable(SQLstr,"table");
			DdlArticleSort.Items.Clear();
			DdlAlst.Items.Clear();
			//绑定专栏
			for(int i=0; i<MyAdo.dt.Rows.Count; i++){
				DdlAlst.Items.Add(new ListItem(MyAdo.dt.Rows[i]["aName"].ToString(),MyAdo.dt.Rows[i]["id"].ToString()));
				DdlArticleSort.Items.Add(new ListItem(MyAdo.dt.Rows[i]["aName"].ToString(),MyAdo.dt.Rows[i]["id"].ToString()));
			}
		}
		//产生数据表
		private void DdlArticleSort_SelectedIndexChanged(string lmint){
			// The join supplies the category name as aSName, and rows come newest id first.
			string SQLString=@"select A.*,S.aName as aSName from article_Info A,article_Sort S where A.aCid="+SqlId(lmint)+" and A.aCid=S.id order by A.id desc";
			DAL MyAdo=new DAL();MyAdo.FillDataTable(SQLString,"table");
			DataGrid1.DataSource=MyAdo.dt;
			DataGrid1.DataBind();
			// Clears any highlighted row after rebinding.
			DataGrid1.SelectedIndex=-1;
		}		
		
		//锁定判断
		private void DataGrid_ItemDataBound(object sender,DataGridItemEventArgs e){/// <summary>
			/// 判断生成等级的图片
			/// </summary>
			/// <param name="sender">对象</param>
			/// <param name="e">事件函数</param>
			if(Sys.GetSysConfigCookie(this,"ReadOnly").IndexOf("&AdminArticle&")!=-1){//当为只读状态下
				// This handler also runs for header and footer items, so their cells 5 and 6 are
				// replaced too in read-only mode.
				e.Item.Cells[6].Text="<img src=\"../Picture/key.gif\">";
				e.Item.Cells[5].Text="&nbsp;";
			}
			//判断是否锁定并填充锁定图
			if(e.Item.Cells[7].Text.ToLower()=="true"){
				e.Item.Cells[6].Text="<img src=\"../Picture/Lock.gif\">";
				e.Item.Cells[2].Text="<font color='red'>"+e.Item.Cells[2].Text;//红色
			}
		}

		private void SeeArticle(string Nid){/// <summary>
			/// 显示公告
			/// </summary>
			DAL MyAdo=new DAL();
			// Rows[0] below throws if no article has this id.
			string SQLString="Select * from article_Info where id="+SqlId(Nid);
			MyAdo.FillDataTable(SQLString,"temTable");
			TbArticle_Author.Text=MyAdo.dt.Rows[0]["aAuthor"].ToString();
			TbArticle_Title.Text=MyAdo.dt.Rows[0]["aTitle"].ToString();
			TbArticle_Link.Text=MyAdo.dt.Rows[0]["aLink"].ToString();
			TbArticle_Content.Text=MyAdo.dt.Rows[0]["aContent"].ToString();
			LbAID.Text=MyAdo.dt.Rows[0]["id"].ToString();
			CbIsLock.Checked=(bool)MyAdo.dt.Rows[0]["aIsLock"];
			// When aShenHe is true, both editing and changing the lock are disabled.
			BtnEdit.Enabled=!(bool)MyAdo.dt.Rows[0]["aShenHe"];
			CbIsLock.Enabled=!(bool)MyAdo.dt.Rows[0]["aShenHe"];
			// If aCid matches no DdlAlst value, a placeholder with an empty value is appended
			// before aCid is assigned as the selection.
			bool isFind=false;
			for(int i=0;i<DdlAlst.Items.Count;i++){
				if(DdlAlst.Items[i].Value==MyAdo.dt.Rows[0]["aCid"].ToString()){
					isFind=true;}
			}
			if(!isFind){
				DdlAlst.Items.Add(new ListItem("请选择专栏",""));
			}
			DdlAlst.SelectedValue=MyAdo.dt.Rows[0]["aCid"].ToString();
		}
	
		private void DataGrid1_ItemCommand(object source,DataGridCommandEventArgs e){/// <summary>
			/// 活动器
			/// </summary>
			if(e.CommandName=="Edit"){
				// Cell 1 supplies the id.
				SeeArticle(e.Item.Cells[1].Text);
				SeeGbook.Visible=true;BtnAdd.Visible=false;//编辑时，增加按扭为假
				BtnEdit.Visible=true;
			}
			if(e.CommandName=="Delete"){
				// Locked rows are refused here, and nothing is logged or deleted.
				bool isLock=e.Item.Cells[7].Text.ToLower()=="true";//判断是否锁定
				if(isLock){
					new Msg(this).Show("已锁定的文章不能被您修改！");return;
				}
				// The log entry uses the title and id taken from the grid row before the row is
				// removed.
				Sys.WriteLog("&AdminArticle&",GetUserName(),"article_Info","删除:"+e.Item.Cells[2].Text+"(ID:"+e.Item.Cells[1].Text+")",true,System.DateTime.Now);
				DelArticle(e.Item.Cells[1].Text);
				DdlArticleSort_SelectedIndexChanged(DdlArticleSort.SelectedValue);//产生数据表
				new Msg(this).Show("文章内容 操作成功！");
			}
		}
			
		//翻页事件
		private void DataGrid1_PageIndexChanged(object source,DataGridPageChangedEventArgs e){/// <summary>
			/// 翻页事件
			/// </summary>
			DataGrid1.SelectedIndex=-1;//让翻页时不出现反色
			// The new page index only shows after the data is bound again.
			DataGrid1.CurrentPageIndex=e.NewPageIndex;
			DdlArticleSort_SelectedIndexChanged(DdlArticleSort.SelectedValue);
		}
	
		private void BtnDelCmd_Click(object sender, System.EventArgs e) {/// <summary>
			/// 批量删除
			/// </summary>
			string gidlist="";
			try {
				foreach(DataGridItem dr in DataGrid1.Items){
					CheckBox cb=(CheckBox)dr.FindControl("CheckBox1");
					// Locked rows are skipped even when checked. A missing "CheckBox1" makes cb
					// null, and the resulting exception goes to the catch below.
					if(cb.Checked && dr.Cells[7].Text.ToLower()!="true"){
						string gid=dr.Cells[1].Text;//获取ID
						DelArticle(gid);//调用删除函数
						gidlist=gidlist+gid+",";
					}
				}
                Sys.WriteLog("&AdminArticle&", GetUserName(), "article_Info", "批量删除ID为:" + gidlist, true, System.DateTime.Now);
                DdlArticleSort_SelectedIndexChanged(DdlArticleSort.SelectedValue);
                new Msg(this).Show("批量删除ID:" + gidlist);
			}catch(Exception ex){
				new Msg(this).Show("批量删除：在操作过程中时，出现错误：\\r"+ex.Message);
			}
		}
			
		private void LbtnAddNews_ServerClick(object sender, System.EventArgs e) {/// <summary>
			/// 刷新本模块
			/// </summary>
			DdlArticleSort_SelectedIndexChanged(DdlArticleSort.SelectedValue);
		}
	
		private void BtnUppic_ServerClick(object sender, System.EventArgs e) {/// <summary>
			/// 文章内容增加附件
			/// </summary>
			Msg mes=new Msg(this);
			string fName="";
			string imgUrl=upFilePic.PostedFile.FileName.ToLower();
			string extName=System.IO.Path.GetExtension(imgUrl).Replace(".","");//扩展名
			// Keeps only the text after the last backslash, so a full client path sent as the file
			// name reduces to its bare name, lowercased and without extension.
			string fileName=System.IO.Path.GetFileNameWithoutExtension(imgUrl.Substring(imgUrl.LastIndexOf(@"\")+1));
			fName=Sys.UpFileAdmin(this,upFilePic,"../UpFile/"+fileName,Convert.ToInt32(LbZjzSize.Text),LbZjzType.Text);
			// Sys.UpFileAdmin reports failures as sentinel strings, and each one returns before
			// the content is touched.
			if(fName=="" || fName=="error"){mes.Show("上传失败！允许的文件类型："+LbZjzType.Text);return;}
			if(fName=="sizelimit"){mes.Show("上传失败！\\r文件大小超过"+LbZjzSize.Text+"KB限制");return;}
			if(fName=="noFile"){mes.Show("您没有选择文件，请重新选择要上传的文件");return;}
			if(fName=="filevadded"+LbZjzType.Text){mes.Show("上传失败！\\r文件类型不符合："+LbZjzType.Text);return;}
			mes.Show("上传成功！");
			// Images are appended as an img tag. Its src is the lowercased request URL with
			// "admin/articlemanage.aspx" removed, followed by fName.
			if(extName=="jpg" || extName=="gif" || extName=="bmp"){
				TbArticle_Content.Text=TbArticle_Content.Text+"<img src='"+Request.Url.AbsoluteUri.ToLower().Replace("admin/articlemanage.aspx","")+fName+"' border='0'>";
			}
			// doc and pdf files become a download link. Other allowed types upload without
			// changing the content.
			if(extName=="doc" || extName=="pdf"){
				TbArticle_Content.Text=TbArticle_Content.Text+"<a href='"+fName+"' target='_blank'>附件下载："+fileName+"</a>";
			}
        }

		/// <summary>
		/// Doubles single quotes so text stays inside a quoted SQL literal, e.g. "it's" becomes
		/// "it''s". Null gives "".
		/// </summary>
		private static string SqlText(string s){
			return s==null?"":s.Replace("'","''");
		}

		/// <summary>
		/// Any text that is not a whole number in long range, e.g. "12x" or "", becomes "0", so the
		/// SQL matches only an id of 0.
		/// </summary>
		private static string SqlId(string s){
			long n;
			return long.TryParse(s,out n)?n.ToString():"0";
		}
	}
}
