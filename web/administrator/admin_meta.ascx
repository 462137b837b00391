<%@ Control Language="C#" AutoEventWireup="false" Inherits="InformationInquiringSystem.meta" %>
<asp:Literal ID="Literal1" runat="server" />
