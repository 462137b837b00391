<%@ Page Language="C#" AutoEventWireup="false" Inherits="InformationInquiringSystem.login2" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>管理员登录</title></head>
<body>
<form runat="server">
  <h2>管理员登录</h2>
  <p>用户名：<asp:TextBox ID="Tb_admin" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="Tb_admin" ErrorMessage="请输入用户名" /></p>
  <p>密　码：<asp:TextBox ID="Tb_pass" runat="server" TextMode="Password" /><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="Tb_pass" ErrorMessage="请输入密码" /></p>
  <p>验证码：<asp:Label ID="Label1" runat="server" /><asp:TextBox ID="Tb_check" runat="server" Columns="4" /><asp:Label ID="Label2" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="Tb_check" ErrorMessage="请输入验证码" /></p>
  <p><asp:TextBox ID="TextBox1" runat="server" Visible="false" /></p>
  <p><asp:ImageButton ID="IbLogin" runat="server" AlternateText="登录" /></p>
  <p><asp:Label ID="lb_copyright" runat="server" /></p>
</form>
</body>
</html>
