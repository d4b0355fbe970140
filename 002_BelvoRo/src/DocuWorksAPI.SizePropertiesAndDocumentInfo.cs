/*
 * Wraps DocuWorks values (page sizes, paper orientation, bitmap annotation DPI handling, document
 * handles, open modes, document and page info) in property objects that convert between raw
 * numbers or enum members and English or Japanese text. PropertyWidth and PropertyHeight hold no
 * number of their own: they compute it from two edge objects and write back by moving the far
 * edge. The enum wrappers send every input through Any, which tries the Japanese name first and
 * then the English one, and raises DocuWorksException for anything else. The info classes keep one
 * property object per field, and their copy constructors build new objects from the source's
 * values, passing the source's document type to the binder fields.
 */
using System;
using System.Collections.Generic;

namespace BelvoRo
{
	public static partial class DocuWorksAPI
	{
		public partial class PropertyFoundRectStatus
		{
			/// <summary>
			/// Turns the text into a status through the string constructor and tests it with
			/// Enum.HasFlag. Any parse failure gives false instead of an exception. A parsed value
			/// of zero always gives true, because HasFlag(0) holds for every value.
			/// </summary>
			public bool HasFlag(string value)
			{
				try
				{
					return Value.HasFlag(new PropertyFoundRectStatus(value).Value);
				}
				catch
				{
				}

				return false;
			}
		}
	}
}

namespace BelvoRo
{
	public static partial class DocuWorksAPI
	{
		public class PropertyWidth : PropertyInt
		{
			/// <summary>
			/// Edge objects the width is derived from. Objects passed to the second constructor are
			/// held by reference, so setting Value here also changes the right edge the caller
			/// holds.
			/// </summary>
			private PropertyInt mLeft;
			private PropertyInt mRight;

			/// <summary>
			/// Builds private edge objects with the same exponent, so this width is independent of
			/// any other object.
			/// </summary>
			public PropertyWidth( double exponent = 0.0 )
				: base( exponent )
			{
				mLeft = new PropertyInt( exponent );
				mRight = new PropertyInt( exponent );
			}

			public PropertyWidth( PropertyInt left, PropertyInt right, double exponent = 0.0 )
				: base( exponent )
			{
				mLeft = left;
				mRight = right;
			}

			public override int Value
			{
				get
				{
					// Width is right minus left: left 100 and right 350 give 250. It is negative
					// when the right edge is below the left.
					return mRight.Value - mLeft.Value;
				}

				set
				{
					// The left edge stays fixed and only the right edge moves: with left 100,
					// setting 300 makes right 400.
					mRight.Value = mLeft.Value + value;
				}
			}

			public override string En
			{
				get
				{
					// Scales the stored integer down by mUnit. With a unit of 100, a Value of 250
					// reads as "2.5".
					return ( (decimal)Value / (decimal)mUnit ).ToString();
				}

				set
				{
					// Blank or null text leaves the width unchanged and raises no error.
					if ( string.IsNullOrWhiteSpace( value ) ) return;

					decimal tValue;
					// TryParse uses the current culture, so the decimal separator it accepts
					// follows the thread's locale.
					if ( !decimal.TryParse( value, out tValue ) )
					{
						throw new DocuWorksException( $"数字を指定してください。指定された値 [{value}]" );
					}
					// The cast truncates toward zero: "2.567" with a unit of 100 becomes 256.7 and
					// then 256. A result outside the int range throws OverflowException from the
					// decimal-to-int conversion.
					var tValue2 = (int)( tValue * (decimal)mUnit );
					// The check runs before the assignment, so the right edge is moved only after
					// _ValidateValue returns.
					_ValidateValue( tValue2 );
					Value = tValue2;
				}
			}

			public override string Ja
			{
				get
				{
					// Ja reads and writes exactly like En; numbers have no language-specific form
					// here.
					return ( (decimal)Value / (decimal)mUnit ).ToString();
				}

				set
				{
					if ( string.IsNullOrWhiteSpace( value ) ) return;

					decimal tValue;
					if ( !decimal.TryParse( value, out tValue ) )
					{
						throw new DocuWorksException( $"数字を指定してください。指定された値 [{value}]" );
					}
					var tValue2 = (int)( tValue * (decimal)mUnit );
					_ValidateValue( tValue2 );
					Value = tValue2;
				}
			}
		} // PropertyWidth

