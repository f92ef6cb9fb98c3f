<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="_404.aspx.cs" Inherits="Share._404" %>
<% Response.StatusCode = 404; %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>404 - 页面不存在</title>
</head>
<body>
    <form id="form1" runat="server">
        <h1>404</h1>
        <p>抱歉，您访问的页面不存在。<a href="/">返回首页</a></p>
    </form>
</body>
</html>
