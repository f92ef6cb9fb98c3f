<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="moduleList.aspx.cs" Inherits="Share.Admin.Systems.moduleList" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>后台菜单</title>
    <link rel="stylesheet" href="/node_modules/jquery-easyui/css/easyui.css" />
    <script src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
    <script src="/node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
    <script src="../js/admin.js"></script>
    <script>
        var url = 'Handler.ashx', kind = '<%=HttpUtility.JavaScriptStringEncode(Kind) %>';
        function edit(id) {
            $('#ParentID').combotree('reload', url + '?src=parenttree&Kind=' + encodeURIComponent(kind));
            openForm('#dlg', '#fm', url + '?src=edit&id=' + encodeURIComponent(id || ''), { Kind: kind });
        }
        function save() {
            postJson(url + '?src=save', formData('#fm'), function () { $('#dlg').dialog('close'); $('#tg').treegrid('reload'); });
        }
        function del() {
            var row = $('#tg').treegrid('getSelected');
            deleteRows(url + '?src=delete', row ? [row] : [], 'ID', function () { $('#tg').treegrid('reload'); });
        }
        $(function () {
            $('#tg').treegrid({ url: url + '?src=list&Kind=' + encodeURIComponent(kind) });
        });
    </script>
</head>
<body>
    <table id="tg" title="后台菜单" data-options="idField:'ID',treeField:'Title',fitColumns:true,toolbar:'#tb'">
        <thead>
            <tr>
                <th data-options="field:'Title',width:150">标题</th>
                <th data-options="field:'Url',width:250">地址</th>
                <th data-options="field:'SortID',width:60">排序</th>
                <th data-options="field:'Target',width:60">打开</th>
            </tr>
        </thead>
    </table>
    <div id="tb">
        <a href="javascript:edit()" class="easyui-linkbutton" plain="true">添加</a>
        <a href="javascript:var r=$('#tg').treegrid('getSelected');if(r)edit(r.ID);" class="easyui-linkbutton" plain="true">编辑</a>
        <a href="javascript:del()" class="easyui-linkbutton" plain="true">删除</a>
    </div>
    <div id="dlg" class="easyui-dialog" title="菜单" style="width:380px;padding:10px" data-options="closed:true,modal:true,buttons:[{text:'保存',handler:save}]">
        <form id="fm">
            <input type="hidden" name="hdAction" />
            <input type="hidden" name="ID" />
            <input type="hidden" name="Kind" />
            <p>标题：<input name="Title" /></p>
            <p>地址：<input name="Url" style="width:240px" /></p>
            <p>上级：<input id="ParentID" name="ParentID" class="easyui-combotree" style="width:180px" /></p>
            <p>排序：<input name="SortID" /></p>
            <p>打开：<select name="Target"><option value="">本页</option><option value="_blank">新窗口</option></select></p>
            <p>隐藏：<select name="IsLock"><option value="n">否</option><option value="y">是</option></select></p>
        </form>
    </div>
</body>
</html>