		public class PropertyHeight : PropertyInt
		{
			/// <summary>
			/// Edge objects the height is derived from. They are shared with the caller when passed
			/// in through the second constructor.
			/// </summary>
			private PropertyInt mTop;
			private PropertyInt mBottom;

			public PropertyHeight( double exponent = 0.0 )
				: base( exponent )
			{
				mTop = new PropertyInt( exponent );
				mBottom = new PropertyInt( exponent );
			}

			public PropertyHeight( PropertyInt top, PropertyInt bottom, double exponent = 0.0 )
				: base( exponent )
			{
				mTop = top;
				mBottom = bottom;
			}

			public override int Value
			{
				get
				{
					// Height is bottom minus top: top 50 and bottom 300 give 250.
					return mBottom.Value - mTop.Value;
				}

				set
				{
					// The top edge stays fixed and the bottom edge moves: with top 50, setting 200
					// makes bottom 250.
					mBottom.Value = mTop.Value + value;
				}
			}

			public override string En
			{
				get
				{
					return ( (decimal)Value / (decimal)mUnit ).ToString();
				}

				set
				{
					// Same parsing as PropertyWidth.En: blank input is ignored, numbers are scaled
					// by mUnit and truncated, and the value is checked before the bottom edge
					// moves.
					if ( string.IsNullOrWhiteSpace( value ) ) return;

					decimal tValue;
					if ( !decimal.TryParse( value, out tValue ) )
					{
						throw new DocuWorksException( $"数字を指定してください。指定された値 [{value}]" );
					}
					var tValue2 = (int)( tValue * (decimal)mUnit );
					_ValidateValue( tValue2 );
					Value = tValue2;
				}
			}

			public override string Ja
			{
				get
				{
					return ( (decimal)Value / (decimal)mUnit ).ToString();
				}

				set
				{
					if ( string.IsNullOrWhiteSpace( value ) ) return;

					decimal tValue;
					if ( !decimal.TryParse( value, out tValue ) )
					{
						throw new DocuWorksException( $"数字を指定してください。指定された値 [{value}]" );
					}
					var tValue2 = (int)( tValue * (decimal)mUnit );
					_ValidateValue( tValue2 );
					Value = tValue2;
				}
			}
		} // PropertyHeight

		/// <summary>
		/// Holds one paper orientation and converts it to and from English names, Japanese names,
		/// ints and other instances.
		/// </summary>
		public class PropertyPaperOrientation
		{
			private XDW_PAPER_ORIENTATION mValue;

			public PropertyPaperOrientation()
			{
				mValue = XDW_PAPER_ORIENTATION.PORTRAIT;
			}

			public PropertyPaperOrientation( XDW_PAPER_ORIENTATION value )
			{
				mValue = value;
			}

			/// <summary>
			/// Both the string and object constructors go through Any. A null argument returns
			/// early, which leaves mValue at the enum's zero value rather than setting PORTRAIT
			/// explicitly.
			/// </summary>
			public PropertyPaperOrientation( string value )
			{
				Any = value;
			}

			public PropertyPaperOrientation( object value )
			{
				Any = value;
			}

			public XDW_PAPER_ORIENTATION Value
			{
				get { return mValue; }

				set { mValue = value; }
			}

			public string En
			{
				get
				{
					return mValue.ToString();
				}

				set
				{
					try
					{
						// Enum.Parse is case-sensitive and also accepts numeric text such as "1",
						// even for numbers with no member. Any failure, including null, becomes a
						// DocuWorksException.
						mValue = (XDW_PAPER_ORIENTATION)Enum.Parse( typeof( XDW_PAPER_ORIENTATION ), value );
					}
					catch
					{
						throw new DocuWorksException( $"用紙の向きに使用できない値が指定されています。指定された値 [{value}]" );
					}
				}
			}

			public string Ja
			{
				get
				{
					// Relies on the Japanese enum having the same underlying numbers. A number
					// with no Japanese member prints as digits.
					return ( (XDW_PAPER_ORIENTATION_JA)mValue ).ToString();
				}

				set
				{
					try
					{
						// Parses against the Japanese member names, then casts back through the
						// shared underlying number.
						mValue = (XDW_PAPER_ORIENTATION)Enum.Parse( typeof( XDW_PAPER_ORIENTATION_JA ), value );
					}
					catch
					{
						throw new DocuWorksException( $"用紙の向きに使用できない値が指定されています。指定された値 [{value}]" );
					}
				}
			}

