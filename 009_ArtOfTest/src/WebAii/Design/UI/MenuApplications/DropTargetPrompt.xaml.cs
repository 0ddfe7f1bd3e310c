/*
 * A user control that shows a background image with two overlay buttons, letting the user pick a
 * window or an element drop target. A click records the choice and raises DropTargetChanged. The
 * chosen button stays at opacity 100 while the other drops to the near-zero value. Pressing a
 * button shows it, and leaving hides it unless it is the current choice. As a standalone app,
 * LoadApplication resets both buttons and returns this instance, while Close only raises OnClose.
 */
namespace ArtOfTest.WebAii.Design.UI.MenuApplications
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using System.Windows.Media.Animation;
    using ArtOfTest.Common.Surface;

    using ArtOfTest.Common;

    internal partial class DropTargetPrompt : UserControl, IStandaloneApp
    {
        public event EventHandler<GenericEventArgs<DropTarget>> DropTargetChanged;
          
        /// <summary>
        /// Telling me when to close
        /// </summary>
        public event EventHandler OnClose;
               
        public DropTargetPrompt()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Holds the enum's default value until the first click sets it; both MouseLeave handlers
        /// compare against it to decide whether to hide their button.
        /// </summary>
        private DropTarget _currentDropTarget;      

        /// <summary>
        /// Resets both buttons so neither looks selected, though _currentDropTarget keeps its
        /// earlier value.
        /// </summary>
        public void Initialize(System.Windows.Media.Imaging.BitmapSource background)
        {
            this.backgroundImage.Source = background;
            this.windowButton.Opacity = .0000001d;
            this.elementButton.Opacity = .0000001d;
        }

        #region UI Events

        /// <summary>
        /// Stores the target before touching opacity, so later MouseLeave checks see the new
        /// choice. Any value other than Element takes the else branch and shows the window button.
        /// </summary>
        private void ChangeDropTarget(DropTarget newTarget)
        {
            _currentDropTarget = newTarget;
            if (newTarget == DropTarget.Element)
            {                
                this.windowButton.Opacity = .0000001d;
                this.elementButton.Opacity = 100d;
            }
            else
            {                
                this.windowButton.Opacity = 100d;
                this.elementButton.Opacity = .0000001d;                
            }
            OnDropTargetChanged(newTarget);
        }

        private void windowButton_MouseEnter(object sender, MouseEventArgs e)
        {
            
        }

        /// <summary>
        /// Hides the button after a press followed by leaving without release, but keeps it shown
        /// when Window is the current choice.
        /// </summary>
        private void windowButton_MouseLeave(object sender, MouseEventArgs e)
        {
            if (_currentDropTarget != DropTarget.Window)
            {                
                this.windowButton.Opacity = .0000001d;
            }
        }

        private void windowButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ChangeDropTarget(DropTarget.Window);
        }

        private void elementButton_MouseEnter(object sender, MouseEventArgs e)
        {
            
        }

        private void elementButton_MouseLeave(object sender, MouseEventArgs e)
        {
            if (_currentDropTarget != DropTarget.Element)
            {                
                this.elementButton.Opacity = .0000001d;
            }
        }

        private void elementButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ChangeDropTarget(DropTarget.Element);
        }

        /// <summary>
        /// Does nothing without subscribers, and fires even when the same target is picked again.
        /// </summary>
        protected void OnDropTargetChanged(DropTarget target)
        {
            if(DropTargetChanged != null)
            {
                DropTargetChanged(this, new GenericEventArgs<DropTarget>(target));
            }
        }

        /// <summary>
        /// Only shows the button; the choice is committed on release through ChangeDropTarget.
        /// </summary>
        private void elementButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.elementButton.Opacity = 100d;
        }

        private void windowButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.windowButton.Opacity = 100d;
        }

        #endregion

        #region IStandaloneApp

        /// <summary>
        /// Returns this same instance, so repeated loads share state, and _currentDropTarget is not
        /// reset.
        /// </summary>
        public UserControl LoadApplication()
        {
            windowButton.Opacity = .0000001d;
            elementButton.Opacity = .0000001d;
            return this;
        }

        /// <summary>
        /// Only raises OnClose; nothing here hides or disposes the control.
        /// </summary>
        public void Close()
        {
            if(OnClose != null)
            {
                OnClose(this, new EventArgs());
            }
        }

        #endregion
    }
}
