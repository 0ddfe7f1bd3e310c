/*
 * Wraps one translator group as a leaf of the translator settings tree. It keeps the group's
 * enabled flag and the UserSettings list of disabled translator names in step. Each toggle fires
 * the active settings' translator-group event and a property notification. The parent group relays
 * that notification to recompute its own state.
 */
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.EventArguments;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;

namespace ArtOfTest.WebAii.Design.UI
{
    public class TranslatorGroupItemViewModel : TranslatorGroupBaseViewModel
    {
        readonly UserSettings userSettings;
        readonly ArtOfTest.Common.Design.Extensibility.TranslatorGroup translatorGroup;
        public TranslatorGroupItemViewModel(UserSettings userSettings, ArtOfTest.Common.Design.Extensibility.TranslatorGroup group)
        {
            this.userSettings = userSettings;
            translatorGroup = group;
        }

        public override ObservableCollection<TranslatorGroupBaseViewModel> Children
        {
            get
            {
                // Null marks this node as a leaf.
                return null;
            }
        }

        public override bool? Enabled
        {
            get
            {
                return translatorGroup.Enabled;
            }
            set
            {
                // value.Value throws on null, so callers, including a parent group forwarding its
                // own value, must pass true or false.
                translatorGroup.Enabled = value.Value;
                if (translatorGroup.Enabled)
                {
                    // Keeps DisabledTranslators free of duplicates: enabling removes the name if
                    // listed, and disabling adds it only if absent.
                    if (userSettings.DisabledTranslators.Contains(translatorGroup.Name))
                    {
                        userSettings.DisabledTranslators.Remove(translatorGroup.Name);
                    }                    
                }
                else if (!userSettings.DisabledTranslators.Contains(translatorGroup.Name))
                {
                    userSettings.DisabledTranslators.Add(translatorGroup.Name);
                }

                // Fired on every set, even when the value did not change.
                Orchestrator.Current.ActiveSettings.FireTranslatorGroupEnabledChanged(new TranslatorGroupEnabledChangedEventArgs(translatorGroup.Name));                
                OnPropertyChanged("Enabled");
            }
        }

        public ArtOfTest.Common.TechnologyType TechnologyType
        {
            get { return translatorGroup.TechnologyType; }
        }

        public ArtOfTest.Common.Design.Extensibility.TranslatorGroup TranslatorGroup
        {
            get
            {
                return translatorGroup;
            }
        }

        public override string Name
        {
            get { return translatorGroup.Name; }
        }

        public override object IdentifyIcon
        {
            get 
            {
                try
                {
                    // Converts the drawing image to a WPF bitmap by writing it as PNG to memory
                    // and rewinding so decoding starts at the beginning.
                    MemoryStream ms = new MemoryStream();
                    translatorGroup.IdentifyIcon.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    ms.Position = 0;

                    var bitmapImage = new BitmapImage();
                    bitmapImage.BeginInit();
                    // OnLoad decodes the whole stream during EndInit, so the bitmap no longer
                    // needs the stream afterwards.
                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    bitmapImage.StreamSource = ms;
                    bitmapImage.EndInit();

                    return bitmapImage;                    
                }
                catch
                {
                    // Any failure, such as a missing icon, gives no image instead of an exception.
                    return null;
                }
            }
        }

        public override bool ShowImage
        {
            get
            {
                return true;
            }
        }
    }
}
