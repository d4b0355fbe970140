/*
 * Wraps DocuWorks annotation attributes as typed property objects (integer, string, 255-byte
 * string, toggle) nested in DocuWorksAnnotationAttribute, plus Japanese-named aliases for them.
 * Each wrapper keeps its parent annotation, the attribute id and a cached string value; a null
 * cache means "not read yet", so the first Value read fetches from the document through
 * _GetAnnotationAttribute. Writes go through _SetAnnotationAttribute, which cleans the text, calls
 * the ANSI or wide API, and then restores any right- or bottom-anchored origin coordinate the
 * change may have moved. Wrappers built without an annotation keep their value only in memory,
 * because both the read and the write helpers return at once when no parent annotation is set.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Text;

namespace BelvoRo
{
	public partial class DocuWorksAnnotationAttribute : DocuWorksBase 
	{
		#region 汎用・共通クラス
		#region 基底クラス
		/// <summary>
		/// Shared state and helpers for every typed attribute wrapper: the parent annotation, which
		/// attribute it is, the raw string from the document and that string parsed as an int.
		/// </summary>
		public abstract class PropertyAttributeBase : DocuWorksBaseAnnotationCollectionEtc
		{
			/// <summary>
			/// The member names are the Japanese particles themselves; _AttributeNameAndParticle
			/// appends them via ToString to build the subject of an error message.
			/// </summary>
			protected enum AttributeNameParticleType
			{
				は,
				に,
			}

			/// <summary>
			/// Null for a detached wrapper, which turns _GetAnnotationAttribute,
			/// _SetAnnotationAttribute and _AttributeName into no-ops.
			/// </summary>
			protected DocuWorksAnnotation mParentAnnotation;
			protected DocuWorksAPI.XDW_ATN mAttributeName;
			/// <summary>
			/// Null marks "not read yet"; the subclasses' Value getters test this to decide whether
			/// to read from the document.
			/// </summary>
			protected string mAttributeValue;
			/// <summary>
			/// Always the int.TryParse result of mAttributeValue, so it is 0 for a null or
			/// non-numeric string.
			/// </summary>
			protected int mIntAttributeValue;

			/// <summary>
			/// Leaves mAttributeValue as "" rather than null, so a detached wrapper never tries a
			/// lazy read.
			/// </summary>
			protected PropertyAttributeBase()
			{
				mParentAnnotation = null;
				mAttributeName = DocuWorksAPI.XDW_ATN.Text;
				mAttributeValue = "";
				mIntAttributeValue = 0;
			}
			protected PropertyAttributeBase(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName)
				: this()
			{
				mParentAnnotation = annotation;
				mAttributeName = attributeName;

				if (mParentAnnotation == null) return;
				// A null mAttributeValue marks "not read yet", so the first Value access fetches
				// the value from the document. An annotation that this wrapper has just added
				// (IsAdded) starts from the type's default value instead.
				mAttributeValue = mParentAnnotation.IsAdded
						? DocuWorksAPI.getAnnotationAttributeDefaultValue(mParentAnnotation.Info.AnnotationType.Value, attributeName)
						: null;
				mIntAttributeValue = 0;
				// TryParse also accepts null and yields 0, so a not-yet-read attribute leaves the
				// int cache at 0.
				int.TryParse(mAttributeValue, out mIntAttributeValue);
			}

			/// <summary>
			/// Resolves the owning document through the full parent chain; any missing link passes
			/// null to the overload, and stackCount is raised by one for this extra frame.
			/// </summary>
			protected void ValidateDocumentHandle(int stackCount = 0)
			{
				ValidateDocumentHandle(mParentAnnotation?.ParentAnnotations?.ParentPage?.ParentPages?.ParentDocument, stackCount + 1);
			}

			#region 親のインスタンスが変わる場合がある(DocuWorksAnnotation.Attributeとか)ため、以下のアクセス方法をとる
			/// <summary>
			/// Walks the chain on every access instead of caching it; a broken chain gives a
			/// default-constructed handle.
			/// </summary>
			protected DocuWorksAPI.XDW_DOCUMENT_HANDLE _DocumentHandle
			{
				get { return mParentAnnotation?.ParentAnnotations?.ParentPage?.ParentPages?.ParentDocument?.Handle ?? new DocuWorksAPI.XDW_DOCUMENT_HANDLE(); }
			}
			protected DocuWorksAPI.XDW_ANNOTATION_INFO _AnnotationInfo
			{
				get { return mParentAnnotation?.Info ?? new DocuWorksAPI.XDW_ANNOTATION_INFO(); }
			}
			#endregion

			/// <summary>
			/// Refreshes both caches from the document. The wide-character API is used when
			/// CheckVersion(7, 0, 0) passes, otherwise the ANSI one; the int cache is re-parsed
			/// afterwards so the two caches stay in step.
			/// </summary>
			protected void _GetAnnotationAttribute()
			{
				if (mParentAnnotation == null) return;
				ValidateDocumentHandle();

				if (DocuWorks.CheckVersion(7, 0, 0))
				{
					DocuWorksAPI.XDW_GetAnnotationAttributeW(_AnnotationInfo.Handle, mAttributeName, ref mAttributeValue);
				}
				else
				{
					DocuWorksAPI.XDW_GetAnnotationAttribute(_AnnotationInfo.Handle, mAttributeName, ref mAttributeValue);
				}
				mIntAttributeValue = 0;
				int.TryParse(mAttributeValue, out mIntAttributeValue);

			}
			/// <summary>
			/// Writes one attribute and keeps anchored coordinates stable. The horizontal origin is
			/// recorded when the parent origin is on the right, or when the parent is on the left
			/// but this annotation's own origin is on the right; the vertical check is the same
			/// with bottom. Example: ParentOrigin LeftTop with Origin RightBottom sets both flags,
			/// so both origin values are read before the write and written back afterwards if they
			/// changed.
			/// </summary>
			protected void _SetAnnotationAttribute(string value)
			{
				if (mParentAnnotation == null) return;
				ValidateDocumentHandle();

				#region 指定先がFixedOrigin の場合は原点の座標を保持する
				//	対象1つ目のチェック(X座標関係)
				bool horPosFixedOriginFlg = false;
				int horPosOrigin = 0;
				switch (mParentAnnotation.ParentOrigin)
				{
					case DocuWorksAnnotation.ORIGIN_TYPE.LeftTop:
					case DocuWorksAnnotation.ORIGIN_TYPE.LeftBottom:
						switch (mParentAnnotation.Origin)
						{
							case DocuWorksAnnotation.ORIGIN_TYPE.RightTop:
							case DocuWorksAnnotation.ORIGIN_TYPE.RightBottom:
								horPosFixedOriginFlg = true;
								break;
						}
						break;
					case DocuWorksAnnotation.ORIGIN_TYPE.RightTop:
					case DocuWorksAnnotation.ORIGIN_TYPE.RightBottom:
						horPosFixedOriginFlg = true;
						break;
				}
				if (horPosFixedOriginFlg)
				{
					// Must be read before the write below, since the point is to have the value
					// from before the change.
					horPosOrigin = mParentAnnotation.Attributes.HorPosOrigin.Value;
				}
				//	対象2つ目のチェック(Y座標関係)
				bool verPosFixedOriginFlg = false;
				int verPosOrigin = 0;
				switch (mParentAnnotation.ParentOrigin)
				{
					case DocuWorksAnnotation.ORIGIN_TYPE.LeftTop:
					case DocuWorksAnnotation.ORIGIN_TYPE.RightTop:
						switch (mParentAnnotation.Origin)
						{
							case DocuWorksAnnotation.ORIGIN_TYPE.LeftBottom:
							case DocuWorksAnnotation.ORIGIN_TYPE.RightBottom:
								verPosFixedOriginFlg = true;
								break;
						}
						break;
					case DocuWorksAnnotation.ORIGIN_TYPE.LeftBottom:
					case DocuWorksAnnotation.ORIGIN_TYPE.RightBottom:
						verPosFixedOriginFlg = true;
						break;
				}
				if (verPosFixedOriginFlg)
				{
					verPosOrigin = mParentAnnotation.Attributes.VerPosOrigin.Value;
				}
				if (DocuWorks.Debug)
				{
					DocuWorks.DebugWriteLine("_SetAnnotationAttribute: FixedOrigin");
					DocuWorks.DebugWriteLine("  horPosFixedOriginFlg: [{0}]", horPosFixedOriginFlg);
					DocuWorks.DebugWriteLine("  horPosOrigin:         [{0}]", horPosOrigin);
					DocuWorks.DebugWriteLine("  verPosFixedOriginFlg: [{0}]", verPosFixedOriginFlg);
					DocuWorks.DebugWriteLine("  verPosOrigin:         [{0}]", verPosOrigin);
					DocuWorks.DebugWriteLine("");
				}
				#endregion

				//	制御コードの削除、改行コードの調整
				value = DocuWorksLib.DeletingControlCodesAndAdjustingLineFeedCodes(value);

				int result = 0;

				// The wide call needs three things: an attribute that accepts Unicode strings,
				// CheckVersion(7, 0, 0) passing, and _IsWideCharacterAllowed; anything else falls
				// back to the ANSI setter.
				if (DocuWorksAPI.isAttributeConfigurableUnicodeString(mAttributeName))
				{
					result = DocuWorks.CheckVersion(7, 0, 0) && _IsWideCharacterAllowed()
							? DocuWorksAPI.XDW_SetAnnotationAttributeW(_DocumentHandle, _AnnotationInfo.Handle, mAttributeName, value,
									DocuWorksAPI.XDW_TEXT.UNICODE_IFNECESSARY, DocuWorksAPI.XDW_CODEPAGE.DEFAULT)
							: DocuWorksAPI.XDW_SetAnnotationAttribute(_DocumentHandle, _AnnotationInfo.Handle, mAttributeName, value);
				}
				else
				{
					result = DocuWorksAPI.XDW_SetAnnotationAttribute(_DocumentHandle, _AnnotationInfo.Handle, mAttributeName, value);
				}

				// Any non-zero API result aborts before the cache or the annotation info is
				// touched, and the message carries the cleaned value.
				if (result != 0) throw new DocuWorksException(
						new DocuWorksException.StackInfo(1), result,
						string.Format("アノテーションアトリビュート [{0}] の設定に失敗しました。指定された値 [{1}]", mAttributeName, value));

				// Caches the cleaned string, not the caller's original, so a later Value read
				// matches what was stored.
				mAttributeValue = value;
				mParentAnnotation.ClearInfo();

				#region 指定先がFixedOrigin の場合は原点の座標を復元する
				if (horPosFixedOriginFlg)
				{
					if (DocuWorks.Debug)
					{
						DocuWorks.DebugWriteLine("  Attribute変更直後");
						DocuWorks.DebugWriteLine("    mParentAnnotation.Attribute.HorPosOrigin.Value: [{0}]", mParentAnnotation.Attributes.HorPosOrigin.Value);
						DocuWorks.DebugWriteLine("");
					}
					// Writes back only on a real difference, so an unchanged origin causes no
					// second attribute write.
					if (mParentAnnotation.Attributes.HorPosOrigin.Value != horPosOrigin)
					{
						mParentAnnotation.Attributes.HorPosOrigin.Value = horPosOrigin;
					}
					if (DocuWorks.Debug)
					{
						DocuWorks.DebugWriteLine("  HorPosOrigin復元後");
						DocuWorks.DebugWriteLine("    mParentAnnotation.Attribute.HorPosOrigin.Value: [{0}]", mParentAnnotation.Attributes.HorPosOrigin.Value);
						DocuWorks.DebugWriteLine("");
					}
				}
				// Same restore for the vertical origin; the debug text still says HorPosOrigin in
				// its label.
				if (verPosFixedOriginFlg)
				{
					if (DocuWorks.Debug)
					{
						DocuWorks.DebugWriteLine("  Attribute変更直後");
						DocuWorks.DebugWriteLine("    mParentAnnotation.Attribute.VerPosOrigin.Value: [{0}]", mParentAnnotation.Attributes.VerPosOrigin.Value);
						DocuWorks.DebugWriteLine("");
					}
					if (mParentAnnotation.Attributes.VerPosOrigin.Value != verPosOrigin)
					{
						mParentAnnotation.Attributes.VerPosOrigin.Value = verPosOrigin;
					}
					if (DocuWorks.Debug)
					{
						DocuWorks.DebugWriteLine("  HorPosOrigin復元後");
						DocuWorks.DebugWriteLine("    mParentAnnotation.Attribute.VerPosOrigin.Value: [{0}]", mParentAnnotation.Attributes.VerPosOrigin.Value);
						DocuWorks.DebugWriteLine("");
					}
				}
				// Assigning true again re-applies fit-on-page after the attribute change; it is
				// skipped when the flag is off.
				if (mParentAnnotation.FitOnPage)
				{
					mParentAnnotation.FitOnPage = true;
				}
				#endregion
			}

			/// <summary>
			/// Only TopField and BottomField are limited. If CheckVersion(9, 1, 7) passes, wide
			/// text is allowed. Otherwise, if CheckVersion(9, 0, 0) passes, it is refused. Below
			/// that it falls through to true. Example: 9.0.5 fails the first check and passes the
			/// second, so it returns false. Every other attribute returns true.
			/// </summary>
			private bool _IsWideCharacterAllowed()
			{
				switch (mAttributeName)
				{
					case DocuWorksAPI.XDW_ATN.TopField:
					case DocuWorksAPI.XDW_ATN.BottomField:
						if (DocuWorks.CheckVersion(9, 1, 7)) return true;
						if (DocuWorks.CheckVersion(9, 0, 0)) return false;
						break;
					default:
						break;
				}
				return true;
			}

			/// <summary>
			/// Converts by numeric value into the Japanese-named enum, so the two enums must share
			/// values; a detached wrapper gives "", which drops the name from error messages.
			/// </summary>
			protected string _AttributeName()
			{
				if (mParentAnnotation == null) return "";

				DocuWorksAPI.XDW_ATN_JA atnJA = (DocuWorksAPI.XDW_ATN_JA)mAttributeName;
				return atnJA.ToString();
			}
			/// <summary>
			/// An empty name stays empty, so no stray particle is added; otherwise the result is
			/// the name followed by は or に.
			/// </summary>
			protected string _AttributeNameAndParticle(AttributeNameParticleType particle)
			{
				string result = _AttributeName();
				if (result.Length == 0)
				{
					return result;
				}
				else
				{
					return result + particle.ToString();
				}
			}

			/// <summary>
			/// Swaps the lowest and the third byte and keeps the middle one: 0x123456 becomes
			/// 0x563412. Bits above 24 are dropped.
			/// </summary>
			protected int ConvertColorCode_BGR_to_RGB(int colorBGR)
			{
				int valueR = (colorBGR & 0xFF0000) >> 0x10;
				int valueG = (colorBGR & 0x00FF00) >> 0x08;
				return ((colorBGR & 0x0000FF) << 0x10) | (valueG << 0x08) | valueR;
			}
			/// <summary>
			/// Same byte swap as the method above; swapping twice gives the original, so one body
			/// serves both directions.
			/// </summary>
			protected int ConvertColorCode_RGB_to_BGR(int colorRGB)
			{
				int valueR = (colorRGB & 0xFF0000) >> 0x10;
				int valueG = (colorRGB & 0x00FF00) >> 0x08;
				return ((colorRGB & 0x0000FF) << 0x10) | (valueG << 0x08) | valueR;
			}
			/// <summary>
			/// The three-argument FromArgb yields a fully opaque colour; bits above 24 are ignored.
			/// </summary>
			protected Color ConvertColorCode_RGB_to_Color(int colorRGB)
			{
				return Color.FromArgb((colorRGB & 0xFF0000) >> 0x10, (colorRGB & 0x00FF00) >> 0x08, (colorRGB & 0x0000FF));
			}
			/// <summary>
			/// Alpha is discarded, so a round trip through Color keeps only the 24-bit RGB value.
			/// </summary>
			protected int ConvertColorCode_Color_to_RGB(Color color)
			{
				return (color.R << 0x10) | (color.G << 0x08) | color.B;
			}

			/// <summary>
			/// Never returns; StackInfo(1) points the exception at the calling frame.
			/// </summary>
			protected void ThrowExceptionCanNotUse(object value)
			{
				throw new DocuWorksException(
						new DocuWorksException.StackInfo(1),
						string.Format("{0}使用できない値が指定されています。指定された値 [{1}]", _AttributeNameAndParticle(AttributeNameParticleType.に), value));
			}
			protected void ThrowExceptionMustUseNumeric(object value)
			{
				throw new DocuWorksException(
						new DocuWorksException.StackInfo(1),
						string.Format("{0}数字を指定してください。指定された値 [{1}]", _AttributeNameAndParticle(AttributeNameParticleType.は), value));
			}
		}
		#endregion
		#region 整数型(INT)
		/// <summary>
		/// Integer attribute whose stored value is the display value times 10^exponent. Example:
		/// exponent 2 gives mUnit 100, so a stored 1250 reads as "12.5" through En or Ja.
		/// </summary>
		public class PropertyAttributeInt : PropertyAttributeBase
		{
			/// <summary>
			/// Local copy of the value; for a document-backed wrapper it is filled from
			/// mIntAttributeValue on the first read.
			/// </summary>
			protected int mValue;
			protected int mUnit;

			public PropertyAttributeInt(double exponent = 0.0)
			{
				mValue = 0;
				CalcUnit(exponent);
			}
			public PropertyAttributeInt(int value, double exponent = 0.0)
			{
				mValue = value;
				CalcUnit(exponent);
			}
			/// <summary>
			/// CalcUnit runs before Any so that the string is scaled by the right unit.
			/// </summary>
			public PropertyAttributeInt(string value, double exponent = 0.0)
			{
				mValue = 0;
				CalcUnit(exponent);
				Any = value;
			}
			public PropertyAttributeInt(object value, double exponent = 0.0)
			{
				mValue = 0;
				CalcUnit(exponent);
				Any = value;
			}
			/// <summary>
			/// Takes the parsed int only when the base constructor already knows the value, which
			/// happens for a just-added annotation; otherwise the first Value read loads it.
			/// </summary>
			public PropertyAttributeInt(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName, double exponent = 0.0)
				: base(annotation, attributeName)
			{
				if(mAttributeValue != null)
				{
					mValue = mIntAttributeValue;
				}
				CalcUnit(exponent);
			}

			/// <summary>
			/// The result is truncated to int, so a fractional exponent gives a whole-number unit
			/// (exponent 1.5 gives 31).
			/// </summary>
			private void CalcUnit(double exponent)
			{
				mUnit = (int) Math.Pow(10.0, exponent);
			}

			/// <summary>
			/// The getter does the lazy read. The setter compares against the current value first,
			/// which may itself trigger that read; an equal value skips validation and the write,
			/// and otherwise the value is validated, stored locally and written as its decimal
			/// string.
			/// </summary>
			virtual public int Value
			{
				get
				{
					if(mAttributeValue == null)
					{
						_GetAnnotationAttribute();
						mValue = mIntAttributeValue;
					}
					return mValue;
				}
				set
				{
					if(Value != value)
					{
						_ValidateValue(value);
						mValue = value;
						_SetAnnotationAttribute(mValue.ToString());
					}
				}
			}
			/// <summary>
			/// Parses as decimal, multiplies by mUnit and truncates toward zero: "1.239" with mUnit
			/// 100 gives 123.9, stored as 123. Blank input is ignored and does not clear the value.
			/// </summary>
			virtual public string En
			{
				get{ return ((decimal) Value / mUnit).ToString(); }
				set
				{
					if(string.IsNullOrWhiteSpace(value)) return;
					decimal tempValue;
					if(!decimal.TryParse(value, out tempValue))
					{
						ThrowExceptionMustUseNumeric(value);
					}
					Value = (int) (tempValue * mUnit);
				}
			}
			/// <summary>
			/// Same behaviour as En here, kept as a separate virtual so subclasses can give each
			/// language its own parsing.
			/// </summary>
			virtual public string Ja
			{
				get{ return ((decimal) Value / mUnit).ToString(); }
				set
				{
					if(string.IsNullOrWhiteSpace(value)) return;
					decimal tempValue;
					if(!decimal.TryParse(value, out tempValue))
					{
						ThrowExceptionMustUseNumeric(value);
					}
					Value = (int) (tempValue * mUnit);
				}
			}
			/// <summary>
			/// Routes values by runtime type. A string goes through Ja, and falls back to En only
			/// when Ja throws a DocuWorksException with ErrorNo -1. Decimal, double and float go
			/// through Ja, so they are scaled, but an int is taken as the raw stored value: with
			/// mUnit 100, Any = 5 stores 5 while Any = 5.0 stores 500. Any other type throws, and
			/// null is ignored.
			/// </summary>
			virtual public object Any
			{
				get { return Ja; }
				set
				{
					if (value == null) return;
					string v = value as string;
					if (v != null)
					{
						try
						{
							Ja = v;
						}
						catch (DocuWorksException e) when (e.ErrorNo == -1)
						{
							En = v;
						}
					}
					else if (value is decimal)
					{
						decimal v1 = (decimal)value;
						Ja = v1.ToString();
					}
					else if (value is double)
					{
						double v2 = (double)value;
						Ja = v2.ToString();
					}
					else if (value is float)
					{
						float v3 = (float)value;
						Ja = v3.ToString();
					}
					else if (value is int)
					{
						int v4 = (int)value;
						Value = v4;
					}
					else
					{
						ThrowExceptionMustUseNumeric(value);
					}
				}
			}

			/// <summary>
			/// Hook that runs only for a real change, before the value is stored or written;
			/// throwing here leaves both untouched.
			/// </summary>
			virtual protected void _ValidateValue(int value) { }
		}
		#endregion
		#region 文字列型 (String)
		/// <summary>
		/// String attribute that uses the same lazy-read and write-on-change pattern as the integer
		/// wrapper.
		/// </summary>
		public class PropertyAttributeString : PropertyAttributeBase
		{
			protected string mValue;

			public PropertyAttributeString()
			{
				mValue = "";
			}
			public PropertyAttributeString(string value)
			{
				mValue = value ?? "";
			}
			/// <summary>
			/// Goes through Any, so a non-string argument is stored as its ToString() text and null
			/// becomes "".
			/// </summary>
			public PropertyAttributeString(object value)
			{
				Any = value;
			}
			/// <summary>
			/// Copies the value only when the base constructor supplied one; otherwise mValue stays
			/// unset until Value triggers the read.
			/// </summary>
			public PropertyAttributeString(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName)
				: base(annotation, attributeName)
			{
				if(mAttributeValue != null)
				{
					mValue = mAttributeValue;
				}
			}

			/// <summary>
			/// The setter normalises null to "" before comparing, so assigning null to an empty
			/// attribute causes no write.
			/// </summary>
			virtual public string Value
			{
				get
				{
					if (mAttributeValue == null)
					{
						_GetAnnotationAttribute();
						mValue = mAttributeValue;
					}
					return mValue;
				}
				set
				{
					if (value == null) value = "";
					if (Value != value)
					{
						_ValidateValue(value);
						mValue = value;
						_SetAnnotationAttribute(mValue);
					}
				}
			}
			virtual public string En
			{
				get { return Value; }
				set { Value = value; }
			}
			virtual public string Ja
			{
				get { return Value; }
				set { Value = value; }
			}
			/// <summary>
			/// The getter returns the field directly, without the lazy read that Value performs.
			/// </summary>
			public object Any
			{
				get { return mValue; }
				set
				{
					if (value == null) value = "";
					Value = value as string ?? value.ToString();
				}
			}

			virtual protected void _ValidateValue(string value) { }
		}
		#region 最大255バイト文字列型 (String255Byte)
		/// <summary>
		/// String attribute limited to 255 bytes when encoded as Shift_JIS.
		/// </summary>
		public class PropertyAttributeString255Byte : PropertyAttributeString
		{
			public PropertyAttributeString255Byte()
			{ 
				mValue = "";
			}
			public PropertyAttributeString255Byte(string value)
			{
				mValue = value;
			}
			/// <summary>
			/// Copies mAttributeValue even when it is null; the lazy read in Value still covers
			/// that case.
			/// </summary>
			public PropertyAttributeString255Byte(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName)
				: base(annotation, attributeName)
			{
				mValue = mAttributeValue;
			}

			/// <summary>
			/// Counts Shift_JIS bytes, not characters: 255 ASCII characters pass, but 128
			/// double-byte characters (256 bytes) throw.
			/// </summary>
			protected override void _ValidateValue(string value)
			{
				if (Encoding.GetEncoding("Shift_JIS").GetByteCount(value) > 255)
				{
					throw new DocuWorksException(
						new DocuWorksException.StackInfo(1),
						_AttributeNameAndParticle(AttributeNameParticleType.は) + "最大255バイトです。指定された値 [" + value + "]");
				}
			}
		}
		#endregion
		#endregion
		#region トグル型 (Toggle)
		public partial class PropertyAttributeToggle : PropertyAttributeBase
		{
			/// <summary>
			/// Holds the toggle state; both constructors shown here leave the wrapper detached,
			/// starting from OFF or from the given value.
			/// </summary>
			protected DocuWorksAPI.XDW_TOGGLE mValue;

			public PropertyAttributeToggle()
			{
				mValue = DocuWorksAPI.XDW_TOGGLE.OFF;
			}
			public PropertyAttributeToggle(DocuWorksAPI.XDW_TOGGLE value)
			{
				mValue = value;
			}
		}
		#endregion
		#endregion
	}

	public partial class DocuWorksAnnotationAttribute : DocuWorksBase
	{
		#region 汎用・共通クラスを使った定義
		#region アノテーション共通 (AnnotationType.All)
		/// <summary>
		/// Created on first access from the parent annotation alone and then reused.
		/// </summary>
		public PropertyAttributeAnnotationKey Key
		{
			get
			{
				if (mKey == null) mKey = new PropertyAttributeAnnotationKey(mParentAnnotation);
				return mKey;
			}
		}
		#endregion
		#region 付箋、テキストボックス、走り書き (AnnotationType.Fusen, AnnotationType.TextBox, AnnotationType.Scribble, AnnotationType.OverWrite, AnnotationType.Redact, AnnotationType.Rect, AnnotationType.Ellipse)
		/// <summary>
		/// TextOnFusen and TextRecursiveOnFusen share one wrapper type and differ only in the
		/// attribute id they pass; each is created lazily and kept.
		/// </summary>
		public PropertyAttributeTextOnFusen TextOnFusen
		{
			get
			{
				if (mTextOnFusen == null) mTextOnFusen = new PropertyAttributeTextOnFusen(mParentAnnotation, DocuWorksAPI.XDW_ATN.TextOnFusen);
				return mTextOnFusen;
			}
		}
		public PropertyAttributeTextOnFusen TextRecursiveOnFusen
		{
			get
			{
				if (mTextRecursiveOnFusen == null) mTextRecursiveOnFusen = new PropertyAttributeTextOnFusen(mParentAnnotation, DocuWorksAPI.XDW_ATN.TextRecursiveOnFusen);
				return mTextRecursiveOnFusen;
			}
		}
		#endregion
		#region テキストボックス (AnnotationType.TextBox)
		/// <summary>
		/// The Japanese-named properties below only return the member of the same meaning, so both
		/// names reach the same wrapper that member returns.
		/// </summary>
		public PropertyAttributeString テキスト
		{
			get { return Text; }
		}
		public PropertyAttributeString フォント名
		{
			get { return FontName; }
		}
		public PropertyAttributeFontStyle フォントスタイル
		{
			get { return FontStyle; }
		}
		public PropertyAttributeFontStyleItalic フォントスタイルイタリック
		{
			get { return FontStyleItalic; }
		}
		public PropertyAttributeFontStyleBold フォントスタイルボールド
		{
			get { return FontStyleBold; }
		}
		public PropertyAttributeFontStyleUnderline フォントスタイル下線
		{
			get { return FontStyleUnderline; }
		}
		public PropertyAttributeFontStyleStrikeOut フォントスタイル取り消し線
		{
			get { return FontStyleStrikeOut; }
		}
		public PropertyAttributeFontSize フォントサイズ
		{
			get { return FontSize; }
		}
		public PropertyAttributeColor 文字色
		{
			get { return ForeColor; }
		}
		public PropertyAttributeFontPitchAndFamily フォントのピッチとファミリー
		{
			get { return FontPitchAndFamily; }
		}
		public PropertyAttributeFontPitch フォントのピッチ
		{
			get { return FontPitch; }
		}
		public PropertyAttributeFontFamily フォントのファミリー
		{
			get { return FontFamily; }
		}
		public PropertyAttributeCharSet フォントの文字セット
		{
			get { return FontCharSet; }
		}
		public PropertyAttributeBackColor 背景色
		{
			get { return BackColor; }
		}
		public PropertyAttributeWordWrap テキストの折り返し
		{
			get { return WordWrap; }
		}
		public PropertyAttributeTextDirection テキストの書字方向
		{
			get { return TextDirection; }
		}
		public PropertyAttributeTextOrientation テキストの回転角度
		{
			get { return TextOrientation; }
		}
		public PropertyAttributeLineSpace テキストの行間
		{
			get { return LineSpace; }
		}
		public PropertyAttributeTextSpacing テキストの文字間隔
		{
			get { return TextSpacing; }
		}
		public PropertyAttributeTextMargin テキストの上マージン
		{
			get { return TextTopMargin; }
		}
		public PropertyAttributeTextMargin テキストの左マージン
		{
			get { return TextLeftMargin; }
		}
		public PropertyAttributeTextMargin テキストの下マージン
		{
			get { return TextBottomMargin; }
		}
		public PropertyAttributeTextMargin テキストの右マージン
		{
			get { return TextRightMargin; }
		}
		public PropertyAttributeToggle テキストの高さ自動調整
		{
			get { return TextAutoResizeHeight; }
		}
		#endregion
		#region リンクボタン (AnnotationType.LinkButton)
		public PropertyAttributeString リンクボタンのタイトル
		{
			get { return Caption; }
		}
		public PropertyAttributeToggle アイコンの表示
		{
			get { return ShowIcon; }
		}
		public PropertyAttributeToggle リンクボタンの表示
		{
			get { return Invisible; }
		}
		public PropertyAttributeToggle 自動サイズ調整
		{
			get { return AutoResize; }
		}
		public PropertyAttributeToggle ツールチップの表示
		{
			get { return Tooltip; }
		}
		public PropertyAttributeString255Byte ツールチップ
		{
			get { return Tooltip_String; }
		}
		public PropertyAttributeLinkType リンクの種類
		{
			get { return LinkType; }
		}
		public PropertyAttributeString255Byte DocuWorksファイルのパス
		{
			get { return XdwPath; }
		}
		public PropertyAttributePathRelative DocuWorksファイルのパスのタイプ
		{
			get { return XdwPath_Relative; }
		}
		public PropertyAttributeXdwLink リンク先の指定
		{
			get { return XdwLink; }
		}
		public PropertyAttributePageFrom リンク先ページの指定
		{
			get { return PageFrom; }
		}
		public PropertyAttributeString リンク先の内部DocuWorksドキュメント名
		{
			get { return XdwNameInXbd; }
		}
		public PropertyAttributeInt リンク先のDocuWorksファイルのページ番号
		{
			get { return XdwPage; }
		}
		public PropertyAttributeString255Byte リンクアノテーションのタイトル
		{
			get { return LinkAtn_Title; }
		}
		public PropertyAttributeString255Byte その他のファイルのパス
		{
			get { return OtherFilePath; }
		}
		public PropertyAttributePathRelative その他のファイルのパスのタイプ
		{
			get { return OtherFilePath_Relative; }
		}
		public PropertyAttributeString255Byte メールアドレス
		{
			get { return MailAddress; }
		}
		#endregion
		#region 付箋、線 (AnnotationType.Fusen, AnnotationType.Rect, AnnotationType.Ellipse, AnnotationType.Polyline, AnnotationType.Polygon, AnnotationType.Overwrite)
		public PropertyAttributeFusenColor 付箋の色
		{
			get { return FillColorFusen; }
		}
		public PropertyAttributeBorderWidth 線の太さ
		{
			get { return BorderWidth; }
		}
		public PropertyAttributeColor 線の色
		{
			get { return BorderColor; }
		}
		public PropertyAttributeBorderTransparent 線の透過
		{
			get { return BorderTransparent; }
		}
		public PropertyAttributeArrowheadType 直線の矢印の種類
		{
			get { return ArrowheadType; }
		}
		public PropertyAttributeArrowheadStyle 直線の矢印のスタイル
		{
			get { return ArrowheadStyle; }
		}
		public PropertyAttributePoints ポイント
		{
			get { return Points; }
		}
		public PropertyAttributeBorderType 線の種類
		{
			get { return BorderType; }
		}
		public PropertyAttributeToggle 線の表示
		{
			get { return BorderStyle; }
		}
		public PropertyAttributeToggle 塗りつぶし
		{
			get { return FillStyle; }
		}
		public PropertyAttributeColor 塗りつぶしの色
		{
			get { return FillColor; }
		}
		public PropertyAttributeToggle 塗りつぶしの透過
		{
			get { return FillTransparent; }
		}
		#endregion
		#region 日付印 (AnnotationType.StampDate)
		public PropertyAttributeString 上欄のテキスト
		{
			get { return TopField; }
		}
		public PropertyAttributeString 下欄のテキスト
		{
			get { return BottomField; }
		}
		public PropertyAttributeDateStyle 日付設定
		{
			get { return DateStyle; }
		}
		public PropertyAttributeToggle 基準年設定
		{
			get { return BasisYearStyle; }
		}
		public PropertyAttributeBasisYear 日付設定の基準年
		{
			get { return BasisYear; }
		}
		public PropertyAttributeString 日付欄の先頭1文字
		{
			get { return DateField_FirstChar; }
		}
		public PropertyAttributeString 日付欄の年
		{
			get { return YearField; }
		}
		public PropertyAttributeString 日付欄の月
		{
			get { return MonthField; }
		}
		public PropertyAttributeString 日付欄の日
		{
			get { return DayField; }
		}
		public PropertyAttributeString 日付の書式設定
		{
			get { return DateFormat; }
		}
		public PropertyAttributeDateOrder 年月日の表示順
		{
			get { return DateOrder; }
		}
		public PropertyAttributeStampDate 日付印の日付
		{
			get { return StampDate; }
		}
		#endregion
		#region 多角形 (AnnotationType.Polyline, AnnotationType.Polygon)
		public PropertyAttributeClose 多角形のタイプ
		{
			get { return Close; }
		}
		#endregion
		#region 特殊位置を示す属性 (AnnotationType.All)
		#region 座標 (AnnotationType.All)
		/// <summary>
		/// Position, size and origin aliases return PropertyAnnotationInfo wrappers rather than
		/// attribute wrappers.
		/// </summary>
		public PropertyAnnotationInfoPosition X座標
		{
			get { return HorPos; }
		}
		public PropertyAnnotationInfoPosition Y座標
		{
			get { return VerPos; }
		}
		#endregion
		#region サイズ (AnnotationType.All)
		public PropertyAnnotationInfoSize 幅
		{
			get { return Width; }
		}
		public PropertyAnnotationInfoSize 高さ
		{
			get { return Height; }
		}
		#endregion
		#region 右端または下端の座標 (AnnotationType.All)
		public PropertyAnnotationInfoHorPosRight X座標右
		{
			get { return HorPosRight; }
		}
		public PropertyAnnotationInfoVerPosBottom Y座標下
		{
			get { return VerPosBottom; }
		}
		#endregion
		#region 原点の座標 (AnnotationType.All)
		public PropertyAnnotationInfoHorPosOrigin X座標原点
		{
			get { return HorPosOrigin; }
		}
		public PropertyAnnotationInfoVerPosOrigin Y座標原点
		{
			get { return VerPosOrigin; }
		}
		public PropertyAnnotationInfoHorPosPageBased X座標ページ基準
		{
			get { return HorPosPageBased; }
		}
		public PropertyAnnotationInfoVerPosPageBased Y座標ページ基準
		{
			get { return VerPosPageBased; }
		}
		public PropertyAnnotationInfoHorPosOriginPageBased X座標原点ページ基準
		{
			get { return HorPosOriginPageBased; }
		}
		public PropertyAnnotationInfoVerPosOriginPageBased Y座標原点ページ基準
		{
			get { return VerPosOriginPageBased; }
		}
		#endregion
		#region 左端上端右端下端(VBScript用：クラス名の冗長性を避けるため)
		public PropertyAnnotationInfoPosition 左
		{
			get { return HorPos; }
		}
		public PropertyAnnotationInfoPosition 上
		{
			get { return VerPos; }
		}
		public PropertyAnnotationInfoHorPosRight 右
		{
			get { return HorPosRight; }
		}
		public PropertyAnnotationInfoVerPosBottom 下
		{
			get { return VerPosBottom; }
		}
		#endregion
		#region 指定された値
		/// <summary>
		/// Unlike the neighbouring position aliases, these return plain integer attribute wrappers.
		/// </summary>
		public PropertyAttributeInt X座標指定された値
		{
			get { return HorPosSpecified; }
		}
		public PropertyAttributeInt Y座標指定された値
		{
			get { return VerPosSpecified; }
		}
		#endregion
		#region 2点間のX座標上の移動量 (AnnotationType.Line, AnnotationType.Arrow)
		public PropertyAttributeVectorOfStraightLine X座標上の移動量
		{
			get { return HorVec; }
		}
		public PropertyAttributeVectorOfStraightLine Y座標上の移動量
		{
			get { return VerVec; }
		}
		#endregion
		#region 始点の座標 (AnnotationType.Line, AnnotationType.Arrow)
		public PropertyAttributeStartPositionOfStraightLine X座標始点
		{
			get { return HorPosStart; }
		}
		public PropertyAttributeStartPositionOfStraightLine Y座標始点
		{
			get { return VerPosStart; }
		}
		#endregion
		#region クラス名の冗長性を避けるため
		public PropertyAttributeAnnotationKey キー
		{
			get { return Key; }
		}
		public PropertyAttributeTextOnFusen 付箋上のテキスト
		{
			get { return TextOnFusen; }
		}
		public PropertyAttributeTextOnFusen 付箋上のテキスト再帰的
		{
			get { return TextRecursiveOnFusen; }
		}
		#endregion
		#endregion
		#endregion

		//	共通：
		public void ClearPositionAndSize()
		{
			// Resets only these eight cached position and size fields; the page-based, specified,
			// vector and start-point members are not touched here.
			mHorPos = null;
			mVerPos = null;
			mWidth = null;
			mHeight = null;
			mHorPosRight = null;
			mVerPosBottom = null;
			mHorPosOrigin = null;
			mVerPosOrigin = null;
		}
	}
}
