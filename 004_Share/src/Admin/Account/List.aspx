<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="List.aspx.cs" Inherits="Share.Admin.Account.List" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>账号管理</title>
    <link rel="stylesheet" href="/node_modules/jquery-easyui/css/easyui.css" />
    <script src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
    <script src="/node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
    <script src="../js/admin.js"></script>
    <script>
        var url = 'AccountInterface.ashx';
        function edit(id) {
            openForm('#dlg', '#fm', url + '?src=edit&id=' + encodeURIComponent(id), {}, function () {
                $('#LoginID').prop('readonly', true);
            });
        }
        function add() {
            $('#fm')[0].reset();
            $('#fm [name=hdAction]').val('add');
            $('#LoginID').prop('readonly', false);
            $('#dlg').dialog('open');
        }
        function save() {
            postJson(url + '?src=save', formData('#fm'), function () { $('#dlg').dialog('close'); $('#dg').datagrid('reload'); });
        }
    </script>
</head>
<body>
    <table id="dg" class="easyui-datagrid" title="账号管理" data-options="url:'AccountInterface.ashx?src=list',pagination:true,rownumbers:true,fitColumns:true,toolbar:'#tb',sortName:'LoginID',sortOrder:'asc'">
        <thead>
            <tr>
                <th data-options="field:'ck',checkbox:true"></th>
                <th data-options="field:'LoginID',width:100,sortable:true">账号</th>
                <th data-options="field:'NickName',width:100,sortable:true">昵称</th>
                <th data-options="field:'TypeID',width:100,sortable:true">类别</th>
                <th data-options="field:'isLock',width:60,sortable:true">锁定</th>
            </tr>
        </thead>
    </table>
    <div id="tb">
        <a href="javascript:add()" class="easyui-linkbutton" plain="true">添加</a>
        <a href="javascript:var r=$('#dg').datagrid('getSelected');if(r)edit(r.LoginID);" class="easyui-linkbutton" plain="true">编辑</a>
        <a href="javascript:deleteRows(url+'?src=delete',$('#dg').datagrid('getChecked'),'LoginID',function(){$('#dg').datagrid('reload');})" class="easyui-linkbutton" plain="true">删除</a>
    </div>
    <div id="dlg" class="easyui-dialog" title="账号" style="width:360px;padding:10px" data-options="closed:true,modal:true,buttons:[{text:'保存',handler:save}]">
        <form id="fm">
            <input type="hidden" name="hdAction" />
            <p>账号：<input id="LoginID" name="LoginID" /></p>
            <p>密码：<input name="LoginPwd" type="password" placeholder="不改密码请留空" /></p>
            <p>昵称：<input name="NickName" /></p>
            <p>类别：<select name="TypeID">
                <option value="SuperAdministrator">超级管理员</option>
                <option value="Administrator">管理员</option>
                <option value="OrdinaryUsers">普通用户</option>
            </select></p>
            <p>锁定：<select name="isLock"><option value="false">否</option><option value="true">是</option></select></p>
        </form>
    </div>
</body>
</html>
