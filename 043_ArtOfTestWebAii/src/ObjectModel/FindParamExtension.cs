/*
 * Converts a FindParam into an HtmlFindExpression one clause at a time. The search type adds at
 * most one clause, then the tag name and the exact, partial ('~') and excluded ('!') attributes
 * add theirs. Each hierarchy constraint is converted in turn and attached with its level.
 */
namespace ArtOfTest.WebAii.ObjectModel
{
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Core;
    using System;
    using System.Web;

    public static class FindParamExtension
    {
        public static HtmlFindExpression ToExpression(this FindParam param)
        {
            HtmlFindExpression expr = new HtmlFindExpression();

            switch (param.Type)
            {
                // ContentValue may carry a one-letter prefix. With ContentType TextContent,
                // "p:Hello" gives "TextContent=~Hello", "x:Hello" gives "TextContent=#Hello" and
                // "l:Hello" gives "TextContent=Hello".
                case FindType.Content:
                    string contentValue = param.ContentValue, contentType = param.ContentType.ToString();
                    
                    if(!string.IsNullOrEmpty(param.ContentValue))
                    {
                        // At least three characters are needed, so "p:" or any value whose second
                        // character is not ':' is used whole, prefix and all.
                        if(param.ContentValue.Length > 2)
                        {
                            if(param.ContentValue[1] == ':')
                            {
                                switch(param.ContentValue[0])
                                {
                                    case 'l':
                                    case 'p':
                                    case 'x':
                                        char? currOp = null;
                                        if(param.ContentValue[0] == 'p')
                                        {
                                            currOp = '~';
                                        }
                                        else if (param.ContentValue[0] == 'x')
                                        {
                                            currOp = '#';
                                        }
                                        if(currOp.HasValue)
                                        {
                                            expr.AddClause($"{contentType}={currOp}{contentValue.Substring(2)}");
                                        }
                                        else
                                        {
                                            expr.AddClause(contentType + "=" + contentValue.Substring(2));
                                        }
                                        break;
                                    // An unknown letter, as in "q:Hello", keeps the whole value,
                                    // prefix included.
                                    default:
                                        expr.AddClause(contentType + "=" + contentValue);
                                        break;
                                }
                            }
                            else
                            {
                                expr.AddClause(contentType + "=" + contentValue);
                            }
                        }
                        else
                        {
                            expr.AddClause(contentType + "=" + contentValue);
                        }
                    }
                    else
                    {
                        // An empty or null value yields a clause with nothing after '='.
                        expr.AddClause(contentType + "=" + contentValue);
                    }

                    break;
                case FindType.NodeIndexPath:
                    // The path is copied as stored, trailing slash included.
                    expr.AddClause("NodeIndexPath=" + param.NodeIndexPath);
                    break;
                case FindType.TagIndex:
                    // Tag "div" with index 2 gives "TagIndex=div:2".
                    expr.AddClause(string.Format(
                        "TagIndex={0}:{1}",
                        param.TagName,
                        param.TagIndex));
                    break;
                case FindType.XPath:
                    expr.AddClause("XPath=" + param.XPath);
                    break;
            }
            // Added for every type with a non-empty tag, so a TagIndex search names the tag twice.
            // Types without a case above, such as AttributesOnly, contribute only the clauses from
            // here on.
            if (!string.IsNullOrEmpty(param.TagName))
            {
                expr.AddClause("TagName=" + param.TagName);
            }

            foreach (iAttribute att in param.Attributes)
            {
                expr.AddClause(att.Name + "=" + att.Value);
            }

            foreach (iAttribute att in param.PartialAttributes)
            {
                expr.AddClause(string.Format(
                    "{0}={1}{2}",
                    att.Name,
                    '~',
                    att.Value));
            }

            // Reads the ExcludedAttributes property, whose getter replaces a null list with an
            // empty one.
            foreach (iAttribute att in param.ExcludedAttributes)
            {
                expr.AddClause(string.Format(
                    "{0}={1}{2}",
                    att.Name,
                    '!',
                    att.Value));
            }    


            // Constraints defaults to null. When set, each constraint's Definition is converted
            // with ToExpression and added together with its Level.
            if(param.Constraints != null)
            {
                foreach (FindParamConstraint constraint in param.Constraints)
                {
                    expr.AddHierarchyConstraint(new HierarchyConstraint(
                        constraint.Definition.ToExpression(),
                        constraint.Level));
                }
            }

            return expr;
        }
    }
}
