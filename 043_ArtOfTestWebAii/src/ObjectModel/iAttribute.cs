using System;
using System.Xml.Serialization;
using System.Collections.Specialized;
using System.Xml;
using System.ComponentModel;
using System.Web;
using System.Collections.ObjectModel;

namespace ArtOfTest.WebAii.ObjectModel
{
   /// <summary>
   /// 
   /// Represents an element Attribute value with special behaviours to process the different attribute value types.
   /// 
   /// There are three types of attributes:
   ///     1:  Name/value attributes, Example [id='dummyId']
   ///     2:  Singular attributes, that do not require values. Example: [disabled]
   ///     3:  Event attributes like onclick, onchanged. Example: [onclick='onClick("first", "second");']
   /// 
   /// </summary>
   [Serializable]
   [XmlRoot]
   public class iAttribute : System.ComponentModel.INotifyPropertyChanged, ArtOfTest.Common.BackCompat.IiAttribute
   {
      private bool _isSingular = false;
      /// <summary>
      /// Binary deserialization does not run field initializers, so the non-serialized fields come
      /// back as default values. A deserialized Style attribute therefore has null Styles even
      /// though its type is kept.
      /// </summary>
      [NonSerialized]
      private NameValueCollection _styles = null;
      [NonSerialized]
      private char DoubleQuote = '"';
      [NonSerialized]
      private char SingleQuote = '\'';
      private string _name = string.Empty;
      private string _value = string.Empty;
      [NonSerialized]
      private string _rawValue = string.Empty;
      [NonSerialized]
      private Quote _beginQuote = Quote.Double;
      [NonSerialized]
      private Quote _endQuote = Quote.Double;
      private AttributeType _type = AttributeType.Other;

      /// <summary>
      /// Create an empty attribute
      /// </summary>
      public iAttribute()
      {
      }

      /// <summary>
      /// Creates a new iAttribute instance with the given name and value
      /// </summary>
      /// <param name="name"></param>
      /// <param name="value"></param>
      public iAttribute(string name, string value)
      {
         this._name = name;
         this._value = value;
         if (!string.IsNullOrEmpty(this._value))
         {
            // Classification runs only here, and only for a non-empty value. Setting Name or Value
            // later never reclassifies, so such an attribute stays Other, keeps Double quotes and
            // has null Styles.
            InitializeTypeObjects();
         }
      }

      /// <summary>
      /// Attribute Name [Read only]
      /// </summary>
      [XmlAttribute]
      [ReadOnly(true)]
      [NotifyParentProperty(true)]
      public string Name
      {
         get
         {
            return this._name;
         }

         set
         {
            this._name = value;
            OnPropertyChanged("Name");
         }
      }

      /// <summary>
      /// Attribute Value [Read only]
      /// </summary>
      [XmlAttribute]
      [ReadOnly(true)]
      [NotifyParentProperty(true)]
      public string Value
      {
         get
         {
            return this._value;
         }
         set
         {
            // XmlSerializer restores through this setter after the parameterless constructor, so
            // an attribute read from XML is always typed Other with null Styles.
            this._value = value;
            OnPropertyChanged("Value");
         }
      }

      /// <summary>
      /// [Read Only]
      /// Indicates if the attribute does not require a value otherwise it should have a value, 
      /// for example [disabled=disabled], if IsNonValue the value is ignored.
      /// </summary>
      [XmlIgnore]
      [NotifyParentProperty(true)]
      [Browsable(false)]
      public bool IsSingular
      {
         get
         {
            return this._isSingular;
         }
         set
         {
            this._isSingular = value;
            OnPropertyChanged("IsSingular");
         }
      }

      /// <summary>
      /// [Read Only] The Attribute Begin Quote.
      /// </summary>
      [XmlIgnore]
      [Browsable(false)]
      public Quote BeginQuote
      {
         get
         {
            return _beginQuote;
         }
         // Unlike Name and Value, the quote setters raise no PropertyChanged.
         set
         {
            this._beginQuote = value;
         }
      }

      /// <summary>
      /// [Read Only] The Attribute End Quote.
      /// </summary>
      [XmlIgnore]
      [Browsable(false)]
      public Quote EndQuote
      {
         get
         {
            return _endQuote;
         }
         set
         {
            this._endQuote = value;
         }
      }

      /// <summary>
      /// [Read Only] Type of this attribute
      /// </summary>
      [XmlIgnore]
      public AttributeType AttributeType
      {
         get
         {
            return _type;
         }
      }

      /// <summary>
      /// [Read Only] IF AttributeType = AttributeType.Style, this parameter will be non null and its key/value
      /// collection will contain each Style item key-value.
      /// 
      /// For example, if the value of the style attribute is: "style="background-color: #133511; color: red;";
      /// Then, the collection would include: ["background-color", "#133511"] ["color", "red"]
      /// </summary>
      [XmlIgnore]
      [Browsable(false)]
      public NameValueCollection Styles
      {
         get
         {
            return _styles;
         }
      }

      /// <summary>
      /// [Read Only] Raw value
      /// </summary>
      [XmlIgnore]
      public string RawValue
      {
         get { return this._rawValue; }
      }

      /// <summary>
      /// The HTML decoded value
      /// </summary>
      public string DecodedValue
      {
         get
         {
            // Decoded on every read from the current value. Nothing is cached.
            return HttpUtility.HtmlDecode(this._value);
         }
      }

