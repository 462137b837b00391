<%@ Page Language="C#" AutoEventWireup="false" Inherits="InformationInquiringSystem.InquireList" %>
<%@ Register TagPrefix="uc" TagName="MenuBar" Src="~/MenuBar.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /></head>
<body>
<form runat="server">
<uc:MenuBar runat="server" />
<div id="d" runat="server">
  <p>公告：<asp:Label ID="LbNotice" runat="server" /></p>
  <h2><asp:Label ID="LbTitle" runat="server" /></h2>
  <table border="1">
    <tr><th>报告名称</th><th>进度</th></tr>
    <asp:Repeater ID="Repeater1" runat="server">
      <ItemTemplate><tr><td><%# Eval("BGMC") %></td><td><%# Eval("PROGRESS") %></td></tr></ItemTemplate>
    </asp:Repeater>
  </table>
</div>
</form>
</body>
</html>
