/*
 * Fills a WPF panel with one bordered row per translator group. Each row shows the group's icon, a
 * checkbox bound to its Enabled state, and its name and version. Clicking a checkbox writes the
 * new state straight back to the group, which is found through the checkbox's Tag. The group named
 * "Html Intrinsic Translators" gets a disabled checkbox, so it cannot be switched off here.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using ArtOfTest.WebAii.Design.Extensibility;
using System.Drawing;
using System.Windows.Interop;

namespace ArtOfTest.WebAii.Design.UI.TranslatorConfiguration
{
    [global::System.CLSCompliant(false)]
    internal partial class TranslatorConfigurationUI : UserControl
    {
        public TranslatorConfigurationUI()
        {
            InitializeComponent();
        }

        public void Bind(List<TranslatorGroup> groups)
        {
            // Rows are appended and existing children are not cleared, so calling Bind twice lists
            // each group twice.
            foreach (TranslatorGroup group in groups)
            {
                StackPanel panel = new StackPanel();
                panel.Orientation = System.Windows.Controls.Orientation.Horizontal;

                System.Windows.Controls.Image image = new System.Windows.Controls.Image();
                image.Stretch = System.Windows.Media.Stretch.Uniform;
                image.Width = 20;
                image.Height = 20;
                // The cast requires each group's icon to be a Bitmap.
                image.Source = NativeMethods.GetBitmapSourceFromBitmap((Bitmap)group.IdentifyIcon, true);
                image.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                image.Margin = new Thickness(0, 0, 10, 0);

                panel.Children.Add(image);

                CheckBox box = new CheckBox();
                box.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                box.IsChecked = group.Enabled;
                box.Margin = new Thickness(0, 0, 10, 0);
                // Stores the group so check_Click can find it from the sender alone.
                box.Tag = group;

                // The name must match exactly and is case-sensitive.
                if (group.Name.Equals("Html Intrinsic Translators"))
                {
                    box.IsEnabled = false;
                }
                else
                {
                    box.Click += new RoutedEventHandler(check_Click);
                }

                panel.Children.Add(box);

                Label label = new Label();
                // For example, name "Sample" and version "2.1" give "Sample (Version:2.1)".
                label.Content = string.Format("{0} (Version:{1})", group.Name, group.Version);
                label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                panel.Children.Add(label);

                Border border = new Border();
                border.Padding = new Thickness(10);
                border.BorderBrush = System.Windows.Media.Brushes.WhiteSmoke;
                border.BorderThickness = new Thickness(1);
                border.Margin = new Thickness(5);
                border.CornerRadius = new CornerRadius(2);
                border.Child = panel;

                this.xTranslatorGroups.Children.Add(border);
            }
        }

        void check_Click(object sender, RoutedEventArgs e)
        {
            CheckBox box = (CheckBox)sender;
            TranslatorGroup group = (TranslatorGroup)box.Tag;
            // The checkbox is not three-state, so IsChecked always holds a value here.
            group.Enabled = box.IsChecked.Value;
        }
    }
}
