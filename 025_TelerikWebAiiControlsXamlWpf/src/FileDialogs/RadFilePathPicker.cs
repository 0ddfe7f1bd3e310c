/*
 * Wraps the file path picker for automation. FilePath and IsReadOnly read and write automation
 * properties on the control. The two buttons are found by the names held in
 * RadFilePathPickerElementNames, and TypeText sends keystrokes through the User input helper.
 */
using System.Linq;



using ArtOfTest.WebAii.Core;

using ArtOfTest.WebAii.Controls.Xaml.Wpf;

using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.Wpf.FileDialogs
{
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// ShowDialogButton and ClearButton look up these names, so changing a value changes which
    /// element those properties find.
    /// </summary>
    internal class RadFilePathPickerElementNames
	{
		// Visual elements
		public const string ShowDialogButtonName = "ShowDialogButton";
		public const string ClearButtonName = "ClearButton";
	}

    public interface IRadFilePathPicker : IControl, ArtOfTest.Common.ITargetElement
    {
        /// <summary>
        /// RadButton that opens the File dialog for select file.
        /// </summary>
        RadButton ShowDialogButton{get;}
		
		/// <summary>.
		/// RadButton that clears the selected file.
		/// </summary>
		RadButton ClearButton{get;}
    }

    /// <summary>
    /// Represents the RadFilePathPicker control
    /// </summary>
    public class RadFilePathPicker : Control, IRadFilePathPicker
    {
        public RadFilePathPicker()
        {
        }
		
		/// <summary>
		/// Declared as a string automation property named FilePath; the FilePath property below
		/// both reads and writes through it.
		/// </summary>
		public static AutomationProperty filePathProperty = new AutomationProperty("FilePath", typeof(string));
		
        public bool IsReadOnly
        {
            // Both accessors go through isReadOnlyProperty, which is declared with type bool, and
            // the getter casts the result to bool.
            get { return (bool)this.GetProperty(isReadOnlyProperty); }
            set { this.SetProperty(isReadOnlyProperty, value);}
        }
		
		public static AutomationProperty isReadOnlyProperty = new AutomationProperty("IsReadOnly", typeof(bool));
		
		public string FilePath
        {
            get { return (string) this.GetProperty(filePathProperty); }
            set { this.SetProperty(filePathProperty, value);}
        }
		
		public Telerik.WebAii.Controls.Xaml.Wpf.RadButton ShowDialogButton
		{
			// The full namespace qualifies RadButton so that the return type matches the RadButton
			// declared on the interface.
			get { return this.Find.AllByName<Telerik.WebAii.Controls.Xaml.Wpf.RadButton>(RadFilePathPickerElementNames.ShowDialogButtonName).FirstOrDefault();}
		}
				
		public Telerik.WebAii.Controls.Xaml.Wpf.RadButton ClearButton
		{
			 get { return this.Find.AllByName<Telerik.WebAii.Controls.Xaml.Wpf.RadButton>(RadFilePathPickerElementNames.ClearButtonName).FirstOrDefault();}
		}
        
		#region Methods

        /// <summary>
        /// Types the text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="keyPressTime">The key press time.</param>
        public void TypeText(string text, int keyPressTime)
        {
            // Only forwards to TypeTextIntoInput, which passes the text and the per-key time to
            // User.TypeText with a fixed third argument of true.
            TypeTextIntoInput(text, keyPressTime);
        }

        private void TypeTextIntoInput(string text, int keyPressTime)
        {
            User.TypeText(text, keyPressTime, true);
        }
         
        #endregion
    }
}
