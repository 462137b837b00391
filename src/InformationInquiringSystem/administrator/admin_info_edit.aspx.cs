/*
 * Loads one admin record, chosen by the id query value, into an edit form and writes the edits
 * back with an update statement. Page_Load fills the form through showInfo on the first request,
 * and btnOK_Click rebuilds the statement from the controls on postback. Callers whose
 * Sys.FindPower result is not "1" may save only their own record, and its stored power is kept.
 */
using System;
using System.Data;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace InformationInquiringSystem.administrator
{
	public class admin_info_edit : Page
	{
		protected Label Label1, Label2, Label4, Label5, Label6, LbTs;
		protected TextBox tbName, tbPass, tbEmail, tbQQ, tbTel, TbRealName;
		protected RequiredFieldValidator RequiredFieldValidator1, RequiredFieldValidator3;
		protected RegularExpressionValidator RegularExpressionValidator1;
		protected Button btnOK, btnCancle;
		protected ValidationSummary ValidationSummary1;
		protected DropDownList tbType;
		protected HyperLink LinkCpsd;
		protected Panel Panel1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				// Without an admin query value, the first request redirects to admin.aspx, so
				// showInfo never runs.
				if(Request["admin"] == null)
				{
					Response.Redirect("admin.aspx?url=administrator/info.aspx");
				}else
				{
					// int.Parse throws if id is missing or not numeric.
					int num = int.Parse(Request["id"]);
					showInfo(num);
				}
			}
			// This check runs on postbacks too, so a cookie value containing "1" keeps saving
			// disabled.
			if(Sys.GetSysConfigCookie(this,"notxiugai").IndexOf("1") != -1) 
			{
				btnOK.Enabled = false;
				LbTs.Text = "系统禁止修改管理员！";
			}
		}

		/// <summary>
		/// Rows[0] throws if no record has this id.
		/// </summary>
		private void showInfo(int id)
		{
			string SQLstr = "select * from admin where id=" + id;
			DAL dal = new DAL();

			DataTable dt = dal.getDataTable(SQLstr,"表");
			tbName.Text = dt.Rows[0]["name"].ToString();
			// The stored password is never shown; btnOK_Click compares the box to this same text
			// to tell an untouched box from a new password.
			tbPass.Text = "DratevikRalsazaInformationInquiringSystem";
			TbRealName.Text = dt.Rows[0]["realname"].ToString();
			tbQQ.Text = dt.Rows[0]["qq"].ToString();
			tbEmail.Text = dt.Rows[0]["email"].ToString();
			tbTel.Text = dt.Rows[0]["tel"].ToString();
			// FindByValue returns null when no item matches the stored power, and setting Selected
			// then throws.
			tbType.Items.FindByValue(dt.Rows[0]["power"].ToString()).Selected = true;

			// Saving stays enabled only when the record's name matches Sys.getAdminName.
			if(Sys.FindPower(this) != "1")
			{
				if(tbName.Text != Sys.getAdminName(this))
				{
					btnOK.Enabled = false;
				}
				tbType.Enabled = false;
				tbPass.Enabled = false;
				// The change-password link appears only when the forms login name equals the
				// record's name.
				if(GetUserName()==tbName.Text)
					LinkCpsd.Visible = true;
				else
					LinkCpsd.Visible = false;
			}
			else
			{
				tbType.Enabled = true;
				tbPass.Enabled = true;
				LinkCpsd.Visible = false;
			}
		}
		
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnCancle.Click += new System.EventHandler(this.btnCancle_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		private void btnCancle_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("info.aspx");
		}

		private string GetUserName()
		{
			// The cast throws if the identity is not a FormsIdentity.
			FormsIdentity fi = (FormsIdentity)HttpContext.Current.User.Identity;
			return fi.Name;
		}

		/// <summary>
		/// Doubles single quotes for a quoted SQL literal, so O'Neil becomes O''Neil; null is
		/// returned unchanged.
		/// </summary>
		private string SqlText(string value)
		{
			if(value == null)
				return value;
			return value.Replace("'", "''");
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			int num = int.Parse(Request["id"]);
			string name,power,email,rname,qq,tel;
			name = tbName.Text.Trim();
			power = tbType.SelectedValue;
			email = tbEmail.Text.Trim();
			rname = TbRealName.Text.Trim();
			qq = tbQQ.Text.Trim();
			tel = tbTel.Text.Trim();

			// Rereads the record on the server rather than trusting disabled controls. Another
			// user's record returns silently; otherwise power comes from the database and the
			// password box is reset, so pass is left out.
			if(Sys.FindPower(this) != "1")
			{
				DataTable dt = new DAL().getDataTable("select * from admin where id=" + num,"表");
				if(dt.Rows[0]["name"].ToString() != Sys.getAdminName(this))
					return;
				power = dt.Rows[0]["power"].ToString();
				tbPass.Text = "DratevikRalsazaInformationInquiringSystem";
			}

			string cmdText;

			if(tbPass.Text.Trim() == "DratevikRalsazaInformationInquiringSystem")
				cmdText = @"update [admin] set 
				[name] = '" + SqlText(name) + @"' ,
				[power]='" + SqlText(power) + @"' ,
				[email]='" + SqlText(email) + @"' ,
				[qq]='" + SqlText(qq) + @"',
				[realname] = '" + SqlText(rname) + @"' ,
				[tel]='" + SqlText(tel) + @"' where [ID] = "+num;
			else
			{
				// The marker check trims the box, but the hashed text is not trimmed.
				string pass = new MySecurity().MD5(tbPass.Text);
				cmdText = @"update [admin] set 
				[name] = '" + SqlText(name) + @"' ,
				[pass] = '" + SqlText(pass) + @"' ,
				[power]='" + SqlText(power) + @"' ,
				[email]='" + SqlText(email) + @"' ,
				[qq]='" + SqlText(qq) + @"',
				[realname] = '" + SqlText(rname) + @"' ,
				[tel]='" + SqlText(tel) + @"' where [ID] = "+num;
			}

			// Both outcomes are logged with a success flag and reported through Msg.
			try
			{
				DAL dal = new DAL();
				dal.ExecuteCmd(cmdText);
				Sys.WriteLog("update_admininfo",GetUserName(),"系统管理 -->> 管理员信息修改",name,true,System.DateTime.Now);
				new Msg(this).Show("管理员信息修改成功！");
			}
			catch(Exception ex)
			{
				Sys.WriteLog("update_admininfo",GetUserName(),"系统管理 -->> 管理员信息修改",name,false,System.DateTime.Now);
				new Msg(this).Show("修改过程出现如下错误：\\n" + HttpUtility.JavaScriptStringEncode(ex.Message));
			}
		}
	}
}
