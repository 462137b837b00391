<%@ Page Language="C#" AutoEventWireup="false" Inherits="InformationInquiringSystem.administrator.main" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>后台首页</title></head>
<body>
<div id="GuanFangSysInfo" runat="server">
  <p><asp:Label ID="Label1" runat="server" /> <asp:Label ID="LbName" runat="server" /></p>
  <p>系统：<asp:Label ID="LbSysE" runat="server" />　时间：<asp:Label ID="LbTime" runat="server" /></p>
  <p><asp:HyperLink ID="Hl" runat="server" /> <asp:Label ID="LbUrl" runat="server" /></p>
</div>
</body>
</html>
