<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" CodeBehind="newadmission.aspx.cs" Inherits="Admissions_newadmission" Title="New Admission" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
    <script type="text/javascript">
        // The form's inputs are named after the columns that FindStudent returns; '#' marks a number.
        var _studentId = 0, Page = Admissions_newadmission;
        var _parents = 'fathername,fatheroccupation,fathermobileno,fatheremail,mothername,motheroccupation,mothermobileno,guardianname,guardiancontactno,guardianaddress,annualincome#';
        var _academics = 'sschtno,sscboard,sscyop#,sscinstitution,ssctotalmarks#,sscobtained#,sscpercent#,interhtno,interboard,interyop#,interinstitution,intertotalmarks#,interobtained#,interpercent#,' +
            'dhtno,dboard,dyop#,dinstitution,dtotalmarks#,dobtained#,ghtno,gboard,gyop#,ginstitution,gtotalmarks#,gobtained#';

        function $e(id) { return document.getElementById(id); }
        function _v(id) { var e = $e(id); return e ? e.value.replace(/^\s+|\s+$/g, '') : ''; }
        function _vals(list)
        {
            return $.map(list.split(','), function (id) { return id.charAt(id.length - 1) == '#' ? [parseFloat(_v(id.slice(0, -1))) || 0] : [_v(id)]; });
        }
        function _text(id) { var e = $e(id); return e && e.value != '0' ? e.options[e.selectedIndex].text : ''; }
        function _ddl(name) { return $e('<%= ddlCourse.ClientID %>'.replace('ddlCourse', name)); }

        function _onBodyLoad()
        {
            _fillBranches();
            $('#divNationality').html(AjaxValue(Page.FillNationality()));
            _fillLocations(null, 'S', 'PA');
            _fillLocations(null, 'S', 'AC');
            var rollNo = /[?&]rollno=([^&]*)/i.exec(location.search);
            if (rollNo)
                _findStudent(decodeURIComponent(rollNo[1]));
            else
                $e('admissionno').value = AjaxValue(Page.GetAdmissionNo());
        }

        function _fillBranches()
        {
            var html = AjaxValue(Page.FillBranches(parseInt(_ddl('ddlCourse').value, 10))).split('~');
            $('#divBranch').html(html[0]);
            $('#divSemester').html(html[1]);
        }

        function _fillCastes(ddl)
        {
            $('#divCaste').html(AjaxValue(Page.FillCastes(parseInt(ddl.value, 10))));
        }

        function _fillHostels()
        {
            $('#divHostel').html(AjaxValue(Page.FillHostelNames(_v('hosteltype'))));
            $('#divRoom').html('');
        }

        function _fillRooms()
        {
            $('#divRoom').html(AjaxValue(Page.FillRooms(parseInt(_v('ddlHostel'), 10))));
        }

        // Fills the list of the given type (S, D, M, V) under the place chosen in ddl; '-': no list below.
        function _fillLocations(ddl, type, loadFor)
        {
            var names = { S: 'State', D: 'District', M: 'Mandal', V: 'Village' }, clear = false;
            for (var t in names)
            {
                if (t == type && type != '-')
                    $('#div' + names[t] + loadFor).html(AjaxValue(Page.LoadLocations(ddl ? parseInt(ddl.value, 10) : 0, type, loadFor)));
                else if (clear)
                    $('#div' + names[t] + loadFor).html('');
                clear = clear || t == type;
            }
        }

        function _location(type, loadFor) { return parseInt(_v('ddl' + type + loadFor), 10) || 0; }

        function _onPhotoChange(input)
        {
            var data = new FormData();
            data.append('kind', 'photo');
            data.append('file', input.files[0]);
            $.ajax({ url: '../Upload.ashx', type: 'POST', data: data, processData: false, contentType: false,
                success: function (name) { $e('imgPhoto').src = '../TempPhotos/' + name + '?' + new Date().getTime(); },
                error: function (x) { alert(x.responseText); } });
        }

        function _saveStudent()
        {
            if (_v('studentname') == '' || _v('ddlBranch') == '0')
            {
                alert('Please enter the name and choose the branch');
                return;
            }
            var res = AjaxValue(Page.SaveStudentPersonalDetails(_studentId, _v('rollno'), _v('studentname'), parseInt(_ddl('ddlCourse').value, 10),
                parseInt(_v('ddlBranch'), 10), parseInt(_v('ddlSemester'), 10), _v('admissionno'), _v('gender'), _v('bloodgroup'), _v('dob'),
                _text('ddlCaste'), _v('nationality'), _v('religion'), _v('mothertongue'), _v('identificationmarks'), _v('eamcethallticketno'),
                _v('eamcetrank'), _text(_ddl('ddlCategory').id), _v('doa'), parseInt(_ddl('ddlSeat').value, 10), _v('admissionstatus'),
                _v('landlineno'), _v('mobileno'), parseInt(_v('ddlCaste'), 10) || 0, $e('scholarship').checked, _v('emailid'), _v('entrancetype'),
                _v('laststudied'), parseInt(_v('distance'), 10) || 0, _v('bankacno'), _v('rationcardno'), _v('aadharno'), _v('phc'),
                _v('hosteltype'), _v('outingwith'), '', 0, _v('studenttype'), _v('passportno'), parseInt(_v('joinedbatch'), 10) || 0));
            if (res == null)
                return;
            if (res[0] == '')
            {
                alert(res[1]);
                return;
            }
            _studentId = parseInt(res[0], 10);
            var steps = [
                Page.UpdateStudentParentsInformation.apply(null, [_studentId].concat(_vals(_parents), ['', _v('fatheraadharno'), _v('motheraadharno')])),
                Page.UpdateAddresses.apply(null, [_studentId, _v('padoorno'), _v('pastreet'), _location('State', 'PA'), _location('District', 'PA'),
                    _location('Mandal', 'PA'), _location('Village', 'PA'), _v('papin'), _v('acdoorno'), _v('acstreet'), _location('State', 'AC'),
                    _location('District', 'AC'), _location('Mandal', 'AC'), _location('Village', 'AC'), _v('acpin'), _text('ddlStatePA'),
                    _text('ddlDistrictPA'), _text('ddlMandalPA'), _text('ddlVillagePA'), _text('ddlStateAC'), _text('ddlDistrictAC'),
                    _text('ddlMandalAC'), _text('ddlVillageAC'), '']),
                Page.UpdateAcadamicRecord.apply(null, [_studentId].concat(_vals(_academics), [''], _vals('sscgradepoints#,intergradepoints#,sscgradeletter,intergradeletter')))];
            for (var i = 0; i < steps.length; i++)
            {
                var msg = AjaxValue(steps[i]);
                if (msg != '')
                {
                    if (msg != null)
                        alert(msg);
                    return;
                }
            }
            $e('imgPhoto').src = AjaxValue(Page.ShowPhotoPath(_v('rollno'), _studentId));
            alert('Student details saved');
        }

        function _findStudent(rollNo)
        {
            if (rollNo == '')
            {
                alert('Please enter the roll number');
                return;
            }
            var rows = AjaxValue(Page.FindStudent(rollNo));
            if (rows == null)
                return;
            if (rows.length == 0)
            {
                alert('No student has this roll number');
                return;
            }
            var row = rows[0];
            for (var key in row)
            {
                var e = $e(key), value = row[key] == null ? '' : String(row[key]);
                if (key == 'dob' || key == 'doa')
                    value = value.replace(/^(\d+)-(\d+)-(\d+).*/, '$3/$2/$1');
                if (e && e.type == 'checkbox')
                    e.checked = row[key];
                else if (e)
                    e.value = value;
                if (e && e.options && e.selectedIndex < 0)
                    e.selectedIndex = 0;
            }
            _studentId = row.studentid;
            _ddl('ddlCourse').value = row.courseid;
            _fillBranches();
            $e('ddlBranch').value = row.branchid;
            $e('ddlSemester').value = row.semesterid;
            _ddl('ddlSeat').value = row.seattypeid || 0;
            _ddl('ddlCategory').value = row.categoryid || 0;
            _fillCastes(_ddl('ddlCategory'));
            $e('ddlCaste').value = row.casteid || 0;
            var types = ['State', 'District', 'Mandal', 'Village'], next = { S: 'D', D: 'M', M: 'V', V: '-' };
            $.each(['PA', 'AC'], function (i, lf)
            {
                for (var t = 0; t < 4; t++)
                {
                    var ddl = $e('ddl' + types[t] + lf);
                    ddl.value = row[lf.toLowerCase() + types[t].toLowerCase() + 'id'] || 0;
                    _fillLocations(ddl, next[types[t].charAt(0)], lf);
                }
            });
            _fillHostels();
            $e('imgPhoto').src = AjaxValue(Page.ShowPhotoPath(row.rollno || '', _studentId));
        }

        function _deleteStudent()
        {
            if (_studentId == 0 || !confirm('Delete this student?'))
                return;
            var msg = AjaxValue(Page.DeleteStudent(_v('rollno'), _studentId, _v('studenttype')));
            if (msg == 'SE')
                alert('Your session has expired, please sign in again');
            else if (msg != null && msg != '')
                alert(msg);
            else if (msg == '')
                location.href = 'newadmission.aspx';
        }

        function _showReport(pdf)
        {
            if (_studentId == 0)
            {
                alert('Please find or save a student first');
                return;
            }
            var res = AjaxValue(pdf ? Page.ShowReportPDF(_v('rollno')) : Page.ShowReport(_v('rollno')));
            if (res != null && pdf && res != '')
                alert(res);
            else if (res != null && pdf)
                window.open('../Download.aspx');
            else if (res != null)
                $('#divReport').html(res);
        }
    </script>

    <asp:HiddenField ID="hdnMode" runat="server" />
    <div class="mainhead">NEW ADMISSION</div>
    <table cellpadding="3" width="95%">
        <tr>
            <td>Roll No</td><td><input id="rollno" maxlength="20" /> <input type="button" class="buttonStyle" value="Find" onclick="_findStudent(_v('rollno'))" /></td>
            <td>Admission No</td><td><input id="admissionno" maxlength="20" /></td>
            <td rowspan="6" align="center"><img id="imgPhoto" src="../Images/imgna.gif" alt="" width="100" height="114" /><br /><input type="file" id="filPhoto" accept="image/*" onchange="_onPhotoChange(this)" /></td>
        </tr>
        <tr><td>Name</td><td><input id="studentname" maxlength="150" size="30" /></td><td>Gender</td><td><select id="gender"><option value="M">Male</option><option value="F">Female</option></select></td></tr>
        <tr><td>Course</td><td><asp:DropDownList ID="ddlCourse" runat="server"></asp:DropDownList></td><td>Branch</td><td><div id="divBranch"></div></td></tr>
        <tr><td>Semester</td><td><div id="divSemester"></div></td><td>Batch</td><td><input id="joinedbatch" maxlength="4" size="6" /></td></tr>
        <tr>
            <td>Student Type</td><td><select id="studenttype"><option value="R">Regular</option><option value="L">Lateral</option><option value="D">Detained</option></select></td>
            <td>Admission</td><td><select id="admissionstatus"><option value="D">Direct</option><option value="L">Lateral entry</option></select></td>
        </tr>
        <tr><td>Date of Birth</td><td><input id="dob" maxlength="10" placeholder="dd/mm/yyyy" /></td><td>Date of Admission</td><td><input id="doa" maxlength="10" placeholder="dd/mm/yyyy" /></td></tr>
        <tr>
            <td>Category</td><td><asp:DropDownList ID="ddlCategory" runat="server"></asp:DropDownList></td>
            <td>Caste</td><td colspan="2"><div id="divCaste"></div></td>
        </tr>
        <tr><td>Seat Type</td><td><asp:DropDownList ID="ddlSeat" runat="server"></asp:DropDownList></td><td>Entrance</td><td colspan="2"><input id="entrancetype" maxlength="20" /></td></tr>
        <tr><td>Hall Ticket No</td><td><input id="eamcethallticketno" maxlength="30" /></td><td>Rank</td><td colspan="2"><input id="eamcetrank" maxlength="20" /></td></tr>
        <tr><td>Nationality</td><td><div id="divNationality"></div></td><td>Religion</td><td colspan="2"><input id="religion" maxlength="50" /></td></tr>
        <tr><td>Mother Tongue</td><td><input id="mothertongue" maxlength="50" /></td><td>Blood Group</td><td colspan="2"><input id="bloodgroup" maxlength="10" /></td></tr>
        <tr><td>Identification Marks</td><td colspan="4"><input id="identificationmarks" maxlength="200" size="60" /></td></tr>
        <tr><td>Phone No</td><td><input id="landlineno" maxlength="20" /></td><td>Mobile No</td><td colspan="2"><input id="mobileno" maxlength="20" /></td></tr>
        <tr><td>Email</td><td><input id="emailid" maxlength="100" /></td><td>Scholarship</td><td colspan="2"><input type="checkbox" id="scholarship" /></td></tr>
        <tr><td>Last Studied</td><td><input id="laststudied" maxlength="100" /></td><td>Distance (km)</td><td colspan="2"><input id="distance" maxlength="5" size="6" /></td></tr>
        <tr><td>Bank A/c No</td><td><input id="bankacno" maxlength="30" /></td><td>Ration Card No</td><td colspan="2"><input id="rationcardno" maxlength="30" /></td></tr>
        <tr><td>Aadhar No</td><td><input id="aadharno" maxlength="20" /></td><td>Passport No</td><td colspan="2"><input id="passportno" maxlength="20" /></td></tr>
        <tr>
            <td>Physically Challenged</td><td><select id="phc"><option value="N">No</option><option value="Y">Yes</option></select></td>
            <td>Outing With</td><td colspan="2"><select id="outingwith"><option value="N">-</option><option value="F">Father</option><option value="M">Mother</option><option value="G">Guardian</option></select></td>
        </tr>
        <tr>
            <td>Hostel</td><td><select id="hosteltype" onchange="_fillHostels()"><option value="N">Day scholar</option><option value="B">Boys hostel</option><option value="G">Girls hostel</option></select></td>
            <td><div id="divHostel"></div></td><td colspan="2"><div id="divRoom"></div></td>
        </tr>
        <tr class="reportHeading2WithBackground"><td colspan="5">Parents</td></tr>
        <tr><td>Father</td><td><input id="fathername" maxlength="150" /></td><td>Occupation</td><td colspan="2"><input id="fatheroccupation" maxlength="100" /></td></tr>
        <tr><td>Father's Mobile</td><td><input id="fathermobileno" maxlength="20" /></td><td>Father's Email</td><td colspan="2"><input id="fatheremail" maxlength="100" /></td></tr>
        <tr><td>Mother</td><td><input id="mothername" maxlength="150" /></td><td>Occupation</td><td colspan="2"><input id="motheroccupation" maxlength="100" /></td></tr>
        <tr><td>Mother's Mobile</td><td><input id="mothermobileno" maxlength="20" /></td><td>Annual Income</td><td colspan="2"><input id="annualincome" maxlength="12" /></td></tr>
        <tr><td>Father's Aadhar</td><td><input id="fatheraadharno" maxlength="20" /></td><td>Mother's Aadhar</td><td colspan="2"><input id="motheraadharno" maxlength="20" /></td></tr>
        <tr><td>Guardian</td><td><input id="guardianname" maxlength="150" /></td><td>Guardian's Phone</td><td colspan="2"><input id="guardiancontactno" maxlength="20" /></td></tr>
        <tr><td>Guardian's Address</td><td colspan="4"><input id="guardianaddress" maxlength="300" size="60" /></td></tr>
        <tr class="reportHeading2WithBackground"><td colspan="2">Permanent Address</td><td colspan="3">Present Address</td></tr>
        <tr><td>Door No, Street</td><td><input id="padoorno" size="6" /> <input id="pastreet" /></td><td colspan="3"><input id="acdoorno" size="6" /> <input id="acstreet" /></td></tr>
        <tr><td>State, District</td><td><span id="divStatePA"></span> <span id="divDistrictPA"></span></td><td colspan="3"><span id="divStateAC"></span> <span id="divDistrictAC"></span></td></tr>
        <tr><td>Mandal, Village</td><td><span id="divMandalPA"></span> <span id="divVillagePA"></span></td><td colspan="3"><span id="divMandalAC"></span> <span id="divVillageAC"></span></td></tr>
        <tr><td>Pin</td><td><input id="papin" maxlength="10" /></td><td colspan="3"><input id="acpin" maxlength="10" /></td></tr>
    </table>
    <table cellpadding="3" class="reportTable">
        <tr class="gvHeaderStyle"><td>Exam</td><td>Hall Ticket No</td><td>Board</td><td>Year</td><td>Institution</td><td>Total Marks</td><td>Obtained</td><td>Percent</td><td>Grade Points</td><td>Grade</td></tr>
        <tr><td>SSC</td><td><input id="sschtno" size="10" /></td><td><input id="sscboard" size="10" /></td><td><input id="sscyop" size="4" /></td><td><input id="sscinstitution" /></td><td><input id="ssctotalmarks" size="4" /></td><td><input id="sscobtained" size="4" /></td><td><input id="sscpercent" size="4" /></td><td><input id="sscgradepoints" size="4" /></td><td><input id="sscgradeletter" size="2" /></td></tr>
        <tr><td>Intermediate</td><td><input id="interhtno" size="10" /></td><td><input id="interboard" size="10" /></td><td><input id="interyop" size="4" /></td><td><input id="interinstitution" /></td><td><input id="intertotalmarks" size="4" /></td><td><input id="interobtained" size="4" /></td><td><input id="interpercent" size="4" /></td><td><input id="intergradepoints" size="4" /></td><td><input id="intergradeletter" size="2" /></td></tr>
        <tr><td>Diploma</td><td><input id="dhtno" size="10" /></td><td><input id="dboard" size="10" /></td><td><input id="dyop" size="4" /></td><td><input id="dinstitution" /></td><td><input id="dtotalmarks" size="4" /></td><td><input id="dobtained" size="4" /></td><td colspan="3"></td></tr>
        <tr><td>Graduation</td><td><input id="ghtno" size="10" /></td><td><input id="gboard" size="10" /></td><td><input id="gyop" size="4" /></td><td><input id="ginstitution" /></td><td><input id="gtotalmarks" size="4" /></td><td><input id="gobtained" size="4" /></td><td colspan="3"></td></tr>
    </table>
    <div class="utilityButtons">
        <input type="button" class="buttonStyle" value="Save" onclick="_saveStudent()" />
        <input type="button" class="buttonStyle" value="New" onclick="location.href = 'newadmission.aspx'" />
        <input type="button" class="buttonStyle" value="Delete" onclick="_deleteStudent()" />
        <input type="button" class="buttonStyle" value="Admission Form" onclick="_showReport(false)" />
        <input type="button" class="buttonStyle" value="Admission Form (PDF)" onclick="_showReport(true)" />
    </div>
    <div id="divReport"></div>
</asp:Content>
