/*
 * Wraps annotation attributes as small value objects: arrowhead flag tests, point lists, border
 * type, top and bottom field text, date style, basis year, date order and stamp date. Each object
 * holds either a free-standing value from its constructor or a binding to an annotation attribute.
 * When bound, the Value getter loads the attribute lazily through _GetAnnotationAttribute while
 * mAttributeValue is null, and the setter skips equal values and writes back through
 * _SetAnnotationAttribute. En and Ja convert to and from text; Any dispatches on the runtime type
 * of its input and turns failures other than DocuWorksException into ThrowExceptionCanNotUse. The
 * stamp date keeps no attribute of its own and reads and writes the parent's year, month and day
 * fields.
 */
#region DocuWorksAnnotationAttribute

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using DWORD = System.Int32;
using WORD = System.Int16;
using HANDLE = System.IntPtr;
using LPCSTR = System.String;
using LPSTR = System.String;

namespace BelvoRo
{
	public partial class DocuWorksAnnotationAttribute : DocuWorksBase
	{
		#region PropertyAttributeArrowheadStyle

		public partial class PropertyAttributeArrowheadStyle : PropertyAttributeBase
		{
			/// <summary>
			/// Casts the number to the arrowhead style enum and uses Enum.HasFlag. The result is
			/// true only when every bit of the argument is also set in Value, so an argument of 0
			/// always gives true.
			/// </summary>
			public bool HasFlag(int value)
			{
				return Value.HasFlag((DocuWorksAPI.XDW_LINE_AH_STYLE)value);
			}

			/// <summary>
			/// Parses the text through a temporary, unbound instance made from the string. Any
			/// exception from that parse gives false instead of propagating.
			/// </summary>
			public bool HasFlag(string value)
			{
				try
				{
					return Value.HasFlag(new PropertyAttributeArrowheadStyle(value).Value);
				}
				catch
				{
				}
				return false;
			}
		}

		#endregion PropertyAttributeArrowheadStyle

		#region PropertyAttributePoints

		/// <summary>
		/// Holds an array of points. The mReadOnly flag, together with the parent's annotation
		/// type, decides whether the Value setter may write.
		/// </summary>
		public class PropertyAttributePoints : PropertyAttributeBase
		{
			#region Create

			/// <summary>
			/// Starts with an empty array and is read-only, so any later assignment of two or more
			/// new points throws.
			/// </summary>
			public PropertyAttributePoints()
			{
				mValue = new DocuWorksAPI.XDW_POINT[0];
				mReadOnly = true;
			}

			/// <summary>
			/// Stores the given array reference as it is and locks the instance against later
			/// assignment.
			/// </summary>
			public PropertyAttributePoints(DocuWorksAPI.XDW_POINT[] value)
			{
				mValue = value;
				mReadOnly = true;
			}

			/// <summary>
			/// Clears read-only only while Any parses the text, so the setter can store the result.
			/// The finally block locks the instance again even when parsing throws.
			/// </summary>
			public PropertyAttributePoints(string value)
			{
				mReadOnly = false;
				try
				{
					Any = value;
				}
				finally
				{
					mReadOnly = true;
				}
			}

			public PropertyAttributePoints(object value)
			{
				mReadOnly = false;
				try
				{
					Any = value;
				}
				finally
				{
					mReadOnly = true;
				}
			}

			/// <summary>
			/// A bound instance leaves mReadOnly at its default of false, so writes are gated only
			/// by the parent annotation's type.
			/// </summary>
			public PropertyAttributePoints(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName) :
				base(annotation, attributeName)
			{
			}

			#endregion Create

			private bool mReadOnly;

			private DocuWorksAPI.XDW_POINT[] mValue;

			/// <summary>
			/// While nothing is loaded, fetches the attribute text and parses it into points, e.g.
			/// "0 0 100 50" gives (0,0) and (100,50).
			/// </summary>
			public DocuWorksAPI.XDW_POINT[] Value
			{
				get
				{
					if (mAttributeValue == null)
					{
						_GetAnnotationAttribute();

						mValue = PointsStringToArray(mAttributeValue);
					}
					return mValue;
				}
				set
				{
					// Compares point by point through the getter, which may load the attribute
					// first. An identical list returns early with no write.
					if (Value.Length == value.Length)
					{
						bool isSame = true;
						for (int i = 0; i < value.Length; ++i)
						{
							if (Value[i].X != value[i].X ||
								Value[i].Y != value[i].Y)
							{
								isSame = false;
								break;
							}
						}
						if (isSame)
						{
							return;
						}
					}

					var vals = value;
					// Fewer than two points are ignored without error. More than two are cut to
					// the first two, so (0,0),(10,10),(20,20) is stored as (0,0),(10,10).
					if (vals.Length < 2)
					{
						return;
					}
					if (2 < vals.Length)
					{
						vals = new List<DocuWorksAPI.XDW_POINT>(vals).GetRange(0, 2).ToArray();
					}

					var points = new List<string>();
					for (int i = 0; i < vals.Length; ++i)
					{
						// Each kept point becomes "X Y" built from the coordinates' Value, and the
						// points are later joined with spaces, e.g. "0 0 10 10".
						points.Add(string.Format("{0} {1}", vals[i].X.Value, vals[i].Y.Value));
					}

					// Only a straight line is written, as only the first two points are kept.
					if (mReadOnly || (mParentAnnotation != null && _AnnotationInfo.AnnotationType.Value != DocuWorksAPI.XDW_AID.STRAIGHTLINE))
					{
						// Refused when the instance is read-only, or when it is bound to an
						// annotation that is not a straight line. mValue is left unchanged in both
						// cases.
						throw new DocuWorksException(_AttributeNameAndParticle(AttributeNameParticleType.は) + "取得専用です。設定できません。");
					}

					// The local copy is updated before the attribute write, so if the write
					// throws, mValue already holds the new points.
					mValue = vals;

					_SetAnnotationAttribute(string.Join(" ", points.ToArray()));
				}
			}

