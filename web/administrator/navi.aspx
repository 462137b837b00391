<%@ Page Language="C#" AutoEventWireup="false" Inherits="InformationInquiringSystem.administrator.Left" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>管理菜单</title></head>
<body>
<form runat="server">
<div id="MenuTitle1" runat="server"><b>系统管理</b></div>
<div id="MenuSys" runat="server">
  <a href="contents.aspx" target="contents">后台首页</a><br />
  <a href="../admin/admin.aspx" target="contents">管理员列表</a><br />
  <a href="../admin/admin_edit.aspx?admin=1&amp;id=1" target="contents">管理员资料</a><br />
  <a href="../admin/changepassword.aspx" target="contents">修改密码</a><br />
  <a href="../admin/dbmanage.aspx" target="contents">数据库备份</a><br />
  <a href="DbEdit.aspx" target="contents">SQL语句执行</a>
</div>
<div id="MenuTitle2" runat="server"><b>内容管理</b></div>
<div id="MenuCMS" runat="server">
  <a href="../admin/ArticleManage.aspx" target="contents">文章管理</a><br />
  <a href="ChannelManage.aspx" target="contents">频道管理</a><br />
  <a href="GbookAdmin.aspx" target="contents">留言管理</a><br />
  <a href="UpFiles.aspx" target="contents">上传文件管理</a><br />
  <a href="QQ.aspx" target="contents">QQ在线客服</a>
</div>
<div id="MenuTitle3" runat="server"><b>信息查询</b></div>
<div id="MenuStu" runat="server">
  <a href="InquireManage.aspx" target="contents">问询项目管理</a><br />
  <asp:HyperLink ID="HplInformationInquiringSystemText" runat="server" NavigateUrl="../InquireList.aspx" Target="_blank" Text="信息查询首页" />
</div>
<div id="MenuTitle4" runat="server"><b>网站设置</b></div>
<div id="MenuConfig" runat="server">
  <a href="../admin/site_info.aspx" target="contents">网站信息</a><br />
  <a href="../admin/register.aspx" target="contents">注册信息</a><br />
  <asp:HyperLink ID="HplClassText" runat="server" NavigateUrl="../Default.aspx" Target="_blank" Text="网站首页" />
</div>
<div id="MenuTitle5" runat="server"><b>版权信息</b></div>
<div id="MenuCopyRight" runat="server">
  <asp:Label ID="LbCopyDep" runat="server" /><br />
  <asp:HyperLink ID="HlSysUrl" runat="server" Target="_blank" />
</div>
</form>
</body>
</html>
