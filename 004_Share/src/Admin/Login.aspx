<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="Share.Admin.Login" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>后台登陆</title>
    <link rel="stylesheet" href="/node_modules/jquery-easyui/css/easyui.css" />
    <script src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
    <script src="/node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
    <script>
        function ShowMsg(msg) { $.messager.alert('提示', msg, 'info'); }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <div style="width:320px;margin:80px auto">
        <div class="easyui-panel" title="后台登陆" style="padding:20px">
            <p>账号：<input id="loginName" runat="server" type="text" /></p>
            <p>密码：<input id="password" runat="server" type="password" /></p>
            <p>验证码：<input id="checkCode" runat="server" type="text" style="width:60px" />
                <img src="CheckCode.ashx" alt="验证码" title="看不清，换一张" style="vertical-align:middle;cursor:pointer"
                    onclick="this.src='CheckCode.ashx?'+new Date().getTime()" /></p>
            <asp:Button ID="btnLogin" runat="server" Text="登陆" OnClick="btnLogin_Click" />
        </div>
        </div>
    </form>
</body>
</html>
