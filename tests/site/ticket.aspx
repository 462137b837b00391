<%@ Page Language="C#" %>
<%-- Test fixture only: issues the forms ticket that a successful login2 would (user name, role data). --%>
<script runat="server">
void Page_Load(object sender, EventArgs e)
{
    var t = new FormsAuthenticationTicket(1, Request["user"], DateTime.Now, DateTime.Now.AddDays(1), false, Request["role"], "/");
    Response.Cookies.Add(new HttpCookie(FormsAuthentication.FormsCookieName, FormsAuthentication.Encrypt(t)));
    Response.Write("ok");
}
</script>
