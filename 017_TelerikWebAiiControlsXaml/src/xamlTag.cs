namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// The XAML tag names of the controls (lower case, as the elements' XamlTag reads them) that the
    /// design-time translators and steps name by value (xamlTag.radclock.ToString() is "radclock").
    /// </summary>
    public enum xamlTag
    {
        radclock,
        radcomboboxitem,
        raddatepicker,
        radmaskedtextbox,
        radnumericupdown,
        radtimepicker,
        radupload,
        raduploaditem
    }
}
