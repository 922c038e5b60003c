<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" CodeBehind="Admissions_GenerateIdCards.aspx.cs" Inherits="Admissions_GenerateIdCards" Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">

    <script language="javascript" type="text/javascript">
      var pageOnAir=true;
      var currentScrollLeft=0, currentScrollTop=0;
      function _onBodyScroll()
      {
         // To stop page breakup between the DIVS when they are re-drawn
         if(pageOnAir)
         {
			currentScrollLeft = divTop.scrollLeft;
			currentScrollTop = divStudents.scrollTop;
         }
      }
      
      function _onBodyLoad()
      {
         // Recover the scroll position when the DIVS are re-drawn 
         pageOnAir=false;
         divTop.scrollLeft = currentScrollLeft;
		 divStudents.scrollTop = currentScrollTop;
         pageOnAir=true;
      }

      function _html(id)
      {
         return function (res) { var html = AjaxValue(res); if (html != null) $('#' + id).html(html); };
      }

      function RollNumbersOnLoad()
      {
         OnRollNoCourseChange();
         fillRooms(document.getElementById('<%= ddlHostel.ClientID %>'));
         fillHalts(document.getElementById('<%= ddlRoute.ClientID %>'));
         $('#btnExportToPDF').click(GenerateCards);
      }

      function OnRollNoCourseChange()
      {
         Admissions_GenerateIdCards.FillBranches(parseInt($('#<%= ddlCourse.ClientID %>').val(), 10), function (res)
         {
            var html = AjaxValue(res);
            if (html == null) return;
            $('#spnBranch').html(html.split('~')[0]);
            $('#spnSemester').html(html.split('~')[1]);
            RefreshRollNos();
         });
      }

      function RefreshRollNos()
      {
         $('#divMessage').html('');
      }

      function fillRooms(ddl)
      {
         Admissions_GenerateIdCards.FillRooms(parseInt(ddl.value, 10), _html('spnRoom'));
      }

      function fillHalts(ddl)
      {
         Admissions_GenerateIdCards.FillHalts(parseInt(ddl.value, 10), _html('spnHalt'));
      }

      // Card C college, H hostel, T transport (students) or F staff; roll numbers or codes typed in, or the whole class.
      function GenerateCards()
      {
         var card = $('#ddlCardType').val();
         $('#divMessage').html('Generating the ID cards ...');
         Admissions_GenerateIdCards.GenerateIdCards(parseInt($('#<%= ddlCourse.ClientID %>').val(), 10),
            parseInt($('#ddlBranch').val(), 10), parseInt($('#ddlSemester').val(), 10), $('#ddlBranch option:selected').text(),
            $('#<%= ddlCourse.ClientID %> option:selected').text(), $.trim($('#txtNumbers').val()), card == 'F' ? 'F' : 'S', card,
            parseInt($('#<%= ddlHostel.ClientID %>').val(), 10), $('#ddlRoom').val(), parseInt($('#<%= ddlRoute.ClientID %>').val(), 10),
            parseInt($('#ddlHalt').val(), 10), function (res)
         {
            var msg = AjaxValue(res);
            if (msg == 'success')
            {
               $('#divMessage').html("<a href='../Download.aspx' target='_blank'>Open the ID cards (PDF)</a>");
               window.open('../Download.aspx', '_blank');
            }
            else
               $('#divMessage').html(msg == null ? '' : msg);
         });
      }
    </script>
    
    <center>
   <table width="98%" cellpadding="1" cellspacing="1">
     <tr class="reportHeading1">
       <td  align="left">
         <span id="lblCollege" class="reportHeading1"></span>
       </td>
       <td style="width:50%">
       </td>
     </tr>
     <tr>
        <td colspan="2">
            <span id="lblCourse" class="reportHeading1"></span>
        </td>
     </tr>
     <tr>
        <td colspan="2">
          </div>
        </td>
     </tr>
     <tr class="gvHeaderStyle">
       <td align="center" class="width1">Select&nbsp;<input type="checkbox" id="chkSelectAll" /><br />Roll No</td>
       <td align="center">Name</td>
     </tr>
    </table>

    <table width="98%" cellpadding="1" cellspacing="1" id="tblHeader">
    <tr class="gvHeaderStyle">
      <td align="center" class="width1">Select&nbsp;<input type="checkbox" id="chkSelectAll1" /><br />Roll No</td>
      <td align="center">Name</td>
      <td align="center" class="width1">Select&nbsp;<input type="checkbox" id="chkSelectAll2" /><br />Roll No</td>
      <td align="center">Name</td>
      <td align="center" class="width1">Select&nbsp;<input type="checkbox" id="chkSelectAll3" /><br />Roll No</td>
      <td align="center">Name</td>
    </tr>
        <tr>
          <td align="center"><input type="checkbox" id="chk_1" /></td>
          <td><span id="lbl_1" class="reportData2"></span>
          </td>
          <td align="center"><input type="checkbox" id="chk_2" /></td>
          <td><span id="lbl_2" class="reportData2"></span>
          </td>
          <td align="center"><input type="checkbox" id="chk_3" /></td>
          <td><span id="lbl_3" class="reportData2"></span>
          </td>
        </tr>
    </table>
    </center>
    <div id="divTop" style="overflow: hidden; width: 88%;">
         <table cellpadding="1" cellspacing="1" border="0" width="100%">
            <tr>
               <td align="left" width="30%">
                 
               </td>
               <td align="center" width="40%">
                 
               </td>
               
            </tr>
            <tr>
                <td align="center" colspan="3">
                    <span id="Label1" class="reportHeading1"></span>
                </td>
            </tr>
             <tr>
                <td align="center" colspan="3">
                    <b>
             <span id="lblGenerate" class="reportHeading1"></span>
                 </b>
                </td>
            </tr>
         </table>
        
      </div>
      <div id="divHead">
         <table  cellpadding="3" width="100%" cellspacing="1">
            <tr>
                <td valign="bottom" style="
                    width: 20%;
                "><span id="Label2" class="reportData2"></span></td>
                <td style="
                    width: 10%;
                ">&nbsp;</td>
                <td style="
                    width: 10%;
                "><span id="Label3" class="reportHeading1">Course&nbsp;:</span></td>
                <td style="
                    width: 20%;
                "><asp:DropDownList ID="ddlCourse" runat="server" Width="30%"></asp:DropDownList></td>
                 <td style="
                    width: 10%;
                "><span id="Label4" class="reportHeading1">Route&nbsp;:</span></td>
                <td style="
                    width: 20%;
                "><asp:DropDownList ID="ddlRoute" runat="server"></asp:DropDownList></td>
            </tr><tr>
                <td style="
                    width: 20%;
                " valign="bottom"><span id="Label5" class="reportData2"></span></td>
                <td style="
                    width: 10%;
                ">&nbsp;</td>
                <td style="
                    width: 10%;
                "><span id="Label6" class="reportHeading1">Hostel&nbsp;:</span></td>
                <td style="
                    width: 20%;
                "><asp:DropDownList ID="ddlHostel" runat="server"></asp:DropDownList></td>
                 <td style="
                    width: 10%;
                "><span class="reportHeading1">Halt&nbsp;:</span></td>
                <td style="
                    width: 20%;
                "><span id="spnHalt"></span></td>
            </tr>
            <tr>
                <td colspan="2">&nbsp;</td>
                <td><span class="reportHeading1">Branch&nbsp;:</span></td>
                <td><span id="spnBranch"></span></td>
                <td><span class="reportHeading1">Room&nbsp;:</span></td>
                <td><span id="spnRoom"></span></td>
            </tr>
            <tr>
                <td colspan="2">&nbsp;</td>
                <td><span class="reportHeading1">Semester&nbsp;:</span></td>
                <td><span id="spnSemester"></span></td>
                <td><span class="reportHeading1">Card&nbsp;:</span></td>
                <td><select id="ddlCardType" onchange="RefreshRollNos()"><option value="C">Student college card</option>
                    <option value="H">Hostel card</option><option value="T">Transport card</option><option value="F">Staff card</option></select></td>
            </tr>
            <tr>
                <td colspan="2">&nbsp;</td>
                <td><span class="reportHeading1">Roll numbers / codes&nbsp;:</span></td>
                <td colspan="3"><textarea id="txtNumbers" rows="2" cols="60" title="Separated by commas; empty for the whole class"></textarea></td>
            </tr>
         </table>
      </div>
      <div id="divStudents" style="overflow: scroll; width: 88%;" onscroll="_onBodyScroll()">
        
        <table width="100%">
            <tr>
                <td  valign="bottom" align="left">
                <div id="pnlName">
                    <span id="lblGenerate1" class="reportHeading1">Generate Name&nbsp;:&nbsp;&nbsp;&nbsp;&nbsp;</span>
                    <span id="lblGenerate2" class="reportData2"></span>
                </div>
                </td>
                <td align="right">
                    <input type="button" id="btnExportToPDF" value="Export To PDF" class="buttonStyle" />
                    <input type="button" value="Cancel" class="buttonStyle" onclick="divStudents.innerHTML=''" />
                </td>
            </tr>
        </table>
        
      </div>
      <div id="divMessage"></div>
</asp:Content>
