<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" CodeBehind="Admissions_rptdetainedlist.aspx.cs" Inherits="Admissions_rptdetainedlist" Title="Detained Students" %>
<%@ Register Src="CourseBranchSemester.ascx" TagName="coursebranchsemester" TagPrefix="uc1" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
    <script type="text/javascript">
        // ttype=D: the detained list, chosen by course (or also branch, semester, batch and
        // reason); otherwise the rejoined list.
        $(function ()
        {
            if ($('#ctl00_CapPlaceHolder_spnhead').attr('name') == 'D')
                $('#tblFilter').show();
            else
                Admissions_rptdetainedlist.ShowRejoinedStudents(_showReport);
        });

        function _showReport(res)
        {
            var html = AjaxValue(res);
            if (html != null)
                $('#divReport').html(html);
        }

        function _value(id)
        {
            return parseInt($('#ctl00_CapPlaceHolder_CourseBranchSemester1_' + id).val(), 10) || 0;
        }

        function _onShowClick()
        {
            if (_value('ddlCourse') == 0)
            {
                alert('Please select the course');
                return;
            }
            Admissions_rptdetainedlist.ShowDetainedStudents(_value('ddlCourse'), $('#ddlDetainedBy').val(), _value('ddlBranch'),
                _value('ddlSemester'), parseInt($('#txtBatch').val(), 10) || 0, _showReport);
        }

        function _onCancelClick()
        {
            $('#divReport').html('');
        }
    </script>

    <div class="mainhead"><span id="spnhead" runat="server"></span></div>
    <table id="tblFilter" style="display: none" cellpadding="2">
        <tr>
            <td colspan="2"><uc1:coursebranchsemester id="CourseBranchSemester1" runat="server" /></td>
        </tr>
        <tr>
            <td class="reportHeading1">
                Detained by :
                <select id="ddlDetainedBy">
                    <option value="">All reasons (whole course)</option>
                    <option value="A">Attendance</option>
                    <option value="C">Credits</option>
                    <option value="B">Attendance and credits</option>
                </select>
                Batch : <input type="text" id="txtBatch" maxlength="4" size="6" />
                <input type="button" class="buttonStyle" value="Show" onclick="_onShowClick()" />
            </td>
        </tr>
    </table>
    <div id="divReport"></div>
</asp:Content>
