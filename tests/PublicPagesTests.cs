using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class PublicPagesTests
{
    const string PageError = "页面错误";
    readonly Site site;
    public PublicPagesTests(Site site) { this.site = site; }

    // A message box (Msg) ends the request with the expiry check's error.
    static void EndsAtMsg(Page page)
    {
        Assert.Equal(HttpStatusCode.InternalServerError, page.Status);
        Assert.Contains("Msg..ctor", page.Html);
    }

    [Fact]
    public void HomeShowsMenuLinks()
    {
        var page = site.Client().Get("");
        Assert.Contains("<a href='/InquireQuote.aspx?n=1'>合作查询</a>", page.Html);
        Assert.DoesNotContain("隐藏菜单", page.Html);
    }

    [Fact]
    public void ArticleWritesClassAndTitleThenLicenceError()
    {
        var page = site.Client().Get("ArticleShow.aspx?id=1");
        Assert.StartsWith("<title>通知公告 - 查询系统开通</title>", page.Html);
        Assert.Contains(PageError, page.Html);
        Assert.StartsWith("<title> - 旧栏目文章</title>", site.Client().Get("ArticleShow.aspx?id=4").Html); // its class deleted
    }

    [Fact]
    public void ArticleWithUrlRedirectsThere()
    {
        var page = site.Client(follow: false).Get("ArticleShow.aspx?id=3");
        Assert.Equal(HttpStatusCode.Found, page.Status);
        Assert.EndsWith("ChannelShow.aspx?ChannelID=1", page.Location.ToString());
    }

    [Theory]
    [InlineData("ArticleShow.aspx?id=2")] // not a recommended article
    [InlineData("ArticleShow.aspx")]        // no id
    public void ArticleWithoutRowOrIdWritesParam(string url)
    {
        Assert.Equal("param", site.Client().Get(url).Html);
    }

    // By cScreen and cIsConnect: the cConnect block, or the name of a list channel (its list read with
    // TOP when &page= is given, with TOP ... NOT IN (SELECT TOP ...) past page 1), then PageBase's licence check.
    [Theory]
    [InlineData("ChannelShow.aspx?ChannelID=3", "<div class='contentDiv'><p>办事指南：请先阅读以下说明。</p></div>")]
    [InlineData("ChannelShow.aspx?ChannelID=1", "<div class='contentDiv'>新闻中心</div>")]
    [InlineData("ChannelShow.aspx?ChannelID=1&page=1", "<div class='contentDiv'>新闻中心</div>")]
    [InlineData("ChannelShow.aspx?ChannelID=1&page=2", "<div class='contentDiv'>新闻中心</div>")]
    [InlineData("ChannelShow.aspx?ChannelID=-1", "<div class='contentDiv'>新闻中心</div>")] // Sys.CheckSql drops the '-'
    public void ChannelWritesItsBlockThenLicenceError(string url, string block)
    {
        var page = site.Client().Get(url);
        Assert.Equal(HttpStatusCode.OK, page.Status);
        Assert.Contains(block, page.Html);
        Assert.Contains(PageError, page.Html);
    }

    [Fact]
    public void ChannelShownOutsideRedirectsToOutChannel()
    {
        var page = site.Client(follow: false).Get("ChannelShow.aspx?ChannelID=2");
        Assert.Equal(HttpStatusCode.Found, page.Status);
        Assert.EndsWith("/ArticleShow.aspx?id=1", page.Location.ToString());
    }

    [Fact]
    public void UnknownChannelSaysSo()
    {
        Assert.Equal("没有该频道", site.Client().Get("ChannelShow.aspx?ChannelID=999").Html);
    }

    [Theory]
    [InlineData("admin/Gbook.aspx")]
    [InlineData("admin/Gbook.aspx?pageid=2")] // the TOP ... NOT IN (SELECT TOP ...) page
    public void GuestbookListsForVisitorsThenLicenceError(string url)
    {
        var page = site.Client().Get(url);
        Assert.Equal(HttpStatusCode.OK, page.Status);
        Assert.Contains(PageError, page.Html);
    }

    [Fact]
    public void InquiryOpensDingzhiDialogQueriesVisitorsThenLicenceError()
    {
        var page = site.Client().Get("Inquire.aspx?key=1");
        Assert.StartsWith("<script>window.showModalDialog('ArticleShow.aspx?id=1',window,'')</script>", page.Html);
        Assert.Contains(PageError, page.Html);
    }

    [Fact]
    public void QuoteShowsTitleColumnsCaptchaAndMenu()
    {
        var page = site.Client().Get("InquireQuote.aspx?n=1");
        Assert.Contains("<span id=\"LbTitle\">合作信息查询</span>", page.Html);
        Assert.Contains("<span id=\"Label1\">姓名</span>", page.Html);
        Assert.Contains("<span id=\"Label2\">电话</span>", page.Html);
        Assert.Matches("<span id=\"Label4\">[^<]+(是|等于)？</span>", page.Html);
        Assert.Contains("<a href='/Default.aspx'>首页</a>", page.Html);
        var state = Regex.Match(page.Html, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
        Assert.DoesNotContain("13800000001", Encoding.UTF8.GetString(Convert.FromBase64String(state)));
    }

    [Fact]
    public void QuotePostedOrWithoutNumberEndsAtMsg()
    {
        var client = site.Client();
        var page = client.Get("InquireQuote.aspx?n=1");
        EndsAtMsg(client.Post(page, "BtnChaXun", new() { ["Textbox3"] = "x" }));
        EndsAtMsg(client.Get("InquireQuote.aspx"));
    }

    [Fact]
    public void SetupStoresSnAndRenamesSetupAspThenEndsAtMsg()
    {
        var client = site.Client();
        var page = client.Get("InformationInquiringSystem/Setup.aspx");
        EndsAtMsg(client.Post(page, "BtnTj", new() { ["TbSn"] = "SN-2024" }));
        Assert.Equal("SN-2024", site.Sql("select pi_user from PSN_Admin where id=1"));
        Assert.True(File.Exists(Path.Combine(site.Root, "InformationInquiringSystem", "setup.COMed")));
        Assert.False(File.Exists(Path.Combine(site.Root, "InformationInquiringSystem", "Setup.aspx")));
    }

    [Fact]
    public void BackOfficeSendsVisitorToLoginWhichShowsLicenceError()
    {
        var page = site.Client().Get("administrator/Default.aspx");
        Assert.Equal("/administrator/login2.aspx", page.Url.AbsolutePath);
        Assert.Contains(PageError, page.Html);
    }

    [Fact]
    public void AnonymousAdminFolderRequestRedirectsToLogin()
    {
        var page = site.Client(follow: false).Get("admin/ArticleManage.aspx");
        Assert.Equal(HttpStatusCode.Found, page.Status);
        Assert.Contains("/administrator/login2.aspx?ReturnUrl=", page.Location.OriginalString);
    }
}
