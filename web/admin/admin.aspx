<%@ Page Language="C#" AutoEventWireup="false" Inherits="InformationInquiringSystem.admin.admin" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>管理员列表</title></head>
<body>
<form runat="server">
<div id="AdminList" runat="server">
  <p><asp:LinkButton ID="LbtnAdd" runat="server" Text="添加管理员" CausesValidation="False" /></p>
  <asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundColumn DataField="QZ_AutoID" HeaderText="编号" ReadOnly="True" />
      <asp:BoundColumn DataField="用户名" HeaderText="用户名" />
      <asp:BoundColumn DataField="密码" HeaderText="密码" />
      <asp:TemplateColumn HeaderText="权限">
        <ItemTemplate><%# Eval("权限") %></ItemTemplate>
        <EditItemTemplate>
          <asp:DropDownList ID="DdlPower" runat="server"><asp:ListItem Value="1">管理员</asp:ListItem><asp:ListItem Value="2">编辑员</asp:ListItem></asp:DropDownList>
        </EditItemTemplate>
      </asp:TemplateColumn>
      <asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消" CausesValidation="False" />
      <asp:ButtonColumn CommandName="Delete" Text="删除" CausesValidation="False" />
    </Columns>
  </asp:DataGrid>
  <p><asp:Label ID="LbRed" runat="server" ForeColor="Red" Text="管理员" /> <asp:Label ID="LbBlue" runat="server" ForeColor="Blue" Text="编辑员" />
    <asp:Label ID="LbGreen" runat="server" ForeColor="Green" Text="数据查询用户" /> <asp:Label ID="LbAqua" runat="server" ForeColor="Aqua" Text="其他用户" /></p>
  <p><asp:Label ID="LbClass1" runat="server" Text="文章管理" /> <asp:Label ID="LbClass2" runat="server" Text="频道管理" /> <asp:Label ID="LbClass3" runat="server" Text="留言管理" /></p>
  <p><asp:Label ID="LbInformationInquiringSystem1" runat="server" Text="问询项目" /> <asp:Label ID="LbInformationInquiringSystem2" runat="server" Text="电子表格" />
    <asp:Label ID="LbInformationInquiringSystem3" runat="server" Text="上传文件" /> <asp:Label ID="LbInformationInquiringSystem4" runat="server" Text="在线客服" />
    <asp:Label ID="LbInformationInquiringSystem5" runat="server" Text="数据库" /></p>
</div>
<asp:Panel ID="Panel1" runat="server">
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" />
  <p><asp:Label ID="Label1" runat="server" Text="用户名：" /><asp:TextBox ID="tbName" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="tbName" ErrorMessage="请填写用户名" Text="*" /></p>
  <p><asp:Label ID="Label2" runat="server" Text="密码：" /><asp:TextBox ID="tbPass" runat="server" TextMode="Password" /><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="tbPass" ErrorMessage="请填写密码" Text="*" /></p>
  <p><asp:Label ID="Label3" runat="server" Text="权限：" /><asp:DropDownList ID="tbType" runat="server"><asp:ListItem Value="1">管理员</asp:ListItem><asp:ListItem Value="2">编辑员</asp:ListItem></asp:DropDownList></p>
  <p>真实姓名：<asp:TextBox ID="TbRealName" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="TbRealName" ErrorMessage="请填写真实姓名" Text="*" /></p>
  <p><asp:Label ID="Label4" runat="server" Text="Email：" /><asp:TextBox ID="tbEmail" runat="server" /><asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="tbEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Email格式不正确" Text="*" /></p>
  <p><asp:Label ID="Label5" runat="server" Text="QQ：" /><asp:TextBox ID="tbQQ" runat="server" /></p>
  <p><asp:Label ID="Label6" runat="server" Text="电话：" /><asp:TextBox ID="tbTel" runat="server" /></p>
  <p><asp:Button ID="btnOK" runat="server" Text="添加" /> <asp:Button ID="btnCancle" runat="server" Text="取消" CausesValidation="False" /></p>
</asp:Panel>
</form>
</body>
</html>
