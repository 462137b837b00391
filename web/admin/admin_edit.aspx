<%@ Page Language="C#" AutoEventWireup="false" Inherits="InformationInquiringSystem.administrator.admin_info_edit" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>修改管理员信息</title></head>
<body>
<form runat="server">
<asp:Panel ID="Panel1" runat="server">
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" />
  <p><asp:Label ID="Label1" runat="server" Text="用户名：" /><asp:TextBox ID="tbName" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="tbName" ErrorMessage="请填写用户名" Text="*" /></p>
  <p><asp:Label ID="Label2" runat="server" Text="密码：" /><asp:TextBox ID="tbPass" runat="server" /> <asp:HyperLink ID="LinkCpsd" runat="server" NavigateUrl="changepassword.aspx" Text="修改密码" /></p>
  <p>权限：<asp:DropDownList ID="tbType" runat="server"><asp:ListItem Value="1">管理员</asp:ListItem><asp:ListItem Value="2">编辑员</asp:ListItem></asp:DropDownList></p>
  <p>真实姓名：<asp:TextBox ID="TbRealName" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="TbRealName" ErrorMessage="请填写真实姓名" Text="*" /></p>
  <p><asp:Label ID="Label4" runat="server" Text="Email：" /><asp:TextBox ID="tbEmail" runat="server" /><asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="tbEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Email格式不正确" Text="*" /></p>
  <p><asp:Label ID="Label5" runat="server" Text="QQ：" /><asp:TextBox ID="tbQQ" runat="server" /></p>
  <p><asp:Label ID="Label6" runat="server" Text="电话：" /><asp:TextBox ID="tbTel" runat="server" /></p>
  <p><asp:Button ID="btnOK" runat="server" Text="保存" /> <asp:Button ID="btnCancle" runat="server" Text="返回" CausesValidation="False" /> <asp:Label ID="LbTs" runat="server" /></p>
</asp:Panel>
</form>
</body>
</html>
