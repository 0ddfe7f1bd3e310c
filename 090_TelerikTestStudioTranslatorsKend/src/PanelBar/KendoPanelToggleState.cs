/*
 * Recorded action that opens or closes one panel of a Kendo panel bar. The recorder builds it from
 * the panel element, its title and its CSS classes, and the CSS decides whether the step closes or
 * opens the panel. Execute applies the stored direction through KendoPanel's Collapse or Expand.
 * ToCode emits a Click on the panel instead.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

using ArtOfTest.Common;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.TestStudio.Translators.KendoUI.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using Telerik.TestingFramework.Controls.KendoUI;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.Execution;

namespace Telerik.TestStudio.Translators.KendoUI.PanelBar
{
    /// <summary>
    /// Serialized under the fixed contract name "KendoPanelToggleState".
    /// </summary>
    [Serializable]
    [DataContract(Name = "KendoPanelToggleState")]
    public class KendoPanelToggleState : KendoUIAction
    {
        private string text;
        /// <summary>
        /// CSS class string captured at recording time; only the constructor reads it.
        /// </summary>
        private string panelCss;
        /// <summary>
        /// True means the step collapses the panel, false means it expands it.
        /// </summary>
        private bool isClosing;

        public KendoPanelToggleState(Element panelElement, string panelText, string panelElementCss)
            : base("KendoPanel", panelElement)
        {
            this.text = panelText;
            this.panelCss = panelElementCss;
            // An active panel gets closed. For example, "k-item k-state-active" gives true
            // (close), while "k-item" gives false (open). A null CSS string would throw here.
            this.isClosing = panelCss.Contains("k-state-active");
            // Maps this step's control name to KendoPanel so the element resolves as a panel.
            TargetsCustomControlTypes.Add(this.ControlName, typeof(KendoPanel));
        }

        /// <summary>
        /// Leaves text and panelCss null and isClosing false until the properties are set.
        /// </summary>
        public KendoPanelToggleState()
        {
        }

        [Category("Behavior")]
        [DataMember(Name = "PanelText")]
        [Description("The text of the panel: available for vizualization only")]
        [DataDriven]
        public string PanelText
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
                this.OnPropertyChanged("PanelText");
            }
        }

        [Category("Behavior")]
        [DataMember(Name = "IsClosingAction")]
        public bool IsClosingAction
        {
            get
            {
                return isClosing;
            }
            set
            {
                this.isClosing = value;
                this.OnPropertyChanged("IsClosingAction");
            }
        }

        #region Display region

        protected override string Description
        {
            get
            {
                string mode = this.IsClosingAction ? "close" : "open";
                // With PanelText "Item 1" and a closing action, this yields " 'Item 1' 'close'
                // action."
                return string.Format(" '{0}' '{1}' action.", this.PanelText, mode);
            }
        }

        #endregion

        /// <summary>
        /// Collapses or expands the kendo panel.
        /// </summary>
        public override void Execute( Browser browser )
        {
            // The direction comes only from IsClosingAction, not from the panel's current state.
            KendoPanel panel = this.ControlElement.As<KendoPanel>();
            if (this.IsClosingAction)
                panel.Collapse();
            else
                panel.Expand();
        }

        public override void ToCode()
        {
            base.ToCode();
            // The generated code calls Click on the KendoPanel for both the open and close forms
            // of the action.
            InvokeMethod("KendoPanel", typeof(KendoPanel), true, "Click");
        }
    }
}
