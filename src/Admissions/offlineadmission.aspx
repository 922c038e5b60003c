<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" CodeBehind="ASP/Admissions_offlineadmission.aspx.cs" Inherits="ASP.Admissions_offlineadmission" Title="Import Students" %>
<%@ Register Src="CourseBranchSemester.ascx" TagName="coursebranchsemester" TagPrefix="uc1" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
    <script type="text/javascript">
        function _onBodyLoad()
        {
            _onLayoutChange();
        }

        function _onLayoutChange()
        {
            $('.newLayout').toggle($('#ddlLayout').val() == 'N');
        }

        function _list(name) { return parseInt($('#<%= CourseBranchSemester1.ClientID %>_' + name).val(), 10) || 0; }

        // Uploads the sheet (saved as TempPhotos/NA_<session><ext>), then imports it in the chosen layout.
        function _onImportClick()
        {
            var file = $('#filSheet')[0].files[0], sheet = $('#txtSheet').val().replace(/^\s+|\s+$/g, ''), msg = $('#<%= lblError.ClientID %>');
            if (_list('ddlBranch') == 0 || _list('ddlSemester') == 0 || !file || sheet == '')
            {
                alert('Please choose the course, branch, semester and sheet, and enter the sheet name');
                return;
            }
            var data = new FormData();
            data.append('kind', 'sheet');
            data.append('file', file);
            msg.text('Importing ...');
            $.ajax({ url: '../Upload.ashx', type: 'POST', data: data, processData: false, contentType: false,
                error: function (x) { msg.text(x.responseText); },
                success: function (name)
                {
                    var ext = name.substring(name.lastIndexOf('.')), batch = parseInt($('#<%= ddlBatch.ClientID %>').val(), 10);
                    var done = function (res) { var text = AjaxValue(res); msg.text(text == '' ? 'Students data imported successfully !' : text || ''); };
                    if ($('#ddlLayout').val() == 'N')
                        ASP.Admissions_offlineadmission.ImportStudentsDataNew(_list('ddlCourse'), _list('ddlBranch'), _list('ddlSemester'), ext, sheet,
                            batch, parseInt($('#ddlSection').val(), 10), $('#ddlStudentType').val(), done);
                    else
                        ASP.Admissions_offlineadmission.ImportStudentsData(_list('ddlCourse'), _list('ddlBranch'), _list('ddlSemester'), ext, sheet, batch, done);
                } });
        }
    </script>

    <div class="mainhead">IMPORT STUDENTS</div>
    <uc1:coursebranchsemester id="CourseBranchSemester1" runat="server" />
    <table cellpadding="3">
        <tr>
            <td class="reportHeading1">Batch</td><td>: <asp:DropDownList ID="ddlBatch" runat="server"></asp:DropDownList></td>
            <td class="reportHeading1">Sheet layout</td>
            <td>: <select id="ddlLayout" onchange="_onLayoutChange()"><option value="N">New</option><option value="O">Old</option></select></td>
        </tr>
        <tr class="newLayout">
            <td class="reportHeading1">Section</td>
            <td>: <select id="ddlSection"><option value="1">A</option><option value="2">B</option><option value="3">C</option><option value="4">D</option></select></td>
            <td class="reportHeading1">Student type</td>
            <td>: <select id="ddlStudentType"><option value="R">Regular</option><option value="L">Lateral</option></select></td>
        </tr>
        <tr>
            <td class="reportHeading1">Sheet</td><td>: <input type="file" id="filSheet" accept=".xls,.xlsx" /></td>
            <td class="reportHeading1">Sheet name</td><td>: <input type="text" id="txtSheet" value="Sheet1" maxlength="31" /></td>
        </tr>
        <tr><td></td><td colspan="3"><input type="button" class="buttonStyle" value="Import" onclick="_onImportClick()" /></td></tr>
    </table>
    <asp:Label ID="lblError" runat="server" CssClass="subMainHead"></asp:Label>
</asp:Content>
