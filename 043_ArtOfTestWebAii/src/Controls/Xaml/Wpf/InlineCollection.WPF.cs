/*
 * Captures the inline contents of a WPF text element as serializable data. FromRealObject first
 * moves itself onto the application dispatcher thread, then copies each Run or Inline into
 * wrappers. The wrappers snapshot flow direction, font size, stretch, weight, style, family, and
 * solid foreground and background colours. Stretch and weight are kept as OpenType integers and
 * style as its name, each turned back into a WPF value on every read; family and brushes are
 * cached and rebuilt lazily. The collection is a plain IList<Inline> over _store.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    [DataContract]
    public class InlineCollection : ArtOfTest.WebAii.Silverlight.AutomationObject<InlineCollection>, IList<Inline>
    {
        /// <summary>
        /// Private, but DataContractSerializer honours DataMember on private fields, so the list is
        /// still serialized.
        /// </summary>
        [DataMember]
        private readonly List<Inline> _store = new List<Inline>();

        public override void FromRealObject(object obj)
        {
            // WPF objects may only be read on the thread that owns them. From another thread,
            // Invoke runs this same method synchronously on the application dispatcher, and the
            // early return stops the calling thread from reading the inlines itself.
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.Invoke(new System.Action<object>(FromRealObject), new object[] { obj });
                return;
            }

            _store.Clear();
            foreach (var inline in obj as System.Collections.IList)
            {
                // Run must be matched before Inline because Run derives from Inline; swapped, Runs
                // would lose their Text. Anything else in the list is skipped.
                if (inline is System.Windows.Documents.Run)
                    _store.Add(new Run((System.Windows.Documents.Run)inline));
                else
                    if (inline is System.Windows.Documents.Inline)
                    _store.Add(new Inline((System.Windows.Documents.Inline)inline));
            }
        }

        #region Collection Methods
        public void Add(Inline item) => _store.Add(item);

        public void Clear() => _store.Clear();

        public bool Contains(Inline item) => _store.Contains(item);

        public void CopyTo(Inline[] array, int arrayIndex) => _store.CopyTo(array, arrayIndex);

        public int Count => _store.Count;

        public bool IsReadOnly => false;

        public IEnumerator GetEnumerator() => _store.GetEnumerator();

        IEnumerator<Inline> IEnumerable<Inline>.GetEnumerator() => _store.GetEnumerator();

        public int IndexOf(Inline item) => _store.IndexOf(item);

        public void Insert(int index, Inline item) => _store.Insert(index, item);

        public bool Remove(Inline item) => _store.Remove(item);

        public void RemoveAt(int index) => _store.RemoveAt(index);

        public Inline this[int index]
        {
            get => _store[index];
            set => _store[index] = value;
        }

        /// <summary>
        /// The name is of IList of this file's Inline wrapper.
        /// </summary>
        public override string GetRealType()
        {
            return typeof(IList<Inline>).AssemblyQualifiedName;
        }

        #endregion;
    }

    [DataContract]
    public class Inline
    {
        /// <summary>
        /// Stretch and weight become OpenType numbers. For example, FontWeights.Bold becomes 700,
        /// and FromOpenTypeWeight(700) gives Bold back.
        /// </summary>
        public Inline(System.Windows.Documents.Inline inline)
        {
            this.FlowDirection = inline.FlowDirection;
            FontSize = inline.FontSize;
            _fontStretchOpenType = inline.FontStretch.ToOpenTypeStretch();
            _fontStyleSource = inline.FontStyle.ToString();
            _fontWeightOpenType = inline.FontWeight.ToOpenTypeWeight();
            _fontFamilySource = inline.FontFamily.Source;
            _fontFamily = inline.FontFamily;
            // Only solid brushes are kept, for foreground and background alike. Any other brush
            // leaves both fields null, so the getter returns null.
            if (inline.Foreground is System.Windows.Media.SolidColorBrush)
            {
                _foregroundColor = ((System.Windows.Media.SolidColorBrush)inline.Foreground).Color;
                _foreground = inline.Foreground;
            }
            if (inline.Background is System.Windows.Media.SolidColorBrush)
            {
                _backgroundColor = ((System.Windows.Media.SolidColorBrush)inline.Background).Color;
                _background = inline.Background;
            }
        }

        [DataMember]
        public System.Windows.FlowDirection FlowDirection { get; private set; }

        [DataMember]
        public double FontSize { get; private set; }

        /// <summary>
        /// A plain int serializes directly; FontStretch rebuilds the struct on each read.
        /// </summary>
        [DataMember]
        private int _fontStretchOpenType;
        public System.Windows.FontStretch FontStretch => System.Windows.FontStretch.FromOpenTypeStretch(_fontStretchOpenType);

        [DataMember]
        private int _fontWeightOpenType;
        public System.Windows.FontWeight FontWeight => System.Windows.FontWeight.FromOpenTypeWeight(_fontWeightOpenType);

        /// <summary>
        /// Kept as the ToString name and mapped back by this file's FontStyleFactory, which also
        /// knows Oblique.
        /// </summary>
        [DataMember]
        private string _fontStyleSource;
        public System.Windows.FontStyle FontStyle => FontStyleFactory.FromString(_fontStyleSource);

        [DataMember]
        private string _fontFamilySource;
        /// <summary>
        /// Not serialized; after deserialization the getter rebuilds it from _fontFamilySource.
        /// </summary>
        private System.Windows.Media.FontFamily _fontFamily;
        public System.Windows.Media.FontFamily FontFamily
        {
            get
            {
                if (_fontFamily == null && _fontFamilySource != null)
                {
                    _fontFamily = new System.Windows.Media.FontFamily(_fontFamilySource);
                }
                return _fontFamily;
            }
        }

        [DataMember]
        private System.Windows.Media.Color? _foregroundColor;
        private System.Windows.Media.Brush _foreground;
        public System.Windows.Media.Brush Foreground
        {
            get
            {
                if (_foreground == null && _foregroundColor != null)
                    _foreground = new System.Windows.Media.SolidColorBrush(_foregroundColor.Value);
                return _foreground;
            }
        }

        /// <summary>
        /// Same rule as the foreground: the nullable colour is serialized, and the brush is rebuilt
        /// and cached on first read.
        /// </summary>
        [DataMember]
        private System.Windows.Media.Color? _backgroundColor;
        private System.Windows.Media.Brush _background;
        public System.Windows.Media.Brush Background
        {
            get
            {
                if (_background == null && _backgroundColor != null)
                    _background = new System.Windows.Media.SolidColorBrush(_backgroundColor.Value);
                return _background;
            }
        }
    }

    [DataContract]
    public class Run : Inline
    {
        /// <summary>
        /// Adds only Text; the base constructor already captures flow direction.
        /// </summary>
        public Run(System.Windows.Documents.Run run )
            :base(run)
        {
            Text = run.Text;
        }

        [DataMember]
        public string Text { get; private set; }
    }

    public class FontStyleFactory
    {
        /// <summary>
        /// Recognises "Italic" and "Oblique"; null or any other name yields Normal.
        /// </summary>
        public static System.Windows.FontStyle FromString(string source)
        {
            switch (source)
            {
                case "Italic":
                    return System.Windows.FontStyles.Italic;
                case "Oblique":
                    return System.Windows.FontStyles.Oblique;
                default:
                    return System.Windows.FontStyles.Normal;
            }
        }
    }
};
