/*
 * Gives administrators a page to list, add, edit and soft-delete rows of the Channel table, and
 * writes each insert, update and delete to a log through Sys.WriteLog. On first load BindDataGrid
 * fills DataGrid1 with rows whose IsDel is 0. A Channel query string switches the form from insert
 * to update mode and fills it through SetControlState. The grid's Edit command redirects back to
 * this page with that query string, and BtnUpdate_Click reads the same id again.
 * DataGrid1_ItemBound rewrites raw cell values into display text, and DataGrid1_Delete reads that
 * rewritten text back.
 */
namespace InformationInquiringSystem.administrator {
    using System;
    using System.Data;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    public class ChannelManage : System.Web.UI.Page {
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div3;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div5;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div6;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div4;
        protected System.Web.UI.WebControls.TextBox TbChannelName;
        protected System.Web.UI.WebControls.TextBox TbChannelLink;
        protected System.Web.UI.WebControls.TextBox TbChannelOrder;
        protected System.Web.UI.WebControls.DropDownList DdlChannelType;
        protected System.Web.UI.WebControls.DropDownList DdlOpenType;
        protected System.Web.UI.WebControls.CheckBox CbIsUsed;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div7;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div8;
        protected System.Web.UI.WebControls.Button BtnInsert;
        protected System.Web.UI.WebControls.Button BtnUpdate;
        protected System.Web.UI.WebControls.Button BtnBack;
        protected FreeTextBoxControls.FreeTextBox TbChannelContent;
        protected System.Web.UI.WebControls.DataGrid DataGrid1;
        /// <summary>
        /// Created once per request in the constructor and shared by BtnInsert_Click,
        /// SetControlState and DataGrid1_Delete; the update handler and BindDataGrid use their own
        /// DAL instances instead.
        /// </summary>
        DAL dalObj;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        /// <summary>
        /// Created in Page_Load, which runs before postback event handlers, so every handler that
        /// calls myMsg.Show finds it set.
        /// </summary>
        Msg myMsg;

        public ChannelManage() {
            dalObj = new DAL();
        }

        private void Page_Load(object sender, System.EventArgs e) {
            myMsg = new Msg(this);
            // IndexOf returns -1 when the adminLevel cookie value does not contain
            // SuperAdministrator; any other result disables both save buttons and writes the
            // notice into the response, while the grid is still bound below.
            int isSuperAdministrator = Sys.GetSysConfigCookie(this,"adminLevel").IndexOf("SuperAdministrator");
            if (isSuperAdministrator!=-1) {
                BtnInsert.Enabled = false;
                BtnUpdate.Enabled = false;
                Response.Write("您正在使用的账户没有权限");
            }
            // The grid is bound and the form filled only on the first GET, not on postbacks.
            if (!IsPostBack)
            {
                BindDataGrid();
                BtnInsert.Visible = true;
                BtnUpdate.Visible = false;
                if (Request.QueryString["Channel"]!=null)
                {
                    // int.Parse throws FormatException for a non-numeric Channel value such as
                    // ?Channel=abc.
                    int channel = int.Parse(Request.QueryString["Channel"]);
                    BtnInsert.Visible = false;
                    BtnUpdate.Visible = true;
                    SetControlState(channel);
                }
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e) {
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
        private void InitializeComponent() {    
            this.DataGrid1.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_Cancel);
            this.BtnInsert.Click += new System.EventHandler(this.BtnInsert_Click);
            this.BtnUpdate.Click += new System.EventHandler(this.BtnUpdate_Click);
            this.BtnBack.Click += new System.EventHandler(this.BtnBack_Click);
            this.DataGrid1.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_Edit);
            this.DataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_Delete);
            this.DataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemBound);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void BtnInsert_Click(object sender, System.EventArgs e)
        {
            string name=TbChannelName.Text.Trim();
            string type=DdlChannelType.SelectedValue;
            string link=TbChannelLink.Text.Trim();
            string openType=DdlOpenType.SelectedValue;
            string content=TbChannelContent.Text;
            bool isUsed=CbIsUsed.Checked;
            // Convert.ToInt32 throws FormatException when the order box is empty or not a number,
            // so nothing is inserted or logged in that case.
            int order=System.Convert.ToInt32(TbChannelOrder.Text.Trim());

            string strCmd="insert into [Channel] ([Name],[Type],[Link],[OpenType],[Content],[IsUsed],[IsDel],[Order]) values ('";
            // Single quotes in the text values are doubled so they stay inside the quoted SQL
            // literals, e.g. it's becomes it''s; isUsed and false are appended through
            // bool.ToString, giving True or False, and new rows always start with IsDel false.
            string sqlCmd=strCmd + name.Replace("'","''") + "','" + type.Replace("'","''") + "','" + link.Replace("'","''") + "','" + openType.Replace("'","''")  +"','"+content.Replace("'","''")+"',"+isUsed+","+false+",'"+order+"')";

            // An exception from ExecuteCmd leaves the handler before the log entry and success
            // message below.
            dalObj.ExecuteCmd(sqlCmd);

            //写入日志
            string controlUrl = "administrator/ChannelManage.aspx";
            string userName = GetUserName();
            string actValue = "InsertChannel";
            string actParameter = name;
            Sys.WriteLog(controlUrl,userName,actValue,actParameter,true,System.DateTime.Now);
            //写入日志

            myMsg.Show("添加成功","administrator/ChannelManage.aspx");
        }
		
