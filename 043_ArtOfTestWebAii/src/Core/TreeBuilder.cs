using System;
using System.Web;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Core
{
  /// <summary>
  /// This class is an alias for <see cref="HtmlTreeBuilder" /> class.
  /// <para>
  /// Note that this class is deprecated.  Please use <see cref="HtmlTreeBuilder" /> instead.
  /// </para>
  /// </summary>
  [Obsolete("Please use HtmlTreeBuilder instead of TreeBuilder")]
  public class TreeBuilder : HtmlTreeBuilder
 {
    /// <summary>
    /// Constructors are internal, so only this assembly can create this obsolete alias.
    /// </summary>
    internal TreeBuilder() : base() { }
    internal TreeBuilder(Browser ownerBrowser) : base(ownerBrowser) { } 
    
  } // End of Class TreeBuilder
}
