/*
 * Wraps a RadGrid div for automation. It finds the grid by class, reads client-side grid settings
 * by running script against the client object found through the element ID, and finds the nested
 * group panel when an element is assigned. Both constructors set up the same locator. GroupPanel
 * stays null until AssignElement runs and ValidateControl passes.
 */
using System;

using ArtOfTest.Common;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.TestTemplates;

namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// This class provides automation support for RadGrid.
    /// </summary>
    public class RadGridHtmlControl : HtmlContainerControl
    {
        /// <summary>
        /// Set by both constructors through InitializeGridLocator and returned by Locator.
        /// </summary>
        private FindParam gridLocator;

        private RadGridGroupPanelHtmlControl groupPanel;

        public RadGridHtmlControl()
        {
            InitializeGridLocator();
        }

        public RadGridHtmlControl(Element element)
            : base(element)
        {
            InitializeGridLocator();
        }

        public override FindParam Locator
        {
            get { return gridLocator; }
        }

        public override string ClientSideLocator
        {
            // Script expression that resolves the grid's client-side object from the element ID.
            get { return string.Format("$find('{0}')",ID); }
        }

        public int DetailTablesCount
        {
            // Length of the client-side detail tables array.
            get { return CallMethod<int>("get_detailTables().length"); }
        }

        public bool AllowRowSelection
        {
            get {
                // An empty or null script result counts as false. Any other result goes to
                // bool.Parse, which throws FormatException on text that is not a Boolean.
                string script = string.Format(@"$find(""{0}"").ClientSettings.Selecting.AllowRowSelect",ID);
                string result = this.OwnerBrowser.Actions.InvokeScript(script);

                if (string.IsNullOrEmpty(result))
                    return false;
                else
                    return bool.Parse(result);
            }
        }

        public bool AllowMultiRowSelection
        {
            get { return CallMethod<bool>("get_allowMultiRowSelection()"); }
            set { CallMethod<bool>(string.Format(@"set_allowMultiRowSelection(""{0}"")", value)); }
        }

        public RadGridGroupPanelHtmlControl GroupPanel
        {
            get { return groupPanel; }
        }

        /// <summary>
        /// Associates this custom control with the specified element and populates its associated attributes.
        /// </summary>
        /// <param name="e">An element object that this class is responsible to represent.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            
            // Initialize the other inner parts of the control.
            //
            try
            {
                // The group panel is searched for only when ValidateControl passes, by an id
                // partially matching "_GroupPanel".
                if (ValidateControl())
                {
                    // instantiate group panel panel 
                    groupPanel = Find.ByAttributes<RadGridGroupPanelHtmlControl>(string.Format("id=~{0}", "_GroupPanel"));
                }
            }
            catch (Exception ex)
            {
                // Any failure is reported through AssignFailed before it is rethrown.
                AssignFailed(ex);
                // A bare throw keeps the original stack trace.
                throw;
            }
        }

        private void InitializeGridLocator()
        {
            // Partial class match on "RadGrid RadGrid_", limited to div tags.
            gridLocator = new FindParam("class=~RadGrid RadGrid_");
            gridLocator.TagName = "div";
        }
    }
}
