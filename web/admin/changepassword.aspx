<%@ Page Language="C#" AutoEventWireup="false" Inherits="InformationInquiringSystem.admin.changepassword" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>修改密码</title></head>
<body>
<form runat="server">
<p><asp:Label ID="Label1" runat="server" Text="原密码：" /><asp:TextBox ID="TBOriginalPass" runat="server" TextMode="Password" /></p>
<p><asp:Label ID="Label2" runat="server" Text="新密码：" /><asp:TextBox ID="TBNew" runat="server" TextMode="Password" /><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TBNew" ErrorMessage="请填写新密码" /></p>
<p><asp:Label ID="Label3" runat="server" Text="确认密码：" /><asp:TextBox ID="TBConfirm" runat="server" TextMode="Password" /><asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="TBConfirm" ErrorMessage="请确认新密码" /><asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="TBConfirm" ControlToCompare="TBNew" ErrorMessage="两次输入的密码不一致" /></p>
<p><asp:Button ID="btnSubmit" runat="server" Text="修改" /> <asp:Label ID="LbDemoInfo" runat="server" /></p>
</form>
</body>
</html>
