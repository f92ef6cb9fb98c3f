<%@ WebHandler Language="C#" CodeBehind="Handler.ashx.cs" Class="Share.Admin.Article.Handler" %>