			public object Any
			{
				get
				{
					return Ja;
				}

				set
				{
					// Null is ignored, so the current orientation is kept.
					if (value == null) return;
					try
					{
						if ( value is string )
						{
							var tValue = value as string;
							try
							{
								// The Japanese name is tried first. The code falls back to the
								// English name only when the raised exception has ErrorNo -1; any
								// other DocuWorksException propagates.
								Ja = tValue;
							}
							catch ( DocuWorksException x ) when ( x.ErrorNo == -1 )
							{
								En = tValue;
							}
						}
						else if ( value is int )
						{
							var tValue = (int)value;
							// The int is cast without a range check. Call IsDefined() afterwards
							// to find out whether it names a member.
							mValue = (XDW_PAPER_ORIENTATION)tValue;
						}
						else if ( value is XDW_PAPER_ORIENTATION )
						{
							var tValue = (XDW_PAPER_ORIENTATION)value;
							mValue = tValue;
						}
						else if ( value is XDW_PAPER_ORIENTATION_JA )
						{
							var tValue = (XDW_PAPER_ORIENTATION_JA)value;
							mValue = (XDW_PAPER_ORIENTATION)tValue;
						}
						else if ( value is PropertyPaperOrientation )
						{
							var tValue = value as PropertyPaperOrientation;
							mValue = tValue.Value;
						}
						else
						{
							// Unsupported types throw a plain Exception, which the filter below
							// rewraps with the offending value in the message.
							throw new Exception();
						}
					}
					catch ( Exception x ) when ( !( x is DocuWorksException ) )
					{
						// The filter lets DocuWorksException through unchanged and wraps every
						// other exception, so callers see only DocuWorksException.
						throw new DocuWorksException( $"用紙の向きに使用できない値が指定されています。指定された値 [{value}]" );
					}
				}
			}

			/// <summary>
			/// Checks the stored value. This matters because the int and numeric-text paths can
			/// store numbers that have no member.
			/// </summary>
			public bool IsDefined()
			{
				return Enum.IsDefined( typeof( XDW_PAPER_ORIENTATION ), mValue );
			}

			public bool IsDefined( XDW_PAPER_ORIENTATION value )
			{
				return Enum.IsDefined( typeof( XDW_PAPER_ORIENTATION ), value );
			}

			public bool IsDefined( XDW_PAPER_ORIENTATION_JA value )
			{
				return Enum.IsDefined( typeof( XDW_PAPER_ORIENTATION ), (XDW_PAPER_ORIENTATION)value );
			}

			public bool IsDefined( int value )
			{
				return Enum.IsDefined( typeof( XDW_PAPER_ORIENTATION ), value );
			}

			public bool IsDefined( string value )
			{
				// Matches exact, case-sensitive member names in either enum. Numeric text such as
				// "1" returns false here, even though the En setter accepts it.
				return Enum.IsDefined( typeof( XDW_PAPER_ORIENTATION ), value ) ||
					Enum.IsDefined( typeof( XDW_PAPER_ORIENTATION_JA ), value );
			}

			public bool HasFlag( XDW_PAPER_ORIENTATION value )
			{
				// Enum.HasFlag, so passing a zero-valued member returns true whatever is stored.
				return Value.HasFlag( value );
			}
			public bool HasFlag( XDW_PAPER_ORIENTATION_JA value )
			{
				return Value.HasFlag( (XDW_PAPER_ORIENTATION)value );
			}
			public bool HasFlag( int value )
			{
				return Value.HasFlag( (XDW_PAPER_ORIENTATION)value );
			}
			public bool HasFlag( string value )
			{
				try
				{
					// Unparseable text returns false instead of throwing.
					return Value.HasFlag( new PropertyPaperOrientation( value ).Value );
				}
				catch
				{
				}

				return false;
			}
		}

