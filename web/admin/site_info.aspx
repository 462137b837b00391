<%@ Page Language="C#" AutoEventWireup="false" Inherits="InformationInquiringSystem.admin.site_info" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>网站信息</title></head>
<body>
<form runat="server">
<div id="DivSite" runat="server">
  <p>网站名称：<asp:TextBox ID="tbSite_name" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="tbSite_name" ErrorMessage="请填写网站名称" /></p>
  <p>横幅：<asp:TextBox ID="tbbanner" runat="server" /></p>
  <p>网址：<asp:TextBox ID="tbUrl" runat="server" /></p>
  <p>Meta 信息：<asp:TextBox ID="tbMeta" runat="server" TextMode="MultiLine" Rows="3" /></p>
  <p>电子邮件：<asp:TextBox ID="tbemail" runat="server" /><asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="tbemail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="电子邮件格式不正确" /></p>
  <p>QQ：<asp:TextBox ID="tbQq" runat="server" />　电话：<asp:TextBox ID="TbTel" runat="server" /></p>
  <p>地址：<asp:TextBox ID="TbAdress" runat="server" /></p>
  <p>版权信息：<asp:TextBox ID="FtbCopyRight" runat="server" TextMode="MultiLine" Rows="4" /></p>
  <p>公告：<asp:TextBox ID="TbNotice" runat="server" TextMode="MultiLine" Rows="4" /></p>
  <p><asp:Button ID="btOK" runat="server" Text="保存" /> <asp:Label ID="lbMessage" runat="server" /></p>
</div>
</form>
</body>
</html>
