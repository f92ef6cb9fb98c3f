<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="List.aspx.cs" Inherits="Share.Admin.SysRule.List" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>佣金规则</title>
    <link rel="stylesheet" href="/node_modules/jquery-easyui/css/easyui.css" />
    <script src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
    <script src="/node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
    <script src="../js/admin.js"></script>
    <script>
        var url = 'Handler.ashx', kind = '<%=HttpUtility.JavaScriptStringEncode(Kind) %>';
        function endEdit() {
            var rows = $('#dg').datagrid('getRows');
            for (var i = 0; i < rows.length; i++) $('#dg').datagrid('endEdit', i);
            return rows;
        }
        function addRow() {
            $('#dg').datagrid('appendRow', {});
            $('#dg').datagrid('beginEdit', $('#dg').datagrid('getRows').length - 1);
        }
        function save() {
            var rows = $.map(endEdit(), function (r) { return { Svalue: String(r.Svalue), Rvalue: r.Rvalue || '', Mark: r.Mark || '' }; });
            postJson(url + '?src=save', { Kind: kind, dataGridData: JSON.stringify(rows) }, function () { $('#dg').datagrid('reload'); });
        }
        $(function () {
            $('#dg').datagrid({
                url: url + '?src=list&Kind=' + encodeURIComponent(kind),
                onClickRow: function (i) { $('#dg').datagrid('beginEdit', i); }
            });
        });
    </script>
</head>
<body>
    <table id="dg" title="佣金规则" data-options="rownumbers:true,fitColumns:true,toolbar:'#tb'">
        <thead>
            <tr>
                <th data-options="field:'ck',checkbox:true"></th>
                <th data-options="field:'Svalue',width:100,editor:{type:'numberbox',options:{precision:2}}">开始指标</th>
                <th data-options="field:'Rvalue',width:100,editor:'text'">结束指标</th>
                <th data-options="field:'Mark',width:200,editor:'text'">备注</th>
            </tr>
        </thead>
    </table>
    <div id="tb">
        <a href="javascript:addRow()" class="easyui-linkbutton" plain="true">添加</a>
        <a href="javascript:deleteRows(url+'?src=delete',$('#dg').datagrid('getChecked'),'ID',function(){$('#dg').datagrid('reload');})" class="easyui-linkbutton" plain="true">删除</a>
        <a href="javascript:save()" class="easyui-linkbutton" plain="true">保存</a>
    </div>
</body>
</html>
