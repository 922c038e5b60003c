<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" CodeBehind="stdtransfer.aspx.cs" Inherits="Admissions_stdtransfer" Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">

  <script language="javascript" src="../VelvetixWebControls.js" type="text/javascript"></script>
  
   <script type="text/javascript">
     
        _transfertype.length=0; // reset the selected items on every load
        function _onBodyLoad(in_date)
        {
        
           document.getElementById('txtRollNo').focus();
           document.getElementById('lbltransdate').innerHTML="Transfer Date(" + General.Date_Separator+ "mm" + General.Date_Separator+"dd)";
                 
           _transfertype.options[0] = new Option("TRANSFER CERTIFICATE","T");
           _transfertype.options[1] = new Option("SHORT TERMED","S");
           _transfertype.options[2] = new Option("PROMOTED","P");
          
           _transfertype.options.selectedIndex=0;
        }

        // The page has no method that gives a student's details: SaveTransfer checks the roll number.
        function GetStudentDetails()
        {
        }

        function RestDiv()
        {
           document.getElementById('div_StudentDetails').innerHTML = '';
           document.getElementById('div_OtherDetails').innerHTML = '';
        }

        function Save_Transfer()
        {
           var rollNo = document.getElementById('txtRollNo').value, date = document.getElementById('txtDate').value;
           if (rollNo == '' || date == '')
           {
              alert('Please enter the roll number and the transfer date');
              return;
           }
           if (!Check_Date('txtDate'))
              return;
           var msg = AjaxValue(Admissions_stdtransfer.SaveTransfer(rollNo, document.getElementById('txtRemarks').value.toUpperCase(), date, _transfertype.value));
           if (msg == '')
           {
              document.getElementById('div_OtherDetails').innerText = 'Transfer of ' + rollNo + ' saved';
              document.getElementById('txtRollNo').value = document.getElementById('txtDate').value = document.getElementById('txtRemarks').value = '';
              document.getElementById('txtRollNo').focus();
           }
           else if (msg != null)
              alert(msg);
        }
   
   </script>
   <center>
       <table width="95%" cellspacing="1" cellpadding="2">
            <tr class="reportHeading1">
               <td colspan="2" class="mainhead" >STUDENT TRANSFERS</td></tr>   
             <tr class="reportHeading1">
                <td align="right" valign="top" colspan="2">
                    Roll No.: <input name="txtRollNo" type="text" maxlength="15" 
                      tabindex="1" onblur="GetStudentDetails()" onchange='RestDiv()' onkeypress="if(Check_Input()){GetStudentDetails();_transfertype.focus();}" 
                    id="txtRollNo" class="textbox"/>
                    &nbsp;Transfer Type: <select tabindex="3" id="_transfertype" style="width: 175px">
                    </select>
                </td>
            </tr>
            <tr class="reportHeading1">
                <td align="right" valign="top" colspan="2"> 
                
                    <div id="div_StudentDetails">
                    </div>

                </td>
            </tr>
            <tr>
                <td align="right" class="reportHead" style="width: 50%">
                   <div id="lbltransdate" class="btnstyle"> Transfer Date(mm/dd/yyyy)&nbsp;:</div>
                    
                </td>
                <td align="left">
                    <input name="txtDate" type="text" id="txtDate" tabindex="2" class="textbox" onkeyup="Show_Slash(event,'txtDate')" maxlength="10"
                     onchange="return Check_Date('txtDate')" onkeypress="if(Check_Input()){Save_Transfer()}"/>
                   <select id="cal_popup" class="compact-form-menu" style="width: 20px" onchange="UpdateDateTextBox(cal_popup.value,'txtDate');cal_popup.selectedIndex=0">
                        <option value="-" selected="selected">--</option>
                        
                    </select>
                </td>
            </tr>
             <tr>
               <td align="right" class="reportHead" valign="top" >
                   Remarks&nbsp;:</td>
                <td align="left" valign="top">
                    <textarea tabindex="3" rows="5" cols="66" onkeyup="return checkForMaximimDataEntry(this,'100')" style="text-transform:uppercase"
                    onkeypress="if(Check_Input()){Save_Transfer()}"  id="txtRemarks"  class="btnstyle"></textarea>
                </td>
            </tr>
              <tr>
                <td align="right" valign="top" >
                    <input type="button" value="Save"  id="btnRemarks" onserverclick="btnSave_ServerClick()" class="buttonStyle" onclick="Save_Transfer();"/>
                    
                </td>
                 <td align="left">
                
                     <input type="button"
                        value="Cancel" class="buttonStyle" onclick="Go_Back()" />
                </td>
            </tr>
            <tr>
                <td colspan="2">
                    <div id="div_OtherDetails">
                    </div>
                </td>
            </tr>
            
        </table>
    </center>

</asp:Content>
