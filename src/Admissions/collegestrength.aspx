<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" CodeBehind="collegestrength.aspx.cs" Inherits="Admissions_collegestrength" Title="College Strength" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
    <script type="text/javascript">
        // All (A), caste-wise (C) or by seat type (S).
        function _onRBClick(type)
        {
            document.getElementById('rb' + type).checked = true;
            var method = type == 'C' ? 'ShowCastewiseStrength' : type == 'S' ? 'ShowStrengthBySeatType' : 'ShowAllStrength';
            Admissions_collegestrength[method](function (res)
            {
                var html = AjaxValue(res);
                if (html != null)
                {
                    $('#divReport').html(html);
                    ResizeIFrame();
                }
            });
        }

        // The students behind a figure, in a box over the report.
        function showStudentsList(courseId, branchId, yearId, gender, listType, title, subTitle, category, seatTypeId)
        {
            Admissions_collegestrength.ShowStudentsList(courseId, branchId, yearId, gender, listType, category || '-', seatTypeId || 0, function (res)
            {
                var html = AjaxValue(res);
                if (html == null)
                    return;
                $('#spnListTitle').text(title + ', ' + subTitle + ', ' + (gender == 'M' ? 'Boys' : 'Girls'));
                $('#divList').html(html);
                $('#divPopup').show();
            });
        }
    </script>

    <div class="mainhead">COLLEGE STRENGTH</div>
    <center>
        <input type="radio" name="rbType" id="rbA" onclick="_onRBClick('A')" /><label for="rbA">All</label>
        <input type="radio" name="rbType" id="rbC" onclick="_onRBClick('C')" /><label for="rbC">Caste-wise</label>
        <input type="radio" name="rbType" id="rbS" onclick="_onRBClick('S')" /><label for="rbS">By seat type</label>
    </center>
    <div id="divReport"></div>
    <div id="divPopup" class="popup" style="display: none">
        <div class="reportHeading2WithBackground">
            <span id="spnListTitle"></span>
            <input type="button" class="buttonStyle" value="Close" onclick="$('#divPopup').hide()" />
        </div>
        <div id="divList"></div>
    </div>
</asp:Content>
