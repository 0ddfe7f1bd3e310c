/*
 * A design-time designer for the TestRegion panel that changes how its frame looks in the designer
 * according to the region's RegionsEnabled flag. While the flag is true, the frame shows a caption
 * with the control's ID and a red dotted border in extra-small Tahoma text. While it is false, the
 * caption is empty and the frame gets a blank style. Both properties read the flag through
 * IsEnabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Web.UI.Design.WebControls;

using ArtOfTest.WebAii.AspNet.WebControls;

namespace ArtOfTest.WebAii.AspNet.WebControls.Designers 
{
    #region class TestRegionDesigner
    public class TestRegionDesigner : PanelContainerDesigner 
    {
        public override string FrameCaption 
        {		
            get
            {
                if(IsEnabled())
                {
                    return "[TestRegion: " + this.ID + "]";
                }
                else
                {
                    return String.Empty;
                }
            }

        }
        public override Style FrameStyle 
        {
            get
            {
                if(IsEnabled())
                {
                    // Sets fonts and border on the style the base designer returns, so any
                    // settings the base designer supplies that are not overwritten here are kept.
                    System.Web.UI.WebControls.Style style 
                                        = base.FrameStyle; //Region Style
                    style.Font.Size     = FontUnit.XSmall;
                    style.Font.Name     = "Tahoma";
                    style.BorderStyle   = BorderStyle.Dotted;
                    style.BorderColor   = Color.Red;
                    return style;
                }
                else
                {
                    return new Style();
                }
            }
        }

        private bool IsEnabled()
        {
            // The cast throws InvalidCastException if the designed component is not a TestRegion.
            return ((TestRegion)Component).RegionsEnabled;
        }

    }
    #endregion // class TestRegionDesigner
}