		public class PropertyBitmapAnnotationImageDpiHandling
		{
			private XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING mValue;
			/// <summary>
			/// Japanese aliases used when name parsing fails; several aliases map to the same
			/// member. Keys are lowercase because lookups lowercase the input first, so
			/// "ページのDPIに合わせる" matches the lowercase "dpi" entry.
			/// </summary>
			private static readonly Dictionary<string, XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING> mBitmapAnnotationImageDpiHandlingDictionaries =
				new Dictionary<string, XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING>() {
					{"しない", XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING.NOT_SPECIFIED},
					{"なし", XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING.NOT_SPECIFIED},
					{"無し", XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING.NOT_SPECIFIED},
					{"ページのdpiに合わせる", XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING.MATCH_PAGE_DPI},
					{"ページのdpiにあわせる", XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING.MATCH_PAGE_DPI},
					{"する", XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING.SPECIFY},
				};

			public PropertyBitmapAnnotationImageDpiHandling()
			{
				// Defaults to NOT_SPECIFIED; a null passed to the string or object constructor
				// leaves the enum's zero value instead.
				mValue = XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING.NOT_SPECIFIED;
			}

			public PropertyBitmapAnnotationImageDpiHandling( XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING value )
			{
				mValue = value;
			}

			public PropertyBitmapAnnotationImageDpiHandling( string value )
			{
				Any = value;
			}

			public PropertyBitmapAnnotationImageDpiHandling( object value )
			{
				Any = value;
			}

			public XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING Value
			{
				get { return mValue; }

				set { mValue = value; }
			}

			public string En
			{
				get
				{
					return mValue.ToString();
				}

				set
				{
					try
					{
						// Tries the exact English member name first and the alias dictionary
						// second. A missing key or null input ends in a DocuWorksException.
						mValue = (XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING)Enum.Parse( typeof( XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING ), value );
					}
					catch
					{
						try
						{
							mValue = mBitmapAnnotationImageDpiHandlingDictionaries[value.ToLower()];
						}
						catch
						{
							throw new DocuWorksException( $"ビットマップアノテーションに使用するイメージのDPIの扱いに使用できない値が指定されています。指定された値 [{value}]" );
						}
					}
				}
			}

			public string Ja
			{
				get
				{
					// Relies on the Japanese enum sharing underlying numbers with the main enum.
					return ( (XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING_JA)mValue ).ToString();
				}

				set
				{
					try
					{
						// Tries the Japanese member names first, then the same alias dictionary
						// with a lowercased key.
						mValue = (XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING)Enum.Parse( typeof( XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING_JA ), value );
					}
					catch
					{
						try
						{
							mValue = mBitmapAnnotationImageDpiHandlingDictionaries[value.ToLower()];
						}
						catch
						{
							throw new DocuWorksException( $"ビットマップアノテーションに使用するイメージのDPIの扱いに使用できない値が指定されています。指定された値 [{value}]" );
						}
					}
				}
			}

			public object Any
			{
				get
				{
					return Ja;
				}

				set
				{
					if (value == null) return;
					try
					{
						if ( value is string )
						{
							var tValue = value as string;
							try
							{
								// The Japanese path is tried first; the code falls back to En only
								// for a DocuWorksException whose ErrorNo is -1.
								Ja = tValue;
							}
							catch ( DocuWorksException x ) when ( x.ErrorNo == -1 )
							{
								En = tValue;
							}
						}
						else if ( value is int )
						{
							var tValue = (int)value;
							// The int is cast without a range check; use IsDefined() to verify it.
							mValue = (XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING)tValue;
						}
						else if ( value is XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING )
						{
							var tValue = (XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING)value;
							mValue = tValue;
						}
						else if ( value is XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING_JA )
						{
							var tValue = (XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING_JA)value;
							mValue = (XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING)tValue;
						}
						else if ( value is PropertyBitmapAnnotationImageDpiHandling )
						{
							var tValue = value as PropertyBitmapAnnotationImageDpiHandling;
							mValue = tValue.Value;
						}
						else
						{
							throw new Exception();
						}
					}
					catch ( Exception x ) when ( !( x is DocuWorksException ) )
					{
						// Everything other than DocuWorksException is rewrapped, so callers catch
						// a single exception type.
						throw new DocuWorksException( $"ビットマップアノテーションに使用するイメージのDPIの扱いに使用できない値が指定されています。指定された値 [{value}]" );
					}
				}
			}

