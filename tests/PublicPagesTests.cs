using System.Net;
using Xunit;

[Collection("site")]
public class PublicPagesTests
{
    readonly Site site;
    public PublicPagesTests(Site site) { this.site = site; }

    [Fact]
    public void HomeAnswers()
    {
        var page = site.Client().Get("Default.aspx");
        Assert.Equal(HttpStatusCode.OK, page.Status);
    }
}
