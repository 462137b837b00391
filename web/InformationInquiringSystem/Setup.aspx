<%@ Page Language="C#" AutoEventWireup="false" Inherits="InformationInquiringSystem.Setup" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>系统设置</title></head>
<body>
<form runat="server">
  <h2>系统设置</h2>
  <p>序列号：<asp:TextBox ID="TbSn" runat="server" Columns="40" /></p>
  <p><asp:Button ID="BtnTj" runat="server" Text="提交" /></p>
</form>
</body>
</html>
