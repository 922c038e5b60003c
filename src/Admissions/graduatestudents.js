// Promoting detained students (detainedstudents.aspx).

// Shows the detained students of the chosen course.
function _fillDetainedStudents(ctl)
{
    var div = document.getElementById('divStudents');
    div.innerHTML = '';
    if (ctl.value == '0')
        return;
    Admissions_detainedstudents.ShowDetainedStudents(parseInt(ctl.value, 10), function (res)
    {
        var html = AjaxValue(res);
        if (html != null)
            div.innerHTML = html;
    });
}

// Promotes the ticked students to the semester chosen on their row, from the join date typed there.
function _onPromoteClick()
{
    var rows = document.getElementById('tblStudents').rows, ids = '', sems = '', dates = [];
    for (var i = 1; i < rows.length; i++)
    {
        var box = rows[i].getElementsByTagName('input')[0], date = document.getElementById('txt_' + i).value.replace(/^\s+|\s+$/g, '');
        if (!box.checked)
        {
            dates.push('-');
            continue;
        }
        if (!/^\d{1,2}\/\d{1,2}\/\d{4}$/.test(date))
        {
            alert('Please enter the join date (dd/MM/yyyy) of ' + rows[i].cells[2].innerHTML);
            return;
        }
        ids += box.id.split('_')[1] + ',';
        sems += rows[i].getElementsByTagName('select')[0].value + ',';
        dates.push(date);
    }
    if (ids == '')
    {
        alert('Please select the students');
        return;
    }
    Admissions_detainedstudents.PromoteDetainedStudents(ids, sems, dates, function (res)
    {
        var msg = AjaxValue(res);
        if (msg == 'SE')
            alert('Your session has expired; please sign in again');
        else if (msg == '')
        {
            alert('Students promoted');
            _fillDetainedStudents(_ctlcourse);
        }
        else if (msg != null)
            alert(msg);
    });
}