			/// <summary>
			/// Flattens the current points to text. Reading it may trigger a lazy load of the
			/// attribute.
			/// </summary>
			public string En
			{
				get
				{
					return PointsArrayToString(Value);
				}
				set
				{
					// Blank or whitespace-only text is ignored, so it cannot clear the points.
					if (string.IsNullOrWhiteSpace(value))
					{
						return;
					}
					Value = PointsStringToArray(value);
				}
			}

			/// <summary>
			/// Reads and writes exactly the same numeric text as En, because points have no
			/// language-specific form.
			/// </summary>
			public string Ja
			{
				get
				{
					return PointsArrayToString(Value);
				}
				set
				{
					if (string.IsNullOrWhiteSpace(value))
					{
						return;
					}
					Value = PointsStringToArray(value);
				}
			}

			/// <summary>
			/// A string goes first through Ja, then through En if a DocuWorksException with ErrorNo
			/// -1 arises. A point array or another points object is assigned directly. Any other
			/// type raises a plain Exception, which the filter below turns into
			/// ThrowExceptionCanNotUse, while a DocuWorksException passes through untouched.
			/// </summary>
			public object Any
			{
				get
				{
					return Ja;
				}
				set
				{
					if (value == null)
					{
						return;
					}

					try
					{
						var v1 = value as string;
						if (v1 != null)
						{
							try
							{
								Ja = v1;
							}
							catch (DocuWorksException e)
							   when (-1 == e.ErrorNo)
							{
								En = v1;
							}
						}
						else
						{
							var v2 = value as DocuWorksAPI.XDW_POINT[];
							if (v2 != null)
							{
								Value = v2;
							}
							else
							{
								var val = value as PropertyAttributePoints;
								if (val != null)
								{
									Value = val.Value;
								}
								else
								{
									throw new Exception();
								}
							}
						}
					}
					catch (Exception e)
						when (!(e is DocuWorksException))
					{
						ThrowExceptionCanNotUse(value);
					}
				}
			}

			/// <summary>
			/// Emits the En text of X and then of Y for every point, all joined by single spaces,
			/// so n points give 2n numbers.
			/// </summary>
			private string PointsArrayToString(DocuWorksAPI.XDW_POINT[] points)
			{
				var value = new List<string>();
				foreach (var point in points)
				{
					value.Add(point.X.En);
					value.Add(point.Y.En);
				}
				return string.Join(" ", value.ToArray());
			}

			/// <summary>
			/// Reads the numbers in pairs to make points. A trailing odd number is dropped, e.g.
			/// "10 20 30 40 50" gives (10,20),(30,40). A token that is not an integer goes to
			/// ThrowExceptionCanNotUse.
			/// </summary>
			private DocuWorksAPI.XDW_POINT[] PointsStringToArray(string value)
			{
				if (string.IsNullOrWhiteSpace(value))
				{
					// Null, empty or blank text yields an empty array rather than an error.
					return new DocuWorksAPI.XDW_POINT[0];
				}

				var points = new List<DocuWorksAPI.XDW_POINT>();
				var parameters = new List<int>();
				try
				{
					// Any run of whitespace separates numbers. Outer whitespace is trimmed first.
					string[] words = Regex.Split(value.Trim(), @"\s+");
					foreach (var word in words)
					{
						parameters.Add(int.Parse(word));
						if (2 == parameters.Count)
						{
							points.Add(new DocuWorksAPI.XDW_POINT(parameters[0], parameters[1]));
							parameters.Clear();
						}
					}
				}
				catch
				{
					ThrowExceptionCanNotUse(value);
				}

				return points.ToArray();
			}
		}

		#endregion PropertyAttributePoints

		#region PropertyAttributeBorderType

		/// <summary>
		/// Holds the border line type as the English-named enum; the _JA enum is converted to and
		/// from it by number.
		/// </summary>
		public class PropertyAttributeBorderType : PropertyAttributeBase
		{
			#region Create

			/// <summary>
			/// Without an annotation, the default is SOLID.
			/// </summary>
			public PropertyAttributeBorderType()
			{
				mValue = DocuWorksAPI.XDW_BORDER_TYPE.SOLID;
			}

			public PropertyAttributeBorderType(DocuWorksAPI.XDW_BORDER_TYPE value)
			{
				mValue = value;
			}

