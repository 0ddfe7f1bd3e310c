using System.Drawing;

namespace Telerik.TestStudio.Scheduling.ClientMachine.Properties
{
    /// <summary>
    /// The client's resources (written from their callers): the icon of its notification-area entry.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// A 32 x 32 icon: a white clock face on blue.
        /// </summary>
        internal static Icon CMAppIcon
        {
            get
            {
                using (Bitmap bitmap = new Bitmap(32, 32))
                {
                    using (Graphics graphics = Graphics.FromImage(bitmap))
                    using (Pen hands = new Pen(Color.SteelBlue, 3))
                    {
                        graphics.Clear(Color.SteelBlue);
                        graphics.FillEllipse(Brushes.White, 3, 3, 26, 26);
                        graphics.DrawLine(hands, 16, 16, 16, 7);
                        graphics.DrawLine(hands, 16, 16, 23, 16);
                    }
                    return Icon.FromHandle(bitmap.GetHicon());
                }
            }
        }
    }
}
