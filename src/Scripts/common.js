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
