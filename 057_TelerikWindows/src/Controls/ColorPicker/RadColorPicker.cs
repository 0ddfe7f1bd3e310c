namespace Telerik.Windows.Controls
{
    using System.Windows.Controls;

    /// <summary>
    /// A colour picker: a button showing the selected colour that drops down a palette. A ribbon button
    /// group leaves a picker its own border. (Only the type is asked for by the code that builds here.)
    /// </summary>
    public class RadColorPicker : Control
    {
    }
}