			/// <summary>
			/// The cast keeps the underlying number, so each _JA member maps to the border type
			/// with the same value.
			/// </summary>
			public PropertyAttributeBorderType(DocuWorksAPI.XDW_BORDER_TYPE_JA value)
			{
				mValue = (DocuWorksAPI.XDW_BORDER_TYPE)value;
			}

			/// <summary>
			/// The cast does no range check, so an undefined number can be stored; IsDefined() can
			/// test it afterwards.
			/// </summary>
			public PropertyAttributeBorderType(int value)
			{
				mValue = (DocuWorksAPI.XDW_BORDER_TYPE)value;
			}

			public PropertyAttributeBorderType(string value)
			{
				Any = value;
			}

			public PropertyAttributeBorderType(object value)
			{
				Any = value;
			}

			/// <summary>
			/// If the base constructor already loaded the attribute, its integer form is taken as
			/// the current value.
			/// </summary>
			public PropertyAttributeBorderType(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName) :
				base(annotation, attributeName)
			{
				if (mAttributeValue != null)
				{
					mValue = (DocuWorksAPI.XDW_BORDER_TYPE)mIntAttributeValue;
				}
			}

			#endregion Create

			private DocuWorksAPI.XDW_BORDER_TYPE mValue;

			public DocuWorksAPI.XDW_BORDER_TYPE Value
			{
				get
				{
					// While nothing is loaded, fetches the attribute and takes its integer form.
					if (mAttributeValue == null)
					{
						_GetAnnotationAttribute();
						mValue = (DocuWorksAPI.XDW_BORDER_TYPE)mIntAttributeValue;
					}
					return mValue;
				}
				set
				{
					// An unchanged value returns before validation, so a value already stored is
					// never rejected again.
					if (Value == value)
					{
						return;
					}

					// Validation runs before mValue changes, so a rejected value leaves both the
					// field and the attribute untouched.
					_ValidateValue(value);

					mValue = value;

					// The attribute is written as the enum's decimal number.
					_SetAnnotationAttribute(((int)mValue).ToString());
				}
			}

			public string En
			{
				get
				{
					return Value.ToString();
				}
				set
				{
					if (string.IsNullOrWhiteSpace(value))
					{
						return;
					}

					var v = DocuWorksAPI.XDW_BORDER_TYPE.SOLID;
					try
					{
						// Enum.Parse matches member names case-sensitively, but it also accepts
						// numeric text such as "1" and comma-separated names.
						v = (DocuWorksAPI.XDW_BORDER_TYPE)Enum.Parse(typeof(DocuWorksAPI.XDW_BORDER_TYPE), value);
					}
					catch
					{
						ThrowExceptionCanNotUse(value);
					}
					Value = v;
				}
			}

			public string Ja
			{
				get
				{
					// Converts by number to the _JA enum and returns that member's name.
					return ((DocuWorksAPI.XDW_BORDER_TYPE_JA)Value).ToString();
				}
				set
				{
					if (string.IsNullOrWhiteSpace(value))
					{
						return;
					}

					var v = DocuWorksAPI.XDW_BORDER_TYPE.SOLID;
					try
					{
						v = (DocuWorksAPI.XDW_BORDER_TYPE)Enum.Parse(typeof(DocuWorksAPI.XDW_BORDER_TYPE_JA), value);
					}
					catch
					{
						ThrowExceptionCanNotUse(value);
					}
					Value = v;
				}
			}

			/// <summary>
			/// A string is tried as a _JA name first, then as an English name on ErrorNo -1. An
			/// int, either enum or another border-type object is assigned through Value. Other
			/// types end in ThrowExceptionCanNotUse.
			/// </summary>
			public object Any
			{
				get
				{
					return Ja;
				}
				set
				{
					if (value == null)
					{
						return;
					}

					try
					{
						var v1 = value as string;
						if (v1 != null)
						{
							try
							{
								Ja = v1;
							}
							catch (DocuWorksException e)
							   when (-1 == e.ErrorNo)
							{
								En = v1;
							}
						}
						else if (value is int)
						{
							var val = (int)value;
							Value = (DocuWorksAPI.XDW_BORDER_TYPE)val;
						}
						else if (value is DocuWorksAPI.XDW_BORDER_TYPE)
						{
							var val = (DocuWorksAPI.XDW_BORDER_TYPE)value;
							Value = val;
						}
						else if (value is DocuWorksAPI.XDW_BORDER_TYPE_JA)
						{
							var val = (DocuWorksAPI.XDW_BORDER_TYPE_JA)value;
							Value = (DocuWorksAPI.XDW_BORDER_TYPE)val;
						}
						else
						{
							var val = value as PropertyAttributeBorderType;
							if (val != null)
							{
								Value = val.Value;
							}
							else
							{
								throw new Exception();
							}
						}
					}
					catch (Exception e)
						when (!(e is DocuWorksException))
					{
						ThrowExceptionCanNotUse(value);
					}
				}
			}

