<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" CodeBehind="schstudents.aspx.cs" Inherits="Admissions_schstudents" %>
<%@ Register Src="CourseBranchSemester.ascx" TagName="coursebranchsemester" TagPrefix="uc1" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">

    <script type="text/javascript">

    var currentScrollLeft=0;
    function _onBodyScroll()
    {
        // To stop page breakup between the 3 DIVS when they are re-drawn
	    currentScrollLeft = divStudents.scrollLeft;
    }

        
    function _onBodyLoad()
    {
        
        // Recover the scroll position when the DIVS are re-drawn 
        divStudents.scrollLeft = currentScrollLeft; 
        
    }

    function _text(e) { return e.options[e.selectedIndex].text; }

    // The castes of the chosen category.
    function _fillCastes()
    {
        var category = document.getElementById('ctl00_CapPlaceHolder_ddlCategory'), span = document.getElementById('spnCaste');
        span.innerHTML = '';
        if (category.value != '0')
            Admissions_schstudents.FillCastes(parseInt(category.value, 10), function (res) { span.innerHTML = AjaxValue(res) || ''; });
    }

    function _onShowClick()
    {
        var id = 'ctl00_CapPlaceHolder_CourseBranchSemester1_', course = document.getElementById(id + 'ddlCourse'), branch = document.getElementById(id + 'ddlBranch'),
            semester = document.getElementById(id + 'ddlSemester'), caste = document.getElementById('ddlCaste');
        if (course.value == '0' || semester.value == '0')
        {
            alert('Please select the course and the semester');
            return;
        }
        Admissions_schstudents.ShowScholarshipStudents(parseInt(course.value, 10), parseInt(branch.value, 10), parseInt(semester.value, 10), _text(course),
            branch.value == '0' ? '' : _text(branch), _text(semester), _text(document.getElementById('ctl00_CapPlaceHolder_ddlCategory')),
            caste ? parseInt(caste.value, 10) : 0, true, function (res)
        {
            var html = AjaxValue(res);
            if (html != null)
                divStudents.innerHTML = html;
        });
    }

    </script>

    <center>
    <table width="98%" border="0" cellpadding="4" >
      <tr>
        <td class="reportHeading1" align="right">Category</td>
        <td>:
            <asp:DropDownList ID="ddlCategory" runat="server"></asp:DropDownList>
            &nbsp;<span class="reportHeading1">Caste</span> : <span id="spnCaste"></span></td>
      </tr>
      <tr>
          <td colspan="2">
                  <!--Ajax: includes("Admissions/CourseBranchSemester.ascx","../Admissions") -->
                  <uc1:coursebranchsemester id="CourseBranchSemester1" runat="server"></uc1:coursebranchsemester>
          </td>
      </tr>
      <tr><td colspan="2" align="center"><input type="button" class="buttonStyle" value="Show" onclick="_onShowClick()" /></td></tr>
      <tr><td colspan="2"><div id="divStudents"></div></td></tr>
    </table>
    </center>

</asp:Content>
