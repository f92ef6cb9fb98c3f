<%@ WebHandler Language="C#" CodeBehind="ArticleInterface.ashx.cs" Class="Share.Admin.Article.ArticleInterface" %>
