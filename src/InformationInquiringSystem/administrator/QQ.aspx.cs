/*
 * An administrator page that turns category-labelled lines typed into TbQQNo into an HTML table of
 * links, shows it in TbJS and LbInfo, and writes it into each QQ*.txt file in the site's /online
 * folder. A second button overwrites those same files with an empty line. On first load, a user
 * whose limit string contains "系统管理员" gets the inputs and the clear button disabled, TbQQNo
 * prefilled with the three labels, and a seeIt script that the generated links call to point the
 * frmBaseLpts frame at QQStatTt.asp.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using Security;

namespace InformationInquiringSystem.administrator
{
    /// <summary>
    /// 在线客户 的摘要说明。
    /// </summary>
    public class QQ : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.TextBox TbTitle;
        /// <summary>
        /// Receives the generated markup that BtnOK_Click also writes to disk.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox TbJS;
        protected System.Web.UI.WebControls.Button BtnOK;
        protected System.Web.UI.WebControls.Label LbInfo;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Handlers are attached in InitializeComponent before base.OnInit runs, so Load and both
        /// button clicks are wired for every request.
        /// </summary>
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
			BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
			this.BtnDelJs.Click += new System.EventHandler(this.BtnDelJs_Click);
			this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// Declared outside the designer region but still wired in InitializeComponent.
        /// </summary>
        protected System.Web.UI.WebControls.Button BtnDelJs;
        protected System.Web.UI.WebControls.TextBox TbQQNo;

        private void Page_Load(object sender, System.EventArgs e)
        {
			
            //判断用户是否具有权限
            if (!IsPostBack)
            {
				
                string UserManuLimit;
				// The limit string comes from the shared Sys helper, and the check below is a
				// substring match, so any value that contains the label passes.
				UserManuLimit = Sys.GetSysConfigCookie(this,"UserOnlineManageLimit");
				if (UserManuLimit.IndexOf("系统管理员")!=-1)
				{
					TbJS.Enabled = false;
					TbTitle.Enabled = false;
					TbQQNo.Enabled = false;
					BtnDelJs.Enabled = false;

					// The labels are joined by '\r', which BtnOK_Click turns into ';' before
					// splitting, so each label becomes its own item.
					TbQQNo.Text	=	"网络专线客户		◇" + System.Convert.ToString('\r') +	
								"网站建设客户		◇" + System.Convert.ToString('\r') +
								"域名转入事宜		◇";

					// Written straight into the response ahead of the page markup; the links built
					// in BtnOK_Click call seeIt with each item's remaining text.
					Response.Write("<script>function seeIt(idn){"+
						"window.frmBaseLpts.location.href = 'QQStatTt.asp?QQNo='+idn }</script>");
				}
			}
        }

        private void BtnOK_Click(object sender, System.EventArgs e)
        
        { 
             // instring and showstring receive identical rows; instring goes to TbJS and the
             // files, while showstring is embedded in the confirmation label.
             string instring = "";
             string showstring = "";
						
			instring = "<table >"+System.Environment.NewLine;
			instring = instring + "<tr>" + System.Environment.NewLine;
			instring = instring + "<td align='right'>" + System.Environment.NewLine;
			instring = instring + "<table width='388' border='0' cellspacing='1' cellpadding='0' bgcolor='#000099'>" + System.Environment.NewLine;
			instring = instring + "<tr>" + System.Environment.NewLine;
			instring = instring + "  <td align='right' bgcolor='#2D7EF6' height='10'>" + System.Environment.NewLine;
			instring = instring + "&nbsp<font face='Verdana, Arial, Helvetica, sans-serif' color='#FFFFFF'>&nbsp;&nbsp;</font>" + System.Environment.NewLine;
			instring = instring + "  </td>" + System.Environment.NewLine;
			instring = instring + "  <td bgcolor='#2D7EF6' height='10'>&nbsp<font face='Verdana, Arial, Helvetica, sans-serif' color='#FFFFFF'>" + TbTitle.Text.Trim() + "</font></td>";
			showstring = instring;

			// Trace: "网络专线客户123\r\n网站建设客户45" becomes "网络专线客户123;\n网站建设客户45", which splits into two
			// items; Trim drops the "\n", and removing the label leaves "123" and "45". ToLower is
			// applied to the whole text first.
			string[] QQItems = TbQQNo.Text.Replace(System.Convert.ToString('\r'),";").ToLower().Split(';');
			for (int i = 0; i < QQItems.Length; i++)
			{
				string tmpItem = QQItems[i].Trim();

				// The three label tests are independent and run on the untrimmed item, so an item
				// with no label adds no row (empty items from blank lines included), and an item
				// with two labels adds two rows.
				if (QQItems[i].IndexOf("网络专线客户") != -1)
				{
					// Only the label is removed, so any tabs or other characters between the label
					// and the number stay in the link text and in the seeIt argument.
					tmpItem = tmpItem.Replace("网络专线客户","");
					instring = instring + System.Environment.NewLine;
					instring = instring + "<tr><td align='right' bgcolor='#B5F7A7' height='10'>网络专线客户</td><td bgcolor='#B5F7A7' height='10'>&nbsp<a target='frmBaseLpts' href=\"javascript:seeIt('" + tmpItem + "')\"><font size='2'><font color='#FFFFFF'><u><font color='#000099'>" + tmpItem + "</font></u></font></font></a></td></tr>";
					showstring = showstring + System.Environment.NewLine;
					showstring = showstring + "<tr><td align='right' bgcolor='#B5F7A7' height='10'>网络专线客户</td><td bgcolor='#B5F7A7' height='10'>&nbsp<a target='frmBaseLpts' href=\"javascript:seeIt('" + tmpItem + "')\"><font size='2'><font color='#FFFFFF'><u><font color='#000099'>" + tmpItem + "</font></u></font></font></a></td></tr>";
				}

				if (QQItems[i].IndexOf("网站建设客户") != -1)
				{
					tmpItem = tmpItem.Replace("网站建设客户","");
					instring = instring + System.Environment.NewLine;
					showstring = showstring + System.Environment.NewLine;
					instring = instring + "<tr><td align='right' bgcolor='#B5F7A7' height='10'>网站建设客户</td><td bgcolor='#B5F7A7' height='10'>&nbsp<a target='frmBaseLpts' href=\"javascript:seeIt('" + tmpItem + "')\"><font size='2'><font color='#FFFFFF'><u><font color='#000099'>" + tmpItem + "</font></u></font></font></a></td></tr>";
					showstring = showstring + "<tr><td align='right' bgcolor='#B5F7A7' height='10'>网站建设客户</td><td bgcolor='#B5F7A7' height='10'>&nbsp<a target='frmBaseLpts' href=\"javascript:seeIt('" + tmpItem + "')\"><font size='2'><font color='#FFFFFF'><u><font color='#000099'>" + tmpItem + "</font></u></font></font></a></td></tr>";
				}

				if (QQItems[i].IndexOf("域名转入事宜") != -1)
				{
					tmpItem = tmpItem.Replace("域名转入事宜","");
					instring = instring + System.Environment.NewLine;
					showstring = showstring + System.Environment.NewLine;
					instring = instring + "<tr><td align='right' bgcolor='#B5F7A7' height='10'>域名转入事宜</td><td bgcolor='#B5F7A7' height='10'>&nbsp<a target='frmBaseLpts' href=\"javascript:seeIt('" + tmpItem + "')\"><font size='2'><font color='#FFFFFF'><u><font color='#000099'>" + tmpItem + "</font></u></font></font></a></td></tr>";
					showstring = showstring + "<tr><td align='right' bgcolor='#B5F7A7' height='10'>域名转入事宜</td><td bgcolor='#B5F7A7' height='10'>&nbsp<a target='frmBaseLpts' href=\"javascript:seeIt('" + tmpItem + "')\"><font size='2'><font color='#FFFFFF'><u><font color='#000099'>" + tmpItem + "</font></u></font></font></a></td></tr>";
				}
			}

			// Closes the inner table, the outer cell and row, and the outer table opened in the
			// header.
			instring = instring + System.Environment.NewLine;
			instring = instring + "</table>";
			instring = instring + System.Environment.NewLine;
			instring = instring + "</td></tr>";
			instring = instring + System.Environment.NewLine;
            instring = instring + "</table>";

			showstring = showstring + System.Environment.NewLine;
			showstring = showstring + "</table>";
			showstring = showstring + System.Environment.NewLine;
			showstring = showstring + "</td></tr>";
			showstring = showstring + System.Environment.NewLine;
			showstring = showstring + "</table>";
			
			TbJS.Text = instring;
			
			LbInfo.Text	=	"完成QQ在线客户  " + showstring +  "！" ;

			// The path is root-relative to the site, and only files that already match QQ*.txt are
			// rewritten; with no matching file, nothing is saved.
			DirectoryInfo QQdDir = new DirectoryInfo(Server.MapPath("/online"));
			FileInfo[] QQDirArr = QQdDir.GetFiles("QQ*.txt");
			foreach(FileInfo QQf in QQDirArr) 
			{
				try 
				{ 
					if (QQf.Exists)
					{ 
						StreamWriter SW;
						// CreateText replaces the file's previous contents with the new block.
						SW = QQf.CreateText();  
						SW.WriteLine(instring); 
						SW.Close();
					}
					else
					{ 
						QQf.Create();
						StreamWriter SW;
						SW = QQf.CreateText();
						SW.WriteLine(instring);
						SW.Close();
					}
				}
				catch (Exception exp)
				{ 
					// A failure on one file is reported in the response and the loop moves on to
					// the next file.
					Response.Write("无法写入，因为:\r\n" + exp.Message);
				}
			}

		}		

		//****************************************************************
        //*****2:把 文本格式的 QQ 文件 显示出来
        private void Show_List(object sender, System.EventArgs e)
		{
			// Each .txt file in /online is read in turn into TbJS, so the box ends up holding the
			// last file read; the pattern also takes files that do not start with QQ.
			DirectoryInfo dDir = new DirectoryInfo(Server.MapPath("/online"));
			FileInfo[] DirArr = dDir.GetFiles("*.txt");
			foreach(FileInfo f in DirArr) //检索所有以txt为后缀的文件
			{
				if (f.Exists) 
				{
					StreamReader SR = f.OpenText();
					TbJS.Text = SR.ReadToEnd();
				}
			}
		}


		//****************************************************************
        //*****3:清空 文本格式的 QQ 文件
        private void BtnDelJs_Click(object sender, System.EventArgs e)
		{
			// WriteLine of the empty string leaves each file holding just a line terminator.
			string demo = "";

			DirectoryInfo dDir = new DirectoryInfo(Server.MapPath("/online"));
			FileInfo[] DirArr = dDir.GetFiles("QQ*.txt");
			foreach(FileInfo f in DirArr) //检索所有以txt为后缀的文件
			{
				try 
				{ 
					if (f.Exists)
					{ 
						StreamWriter SW;
						SW = f.CreateText();  
						SW.WriteLine(demo); 
						SW.Close();
						// The label is set once per file, so its final text reflects the last file
						// processed.
						LbInfo.Text = "可安全清除！";
					};   
			
					if (!f.Exists)
					{ 
						f.Create();
						StreamWriter SW;
						SW = f.CreateText();
						SW.WriteLine(demo);
						SW.Close();
						LbInfo.Text = "安全清除！";
					};

				}
				catch (Exception exp)
				{ 
					// As in BtnOK_Click, an error on one file is written to the response and the
					// remaining files are still cleared.
					Response.Write("无法清除，因为:\r\n" + exp.Message);
				};
			}
		
		}

    }
}
