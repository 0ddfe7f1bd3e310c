/*
 * Holds four shared vertical coordinates, in VisualRoot space, that key tips snap their Y to.
 * Small buttons use LineA, LineB or LineC by row; large buttons and galleries use LineC; groups
 * use LineD.
 */
namespace Telerik.Windows.Controls.RibbonView.KeyTips
{
    using System.Windows;

    /// <summary>
    /// KeyTipsLineInfo class.
    /// </summary>
    internal class KeyTipsLineInfo
    {
        public double LineA
        {
            get;
            set;
        }

        public double LineB
        {
            get;
            set;
        }

        public double LineC
        {
            get;
            set;
        }

        public double LineD
        {
            get;
            set;
        }
    }
}
