<%@ Page Language="C#" AutoEventWireup="false" Inherits="InformationInquiringSystem.administrator.ChannelManage" %>
<%@ Register TagPrefix="ftb" Namespace="FreeTextBoxControls" Assembly="InformationInquiringSystem" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>频道管理</title></head>
<body>
<form runat="server">
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="False">
  <Columns>
    <asp:BoundColumn DataField="ID" HeaderText="编号" />
    <asp:HyperLinkColumn DataTextField="Name" DataNavigateUrlField="ID" DataNavigateUrlFormatString="../ChannelShow.aspx?ChannelID={0}" HeaderText="频道名称" Target="_blank" />
    <asp:BoundColumn DataField="Link" HeaderText="链接" />
    <asp:BoundColumn DataField="Type" HeaderText="类型" />
    <asp:BoundColumn DataField="OpenType" HeaderText="打开方式" />
    <asp:BoundColumn DataField="IsUsed" HeaderText="使用" />
    <asp:ButtonColumn CommandName="Edit" Text="编辑" CausesValidation="False" />
    <asp:ButtonColumn CommandName="Delete" Text="删除" CausesValidation="False" />
  </Columns>
</asp:DataGrid>
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<div id="Div1" runat="server">频道名称：<asp:TextBox ID="TbChannelName" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TbChannelName" ErrorMessage="请填写频道名称" Text="*" /></div>
<div id="Div2" runat="server">频道类型：<asp:DropDownList ID="DdlChannelType" runat="server"><asp:ListItem Value="article">文章列表</asp:ListItem><asp:ListItem Value="information">信息快递</asp:ListItem></asp:DropDownList></div>
<div id="Div3" runat="server">链接地址：<asp:TextBox ID="TbChannelLink" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TbChannelLink" ErrorMessage="请填写链接地址" Text="*" /></div>
<div id="Div4" runat="server">打开方式：<asp:DropDownList ID="DdlOpenType" runat="server"><asp:ListItem Value="_self">本窗口</asp:ListItem><asp:ListItem Value="_blank">新窗口</asp:ListItem></asp:DropDownList></div>
<div id="Div5" runat="server">频道内容：<ftb:FreeTextBox ID="TbChannelContent" runat="server" Rows="8" /></div>
<div id="Div6" runat="server">排序：<asp:TextBox ID="TbChannelOrder" runat="server" Text="0" /><asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="TbChannelOrder" ErrorMessage="请填写排序" Text="*" /></div>
<div id="Div7" runat="server"><asp:CheckBox ID="CbIsUsed" runat="server" Text="使用" Checked="True" /></div>
<div id="Div8" runat="server"><asp:Button ID="BtnInsert" runat="server" Text="添加" /> <asp:Button ID="BtnUpdate" runat="server" Text="更新" /> <asp:Button ID="BtnBack" runat="server" Text="返回" CausesValidation="False" /></div>
</form>
</body>
</html>
