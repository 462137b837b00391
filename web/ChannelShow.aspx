<%@ Page Language="C#" AutoEventWireup="false" Inherits="InformationInquiringSystem.ChannelShow" %>
<%@ Register TagPrefix="uc" TagName="MenuBar" Src="~/MenuBar.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /></head>
<body>
<form runat="server">
<uc:MenuBar runat="server" />
<div id="d" runat="server">
  <p>公告：<asp:Label ID="LbNotice" runat="server" /></p>
  <h2><asp:Label ID="LbTitle" runat="server" /></h2>
  <div><asp:Literal ID="LtConnect" runat="server" /></div>
  <div id="NewListDivControl" runat="server">
    <asp:DataList ID="DataList1" runat="server">
      <ItemTemplate>
        <a href='ChannelShow.aspx?ChannelID=<%# Eval("CId") %>'><%# Eval("cName") %></a>
      </ItemTemplate>
    </asp:DataList>
    <p>共 <asp:Label ID="LbGbNo" runat="server" /> 条　<asp:Label ID="LbPage" runat="server" /></p>
    <p>转到 <asp:DropDownList ID="DdlGuestBookNo" runat="server" /> <asp:DropDownList ID="DdlGuestBookNo2" runat="server" />
      <asp:ImageButton ID="IbtnGoto" runat="server" AlternateText="转到" /></p>
  </div>
</div>
</form>
</body>
</html>
