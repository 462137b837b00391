using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using Xunit;

// The back office under /administrator/ and /admin/, behind the fixture's forms ticket.
// Every job that shows a message box ends at Msg's expiry check (a server error), so its test
// checks what the job did before: the row, the sys_Log entry, the file.
[Collection("site")]
public class BackOfficeTests
{
    readonly Site site;
    public BackOfficeTests(Site site) { this.site = site; }
    static BackOfficeTests() { Encoding.RegisterProvider(CodePagesEncodingProvider.Instance); } // pages that answer in GB2312

    // As after login2: the ticket, then the frameset, whose first request sets the config cookie.
    Client Login(string user, string role)
    {
        var c = site.Client(user, role);
        c.Get("administrator/Default.aspx");
        return c;
    }

    static Dictionary<string, string> F(params string[] kv)
    {
        var d = new Dictionary<string, string>();
        for (int i = 0; i < kv.Length; i += 2) d[kv[i]] = kv[i + 1];
        return d;
    }

    static void EndsAtMsg(Page p)
    {
        Assert.Equal(HttpStatusCode.InternalServerError, p.Status);
        Assert.Contains("Msg..ctor", p.Html);
    }

    // A grid row by one of its cells; the post-back target of a link in it; the name of its check box.
    static string Row(Page p, string cell) => p.Html.Split("<tr").First(r => r.Contains(">" + cell + "</td>"));
    static string Link(Page p, string cell, string text) =>
        Regex.Match(Row(p, cell), @"__doPostBack\(&#39;([^&]+)&#39;,&#39;&#39;\)"">" + text + "<").Groups[1].Value;
    static string Box(Page p, string cell) => Regex.Match(Row(p, cell), @"type=""checkbox"" name=""([^""]+)""").Groups[1].Value;
    static bool Disabled(string html, string name) => // Mono marks a disabled list by its class only
        Regex.IsMatch(html, $@"<(input|select)\b[^>]*name=""{name}""[^>]*disabled", RegexOptions.IgnoreCase);

    [Fact]
    public void FramesetShowsTopMenuAndWelcome()
    {
        var c = Login("admin", "1");
        var frames = c.Get("administrator/Default.aspx").Html;
        foreach (var f in new[] { "top.aspx", "navi.aspx", "contents.aspx" }) Assert.Contains($"src=\"{f}\"", frames);
        var top = c.Get("administrator/top.aspx").Html;
        Assert.Contains("<span id=\"LbAdminName\">admin</span>", top);
        Assert.Contains("<span id=\"LbAdminRole\">1</span>", top);
        Assert.Contains("信息中心1", top); // admin_meta.ascx: member name and system id
        var navi = c.Get("administrator/navi.aspx").Html;
        Assert.Contains("<span id=\"LbCopyDep\">信息中心</span>", navi);
        var frameset = new[] { "Default.aspx", "top.aspx", "navi.aspx", "login2.aspx", "Gbook.aspx" };
        foreach (var page in Directory.GetFiles(Path.Combine(site.Root, "administrator"), "*.aspx")
                     .Concat(Directory.GetFiles(Path.Combine(site.Root, "admin"), "*.aspx")).Select(f => Path.GetFileName(f)).Except(frameset))
            Assert.Matches($@"href=""(\.\./admin/)?{Regex.Escape(page)}[""?]", navi);
        Assert.Contains("信息中心问询平台</strong>", c.Get("administrator/contents.aspx").Html);
    }

    [Fact]
    public void Level1And2Differ()
    {
        var admin = Login("admin", "1");
        var editor = Login("editor", "2");
        Assert.Contains("信息中心问询平台</strong>", admin.Get("administrator/contents.aspx").Html);
        Assert.Contains("信息中心问询平台(数据查询用户)</strong>", editor.Get("administrator/contents.aspx").Html);
        var full = admin.Get("admin/admin_edit.aspx?admin=1&id=2").Html;
        Assert.False(Disabled(full, "tbType") || Disabled(full, "tbPass") || Disabled(full, "btnOK"));
        var other = editor.Get("admin/admin_edit.aspx?admin=1&id=1").Html;
        Assert.True(Disabled(other, "tbType") && Disabled(other, "tbPass") && Disabled(other, "btnOK"));
        var own = editor.Get("admin/admin_edit.aspx?admin=1&id=2").Html;
        Assert.True(Disabled(own, "tbType") && Disabled(own, "tbPass") && !Disabled(own, "btnOK"));
        Assert.Contains("id=\"LinkCpsd\"", own);
    }

