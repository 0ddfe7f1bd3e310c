using System;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.TestAttributes
{
    /// <summary>
    /// Names an element for a test by a FindParam: [FindParam("key", FindType.X, "value",
    /// "attr=value", ...)] on a test method or class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class, AllowMultiple = true)]
    public class FindParamAttribute : Attribute
    {
        public FindParamAttribute(string key, FindType type, string value, params string[] attributesNameValuePairs)
        {
            Key = key;
            Param = new FindParam(type, value, attributesNameValuePairs);
        }

        public string Key { get; private set; }

        public FindParam Param { get; private set; }

        internal bool IsGlobal { get; set; }
    }
}
