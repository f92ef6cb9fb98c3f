// 后台页面公用：表单取值、打开编辑表单、提交、删除选中行
function formData(form) {
    var data = {};
    $.each($(form).serializeArray(), function () { data[this.name] = this.value; });
    return data;
}

// url 返回实体 JSON（新增的空记录带 hdAction=add），extra 是页面补上的值（如 Kind）
function openForm(dlg, form, url, extra, done) {
    $.getJSON(url, function (data) {
        if (data.code) { $.messager.alert('提示', data.msg); return; }
        $.each(data, function (k, v) {
            if (v === null) delete data[k];
            else if (typeof v == 'boolean') data[k] = String(v);
        });
        $(form).form('reset');
        $(form).find('[name=hdAction]').val('edit');
        $(form).form('load', $.extend(data, extra));
        if (done) done(data);
        $(dlg).dialog('open');
    });
}

function postJson(url, data, done) {
    $.post(url, data, function (r) {
        if (r.code == 'nologin') { top.location.href = '/Admin/Login.aspx'; return; }
        $.messager.show({ title: '提示', msg: r.msg });
        if (r.code == '1' && done) done(r);
    }, 'json');
}

function deleteRows(url, rows, idField, done) {
    if (!rows.length) { $.messager.alert('提示', '请先选择要删除的行'); return; }
    $.messager.confirm('提示', '确定删除选中的 ' + rows.length + ' 行？', function (ok) {
        if (ok) postJson(url, { ids: $.map(rows, function (r) { return r[idField]; }).join(',') }, done);
    });
}
