<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WebInfo.aspx.cs" Inherits="Share.Admin.Systems.WebInfo" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>服务器信息</title>
    <style>td { padding: 3px 8px; border-bottom: 1px solid #ddd; }</style>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td>服务器名称</td><td><asp:Label ID="servername" runat="server" /></td></tr>
            <tr><td>服务器 IP</td><td><asp:Label ID="serverip" runat="server" /></td></tr>
            <tr><td>域名</td><td><asp:Label ID="server_name" runat="server" /></td></tr>
            <tr><td>端口</td><td><asp:Label ID="serverport" runat="server" /></td></tr>
            <tr><td>Web 服务器</td><td><asp:Label ID="serversoft" runat="server" /></td></tr>
            <tr><td>操作系统</td><td><asp:Label ID="serverms" runat="server" /></td></tr>
            <tr><td>.NET 版本</td><td><asp:Label ID="servernet" runat="server" /></td></tr>
            <tr><td>HTTPS</td><td><asp:Label ID="serverhttps" runat="server" /></td></tr>
            <tr><td>脚本超时（秒）</td><td><asp:Label ID="serverout" runat="server" /></td></tr>
            <tr><td>服务器时间</td><td><asp:Label ID="servertime" runat="server" /></td></tr>
            <tr><td>时区</td><td><asp:Label ID="serverarea" runat="server" /></td></tr>
            <tr><td>开机时长（小时）</td><td><asp:Label ID="serverstart" runat="server" /></td></tr>
            <tr><td>进程启动时间</td><td><asp:Label ID="prstart" runat="server" /></td></tr>
            <tr><td>进程内存</td><td><asp:Label ID="aspnetn" runat="server" /></td></tr>
            <tr><td>进程 CPU 时间</td><td><asp:Label ID="aspnetcpu" runat="server" /></td></tr>
            <tr><td>CPU 个数</td><td><asp:Label ID="cpuc" runat="server" /></td></tr>
            <tr><td>CPU 类型</td><td><asp:Label ID="cputype" runat="server" /></td></tr>
            <tr><td>内存使用率</td><td><asp:Label ID="LbdwMemoryLoad" runat="server" /></td></tr>
            <tr><td>物理内存</td><td><asp:Label ID="LbdwTotalPhys" runat="server" /></td></tr>
            <tr><td>可用物理内存</td><td><asp:Label ID="LbdwAvailPhys" runat="server" /></td></tr>
            <tr><td>交换文件总量</td><td><asp:Label ID="LbdwTotalPageFile" runat="server" /></td></tr>
            <tr><td>可用交换文件</td><td><asp:Label ID="LbdwAvailPageFile" runat="server" /></td></tr>
            <tr><td>虚拟内存</td><td><asp:Label ID="LbdwTotalVirtual" runat="server" /></td></tr>
            <tr><td>站点路径</td><td><asp:Label ID="serverppath" runat="server" /></td></tr>
            <tr><td>本页路径</td><td><asp:Label ID="servernpath" runat="server" /></td></tr>
            <tr><td>访问权限</td><td><asp:Label ID="serveraccess" runat="server" /></td></tr>
            <tr><td>Session 数</td><td><asp:Label ID="servers" runat="server" /></td></tr>
            <tr><td>Application 数</td><td><asp:Label ID="servera" runat="server" /></td></tr>
            <tr><td>本页执行时间（毫秒）</td><td><asp:Label ID="runtime" runat="server" /></td></tr>
        </table>
        <p>
            压缩数据库：<select id="dbName" runat="server"><option value="">主库</option><option value="Temp">临时库</option></select>
            <asp:Button ID="btnys" runat="server" Text="压缩" OnClick="btnys_Click" />
            <asp:Label ID="lblShow" runat="server" />
        </p>
    </form>
</body>
</html>