			/// <summary>
			/// Applies only to annotations bound to a straight line; an unbound instance or any
			/// other annotation type accepts every value. Example: with a border width of 2, DOT or
			/// DOUBLE throws, and with a width of 3 it passes.
			/// </summary>
			private void _ValidateValue(DocuWorksAPI.XDW_BORDER_TYPE value)
			{
				if (null == mParentAnnotation)
				{
					return;
				}

				if (DocuWorksAPI.XDW_AID.STRAIGHTLINE == mParentAnnotation.Info.AnnotationType.Value)
				{
					switch (value)
					{
					case DocuWorksAPI.XDW_BORDER_TYPE.DOT:
					case DocuWorksAPI.XDW_BORDER_TYPE.DOUBLE:
						if (mParentAnnotation.Attributes.BorderWidth.Value < 3)
						{
							throw new DocuWorksException(new DocuWorksException.StackInfo(1),
								string.Format("線の太さが3ポイント未満の時は、線の種類に点線または二重線は設定できません。指定された値 [{0}]", (DocuWorksAPI.XDW_BORDER_TYPE_JA)value));
						}
						break;
					case DocuWorksAPI.XDW_BORDER_TYPE.DASHDOT:
						// DASHDOT is refused while border transparency is ON; the other types are
						// not checked against transparency.
						if (mParentAnnotation.Attributes.BorderTransparent.Value == DocuWorksAPI.XDW_TOGGLE.ON)
						{
							throw new DocuWorksException(new DocuWorksException.StackInfo(1),
								string.Format("線の透過が有効な時は、線の種類に一点鎖線は設定できません。指定された値 [{0}]", (DocuWorksAPI.XDW_BORDER_TYPE_JA)value));
						}
						break;
					}
				}
			}

			/// <summary>
			/// Tests the stored field directly, so it never loads the attribute and can report on a
			/// value that has not been fetched yet.
			/// </summary>
			public bool IsDefined()
			{
				return Enum.IsDefined(typeof(DocuWorksAPI.XDW_BORDER_TYPE), mValue);
			}

			public bool IsDefined(DocuWorksAPI.XDW_BORDER_TYPE value)
			{
				return Enum.IsDefined(typeof(DocuWorksAPI.XDW_BORDER_TYPE), value);
			}

			public bool IsDefined(DocuWorksAPI.XDW_BORDER_TYPE_JA value)
			{
				return Enum.IsDefined(typeof(DocuWorksAPI.XDW_BORDER_TYPE), (DocuWorksAPI.XDW_BORDER_TYPE)value);
			}

			public bool IsDefined(int value)
			{
				return Enum.IsDefined(typeof(DocuWorksAPI.XDW_BORDER_TYPE), value);
			}

			/// <summary>
			/// True when the text is an exact, case-sensitive member name of either enum. Numeric
			/// text is compared as a name, so "1" gives false.
			/// </summary>
			public bool IsDefined(string value)
			{
				return Enum.IsDefined(typeof(DocuWorksAPI.XDW_BORDER_TYPE), value) ||
					Enum.IsDefined(typeof(DocuWorksAPI.XDW_BORDER_TYPE_JA), value);
			}

			/// <summary>
			/// True when every bit of the argument is set in Value; an argument of 0 is always
			/// true.
			/// </summary>
			public bool HasFlag(DocuWorksAPI.XDW_BORDER_TYPE value)
			{
				return Value.HasFlag(value);
			}

			public bool HasFlag(DocuWorksAPI.XDW_BORDER_TYPE_JA value)
			{
				return Value.HasFlag((DocuWorksAPI.XDW_BORDER_TYPE)value);
			}

			public bool HasFlag(int value)
			{
				return Value.HasFlag((DocuWorksAPI.XDW_BORDER_TYPE)value);
			}

			/// <summary>
			/// Any parse failure in the temporary instance gives false instead of an exception.
			/// </summary>
			public bool HasFlag(string value)
			{
				try
				{
					return Value.HasFlag(new PropertyAttributeBorderType(value).Value);
				}
				catch
				{
				}
				return false;
			}
		}

		#endregion PropertyAttributeBorderType

		#region PropertyAttributeTopBottomField

		/// <summary>
		/// A string attribute whose text is limited to two lines of at most 12 Shift_JIS bytes
		/// each.
		/// </summary>
		public class PropertyAttributeTopBottomField : PropertyAttributeString
		{
			public PropertyAttributeTopBottomField()
			{
			}

			public PropertyAttributeTopBottomField(string value) : base(value)
			{
			}

			public PropertyAttributeTopBottomField(object value) : base(value)
			{
			}

			public PropertyAttributeTopBottomField(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName) :
				base(annotation, attributeName)
			{
				// Copies the attribute text loaded by the base constructor into the local value.
				if (mAttributeValue != null)
				{
					mValue = mAttributeValue;
				}
			}

