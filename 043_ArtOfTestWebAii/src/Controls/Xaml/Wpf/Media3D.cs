using System;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Automation class for System.Windows.Media.Media3D.Transform3D, the transform of a camera.
    /// </summary>
    [DataContract]
    public class Transform3D : AutomationObject<Transform3D>
    {
        public Transform3D()
        {
        }

        public override string GetRealType()
        {
            return "System.Windows.Media.Media3D.Transform3D, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }

    /// <summary>
    /// Automation class for System.Windows.Media.Media3D.Matrix3D, the view and projection
    /// matrices of a matrix camera.
    /// </summary>
    [DataContract]
    public class Matrix3D : AutomationObject<Matrix3D>
    {
        public static AutomationProperty IsIdentityProperty = new AutomationProperty("IsIdentity", typeof(bool));

        public Matrix3D()
        {
        }

        [DataMember]
        public bool IsIdentity
        {
            get { return (bool)GetProperty(IsIdentityProperty); }
            set { SetProperty(IsIdentityProperty, value); }
        }

        public override string GetRealType()
        {
            return "System.Windows.Media.Media3D.Matrix3D, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }

    /// <summary>
    /// The editing modes of an ink canvas, named as System.Windows.Controls.InkCanvasEditingMode.
    /// </summary>
    [DataContract]
    public enum InkCanvasEditingMode
    {
        [EnumMember]
        None,
        [EnumMember]
        Ink,
        [EnumMember]
        GestureOnly,
        [EnumMember]
        InkAndGesture,
        [EnumMember]
        Select,
        [EnumMember]
        EraseByPoint,
        [EnumMember]
        EraseByStroke,
    }
}
