<%@ Page Language="C#" AutoEventWireup="false" Inherits="InformationInquiringSystem.administrator.UpFiles" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>上传文件管理</title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<p>目录：~/upload/<asp:TextBox ID="TbFolderName" runat="server" /> <asp:Button ID="BtnChangeF" runat="server" Text="更改目录" /></p>
<p>上传文件：<input id="upFrom1" type="file" runat="server" /> <asp:Button ID="BtnUpLoad" runat="server" Text="上传" /></p>
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="False">
  <Columns>
    <asp:BoundColumn DataField="PathFolder" HeaderText="名称" />
    <asp:BoundColumn DataField="IsFolder" HeaderText="文件名" />
    <asp:BoundColumn DataField="DateTimeF" HeaderText="创建时间" />
    <asp:BoundColumn DataField="Size" HeaderText="大小(字节)" />
    <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:ButtonColumn CommandName="Delete" Text="删除" />
  </Columns>
</asp:DataGrid>
<p><asp:Button ID="BtnDels" runat="server" Text="删除所选文件" /></p>
</form>
</body>
</html>