			public bool IsDefined()
			{
				return Enum.IsDefined( typeof( XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING ), mValue );
			}

			public bool IsDefined( XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING value )
			{
				return Enum.IsDefined( typeof( XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING ), value );
			}

			public bool IsDefined( XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING_JA value )
			{
				return Enum.IsDefined( typeof( XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING ), (XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING)value );
			}

			public bool IsDefined( int value )
			{
				return Enum.IsDefined( typeof( XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING ), value );
			}

			public bool IsDefined( string value )
			{
				// Checks exact member names only. The dictionary aliases and numeric text return
				// false here, even though the setters accept them.
				return Enum.IsDefined( typeof( XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING ), value ) ||
					Enum.IsDefined( typeof( XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING_JA ), value );
			}

			public bool HasFlag( XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING value )
			{
				return Value.HasFlag( value );
			}
			public bool HasFlag( XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING_JA value )
			{
				return Value.HasFlag( (XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING)value );
			}
			public bool HasFlag( int value )
			{
				return Value.HasFlag( (XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING)value );
			}
			public bool HasFlag( string value )
			{
				try
				{
					// Unparseable text returns false; a zero-valued member matches any stored
					// value.
					return Value.HasFlag( new PropertyBitmapAnnotationImageDpiHandling( value ).Value );
				}
				catch
				{
				}

				return false;
			}
		}

		public class XDW_DOCUMENT_HANDLE
		{
			/// <summary>
			/// Raw native pointer; a new instance holds IntPtr.Zero.
			/// </summary>
			public IntPtr Value { get; set; }

			public XDW_DOCUMENT_HANDLE()
			{
				Value = IntPtr.Zero;
			}

			public XDW_DOCUMENT_HANDLE( XDW_DOCUMENT_HANDLE src )
			{
				// Copies the pointer value, so both objects refer to the same native document.
				Value = src.Value;
			}

			public Int32 ToInt32()
			{
				// IntPtr.ToInt32 throws OverflowException on a 64-bit process when the pointer
				// does not fit in 32 bits.
				return Value.ToInt32();
			}
		}

		public class XDW_OPEN_MODE
		{
			public PropertyOpen Option { get; private set; }

			/// <summary>
			/// Opens for update unless told otherwise.
			/// </summary>
			public XDW_OPEN_MODE(XDW_OPEN option = XDW_OPEN.UPDATE )
			{
				Option = new PropertyOpen( option );
			}

			public XDW_OPEN_MODE( XDW_OPEN_MODE src )
			{
				// Builds a new PropertyOpen from the source's value, so changing the copy does not
				// touch the source.
				Option = new PropertyOpen( src.Option.Value );
			}
		}

		public class XDW_OPEN_MODE_EX
		{
			public PropertyOpen Option { get; private set; }
			public PropertyAuthMode AuthMode { get; private set; }

			/// <summary>
			/// Defaults to update mode with no authentication.
			/// </summary>
			public XDW_OPEN_MODE_EX(XDW_OPEN option = XDW_OPEN.UPDATE , XDW_AUTH authMode = XDW_AUTH.NONE )
			{
				Option = new PropertyOpen( option );
				AuthMode = new PropertyAuthMode( authMode );
			}

			public XDW_OPEN_MODE_EX( XDW_OPEN_MODE_EX src )
			{
				Option = new PropertyOpen( src.Option.Value );
				AuthMode = new PropertyAuthMode( src.AuthMode.Value );
			}
		}

		public class XDW_DOCUMENT_INFO
		{
			public PropertyInt Pages { get; private set; }
			public PropertyInt Version { get; private set; }
			public PropertyInt OriginalData { get; private set; }
			public PropertyDocumentType DocType { get; private set; }
			public PropertyPermission Permission { get; private set; }
			public PropertyShowAnnotation ShowAnnotations { get; private set; }
			public PropertyInt Documents { get; private set; }
			public PropertyBinderColor BinderColor { get; private set; }
			public PropertyBinderSize BinderSize { get; private set; }

