/*
 * Toggle button that takes its control template from PresentationMode: PlusMinus uses
 * PlusMinusTemplate, and Arrow uses ArrowTemplate. Changing the mode or either template reruns
 * ApplyActiveTemplate, which swaps in the active template only when it is not null. EndInit runs
 * it once more after markup initialization. Which automation peer is created depends on
 * AutomationManager.AutomationMode.
 */
using System;
using System.ComponentModel;
using System.Security;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Automation.Peers;

namespace Telerik.Windows.Controls
{
    public class GridViewToggleButton : ToggleButton, ISupportInitialize
    {
        /// <summary>
        /// DependencyProperty ArrowTemplateProperty.
        /// </summary>
        public static readonly DependencyProperty ArrowTemplateProperty = 
            DependencyProperty.Register(
              "ArrowTemplate", 
                typeof(ControlTemplate),
                typeof(GridViewToggleButton), 
                new PropertyMetadata(null, OnPresetnationTemplateChanged));

        /// <summary>
        /// DependencyProperty PlusMinusTemplateProperty.
        /// </summary>
        public static readonly DependencyProperty PlusMinusTemplateProperty = 
            DependencyProperty.Register(
                "PlusMinusTemplate", 
                typeof(ControlTemplate),
                typeof(GridViewToggleButton), 
                new PropertyMetadata(null, OnPresetnationTemplateChanged));

        /// <summary>
        /// DependencyProperty PresentationModeProperty.
        /// </summary>
        public static readonly DependencyProperty PresentationModeProperty =
            DependencyProperty.Register(
                "PresentationMode",
                typeof(GridViewToggleButtonPresentationMode),
                typeof(GridViewToggleButton),
                new PropertyMetadata(GridViewToggleButtonPresentationMode.PlusMinus, OnPresentationModePropertyChanged));

        /// <summary>
        /// Gets or sets the ArrowTemplate.
        /// Default value: null;
        /// </summary>
        public ControlTemplate ArrowTemplate
        {
            get
            {
                return (ControlTemplate)GetValue(ArrowTemplateProperty); 
            }
            set
            {
                SetValue(ArrowTemplateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the PlusMinusTemplate.
        /// Default value: null
        /// </summary>
        public ControlTemplate PlusMinusTemplate
        {
            get
            {
                return (ControlTemplate)GetValue(PlusMinusTemplateProperty);
            }
            set
            {
                SetValue(PlusMinusTemplateProperty, value);
            }
        }

        /// <summary>
        /// OnPresetnationTemplateChangedProperty_Changed handler.
        /// </summary>
        private static void OnPresetnationTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A change to either template follows the same path as a mode change, so replacing the
            // inactive template simply re-applies the active one.
            var toggleButton = (GridViewToggleButton)d;
            toggleButton.OnPresentationModePropertyChanged();
        }


        /// <summary>
        /// Gets or sets the PresentationMode.
        /// Default value: PlusMinus
        /// </summary>
        public GridViewToggleButtonPresentationMode PresentationMode
        {
            get { return (GridViewToggleButtonPresentationMode)GetValue(PresentationModeProperty); }
            set { SetValue(PresentationModeProperty, value); }
        }
 
        /// <summary>
        /// OnPresentationModePropertyChanged handler.
        /// </summary>
        private static void OnPresentationModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var toggleButton = (GridViewToggleButton)d;
            toggleButton.OnPresentationModePropertyChanged();
        }

        /// <summary>
        /// Evaluated on every read, so it reflects the current mode and template values.
        /// </summary>
        private ControlTemplate ActiveTemplate
        {
            get
            {
                // Arrow and any unlisted mode value both resolve to ArrowTemplate.
                switch (this.PresentationMode)
                {
                    case GridViewToggleButtonPresentationMode.PlusMinus:
                        return this.PlusMinusTemplate;
                    case GridViewToggleButtonPresentationMode.Arrow:
                    default:
                        return this.ArrowTemplate;
                }
            }
        }

        public GridViewToggleButton() : base()
        {}

        static GridViewToggleButton()
        {
            // Makes the default style lookup use this type instead of ToggleButton.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(GridViewToggleButton),
                new FrameworkPropertyMetadata(typeof(GridViewToggleButton)));
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // After base initialization, the type is also registered with StyleManager as the
            // default style key.
            StyleManager.SetDefaultStyleKey(this, typeof(GridViewToggleButton));
        }

        private void OnPresentationModePropertyChanged()
        {
            this.ApplyActiveTemplate();
        }

        private void ApplyActiveTemplate()
        {
            // A null active template leaves whatever Template is already set. For example,
            // PlusMinus mode with no PlusMinusTemplate keeps the current template.
            if (ActiveTemplate != null)
            {
                this.Template = this.ActiveTemplate;
                // Applies the new template immediately instead of waiting for a later layout pass.
                this.ApplyTemplate();
            }
        }

        /// <summary>
        /// Nothing is needed at the start of initialization; the work happens in EndInit.
        /// </summary>
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            // Runs once more after markup initialization, so the template matching the final mode
            // and template values is applied whatever order the properties were set in.
            this.ApplyActiveTemplate();
        }

        /// <summary>
        /// Returns <see cref="GridViewToggleButtonAutomationPeer"/> for <see cref="GridViewToggleButton"/>.
        /// </summary>
        /// <returns><see cref="GridViewToggleButtonAutomationPeer"/> for <see cref="GridViewToggleButton"/>.</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Disabled gives no peer, Basic gives the standard ToggleButton peer, and Advanced or
            // any other mode gives the grid-specific peer.
            switch (AutomationManager.AutomationMode)
            {
                case AutomationMode.Disabled:
                    {
                        return null;
                    }
                case AutomationMode.Basic:
                    {
                        return base.OnCreateAutomationPeer();
                    }
                case AutomationMode.Advanced:
                default:
                    {
                        return new GridViewToggleButtonAutomationPeer(this);
                    }
            }
        }
    }
}
