/*
 * Implements an INCLUDEPICTURE field that shows an image named by a URI held in a FieldProperty,
 * read from the field argument and written back as it. For the result, it first raises the
 * stream-resolving event so a handler can supply the image stream. The event goes to the main
 * document, or to the field's own document when there is no main document. If no stream comes
 * back, it builds an image from the URI itself, and if that fails it shows error text.
 */
using System;
using Telerik.Windows.Documents.Model.Fields;
using Telerik.Windows.Documents.Model.Fields.CodeExpressions;

namespace Telerik.Windows.Documents.Model
{
	public class IncludePictureField : CodeBasedField
	{
		private static readonly string InvalidImageError = "Cannot display the image!";

		public static readonly string FieldType = "INCLUDEPICTURE";

		public static readonly FieldPropertyDefinition ImageUriProperty = new FieldPropertyDefinition("ImageUri");

		private readonly FieldProperty imageUri;

		public override string FieldTypeName
		{
			get
			{
				return FieldType;
			}
		}

		[XamlSerializable("")]
		public string ImageUri
		{
			get
			{
				return this.imageUri.GetValue();
			}
			set
			{
				if (this.imageUri.IsNestedField || this.imageUri.GetValue() != value)
				{
					this.imageUri.SetValue(value);
					this.InvalidateCode();
				}
			}
		}

		public IncludePictureField()
		{
			this.imageUri = new FieldProperty(this, IncludePictureField.ImageUriProperty);
		}

		protected override void CopyPropertiesFromCodeExpression(FieldCodeExpression fieldCodeExpression)
		{
			this.imageUri.SetValue(fieldCodeExpression.FieldArgumentNode);
		}

		protected override void BuildCodeOverride()
		{
			base.CodeBuilder.SetFieldArgument(this.imageUri);
		}

		public override void CopyPropertiesFrom(Field fromField)
		{
			base.CopyPropertiesFrom(fromField);
			IncludePictureField includePictureField = (IncludePictureField)fromField;
			this.imageUri.CopyPropertiesFrom(includePictureField.imageUri);
		}

		protected override DocumentFragment GetResultFragment()
		{
			ImageInline imageInline = null;
			if (!string.IsNullOrEmpty(this.ImageUri))
			{
				Uri resolvingUri;
				// Both relative and absolute URIs are accepted; without a document the event step
				// is skipped entirely.
				if (base.Document != null && Uri.TryCreate(this.ImageUri, UriKind.RelativeOrAbsolute, out resolvingUri))
				{
					StreamFromUriResolvingEventArgs arg = new StreamFromUriResolvingEventArgs(resolvingUri);
					if (base.Document.MainDocument != null)
					{
						base.Document.MainDocument.OnStreamFromUriResolving(arg);
					}
					else
					{
						base.Document.OnStreamFromUriResolving(arg);
					}
					if (arg.Stream != null)
					{
						imageInline = new ImageInline(arg.Stream);
					}
				}
				Uri imageUri;
				// Reached when no handler supplied a stream or when there is no document.
				if (imageInline == null && Uri.TryCreate(this.ImageUri, UriKind.RelativeOrAbsolute, out imageUri))
				{
					imageInline = new ImageInline(imageUri);
				}
			}
			// An empty or null URI, or one that Uri.TryCreate rejects, ends here with the error
			// text.
			if (imageInline == null)
			{
				return this.CreateFragmentFromText(IncludePictureField.InvalidImageError);
			}
			return DocumentFragment.CreateFromInline(imageInline);
		}

		public override Field CreateInstance()
		{
			return new IncludePictureField();
		}
	}
}
