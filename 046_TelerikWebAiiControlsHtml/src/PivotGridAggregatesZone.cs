/*
 * Points the inherited cell locator of this pivot grid zone at td elements whose class contains
 * rpgDataZone.
 */
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// RadPivotGridAggregatesZone
    /// </summary>
    public class PivotGridAggregatesZone : PivotGridZone
    {
        protected override void InitializeCellLocator()
        {
            // The =~ operator matches a part of the class attribute, so cells with extra classes
            // still match.
            cellLocator = new HtmlFindExpression("class=~rpgDataZone", "tagname=td");
        }
    }
}