        /// <summary>
        /// Sorting by Order descending, then Id ascending, lists rows (Id 3, Order 5), (Id 1, Order
        /// 5), (Id 7, Order 2) as Id 1, Id 3, Id 7. Rows with IsDel 1 are left out, which is what
        /// makes DataGrid1_Delete's update hide a row.
        /// </summary>
        private void BindDataGrid()
        {
            string strSQL=@"select * from Channel where IsDel=0 order by [Order] desc,Id";
            DAL dal=new DAL();
            dal.FillDataTable(strSQL,"ChannelTable");
            DataGrid1.DataSource=dal.dt;
            DataGrid1.DataBind();
        }

        /// <summary>
        /// When no row has that ID the form keeps its empty values; setting
        /// DropDownList.SelectedValue throws when the stored Type or OpenType is not among the
        /// list's items, and Convert.ToBoolean expects the IsUsed text to be True or False.
        /// </summary>
        private void SetControlState(int Channel)
        {
            string strSQL="select * from [Channel] where ID="+Channel;

            dalObj.FillDataTable(strSQL,"TempChannel");
            if (dalObj.dt.Rows.Count>0)
            {
                TbChannelName.Text=dalObj.dt.Rows[0]["Name"].ToString();
                DdlChannelType.SelectedValue=dalObj.dt.Rows[0]["Type"].ToString();
                TbChannelLink.Text=dalObj.dt.Rows[0]["Link"].ToString();
                DdlOpenType.SelectedValue=dalObj.dt.Rows[0]["OpenType"].ToString();
                TbChannelContent.Text=dalObj.dt.Rows[0]["content"].ToString();
                CbIsUsed.Checked=System.Convert.ToBoolean(dalObj.dt.Rows[0]["IsUsed"].ToString());
                TbChannelOrder.Text=dalObj.dt.Rows[0]["Order"].ToString();
            }
			
        }

        private void DataGrid1_Edit(object sender, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Cell 0 holds the channel Id; the redirect starts a fresh GET, so Page_Load's
            // first-load branch switches to update mode and fills the form.
            Response.Redirect("ChannelManage.aspx?Channel="+e.Item.Cells[0].Text.Trim());
        }

        private void BtnUpdate_Click(object sender, System.EventArgs e)
        {
            // The id comes from the query string that DataGrid1_Edit put on the URL, so the update
            // targets the row loaded into the form; when the parameter is absent, int.Parse throws
            // ArgumentNullException.
            int channel=int.Parse(Request.QueryString["Channel"]);
            string name=TbChannelName.Text.Trim();
            string type=DdlChannelType.SelectedValue;
            string link=TbChannelLink.Text.Trim();
            string openType=DdlOpenType.SelectedValue;
            string content=TbChannelContent.Text;
            bool isUsed=CbIsUsed.Checked;
            int order=System.Convert.ToInt32(TbChannelOrder.Text.Trim());

            // Built the same way as the insert statement, but IsDel is left unchanged and Order is
            // written without quotes.
            string strCmd="update  [Channel] set "+"[Name]='"+name.Replace("'","''") +"',"+"[Type]='"+type.Replace("'","''")+"',"+"[Link]='"+link.Replace("'","''")+"',"+"[OpenType]='"+openType.Replace("'","''")+"',"+"[Content]='"+content.Replace("'","''")+"',"+"[IsUsed]="+isUsed+","+"[Order]="+order+" where ID="+channel;

            //写入日志
            try
            {
                // The log and message calls sit inside the try, so a failed command instead writes
                // a log entry with success false and shows the exception message.
                new DAL().ExecuteCmd(strCmd);
                Sys.WriteLog("administrator/ChannelManage.aspx",GetUserName(),"UpdateChannel",name+"更新成功(Id:"+channel.ToString()+")",true,System.DateTime.Now);
                myMsg.Show("更新成功","administrator/ChannelManage.aspx");
            }
            catch(Exception ex)
            {
                Sys.WriteLog("administrator/ChannelManage.aspx",GetUserName(),"UpdateChannel",name+"更新失败(Id:"+channel.ToString()+")",false,System.DateTime.Now);
                myMsg.Show("更新失败，原因："+ex.Message);
            }
            //写入日志
        }


