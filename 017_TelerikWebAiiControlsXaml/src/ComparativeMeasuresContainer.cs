/*
 * Wraps a comparative measures container for UI tests. It stores nothing and exposes the
 * ComparativeMeasure elements found under it.
 */
using System.Collections.Generic;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;


namespace Telerik.WebAii.Controls.Xaml{ 
	/// <summary>
	/// Represents a control that provides members for working with ComparativeMeasuresContainer.</summary>
	public class ComparativeMeasuresContainer : Control
	{
		#region General-Constructors
		
		#endregion

		#region Private Fields
		
		#endregion

		#region Public Properties

        public System.Collections.Generic.IList<ComparativeMeasure> ComparativeMeasures
        {
            get
            {
                // A new search runs on every access rather than returning a kept list, so the
                // result follows the current tree and repeated reads may differ.
                return Find.AllByType<ComparativeMeasure>();
            }
        }

        public override string XamlTag
		{
			get
			{
				return "comparativemeasurescontainer";
			}
		}
		#endregion
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
