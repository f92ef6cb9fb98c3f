<%@ Application Inherits="Share.Global" Language="C#" %>
