// The script shared by every page of the admissions section.

// Print button of a report (General.AppendUtilityButtons): prints the page; the menu and the
// buttons are hidden in print.
function PrintReport(button)
{
    window.print();
}

// Fits the frame that holds this page, if any, to its content.
function ResizeIFrame()
{
    if (window.frameElement)
        window.frameElement.style.height = document.body.scrollHeight + 'px';
}

// The value of an Ajax reply, or null after showing its error.
function AjaxValue(res)
{
    if (res.error)
    {
        alert(res.error);
        return null;
    }
    return res.value;
}

// Cancel button of a report that names no script of its own: clears what holds the report.
function CancelReport(button)
{
    $(button).closest(':has(#tblReport)').html('');
}

// Header check box of a table's column: ticks or clears the check boxes of that column in the other rows.
function OnClickHeaderCheckBox(tableId, column, header)
{
    var rows = document.getElementById(tableId).rows;
    for (var i = 1; i < rows.length; i++)
    {
        var box = rows[i].cells.length > column ? rows[i].cells[column].getElementsByTagName('input')[0] : null;
        if (box && box.type == 'checkbox')
            box.checked = header.checked;
    }
}

// A row's check box: the header box is ticked when every row's box is.
function OnClickRowCheckBox(tableId, column)
{
    var rows = document.getElementById(tableId).rows, all = true;
    for (var i = 1; i < rows.length; i++)
    {
        var box = rows[i].cells.length > column ? rows[i].cells[column].getElementsByTagName('input')[0] : null;
        if (box && box.type == 'checkbox' && !box.checked)
            all = false;
    }
    rows[0].cells[column].getElementsByTagName('input')[0].checked = all;
}

// The "..." button beside a roll number box: asks for the number and puts it in the box.
function ShowSearchPage(textBoxId)
{
    var no = prompt('Admission/Roll No');
    if (no)
        document.getElementById(textBoxId).value = no;
}
