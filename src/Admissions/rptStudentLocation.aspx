<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" CodeBehind="rptStudentLocation.aspx.cs" Inherits="Admissions_rptStudentLocation" Title="Untitled Page" %>
<%@ Register Src="~/WUCLocations.ascx" TagName="WUCLocations" TagPrefix="uc1" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
    <!--Ajax: includes(AjaxGeneral) -->
    <script type="text/javascript" src="../ajax/AjaxGeneral,CAP.ashx"></script>
    <script type="text/javascript">
        function _onBodyLoad()
        {
            var ddl = document.getElementById('ddlCourse');
            var courses = AjaxValue(AjaxGeneral.GetCourses()) || [];
            for (var i = 0; i < courses.length; i++)
                ddl.options[ddl.length] = new Option(courses[i].CourseName, courses[i].CourseId);
        }

        // The chosen place of a level: its id (0 for all) and its name.
        function _place(name)
        {
            var ddl = document.getElementById('ctl00_CapPlaceHolder_WUCLocations1_' + name);
            return { id: parseInt(ddl.value, 10), name: ddl.options[ddl.selectedIndex].text };
        }

        // Lists the students by location: old = every level with its heading.
        function _onShowClick(old)
        {
            var s = _place('ddlState'), d = _place('ddlDistrict'), m = _place('ddlMandal'), v = _place('ddlVillage');
            var course = parseInt(document.getElementById('ddlCourse').value, 10);
            var batch = parseInt(document.getElementById('txtBatch').value, 10) || 0;
            var show = old ? Admissions_rptStudentLocation.ShowStudentLocation_Old : Admissions_rptStudentLocation.ShowStudentLocation;
            show(s.id, d.id, m.id, v.id, s.name, d.name, m.name, v.name, course, batch, function (res)
            {
                var html = AjaxValue(res);
                if (html != null)
                {
                    document.getElementById('divReport').innerHTML = html;
                    document.getElementById('divFilters').style.display = 'none';
                }
            });
        }

        function _onCancelClick()
        {
            document.getElementById('divReport').innerHTML = '';
            document.getElementById('divFilters').style.display = '';
        }
    </script>

    <div class="mainhead">STUDENT LOCATION REPORT</div>
    <center>
    <div id="divFilters">
        <uc1:WUCLocations ID="WUCLocations1" runat="server" />
        <table cellpadding="2">
            <tr>
                <td class="reportHeading1" align="right">Course</td>
                <td>: <select id="ddlCourse"><option value="0">-All-</option></select></td>
                <td class="reportHeading1" align="right">Batch</td>
                <td>: <input type="text" id="txtBatch" maxlength="4" size="6" /></td>
            </tr>
            <tr>
                <td colspan="4" align="center">
                    <input type="button" class="buttonStyle" value="Show" onclick="_onShowClick(false)" />
                    <input type="button" class="buttonStyle" value="Show All Levels" onclick="_onShowClick(true)" />
                </td>
            </tr>
        </table>
    </div>
    </center>
    <div id="divReport"></div>
</asp:Content>