			protected override void _ValidateValue(string value)
			{
				// Splits on any run of CR and LF, so blank lines collapse. "ab\n" gives two parts
				// ("ab" and an empty one) and passes, but "a\nb\n" gives three and throws.
				var lines = (new Regex(@"[\r\n]+")).Split(value);
				if (2 < lines.Length)
				{
					throw new DocuWorksException(new DocuWorksException.StackInfo(1), _AttributeNameAndParticle(AttributeNameParticleType.は) + "最大2行です。指定された値 [" + value + "]");
				}

				foreach (var line in lines)
				{
					// Counts bytes, not characters. Twelve ASCII characters or six full-width
					// characters fit; seven full-width characters take 14 bytes and throw.
					if (12 < Encoding.GetEncoding("Shift_JIS").GetByteCount(line))
					{
						throw new DocuWorksException(new DocuWorksException.StackInfo(1), _AttributeNameAndParticle(AttributeNameParticleType.は) + "1行当たり最大12バイトです。指定された値 [" + value + "]");
					}
				}
			}
		}

		#endregion PropertyAttributeTopBottomField

		#region PropertyAttributeDateStyle

		/// <summary>
		/// Holds the stamp's date style, which Any treats as combinable flags.
		/// </summary>
		public class PropertyAttributeDateStyle : PropertyAttributeBase
		{
			#region Create

			public PropertyAttributeDateStyle()
			{
				// Without an annotation, the default is AUTO.
				mValue = DocuWorksAPI.XDW_STAMP_DATE_STYLE.AUTO;
			}

			public PropertyAttributeDateStyle(DocuWorksAPI.XDW_STAMP_DATE_STYLE value)
			{
				mValue = value;
			}

			public PropertyAttributeDateStyle(string value)
			{
				Any = value;
			}

			public PropertyAttributeDateStyle(object value)
			{
				Any = value;
			}

			public PropertyAttributeDateStyle(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName) :
				base(annotation, attributeName)
			{
				if (mAttributeValue != null)
				{
					mValue = (DocuWorksAPI.XDW_STAMP_DATE_STYLE)mIntAttributeValue;
				}
			}

			#endregion Create

			private DocuWorksAPI.XDW_STAMP_DATE_STYLE mValue;

			/// <summary>
			/// Loads lazily like the other enum attributes. The setter does no validation, so any
			/// number, including an undefined one, is written as given.
			/// </summary>
			public DocuWorksAPI.XDW_STAMP_DATE_STYLE Value
			{
				get
				{
					if (mAttributeValue == null)
					{
						_GetAnnotationAttribute();
						mValue = (DocuWorksAPI.XDW_STAMP_DATE_STYLE)mIntAttributeValue;
					}
					return mValue;
				}
				set
				{
					if (Value == value)
					{
						return;
					}

					mValue = value;

					_SetAnnotationAttribute(((int)mValue).ToString());
				}
			}

			public string En
			{
				get
				{
					return Value.ToString();
				}
				set
				{
					if (string.IsNullOrWhiteSpace(value))
					{
						return;
					}

					var v = DocuWorksAPI.XDW_STAMP_DATE_STYLE.AUTO;
					try
					{
						// Accepts English names and numeric text. Unlike Any, no '|' list is split
						// here.
						v = (DocuWorksAPI.XDW_STAMP_DATE_STYLE)Enum.Parse(typeof(DocuWorksAPI.XDW_STAMP_DATE_STYLE), value);
					}
					catch
					{
						ThrowExceptionCanNotUse(value);
					}
					Value = v;
				}
			}

			public string Ja
			{
				get
				{
					// Converts by number to the _JA enum and returns its name; a combined value
					// uses that enum's own formatting.
					return ((DocuWorksAPI.XDW_STAMP_DATE_STYLE_JA)Value).ToString();
				}
				set
				{
					if (string.IsNullOrWhiteSpace(value))
					{
						return;
					}

					var v = DocuWorksAPI.XDW_STAMP_DATE_STYLE.AUTO;
					try
					{
						v = (DocuWorksAPI.XDW_STAMP_DATE_STYLE)Enum.Parse(typeof(DocuWorksAPI.XDW_STAMP_DATE_STYLE_JA), value);
					}
					catch
					{
						ThrowExceptionCanNotUse(value);
					}
					Value = v;
				}
			}

			/// <summary>
			/// Strings are handled differently from the other enum attributes in this file: the
			/// text is split on '|', and each part is parsed as an English name and, on failure, as
			/// a _JA name. The parsed parts are OR-ed onto AUTO.
			/// </summary>
			public object Any
			{
				get
				{
					return Ja;
				}
				set
				{
					if (value == null)
					{
						return;
					}

					try
					{
						var v1 = value as string;
						if (v1 != null)
						{
							var v = DocuWorksAPI.XDW_STAMP_DATE_STYLE.AUTO;
							var ss = v1.Split('|');
							foreach (var s in ss)
							{
								try
								{
									v |= (DocuWorksAPI.XDW_STAMP_DATE_STYLE)Enum.Parse(typeof(DocuWorksAPI.XDW_STAMP_DATE_STYLE), s);
								}
								catch
								{
									// If the part is not a _JA name either, this parse throws a
									// plain exception, which the outer filter turns into
									// ThrowExceptionCanNotUse.
									v |= (DocuWorksAPI.XDW_STAMP_DATE_STYLE)Enum.Parse(typeof(DocuWorksAPI.XDW_STAMP_DATE_STYLE_JA), s);
								}
							}
							// The combined flags are assigned once, so a list such as "A|B" causes
							// at most a single attribute write.
							Value = v;
						}
						else if (value is int)
						{
							var val = (int)value;
							Value = (DocuWorksAPI.XDW_STAMP_DATE_STYLE)val;
						}
						else if (value is DocuWorksAPI.XDW_STAMP_DATE_STYLE)
						{
							var val = (DocuWorksAPI.XDW_STAMP_DATE_STYLE)value;
							Value = val;
						}
						else if (value is DocuWorksAPI.XDW_STAMP_DATE_STYLE_JA)
						{
							var val = (DocuWorksAPI.XDW_STAMP_DATE_STYLE_JA)value;
							Value = (DocuWorksAPI.XDW_STAMP_DATE_STYLE)val;
						}
						else
						{
							var val = value as PropertyAttributeDateStyle;
							if (val != null)
							{
								Value = val.Value;
							}
							else
							{
								throw new Exception();
							}
						}
					}
					catch (Exception e)
						when (!(e is DocuWorksException))
					{
						ThrowExceptionCanNotUse(value);
					}
				}
			}

