<%@ Page Language="C#" CodeBehind="barcode.aspx.cs" Inherits="Admissions_barcode" %>
<form id="form1" runat="server"></form>
