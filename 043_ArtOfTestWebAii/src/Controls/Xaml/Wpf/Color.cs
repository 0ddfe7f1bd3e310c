/*
 * Represents a color for automation as four byte channels, A, R, G and B, each stored through its
 * own AutomationProperty. The Sc properties give a 0 to 1 float view over the same stored bytes:
 * reading divides by 255, and writing clamps and then scales by 255. Only the byte properties
 * carry DataMember, so data contract serialization covers the four bytes and not the float views.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Wpf;
using ArtOfTest.WebAii.Silverlight;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    [DataContract]
    public class Color : AutomationObject<Color>, IColor
    {
        /// <summary>
        /// These four descriptors back both views; ScA and A, for example, read and write the same
        /// AProperty value.
        /// </summary>
        public static AutomationProperty AProperty = new AutomationProperty("A", typeof(byte));
        public static AutomationProperty RProperty = new AutomationProperty("R", typeof(byte));
        public static AutomationProperty GProperty = new AutomationProperty("G", typeof(byte));
        public static AutomationProperty BProperty = new AutomationProperty("B", typeof(byte));

        public virtual float ScA
        {
            get
            {
                // Example: a stored alpha of 51 reads as 51 / 255f = 0.2.
                return (byte)GetProperty(AProperty) / 255f;
            }
            set
            {
                // Values below 0 clamp to 0 and values above 1 clamp to 255; in between, the byte
                // cast truncates, so 0.5 gives 127.5 and stores 127.
                if (value < 0)
                {
                    SetProperty(AProperty, 0);
                }
                else if (value > 1)
                {
                    SetProperty(AProperty, 255);
                }
                else
                {
                    SetProperty(AProperty, (byte)(value* 255));
                }
            }
        }
        
        /// <summary>
        /// Same scaling and clamping as ScA, applied to the red channel.
        /// </summary>
        public virtual float ScR
        {
            get
            {
                return (byte)GetProperty(RProperty) / 255f;
            }
            set
            {
                if (value < 0)
                {
                    SetProperty(RProperty, 0);
                }
                else if (value > 1)
                {
                    SetProperty(RProperty, 255);
                }
                else
                {
                    SetProperty(RProperty, (byte)(value * 255));
                }
            }
        }
        
        /// <summary>
        /// Same scaling and clamping as ScA, applied to the green channel.
        /// </summary>
        public virtual float ScG
        {
            get
            {
                return (byte)GetProperty(GProperty) / 255f;
            }
            set
            {
                if (value < 0)
                {
                    SetProperty(GProperty, 0);
                }
                else if (value > 1)
                {
                    SetProperty(GProperty, 255);
                }
                else
                {
                    SetProperty(GProperty, (byte)(value* 255));
                }
            }
        }
        /// <summary>
        /// Same scaling and clamping as ScA, applied to the blue channel.
        /// </summary>
        public virtual float ScB
        {
            get
            {
                return (byte)GetProperty(BProperty) / 255f;
            }
            set
            {
                if (value < 0)
                {
                    SetProperty(BProperty, 0);
                }
                else if (value > 1)
                {
                    SetProperty(BProperty, 255);
                }
                else
                {
                    SetProperty(BProperty, (byte)(value* 255));
                }
            }
        }

        #region [ Properties ]
        /// <summary>
        /// Direct byte access to the channel that ScA scales; setting A to 255 makes ScA read 1.
        /// </summary>
        [DataMember]
        public virtual byte A
        {
            get
            {
                return (byte)GetProperty(AProperty);
            }
            set
            {
                SetProperty(AProperty, value);
            }
        }
        [DataMember]
        public virtual byte R
        {
            get
            {
                return (byte)GetProperty(RProperty);
            }
            set
            {
                SetProperty(RProperty, value);
            }
        }
        [DataMember]
        public virtual byte G
        {
            get
            {
                return (byte)GetProperty(GProperty);
            }
            set
            {
                SetProperty(GProperty, value);
            }
        }
        [DataMember]
        public virtual byte B
        {
            get
            {
                return (byte)GetProperty(BProperty);
            }
            set
            {
                SetProperty(BProperty, value);
            }
        }
        #endregion

        /// <summary>
        /// Returns the assembly-qualified name of the WPF media Color type.
        /// </summary>
        public override string GetRealType()
        {
            return "System.Windows.Media.Color, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
