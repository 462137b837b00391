<%@ Application Inherits="localhost.Global" %>
