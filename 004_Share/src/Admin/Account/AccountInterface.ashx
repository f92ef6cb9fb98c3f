<%@ WebHandler Language="C#" CodeBehind="AccountInterface.ashx.cs" Class="Share.Admin.Account.Handler" %>