			/// <summary>
			/// Reads the field without loading it. A combined value that is not a single member
			/// reports false.
			/// </summary>
			public bool IsDefined()
			{
				return Enum.IsDefined(typeof(DocuWorksAPI.XDW_STAMP_DATE_STYLE), mValue);
			}

			public bool IsDefined(DocuWorksAPI.XDW_STAMP_DATE_STYLE value)
			{
				return Enum.IsDefined(typeof(DocuWorksAPI.XDW_STAMP_DATE_STYLE), value);
			}

			public bool IsDefined(DocuWorksAPI.XDW_STAMP_DATE_STYLE_JA value)
			{
				return Enum.IsDefined(typeof(DocuWorksAPI.XDW_STAMP_DATE_STYLE), (DocuWorksAPI.XDW_STAMP_DATE_STYLE)value);
			}

			public bool IsDefined(int value)
			{
				return Enum.IsDefined(typeof(DocuWorksAPI.XDW_STAMP_DATE_STYLE), value);
			}

			public bool IsDefined(string value)
			{
				return Enum.IsDefined(typeof(DocuWorksAPI.XDW_STAMP_DATE_STYLE), value) ||
					Enum.IsDefined(typeof(DocuWorksAPI.XDW_STAMP_DATE_STYLE_JA), value);
			}

			public bool HasFlag(DocuWorksAPI.XDW_STAMP_DATE_STYLE value)
			{
				return Value.HasFlag(value);
			}

			public bool HasFlag(DocuWorksAPI.XDW_STAMP_DATE_STYLE_JA value)
			{
				return Value.HasFlag((DocuWorksAPI.XDW_STAMP_DATE_STYLE)value);
			}

			public bool HasFlag(int value)
			{
				return Value.HasFlag((DocuWorksAPI.XDW_STAMP_DATE_STYLE)value);
			}

			/// <summary>
			/// The string constructor goes through Any, so a '|' list is accepted here and every
			/// listed flag must be set for true.
			/// </summary>
			public bool HasFlag(string value)
			{
				try
				{
					return Value.HasFlag(new PropertyAttributeDateStyle(value).Value);
				}
				catch
				{
				}
				return false;
			}
		}

		#endregion PropertyAttributeDateStyle

		#region PropertyAttributeBasisYear

		/// <summary>
		/// An integer attribute whose range check depends on the base's mUnit scale.
		/// </summary>
		public class PropertyAttributeBasisYear : PropertyAttributeInt
		{
			#region Create

			public PropertyAttributeBasisYear() : base(0d)
			{
			}

			public PropertyAttributeBasisYear(int value) : base(value, 0d)
			{
			}

			public PropertyAttributeBasisYear(string value) : base(value, 0d)
			{
			}

			public PropertyAttributeBasisYear(object value) : base(value, 0d)
			{
			}

			public PropertyAttributeBasisYear(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName) :
				base(annotation, attributeName, 0d)
			{
			}

			#endregion Create

			/// <summary>
			/// Accepts values from mUnit up to 9999 times mUnit. The message divides by mUnit, so a
			/// user sees the value on the 1 to 9999 scale. Example with mUnit 1: 0 and 10000 throw,
			/// while 1 and 9999 pass.
			/// </summary>
			protected override void _ValidateValue(int value)
			{
				if ((mUnit > value) || (9999 * mUnit < value))
				{
					throw new DocuWorksException(new DocuWorksException.StackInfo(1),
						string.Format("{0}1～9999の範囲で指定してください。指定された値 [{1}]", _AttributeNameAndParticle(AttributeNameParticleType.は), (decimal)value / (decimal)mUnit));
				}
			}
		}

		#endregion PropertyAttributeBasisYear

		#region PropertyAttributeDateOrder

		/// <summary>
		/// Holds the order in which the stamp's date parts appear, with the same English and _JA
		/// handling as the border type but no validation.
		/// </summary>
		public class PropertyAttributeDateOrder : PropertyAttributeBase
		{
			#region Create

			public PropertyAttributeDateOrder()
			{
				// Without an annotation, the default is YMD.
				mValue = DocuWorksAPI.XDW_STAMP_DATE_ORDER.YMD;
			}

