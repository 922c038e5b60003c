/*
 * Unit tests for the date helpers and the utility buttons of General, called directly without a
 * browser.
 */
using System;
using Xunit;

namespace CAP.Tests
{
    public class GeneralTests
    {
        /// <summary>
        /// Day comes first and either / or - separates the parts; 5-1-2023 pads day and month to
        /// 2023-01-05, while empty and - come back unchanged.
        /// </summary>
        [Theory]
        [InlineData("25/12/2024", "2024-12-25")]
        [InlineData("5-1-2023", "2023-01-05")]
        [InlineData("", "")]
        [InlineData("-", "-")]
        public void DateConversionTurnsIndianDatesIntoDatabaseDates(string typed, string expected)
        {
            Assert.Equal(expected, General.DateConversion(typed));
        }

        [Fact]
        public void IndianDateFormatIsDayMonthYear()
        {
            Assert.Equal("05/01/2023", General.IndianDateFormat(new DateTime(2023, 1, 5)));
        }

        [Fact]
        public void DateInWordsSpellsDayMonthAndYear()
        {
            // Words are in title case by default and in capitals when the second argument is true;
            // an empty date gives an empty string.
            Assert.Equal("Twenty First March Two Thousand Five", General.DateInWords("21/03/2005"));
            Assert.Equal("THIRTIETH JUNE ONE THOUSAND NINE HUNDRED NINETY", General.DateInWords("30/06/1990", true));
            Assert.Equal("", General.DateInWords("", true));
        }

        [Fact]
        public void UtilityButtonsPrintAndCancel()
        {
            string html = General.AppendUtilityButtons(true, "_onCancelClick()");
            Assert.Contains("PrintReport(this)", html);
            Assert.Contains("onclick=\"_onCancelClick()\"", html);
            // With false, no print button is added.
            Assert.DoesNotContain("Print", General.AppendUtilityButtons(false, "x()"));
        }
    }
}
