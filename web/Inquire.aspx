<%@ Page Language="C#" AutoEventWireup="false" Inherits="InformationInquiringSystem.Inquire" %>
<%@ Register TagPrefix="uc" TagName="MenuBar" Src="~/MenuBar.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /></head>
<body>
<form runat="server">
<uc:MenuBar runat="server" />
<div id="d" runat="server">
  <p>公告：<asp:Label ID="LbNotice" runat="server" /></p>
  <h2><asp:Label ID="LbTitle" runat="server" /></h2>
  <marquee><asp:Literal ID="Literal3" runat="server" /></marquee>
  <p><asp:Label ID="Label1" runat="server" />：<asp:TextBox ID="TextBox1" runat="server" /></p>
  <p><asp:Label ID="Label2" runat="server" />：<asp:TextBox ID="TextBox2" runat="server" /></p>
  <p><asp:Label ID="Label3" runat="server" Text="验证码" />：<asp:Label ID="Label4" runat="server" />
    <asp:TextBox ID="Textbox3" runat="server" Columns="4" /><asp:Label ID="Label5" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="Textbox3" ErrorMessage="请输入验证码" /></p>
  <p><asp:Button ID="BtnChaXun" runat="server" Text="查询" /> <asp:Button ID="Button1" runat="server" Text="打印" /></p>
  <asp:Literal ID="Literal5" runat="server" />
  <asp:Literal ID="Literal1" runat="server" /><asp:Literal ID="Literal2" runat="server" /><asp:Literal ID="Literal4" runat="server" />
  <asp:DataGrid ID="DataGrid1" runat="server" />
</div>
</form>
</body>
</html>
