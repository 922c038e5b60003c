<%@ Page Language="C#" CodeBehind="Download.aspx.cs" Inherits="Download" EnableViewState="false" %>
