<%@ Page Language="C#" AutoEventWireup="false" Inherits="InformationInquiringSystem.administrator.DbEdit" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>SQL语句执行</title></head>
<body>
<form id="result" runat="server">
<p>SQL语句：</p>
<p><asp:TextBox ID="TbSqlStr" runat="server" TextMode="MultiLine" Rows="8" Columns="80" /></p>
<p><asp:Button ID="BtnCmdSql" runat="server" Text="执行" /></p>
</form>
</body>
</html>
