using System;

namespace SynoNia.Xaml.Controls.PdfViewer
{
    /// <summary>
    /// Provides data for the ScaleFactorChanged event.
    /// </summary>
    public class ScaleFactorChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Both factors are fractions, where 1 means 100%. The toolbar multiplies by 100 before it
        /// shows one.
        /// </summary>
        private readonly double oldScaleFactor;
        private readonly double newScaleFactor;

        public ScaleFactorChangedEventArgs(double oldScaleFactor, double newScaleFactor)
        {
            this.oldScaleFactor = oldScaleFactor;
            this.newScaleFactor = newScaleFactor;
        }

        /// <summary>
        /// Gets the old scale factor.
        /// </summary>
        public double OldScaleFactor
        {
            get
            {
                return this.oldScaleFactor;
            }
        }

        /// <summary>
        /// Gets the new scale factor.
        /// </summary>
        public double NewScaleFactor
        {
            get
            {
                return this.newScaleFactor;
            }
        }
    }
}
