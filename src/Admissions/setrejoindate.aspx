<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" CodeBehind="setrejoindate.aspx.cs" Inherits="Admissions_setrejoindate" Title="Rejoin Dates" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
    <script type="text/javascript">
        function _onBodyLoad()
        {
            $('#txtRollNos').focus();
        }

        function _show(res) { var msg = AjaxValue(res); if (msg != null) alert(msg == '' ? 'Rejoin dates saved' : msg); }

        function _onSaveClick()
        {
            var rollNos = $.grep($('#txtRollNos').val().split(/[\s,]+/), function (r) { return r != ''; });
            if (rollNos.length == 0 || $('#txtDate').val() == '')
            {
                alert('Please enter the roll numbers and the rejoin date');
                return;
            }
            Admissions_setrejoindate.InsertReJoinDate(rollNos, $('#txtDate').val(), _show);
        }

        // Uploads the sheet (columns rollno and rejoindate on sheet1) and imports it.
        function _onImportClick()
        {
            var file = $('#<%= ctlFile.ClientID %>')[0].files[0];
            if (!file)
            {
                alert('Please choose the sheet');
                return;
            }
            var data = new FormData();
            data.append('kind', 'rejoin');
            data.append('file', file);
            $.ajax({ url: '../Upload.ashx', type: 'POST', data: data, processData: false, contentType: false,
                error: function (x) { alert(x.responseText); },
                success: function (name) { Admissions_setrejoindate.ImportRejoindate(name, _show); } });
        }
    </script>

    <div class="mainhead">REJOIN DATES</div>
    <table cellpadding="4">
        <tr><td class="reportHeading1">Roll numbers</td><td><textarea id="txtRollNos" rows="4" cols="40"></textarea></td></tr>
        <tr>
            <td class="reportHeading1">Rejoin date</td>
            <td><input type="text" id="txtDate" maxlength="10" placeholder="dd/mm/yyyy" /> <input type="button" class="buttonStyle" value="Save" onclick="_onSaveClick()" /></td>
        </tr>
        <tr>
            <td class="reportHeading1">Or a sheet</td>
            <td><asp:FileUpload ID="ctlFile" runat="server" accept=".xls,.xlsx" /> <input type="button" class="buttonStyle" value="Import" onclick="_onImportClick()" /></td>
        </tr>
    </table>
</asp:Content>
