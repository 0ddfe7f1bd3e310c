using System.Collections.Generic;

namespace ArtOfTest.Common
{
    /// <summary>
    /// This class holds the list of rules for all tags that have certain properties 
    /// with respect to standard html parsing.
    /// </summary>
    internal static class ParsingRules
    {
        private static Dictionary<string, EndTagRule> _htmlTagsRules;

        /// <summary>
        /// End tag rules for all tags that have a rule other than the default
        /// </summary>
        public static Dictionary<string, EndTagRule> HtmlTagsRules
        {
            get
            {
                return _htmlTagsRules;
            }
        }

        static ParsingRules()
        {
            _htmlTagsRules = new Dictionary<string, EndTagRule>();
            // Tags with no entry here follow the default end tag rule.
            _htmlTagsRules.Add("meta", EndTagRule.Forbidden);
            _htmlTagsRules.Add("body", EndTagRule.Optional);           
            _htmlTagsRules.Add("option", EndTagRule.Optional);
            _htmlTagsRules.Add("li", EndTagRule.Optional);
            _htmlTagsRules.Add("tr", EndTagRule.Optional);
            _htmlTagsRules.Add("td", EndTagRule.Optional);
            _htmlTagsRules.Add("th", EndTagRule.Optional);
        }      
    }

}
