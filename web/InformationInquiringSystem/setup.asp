<%
' 功能设置页：设置完毕后由 Setup.aspx 改名为 setup.COMed
%>
