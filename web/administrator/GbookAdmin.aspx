<%@ Page Language="C#" AutoEventWireup="false" Inherits="InformationInquiringSystem.administrator.GbookAdmin" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>留言管理</title></head>
<body>
<form runat="server">
<p>显示：<asp:DropDownList ID="DdlGbookSee" runat="server"><asp:ListItem Value="GbookInformation">全部留言</asp:ListItem></asp:DropDownList></p>
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20">
  <Columns>
    <asp:BoundColumn DataField="GbookID" HeaderText="序号" />
    <asp:BoundColumn DataField="GbookTitle" HeaderText="标题" />
    <asp:BoundColumn DataField="GbookUName" HeaderText="留言人" />
    <asp:TemplateColumn HeaderText="回复"><ItemTemplate>无</ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="状态"><ItemTemplate>未审核</ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="GbookContent" HeaderText="内容" />
    <asp:BoundColumn DataField="GbookSee" HeaderText="审核" />
    <asp:BoundColumn DataField="GbookAdminBack" HeaderText="回复内容" />
    <asp:BoundColumn DataField="GbookSeeQQ" HeaderText="悄悄话" />
    <asp:ButtonColumn CommandName="See" Text="查看" />
    <asp:ButtonColumn CommandName="Shenhe" Text="审核" />
    <asp:ButtonColumn CommandName="Delete" Text="删除" />
  </Columns>
</asp:DataGrid>
<div id="SeeGbook" runat="server">
  <p>序号：<asp:Label ID="LbGbookID" runat="server" />　留言人：<asp:Label ID="LbUName" runat="server" />　联系方式：<asp:Label ID="LbContact" runat="server" /></p>
  <p>标题：<asp:Label ID="LbTitle" runat="server" /></p>
  <p>内容：<asp:Label ID="LbContent" runat="server" /></p>
  <p>回复：<asp:TextBox ID="TbAdminBack" runat="server" TextMode="MultiLine" Rows="5" /></p>
  <p><asp:CheckBox ID="CbQqh" runat="server" Text="悄悄话" /> <asp:CheckBox ID="CbShenhe" runat="server" Text="审核通过" /></p>
  <p><asp:Button ID="Button1" runat="server" Text="回复留言" /> <asp:Button ID="Button2" runat="server" Text="取消回复" /></p>
</div>
</form>
</body>
</html>