    [Fact]
    public void TicketlessRequestsGoToLogin()
    {
        Assert.Equal(HttpStatusCode.OK, Login("admin", "1").Get("admin/register.aspx").Status);
        var anonymous = site.Client(follow: false);
        foreach (var url in new[] { "administrator/Default.aspx", "admin/register.aspx" })
        {
            var p = anonymous.Get(url);
            Assert.Equal(HttpStatusCode.Found, p.Status);
            Assert.Contains("administrator/login2.aspx", p.Location.ToString());
        }
    }

    [Fact]
    public void GuestbookAdminShowsApprovesRepliesAndDeletes()
    {
        var c = Login("admin", "1");
        var list = c.Get("administrator/GbookAdmin.aspx");
        Assert.Contains("<td>合作咨询</td>", list.Html);
        var see = c.Post(list, target: Link(list, "2", "查看"));
        Assert.Contains("<span id=\"LbTitle\">合作咨询</span>", see.Html);
        EndsAtMsg(c.Post(see, "Button1", F("TbAdminBack", "已电话联系", "CbShenhe", "on")));
        Assert.Equal("1|已电话联系", site.Sql("SELECT GbookSee, GbookAdminBack FROM GbookInformation WHERE GbookID=2"));
        EndsAtMsg(c.Post(list, target: Link(list, "3", "审核")));
        Assert.Equal("1", site.Sql("SELECT GbookSee FROM GbookInformation WHERE GbookID=3"));
        EndsAtMsg(c.Post(list, target: Link(list, "1", "删除")));
        Assert.Equal("", site.Sql("SELECT GbookID FROM GbookInformation WHERE GbookID=1"));
        Assert.Equal("3", site.Sql("SELECT count(*) FROM sys_Log WHERE LogType='GbookAdmin' AND LogUser='admin'"));
    }

    [Fact]
    public void ArticlesListAddEditDeleteAndBatchDelete()
    {
        var c = Login("admin", "1");
        var list = c.Get("admin/ArticleManage.aspx");
        Assert.Contains("<td>系统上线</td>", list.Html);
        Assert.DoesNotContain("放假通知", list.Html);
        var form = c.Post(list, target: "LbtnAddNews", fields: F("DdlArticleSort", "2"));
        Assert.Contains("<td>放假通知</td>", c.Post(form, "BtnBack").Html);
        EndsAtMsg(c.Post(form, "BtnAdd", F("DdlAlst", "1", "TbArticle_Title", "新文章", "TbArticle_Content", "<p>正文</p>")));
        var id = site.Sql("SELECT id FROM article_Info WHERE aTitle='新文章' AND aAuthor='admin' AND aCid=1");
        var list2 = c.Get("admin/ArticleManage.aspx");
        var edit = c.Post(list2, target: Link(list2, "1", "编辑"));
        Assert.Contains("value=\"系统上线\"", edit.Html);
        EndsAtMsg(c.Post(edit, "BtnEdit", F("TbArticle_Title", "系统正式上线")));
        Assert.Equal("系统正式上线", site.Sql("SELECT aTitle FROM article_Info WHERE id=1"));
        EndsAtMsg(c.Post(list2, target: Link(list2, id, "删除")));
        EndsAtMsg(c.Post(list2, "BtnDelCmd", F(Box(list2, "1"), "on")));
        Assert.Equal("2", site.Sql($"SELECT group_concat(id) FROM article_Info WHERE id IN (1,2,{id})"));
        Assert.Equal("4", site.Sql("SELECT count(*) FROM sys_Log WHERE LogType='&AdminArticle&'"));
    }

    [Fact]
    public void ChannelsSiteInfoAdminListAndBackupEndAtTheExpiryCheck()
    {
        var c = Login("admin", "1");
        foreach (var url in new[] { "administrator/ChannelManage.aspx", "admin/site_info.aspx", "admin/admin.aspx", "admin/dbmanage.aspx" })
            EndsAtMsg(c.Get(url));
    }

