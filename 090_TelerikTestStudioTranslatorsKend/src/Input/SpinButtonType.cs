/*
 * Names one of a numeric input's two spin buttons, up or down; by declaration order Up is 0 and
 * Down is 1.
 */
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestStudio.Translators.KendoUI.Common;

namespace Telerik.TestStudio.Translators.KendoUI.Input
{
	public enum SpinButtonType
	{
		Up,

		Down
	}
}
