<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="index.aspx.cs" Inherits="Share.Admin.index" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title><%=WebName %> - 后台管理</title>
    <link rel="stylesheet" href="/node_modules/jquery-easyui/css/easyui.css" />
    <script src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
    <script src="/node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
    <script>
        $(function () {
            $('a.navleft').click(function () {
                if (!this.target) $('#main').attr('src', $(this).attr('src'));
            });
            $('#logout').click(function () {
                $.post('Account/AccountInterface.ashx?src=logout', function () { location.href = 'Login.aspx'; });
            });
        });
    </script>
</head>
<body class="easyui-layout">
    <div data-options="region:'north'" style="height:40px;padding:8px">
        <b id="webName"><%=WebName %></b>
        <a id="logout" href="javascript:void(0);" style="float:right">退出</a>
    </div>
    <div data-options="region:'west',title:'菜单'" style="width:180px">
        <div class="easyui-accordion" data-options="fit:true,border:false">
            <%=LeftMenu %>
        </div>
    </div>
    <div data-options="region:'center'">
        <iframe id="main" name="main" style="width:100%;height:99%;border:0"></iframe>
    </div>
</body>
</html>
