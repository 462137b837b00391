<%@ Page Language="C#" AutoEventWireup="false" Inherits="InformationInquiringSystem.Gbook" %>
<%@ Register TagPrefix="uc" TagName="MenuBar" Src="~/MenuBar.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /></head>
<body>
<form runat="server">
<uc:MenuBar runat="server" />
<div id="d" runat="server">
  <p>公告：<asp:Label ID="LbNotice" runat="server" /></p>
  <h2><asp:Label ID="LbTitle" runat="server" Text="留言本" /></h2>
  <p><asp:HyperLink ID="HlCkly" runat="server" NavigateUrl="Gbook.aspx?act=browse" Text="查看留言" />
    <asp:HyperLink ID="HlWrite" runat="server" NavigateUrl="Gbook.aspx?act=write" Text="签写留言" /></p>
  <div id="ViewDiv" runat="server">
    <p>共 <asp:Label ID="LbGbNo" runat="server" /> 条留言</p>
    <asp:Repeater ID="Repeater1" runat="server">
      <ItemTemplate>
        <div>头像<%# Eval("HeadNo") %>
          <b><%# Eval("Title") %></b> <%# Eval("Author") %> <%# Eval("DateAndTime") %> <%# Eval("IP") %>
          <p><%# Eval("Nr") %></p><p>管理员回复：<%# Eval("RePost") %></p></div>
      </ItemTemplate>
    </asp:Repeater>
    <p><asp:Label ID="LbPage" runat="server" /> <asp:Button ID="BtnGoto" runat="server" Text="转到" /></p>
  </div>
  <div id="WriteDiv" runat="server">
    <asp:ValidationSummary ID="ValidationSummary1" runat="server" />
    <p>昵称：<asp:TextBox ID="TbNc" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TbNc" ErrorMessage="请填写昵称" Text="*" /></p>
    <p>联系方式：<asp:TextBox ID="TbLxfs" runat="server" /></p>
    <p>标题：<asp:TextBox ID="TbTitle" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TbTitle" ErrorMessage="请填写标题" Text="*" /></p>
    <p>头像：<select id="selectHead" runat="server"><option value="1">1</option><option value="2">2</option><option value="3">3</option></select>
      <asp:Image ID="headIco" runat="server" AlternateText="头像" /></p>
    <p>内容：<asp:TextBox ID="TbNr" runat="server" TextMode="MultiLine" Rows="6" /><asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="TbNr" ErrorMessage="请填写内容" Text="*" /></p>
    <p><asp:CheckBox ID="CbQqh" runat="server" Text="公开留言" /></p>
    <p>验证码：<asp:Label ID="LbYz1" runat="server" /><asp:TextBox ID="tbyz" runat="server" Columns="4" /><asp:Label ID="LbYz2" runat="server" /></p>
    <p><asp:Button ID="BtnLiuYan" runat="server" Text="提交留言" /> <asp:ImageButton ID="ImageButton1" runat="server" AlternateText="重写" CausesValidation="false" /></p>
  </div>
</div>
</form>
</body>
</html>
