/*
 * Shows a window caption made of a Title and an ApplicationName. DividerVisibility is derived from
 * them: a shared change callback makes it Visible only when both strings are non-empty. ToString
 * builds the caption text from the same rule. An optional template Rectangle can be shown or
 * hidden by internal callers; those calls do nothing until the template has provided the
 * rectangle.
 */
using System;
using Telerik.Windows;
using Telerik.Windows.Automation.Peers;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace Telerik.Windows.Controls.RibbonView.Primitives
{
    public class WindowTitle : Control
    {
        /// <summary>
        /// Changing this runs OnPropertyChanged, which recomputes DividerVisibility.
        /// </summary>
        public static readonly DependencyProperty ApplicationNameProperty = DependencyProperty.Register("ApplicationName", typeof(string), typeof(WindowTitle), new PropertyMetadata(new PropertyChangedCallback(OnPropertyChanged)));
        /// <summary>
        /// Defaults to true; nothing in this class reads it.
        /// </summary>
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register("IsActive", typeof(bool), typeof(WindowTitle), new PropertyMetadata(true));
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(WindowTitle), new PropertyMetadata(new PropertyChangedCallback(OnPropertyChanged)));
        /// <summary>
        /// Collapsed by default, which matches the starting state in which Title and
        /// ApplicationName are both null.
        /// </summary>
        public static readonly DependencyProperty DividerVisibilityProperty = DependencyProperty.Register("DividerVisibility", typeof(Visibility), typeof(WindowTitle), new PropertyMetadata(Visibility.Collapsed));

        private Rectangle aeroThemeDecorator;

        public WindowTitle()
        {
            TelerikLicense.Verify(this);
        }

        public string ApplicationName
        {
            get
            {
                return (string)GetValue(ApplicationNameProperty);
            }
            set
            {
                this.SetValue(ApplicationNameProperty, value);
            }
        }

        public bool IsActive
        {
            get
            {
                return (bool)GetValue(IsActiveProperty);
            }
            set
            {
                this.SetValue(IsActiveProperty, value);
            }
        }

        public string Title
        {
            get
            {
                return (string)GetValue(TitleProperty);
            }
            set
            {
                this.SetValue(TitleProperty, value);
            }
        }

        public Visibility DividerVisibility
        {
            get
            {
                return (Visibility)GetValue(DividerVisibilityProperty);
            }
            set
            {
                this.SetValue(DividerVisibilityProperty, value);
            }
        }

        /// <summary>
        /// Any value set on DividerVisibility by hand is overwritten on the next Title or
        /// ApplicationName change. For example, Title "Report" with an empty ApplicationName gives
        /// Collapsed.
        /// </summary>
        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            WindowTitle windowTitle = d as WindowTitle;
            if (windowTitle != null)
            {
                windowTitle.DividerVisibility = string.IsNullOrEmpty(windowTitle.Title) || string.IsNullOrEmpty(windowTitle.ApplicationName) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Stays null if the template has no Rectangle named "AeroThemeDecorator".
            this.aeroThemeDecorator = this.GetTemplateChild("AeroThemeDecorator") as Rectangle;
        }

        /// <summary>
        /// Title "Doc1" and ApplicationName "Editor" give "Doc1 - Editor". With an empty Title the
        /// result is ApplicationName, which may be null; otherwise it is Title alone.
        /// </summary>
        public override string ToString()
        {
            if (this.DividerVisibility == Visibility.Visible)
            {
                return this.Title + " - " + this.ApplicationName;
            }
            else
            {
                if (string.IsNullOrEmpty(this.Title))
                {
                    return this.ApplicationName;
                }
                else
                {
                    return this.Title;
                }
            }
        }

        internal void EnableAeroThemeGlassOnDecorator()
        {
            // Does nothing before OnApplyTemplate or when the template lacks the rectangle.
            if (this.aeroThemeDecorator != null)
            {
                this.aeroThemeDecorator.Visibility = Visibility.Visible;
            }
        }

        internal void DisableAeroThemeGlassOnDecorator()
        {
            if (this.aeroThemeDecorator != null)
            {
                this.aeroThemeDecorator.Visibility = Visibility.Collapsed;
            }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Lets StyleManager find this control's default style by its own type.
            StyleManager.SetDefaultStyleKey(this, typeof(WindowTitle));
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Disabled mode exposes no peer, Basic mode uses the base peer, and any other mode
            // uses WindowTitleAutomationPeer.
            if (AutomationManager.AutomationMode == AutomationMode.Disabled)
            {
                return null;
            }

            if (AutomationManager.AutomationMode == AutomationMode.Basic)
            {
                return base.OnCreateAutomationPeer();
            }

            return new WindowTitleAutomationPeer(this);
        }
    }
}
