<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" CodeBehind="updatestudentstatus.aspx.cs" Inherits="Admissions_updatestudentstatus" Title="Update Student Status" %>
<%@ Register Src="CourseBranchSemester.ascx" TagName="coursebranchsemester" TagPrefix="uc1" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
    <script type="text/javascript">
        function _value(id)
        {
            return parseInt(document.getElementById('ctl00_CapPlaceHolder_CourseBranchSemester1_' + id).value, 10);
        }

        function _onShowClick()
        {
            if (_value('ddlBranch') == 0 || _value('ddlSemester') == 0)
            {
                alert('Please select the branch and the semester');
                return;
            }
            Admissions_updatestudentstatus.ShowStudentsList(_value('ddlBranch'), _value('ddlSemester'),
                parseInt(document.getElementById('ddlSection').value, 10), function (res)
            {
                var html = AjaxValue(res);
                if (html != null)
                    $('#divStudents').html(html);
                ResizeIFrame();
            });
        }

        function onUpdateStatusClick()
        {
            var ids = [];
            $('#tblStudents tr:gt(0) input:checkbox:checked').each(function () { ids.push(parseInt(this.value, 10)); });
            if (ids.length == 0)
            {
                alert('Please select the students');
                return;
            }
            var msg = AjaxValue(Admissions_updatestudentstatus.UpdateStatus(ids, parseInt($('#ddlStatus').val(), 10)));
            if (msg == '')
            {
                alert('Status updated');
                _onShowClick();
            }
            else if (msg != null)
                alert(msg);
        }
    </script>

    <div class="mainhead">UPDATE STUDENT STATUS</div>
    <uc1:coursebranchsemester id="CourseBranchSemester1" runat="server" />
    <table cellpadding="2">
        <tr>
            <td class="reportHeading1" align="right">Section</td>
            <td>:
                <select id="ddlSection">
                    <option value="0">All</option>
                    <option value="1">Section 1</option>
                    <option value="2">Section 2</option>
                    <option value="3">Section 3</option>
                    <option value="4">Section 4</option>
                </select>
                <input type="button" class="buttonStyle" value="Show" onclick="_onShowClick()" />
            </td>
        </tr>
    </table>
    <center><div id="divStudents"></div></center>
</asp:Content>
