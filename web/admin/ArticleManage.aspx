<%@ Page Language="C#" AutoEventWireup="false" Inherits="InformationInquiringSystem.administrator.ArticleManage" %>
<%@ Register TagPrefix="ftb" Namespace="FreeTextBoxControls" Assembly="InformationInquiringSystem" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>文章管理</title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<div id="NewListDiv" runat="server">
  <p>专栏：<asp:DropDownList ID="DdlArticleSort" runat="server" /> <asp:LinkButton ID="LbtnAddNews" runat="server" Text="添加文章" CausesValidation="False" /></p>
  <asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20">
    <Columns>
      <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="id" HeaderText="编号" />
      <asp:BoundColumn DataField="aTitle" HeaderText="标题" />
      <asp:BoundColumn DataField="aSName" HeaderText="专栏" />
      <asp:BoundColumn DataField="aAddTime" HeaderText="添加时间" />
      <asp:ButtonColumn CommandName="Edit" Text="编辑" CausesValidation="False" />
      <asp:ButtonColumn CommandName="Delete" Text="删除" CausesValidation="False" />
      <asp:BoundColumn DataField="aIsLock" HeaderText="锁定" />
    </Columns>
  </asp:DataGrid>
  <p><asp:Button ID="BtnDelCmd" runat="server" Text="删除所选" CausesValidation="False" /></p>
</div>
<div id="SeeGbook" runat="server">
  <asp:Label ID="LbAID" runat="server" Visible="False" />
  <p>专栏：<asp:DropDownList ID="DdlAlst" runat="server" /></p>
  <p>标题：<asp:TextBox ID="TbArticle_Title" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TbArticle_Title" ErrorMessage="请填写标题" /></p>
  <p>来源：<asp:TextBox ID="TbArticle_Author" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TbArticle_Author" ErrorMessage="请填写来源" /></p>
  <p>链接：<asp:TextBox ID="TbArticle_Link" runat="server" /></p>
  <p>内容：<ftb:FreeTextBox ID="TbArticle_Content" runat="server" Rows="10" Columns="80" /></p>
  <p>附件：<input id="upFilePic" type="file" runat="server" /> <asp:Button ID="BtnUppic" runat="server" Text="上传附件" CausesValidation="False" />
    （不超过<asp:Label ID="LbZjzSize" runat="server" Text="500" />KB，类型：<asp:Label ID="LbZjzType" runat="server" Text="jpg,gif,bmp,doc,pdf" />）</p>
  <p><asp:CheckBox ID="CbIsLock" runat="server" Text="锁定" /></p>
  <p><asp:Button ID="BtnAdd" runat="server" Text="添加" /> <asp:Button ID="BtnEdit" runat="server" Text="修改" /> <asp:Button ID="BtnBack" runat="server" Text="返回" CausesValidation="False" /></p>
</div>
</form>
</body>
</html>
