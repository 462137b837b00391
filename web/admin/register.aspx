<%@ Page Language="C#" AutoEventWireup="false" Inherits="InformationInquiringSystem.admin.sys_unlock" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>注册信息</title></head>
<body>
<form runat="server">
<p>单位名称：<asp:TextBox ID="tbDeName" runat="server" /></p>
<p>联系电话：<asp:TextBox ID="tbPhone" runat="server" /><asp:RequiredFieldValidator ID="RfvTel" runat="server" ControlToValidate="tbPhone" ErrorMessage="请填写联系电话" /></p>
<p>电子邮件：<asp:TextBox ID="tbEmail" runat="server" /><asp:RequiredFieldValidator ID="RfvEmail" runat="server" ControlToValidate="tbEmail" ErrorMessage="请填写电子邮件" /><asp:RegularExpressionValidator ID="RevEmail" runat="server" ControlToValidate="tbEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="电子邮件格式不正确" /></p>
<p>联系地址：<asp:TextBox ID="tbAddress" runat="server" /></p>
<p>注册码：<asp:TextBox ID="tbSN" runat="server" /></p>
<p><asp:Button ID="btnSubmit" runat="server" Text="提交" /> <asp:Button ID="BtnGm" runat="server" Text="购买注册码" CausesValidation="False" /> <asp:Button ID="BtnBack" runat="server" Text="返回" CausesValidation="False" /></p>
</form>
</body>
</html>
