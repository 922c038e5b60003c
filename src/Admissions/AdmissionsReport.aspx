<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" CodeBehind="AdmissionsReport.aspx.cs" Inherits="Admissions_AdmissionsReport" Title="Admissions Report" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
    <script type="text/javascript">
        var R = Admissions_AdmissionsReport;

        function _ctl(id) { return document.getElementById('ctl00_CapPlaceHolder_' + id); }
        function _int(id) { var e = document.getElementById(id) || _ctl(id); return e ? parseInt(e.value, 10) : 0; }
        function _text(e) { return e.options[e.selectedIndex].text; }

        function _show(res)
        {
            var html = AjaxValue(res);
            if (html != null)
                document.getElementById('divReport').innerHTML = html == '' ? "<span class='style24'>No results found !</span>" : html;
        }

        // The admission years (the latest ten) after '-All-', and the branches of the courses.
        function _onBodyLoad()
        {
            for (var y = new Date().getFullYear(), i = 0; i < 10; i++)
            {
                _ctl('ddlYear').options.add(new Option(y - i, y - i));
                _ctl('ddlCatyear').options.add(new Option(y - i, y - i));
            }
            fillBranches();
            fillBrs();
        }

        function fillBranches()
        {
            R.fillBranchesByCourse(_int('ddlCourse'), 0, function (res) { document.getElementById('spnBranch').innerHTML = AjaxValue(res) || ''; });
        }

        function fillBrs()
        {
            R.fillBranchesByCourse(_int('ddlCCourse'), 1, function (res) { document.getElementById('spnCBranch').innerHTML = AjaxValue(res) || ''; });
        }

        // The castes of the chosen category, for the admissions report (true) or the comparison.
        function _fillCastes(isForReport)
        {
            var span = document.getElementById(isForReport ? 'spnCasteR' : 'spnCasteC'), category = _int(isForReport ? 'ddlCategory' : 'ddlCCategory');
            span.innerHTML = '';
            if (category > 0)
                R.FillCastes(category, isForReport, function (res) { span.innerHTML = AjaxValue(res) || ''; });
        }

        // With all branches, the report groups the students by branch.
        function _onGenReport()
        {
            var branch = document.getElementById('ddlBranch'), names = '', ids = '';
            for (var i = 1; branch && branch.value == '0' && i < branch.options.length; i++)
            {
                names += branch.options[i].text + '|';
                ids += branch.options[i].value + '|';
            }
            R.GenReport(_int('ddlCourse'), _int('ddlBranch'), document.getElementById('txtAdmDate').value, _int('ddlSeatType'), _text(_ctl('ddlCategory')),
                _int('ddlYear'), names, ids, _text(_ctl('ddlCourse')), document.getElementById('ddlGender').value, _int('ddlCasteR'), true,
                document.getElementById('ddlAdmType').value, _show);
        }

        function _onCmpReport()
        {
            R.getCmpReport(_text(_ctl('ddlCCategory')), _int('ddlCSeatType'), _int('ddlCBranch'), _int('ddlCCourse'), _text(_ctl('ddlCSeatType')), _int('ddlCasteC'), _show);
        }

        function _onCatCourseChange()
        {
            R.GetCategoriesReport(_int('ddlCatyear'), _int('ddlCatCourse'), _show);
        }

        function _onCancelClick()
        {
            document.getElementById('divReport').innerHTML = '';
        }
    </script>

    <div class="mainhead">ADMISSIONS REPORT</div>
    <fieldset>
        <legend class="reportHeading1">Admitted students</legend>
        <table cellpadding="3">
            <tr>
                <td class="reportHeading1" align="right">Course</td><td>: <asp:DropDownList ID="ddlCourse" runat="server"></asp:DropDownList></td>
                <td class="reportHeading1" align="right">Branch</td><td>: <span id="spnBranch"></span></td>
                <td class="reportHeading1" align="right">Admission date</td><td>: <input type="text" id="txtAdmDate" size="10" title="dd/mm/yyyy" /></td>
            </tr>
            <tr>
                <td class="reportHeading1" align="right">Seat type</td><td>: <asp:DropDownList ID="ddlSeatType" runat="server"></asp:DropDownList></td>
                <td class="reportHeading1" align="right">Category</td><td>: <asp:DropDownList ID="ddlCategory" runat="server"></asp:DropDownList></td>
                <td class="reportHeading1" align="right">Caste</td><td>: <span id="spnCasteR"></span></td>
            </tr>
            <tr>
                <td class="reportHeading1" align="right">Year</td>
                <td>: <asp:DropDownList ID="ddlYear" runat="server"><asp:ListItem Value="0">-All-</asp:ListItem></asp:DropDownList></td>
                <td class="reportHeading1" align="right">Gender</td>
                <td>: <select id="ddlGender"><option value="A">-All-</option><option value="M">Male</option><option value="F">Female</option></select></td>
                <td class="reportHeading1" align="right">Admission type</td>
                <td>: <select id="ddlAdmType"><option value="A">-All-</option><option value="D">Direct</option><option value="L">Lateral</option></select>
                    <input type="button" class="buttonStyle" value="Show" onclick="_onGenReport()" /></td>
            </tr>
        </table>
    </fieldset>
    <fieldset>
        <legend class="reportHeading1">Comparative analysis</legend>
        <table cellpadding="3">
            <tr>
                <td class="reportHeading1" align="right">Course</td><td>: <asp:DropDownList ID="ddlCCourse" runat="server"></asp:DropDownList></td>
                <td class="reportHeading1" align="right">Branch</td><td>: <span id="spnCBranch"></span></td>
                <td class="reportHeading1" align="right">Seat type</td><td>: <select id="ddlCSeatType" runat="server"></select></td>
            </tr>
            <tr>
                <td class="reportHeading1" align="right">Category</td><td>: <asp:DropDownList ID="ddlCCategory" runat="server"></asp:DropDownList></td>
                <td class="reportHeading1" align="right">Caste</td><td>: <span id="spnCasteC"></span></td>
                <td></td><td><input type="button" class="buttonStyle" value="Show" onclick="_onCmpReport()" /></td>
            </tr>
        </table>
    </fieldset>
    <fieldset>
        <legend class="reportHeading1">Category students</legend>
        <span class="reportHeading1">Admission year</span> :
        <asp:DropDownList ID="ddlCatyear" runat="server"><asp:ListItem Value="0">-All-</asp:ListItem></asp:DropDownList>
        <span class="reportHeading1">Course</span> : <asp:DropDownList ID="ddlCatCourse" runat="server"></asp:DropDownList>
    </fieldset>
    <div id="divReport"></div>
</asp:Content>
