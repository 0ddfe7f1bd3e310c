/*
 * Mirrors the inline contents of a Silverlight text element as serializable data.
 * InlineCollection.FromRealObject walks a live list of System.Windows.Documents inlines and copies
 * each Run or Inline into the wrapper classes below. Those wrappers read font size, stretch,
 * style, weight, family and solid foreground colour once, in their constructors. Stretch, style
 * and weight are kept as ToString names and turned back by the factory classes, while family and
 * brush are cached and rebuilt lazily from the serialized name and colour.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;

namespace ArtOfTest.WebAii.Controls.Xaml.Silverlight
{
    [DataContract]
    public class InlineCollection : ArtOfTest.WebAii.Silverlight.AutomationObject<InlineCollection>, IList<Inline>
    {
        /// <summary>
        /// The single backing list for every IList member below. The field is readonly, so the
        /// reference never changes, but FromRealObject replaces its contents.
        /// </summary>
        [DataMember, EditorBrowsable(EditorBrowsableState.Never)]
        public readonly List<Inline> Store = new List<Inline>();

        /// <summary>
        /// Clears first rather than appending, so calling it twice on the same real list leaves one
        /// copy of each inline. The argument is read as a non-generic IList of live inline objects.
        /// </summary>
        public override void FromRealObject(object obj)
        {
            Store.Clear();
            foreach (var o in obj as System.Collections.IList)
            {
                // Run is tested first because Run derives from Inline; with the order swapped,
                // every Run would match the Inline branch and lose its Text and FlowDirection.
                // Items of any other type are skipped, so Count can be smaller than the source
                // list's count.
                if (o is System.Windows.Documents.Run)
                    Store.Add(new Run((System.Windows.Documents.Run)o));
                else if (o is System.Windows.Documents.Inline)
                    Store.Add(new Inline((System.Windows.Documents.Inline)o));
            }
        }

        #region Collection Methods
        public void Add(Inline item) => Store.Add(item);

        public void Clear() => Store.Clear();

        public bool Contains(Inline item) => Store.Contains(item);

        public void CopyTo(Inline[] array, int arrayIndex) => Store.CopyTo(array, arrayIndex);

        public int Count => Store.Count;

        public bool IsReadOnly => false;

        /// <summary>
        /// A foreach over a variable typed InlineCollection binds to this public non-generic
        /// method, so its items come out as object unless the loop variable is declared as Inline.
        /// </summary>
        public IEnumerator GetEnumerator() => Store.GetEnumerator();

        IEnumerator<Inline> IEnumerable<Inline>.GetEnumerator() => Store.GetEnumerator();

        public int IndexOf(Inline item) => Store.IndexOf(item);

        public void Insert(int index, Inline item) => Store.Insert(index, item);

        public bool Remove(Inline item) => Store.Remove(item);

        public void RemoveAt(int index) => Store.RemoveAt(index);

        public Inline this[int index]
        {
            get => Store[index];
            set => Store[index] = value;
        }

        /// <summary>
        /// Inside this namespace the simple name Inline binds to the local wrapper class, so this
        /// is the name of IList of that wrapper, not of System.Windows.Documents.Inline.
        /// </summary>
        public override string GetRealType()
        {
            return typeof(IList<Inline>).AssemblyQualifiedName;
        }
        #endregion;
    }

    /// <summary>
    /// KnownType lets a Run held where an Inline is declared, as in Store, be written and read back
    /// by DataContractSerializer as a Run.
    /// </summary>
    [DataContract, KnownType(typeof(Run))]
    public class Inline
    {
        /// <summary>
        /// Takes a snapshot, so later changes to the real inline are not seen.
        /// </summary>
        public Inline(System.Windows.Documents.Inline inline)
        {
            FontSize = inline.FontSize;
            _fontStretchSource = inline.FontStretch.ToString();
            _fontStyleSource = inline.FontStyle.ToString();
            _fontWeightSource = inline.FontWeight.ToString();
            _fontFamilySource = inline.FontFamily.Source;
            _fontFamily = inline.FontFamily;
            // Only a SolidColorBrush has a single colour to keep. For any other brush, or none,
            // both fields stay null and Foreground returns null.
            if (inline.Foreground is System.Windows.Media.SolidColorBrush)
            {
                _foregroundColor = ((System.Windows.Media.SolidColorBrush)inline.Foreground).Color;
                _foreground = inline.Foreground;
            }            
        }

       

        [DataMember]
        public double FontSize { get; private set; }

        [EditorBrowsable(EditorBrowsableState.Never), DataMember]
        public string _fontStretchSource;
        /// <summary>
        /// Recomputed on every read from the stored name; for example "Condensed" yields
        /// FontStretches.Condensed, while null or an unlisted name yields Normal.
        /// </summary>
        public System.Windows.FontStretch FontStretch => FontStretchFactory.FromString(_fontStretchSource);

        [EditorBrowsable(EditorBrowsableState.Never), DataMember]
        public string _fontWeightSource;
        public System.Windows.FontWeight FontWeight => FontWeightFactory.FromString(_fontWeightSource);


        [EditorBrowsable(EditorBrowsableState.Never), DataMember]
        public string _fontStyleSource;
        public System.Windows.FontStyle FontStyle => FontStyleFactory.FromString(_fontStyleSource);

        [EditorBrowsable(EditorBrowsableState.Never), DataMember]
        public string _fontFamilySource;
        /// <summary>
        /// Not a DataMember, so after deserialization it starts null and the getter rebuilds it
        /// from _fontFamilySource on first read.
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

        [EditorBrowsable(EditorBrowsableState.Never), DataMember]
        public System.Windows.Media.Color? _foregroundColor;
        private System.Windows.Media.Brush _foreground;
        public System.Windows.Media.Brush Foreground
        {
            get
            {
                // The brush is built once and cached. A null colour keeps returning null.
                if (_foreground == null && _foregroundColor != null)
                    _foreground = new System.Windows.Media.SolidColorBrush(_foregroundColor.Value);
                return _foreground;
            }
        }
    }

    [DataContract]
    public class Run : Inline
    {
        public Run(System.Windows.Documents.Run run )
            :base(run)
        {
            FlowDirection = run.FlowDirection;
            Text = run.Text;
        }
        [DataMember]
        public System.Windows.FlowDirection FlowDirection { get; private set; }

        [DataMember]
        public string Text { get; private set; }
    }

    public class FontWeightFactory
    {
        /// <summary>
        /// "SemiBold" gives FontWeights.SemiBold. Null or any name not listed, including "Normal",
        /// reaches the default and yields Normal.
        /// </summary>
        public static System.Windows.FontWeight FromString(string source)
        {
            switch (source)
            {
                case "Black":
                    return System.Windows.FontWeights.Black;
                case "Bold":
                    return System.Windows.FontWeights.Bold;
                case "ExtraBlack":
                    return System.Windows.FontWeights.ExtraBlack;
                case "ExtraBold":
                    return System.Windows.FontWeights.ExtraBold;
                case "ExtraLight":
                    return System.Windows.FontWeights.ExtraLight;
                case "Light":
                    return System.Windows.FontWeights.Light;
                case "Medium":
                    return System.Windows.FontWeights.Medium;
                case "SemiBold":
                    return System.Windows.FontWeights.SemiBold;
                case "Thin":
                    return System.Windows.FontWeights.Thin;
                default:
                    return System.Windows.FontWeights.Normal;
            }
        }
    }

    public class FontStyleFactory
    {
        /// <summary>
        /// Only "Italic" is recognised; null or any other name yields Normal.
        /// </summary>
        public static System.Windows.FontStyle FromString(string source)
        {
            switch (source)
            {
                case "Italic":
                    return System.Windows.FontStyles.Italic;
                default:
                    return System.Windows.FontStyles.Normal;
            }
        }
    }

    public class FontStretchFactory
    {
        public static System.Windows.FontStretch FromString(string source)
        {
            switch (source)
            {
                case "Condensed":
                    return System.Windows.FontStretches.Condensed;
                case "Expanded":
                    return System.Windows.FontStretches.Expanded;
                case "ExtraCondensed":
                    return System.Windows.FontStretches.ExtraCondensed;
                case "ExtraExpanded":
                    return System.Windows.FontStretches.ExtraExpanded;
                case "SemiCondensed":
                    return System.Windows.FontStretches.SemiCondensed;
                case "SemiExpanded":
                    return System.Windows.FontStretches.SemiExpanded;
                case "UltraCondensed":
                    return System.Windows.FontStretches.UltraCondensed;
                case "UltraExpanded":
                    return System.Windows.FontStretches.UltraExpanded;
                default:
                    return System.Windows.FontStretches.Normal;
            }
        }
    }
};