    [Fact]
    public void UploadFolderListsUploadsAndBatchDeletes()
    {
        var dir = Path.Combine(site.Root, "upload");
        var sample = Path.GetFileName(Directory.GetFiles(dir).First());
        var c = Login("admin", "1");
        var list = c.Get("administrator/UpFiles.aspx");
        Assert.Contains($"<td>{sample}</td>", list.Html);
        var up = c.Post(list, "BtnUpLoad", file: ("upFrom1", "note.txt", Encoding.UTF8.GetBytes("你好")));
        Assert.Equal("你好", File.ReadAllText(Path.Combine(dir, "note.txt")));
        Assert.Contains("<td>note.txt</td>", up.Html);
        Assert.Contains(@"确定删除文件【it\u0027s.txt】", c.Post(up, "BtnUpLoad", file: ("upFrom1", "it's.txt", new byte[1])).Html);
        EndsAtMsg(c.Post(up, "BtnDels", F(Box(up, "note.txt"), "on")));
        Assert.False(File.Exists(Path.Combine(dir, "note.txt")));
        Assert.True(File.Exists(Path.Combine(dir, sample)));
    }

    [Fact]
    public void AdminEditShowsAndSavesTheAdmin()
    {
        var c = Login("admin", "1");
        var p = c.Get("admin/admin_edit.aspx?admin=1&id=2");
        Assert.Contains("value=\"editor\"", p.Html);
        Assert.Contains("value=\"李华\"", p.Html);
        EndsAtMsg(c.Post(p, "btnOK", F("tbType", "1", "tbTel", "010-1", "tbPass", "newpass")));
        Assert.Equal("1|010-1|0", site.Sql("SELECT power, tel, pass = 密码 FROM Admin WHERE id=2"));
        var editor = Login("editor", "2");
        editor.Post(editor.Get("admin/admin_edit.aspx?admin=1&id=1"), "btnOK", F("tbTel", "010-9"));
        Assert.Equal("admin|010-12345678", site.Sql("SELECT name, tel FROM Admin WHERE id=1"));
    }

    [Fact]
    public void InquiryProjectsAddEditDeleteAndExport()
    {
        var c = Login("admin", "1");
        Assert.Contains("<td>2024年成绩查询</td>", c.Get("administrator/InquireManage.aspx").Html);
        var add = c.Get("administrator/InquireManage.aspx?cmd=addInquire");
        EndsAtMsg(c.Post(add, "BtnIsert", F("TbInquireName", "新项目")));
        var id = site.Sql("SELECT InquireID FROM InquireInquireList WHERE InquireName='新项目'");
        Assert.True(Directory.Exists(Path.Combine(site.Root, "administrator/Components/XC-Updater/DownPath/Info", id)));
        var edit = c.Get($"administrator/InquireManage.aspx?inquireID={id}&isFirst=Yes");
        Assert.Contains("value=\"新项目\"", edit.Html);
        EndsAtMsg(c.Post(edit, "BtnEdit", F("TbInquireName", "改名项目")));
        Assert.Equal("改名项目", site.Sql($"SELECT InquireName FROM InquireInquireList WHERE InquireID={id}"));
        EndsAtMsg(c.Get($"administrator/InquireManage.aspx?cmd=delInquireFile&inquireID={id}"));
        Assert.Equal("", site.Sql($"SELECT InquireID FROM InquireInquireList WHERE InquireID={id}"));
        File.WriteAllText(Path.Combine(site.Root, "administrator/FILES/INFORMATIONFILE/TEMP/7.xls"), "sheet 7");
        Assert.Equal("sheet 7", c.Get("administrator/InquireManage.aspx?getExcel=getExcel&getFilename=7").Html);
    }

    [Fact]
    public void SpreadsheetShowsItsColumnsAndWritesCheckedRowsBack()
    {
        var path = Path.Combine(site.Root, "administrator/Update/InquireExcel/9.xls");
        var book = new HSSFWorkbook();
        var sheet = book.CreateSheet("Sheet1");
        var head = sheet.CreateRow(0);
        for (int c = 0; c < 3; c++) head.CreateCell(c).SetCellValue(""); // blank header: columns F1..F3
        for (int r = 1; r <= 3; r++)
        {
            var row = sheet.CreateRow(r);
            row.CreateCell(0).SetCellValue(r);
            row.CreateCell(1).SetCellValue("名" + r);
            row.CreateCell(2).SetCellValue("电话" + r);
        }
        using (var f = File.Create(path)) book.Write(f);
        var client = Login("admin", "1");
        var p = client.Get("administrator/InquireManage.aspx?cmd=editExcel&getInquireID=9.xls");
        Assert.Contains("<td>电话2</td>", p.Html);
        Assert.Contains("<option value=\"2\">F2</option>", Regex.Match(p.Html, "name=\"DdlDg2\".*?</select>", RegexOptions.Singleline).Value);
        Assert.Contains("<option value=\"3\">F3</option>", Regex.Match(p.Html, "name=\"DdlDg1\".*?</select>", RegexOptions.Singleline).Value);
        EndsAtMsg(client.Post(p, "Button1", F(Box(p, "名2"), "on", "DdlDg2", "2", "TbChangeData", "新名")));
        using var read = File.OpenRead(path);
        var again = new HSSFWorkbook(read).GetSheetAt(0);
        Assert.Equal(new[] { "名1", "新名", "名3" }, Enumerable.Range(1, 3).Select(r => again.GetRow(r).GetCell(1).StringCellValue));
    }

