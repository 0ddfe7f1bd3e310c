/*
 * A Panel that marks its rendered content with HTML comments carrying its ID, in place of the
 * panel's own tags. Rendering depends on RegionsEnabled, which defaults to true; at run time
 * OnInit can switch it off through an appSettings entry.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Configuration;

using ArtOfTest.WebAii.AspNet;
namespace ArtOfTest.WebAii.AspNet.WebControls
{
    [ToolboxData("<{0}:TestRegion runat=\"server\"></{0}:TestRegion>")]
    [Designer("ArtOfTest.WebAii.AspNet.WebControls.Designers.TestRegionDesigner, ArtOfTest.WebAii.AspNet")]
    public class TestRegion : Panel 
    {
        #region Private Fields

        /// <summary>
        /// Starts true, so markers are written unless markup, code or configuration turns them off.
        /// </summary>
        bool _regionsEnabled          = true;

        #endregion //Private Fields


        #region Lifetime 
        protected override void OnInit(EventArgs e)
        {
            base.OnInit (e);
            
            // The configuration check is skipped only when the page's site is in design mode; it
            // runs if there is no page or site.
            if(Page == null || Page.Site == null || !Page.Site.DesignMode)
            {
                string enabled = WebConfigurationManager.AppSettings["testRegionEnabled"];
                        // A value of "false" in any casing, such as "FALSE", disables the markers;
                        // any other value, or no entry, leaves the current setting as it is.
                        if(!String.IsNullOrEmpty(enabled) 
                              && enabled.Equals("false", StringComparison.OrdinalIgnoreCase))
                {
                    this.RegionsEnabled = false;
                }

            }  

        }
        #endregion // Lifetime 

        /// <summary>
        /// Neither override calls the base method, so no div tag is written even when enabled; the
        /// content appears between the comments or bare.
        /// </summary>
        public override void RenderBeginTag(HtmlTextWriter writer)
        {
            if(RegionsEnabled)
            {                
                writer.WriteLine("<!--testregion id=\"" + this.ID + "\" -->");
            }

        }
        public override void RenderEndTag(HtmlTextWriter writer)
        {
            if(RegionsEnabled)
            {  
                writer.WriteLine("<!--/testregion-->");
            }
        }

        #region Public properties
        [Browsable(true), Category("Behavior")]
        public bool RegionsEnabled 
        {
            get
            {
                return _regionsEnabled;
                
            }
            set
            {
                _regionsEnabled = value;
            }

        }
        #endregion //Public properties

    }
}