			public PropertyAttributeDateOrder(DocuWorksAPI.XDW_STAMP_DATE_ORDER value)
			{
				mValue = value;
			}

			public PropertyAttributeDateOrder(DocuWorksAPI.XDW_STAMP_DATE_ORDER_JA value)
			{
				mValue = (DocuWorksAPI.XDW_STAMP_DATE_ORDER)value;
			}

			public PropertyAttributeDateOrder(int value)
			{
				mValue = (DocuWorksAPI.XDW_STAMP_DATE_ORDER)value;
			}

			public PropertyAttributeDateOrder(string value)
			{
				Any = value;
			}

			public PropertyAttributeDateOrder(object value)
			{
				Any = value;
			}

			public PropertyAttributeDateOrder(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName) :
				base(annotation, attributeName)
			{
				if (mAttributeValue != null)
				{
					mValue = (DocuWorksAPI.XDW_STAMP_DATE_ORDER)mIntAttributeValue;
				}
			}

			#endregion Create

			private DocuWorksAPI.XDW_STAMP_DATE_ORDER mValue;

			/// <summary>
			/// Loads lazily from the attribute's integer form. The setter writes the decimal number
			/// without checking that it names a member.
			/// </summary>
			public DocuWorksAPI.XDW_STAMP_DATE_ORDER Value
			{
				get
				{
					if (mAttributeValue == null)
					{
						_GetAnnotationAttribute();
						mValue = (DocuWorksAPI.XDW_STAMP_DATE_ORDER)mIntAttributeValue;
					}
					return mValue;
				}
				set
				{
					if (Value == value)
					{
						return;
					}

					mValue = value;

					_SetAnnotationAttribute(((int)mValue).ToString());
				}
			}

			public string En
			{
				get
				{
					return Value.ToString();
				}
				set
				{
					if (string.IsNullOrWhiteSpace(value))
					{
						return;
					}

					var v = DocuWorksAPI.XDW_STAMP_DATE_ORDER.YMD;
					try
					{
						v = (DocuWorksAPI.XDW_STAMP_DATE_ORDER)Enum.Parse(typeof(DocuWorksAPI.XDW_STAMP_DATE_ORDER), value);
					}
					catch
					{
						ThrowExceptionCanNotUse(value);
					}
					Value = v;
				}
			}

			public string Ja
			{
				get
				{
					return ((DocuWorksAPI.XDW_STAMP_DATE_ORDER_JA)Value).ToString();
				}
				set
				{
					if (string.IsNullOrWhiteSpace(value))
					{
						return;
					}

					var v = DocuWorksAPI.XDW_STAMP_DATE_ORDER.YMD;
					try
					{
						v = (DocuWorksAPI.XDW_STAMP_DATE_ORDER)Enum.Parse(typeof(DocuWorksAPI.XDW_STAMP_DATE_ORDER_JA), value);
					}
					catch
					{
						ThrowExceptionCanNotUse(value);
					}
					Value = v;
				}
			}

			/// <summary>
			/// A string is tried as a _JA name first, then as an English name on ErrorNo -1. An
			/// int, either enum or another date-order object is assigned directly. Anything else
			/// ends in ThrowExceptionCanNotUse.
			/// </summary>
			public object Any
			{
				get
				{
					return Ja;
				}
				set
				{
					if (value == null)
					{
						return;
					}

					try
					{
						var v1 = value as string;
						if (v1 != null)
						{
							try
							{
								Ja = v1;
							}
							catch (DocuWorksException e)
							   when (-1 == e.ErrorNo)
							{
								En = v1;
							}
						}
						else if (value is int)
						{
							var val = (int)value;
							Value = (DocuWorksAPI.XDW_STAMP_DATE_ORDER)val;
						}
						else if (value is DocuWorksAPI.XDW_STAMP_DATE_ORDER)
						{
							var val = (DocuWorksAPI.XDW_STAMP_DATE_ORDER)value;
							Value = val;
						}
						else if (value is DocuWorksAPI.XDW_STAMP_DATE_ORDER_JA)
						{
							var val = (DocuWorksAPI.XDW_STAMP_DATE_ORDER_JA)value;
							Value = (DocuWorksAPI.XDW_STAMP_DATE_ORDER)val;
						}
						else
						{
							var val = value as PropertyAttributeDateOrder;
							if (val != null)
							{
								Value = val.Value;
							}
							else
							{
								throw new Exception();
							}
						}
					}
					catch (Exception e)
						when (!(e is DocuWorksException))
					{
						ThrowExceptionCanNotUse(value);
					}
				}
			}

			/// <summary>
			/// Tests the stored field without loading it from the annotation.
			/// </summary>
			public bool IsDefined()
			{
				return Enum.IsDefined(typeof(DocuWorksAPI.XDW_STAMP_DATE_ORDER), mValue);
			}

			public bool IsDefined(DocuWorksAPI.XDW_STAMP_DATE_ORDER value)
			{
				return Enum.IsDefined(typeof(DocuWorksAPI.XDW_STAMP_DATE_ORDER), value);
			}

