<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="List.aspx.cs" Inherits="Share.Admin.Article.List" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>文章管理</title>
    <link rel="stylesheet" href="/node_modules/jquery-easyui/css/easyui.css" />
    <script src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
    <script src="/node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
    <script src="../js/admin.js"></script>
    <script>
        var url = 'Handler.ashx', kind = '<%=HttpUtility.JavaScriptStringEncode(Kind) %>';
        function edit(id) {
            openForm('#dlg', '#fm', url + '?src=edit&id=' + encodeURIComponent(id || ''), { Kind: kind }, function (data) {
                $('#fm [name=Contents]').val(unescape(data.Contents || ''));
            });
        }
        function save() {
            var data = formData('#fm');
            data.Contents = escape(data.Contents);
            postJson(url + '?src=save', data, function () { $('#dlg').dialog('close'); $('#dg').datagrid('reload'); });
        }
        function keyWord() {
            $.post(url + '?src=getKeyWord', { Title: $('#fm [name=Title]').val() }, function (r) { $('#fm [name=KeyWord]').val(r.msg); }, 'json');
        }
        function comments() {
            var row = $('#dg').datagrid('getSelected');
            if (!row) return;
            $('#cg').datagrid({ url: url + '?src=commentlist&id=' + encodeURIComponent(row.ID) });
            $('#cdlg').dialog('open');
        }
        $(function () {
            $('#dg').datagrid({ queryParams: { Kind: kind } });
        });
    </script>
</head>
<body>
    <table id="dg" title="文章" data-options="url:'Handler.ashx?src=list',pagination:true,rownumbers:true,fitColumns:true,toolbar:'#tb',sortName:'CreateDate',sortOrder:'desc'">
        <thead>
            <tr>
                <th data-options="field:'ck',checkbox:true"></th>
                <th data-options="field:'Title',width:200,sortable:true">标题</th>
                <th data-options="field:'Author',width:80,sortable:true">作者</th>
                <th data-options="field:'KeyWord',width:120">关键字</th>
                <th data-options="field:'Click',width:50,sortable:true">点击</th>
                <th data-options="field:'PlCount',width:50">评论</th>
                <th data-options="field:'IsLock',width:50,sortable:true">隐藏</th>
                <th data-options="field:'CreateDate',width:120,sortable:true">日期</th>
            </tr>
        </thead>
    </table>
    <div id="tb">
        <a href="javascript:edit()" class="easyui-linkbutton" plain="true">添加</a>
        <a href="javascript:var r=$('#dg').datagrid('getSelected');if(r)edit(r.ID);" class="easyui-linkbutton" plain="true">编辑</a>
        <a href="javascript:deleteRows(url+'?src=delete',$('#dg').datagrid('getChecked'),'ID',function(){$('#dg').datagrid('reload');})" class="easyui-linkbutton" plain="true">删除</a>
        <a href="javascript:comments()" class="easyui-linkbutton" plain="true">评论</a>
    </div>
    <div id="dlg" class="easyui-dialog" title="文章" style="width:640px;padding:10px" data-options="closed:true,modal:true,buttons:[{text:'保存',handler:save}]">
        <form id="fm">
            <input type="hidden" name="hdAction" />
            <input type="hidden" name="ID" />
            <input type="hidden" name="Kind" />
            <p>标题：<input name="Title" style="width:500px" /></p>
            <p>关键字：<input name="KeyWord" style="width:400px" /> <a href="javascript:keyWord()">从标题提取</a></p>
            <p>隐藏：<select name="IsLock"><option value="n">否</option><option value="y">是</option></select></p>
            <p>内容：<br /><textarea name="Contents" style="width:600px;height:240px"></textarea></p>
        </form>
    </div>
    <div id="cdlg" class="easyui-dialog" title="评论" style="width:640px;height:400px" data-options="closed:true,modal:true">
        <table id="cg" data-options="fit:true,fitColumns:true,toolbar:'#ctb'">
            <thead>
                <tr>
                    <th data-options="field:'ck',checkbox:true"></th>
                    <th data-options="field:'Name',width:80">昵称</th>
                    <th data-options="field:'Contents',width:300">内容</th>
                    <th data-options="field:'AddTime',width:120">时间</th>
                </tr>
            </thead>
        </table>
        <div id="ctb">
            <a href="javascript:deleteRows(url+'?src=delcomment',$('#cg').datagrid('getChecked'),'ID',function(){$('#cg').datagrid('reload');$('#dg').datagrid('reload');})" class="easyui-linkbutton" plain="true">删除</a>
        </div>
    </div>
</body>
</html>
