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

    </script>

    <center>
    <table width="98%" border="0" cellpadding="4" >
      <tr>
        <td class="reportHeading1" align="right">Category</td>
        <td>:
            <asp:DropDownList ID="ddlCategory" runat="server"></asp:DropDownList></td>
      </tr>
      <tr>
          <td colspan="2">
                  <!--Ajax: includes("Admissions/CourseBranchSemester.ascx","../Admissions") -->
                  <uc1:coursebranchsemester id="CourseBranchSemester1" runat="server"></uc1:coursebranchsemester>
          </td>
      </tr>
      <tr><td colspan="2"><div id="divStudents"></div></td></tr>
    </table>
    </center>

</asp:Content>
