/*
 * Represents one entry of a media playlist. Its source, thumbnail and buffering time come from
 * automation properties, while its title and description come from a text grid located by position
 * in the element tree. Chapters are collected lazily from the first child of the item's
 * ItemsPresenter and cached until AssignReference clears them. Play clicks the button named
 * PlayButton.
 */
using System;
using System.Collections.Generic;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RadMediaItem : ContentControl
    {
        #region Public
        public RadMediaItem() { }
        public string Source
        {
            get
            {
                return (string)this.GetProperty(RadMediaItem.sourceProperty);
            }
        }

        public IList<RadMediaChapter> Chapters
        {
            get
            {
                if (this.mediaChapters == null)
                {
                    this.mediaChapters = new List<RadMediaChapter>();
                    ItemsPresenter itemsPresenter = this.Find.ByType<ItemsPresenter>();
                    // Chapters sit one level below the presenter, under its first child, so each
                    // child of that child becomes one RadMediaChapter.
                    foreach (FrameworkElement item in itemsPresenter.Children[0].Children)
                    {
                        this.mediaChapters.Add(item.As<RadMediaChapter>());
                    }
                }

                return this.mediaChapters;
            }   
        }

        public BitmapImage ImageSource
        {
            get
            {
                return (BitmapImage)this.GetProperty(RadMediaItem.imageSourceProperty);
            }
        }

        public string Title
        {
            get
            {
                return Helper.GetFirstText(this.TextHolder);
            }
        }

        /// <summary>
        /// Takes the second child of the text grid as the description TextBlock, while Title takes
        /// the first text found in the same grid.
        /// </summary>
        public string Description
        {
            get
            {
                return this.TextHolder.Children[1].As<TextBlock>().Text;
            }
        }

        /// <summary>
        /// Uses the WebAii TimeSpan type, not System.TimeSpan, which is also in scope through the
        /// System import, so the full name avoids ambiguity.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.TimeSpan BufferingTime
        {
            get
            {
                return (ArtOfTest.WebAii.Silverlight.UI.TimeSpan)this.GetProperty(RadMediaItem.bufferingTimeProperty);
            }
        }

        public override string XamlTag
        {
            get
            {
                return Mappings.Get("radmediaitem");
            }
        }

        private Button PlayButton
        {
            get
            {
                return this.Find.ByName<Button>("PlayButton");
            }
        }

        /// <summary>
        /// Picks the second Grid found under the item and then that grid's sixth child, so the
        /// result depends on the element order of the control's template.
        /// </summary>
        private Grid TextHolder
        {
            get
            {
                Grid parent = this.Find.AllByType< Grid>()[1];
                return parent.Children[5].As<Grid>();
            }
        }

        public override void InitializeMappings(MappingsCollection mappings)
        {
            mappings.Add("radmediaitem", "radmediaitem");
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            this.mediaChapters = null;
        }

        public void Play()
        {
            PlayButton.User.Click();
        }
        #endregion 

        #region Private
        IList<RadMediaChapter> mediaChapters;
        static AutomationProperty sourceProperty = new AutomationProperty("Source", typeof(string));
        static AutomationProperty imageSourceProperty = new AutomationProperty("ImageSource", typeof(BitmapImage));
        static AutomationProperty bufferingTimeProperty = new AutomationProperty("BufferingTime", typeof(ArtOfTest.WebAii.Silverlight.UI.TimeSpan));
        #endregion
    }
}
