<%@ Page Language="C#" AutoEventWireup="false" Inherits="InformationInquiringSystem.administrator._Default" %>
