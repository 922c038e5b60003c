<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" CodeBehind="admissionregister.aspx.cs" Inherits="Admissions_admissionregister" Title="Admission Register" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
    <script type="text/javascript">
        function _onBodyLoad()
        {
            document.getElementById('txtYear').value = new Date().getFullYear();
            _fillBranches(document.getElementById('<%= ddlCourse.ClientID %>'));
        }

        function _fillBranches(ddl)
        {
            _onCancel();
            Admissions_admissionregister.FillBranches(parseInt(ddl.value, 10), function (res)
            {
                var html = AjaxValue(res);
                if (html != null)
                    document.getElementById('divBranch').innerHTML = html;
            });
        }

        function _onCancel()
        {
            document.getElementById('divReport').innerHTML = '';
        }

        // Course, branch, year and entry type as the register's methods take them; null when the
        // year is not a number.
        function _choice()
        {
            var year = parseInt(document.getElementById('txtYear').value, 10);
            if (isNaN(year))
            {
                alert('Please enter the year');
                return null;
            }
            var branch = document.getElementById('ddlBranch');
            return [parseInt(document.getElementById('<%= ddlCourse.ClientID %>').value, 10), branch ? parseInt(branch.value, 10) : 0,
                year, document.getElementById('ddlEntryType').value];
        }

        // form: ShowAdmissionRegister, ShowAdmissionRegisterNew or ShowAdmissionRegisterNew_A3.
        function _onShowClick(form)
        {
            var c = _choice();
            if (c == null)
                return;
            Admissions_admissionregister[form](c[0], c[1], c[2], c[3], function (res)
            {
                var html = AjaxValue(res);
                if (html != null)
                    document.getElementById('divReport').innerHTML = html;
            });
        }

        // The register as PDF, one part per branch (the chosen one, or all), then sent by the download page.
        function _onPdfClick()
        {
            var c = _choice();
            if (c == null)
                return;
            var ddlCourse = document.getElementById('<%= ddlCourse.ClientID %>'), branch = document.getElementById('ddlBranch');
            var ids = [], names = [];
            for (var i = 0; branch && i < branch.options.length; i++)
            {
                if (branch.options[i].value != '0' && (c[1] == 0 || branch.options[i].selected))
                {
                    ids.push(parseInt(branch.options[i].value, 10));
                    names.push(branch.options[i].text);
                }
            }
            if (ids.length == 0)
            {
                alert('The course has no branches');
                return;
            }
            Admissions_admissionregister.printpdf(c[0], c[1], c[2], c[3], ids, names, ddlCourse.options[ddlCourse.selectedIndex].text, function (res)
            {
                var file = AjaxValue(res);
                if (file == null)
                    return;
                if (/\.pdf$/.test(file))
                    window.open('../Download.aspx');
                else
                    alert(file);
            });
        }
    </script>

    <div class="mainhead">ADMISSION REGISTER</div>
    <center>
    <table cellpadding="4">
        <tr>
            <td class="reportHeading1" align="right">Course</td>
            <td>: <asp:DropDownList ID="ddlCourse" runat="server"></asp:DropDownList></td>
            <td class="reportHeading1" align="right">Branch</td>
            <td><div id="divBranch"></div></td>
        </tr>
        <tr>
            <td class="reportHeading1" align="right">Year</td>
            <td>: <input type="text" id="txtYear" maxlength="4" size="6" /></td>
            <td class="reportHeading1" align="right">Entry Type</td>
            <td>: <select id="ddlEntryType" onchange="_onCancel()">
                <option value="A">-All-</option><option value="D">Direct</option><option value="L">Lateral</option></select></td>
        </tr>
        <tr>
            <td colspan="4" align="center">
                <input type="button" class="buttonStyle" value="Register" onclick="_onShowClick('ShowAdmissionRegister')" />
                <input type="button" class="buttonStyle" value="Detailed Register" onclick="_onShowClick('ShowAdmissionRegisterNew')" />
                <input type="button" class="buttonStyle" value="Detailed Register (A3 pages)" onclick="_onShowClick('ShowAdmissionRegisterNew_A3')" />
                <input type="button" class="buttonStyle" value="PDF" onclick="_onPdfClick()" />
            </td>
        </tr>
    </table>
    </center>
    <div id="divReport"></div>
</asp:Content>
