<%@ Page Language="C#" AutoEventWireup="false" Inherits="InformationInquiringSystem.administrator.InquireManage" %>
<%@ Register TagPrefix="ftb" Namespace="FreeTextBoxControls" Assembly="InformationInquiringSystem" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>问询项目管理</title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<table id="Table1" runat="server">
  <tr><td><a href="InquireManage.aspx?cmd=addInquire">添加申报项目</a></td></tr>
  <tr><td>
    <asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="False">
      <Columns>
        <asp:BoundColumn DataField="InquireID" HeaderText="目录" Visible="False" />
        <asp:BoundColumn DataField="InquireID" HeaderText="编号" />
        <asp:BoundColumn DataField="InquireName" HeaderText="项目名称" />
        <asp:BoundColumn DataField="InquireStartTime" HeaderText="开始时间" DataFormatString="{0:d}" />
        <asp:BoundColumn DataField="InquireEndTime" HeaderText="结束时间" DataFormatString="{0:d}" />
        <asp:TemplateColumn HeaderText="修改"><ItemTemplate>修改</ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="情报目录"><ItemTemplate>未生成</ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="电子表格"><ItemTemplate><a href='InquireManage.aspx?cmd=editExcel&amp;getInquireID=<%# Eval("InquireID") %>.xls'>编辑表格</a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="相关文档"><ItemTemplate><a href="InquireManage.aspx?cmd=addInquireFile">上传情报文件</a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="导出"><ItemTemplate><a href='InquireManage.aspx?getExcel=getExcel&amp;getFilename=<%# Eval("InquireID") %>'>导出表格</a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="删除"><ItemTemplate><a href='InquireManage.aspx?cmd=delInquireFile&amp;inquireID=<%# Eval("InquireID") %>' onclick="return confirm('确定删除该项目吗?')">删除</a></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </asp:DataGrid>
  </td></tr>
</table>
<table id="Table2" runat="server">
  <tr><th colspan="2"><asp:Label ID="LbEditTitle" runat="server" /></th></tr>
  <tr><td>项目名称</td><td><asp:TextBox ID="TbInquireName" runat="server" /></td></tr>
  <tr><td>开始时间</td><td><asp:TextBox ID="TbInquireStartTime" runat="server" /></td></tr>
  <tr><td>结束时间</td><td><asp:TextBox ID="TbInquireEndTime" runat="server" /></td></tr>
  <tr><td>申报模板</td><td><ftb:FreeTextBox ID="FtbInquireTmp" runat="server" /></td></tr>
  <tr><td>项目说明</td><td><ftb:FreeTextBox ID="FtbInquireInfo" runat="server" /></td></tr>
  <tr><td>打印模板</td><td><ftb:FreeTextBox ID="FtbPrintTmp" runat="server" /></td></tr>
  <tr><td colspan="2"><asp:Button ID="BtnIsert" runat="server" Text="添加" Visible="False" /> <asp:Button ID="BtnEdit" runat="server" Text="保存" Visible="False" /> <asp:Button ID="BtnBack" runat="server" Text="返回" /></td></tr>
</table>
<table id="Table3" runat="server">
  <tr><th colspan="2"><asp:Label ID="Label1" runat="server" Text="上传情报文件" /></th></tr>
  <tr><td>项目编号</td><td><input type="text" name="optionType" /></td></tr>
  <tr><td>文件</td><td><input id="upFile" type="file" runat="server" />（不超过<asp:Label ID="LbSize" runat="server" Text="2048" />KB，类型：<asp:Label ID="LbType" runat="server" Text="xls" />）</td></tr>
  <tr><td colspan="2"><asp:Button ID="BtnUpload" runat="server" Text="上传" /> <asp:Button ID="BtnBack2" runat="server" Text="返回" /></td></tr>
</table>
<table id="Table4" runat="server">
  <tr><th><asp:Label ID="Label2" runat="server" Text="项目电子表格" /></th></tr>
  <tr><td>
    <asp:DataGrid ID="DataGrid2" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20">
      <Columns>
        <asp:BoundColumn DataField="F1" HeaderText="F1" />
        <asp:BoundColumn DataField="F1" HeaderText="F1" />
        <asp:BoundColumn DataField="F2" HeaderText="F2" />
        <asp:BoundColumn DataField="F3" HeaderText="F3" />
        <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox ID="BoxDg2" runat="server" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </asp:DataGrid>
  </td></tr>
  <tr><td>将所选行的 <asp:DropDownList ID="DdlDg2" runat="server" /> 改为 <asp:TextBox ID="TbChangeData" runat="server" /> <asp:Button ID="Button1" runat="server" Text="修改" /></td></tr>
  <tr><td>另存 <asp:DropDownList ID="DdlDg1" runat="server" /> 列为 <asp:TextBox ID="TbChangeData2" runat="server" Text="请输入保存文件名" /> <asp:Button ID="Button2" runat="server" Text="保存" /></td></tr>
  <tr id="editExcelCmdRow" runat="server"><td><asp:CheckBox ID="CbIsNo1" runat="server" /> <asp:HyperLink ID="HyperLink1" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