			public bool IsDefined(DocuWorksAPI.XDW_STAMP_DATE_ORDER_JA value)
			{
				return Enum.IsDefined(typeof(DocuWorksAPI.XDW_STAMP_DATE_ORDER), (DocuWorksAPI.XDW_STAMP_DATE_ORDER)value);
			}

			public bool IsDefined(int value)
			{
				return Enum.IsDefined(typeof(DocuWorksAPI.XDW_STAMP_DATE_ORDER), value);
			}

			public bool IsDefined(string value)
			{
				return Enum.IsDefined(typeof(DocuWorksAPI.XDW_STAMP_DATE_ORDER), value) ||
					Enum.IsDefined(typeof(DocuWorksAPI.XDW_STAMP_DATE_ORDER_JA), value);
			}

			public bool HasFlag(DocuWorksAPI.XDW_STAMP_DATE_ORDER value)
			{
				return Value.HasFlag(value);
			}

			public bool HasFlag(DocuWorksAPI.XDW_STAMP_DATE_ORDER_JA value)
			{
				return Value.HasFlag((DocuWorksAPI.XDW_STAMP_DATE_ORDER)value);
			}

			public bool HasFlag(int value)
			{
				return Value.HasFlag((DocuWorksAPI.XDW_STAMP_DATE_ORDER)value);
			}

			/// <summary>
			/// Parsing happens in an unbound temporary instance, and any failure gives false.
			/// </summary>
			public bool HasFlag(string value)
			{
				try
				{
					return Value.HasFlag(new PropertyAttributeDateOrder(value).Value);
				}
				catch
				{
				}
				return false;
			}
		}

		#endregion PropertyAttributeDateOrder

		#region PropertyAttributeStampDate

		public partial class PropertyAttributeStampDate : PropertyAttributeBase
		{
			#region Create

			/// <summary>
			/// Starts at DateTime's default value, DateTime.MinValue.
			/// </summary>
			public PropertyAttributeStampDate()
			{
				mValue = new DateTime();
			}

			/// <summary>
			/// The number is taken as ticks of 100 ns, so even int.MaxValue is only about 214
			/// seconds past midnight on the first day of year 1.
			/// </summary>
			public PropertyAttributeStampDate(int value)
			{
				mValue = new DateTime(value);
			}

			public PropertyAttributeStampDate(string value)
			{
				Any = value;
			}

			public PropertyAttributeStampDate(object value)
			{
				Any = value;
			}

			/// <summary>
			/// Skips the base binding constructor and only records the parent and attribute name,
			/// because the value lives in the parent's year, month and day fields.
			/// </summary>
			public PropertyAttributeStampDate(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName)
			{
				mParentAnnotation = annotation;
				mAttributeName = attributeName;
			}

			#endregion Create

			private DateTime mValue;

			public DateTime Value
			{
				get
				{
					// When bound, joins the parent's year, month and day field values with slashes
					// and hands the text to Parse before returning mValue.
					if (mParentAnnotation != null)
					{
						Parse(mParentAnnotation.Attributes.YearField.Value + "/" +
							mParentAnnotation.Attributes.MonthField.Value + "/" +
							mParentAnnotation.Attributes.DayField.Value);
					}
					return mValue;
				}
				set
				{
					// Comparison uses the full DateTime, time included, so a value that differs
					// only in time still rewrites the fields.
					if (Value == value)
					{
						return;
					}

					if (mParentAnnotation != null)
					{
						// Fields are written in the order year, month, day. The year is padded to
						// four digits and the month and day to two, e.g. year 987, month 3, day 7
						// become "0987", "03" and "07".
						mParentAnnotation.Attributes.YearField.Value = value.Year.ToString("D4");

						mParentAnnotation.Attributes.MonthField.Value = value.Month.ToString("D2");

						mParentAnnotation.Attributes.DayField.Value = value.Day.ToString("D2");
					}

					// The time of day is kept only in mValue; the parent's fields hold just the
					// date parts.
					mValue = value;
				}
			}

			public string En
			{
				get
				{
					// In a custom format, '/' is replaced by the current culture's date separator,
					// so the text may not contain slashes.
					return Value.ToString("yyyy/MM/dd");
				}
				set
				{
					if (string.IsNullOrWhiteSpace(value))
					{
						return;
					}

					// A value that is not a date is refused, and the Value setter pushes a parsed
					// date to the parent's fields.
					DateTime parsed;
					if (!DateTime.TryParse(value, out parsed)) { ThrowExceptionCanNotUse(value); }
					Value = parsed;
				}
			}

			public string Ja
			{
				get
				{
					return Value.ToString("yyyy/MM/dd");
				}
				set
				{
					if (string.IsNullOrWhiteSpace(value))
					{
						return;
					}

					DateTime parsed;
					// DateTime.TryParse follows the current culture, so whether day or month comes
					// first in numeric text depends on that culture.
					if (!DateTime.TryParse(value, out parsed)) { ThrowExceptionCanNotUse(value); }
					Value = parsed;
				}
			}
		}

		#endregion PropertyAttributeStampDate
	}
}

#endregion BelvoRo.DocuWorksAnnotationAttribute
