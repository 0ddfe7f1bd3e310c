/*
 * Groups the Kendo tab and tab strip translators under one tab strip icon. LoadLocators registers
 * the tab translator first, then the strip translator.
 */
using ArtOfTest.Common.Design.Extensibility;
using System.Drawing;

namespace Telerik.TestStudio.Translators.KendoUI.TabStrip
{
     public class KendoUITabStripTranslatorGroup : Telerik.TestStudio.Translators.KendoUI.Common.KendoUITranslatorGroup
  {
    public override System.Drawing.Image IdentifyIcon
    {
      get
      {
          // The icon comes from the assembly's TabStrip resource.
          return Telerik.TestStudio.Translators.KendoUI.Properties.Resources.TabStrip;
      }
    }

    public override void LoadLocators()
    {
      Translators.Add(new KendoUITabTranslator());
      Translators.Add(new KendoUITabStripTranslator());
    }
  }
}
