<%@ Page Language="C#" AutoEventWireup="false" Inherits="InformationInquiringSystem._Default" %>
<%@ Register TagPrefix="uc" TagName="MenuBar" Src="~/MenuBar.ascx" %>
<html>
<head><title>信息查询系统</title></head>
<body>
<uc:MenuBar runat="server" />
</body>
</html>
