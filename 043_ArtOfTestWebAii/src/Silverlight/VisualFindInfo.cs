/*
 * Pairs a find expression with the VisualFind that ran it. An element, proxy or not, can then be
 * searched for again later, as VisualWait does while waiting for it to exist.
 */
namespace ArtOfTest.WebAii.Silverlight
{
    public class VisualFindInfo
    {
        private XamlFindExpression _expression = null;
        private VisualFind _vFind;

        public VisualFindInfo(XamlFindExpression expression, VisualFind vf)
        {
            this._expression = expression;
            this._vFind = vf;
        }

        public XamlFindExpression Expression
        {
            get
            {
                return _expression;
            }
        }

        public VisualFind Find
        {
            get 
            {
                return _vFind;
            }
        }
    }
}
