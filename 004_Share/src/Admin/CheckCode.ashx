<%@ WebHandler Language="C#" CodeBehind="CheckCode.ashx.cs" Class="Share.Admin.CheckCode" %>
