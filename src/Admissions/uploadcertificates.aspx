<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" CodeBehind="uploadcertificates.aspx.cs" Inherits="Admissions_uploadcertificates" Title="Upload Certificates" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
    <div class="mainhead">UPLOAD CERTIFICATES</div>
    <center>Scanned certificates are kept under scannedfiles/; the certificates checklist links to them.</center>
</asp:Content>
