<%@ Page Language="C#" AutoEventWireup="false" Inherits="InformationInquiringSystem.admin.dbmanage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>数据库备份</title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<p><asp:Label ID="lbName" runat="server" Text="备份文件名：" /><asp:TextBox ID="TextBox1" runat="server" />
  <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TextBox1" ErrorMessage="请填写备份文件名" />
  <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="TextBox1" ValidationExpression="[^.\\]+" ErrorMessage="文件名不能含有点号或反斜杠" />
  <asp:Button ID="btnBackup" runat="server" Text="备份" /></p>
<p><asp:Button ID="BtnDown" runat="server" Text="下载当前数据库" CausesValidation="False" /> <input id="File1" type="file" runat="server" /> <asp:Button ID="BtnUp" runat="server" Text="上传" CausesValidation="False" /></p>
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="False">
  <Columns>
    <asp:BoundColumn DataField="FileName" HeaderText="备份文件" />
    <asp:BoundColumn DataField="DateTime" HeaderText="备份时间" />
    <asp:ButtonColumn CommandName="Restore" Text="还原" CausesValidation="False" />
    <asp:ButtonColumn CommandName="Delete" Text="删除" CausesValidation="False" />
    <asp:ButtonColumn CommandName="DownLoad" Text="下载" CausesValidation="False" />
  </Columns>
</asp:DataGrid>
</form>
</body>
</html>
