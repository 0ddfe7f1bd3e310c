/*
 * Event data naming which animation operation has finished.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Telerik.Windows.Controls.RadialMenu
{
    internal class AnimationCompleteEventArgs : EventArgs
    {
        public AnimationOperation Action { get; set; }
    }
}