			public XDW_DOCUMENT_INFO()
			{
				Pages = new PropertyInt();
				Version = new PropertyInt();
				OriginalData = new PropertyInt();
				DocType = new PropertyDocumentType();
				Permission = new PropertyPermission();
				ShowAnnotations = new PropertyShowAnnotation();
				Documents = new PropertyInt();
				// The binder properties are built with the document type DOCUMENT, while DocType
				// itself keeps its own default.
				BinderColor = new PropertyBinderColor( XDW_DT.DOCUMENT );
				BinderSize = new PropertyBinderSize( XDW_DT.DOCUMENT );
			}

			public XDW_DOCUMENT_INFO( XDW_DOCUMENT_INFO src )
			{
				Pages = new PropertyInt( src.Pages.Value );
				Version = new PropertyInt( src.Version.Value );
				OriginalData = new PropertyInt( src.OriginalData.Value );
				DocType = new PropertyDocumentType( src.DocType.Value );
				Permission = new PropertyPermission( src.Permission.Value );
				ShowAnnotations = new PropertyShowAnnotation( src.ShowAnnotations.Value );
				Documents = new PropertyInt( src.Documents.Value );
				// The binder color and size are rebuilt with the source's document type, so they
				// are interpreted for the same type as in the source.
				BinderColor = new PropertyBinderColor( src.DocType.Value, src.BinderColor.Value );
				BinderSize = new PropertyBinderSize( src.DocType.Value, src.BinderSize.Value );
			}

			public XDW_DOCUMENT_INFO( XDW_DOCUMENT_INFO_V10 src )
			{
				// Converting from the V10 form copies every shared field and drops
				// BinderColorCustom.
				Pages = new PropertyInt( src.Pages.Value );
				Version = new PropertyInt( src.Version.Value );
				OriginalData = new PropertyInt( src.OriginalData.Value );
				DocType = new PropertyDocumentType( src.DocType.Value );
				Permission = new PropertyPermission( src.Permission.Value );
				ShowAnnotations = new PropertyShowAnnotation( src.ShowAnnotations.Value );
				Documents = new PropertyInt( src.Documents.Value );
				BinderColor = new PropertyBinderColor( src.DocType.Value, src.BinderColor.Value );
				BinderSize = new PropertyBinderSize( src.DocType.Value, src.BinderSize.Value );
			}
		} // XDW_DOCUMENT_INFO

		public class XDW_DOCUMENT_INFO_V10
		{
			public PropertyInt Pages { get; private set; }
			public PropertyInt Version { get; private set; }
			public PropertyInt OriginalData { get; private set; }
			public PropertyDocumentType DocType { get; private set; }
			public PropertyPermission Permission { get; private set; }
			public PropertyShowAnnotation ShowAnnotations { get; private set; }
			public PropertyInt Documents { get; private set; }
			public PropertyBinderColor BinderColor { get; private set; }
			public PropertyBinderSize BinderSize { get; private set; }
			public PropertyBinderColorCustom BinderColorCustom { get; private set; }

			public XDW_DOCUMENT_INFO_V10()
			{
				Pages = new PropertyInt();
				Version = new PropertyInt();
				OriginalData = new PropertyInt();
				DocType = new PropertyDocumentType();
				Permission = new PropertyPermission();
				ShowAnnotations = new PropertyShowAnnotation();
				Documents = new PropertyInt();
				BinderColor = new PropertyBinderColor( XDW_DT.DOCUMENT );
				BinderSize = new PropertyBinderSize( XDW_DT.DOCUMENT );
				BinderColorCustom = new PropertyBinderColorCustom( XDW_DT.DOCUMENT );
			}

			public XDW_DOCUMENT_INFO_V10( XDW_DOCUMENT_INFO_V10 src )
			{
				Pages = new PropertyInt( src.Pages.Value );
				Version = new PropertyInt( src.Version.Value );
				OriginalData = new PropertyInt( src.OriginalData.Value );
				DocType = new PropertyDocumentType( src.DocType.Value );
				Permission = new PropertyPermission( src.Permission.Value );
				ShowAnnotations = new PropertyShowAnnotation( src.ShowAnnotations.Value );
				Documents = new PropertyInt( src.Documents.Value );
				BinderColor = new PropertyBinderColor( src.DocType.Value, src.BinderColor.Value );
				BinderSize = new PropertyBinderSize( src.DocType.Value, src.BinderSize.Value );
				BinderColorCustom = new PropertyBinderColorCustom( src.DocType.Value, src.BinderColorCustom.Value );
			}

