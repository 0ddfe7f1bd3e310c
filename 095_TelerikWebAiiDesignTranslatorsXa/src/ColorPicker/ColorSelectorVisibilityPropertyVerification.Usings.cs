using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.CodeGeneration;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Design.Execution;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Design.Translators.Xaml.ColorPicker
{
}
