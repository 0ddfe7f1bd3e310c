using System;
using Telerik.WebAii.Design.Translators.Xaml.DatePicker;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Xaml.Tests
{
    /// <summary>
    /// The quick tasks menu asks a matched translator for its verifications through its verification provider, as
    /// RibbonMatchTests does: the date picker's translator, which derives from the date time picker's, offers its own.
    /// </summary>
    public class DatePickerTranslatorTests
    {
        [Fact]
        public void The_date_picker_translator_offers_the_date_picker_verifications()
        {
            Type[] verifications = new DatePickerTranslator().VerificationProvider.GetVerifications();

            Assert.Contains(typeof(DatePickerStringPropertyVerification), verifications);
            Assert.Contains(typeof(DatePickerIsOrIsNotVerification), verifications);
        }
    }
}
