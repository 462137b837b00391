<%@ Page Language="C#" AutoEventWireup="false" Inherits="InformationInquiringSystem.administrator.top" %>
<%@ Register TagPrefix="uc" TagName="meta" Src="admin_meta.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>后台管理</title></head>
<body>
<form runat="server">
<uc:meta runat="server" />
<p><asp:Label ID="LbSysName" runat="server" /></p>
<p>当前用户：<asp:Label ID="LbAdminName" runat="server" />　权限：<asp:Label ID="LbAdminRole" runat="server" />
　<a href="../Default.aspx" target="_top">网站首页</a></p>
</form>
</body>
</html>
