<%@ Page Language="C#" AutoEventWireup="false" Inherits="InformationInquiringSystem.administrator.QQ" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>QQ在线客服</title></head>
<body>
<form runat="server">
<p>标题：<asp:TextBox ID="TbTitle" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TbTitle" ErrorMessage="请填写标题" /></p>
<p>客服（每行一项，如“网络专线客户12345”）：<br /><asp:TextBox ID="TbQQNo" runat="server" TextMode="MultiLine" Rows="5" /><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TbQQNo" ErrorMessage="请填写客服QQ号" /></p>
<p><asp:Button ID="BtnOK" runat="server" Text="生成" /> <asp:Button ID="BtnDelJs" runat="server" Text="清空" CausesValidation="False" /></p>
<p>代码：<br /><asp:TextBox ID="TbJS" runat="server" TextMode="MultiLine" Rows="10" Columns="80" /></p>
<p><asp:Label ID="LbInfo" runat="server" /></p>
</form>
</body>
</html>
