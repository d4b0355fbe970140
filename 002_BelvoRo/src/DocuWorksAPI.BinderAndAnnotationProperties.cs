/*
 * Wraps DocuWorks enum values (binder colour, binder size, custom binder colour, page colour,
 * annotation type, attribute name and attribute type) in small property classes that each hold one
 * stored value. Most classes share one shape: a typed Value, English and Japanese string views
 * that read and write it through a paired enum with the same numbers, an Any setter that accepts
 * strings, integers, either enum or another instance, and IsDefined and HasFlag helpers. Strings
 * are tried against the Japanese names first. They fall back to the English names only when the
 * Japanese attempt fails with ErrorNo -1. Setters that parse or convert input report rejection as
 * DocuWorksException, naming the offending value. The binder colour and binder size En and Ja
 * getters return empty text unless the document type is BINDER.
 */
using System;
using System.Drawing;

namespace BelvoRo
{
	public static partial class DocuWorksAPI
	{
		public partial class PropertyBinderColor
		{
			/// <summary>
			/// English name of the stored colour, or empty text when the document type is not
			/// BINDER. Setting uses Enum.Parse, which is case-sensitive and also accepts a numeric
			/// string such as "3" whether or not a member has that number. A null or unmatched
			/// value is rethrown as DocuWorksException.
			/// </summary>
			public string En
			{
				get
				{
					// Only the reading is gated; the stored colour is untouched, and setters write
					// it whatever the document type.
					if (mDocType != XDW_DT.BINDER) return "";
					return mValue.ToString();
				}
				set
				{
					try
					{
						mValue = (XDW_BINDER_COLOR)Enum.Parse(typeof(XDW_BINDER_COLOR), value);
					}
					catch
					{
						throw new DocuWorksException("バインダー色に使用できない値が指定されています。指定された値 [" + value + "]");
					}
				}
			}

			/// <summary>
			/// Japanese view of the same number. The getter casts the stored XDW_BINDER_COLOR to
			/// XDW_BINDER_COLOR_JA and names it, so both enums must give matching colours matching
			/// numbers. A number with no Japanese member prints as digits.
			/// </summary>
			public string Ja
			{
				get
				{
					if (mDocType != XDW_DT.BINDER) return "";
					return ((XDW_BINDER_COLOR_JA)mValue).ToString();
				}
				set
				{
					try
					{
						mValue = (XDW_BINDER_COLOR)Enum.Parse(typeof(XDW_BINDER_COLOR_JA), value);
					}
					catch
					{
						throw new DocuWorksException("バインダー色に使用できない値が指定されています。指定された値 [" + value + "]");
					}
				}
			}

			/// <summary>
			/// Reading returns the Japanese name. Writing dispatches on the runtime type in a fixed
			/// order, and null is ignored so the value stays unchanged.
			/// </summary>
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
						string s;
						int i;
						// Strings try the Japanese names first. Only a DocuWorksException whose
						// ErrorNo is -1 sends the same string on to the English parser; any other
						// error number propagates unchanged.
						if ((s = (value as string)) != null)
						{
							try
							{
								Ja = s;
								return;
							}
							catch (DocuWorksException ex)
								when (ex.ErrorNo == -1)
							{
								En = s;
								return;
							}
						}
						// Only a boxed int matches; a boxed long, short or byte falls through to
						// the final throw. The int is cast without a range check, so 99 is stored
						// as (XDW_BINDER_COLOR)99.
						if (value is int)
						{
							i = (int)value;
							mValue = (XDW_BINDER_COLOR)i;
							return;
						}

						if (value is XDW_BINDER_COLOR)
						{
							XDW_BINDER_COLOR v1 = (XDW_BINDER_COLOR)value;
							mValue = v1;
							return;
						}

						if (value is XDW_BINDER_COLOR_JA)
						{
							XDW_BINDER_COLOR_JA v2 = (XDW_BINDER_COLOR_JA)value;
							mValue = (XDW_BINDER_COLOR)v2;
							return;
						}

						// Another instance contributes the result of its Value getter rather than
						// its raw field.
						PropertyBinderColor v3 = value as PropertyBinderColor;
						if (v3 != null)
						{
							mValue = v3.Value;
							return;
						}

