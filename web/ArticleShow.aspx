<%@ Page Language="C#" AutoEventWireup="false" Inherits="InformationInquiringSystem.ArticleShow" %>
<%@ Register TagPrefix="uc" TagName="MenuBar" Src="~/MenuBar.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /></head>
<body>
<form runat="server">
<uc:MenuBar runat="server" />
<div id="d" runat="server">
  <p>公告：<asp:Label ID="LbNotice" runat="server" /></p>
  <h2><asp:Label ID="LbTitle" runat="server" /></h2>
  <h3><asp:Label ID="LbATitle" runat="server" /></h3>
  <p>作者：<asp:Label ID="LbAa" runat="server" />　发布日期：<asp:Label ID="Lbat" runat="server" /></p>
  <div><asp:Literal ID="LtConnect" runat="server" /></div>
</div>
</form>
</body>
</html>