    [Fact]
    public void SqlConsoleRunsOnlyForThePowerItAsks()
    {
        var readOnly = Login("admin", "1").Get("administrator/DbEdit.aspx").Html;
        Assert.Contains("NO_PERMISSION_TEXT", readOnly);
        Assert.True(Disabled(readOnly, "BtnCmdSql"));
        var admin = Login("admin", "1");
        var refused = admin.Post(admin.Get("administrator/DbEdit.aspx"), "BtnCmdSql", F("TbSqlStr", "UPDATE Channel SET Name='频道乙' WHERE ID=1"));
        Assert.Equal(HttpStatusCode.OK, refused.Status); // the page again: no statement runs, so no message box
        var c = Login("root", "SUPER_ADMIN_POWER");
        var p = c.Get("administrator/DbEdit.aspx");
        Assert.False(Disabled(p.Html, "BtnCmdSql"));
        EndsAtMsg(c.Post(p, "BtnCmdSql", F("TbSqlStr", "UPDATE Channel SET Name='频道甲' WHERE ID=2")));
        Assert.Equal("频道甲", site.Sql("SELECT Name FROM Channel WHERE ID=2"));
        Assert.Equal("1", site.Sql("SELECT count(*) FROM sys_Log WHERE LogType='增删改数据库' AND LogUser='root'"));
    }

    [Fact]
    public void QQBuildsTheServiceTableAndEmptiesIt()
    {
        var file = Path.Combine(site.Root, "online", "QQ.txt");
        var c = Login("admin", "1");
        var done = c.Post(c.Get("administrator/QQ.aspx"), "BtnOK", F("TbTitle", "在线客服", "TbQQNo", "网络专线客户12345\r\n网站建设客户67890"));
        Assert.Contains("完成QQ在线客户", done.Html);
        Assert.Contains("seeIt(&#39;67890&#39;)", Regex.Match(done.Html, "<textarea[^>]*name=\"TbJS\".*?</textarea>", RegexOptions.Singleline).Value);
        Assert.Contains("<td bgcolor='#B5F7A7' height='10'>&nbsp<a target='frmBaseLpts' href=\"javascript:seeIt('12345')\"", File.ReadAllText(file));
        c.Post(done, "BtnDelJs");
        Assert.Equal("", File.ReadAllText(file).Trim());
    }

    [Fact]
    public void ChangePasswordNeedsTheRightOldOne()
    {
        const string stored = "SELECT hex(password) FROM iis_admin WHERE admin='admin'";
        var before = site.Sql(stored);
        var c = Login("admin", "1");
        var p = c.Get("admin/changepassword.aspx");
        EndsAtMsg(c.Post(p, "btnSubmit", F("TBOriginalPass", "wrong", "TBNew", "n1", "TBConfirm", "n1")));
        Assert.Equal(before, site.Sql(stored));
        EndsAtMsg(c.Post(p, "btnSubmit", F("TBOriginalPass", "admin888", "TBNew", "n1", "TBConfirm", "n1")));
        Assert.NotEqual(before, site.Sql(stored));
    }

    [Fact]
    public void RegistrationShowsAndUpdatesTheContactFields()
    {
        var c = Login("admin", "1");
        var p = c.Get("admin/register.aspx");
        Assert.Contains("value=\"信息中心\"", p.Html);
        EndsAtMsg(c.Post(p, "btnSubmit", F("tbPhone", "010-87654321")));
        Assert.Equal("信息中心|010-87654321", site.Sql("SELECT DName, Telephone FROM Site_Info"));
    }
}