						// Reached only by unsupported types; this bare Exception is caught just
						// below and rewrapped with the input in the message.
						throw new Exception();
					}
					catch (Exception ex)
						when (!(ex is DocuWorksException))
					{
						// The filter lets DocuWorksException from the En and Ja setters pass
						// through as is. Cast failures and the sentinel above become a
						// DocuWorksException naming the input.
						throw new DocuWorksException(string.Format("バインダー色に使用できない値が指定されています。指定された値 [{0}]", value));
					}
				}
			}

			/// <summary>
			/// True only when the stored number equals a named XDW_BINDER_COLOR member; a value
			/// made by OR-ing two members is not itself named and returns false.
			/// </summary>
			public bool IsDefined()
			{
				return Enum.IsDefined(typeof(XDW_BINDER_COLOR), mValue);
			}

			public bool IsDefined(XDW_BINDER_COLOR value)
			{
				return Enum.IsDefined(typeof(XDW_BINDER_COLOR), value);
			}

			/// <summary>
			/// The Japanese value is cast into the English enum first, so this tests the number
			/// against XDW_BINDER_COLOR, not membership in XDW_BINDER_COLOR_JA.
			/// </summary>
			public bool IsDefined(XDW_BINDER_COLOR_JA value)
			{
				return Enum.IsDefined(typeof(XDW_BINDER_COLOR), (XDW_BINDER_COLOR)value);
			}

			public bool IsDefined(int value)
			{
				return Enum.IsDefined(typeof(XDW_BINDER_COLOR), value);
			}

			/// <summary>
			/// Checks English names, then Japanese names, by exact case-sensitive match. Unlike
			/// Enum.Parse in the setters, a numeric string such as "2" counts as not defined.
			/// </summary>
			public bool IsDefined(string value)
			{
				return Enum.IsDefined(typeof(XDW_BINDER_COLOR), value) || Enum.IsDefined(typeof(XDW_BINDER_COLOR_JA), value);
			}

			/// <summary>
			/// Enum.HasFlag is true when every bit of the argument is set in Value, so an argument
			/// of zero is always true. With Value 3 and argument 1, bitwise containment also counts
			/// as a match.
			/// </summary>
			public bool HasFlag(XDW_BINDER_COLOR value)
			{
				return Value.HasFlag(value);
			}

			public bool HasFlag(XDW_BINDER_COLOR_JA value)
			{
				return Value.HasFlag((XDW_BINDER_COLOR)value);
			}

			public bool HasFlag(int value)
			{
				return Value.HasFlag((XDW_BINDER_COLOR)value);
			}

			/// <summary>
			/// Parses through a temporary built with XDW_DT.BINDER so it is read as a binder value.
			/// Any parse failure is swallowed and reported as false rather than thrown.
			/// </summary>
			public bool HasFlag(string value)
			{
				try
				{
					return Value.HasFlag(new PropertyBinderColor(XDW_DT.BINDER, value).Value);
				}
				catch
				{
				}
				return false;
			}
		}

		/// <summary>
		/// Binder size held with the document type it belongs to. The size is stored whatever the
		/// type, but Value, En and Ja report it only while DocType is BINDER. A size set under
		/// DOCUMENT therefore reappears once DocType is switched to BINDER.
		/// </summary>
		public class PropertyBinderSize
		{
			/// <summary>
			/// Read only by getters; no setter in this class consults it.
			/// </summary>
			private XDW_DT mDocType;
			private XDW_SIZE mValue;

			/// <summary>
			/// 新しいインスタンスを初期化します。
			/// </summary>
			/// <param name="docType">文書種別</param>
			public PropertyBinderSize(XDW_DT docType = XDW_DT.DOCUMENT)
			{
				mDocType = docType;
				// Value reads FREE for a fresh instance under either document type, since
				// non-binder reads also return FREE.
				mValue = XDW_SIZE.FREE;
			}

			/// <summary>
			/// 新しいインスタンスを初期化します。
			/// </summary>
			/// <param name="value">値</param>
			public PropertyBinderSize(XDW_SIZE value)
			{
				// Without a document type the instance counts as DOCUMENT. Value then reads FREE
				// and En and Ja read empty until DocType becomes BINDER, though the given size is
				// kept.
				mDocType = XDW_DT.DOCUMENT;
				mValue = value;
			}

			/// <summary>
			/// 新しいインスタンスを初期化します。
			/// </summary>
			/// <param name="docType">文書種別</param>
			/// <param name="value">値</param>
			public PropertyBinderSize(XDW_DT docType, XDW_SIZE value)
			{
				mDocType = docType;
				mValue = value;
			}

			/// <summary>
			/// 新しいインスタンスを初期化します。
			/// </summary>
			/// <param name="value">値</param>
			public PropertyBinderSize(string value)
			{
				mDocType = XDW_DT.DOCUMENT;
				// Parsing goes through Any. A null string leaves mValue at its zero default rather
				// than FREE, and an unknown name throws DocuWorksException out of the constructor.
				Any = value;
			}

			/// <summary>
			/// 新しいインスタンスを初期化します。
			/// </summary>
			/// <param name="docType">文書種別</param>
			/// <param name="value">値</param>
			public PropertyBinderSize(XDW_DT docType, string value)
			{
				mDocType = docType;
				Any = value;
			}

			/// <summary>
			/// 新しいインスタンスを初期化します。
			/// </summary>
			/// <param name="value">値</param>
			public PropertyBinderSize(object value)
			{
				// Accepts everything Any accepts, including another PropertyBinderSize. Copying
				// one whose DocType is not BINDER copies FREE, because Any reads the source's
				// Value getter.
				mDocType = XDW_DT.DOCUMENT;
				Any = value;
			}

			/// <summary>
			/// 新しいインスタンスを初期化します。
			/// </summary>
			/// <param name="docType">文書種別</param>
			/// <param name="value">値</param>
			public PropertyBinderSize(XDW_DT docType, object value)
			{
				mDocType = docType;
				Any = value;
			}

			/// <summary>
			/// 文書種別。
			/// </summary>
			public XDW_DT DocType
			{
				get
				{
					return mDocType;
				}
				set
				{
					mDocType = value;
				}
			}

			/// <summary>
			/// バインダーサイズ。
			/// </summary>
			public XDW_SIZE Value
			{
				get
				{
					// Non-binder documents always read FREE here, whatever was stored; the setter
					// below writes through regardless of the type.
					if (mDocType != XDW_DT.BINDER) return XDW_SIZE.FREE;
					return mValue;
				}
				set
				{
					mValue = value;
				}
			}

			/// <summary>
			/// バインダーサイズ (英語)。
			/// </summary>
			public string En
			{
				get
				{
					if (mDocType != XDW_DT.BINDER) return "";
					return mValue.ToString();
				}
				set
				{
					try
					{
						// Enum.Parse is case-sensitive and also accepts a numeric string or
						// comma-separated names. Every failure here, a null value included,
						// becomes DocuWorksException.
						mValue = (XDW_SIZE)Enum.Parse(typeof(XDW_SIZE), value);
					}
					catch
					{
						throw new DocuWorksException("バインダーサイズに使用できない値が指定されています。指定された値 [" + value + "]");
					}
				}
			}

			/// <summary>
			/// バインダーサイズ (日本語)。
			/// </summary>
			public string Ja
			{
				get
				{
					if (mDocType != XDW_DT.BINDER) return "";
					// Casting to XDW_SIZE_JA relies on both enums giving the same sizes the same
					// numbers; a number with no Japanese member prints as digits.
					return ((XDW_SIZE_JA)mValue).ToString();
				}
				set
				{
					try
					{
						// Parsed as a Japanese name, then cast back to XDW_SIZE by number.
						mValue = (XDW_SIZE)Enum.Parse(typeof(XDW_SIZE_JA), value);
					}
					catch
					{
						throw new DocuWorksException("バインダーサイズに使用できない値が指定されています。指定された値 [" + value + "]");
					}
				}
			}

			/// <summary>
			/// Dispatch order is string (Japanese, then English on ErrorNo -1), int, XDW_SIZE,
			/// XDW_SIZE_JA, then another PropertyBinderSize; anything else becomes
			/// DocuWorksException.
			/// </summary>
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
						string s;
						int i;
						if ((s = (value as string)) != null)
						{
							try
							{
								Ja = s;
								return;
							}
							catch (DocuWorksException ex)
								when (ex.ErrorNo == -1)
							{
								En = s;
								return;
							}
						}
						// Only a boxed int matches; other integer types end in the final throw.
						// The number is stored without a range check.
						if (value is int)
						{
							i = (int)value;
							mValue = (XDW_SIZE)i;
							return;
						}

						if (value is XDW_SIZE)
						{
							XDW_SIZE v1 = (XDW_SIZE)value;
							mValue = v1;
							return;
						}

						if (value is XDW_SIZE_JA)
						{
							XDW_SIZE_JA v2 = (XDW_SIZE_JA)value;
							mValue = (XDW_SIZE)v2;
							return;
						}

						PropertyBinderSize v3 = value as PropertyBinderSize;
						if (v3 != null)
						{
							// Reading v3.Value applies v3's document-type rule, so a non-binder
							// source copies FREE.
							mValue = v3.Value;
							return;
						}

						throw new Exception();
					}
					catch (Exception ex)
						when (!(ex is DocuWorksException))
					{
						throw new DocuWorksException(string.Format("バインダーサイズに使用できない値が指定されています。指定された値 [{0}]", value));
					}
				}
			}

			public bool IsDefined()
			{
				// Checks the stored field rather than Value, so the result does not depend on
				// DocType.
				return Enum.IsDefined(typeof(XDW_SIZE), mValue);
			}

			public bool IsDefined(XDW_SIZE value)
			{
				return Enum.IsDefined(typeof(XDW_SIZE), value);
			}

			public bool IsDefined(XDW_SIZE_JA value)
			{
				return Enum.IsDefined(typeof(XDW_SIZE), (XDW_SIZE)value);
			}

			public bool IsDefined(int value)
			{
				return Enum.IsDefined(typeof(XDW_SIZE), value);
			}

			public bool IsDefined(string value)
			{
				// Names only, case-sensitive; numeric strings report false even though the En and
				// Ja setters would accept them.
				return Enum.IsDefined(typeof(XDW_SIZE), value) || Enum.IsDefined(typeof(XDW_SIZE_JA), value);
			}

			/// <summary>
			/// 値が特定の値を含んでいるかを判断します。 
			/// </summary>
			/// <param name="value">比較する値。</param>
			/// <returns>この値の型の値が、xdw_size型の値と一致する場合は true。それ以外の場合は false。</returns>
			public bool HasFlag(XDW_SIZE value)
			{
				// Tests against Value, so on a non-binder instance the comparison runs against
				// FREE whatever size is stored.
				return Value.HasFlag(value);
			}

			/// <summary>
			/// 値が特定の値を含んでいるかを判断します。 
			/// </summary>
			/// <param name="value">比較する値。</param>
			/// <returns>この値の型の値が、xdw_size型の値と一致する場合は true。それ以外の場合は false。</returns>
			public bool HasFlag(XDW_SIZE_JA value)
			{
				return Value.HasFlag((XDW_SIZE)value);
			}

			/// <summary>
			/// 値が特定の値を含んでいるかを判断します。 
			/// </summary>
			/// <param name="value">比較する値。</param>
			/// <returns>この値の型の値が、xdw_size型の値と一致する場合は true。それ以外の場合は false。</returns>
			public bool HasFlag(int value)
			{
				return Value.HasFlag((XDW_SIZE)value);
			}

			/// <summary>
			/// 値が特定の値を含んでいるかを判断します。 
			/// </summary>
			/// <param name="value">比較する値。</param>
			/// <returns>この値の型の値が、xdw_size型の値と一致する場合は true。それ以外の場合は false。</returns>
			public bool HasFlag(string value)
			{
				try
				{
					// The temporary uses XDW_DT.BINDER so its Value returns the parsed size
					// instead of FREE, and failures return false. A null string is ignored by Any,
					// leaving the temporary at zero, and Enum.HasFlag with zero is true.
					return Value.HasFlag(new PropertyBinderSize(XDW_DT.BINDER, value).Value);
				}
				catch
				{
				}
				return false;
			}
		}

		/// <summary>
		/// Custom binder colour held as an integer code in the inherited mValue field. It converts
		/// to and from System.Drawing.Color through the DocuWorksAPI colour-code helpers; text
		/// parsing goes to the inherited En and Ja setters.
		/// </summary>
		public class PropertyBinderColorCustom : PropertyInt
		{
			private XDW_DT mDocType;

			/// <summary>
			/// 新しいインスタンスを初期化します。
			/// </summary>
			/// <param name="docType">文書種別</param>
			public PropertyBinderColorCustom(XDW_DT docType = XDW_DT.DOCUMENT) : base(0d)
			{
				mDocType = docType;
				// The colour code is set explicitly after the base constructor runs with 0d, so a
				// new instance starts at code 0.
				mValue = 0;
			}

			/// <summary>
			/// 新しいインスタンスを初期化します。
			/// </summary>
			/// <param name="value">値</param>
			public PropertyBinderColorCustom(int value) : base(0d)
			{
				mDocType = XDW_DT.DOCUMENT;
				mValue = value;
			}

			/// <summary>
			/// 新しいインスタンスを初期化します。
			/// </summary>
			/// <param name="docType">文書種別</param>
			/// <param name="value">値</param>
			public PropertyBinderColorCustom(XDW_DT docType, int value) : base(0d)
			{
				mDocType = docType;
				mValue = value;
			}

			/// <summary>
			/// 新しいインスタンスを初期化します。
			/// </summary>
			/// <param name="value">値</param>
			public PropertyBinderColorCustom(string value) : base(0d)
			{
				mDocType = XDW_DT.DOCUMENT;
				// String input goes through the overridden Any below, which hands text to the
				// inherited Ja setter.
				Any = value;
			}

			/// <summary>
			/// 新しいインスタンスを初期化します。
			/// </summary>
			/// <param name="docType">文書種別</param>
			/// <param name="value">値</param>
			public PropertyBinderColorCustom(XDW_DT docType, string value) : base(0d)
			{
				mDocType = docType;
				Any = value;
			}

			/// <summary>
			/// 新しいインスタンスを初期化します。
			/// </summary>
			/// <param name="value">値</param>
			public PropertyBinderColorCustom(object value) : base(0d)
			{
				mDocType = XDW_DT.DOCUMENT;
				Any = value;
			}

			/// <summary>
			/// 新しいインスタンスを初期化します。
			/// </summary>
			/// <param name="docType">文書種別</param>
			/// <param name="value">値</param>
			public PropertyBinderColorCustom(XDW_DT docType, object value) : base(0d)
			{
				mDocType = docType;
				Any = value;
			}

			/// <summary>
			/// 文書種別。
			/// </summary>
			public XDW_DT DocType
			{
				get
				{
					return mDocType;
				}
				set
				{
					mDocType = value;
				}
			}

			/// <summary>
			/// 色 (32 ビット ARGB 値)。
			/// </summary>
			public Color Color
			{
				get
				{
					// Converted on every read from the stored integer code; no document-type check
					// applies here.
					return DocuWorksAPI.ConvertColorCode_RGB_to_Color(mValue);
				}
				set
				{
					try
					{
						// Any exception from the conversion is replaced by a DocuWorksException
						// naming the Color.
						mValue = DocuWorksAPI.ConvertColorCode_Color_to_RGB(value);
					}
					catch
					{
						throw new DocuWorksException(string.Format("バインダー色カスタムに使用できない値が指定されています。指定された値 [{0}]", value));
					}
				}
			}

			/// <summary>
			/// Reading returns the inherited Ja view. Writing checks string, decimal, double,
			/// float, int and Color in that order. Null leaves the value unchanged, and any other
			/// type ends in a DocuWorksException asking for a number.
			/// </summary>
			public override object Any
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
						string s;
						if ((s = (value as string)) != null)
						{
							try
							{
								Ja = s;
								return;
							}
							catch (DocuWorksException ex)
								when (ex.ErrorNo == -1)
							{
								En = s;
								return;
							}
						}
						// Non-integer numbers become text with the current culture's ToString and
						// go through the same Ja setter as strings. A double 12.0 becomes "12",
						// and whatever the base accepts for that text decides the outcome.
						decimal? d = value as decimal?;
						if (d != null)
						{
							Ja = d.ToString();
							return;
						}

						double? d2 = value as double?;
						if (d2 != null)
						{
							Ja = d2.ToString();
							return;
						}

						float? f = value as float?;
						if (f != null)
						{
							Ja = f.ToString();
							return;
						}

						// An int is stored directly as the colour code, with no conversion or
						// range check.
						int? i = value as int?;
						if (i != null)
						{
							mValue = (int)i;
							return;
						}

						// A Color goes through the Color property, so the same RGB conversion and
						// error wrapping apply.
						Color? c = value as Color?;
						if (c != null)
						{
							Color = (Color)c;
							return;
						}

						throw new Exception();
					}
					catch (Exception ex)
						when (!(ex is DocuWorksException))
					{
						// DocuWorksException from Ja or En passes through; only other failures get
						// this number-request message.
						throw new DocuWorksException(string.Format("数字を指定してください。指定された値 [{0}]", value));
					}
				}
			}
		}

		/// <summary>
		/// Page colour with no document type, so every getter reports the stored XDW_PC value
		/// directly.
		/// </summary>
		public class PropertyPageColor
		{
			private XDW_PC mValue;

			/// <summary>
			/// 新しいインスタンスを初期化します。
			/// </summary>
			public PropertyPageColor()
			{
				// Only the parameterless constructor starts at MONO. The string and object
				// constructors given null leave the field at its zero default, because Any ignores
				// null.
				mValue = XDW_PC.MONO;
			}

			/// <summary>
			/// 新しいインスタンスを初期化します。
			/// </summary>
			/// <param name="value">値</param>
			public PropertyPageColor(XDW_PC value)
			{
				mValue = value;
			}

			/// <summary>
			/// 新しいインスタンスを初期化します。
			/// </summary>
			/// <param name="value">値</param>
			public PropertyPageColor(string value)
			{
				Any = value;
			}

			/// <summary>
			/// 新しいインスタンスを初期化します。
			/// </summary>
			/// <param name="value">値</param>
			public PropertyPageColor(object value)
			{
				Any = value;
			}

			/// <summary>
			/// ページ色。
			/// </summary>
			public XDW_PC Value
			{
				get
				{
					return mValue;
				}
				set
				{
					mValue = value;
				}
			}

			/// <summary>
			/// ページ色 (英語)。
			/// </summary>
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
						mValue = (XDW_PC)Enum.Parse(typeof(XDW_PC), value);
					}
					catch
					{
						throw new DocuWorksException("ページ色に使用できない値が指定されています。指定された値 [" + value + "]");
					}
				}
			}

			/// <summary>
			/// ページ色 (日本語)。
			/// </summary>
			public string Ja
			{
				get
				{
					return ((XDW_PC_JA)mValue).ToString();
				}
				set
				{
					try
					{
						// Parsed as a Japanese name and cast back by number, so XDW_PC_JA must
						// give each colour the same number as XDW_PC.
						mValue = (XDW_PC)Enum.Parse(typeof(XDW_PC_JA), value);
					}
					catch
					{
						throw new DocuWorksException("ページ色に使用できない値が指定されています。指定された値 [" + value + "]");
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
					// Null returns before any change; strings, ints, either enum or another
					// PropertyPageColor follow the same dispatch as the binder classes.
					if (value == null) return;
					try
					{
						string s;
						int i;
						if ((s = (value as string)) != null)
						{
							try
							{
								Ja = s;
								return;
							}
							catch (DocuWorksException ex)
								when (ex.ErrorNo == -1)
							{
								En = s;
								return;
							}
						}
						if (value is int)
						{
							i = (int)value;
							// Stored as given; IsDefined() reports whether the number names an
							// XDW_PC member.
							mValue = (XDW_PC)i;
							return;
						}

						if (value is XDW_PC)
						{
							XDW_PC v1 = (XDW_PC)value;
							mValue = v1;
							return;
						}

						if (value is XDW_PC_JA)
						{
							XDW_PC_JA v2 = (XDW_PC_JA)value;
							mValue = (XDW_PC)v2;
							return;
						}

						PropertyPageColor v3 = value as PropertyPageColor;
						if (v3 != null)
						{
							// Copies the other instance's raw value, since Value here has no
							// document-type rule.
							mValue = v3.Value;
							return;
						}

						throw new Exception();
					}
					catch (Exception ex)
						when (!(ex is DocuWorksException))
					{
						throw new DocuWorksException(string.Format("ページ色に使用できない値が指定されています。指定された値 [{0}]", value));
					}
				}
			}

			public bool IsDefined()
			{
				return Enum.IsDefined(typeof(XDW_PC), mValue);
			}

			public bool IsDefined(XDW_PC value)
			{
				return Enum.IsDefined(typeof(XDW_PC), value);
			}

			public bool IsDefined(XDW_PC_JA value)
			{
				return Enum.IsDefined(typeof(XDW_PC), (XDW_PC)value);
			}

			public bool IsDefined(int value)
			{
				return Enum.IsDefined(typeof(XDW_PC), value);
			}

			public bool IsDefined(string value)
			{
				// Names only, case-sensitive; numeric strings such as "1" report false.
				return Enum.IsDefined(typeof(XDW_PC), value) || Enum.IsDefined(typeof(XDW_PC_JA), value);
			}

			public bool HasFlag(XDW_PC value)
			{
				return Value.HasFlag(value);
			}

			public bool HasFlag(XDW_PC_JA value)
			{
				return Value.HasFlag((XDW_PC)value);
			}

			public bool HasFlag(int value)
			{
				return Value.HasFlag((XDW_PC)value);
			}

			/// <summary>
			/// Builds a temporary from the string and swallows any parse failure as false; no
			/// document type is involved for page colours.
			/// </summary>
			public bool HasFlag(string value)
			{
				try
				{
					return Value.HasFlag(new PropertyPageColor(value).Value);
				}
				catch
				{
				}
				return false;
			}
		}
		/// <summary>
		/// Annotation type stored as XDW_AID, with the same En, Ja and Any conversions as the page
		/// colour class.
		/// </summary>
		public class PropertyAnnotationType
		{
			private XDW_AID mValue;

			/// <summary>
			/// 新しいインスタンスを初期化します。
			/// </summary>
			public PropertyAnnotationType()
			{
				// Starts at numeric 0 whether or not XDW_AID names that value; IsDefined() reports
				// which.
				mValue = (XDW_AID)0;
			}

			public PropertyAnnotationType(XDW_AID value)
			{
				mValue = value;
			}

			/// <summary>
			/// 新しいインスタンスを初期化します。
			/// </summary>
			/// <param name="value">値</param>
			public PropertyAnnotationType(string value)
			{
				Any = value;
			}

			/// <summary>
			/// 新しいインスタンスを初期化します。
			/// </summary>
			/// <param name="value">値</param>
			public PropertyAnnotationType(object value)
			{
				Any = value;
			}

			/// <summary>
			/// アノテーションタイプ。
			/// </summary>
			public XDW_AID Value
			{
				get
				{
					return mValue;
				}
				set
				{
					mValue = value;
				}
			}

			/// <summary>
			/// アノテーションタイプ (英語)。
			/// </summary>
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
						mValue = (XDW_AID)Enum.Parse(typeof(XDW_AID), value);
					}
					catch
					{
						throw new DocuWorksException("アノテーションタイプに使用できない値が指定されています。指定された値 [" + value + "]");
					}
				}
			}

			/// <summary>
			/// アノテーションタイプ (日本語)。
			/// </summary>
			public string Ja
			{
				get
				{
					// The cast relies on XDW_AID_JA using the same numbers as XDW_AID; an
					// unmatched number prints as digits.
					return ((XDW_AID_JA)mValue).ToString();
				}
				set
				{
					try
					{
						mValue = (XDW_AID)Enum.Parse(typeof(XDW_AID_JA), value);
					}
					catch
					{
						throw new DocuWorksException("アノテーションタイプに使用できない値が指定されています。指定された値 [" + value + "]");
					}
				}
			}

			/// <summary>
			/// アノテーションタイプ。
			/// </summary>
			public object Any
			{
				get
				{
					return Ja;
				}
				set
				{
					// Null is ignored. Strings try Japanese names, then English only on ErrorNo
					// -1, and unsupported types become DocuWorksException.
					if (value == null) return;
					try
					{
						string s;
						int i;
						if ((s = (value as string)) != null)
						{
							try
							{
								Ja = s;
								return;
							}
							catch (DocuWorksException ex)
								when (ex.ErrorNo == -1)
							{
								En = s;
								return;
							}
						}
						if (value is int)
						{
							i = (int)value;
							// Any int is accepted as an annotation ID without checking it against
							// the enum.
							mValue = (XDW_AID)i;
							return;
						}

						if (value is XDW_AID)
						{
							XDW_AID v1 = (XDW_AID)value;
							mValue = v1;
							return;
						}

						if (value is XDW_AID_JA)
						{
							XDW_AID_JA v2 = (XDW_AID_JA)value;
							mValue = (XDW_AID)v2;
							return;
						}

						PropertyAnnotationType v3 = value as PropertyAnnotationType;
						if (v3 != null)
						{
							mValue = v3.Value;
							return;
						}

						throw new Exception();
					}
					catch (Exception ex)
						when (!(ex is DocuWorksException))
					{
						throw new DocuWorksException(string.Format("アノテーションタイプに使用できない値が指定されています。指定された値 [{0}]", value));
					}
				}
			}

			/// <summary>
			/// アノテーションタイプの型として、アノテーション ID が定義されているかを判断します。
			/// </summary>
			/// <returns>アノテーションタイプの型として、アノテーション ID が定義されている場合は <c>true</c>。それ以外の場合は <c>false</c>。</returns>
			public bool IsDefined()
			{
				return Enum.IsDefined(typeof(XDW_AID), mValue);
			}

			/// <summary>
			/// アノテーションタイプの型として、アノテーション ID が定義されているかを判断します。
			/// </summary>
			/// <param name="value">比較する値。</param>
			/// <returns>アノテーションタイプの型として、アノテーション ID が定義されている場合は <c>true</c>。それ以外の場合は <c>false</c>。</returns>
			public bool IsDefined(XDW_AID value)
			{
				return Enum.IsDefined(typeof(XDW_AID), value);
			}

			/// <summary>
			/// アノテーションタイプの型として、アノテーション ID が定義されているかを判断します。
			/// </summary>
			/// <param name="value">比較する値。</param>
			/// <returns>アノテーションタイプの型として、アノテーション ID が定義されている場合は <c>true</c>。それ以外の場合は <c>false</c>。</returns>
			public bool IsDefined(XDW_AID_JA value)
			{
				return Enum.IsDefined(typeof(XDW_AID), (XDW_AID)value);
			}

			/// <summary>
			/// アノテーションタイプの型として、アノテーション ID が定義されているかを判断します。
			/// </summary>
			/// <param name="value">比較する値。</param>
			/// <returns>アノテーションタイプの型として、アノテーション ID が定義されている場合は <c>true</c>。それ以外の場合は <c>false</c>。</returns>
			public bool IsDefined(int value)
			{
				return Enum.IsDefined(typeof(XDW_AID), value);
			}

			/// <summary>
			/// アノテーションタイプの型として、アノテーション ID が定義されているかを判断します。
			/// </summary>
			/// <param name="value">比較する値。</param>
			/// <returns>アノテーションタイプの型として、アノテーション ID が定義されている場合は <c>true</c>。それ以外の場合は <c>false</c>。</returns>
			public bool IsDefined(string value)
			{
				// Enum.IsDefined on strings matches names exactly and case-sensitively, so a
				// numeric string reports false here though the setters would accept it.
				return Enum.IsDefined(typeof(XDW_AID), value) || Enum.IsDefined(typeof(XDW_AID_JA), value);
			}

			/// <summary>
			/// 値が特定の値を含んでいるかを判断します。 
			/// </summary>
			/// <param name="value">比較する値。</param>
			/// <returns>この値の型の値が、<see cref="XDW_AID"/> 値と一致する場合は <c>true</c>。それ以外の場合は <c>false</c>。</returns>
			public bool HasFlag(XDW_AID value)
			{
				return Value.HasFlag(value);
			}

			/// <summary>
			/// 値が特定の値を含んでいるかを判断します。 
			/// </summary>
			/// <param name="value">比較する値。</param>
			/// <returns>この値の型の値が、<see cref="XDW_AID"/> 値と一致する場合は <c>true</c>。それ以外の場合は <c>false</c>。</returns>
			public bool HasFlag(XDW_AID_JA value)
			{
				return Value.HasFlag((XDW_AID)value);
			}

			/// <summary>
			/// 値が特定の値を含んでいるかを判断します。 
			/// </summary>
			/// <param name="value">比較する値。</param>
			/// <returns>この値の型の値が、<see cref="XDW_AID"/> 値と一致する場合は <c>true</c>。それ以外の場合は <c>false</c>。</returns>
			public bool HasFlag(int value)
			{
				// The int is cast and tested bitwise, so a Value of 3 contains 1 and 2.
				return Value.HasFlag((XDW_AID)value);
			}

			/// <summary>
			/// 値が特定の値を含んでいるかを判断します。 
			/// </summary>
			/// <param name="value">比較する値。</param>
			/// <returns>この値の型の値が、<see cref="XDW_AID"/> 値と一致する場合は <c>true</c>。それ以外の場合は <c>false</c>。</returns>
			public bool HasFlag(string value)
			{
				try
				{
					// Parse failures return false instead of throwing.
					return Value.HasFlag(new PropertyAnnotationType(value).Value);
				}
				catch
				{
				}
				return false;
			}
		}

		/// <summary>
		/// Attribute name stored as XDW_ATN, defaulting to Text. It has the same En, Ja and Any
		/// conversions plus a Type property that maps the current name to its attribute type.
		/// </summary>
		public class PropertyAttributeName
		{
			private XDW_ATN mValue;

			/// <summary>
			/// 新しいインスタンスを初期化します。
			/// </summary>
			public PropertyAttributeName()
			{
				mValue = XDW_ATN.Text;
			}

			public PropertyAttributeName(XDW_ATN value)
			{
				mValue = value;
			}

			/// <summary>
			/// 新しいインスタンスを初期化します。
			/// </summary>
			/// <param name="value">値</param>
			public PropertyAttributeName(string value)
			{
				Any = value;
			}

			/// <summary>
			/// 新しいインスタンスを初期化します。
			/// </summary>
			/// <param name="value">値</param>
			public PropertyAttributeName(object value)
			{
				Any = value;
			}

			/// <summary>
			/// アトリビュート名。
			/// </summary>
			public XDW_ATN Value
			{
				get
				{
					return mValue;
				}
				set
				{
					mValue = value;
				}
			}

			/// <summary>
			/// アトリビュート名 (英語)。
			/// </summary>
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
						mValue = (XDW_ATN)Enum.Parse(typeof(XDW_ATN), value);
					}
					catch
					{
						throw new DocuWorksException("アトリビュート名に使用できない値が指定されています。指定された値 [" + value + "]");
					}
				}
			}

			/// <summary>
			/// アトリビュート名 (日本語)。
			/// </summary>
			public string Ja
			{
				get
				{
					return ((XDW_ATN_JA)mValue).ToString();
				}
				set
				{
					try
					{
						// Japanese name parsed and cast back by number into XDW_ATN.
						mValue = (XDW_ATN)Enum.Parse(typeof(XDW_ATN_JA), value);
					}
					catch
					{
						throw new DocuWorksException("アトリビュート名に使用できない値が指定されています。指定された値 [" + value + "]");
					}
				}
			}

			/// <summary>
			/// アトリビュート名。
			/// </summary>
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
						string s;
						int i;
						if ((s = (value as string)) != null)
						{
							try
							{
								Ja = s;
								return;
							}
							catch (DocuWorksException ex)
								when (ex.ErrorNo == -1)
							{
								En = s;
								return;
							}
						}
						if (value is int)
						{
							i = (int)value;
							// No range check; IsDefined() reports whether the stored number is a
							// named attribute.
							mValue = (XDW_ATN)i;
							return;
						}

						if (value is XDW_ATN)
						{
							XDW_ATN v1 = (XDW_ATN)value;
							mValue = v1;
							return;
						}

						if (value is XDW_ATN_JA)
						{
							XDW_ATN_JA v2 = (XDW_ATN_JA)value;
							mValue = (XDW_ATN)v2;
							return;
						}

						PropertyAttributeName v3 = value as PropertyAttributeName;
						if (v3 != null)
						{
							mValue = v3.Value;
							return;
						}

						throw new Exception();
					}
					catch (Exception ex)
						when (!(ex is DocuWorksException))
					{
						throw new DocuWorksException(string.Format("アトリビュート名に使用できない値が指定されています。指定された値 [{0}]", value));
					}
				}
			}

			/// <summary>
			/// アトリビュートタイプ。
			/// </summary>
			public XDW_ATYPE Type
			{
				get
				{
					// Computed by getAttributeType on every read, so the type follows the current
					// name and is never stored.
					return getAttributeType(mValue);
				}
			}

			/// <summary>
			/// アトリビュートタイプの型として、アトリビュート名が定義されているかを判断します。
			/// </summary>
			/// <returns>アトリビュートタイプの型として、アトリビュート名が定義されている場合は <c>true</c>。それ以外の場合は <c>false</c>。</returns>
			public bool IsDefined()
			{
				return Enum.IsDefined(typeof(XDW_ATN), mValue);
			}

			/// <summary>
			/// アトリビュートタイプの型として、アトリビュート名が定義されているかを判断します。
			/// </summary>
			/// <param name="value">比較する値。</param>
			/// <returns>アトリビュートタイプの型として、アトリビュート名が定義されている場合は <c>true</c>。それ以外の場合は <c>false</c>。</returns>
			public bool IsDefined(XDW_ATN value)
			{
				return Enum.IsDefined(typeof(XDW_ATN), value);
			}

			/// <summary>
			/// アトリビュートタイプの型として、アトリビュート名が定義されているかを判断します。
			/// </summary>
			/// <param name="value">比較する値。</param>
			/// <returns>アトリビュートタイプの型として、アトリビュート名が定義されている場合は <c>true</c>。それ以外の場合は <c>false</c>。</returns>
			public bool IsDefined(XDW_ATN_JA value)
			{
				return Enum.IsDefined(typeof(XDW_ATN), (XDW_ATN)value);
			}

			/// <summary>
			/// アトリビュートタイプの型として、アトリビュート名が定義されているかを判断します。
			/// </summary>
			/// <param name="value">比較する値。</param>
			/// <returns>アトリビュートタイプの型として、アトリビュート名が定義されている場合は <c>true</c>。それ以外の場合は <c>false</c>。</returns>
			public bool IsDefined(int value)
			{
				return Enum.IsDefined(typeof(XDW_ATN), value);
			}

			/// <summary>
			/// アトリビュートタイプの型として、アトリビュート名が定義されているかを判断します。
			/// </summary>
			/// <param name="value">比較する値。</param>
			/// <returns>アトリビュートタイプの型として、アトリビュート名が定義されている場合は <c>true</c>。それ以外の場合は <c>false</c>。</returns>
			public bool IsDefined(string value)
			{
				// Exact, case-sensitive name match against either enum; numeric strings report
				// false.
				return Enum.IsDefined(typeof(XDW_ATN), value) || Enum.IsDefined(typeof(XDW_ATN_JA), value);
			}

			/// <summary>
			/// 値が特定の値を含んでいるかを判断します。 
			/// </summary>
			/// <param name="value">比較する値。</param>
			/// <returns>この値の型の値が、<see cref="XDW_ATN"/> 値と一致する場合は <c>true</c>。それ以外の場合は <c>false</c>。</returns>
			public bool HasFlag(XDW_ATN value)
			{
				return Value.HasFlag(value);
			}

			/// <summary>
			/// 値が特定の値を含んでいるかを判断します。 
			/// </summary>
			/// <param name="value">比較する値。</param>
			/// <returns>この値の型の値が、<see cref="XDW_ATN"/> 値と一致する場合は <c>true</c>。それ以外の場合は <c>false</c>。</returns>
			public bool HasFlag(XDW_ATN_JA value)
			{
				return Value.HasFlag((XDW_ATN)value);
			}

			/// <summary>
			/// 値が特定の値を含んでいるかを判断します。 
			/// </summary>
			/// <param name="value">比較する値。</param>
			/// <returns>この値の型の値が、<see cref="XDW_ATN"/> 値と一致する場合は <c>true</c>。それ以外の場合は <c>false</c>。</returns>
			public bool HasFlag(int value)
			{
				return Value.HasFlag((XDW_ATN)value);
			}

			/// <summary>
			/// 値が特定の値を含んでいるかを判断します。 
			/// </summary>
			/// <param name="value">比較する値。</param>
			/// <returns>この値の型の値が、<see cref="XDW_ATN"/> 値と一致する場合は <c>true</c>。それ以外の場合は <c>false</c>。</returns>
			public bool HasFlag(string value)
			{
				try
				{
					// The temporary parses the string through Any; any failure is swallowed as
					// false.
					return Value.HasFlag(new PropertyAttributeName(value).Value);
				}
				catch
				{
				}
				return false;
			}
		}

		public partial class PropertyAttributeType
		{
			/// <summary>
			/// Here the En and Ja setters differ from the other classes: blank input is ignored,
			/// and names that Enum.Parse rejects get a second chance through lower-cased dictionary
			/// lookups.
			/// </summary>
			private XDW_ATYPE mValue;

			/// <summary>
			/// 新しいインスタンスを初期化します。
			/// </summary>
			public PropertyAttributeType()
			{
				// INT is the starting type for the parameterless constructor.
				mValue = XDW_ATYPE.INT;
			}

			public PropertyAttributeType(XDW_ATYPE value)
			{
				mValue = value;
			}

			/// <summary>
			/// 新しいインスタンスを初期化します。
			/// </summary>
			/// <param name="value">値</param>
			public PropertyAttributeType(string value)
			{
				Any = value;
			}

			/// <summary>
			/// 新しいインスタンスを初期化します。
			/// </summary>
			/// <param name="value">値</param>
			public PropertyAttributeType(object value)
			{
				Any = value;
			}

			/// <summary>
			/// アトリビュートタイプ。
			/// </summary>
			public XDW_ATYPE Value
			{
				get
				{
					return mValue;
				}
				set
				{
					mValue = value;
				}
			}

			/// <summary>
			/// アトリビュートタイプ (英語)。
			/// </summary>
			public string En
			{
				get
				{
					return mValue.ToString();
				}
				set
				{
					// Null, empty or whitespace-only text returns without change or error, so
					// Any("  ") also leaves the value as it was.
					if (string.IsNullOrWhiteSpace(value)) return;
					try
					{
						mValue = (XDW_ATYPE)Enum.Parse(typeof(XDW_ATYPE), value);
					}
					catch
					{
						try
						{
							// Fallback lookup keyed by the input lower-cased with the current
							// culture. Any failure of the lookup, such as a missing key, becomes
							// DocuWorksException.
							mValue = mAttributeTypeEnDictionaries[value.ToLower()];
						}
						catch
						{
							throw new DocuWorksException("アトリビュートタイプに使用できない値が指定されています。指定された値 [" + value + "]");
						}
					}
				}
			}

			/// <summary>
			/// アトリビュートタイプ (日本語)。
			/// </summary>
			public string Ja
			{
				get
				{
					return ((XDW_ATYPE_JA)mValue).ToString();
				}
				set
				{
					if (string.IsNullOrWhiteSpace(value)) return;
					try
					{
						mValue = (XDW_ATYPE)Enum.Parse(typeof(XDW_ATYPE_JA), value);
					}
					catch
					{
						try
						{
							// The Japanese fallback uses its own dictionary, keyed the same
							// lower-cased way.
							mValue = mAttributeTypeJaDictionaries[value.ToLower()];
						}
						catch
						{
							throw new DocuWorksException("アトリビュートタイプに使用できない値が指定されています。指定された値 [" + value + "]");
						}
					}
				}
			}

			/// <summary>
			/// Ja already falls back to its dictionary, so a string reaches En only if the whole Ja
			/// attempt fails with ErrorNo -1.
			/// </summary>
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
						string s;
						int i;
						if ((s = (value as string)) != null)
						{
							try
							{
								Ja = s;
								return;
							}
							catch (DocuWorksException ex)
								when (ex.ErrorNo == -1)
							{
								En = s;
								return;
							}
						}
						if (value is int)
						{
							i = (int)value;
							// Stored without a range check.
							mValue = (XDW_ATYPE)i;
							return;
						}

						if (value is XDW_ATYPE)
						{
							XDW_ATYPE v1 = (XDW_ATYPE)value;
							mValue = v1;
							return;
						}

						if (value is XDW_ATYPE_JA)
						{
							XDW_ATYPE_JA v2 = (XDW_ATYPE_JA)value;
							mValue = (XDW_ATYPE)v2;
							return;
						}

						PropertyAttributeType v3 = value as PropertyAttributeType;
						if (v3 != null)
						{
							mValue = v3.Value;
							return;
						}

						throw new Exception();
					}
					catch (Exception ex)
						when (!(ex is DocuWorksException))
					{
						throw new DocuWorksException(string.Format("アトリビュートタイプに使用できない値が指定されています。指定された値 [{0}]", value));
					}
				}
			}

			public bool IsDefined()
			{
				return Enum.IsDefined(typeof(XDW_ATYPE), mValue);
			}

			public bool IsDefined(XDW_ATYPE value)
			{
				return Enum.IsDefined(typeof(XDW_ATYPE), value);
			}

			public bool IsDefined(XDW_ATYPE_JA value)
			{
				return Enum.IsDefined(typeof(XDW_ATYPE), (XDW_ATYPE)value);
			}

			public bool IsDefined(int value)
			{
				return Enum.IsDefined(typeof(XDW_ATYPE), value);
			}

			public bool IsDefined(string value)
			{
				// Only enum names are checked here; strings accepted solely through the dictionary
				// fallback in En and Ja report false.
				return Enum.IsDefined(typeof(XDW_ATYPE), value) || Enum.IsDefined(typeof(XDW_ATYPE_JA), value);
			}


			public bool HasFlag(XDW_ATYPE value)
			{
				// Same Enum.HasFlag bit test as the other classes; with Value 3, an argument of 2
				// is true.
				return Value.HasFlag(value);
			}

			public bool HasFlag(XDW_ATYPE_JA value)
			{
				// The Japanese value is cast by number into XDW_ATYPE before the bit test.
				return Value.HasFlag((XDW_ATYPE)value);
			}
		}
	}
}