			public XDW_DOCUMENT_INFO_V10( XDW_DOCUMENT_INFO src )
			{
				Pages = new PropertyInt( src.Pages.Value );
				Version = new PropertyInt( src.Version.Value );
				OriginalData = new PropertyInt( src.OriginalData.Value );
				DocType = new PropertyDocumentType( src.DocType.Value );
				Permission = new PropertyPermission( src.Permission.Value );
				ShowAnnotations = new PropertyShowAnnotation( src.ShowAnnotations.Value );
				Documents = new PropertyInt( src.Documents.Value );
				BinderColor = new PropertyBinderColor( src.DocType.Value, src.BinderColor.Value );
				BinderSize = new PropertyBinderSize( src.DocType.Value, src.BinderSize.Value );
				// The plain info has no custom binder color, so this property gets only the
				// document type and its own default value.
				BinderColorCustom = new PropertyBinderColorCustom( src.DocType.Value );
			}
		} // XDW_DOCUMENT_INFO_V10

		public class XDW_PAGE_INFO
		{
			public PropertyInt Width { get; private set; }
			public PropertyInt Height { get; private set; }
			public PropertyPageType PageType { get; private set; }
			public PropertyInt HorRes { get; private set; }
			public PropertyInt VerRes { get; private set; }
			public PropertyCompressPage CompressType { get; private set; }
			public PropertyInt Annotations { get; private set; }

			public XDW_PAGE_INFO()
			{
				// Width and Height use exponent 2.0, while the resolution and count fields keep
				// the default exponent.
				Width = new PropertyInt( 2.0 );
				Height = new PropertyInt( 2.0 );
				PageType = new PropertyPageType();
				HorRes = new PropertyInt();
				VerRes = new PropertyInt();
				CompressType = new PropertyCompressPage();
				Annotations = new PropertyInt();
			}

			public XDW_PAGE_INFO( XDW_PAGE_INFO src )
			{
				// Only the value is copied from the source, so the 2.0 exponent is passed again to
				// keep the same scaling.
				Width = new PropertyInt( src.Width.Value, 2.0 );
				Height = new PropertyInt( src.Height.Value, 2.0 );
				PageType = new PropertyPageType( src.PageType.Value );
				HorRes = new PropertyInt( src.HorRes.Value );
				VerRes = new PropertyInt( src.VerRes.Value );
				CompressType = new PropertyCompressPage( src.CompressType.Value );
				Annotations = new PropertyInt( src.Annotations.Value );
			}
		} // XDW_PAGE_INFO

		public partial class XDW_PAGE_INFO_EX
		{
			public PropertyInt Width { get; private set; }
			public PropertyInt Height { get; private set; }
			public PropertyPageType PageType { get; private set; }
			public PropertyInt HorRes { get; private set; }
			public PropertyInt VerRes { get; private set; }
			public PropertyCompressPage CompressType { get; private set; }
			public PropertyInt Annotations { get; private set; }
			public PropertyRotation Degree { get; private set; }
			public PropertyInt OrgWidth { get; private set; }
			public PropertyInt OrgHeight { get; private set; }
			public PropertyInt OrgHorRes { get; private set; }
			public PropertyInt OrgVerRes { get; private set; }
			public PropertyInt ImageWidth { get; private set; }
			public PropertyInt ImageHeight { get; private set; }

			/// <summary>
			/// As in XDW_PAGE_INFO, the page and original sizes use exponent 2.0. The original
			/// resolutions and the image width and height keep the default exponent.
			/// </summary>
			public XDW_PAGE_INFO_EX()
			{
				Width = new PropertyInt( 2.0 );
				Height = new PropertyInt( 2.0 );
				PageType = new PropertyPageType();
				HorRes = new PropertyInt();
				VerRes = new PropertyInt();
				CompressType = new PropertyCompressPage();
				Annotations = new PropertyInt();
				Degree = new PropertyRotation();
				OrgWidth = new PropertyInt( 2.0 );
				OrgHeight = new PropertyInt( 2.0 );
				OrgHorRes = new PropertyInt();
				OrgVerRes = new PropertyInt();
				ImageWidth = new PropertyInt();
				ImageHeight = new PropertyInt();
			}
		}
	}
}
