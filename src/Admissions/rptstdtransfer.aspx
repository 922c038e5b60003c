<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" CodeBehind="Admissions_rptstdtransfer.aspx.cs" Inherits="Admissions_rptstdtransfer" Title="Transfer Report" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
    <script type="text/javascript">
        function _onShowClick()
        {
            Admissions_rptstdtransfer.ShowReport(document.getElementById('ddlType').value, function (res)
            {
                var html = AjaxValue(res);
                if (html != null)
                    document.getElementById('divReport').innerHTML = html;
            });
        }

        function _onCancel()
        {
            document.getElementById('divReport').innerHTML = '';
        }
    </script>

    <div class="mainhead">TRANSFERRED STUDENTS</div>
    <center>
        <span class="reportHeading1">Students :</span>
        <select id="ddlType">
            <option value="A">Transferred and discontinued</option>
            <option value="T">Transferred</option>
            <option value="D">Discontinued</option>
        </select>
        <input type="button" class="buttonStyle" value="Show" onclick="_onShowClick()" />
    </center>
    <div id="divReport"></div>
</asp:Content>
