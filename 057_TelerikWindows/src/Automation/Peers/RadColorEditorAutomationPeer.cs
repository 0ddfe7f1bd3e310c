/*
 * Exposes a RadColorEditor to UI Automation as a custom control that supports the Value pattern.
 * The value is the selected color in text form. Setting a value parses the string with the color
 * editor's ColorConverter and assigns the result to SelectedColor. The automation children are
 * gathered from the editor's descendants: every RadSlider, then every RadMaskedInputBase, then the
 * first RadComboBox, skipping elements that yield no peer. In test automation mode, item status
 * serializes the control's properties plus the selected color, color mode and active sections.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Media;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ColorEditor;

namespace Telerik.Windows.Automation.Peers
{
    public class RadColorEditorAutomationPeer : FrameworkElementAutomationPeer, IValueProvider
    {
        public RadColorEditorAutomationPeer(RadColorEditor owner)
            : base(owner)
        {
        }

        public bool IsReadOnly
        {
            get
            {
                // Always false, so clients may always call SetValue.
                return false;
            }
        }

        public string Value
        {
            get
            {
                Color color = (this.Owner as RadColorEditor).SelectedColor;
                // Reports the selected color in Color.ToString form, re-reading the owner on each
                // call.
                return (this.Owner as RadColorEditor).SelectedColor.ToString();
            }
        }

        public void SetValue(string value)
        {
            // The string is converted to a Color before assignment; what unparsable input does
            // depends on ColorFromString.
            Color color = Telerik.Windows.Controls.ColorEditor.ColorConverter.ColorFromString(value);
            (this.Owner as RadColorEditor).SelectedColor = color;
        }

        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.Value)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        protected override string GetHelpTextCore()
        {
            return typeof(RadColorEditor).Name;
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Peers are collected in a fixed order of sliders, masked inputs, then the combo box.
            // The descendants are queried again on every call.
            List<AutomationPeer> automaionPeers = new List<AutomationPeer>();
            IEnumerable<RadSlider> sliders = (this.Owner as RadColorEditor).ChildrenOfType<RadSlider>();
            if(sliders  != null)
            {
                foreach (RadSlider item in sliders)
                {
                    AutomationPeer automationPeer = UIElementAutomationPeer.CreatePeerForElement(item);
                    if (automationPeer != null)
                    {
                        automaionPeers.Add(automationPeer);
                    }
                }
            }

            IEnumerable<RadMaskedInputBase> maskedInputs = (this.Owner as RadColorEditor).ChildrenOfType<RadMaskedInputBase>();
            if(maskedInputs != null)
            {
                foreach (RadMaskedInputBase radMaskedInputBaseItem in maskedInputs)
                {
                    AutomationPeer automationPeer = UIElementAutomationPeer.CreatePeerForElement(radMaskedInputBaseItem);
                    if (automationPeer != null)
                    {
                        automaionPeers.Add(automationPeer);
                    }
                }
            }

            // Only the first combo box among the descendants becomes a child.
            RadComboBox radComboBox = (this.Owner as RadColorEditor).ChildrenOfType<RadComboBox>().FirstOrDefault();
            
            if (radComboBox != null)
            {
                AutomationPeer automationPeer = UIElementAutomationPeer.CreatePeerForElement(radComboBox);
                if (automationPeer != null)
                {
                    automaionPeers.Add(automationPeer);
                }
            }

            return automaionPeers;
        }

        protected override string GetNameCore()
        {
            string name = base.GetNameCore();
            // A null or empty name from the base peer becomes an empty string.
            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }
            return string.Empty;
        }

        protected override string GetClassNameCore()
        {
            return typeof(RadColorEditor).Name;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        protected override  string GetItemStatusCore()
        {
            RadColorEditor radColorEditor = this.Owner as RadColorEditor;
            // Status carries the serialized properties only in Test mode and when the owner is a
            // RadColorEditor; otherwise the base status is used.
            if (AutomationManager.AutomationMode == AutomationMode.Test && radColorEditor != null)
            {
                List<PropertyValuePair> properties = radColorEditor.ListControlProperties();
                properties.Add(new PropertyValuePair("SelectedColor", radColorEditor.SelectedColor));
                properties.Add(new PropertyValuePair("ColorMode", radColorEditor.ColorMode));
                properties.Add(new PropertyValuePair("ActiveSections", radColorEditor.ActiveSections));

                return properties.Serialize();
            }
            return base.GetItemStatusCore();
        }
    }
}
