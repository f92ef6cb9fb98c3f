<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="List.aspx.cs" Inherits="Share.Admin.TagLink.List" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>链接管理</title>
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
            postJson(url + '?src=save', formData('#fm'), function () { $('#dlg').dialog('close'); $('#dg').datagrid('reload'); });
        }
        $(function () {
            $('#dg').datagrid({ queryParams: { Kind: kind } });
        });
    </script>
</head>
<body>
    <table id="dg" title="链接" data-options="url:'Handler.ashx?src=list',pagination:true,rownumbers:true,fitColumns:true,toolbar:'#tb',sortName:'SortID',sortOrder:'asc'">
        <thead>
            <tr>
                <th data-options="field:'ck',checkbox:true"></th>
                <th data-options="field:'Title',width:120,sortable:true">标题</th>
                <th data-options="field:'Url',width:200,sortable:true">地址</th>
                <th data-options="field:'SortID',width:60,sortable:true">排序</th>
                <th data-options="field:'Target',width:60">打开</th>
                <th data-options="field:'IsLock',width:60,sortable:true">隐藏</th>
            </tr>
        </thead>
    </table>
    <div id="tb">
        <a href="javascript:edit()" class="easyui-linkbutton" plain="true">添加</a>
        <a href="javascript:var r=$('#dg').datagrid('getSelected');if(r)edit(r.ID);" class="easyui-linkbutton" plain="true">编辑</a>
        <a href="javascript:deleteRows(url+'?src=delete',$('#dg').datagrid('getChecked'),'ID',function(){$('#dg').datagrid('reload');})" class="easyui-linkbutton" plain="true">删除</a>
    </div>
    <div id="dlg" class="easyui-dialog" title="链接" style="width:380px;padding:10px" data-options="closed:true,modal:true,buttons:[{text:'保存',handler:save}]">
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
