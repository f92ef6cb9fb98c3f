<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="List.aspx.cs" Inherits="Share.Admin.SysType.List" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>类别管理</title>
    <link rel="stylesheet" href="/node_modules/jquery-easyui/css/easyui.css" />
    <script src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
    <script src="/node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
    <script src="../js/admin.js"></script>
    <script>
        var url = '../Tree/Handler.ashx', kind = '<%=HttpUtility.JavaScriptStringEncode(Kind) %>';
        function edit(id) {
            $('#ParentID').combotree('reload', url + '?src=list2&Kind=' + encodeURIComponent(kind));
            openForm('#dlg', '#fm', url + '?src=edit&id=' + encodeURIComponent(id || ''), { Kind: kind });
        }
        function save() {
            postJson(url + '?src=save', formData('#fm'), function () { $('#dlg').dialog('close'); $('#tg').treegrid('reload'); });
        }
        function del() {
            var row = $('#tg').treegrid('getSelected');
            deleteRows(url + '?src=delete', row ? [row] : [], 'TypeID', function () { $('#tg').treegrid('reload'); });
        }
        $(function () {
            $('#tg').treegrid({ url: url + '?src=list&Kind=' + encodeURIComponent(kind) });
        });
    </script>
</head>
<body>
    <table id="tg" title="类别" data-options="idField:'TypeID',treeField:'TypeName',fitColumns:true,toolbar:'#tb'">
        <thead>
            <tr>
                <th data-options="field:'TypeName',width:200">名称</th>
                <th data-options="field:'TypeID',width:150">编号</th>
                <th data-options="field:'Sort',width:60">排序</th>
                <th data-options="field:'IsShow',width:60">显示</th>
            </tr>
        </thead>
    </table>
    <div id="tb">
        <a href="javascript:edit()" class="easyui-linkbutton" plain="true">添加</a>
        <a href="javascript:var r=$('#tg').treegrid('getSelected');if(r)edit(r.TypeID);" class="easyui-linkbutton" plain="true">编辑</a>
        <a href="javascript:del()" class="easyui-linkbutton" plain="true">删除</a>
    </div>
    <div id="dlg" class="easyui-dialog" title="类别" style="width:360px;padding:10px" data-options="closed:true,modal:true,buttons:[{text:'保存',handler:save}]">
        <form id="fm">
            <input type="hidden" name="hdAction" />
            <input type="hidden" name="Kind" />
            <p>编号：<input name="TypeID" readonly="readonly" /></p>
            <p>名称：<input name="TypeName" /></p>
            <p>上级：<input id="ParentID" name="ParentID" class="easyui-combotree" style="width:180px" /></p>
            <p>排序：<input name="Sort" /></p>
            <p>显示：<select name="IsShow"><option value="y">是</option><option value="n">否</option></select></p>
        </form>
    </div>
</body>
</html>
