using System.Windows.Controls;

namespace ArtOfTest.Common.Surface
{
    interface ICustomUIApp : IMenuApplication
    {
        /// <summary>
        /// Creates and returns the app's UI. After this, the UI property may be non-null.
        /// </summary>
        UserControl Start();

        /// <summary>
        /// Gets the UI being displayed for this app. May be null if the UI has not been loaded.
        /// </summary>
        UserControl UI { get; }

        bool IsMenuVisable { get; set; }
        void Exit();
    }   
}
