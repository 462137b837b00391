<%@ Control Language="C#" AutoEventWireup="false" Inherits="InformationInquiringSystem.MenuBar" %>
<div class="menu">
<asp:Repeater ID="Repeater1" runat="server">
  <ItemTemplate><a href='<%# Eval("MenuUrl") %>'><%# Eval("MenuName") %></a> </ItemTemplate>
</asp:Repeater>
</div>
