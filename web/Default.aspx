<%@ Page Language="C#" AutoEventWireup="false" Inherits="InformationInquiringSystem._Default" %>
<html>
<head><title>信息查询系统</title></head>
<body>
</body>
</html>