      /// <summary>
      /// Initializes the type, quote and name/value pair objects
      /// </summary>
      private void InitializeTypeObjects()
      {
         // Indexing [0] relies on the caller's non-empty check. A one-character value sets only
         // the begin quote and keeps the defaults for everything else, including an empty
         // RawValue.
         this._beginQuote = GetQuoteType(this._value[0]);
         if (this._value.Length > 1)
         {
            this._endQuote = GetQuoteType(this._value[this._value.Length - 1]);

            // Determine the type and initialize data accordingly.
            if (this._name.Equals("style", StringComparison.OrdinalIgnoreCase))
            {
               this._type = AttributeType.Style;
               this._styles = new NameValueCollection();
            }
            else if (this._name.StartsWith("ON", StringComparison.OrdinalIgnoreCase) && this._name.Length != 2)
            {
               this._type = AttributeType.Event;
            }
            else
            {
               this._type = AttributeType.Other;
            }

            // RawValue is captured only for values of two or more characters.
            this._rawValue = this._value;

            if (this._type == AttributeType.Style)
            {
               PopulateStylesCollection();
            }
         }
      }

      //****************************************************
      private Quote GetQuoteType(char c)
      {
         if (c.Equals(DoubleQuote))
         {
            return Quote.Double;
         }
         else if (c.Equals(SingleQuote))
         {
            return Quote.Single;
         }
         else
         {
            return Quote.None;
         }
      }

      /// <summary>
      /// Splits on ';' into entries and on ':' into name and value, trimming both. Example: "color:
      /// red;width:10px" gives ["color","red"] and ["width","10px"]. An entry with more than one
      /// ':' keeps only the text before the first ':' as its name, with an empty value. Surrounding
      /// quote characters are not stripped. A repeated name is appended under the same key by
      /// NameValueCollection.
      /// </summary>
      private void PopulateStylesCollection()
      {
         // Split style string by ';'
         string[] declarations = this._value.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
         foreach (string declaration in declarations)
         {
            // See if it has a value
            string[] nv = declaration.Split(":".ToCharArray());

            if (nv.Length == 2)
            {
               _styles.Add(nv[0].Trim(), nv[1].Trim());
            }
            else if (nv[0] != null)
            {
               _styles.Add(nv[0].Trim(), "");
            }
         }
      }

      #region Overrides

      /// <summary>
      /// Over ridden
      /// </summary>
      /// <returns></returns>
      public override string ToString()
      {
         return string.Format("(Attribute name='{0}', value='{1}')", this._name, this.Value);
      }
      #endregion

      /// <summary>
      /// Compares the name and value of this attribute to the supplied attribute and returns true if the clients value is fully contained
      /// in this attributes value.
      /// </summary>
      /// <param name="partialAttributeToCompare"></param>
      /// <param name="comparison"></param>
      /// <returns></returns>
      public bool ContainsPartialAttributeValue(iAttribute partialAttributeToCompare, StringComparison comparison)
      {
         if (partialAttributeToCompare == null)
            return false;

         // The types must match as well as the names. An empty partial value matches any value,
         // because IndexOf returns 0 for an empty string.
         if (partialAttributeToCompare.AttributeType == AttributeType &&
            partialAttributeToCompare.Name.Equals(Name, comparison) &&
            this.Value.IndexOf(partialAttributeToCompare.Value, comparison) != -1)
            return true;

         return false;
      }

      /// <summary>
      /// Compares the name and value of the supplied attribute to this attribute. If matchQuotes is true
      /// then the cliets quote will also be taken into account in this comparison. In the case of an object,
      /// this matchQuotes parameter has no effect.
      /// </summary>
      /// <param name="obj"></param>
      /// <param name="comparison"></param>
      /// <param name="matchQuotes"></param>
      /// <returns></returns>
      public bool Equals(iAttribute obj, StringComparison comparison, bool matchQuotes)
      {
         if (obj == null)
            return false;

         if (obj.AttributeType == AttributeType
            && obj.Name.Equals(this.Name, comparison)
            && obj.Value.Equals(this.Value, comparison))
         {
            // Quote characters count only when requested. Otherwise 'x' and "x" are equal.
            if (matchQuotes)
            {
               if (obj.BeginQuote != this.BeginQuote || obj.EndQuote != this.EndQuote)
                  return false;
            }

            return true;
         }

         return false;
      }

      /// <summary>
      /// Internal method to help create an attribute list.
      /// </summary>
      /// <param name="nameValuePairs"></param>
      /// <returns></returns>
      public static Collection<iAttribute> GetAttributeList(params string[] nameValuePairs)
      {
         // Create master list of attributes
         System.Collections.ObjectModel.Collection<iAttribute> attributes
            = new System.Collections.ObjectModel.Collection<iAttribute>();

         // Populate master attribute list with the passed in nameValuePairs.
         if (nameValuePairs != null)
         {
            // Create HTMLAttribute objects from list
            foreach (string nameValuePair in nameValuePairs)
            {
               // A null entry throws here and is silently skipped, so the result may hold fewer
               // items than were passed.
               try
               {
                  // Splits at the first '=', so "a=b=c" gives name "a" and value "b=c". Entries
                  // with no '=' or starting with '=' are skipped. "id=" yields an attribute with
                  // an empty value, which is left unclassified.
                  int index = nameValuePair.IndexOf('=', 0);
                  if (index > 0)
                  {
                     iAttribute attribute = new iAttribute(nameValuePair.Substring(0, index),
                        nameValuePair.Substring(index + 1));
                     attributes.Add(attribute);
                  }
               }
               catch
               {
               }
            }
         }

         return attributes;
      }

      /// <summary>
      /// Internal method
      /// </summary>
      /// <param name="propertyName"></param>
      private void OnPropertyChanged(string propertyName)
      {
         if (PropertyChanged != null)
         {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
         }
      }

      /// <summary>
      /// Keeps subscribers out of binary serialization of the attribute.
      /// </summary>
      [field: NonSerialized]
      public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
   }
}
