<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" CodeBehind="detainedstudentsentry.aspx.cs" Inherits="Admissions_detainedstudentsentry" Title="Detained Students Entry" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
    <script type="text/javascript">
        var _lists = ['txtAttendance', 'txtCredits', 'txtBoth'];

        function _onBodyLoad()
        {
            document.getElementById('txtAttendance').focus();
        }

        // The roll numbers of a box (one a line, or separated by commas or spaces) as "R1,R2".
        function _rollNos(id)
        {
            return document.getElementById(id).value.split(/[\s,]+/).join(',').replace(/^,|,$/g, '');
        }

        function _onSaveClick()
        {
            var a = _rollNos('txtAttendance'), c = _rollNos('txtCredits'), b = _rollNos('txtBoth');
            if (a == '' && c == '' && b == '')
            {
                alert('Please enter the roll numbers');
                return;
            }
            Admissions_detainedstudentsentry.DetainedStudentsEntry(a, c, b, function (res)
            {
                var msg = AjaxValue(res);
                if (msg == '')
                {
                    alert('Detained students saved');
                    for (var i = 0; i < _lists.length; i++)
                        document.getElementById(_lists[i]).value = '';
                }
                else if (msg != null)
                    alert(msg);
            });
        }
    </script>

    <div class="mainhead">DETAINED STUDENTS ENTRY</div>
    <table width="80%" cellpadding="4" align="center">
        <tr class="reportHeading1">
            <td>Detained for attendance</td>
            <td>Detained for credits</td>
            <td>Detained for attendance and credits</td>
        </tr>
        <tr>
            <td><textarea id="txtAttendance" rows="12" cols="20"></textarea></td>
            <td><textarea id="txtCredits" rows="12" cols="20"></textarea></td>
            <td><textarea id="txtBoth" rows="12" cols="20"></textarea></td>
        </tr>
        <tr>
            <td colspan="3">Roll numbers one a line (or separated by commas).</td>
        </tr>
        <tr>
            <td colspan="3" align="center">
                <input type="button" class="buttonStyle" value="Save" onclick="_onSaveClick()" />
            </td>
        </tr>
    </table>
</asp:Content>
