	<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" CodeBehind="detainedstudents.aspx.cs" Inherits="Admissions_detainedstudents" Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">

    <script type="text/javascript">
         function _onBodyLoad()
         {
            _ctlcourse=document.getElementById('ctl00_CapPlaceHolder_ddlCourse');
         }
    </script>

    <center>
    <table width="100%" border="0" cellpadding="4" >
      <tr>
        <td class="reportHeading1" align="right">Course</td>
        <td>:
        <!--Ajax: includes("admissions/graduatestudents.js") -->
        <script type="text/javascript" src="../Admissions/graduatestudents.js"></script>
            <asp:DropDownList ID="ddlCourse" runat="server"></asp:DropDownList></td></tr>
<tr><td><div id="divStudents"></div></td></tr>
</table>
</center>

</asp:Content>
