/// <summary>
/// Ajax methods shared by several pages; the admissions report and the admission register register
/// it. No page's script calls one of them yet, so it has none.
/// </summary>
public class AjaxGeneral
{
}