        private void DataGrid1_Delete(object sender, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Deletion only sets IsDel to 1 and keeps the row; int.Parse throws if cell 0 is not a
            // number, and the cast below requires column 1 to render a HyperLink as its first
            // control.
            string strCmd="update [Channel] set IsDel=1 where id="+System.Int32.Parse(e.Item.Cells[0].Text);
            HyperLink channelLink=(HyperLink)e.Item.Cells[1].Controls[0];

            // Cell 5 holds the text DataGrid1_ItemBound wrote, so a row whose IsUsed was False now
            // reads 未使用 and is refused with a failure log entry; ToLower leaves those characters
            // unchanged.
            if (e.Item.Cells[5].Text.ToLower()=="未使用")
            {
                //写入日志
                Sys.WriteLog("administrator/ChannelManage.aspx",GetUserName(),"DeleteChannel",channelLink.Text+"("+e.Item.Cells[0].Text+")"+"删除失败",false,System.DateTime.Now);
                //写入日志
                myMsg.Show("未使用的频道不能删除");
                return;
            }

            try
            {
                dalObj.ExecuteCmd(strCmd);

                //写入日志
                Sys.WriteLog("administrator/ChannelManage.aspx",GetUserName(),"DeleteChannel",channelLink.Text+"("+e.Item.Cells[0].Text+")"+"删除成功",true,System.DateTime.Now);
                //写入日志

                myMsg.Show("删除成功");

                // Rebinding after the update drops the deleted row, since BindDataGrid only
                // selects rows with IsDel 0.
                BindDataGrid();
            }
            catch(System.Exception ex)
            {
                //写入日志
                Sys.WriteLog("administrator/ChannelManage.aspx",GetUserName(),"DeleteChannel",channelLink.Text+"("+e.Item.Cells[0].Text+")"+"删除失败",false,System.DateTime.Now);
                //写入日志
                myMsg.Show("删除失败,原因"+ex.Message);
            }
        }
		
        private string GetUserName()
        {
            // The cast throws InvalidCastException when the current identity is not a
            // FormsIdentity, so every logging path depends on forms authentication.
            FormsIdentity id =(FormsIdentity)User.Identity;
            return id.Name;
        }

        private void BtnBack_Click(object sender, System.EventArgs e)
        {
            // Redirecting without the query string returns the page to insert mode.
            Response.Redirect("ChannelManage.aspx");
        }

        private void DataGrid1_Cancel(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // -1 means no row is in edit mode.
            DataGrid1.EditItemIndex=-1;
			
            BindDataGrid();
        }

        private void DataGrid1_ItemBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {   
            DataGridItem dgItem=e.Item;
            // Runs for each grid item as it is bound. A False IsUsed becomes the 未使用 label and
            // column 7 is cleared; the second test then no longer matches, and a True value is
            // blanked, so only unused rows show a label.
            if (dgItem.Cells[5].Text=="False")
            {
                e.Item.Cells[5].Text="未使用";
                e.Item.Cells[7].Text="";
            }
            if (dgItem.Cells[5].Text=="True")
            {
                e.Item.Cells[5].Text="";
            }

            // The cookie is read again for every item; when it contains SuperAdministrator, column
            // 7 is cleared on every row.
            string adminLevel=Sys.GetSysConfigCookie(this,"adminLevel");
            if(adminLevel.IndexOf("SuperAdministrator")!=-1)
            {
                e.Item.Cells[7].Text="";
            }
           
            // The stored Type codes article and information are replaced with display labels; any
            // other code is shown as stored.
            if(dgItem.Cells[3].Text=="article")
            {
                dgItem.Cells[3].Text="文章列表";
            }

            if (dgItem.Cells[3].Text=="information")
            {
                dgItem.Cells[3].Text="信息快递";
            }           
        }
    }
}
