<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" CodeBehind="rptstdchecklist.aspx.cs" Inherits="Admissions_rptstdchecklist" Title="Checklist Report" %>
<%@ Register Src="CourseBranchSemester.ascx" TagName="coursebranchsemester" TagPrefix="uc1" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
    <script type="text/javascript">
        function _show(res)
        {
            var html = AjaxValue(res);
            if (html != null)
                document.getElementById('divReport').innerHTML = html;
        }

        function _onBodyLoad()
        {
            document.getElementById('txtRollNo').focus();
        }

        // A class's checklist: the chosen branch, or every branch of the course; the batch is the
        // one now studying the chosen semester.
        function _onShowClick()
        {
            var cbs = 'ctl00_CapPlaceHolder_CourseBranchSemester1_', course = document.getElementById(cbs + 'ddlCourse'), branch = document.getElementById(cbs + 'ddlBranch');
            var semester = parseInt(document.getElementById(cbs + 'ddlSemester').value, 10), ids = [], names = [], batch = 0;
            if (semester == 0)
            {
                alert('Please select the course and the semester');
                return;
            }
            for (var i = 1; i < branch.options.length; i++)
                if (branch.selectedIndex == 0 || branch.selectedIndex == i)
                {
                    ids.push(parseInt(branch.options[i].value, 10));
                    names.push(branch.options[i].text);
                }
            var semesters = AjaxValue(NsCommonWeb.CourseBranchSemester.GetBranches(parseInt(course.value, 10)))[1];
            for (var i = 0; i < semesters.length; i++)
                if (semesters[i].SemesterId == semester)
                    batch = semesters[i].Batch;
            Admissions_rptstdchecklist.ShowCheckList(course.options[course.selectedIndex].text, parseInt(branch.value, 10), semester, ids, names, batch, _show);
        }

        function _onStudentClick()
        {
            if (document.getElementById('txtRollNo').value != '')
                Admissions_rptstdchecklist.ShowStudentCheckList(document.getElementById('txtRollNo').value, _show);
        }

        function _onCancelClick()
        {
            document.getElementById('divReport').innerHTML = '';
        }
    </script>

    <div class="mainhead">CHECKLIST REPORT</div>
    <center>
        <uc1:coursebranchsemester id="CourseBranchSemester1" runat="server" />
        <input type="button" class="buttonStyle" value="Show Class" onclick="_onShowClick()" />
        <br /><br />
        <span class="reportHeading1">Roll No. :</span>
        <input type="text" id="txtRollNo" maxlength="20" onkeypress="if (event.keyCode == 13) { _onStudentClick(); return false; }" />
        <input type="button" class="buttonStyle" value="Show Student" onclick="_onStudentClick()" />
    </center>
    <div id="divReport"></div>
</asp:Content>
