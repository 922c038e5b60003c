// Date and input helpers that the pages' markup calls (dates are typed as dd/mm/yyyy).
var General = { Date_Separator: '/' };

// Types the separators of a date as its digits come.
function Show_Slash(e, id)
{
    var box = document.getElementById(id);
    if (e.keyCode != 8 && e.keyCode != 46 && (box.value.length == 2 || box.value.length == 5))
        box.value += General.Date_Separator;
}

// An empty box or a real date passes; anything else is cleared after a message.
function Check_Date(id)
{
    var box = document.getElementById(id), p = box.value.split(General.Date_Separator);
    var d = p.length == 3 && p[2].length == 4 ? new Date(p[2], p[1] - 1, p[0]) : null;
    if (box.value == '' || d && d.getDate() == p[0] && d.getMonth() == p[1] - 1)
        return true;
    alert('Please enter a valid date (dd' + General.Date_Separator + 'mm' + General.Date_Separator + 'yyyy)');
    box.value = '';
    box.focus();
    return false;
}

// A date picked from a list goes into the box ('-' is the list's blank entry).
function UpdateDateTextBox(value, id)
{
    if (value != '-')
        document.getElementById(id).value = value;
}

// Whether the key just pressed is Enter.
function Check_Input()
{
    return window.event != null && window.event.keyCode == 13;
}

// Keeps a box's text within max characters.
function checkForMaximimDataEntry(box, max)
{
    if (box.value.length > parseInt(max, 10))
        box.value = box.value.substring(0, parseInt(max, 10));
    return true;
}

function Go_Back()
{
    history.back();
}
