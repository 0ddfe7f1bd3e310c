using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{    
    /// <summary>
    /// A group of panes. Ordinary and document panes are told apart by their xaml tag and cached in
    /// separate lists.
    /// </summary>
    public class RadPaneGroup : RadTabControl, IRadPaneGroup
    {
        private IList<IRadPane> panes;
        private IList<IRadDocumentPane> documentPanes;

        public RadPaneGroup()
            : base()
        { }

        /// <summary>
        /// Gets the pane header.
        /// </summary>
        public PaneHeader PaneHeader
        {
            get
            {
                return this.Find.ByType<PaneHeader>();
            }
        }

        public RadToggleButton HeaderCommandsButton
        {
            get
            {
                PaneHeader header = PaneHeader;
                return null == header ? null : header.HeaderCommandsButton;
            }
        }

        /// <summary>
        /// Returns the header title, or null if there is no pane header.
        /// </summary>        
        public string HeaderTitle
        {
            get
            {
                PaneHeader header = PaneHeader;
                return null == header ? null : header.Title;
            }
        }

        /// <summary>
        /// Get the panes hosted within the pane group.
        /// </summary>  
        public IList<IRadPane> Panes
        {
            // Only direct children of the tab strip panel whose tag is exactly "radpane" are
            // collected, so document panes are excluded here. The list is cached until
            // AssignReference.
            get
            {
                if (panes == null)
                {
                    panes = new List<IRadPane>();

                    FrameworkElement tabStripPanelPaneGroup = TabStripPanelPaneGroup;

                    if (null != tabStripPanelPaneGroup)
                    {
                        foreach (FrameworkElement pane in tabStripPanelPaneGroup.Children)
                        {
                            if(PaneXamlTag.Equals(pane.XamlTag))
                                panes.Add(pane.CastAs<RadPane>());
                        }
                    }
                }

                return panes;
            }
        }

        /// <summary>
        /// Same as Panes but for the "raddocumentpane" tag. The two lists never overlap because the
        /// tags differ.
        /// </summary>
        public IList<IRadDocumentPane> DocumentPanes
        {
            get
            {
                if (documentPanes == null)
                {
                    documentPanes = new List<IRadDocumentPane>();

                    FrameworkElement tabStripPanelPaneGroup = TabStripPanelPaneGroup;

                    if (null != tabStripPanelPaneGroup)
                    {
                        foreach (FrameworkElement pane in tabStripPanelPaneGroup.Children)
                        {
                            if (DocumentPaneXamlTag.Equals(pane.XamlTag))
                                documentPanes.Add(pane.CastAs<RadDocumentPane>());
                        }
                    }
                }

                return documentPanes;
            }
        }

        public RadGridResizer DockResizer
        {
            get
            {
                return this.Find.ByName<RadGridResizer>("DockResizer");
            }
        }

        protected FrameworkElement TabStripPanelPaneGroup
        {
            get
            {
                return this.Find.ByType("TabStripPanel");
            }
        }

        private string PaneXamlTag
        {
            get
            {
                return "radpane";
            }
        }

        private string DocumentPaneXamlTag
        {
            get
            {
                return "raddocumentpane";
            }
        }


        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            panes = null;
            documentPanes = null;
        }

        /// <summary>
        /// Closes the only pane in the pane group. The invokation of this method is equal to clicking the close button
        /// in the header and therefore if the pane is marked as not closable via its IsClosable property -- the invokation
        /// of this method will have no effect.
        /// </summary>        
        public void HeaderClose()
        {
            PaneHeader.Close();
            this.Refresh();
        }

        /// <summary>
        /// Pin or unpins the pane depending of its current visual status.  The invokation of this method is equal to clicking the pin button
        /// in the header and therefore if the pane is marked as not pinnable via its IsPinnable the invokation
        /// of this method will have no effect.
        /// </summary>        
        public void HeaderPin()
        {
            PaneHeader.TogglePin();
            this.Refresh();
        }

        public FrameworkElement ContentElement
        {
            get
            {
                FrameworkElement contentPresenter = Find.ByName("ContentElement");
                if (contentPresenter != null)
                    return contentPresenter;

                // Throws rather than returning null, so a missing content part surfaces at the
                // point of access.
                throw new ArgumentException("Cannot locate ContentPresenter with name ContentElement in RadPaneGroup");

            }
        }
    }
}
