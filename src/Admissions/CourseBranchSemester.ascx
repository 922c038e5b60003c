<%@ Control Language="C#" CodeBehind="CourseBranchSemester.ascx.cs" Inherits="NsCommonWeb.CourseBranchSemester" %>
<script type="text/javascript">
    // Course, branch and semester lists; a course fills its branches and semesters. After each
    // change the page's own calls (CourseMethods, BranchMethods, SemesterMethods) run.
    function <%= ClientID %>_onCourseChange()
    {
        var branch = document.getElementById('<%= ddlBranch.ClientID %>'), semester = document.getElementById('<%= ddlSemester.ClientID %>');
        branch.length = 1;
        semester.length = 1;
        var res = NsCommonWeb.CourseBranchSemester.GetBranches(parseInt(document.getElementById('<%= ddlCourse.ClientID %>').value, 10));
        if (res.value)
        {
            for (var i = 0; i < res.value[0].length; i++)
                branch.options[branch.length] = new Option(res.value[0][i].BranchName, res.value[0][i].BranchId);
            for (var i = 0; i < res.value[1].length; i++)
                semester.options[semester.length] = new Option(res.value[1][i].SemesterName, res.value[1][i].SemesterId);
        }
        <%= CourseMethods %>;
    }
</script>
<table cellpadding="2">
    <tr>
        <td class="reportHeading1" align="right">Course</td>
        <td>: <asp:DropDownList ID="ddlCourse" runat="server" DataTextField="CourseName" DataValueField="CourseId"></asp:DropDownList></td>
        <td class="reportHeading1" align="right">Branch</td>
        <td>: <select id="ddlBranch" runat="server"><option value="0">-Select-</option></select></td>
        <td class="reportHeading1" align="right">Semester</td>
        <td>: <select id="ddlSemester" runat="server"><option value="0">-Select-</option></select></td>
    </tr>
</table>
