<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SysProperty.aspx.cs" Inherits="Share.Admin.SysType.SysProperty" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>网站设置</title>
    <link rel="stylesheet" href="/node_modules/jquery-easyui/css/easyui.css" />
    <script src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
    <script src="/node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
    <script src="../js/admin.js"></script>
    <script>
        function save() {
            var pg = $('#pg'), rows = pg.propertygrid('getRows');
            for (var i = 0; i < rows.length; i++) pg.propertygrid('endEdit', i);
            var changed = pg.propertygrid('getChanges');
            postJson('../Tree/Handler.ashx?src=savepro', { properties: JSON.stringify(changed) }, function () { pg.propertygrid('reload'); });
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <table id="pg" class="easyui-propertygrid" title="网站设置" style="width:600px" data-options="url:'../Tree/Handler.ashx?src=plist',showGroup:true,groupField:'group',toolbar:[{text:'保存',handler:save}]"></table>
    </form>
</body>
</html>
