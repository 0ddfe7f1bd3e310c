/*
 * Switches on ScrollingSettingsBehavior for a virtualizing panel and gives it fixed values: area
 * padding 200, step 24 and step time 0.05 seconds, all taken from the static fields below.
 */
using System;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    internal class AutoScrollBehaviorInitializer
    {
        /// <summary>
        /// Initializes an extended virtualization panel for support of the VirtualizingPanelScrollingBehavior.
        /// </summary>
        /// <param name="panel">The panel to extend</param>
        public static void InitializeAutoScrollBehavior(VirtualizingPanel panel)
        {
            ScrollingSettingsBehavior.SetIsEnabled(panel, true);
            // The single-value Thickness puts 200 on all four sides.
            ScrollingSettingsBehavior.SetScrollAreaPadding(panel, new System.Windows.Thickness(AutoScrollAreaPadding));
            ScrollingSettingsBehavior.SetScrollStep(panel, AutoScrollStep);
            ScrollingSettingsBehavior.SetScrollStepTime(panel, autoScrollTimerInterval);
        }

        /// <summary>
        /// 0.05 seconds equals 50 milliseconds per scroll step.
        /// </summary>
        private static readonly TimeSpan autoScrollTimerInterval = TimeSpan.FromSeconds(0.05);

        private const double AutoScrollAreaPadding = 200;
        private const double AutoScrollStep = 24;
    }
}
