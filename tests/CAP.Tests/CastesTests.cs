/*
 * Checks the castes page: its markup, the sign-in page and SE answer for signed-out users, Ajax
 * errors, and adding, renaming and deleting. Categories and castes are rows of the same castes
 * table, and a caste points to its category through ParentId. That is why DeleteCaste is also
 * called with a category's id.
 */
using Xunit;

namespace CAP.Tests
{
    public class CastesTests
    {
        const string Page = "Admissions_castes";

        [Fact]
        public void PageOpensWithItsControlsAndScripts()
        {
            string html = Site.SignIn("1").Get("/Admissions/castes.aspx");
            Assert.Contains("id=\"divCategory\"", html);
            Assert.Contains("id=\"divCastes\"", html);
            Assert.Contains("onload=\"_onBodyLoad()\"", html);
            // The page's script loads the Ajax proxy for the Admissions_castes class from
            // CAP.ashx.
            Assert.Contains("ajax/Admissions_castes,CAP.ashx", html);
        }

        [Fact]
        public void SignedOutUserIsSentToSignIn()
        {
            var b = Site.SignIn(null);
            // A signed-out page request gets the sign-in form, recognised by its txtUser box.
            Assert.Contains("txtUser", b.Get("/Admissions/castes.aspx"));
            // Nor do its Ajax calls change the castes.
            Assert.Equal("SE", (string)b.Ajax(Page, "SaveCategory", new { CasteId = 0, CasteName = "Unsigned" }));
            Assert.Equal("SE", (string)b.Ajax(Page, "DeleteCaste", new { CasteId = 7 }));
            // Site.Sql gives null when the query finds no row. Caste 7 must exist beforehand and
            // still be there afterwards.
            Assert.Null(Site.Sql("select casteid from castes where castename = 'Unsigned'"));
            Assert.NotNull(Site.Sql("select casteid from castes where casteid = 7"));
        }

        [Fact]
        public void AjaxCallsWithBadArgumentsOrUnknownMethodsAnswerAnError()
        {
            var b = Site.SignIn("1");
            // "two" cannot become the integer ParentId, so Ajax throws. The text "2" is converted
            // and works.
            Assert.Throws<System.InvalidOperationException>(() => b.Ajax(Page, "FillCatses", new { ParentId = "two" }));
            Assert.Throws<System.InvalidOperationException>(() => b.Ajax(Page, "NoSuchMethod"));
            Assert.Contains("BC-A", (string)b.Ajax(Page, "FillCatses", new { ParentId = "2" }));
        }

        [Fact]
        public void AddRenameAndDeleteCategoriesAndCastes()
        {
            var b = Site.SignIn("1");
            // CasteId 0 adds a row, and a nonzero CasteId renames that row, as the later calls
            // show.
            Assert.Equal("", (string)b.Ajax(Page, "SaveCategory", new { CasteId = 0, CasteName = "Minority" }));
            int category = (int)Site.Sql("select casteid from castes where castename = 'Minority'");
            Assert.Contains(">Minority</option>", (string)b.Ajax(Page, "FillCategories"));

            Assert.Equal("", (string)b.Ajax(Page, "SaveCaste", new { CasteId = 0, CasteName = "Caste A", ParentId = category }));
            Assert.Equal("", (string)b.Ajax(Page, "SaveCaste", new { CasteId = 0, CasteName = "Caste B", ParentId = category }));
            int casteA = (int)Site.Sql("select casteid from castes where castename = 'Caste A'");
            Assert.Equal("", (string)b.Ajax(Page, "SaveCaste", new { CasteId = casteA, CasteName = "Caste C", ParentId = category }));
            string castes = (string)b.Ajax(Page, "FillCatses", new { ParentId = category });
            Assert.Contains("Caste C", castes);
            // The renamed caste's edit link carries its id and its new name.
            Assert.Contains("_onEditClick(" + casteA + ",'Caste C')", castes);
            Assert.DoesNotContain("Caste A", castes);

            // A category that still has castes is not deleted; its castes are.
            Assert.NotEqual("", (string)b.Ajax(Page, "DeleteCaste", new { CasteId = category }));
            Assert.Equal("", (string)b.Ajax(Page, "DeleteCaste", new { CasteId = casteA }));
            castes = (string)b.Ajax(Page, "FillCatses", new { ParentId = category });
            Assert.DoesNotContain("Caste C", castes);
            Assert.Contains("Caste B", castes);

            Assert.Equal("", (string)b.Ajax(Page, "SaveCategory", new { CasteId = category, CasteName = "Minorities" }));
            Assert.Contains(">Minorities</option>", (string)b.Ajax(Page, "FillCategories"));
        }
    }
}
