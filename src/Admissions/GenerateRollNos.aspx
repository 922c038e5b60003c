<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" CodeBehind="GenerateRollNos.aspx.cs" Inherits="GenerateRollNos" Title="Generate Roll Numbers" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
    <script type="text/javascript">
        function RollNumbersOnLoad()
        {
            OnRollNoCourseChange();
        }

        // Fills the branch and semester lists of the course (the reply is "branches~semesters").
        function OnRollNoCourseChange()
        {
            RefreshRollNos();
            var course = document.getElementById('ctl00_CapPlaceHolder_ddlCourse').value;
            GenerateRollNos.FillBranches(parseInt(course, 10), function (res)
            {
                var html = AjaxValue(res);
                if (html == null)
                    return;
                var lists = html.split('~');
                document.getElementById('divBranch').innerHTML = lists[0];
                document.getElementById('divSemester').innerHTML = lists[1];
            });
        }

        // A change of the class clears the list shown.
        function RefreshRollNos()
        {
            document.getElementById('divRollNos').innerHTML = '';
        }

        function _onGenerateClick()
        {
            var branch = document.getElementById('ddlBranch'), semester = document.getElementById('ddlSemester');
            if (!branch || branch.value == '0' || semester.value == '0')
            {
                alert('Please select the branch and the semester');
                return;
            }
            var div = document.getElementById('divRollNos');
            div.innerHTML = 'Please wait ...';
            GenerateRollNos.GenerateRollNumbers(parseInt(document.getElementById('ctl00_CapPlaceHolder_ddlCourse').value, 10),
                parseInt(branch.value, 10), document.getElementById('ctl00_CapPlaceHolder_ddlYear').value,
                parseInt(semester.value, 10), document.getElementById('ddlAdmissionType').value, function (res)
            {
                var html = AjaxValue(res);
                div.innerHTML = html == null ? '' : html == '' ? "<span class='subMainHead'>No students in this class.</span>" : html;
            });
        }
    </script>

    <div class="mainhead">GENERATE ROLL NUMBERS</div>
    <table width="80%" cellpadding="4">
        <tr>
            <td class="reportHeading1" align="right" style="width: 20%">Course :</td>
            <td><asp:DropDownList ID="ddlCourse" runat="server" Width="30%"></asp:DropDownList></td>
        </tr>
        <tr>
            <td class="reportHeading1" align="right">Year :</td>
            <td><asp:DropDownList ID="ddlYear" runat="server" Width="30%"></asp:DropDownList></td>
        </tr>
        <tr>
            <td class="reportHeading1" align="right">Branch :</td>
            <td><div id="divBranch" style="width: 30%"></div></td>
        </tr>
        <tr>
            <td class="reportHeading1" align="right">Semester :</td>
            <td><div id="divSemester" style="width: 30%"></div></td>
        </tr>
        <tr>
            <td class="reportHeading1" align="right">Admission Type :</td>
            <td>
                <select id="ddlAdmissionType" style="width: 30%" onchange="RefreshRollNos()">
                    <option value="R">Regular</option>
                    <option value="L">Lateral</option>
                </select>
            </td>
        </tr>
        <tr>
            <td></td>
            <td><input type="button" class="buttonStyle" value="Generate" onclick="_onGenerateClick()" /></td>
        </tr>
        <tr>
            <td colspan="2" align="center"><div id="divRollNos"></div></td>
        </tr>
    </table>
</asp:Content>
