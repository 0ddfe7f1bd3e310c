using System;

using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts
{
    /// <summary>
    /// Encapsulates the HTML Select control specific according to its attributes
    /// </summary>
    public class AssertSelect : BaseControlAssert<HtmlSelect>
    {
        /// <summary>
        /// Whether a failed assertion of this instance throws; every assertion in this class passes
        /// it on.
        /// </summary>
        private bool _throwOnFailure = true;

        /// <summary>
        /// Base constructor Calls the baseclass's contructor
        /// </summary>
        public AssertSelect()
        { }

        /// <summary>
        /// Calls the baseclass's contructor and passes select
        /// </summary>
        /// <param name="select">HtmlSelect</param>
        public AssertSelect(HtmlSelect select) : base(select)
        {}

        /// <summary>
        /// Cslls the Base constructor and initialises 
        /// the attributes specific for the select element
        /// </summary>
        /// <param name="select"></param>
        /// <param name="throwOnFailure"></param>
        public AssertSelect(HtmlSelect select, bool throwOnFailure)
            : this(select)
        {
            _throwOnFailure = throwOnFailure;
        }

        /// <summary>
        /// Checks the select value against the expected one according 
        /// to the defined conditions
        /// </summary>
        /// <param name="compareType">StringCompareType</param>
        /// <param name="expectedValue">string</param>
        /// <returns>bool</returns>
        public bool SelectedValue(StringCompareType compareType, string expectedValue) 
        {
            // SelectedOption is read with no null check, so this expects the select to have a
            // selected option.
            string selectedValue=Target.SelectedOption.Value;

            return AssertString(expectedValue, selectedValue, compareType, _throwOnFailure);
        }

        /// <summary>
        /// Checks the select text agains the expected one according
        /// to the defined conditions
        /// </summary>
        /// <param name="compareType">StringCompareType</param>
        /// <param name="expectedText">string</param>
        /// <returns></returns>
        public bool SelectedText(StringCompareType compareType, string expectedText) 
        {
            string selectedText=Target.SelectedOption.Text;

            return AssertString(expectedText, selectedText, compareType, _throwOnFailure);
        }

        /// <summary>
        /// Checks the selected index according to a defined conditions
        /// </summary>
        /// <param name="compareType">NumberCompareType</param>
        /// <param name="index">int</param>
        /// <returns></returns>
        public bool SelectedIndex(NumberCompareType compareType, int index) 
        {
            // Compares Target.SelectedIndex against the given index with the chosen number
            // comparison.
            return AssertNumber(Target.SelectedIndex, index, compareType, _throwOnFailure);
        }

        /// <summary>
        /// Checks if the Value exisists within the available Values 
        /// for the selected element
        /// </summary>
        /// <param name="expectedValue">string</param>
        /// <returns>bool</returns>
        public bool ValueExists(string expectedValue) 
        {
            // The match is exact but ignores case, so "Red" finds an option whose value is "red".
            return Assert(ValueTextExists(expectedValue, true),
                "Value does not exist", expectedValue, 
                NotFound, _throwOnFailure);
        }

        /// <summary>
        /// Checks if the Text exisist within the available Text
        /// for the selected element
        /// </summary>
        /// <param name="expectedText">string</param>
        /// <returns>bool</returns>
        public bool TextExists(string expectedText)
        {
            // Searches option text rather than value; the failure message still says "Value".
            return Assert(ValueTextExists(expectedText, false),
                "Value does not exist", expectedText,
                NotFound, _throwOnFailure);
        }

        /// <summary>
        /// Checks if the Value does not exisits within the possible Values
        /// for the selected element
        /// </summary>
        /// <param name="expectedValue">string</param>
        /// <returns></returns>
        public bool ValueExistsNot(string expectedValue) 
        {
            // Passes when no option value matches the expected string, ignoring case.
            return Assert(!ValueTextExists(expectedValue, true),
                "Value does not exist", expectedValue,
                NotFound, _throwOnFailure);
        }

        /// <summary>
        /// Checks if the Value does not exisits within the available Text 
        /// for the selected element
        /// </summary>
        /// <param name="expectedText">string</param>
        /// <returns>bool</returns>
        public bool TextExistsNot(string expectedText)
        {
            // Passes when no option text matches the expected string, ignoring case.
            return Assert(!ValueTextExists(expectedText, false),
                "Value does not exist", expectedText,
                NotFound, _throwOnFailure);
        }

        /// <summary>
        /// Checks if the available'Items count' matches the expected one 
        /// </summary>
        /// <param name="compareType"> NumberCompareType</param>
        /// <param name="expectedValue">int</param>
        /// <returns>bool</returns>
        public bool ItemsCountIs(NumberCompareType compareType, int expectedValue)
        {
            // Counts every option in the select, whether or not it is selected.
            int itemsCount = Target.Options.Count;

            return AssertNumber(itemsCount, expectedValue, compareType, _throwOnFailure);
        }

        /// <summary>
        /// Returns true at the first option whose value (useValue true) or text (useValue false)
        /// equals expectedValue, ignoring case; an empty option list gives false.
        /// </summary>
        private bool ValueTextExists(string expectedValue, bool useValue)
        {
            bool valueExists = false;

            foreach (HtmlOption option in Target.Options)
            {
                // Equals is called on the option's string, so a null value or text on an option
                // would throw here.
                if ((useValue ? option.Value : option.Text)
                    .Equals(expectedValue, StringComparison.OrdinalIgnoreCase))
                {
                    valueExists = true;
                    break;
                }
            }

            return valueExists;
        }
    }
}
