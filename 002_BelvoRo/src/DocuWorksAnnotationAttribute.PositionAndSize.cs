/*
 * Integer annotation attributes are stored as scaled integers and exposed both as raw ints and as
 * decimal strings, with mUnit as the factor between them. PropertyAnnotationInfoInt runs each set
 * through the same steps: parse, scale, run the _ValidateValue hook, store, then write out. The
 * position and size subclasses override that hook to clamp or reject values outside millimetre
 * limits. HorPosRight, VerPosBottom and HorPosOrigin ignore their own mValue when read. They
 * derive a right or bottom edge, or a position measured from another origin, from a wrapped
 * position object and a wrapped size object. Their setters write only to the position object, so
 * its validation and write-back apply and the size stays unchanged.
 */
using System;

namespace BelvoRo
{
	/// <summary>
	/// アノテーション アトリビュートクラス
	/// </summary>
	public partial class DocuWorksAnnotationAttribute : DocuWorksBase
	{
		/// <summary>
		/// 整数 アノテーション属性情報クラス (内部用)
		/// </summary>
		public partial class PropertyAnnotationInfoInt : DocuWorksAnnotationAttribute.PropertyAnnotationInfoBase
		{
			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="annotation">親アノテーション</param>
			/// <param name="attributeName">アノテーション属性名</param>
			/// <param name="exponent">((値/単位) / 10) の 10 の指数</param>
			public PropertyAnnotationInfoInt(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName, double exponent = 0)
				: base(annotation, attributeName)
			{
				// Seeds mValue from mIntPropertyValue. CalcUnit below only fixes the scale and
				// does not alter the stored integer.
				mValue = mIntPropertyValue;
				CalcUnit(exponent);
			}

			/// <summary>
			/// ((値/単位) / 10) の 10 の指数
			/// </summary>
			/// <param name="exponent"></param>
			private void CalcUnit(double exponent)
			{
				// Sets the factor between the stored integer and the decimal text. Exponent 0
				// gives 1 and exponent 2 gives 100, so a stored 1234 reads as 12.34. The int cast
				// truncates a fractional result, so exponent 1.5 gives 31.
				mUnit = (int)(Math.Pow(10, exponent));
			}

			/// <summary>
			/// 設定された値
			/// </summary>
			public virtual int Value
			{
				get
				{
					return mValue;
				}
				set
				{
					// Assigning the current value returns early, so neither validation nor
					// _SetAnnotationInfo runs. The En and Ja setters of this class have no such
					// check and always validate and write.
					if (Value == value)
					{
						return;
					}

					int newValidValue = value;
					// The candidate is passed by ref so an override can clamp it or throw before
					// mValue changes. If it throws, mValue keeps its old value.
					_ValidateValue(ref newValidValue);
					mValue = newValidValue;

					// Writes out the value that was validated and already stored in mValue.
					_SetAnnotationInfo(mValue);
				}
			}

#pragma warning disable CA1822 // メンバーを static に設定します
			/// <summary>
			/// 設定された値 (英語)
			/// </summary>
			public virtual string En
			{
				get
				{
					// Divides in decimal so the scaled value is exact: with mUnit 100, a stored
					// 1234 becomes "12.34". The text is formatted with the current culture.
					return ((decimal)Value / mUnit).ToString();
				}
				set
				{
					// Null, empty or whitespace-only input is ignored and leaves the value
					// unchanged.
					if (string.IsNullOrWhiteSpace(value))
					{
						return;
					}

					decimal parsed;
					// TryParse without a culture argument reads the current culture, so the
					// accepted decimal separator depends on the thread's settings.
					if (!decimal.TryParse(value, out parsed))
					{
						ThrowExceptionMustUseNumeric(value);
					}

					// Scales back to stored units and truncates toward zero. With mUnit 100,
					// "12.345" gives 1234.5 and is stored as 1234, and "-0.019" gives -1. A
					// product beyond the int range makes the cast throw OverflowException.
					int newValidValue = (int)(parsed * mUnit);
					_ValidateValue(ref newValidValue);
					mValue = newValidValue;
					_SetAnnotationInfo(mValue);
				}
			}

			/// <summary>
			/// 設定された値 (日本語)
			/// </summary>
			public virtual string Ja
			{
				get
				{
					// Same conversion as En in both directions. The two properties read and write
					// the same mValue.
					return ((decimal)Value / mUnit).ToString();
				}
				set
				{
					if (string.IsNullOrWhiteSpace(value))
					{
						return;
					}

					decimal parsed;
					if (!decimal.TryParse(value, out parsed))
					{
						ThrowExceptionMustUseNumeric(value);
					}

					int newValidValue = (int)(parsed * mUnit);
					_ValidateValue(ref newValidValue);
					mValue = newValidValue;
					_SetAnnotationInfo(mValue);
				}
			}

			/// <summary>
			/// 設定された値 (object) (おまけ)
			/// </summary>
			public virtual object Any
			{
				get
				{
					// Reads return the Ja text, such as "12.34", rather than the stored int.
					return Ja;
				}
				set
				{
					if (value == null)
					{
						return;
					}

					if (value is string)
					{
						string strValue = (string)value;

						// A string first goes through the Ja setter. Only a DocuWorksException
						// with ErrorNo -1 leads to a second attempt through En; any other
						// exception propagates.
						try
						{
							Ja = strValue;
						}
						catch (DocuWorksException ex) when (ex.ErrorNo == -1)
						{
							// 値取得失敗
							En = strValue;
						}

						return;
					}

					if (value is decimal)
					{
						decimal decValue = (decimal)value;
						// Decimal, double and float values are turned into text and parsed back,
						// so they are read in display units and scaled. With mUnit 100, 12.5 is
						// stored as 1250.
						Ja = decValue.ToString();
						return;
					}

					if (value is double)
					{
						double decValue = (double)value;
						Ja = decValue.ToString();
						return;
					}

					if (value is float)
					{
						float decValue = (float)value;
						Ja = decValue.ToString();
						return;
					}

					if (value is int)
					{
						int decValue = (int)value;
						// An int is taken as the raw stored value with no scaling. With mUnit 100,
						// Any = 12 stores 12 (read back as "0.12"), while Any = 12.0 stores 1200.
						Value = decValue;
						return;
					}

					// Any other type reaches this call, including boxed long or short values,
					// since they do not match int.
					ThrowExceptionMustUseNumeric(value);
				}
			}
#pragma warning restore CA1822 // メンバーを static に設定します

			/// <summary>
			/// 値の確定
			/// </summary>
			/// <param name="value"></param>
			virtual protected void _ValidateValue(ref int value)
			{
				// 派生クラスでオーバーライドすれば良い
			}
		}

		/// <summary>
		/// 座標 (整数)  アノテーション属性情報クラス (内部用)
		/// </summary>
		public class PropertyAnnotationInfoPosition : DocuWorksAnnotationAttribute.PropertyAnnotationInfoInt
		{
			/// <summary>
			/// コンストラクタ
			/// </summary>
			public PropertyAnnotationInfoPosition()
				: base(0)
			{
				// The standalone default skips validation and write-back by assigning the field
				// directly.
				mValue = 0;
			}

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="value"></param>
			public PropertyAnnotationInfoPosition(int value)
				: base(0)
			{
				// The int is stored as is and treated as already scaled, bypassing _ValidateValue
				// and _SetAnnotationInfo.
				mValue = value;
			}

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="value"></param>
			public PropertyAnnotationInfoPosition(string value)
				: base(0)
			{
				// A string goes through Any, so it is parsed and scaled like user input rather
				// than stored raw.
				Any = value;
			}

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="value"></param>
			public PropertyAnnotationInfoPosition(object value)
				: base(0)
			{
				Any = value;
			}

			/// <summary>
			/// コンストラクタ (アノテーション オブジェクトから呼び出す場合)
			/// </summary>
			/// <param name="annotation">親アノテーション</param>
			/// <param name="attributeName">アノテーション属性名</param>
			public PropertyAnnotationInfoPosition(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName)
				: base(annotation, attributeName, 2)
			{
			}

			/// <summary>
			/// 値の確定
			/// </summary>
			/// <param name="value"></param>
			override protected void _ValidateValue(ref int value)
			{
				// A value with no parent annotation, or with attribute NO, is not range-checked.
				if ((mParentAnnotation == null) || (mAttributeName == DocuWorksAPI.XDW_ATN.NO))
				{
					return;
				}

				// When FitOnPage is true, out-of-range positions are clamped rather than rejected.
				// With mUnit 100, 250000 becomes 240000 and -300000 becomes -240000.
				if (mParentAnnotation.FitOnPage)
				{
					if (value < (-2400 * mUnit))
					{
						value = -2400 * mUnit;
					}
					else if ((2400 * mUnit) < value)
					{
						value = 2400 * mUnit;
					}
				}
				else
				{
					// Otherwise any value outside -2400..2400 display units throws, with both
					// bounds inclusive. The message shows the value divided by mUnit, so 250000 is
					// reported as 2500.
					if (((-2400 * mUnit) > value) || ((2400 * mUnit) < value))
					{
						throw new DocuWorksException(new DocuWorksException.StackInfo(1), string.Format("{0}-2400～2400mmの範囲で指定してください。指定された値 [{1}]",
							_AttributeNameAndParticle(DocuWorksAnnotationAttribute.PropertyAnnotationInfoBase.AttributeNameParticleType.は),
							((decimal)value / (decimal)mUnit)));
					}
				}
			}
		}

		/// <summary>
		/// サイズ (整数) アノテーション属性情報クラス (内部用)
		/// </summary>
		public class PropertyAnnotationInfoSize : DocuWorksAnnotationAttribute.PropertyAnnotationInfoInt
		{
			/// <summary>
			/// コンストラクタ
			/// </summary>
			public PropertyAnnotationInfoSize()
				: base(0)
			{
				mValue = 0;
			}

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="value"></param>
			public PropertyAnnotationInfoSize(int value)
				: base(0)
			{
				mValue = value;
			}

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="value"></param>
			public PropertyAnnotationInfoSize(string value)
				: base(0)
			{
				Any = value;
			}

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="value"></param>
			public PropertyAnnotationInfoSize(object value)
				: base(0)
			{
				Any = value;
			}

			/// <summary>
			/// コンストラクタ (アノテーション オブジェクトから呼び出す場合)
			/// </summary>
			/// <param name="annotation">親アノテーション</param>
			/// <param name="attributeName">アノテーション属性名</param>
			public PropertyAnnotationInfoSize(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName)
				: base(annotation, attributeName, 2)
			{
			}

			/// <summary>
			/// 値の確定
			/// </summary>
			/// <param name="value"></param>
			override protected void _ValidateValue(ref int value)
			{
				// Same bypass as the position class: no parent or attribute NO means no range
				// check.
				if ((mParentAnnotation == null) || (mAttributeName == DocuWorksAPI.XDW_ATN.NO))
				{
					return;
				}

				// The allowed range depends on the parent's annotation type; bounds are display
				// units times mUnit, inclusive at both ends. Types not listed here pass unchecked.
				switch (mParentAnnotation.Info.AnnotationType.Value)
				{
					case DocuWorksAPI.XDW_AID.FUSEN:

						// With mUnit 100, 450 (4.5) is below 500 and throws, while 50000 (exactly
						// 500) is accepted.
						if (((5 * mUnit) > value) || (value > (500 * mUnit)))
						{
							throw new DocuWorksException(new DocuWorksException.StackInfo(1), string.Format("{0}5～500mmの範囲で指定してください。指定された値 [{1}]",
								_AttributeNameAndParticle(DocuWorksAnnotationAttribute.PropertyAnnotationInfoBase.AttributeNameParticleType.は),
								((decimal)value / (decimal)mUnit)));
						}

						break;

					case DocuWorksAPI.XDW_AID.RECTANGLE:
					case DocuWorksAPI.XDW_AID.ARC:

						// Rectangles and arcs get the lowest minimum, 3, and the page-wide maximum
						// of 2400.
						if (((3 * mUnit) > value) || (value > (2400 * mUnit)))
						{
							throw new DocuWorksException(new DocuWorksException.StackInfo(1), string.Format("{0}3～2400mmの範囲で指定してください。指定された値 [{1}]",
								_AttributeNameAndParticle(DocuWorksAnnotationAttribute.PropertyAnnotationInfoBase.AttributeNameParticleType.は),
								((decimal)value / (decimal)mUnit)));
						}

						break;

					case DocuWorksAPI.XDW_AID.TEXT:
					case DocuWorksAPI.XDW_AID.LINK:

						if (((5 * mUnit) > value) || (value > (2400 * mUnit)))
						{
							throw new DocuWorksException(new DocuWorksException.StackInfo(1), string.Format("{0}5～2400mmの範囲で指定してください。指定された値 [{1}]",
								_AttributeNameAndParticle(DocuWorksAnnotationAttribute.PropertyAnnotationInfoBase.AttributeNameParticleType.は),
								((decimal)value / (decimal)mUnit)));
						}

						break;

					case DocuWorksAPI.XDW_AID.STAMP:

						// Stamps need at least 10. With mUnit 100, 800 throws and the message
						// reports 8.
						if (((10 * mUnit) > value) || (value > (500 * mUnit)))
						{
							throw new DocuWorksException(new DocuWorksException.StackInfo(1), string.Format("{0}10～500mmの範囲で指定してください。指定された値 [{1}]",
								_AttributeNameAndParticle(DocuWorksAnnotationAttribute.PropertyAnnotationInfoBase.AttributeNameParticleType.は),
								((decimal)value / (decimal)mUnit)));
						}

						break;

					case DocuWorksAPI.XDW_AID.BITMAP:

						// For bitmaps the installed version is checked before the range. On an
						// older version every size change throws, even one within range.
						if (!DocuWorks.CheckVersion(9, 0, 1))
						{
							throw new DocuWorksException(new DocuWorksException.StackInfo(1), "ビットマップアノテーションのサイズ変更は、DocuWorks 9.0.1以降で動作します。 (インストールされているバージョン [" + DocuWorks.Version() + "])");
						}

						if (((5 * mUnit) > value) || (value > (2400 * mUnit)))
						{
							throw new DocuWorksException(new DocuWorksException.StackInfo(1), string.Format("{0}5～2400mmの範囲で指定してください。指定された値 [{1}]",
								_AttributeNameAndParticle(DocuWorksAnnotationAttribute.PropertyAnnotationInfoBase.AttributeNameParticleType.は),
								((decimal)value / (decimal)mUnit)));
						}

						break;
				}
			}
		}

		/// <summary>
		/// 座標 (整数) (右寄せ) アノテーション属性情報クラス (内部用)
		/// 座標を(left, top)、幅と高さを(width, height)という 4 個のパラメータで図形を表現する場合
		/// </summary>
		public class PropertyAnnotationInfoHorPosRight : DocuWorksAnnotationAttribute.PropertyAnnotationInfoInt
		{
			/// <summary>
			/// 左: 左からの座標
			/// </summary>
			private DocuWorksAnnotationAttribute.PropertyAnnotationInfoPosition mHorPos;

			/// <summary>
			/// 右: 幅
			/// </summary>
			private DocuWorksAnnotationAttribute.PropertyAnnotationInfoSize mWidth;

			/// <summary>
			/// コンストラクタ
			/// </summary>
			public PropertyAnnotationInfoHorPosRight()
				: base(0)
			{
				// Both wrapped objects start at 0, so Value starts as 0 + 0.
				mHorPos = new DocuWorksAnnotationAttribute.PropertyAnnotationInfoPosition();
				mWidth = new DocuWorksAnnotationAttribute.PropertyAnnotationInfoSize();
			}

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="value"></param>
			public PropertyAnnotationInfoHorPosRight(int value)
				: this()
			{
				// With the default width of 0, the whole value lands in the position object.
				Value = value;
			}

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="value"></param>
			public PropertyAnnotationInfoHorPosRight(string value)
				: this()
			{
				Any = value;
			}

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="value"></param>
			public PropertyAnnotationInfoHorPosRight(object value)
				: this()
			{
				Any = value;
			}

			/// <summary>
			/// コンストラクタ (アノテーション オブジェクトから呼び出す場合)
			/// </summary>
			/// <param name="horPos">左: 左からの座標</param>
			/// <param name="width">右: 幅</param>
			public PropertyAnnotationInfoHorPosRight(DocuWorksAnnotationAttribute.PropertyAnnotationInfoPosition horPos, DocuWorksAnnotationAttribute.PropertyAnnotationInfoSize width)
				: base(2)
			{
				// The objects are held by reference, not copied. Changes through this instance
				// show up in the shared position and size attributes, and the reverse is also
				// true.
				mHorPos = horPos;
				mWidth = width;
			}

			/// <summary>
			/// 設定された値
			/// </summary>
			public override int Value
			{
				get
				{
					// The right edge is derived on every read: horPos 1000 plus width 500 gives
					// 1500.
					return mHorPos.Value + mWidth.Value;
				}
				set
				{
					if (Value == value)
					{
						return;
					}

					// Moving the edge shifts the position and keeps the width. Setting 2000 with
					// width 500 writes 1500 to mHorPos, whose own setter validates and writes it
					// out.
					mHorPos.Value = value - mWidth.Value;
				}
			}

			/// <summary>
			/// 設定された値 (英語)
			/// </summary>
			public override string En
			{
				get
				{
					return ((decimal)Value / mUnit).ToString();
				}
				set
				{
					if (string.IsNullOrWhiteSpace(value))
					{
						return;
					}

					decimal parsed;
					if (decimal.TryParse(value, out parsed))
					{
						// Unlike the base class, the string setters go through Value. Setting the
						// current value is therefore a no-op, and range checks happen inside
						// mHorPos.
						Value = (int)(parsed * mUnit);
						return;
					}

					ThrowExceptionMustUseNumeric(value);
				}
			}

			/// <summary>
			/// 設定された値 (日本語)
			/// </summary>
			public override string Ja
			{
				get
				{
					return ((decimal)Value / mUnit).ToString();
				}
				set
				{
					if (string.IsNullOrWhiteSpace(value))
					{
						return;
					}

					decimal parsed;
					if (decimal.TryParse(value, out parsed))
					{
						Value = (int)(parsed * mUnit);
						return;
					}

					ThrowExceptionMustUseNumeric(value);
				}
			}
		}

		/// <summary>
		/// 座標 (整数) (下寄せ) アノテーション属性情報クラス (内部用)
		/// </summary>
		public class PropertyAnnotationInfoVerPosBottom : DocuWorksAnnotationAttribute.PropertyAnnotationInfoInt
		{
			/// <summary>
			/// 座標
			/// </summary>
			private DocuWorksAnnotationAttribute.PropertyAnnotationInfoPosition mVerPos;

			/// <summary>
			/// 高さ
			/// </summary>
			private DocuWorksAnnotationAttribute.PropertyAnnotationInfoSize mHeight;

			/// <summary>
			/// コンストラクタ
			/// </summary>
			public PropertyAnnotationInfoVerPosBottom()
				: base(0)
			{
				// Both wrapped objects start at 0, so the bottom edge starts at 0.
				mVerPos = new DocuWorksAnnotationAttribute.PropertyAnnotationInfoPosition();
				mHeight = new DocuWorksAnnotationAttribute.PropertyAnnotationInfoSize();
			}

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="value"></param>
			public PropertyAnnotationInfoVerPosBottom(int value)
				: this()
			{
				Value = value;
			}

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="value"></param>
			public PropertyAnnotationInfoVerPosBottom(string value)
				: this()
			{
				Any = value;
			}

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="value"></param>
			public PropertyAnnotationInfoVerPosBottom(object value)
				: this()
			{
				Any = value;
			}

			/// <summary>
			/// コンストラクタ (アノテーション オブジェクトから呼び出す場合)
			/// </summary>
			/// <param name="verPos">座標</param>
			/// <param name="height">高さ</param>
			public PropertyAnnotationInfoVerPosBottom(DocuWorksAnnotationAttribute.PropertyAnnotationInfoPosition verPos, DocuWorksAnnotationAttribute.PropertyAnnotationInfoSize height)
				: base(2)
			{
				// Held by reference, so this bottom edge always follows the shared position and
				// height attributes.
				mVerPos = verPos;
				mHeight = height;
			}

			/// <summary>
			/// 設定された値
			/// </summary>
			public override int Value
			{
				get
				{
					// The bottom edge is derived on every read: verPos 2000 plus height 300 gives
					// 2300.
					return mVerPos.Value + mHeight.Value;
				}
				set
				{
					if (Value == value)
					{
						return;
					}

					// Keeps the height and moves the position. Setting 3000 with height 300 writes
					// 2700 to mVerPos.
					mVerPos.Value = value - mHeight.Value;
				}
			}

			/// <summary>
			/// 設定された値 (英語)
			/// </summary>
			public override string En
			{
				get
				{
					return ((decimal)Value / mUnit).ToString();
				}
				set
				{
					if (string.IsNullOrWhiteSpace(value))
					{
						return;
					}

					decimal parsed;
					if (decimal.TryParse(value, out parsed))
					{
						// Goes through Value like the horizontal class, so the early return and
						// mVerPos validation apply.
						Value = (int)(parsed * mUnit);
						return;
					}

					ThrowExceptionMustUseNumeric(value);
				}
			}

			/// <summary>
			/// 設定された値 (日本語)
			/// </summary>
			public override string Ja
			{
				get
				{
					return ((decimal)Value / mUnit).ToString();
				}
				set
				{
					if (string.IsNullOrWhiteSpace(value))
					{
						return;
					}

					decimal parsed;
					if (decimal.TryParse(value, out parsed))
					{
						Value = (int)(parsed * mUnit);
						return;
					}

					ThrowExceptionMustUseNumeric(value);
				}
			}
		}

		/// <summary>
		/// 座標 (整数) (基準位置NG) アノテーション属性情報クラス (内部用)
		/// 座標を(left, top)、幅と高さを(width, height)という 4 個のパラメータで図形を表現する場合
		/// </summary>
		public class PropertyAnnotationInfoHorPosOrigin : DocuWorksAnnotationAttribute.PropertyAnnotationInfoInt
		{
			/// <summary>
			/// 左: 左からの座標
			/// </summary>
			private DocuWorksAnnotationAttribute.PropertyAnnotationInfoPosition mHorPos;

			/// <summary>
			/// 右: 幅
			/// </summary>
			private DocuWorksAnnotationAttribute.PropertyAnnotationInfoSize mWidth;

			/// <summary>
			/// コンストラクタ
			/// </summary>
			public PropertyAnnotationInfoHorPosOrigin()
				: base(0)
			{
				// Standalone default. Without mParentAnnotation, Value passes mHorPos through
				// unconverted.
				mHorPos = new DocuWorksAnnotationAttribute.PropertyAnnotationInfoPosition();
				mWidth = new DocuWorksAnnotationAttribute.PropertyAnnotationInfoSize();
			}

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="value"></param>
			public PropertyAnnotationInfoHorPosOrigin(int value)
				: this()
			{
				Value = value;
			}

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="value"></param>
			public PropertyAnnotationInfoHorPosOrigin(string value)
				: this()
			{
				Any = value;
			}

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="value"></param>
			public PropertyAnnotationInfoHorPosOrigin(object value)
				: this()
			{
				Any = value;
			}

			/// <summary>
			/// コンストラクタ (アノテーション オブジェクトから呼び出す場合)
			/// </summary>
			/// <param name="parentAnnotation">親アノテーション</param>
			/// <param name="horPos">左: 左からの座標</param>
			/// <param name="width">右: 幅</param>
			public PropertyAnnotationInfoHorPosOrigin(DocuWorksAnnotation parentAnnotation, DocuWorksAnnotationAttribute.PropertyAnnotationInfoPosition horPos, DocuWorksAnnotationAttribute.PropertyAnnotationInfoSize width)
				: base(2)
			{
				if (DocuWorks.Debug)
				{
					// Only logs the inputs when DocuWorks.Debug is on; no state changes here.
					DocuWorks.DebugWriteLine("new PropertyAnnotationInfoHorPosOrigin");

					if (parentAnnotation == null)
					{
						DocuWorks.DebugWriteLine("  parentAnnotation: null");
					}
					else
					{
						DocuWorks.DebugWriteLine("  parentAnnotation: [{0}]", parentAnnotation.No);
					}

					DocuWorks.DebugWriteLine("  horPos.Value:     [{0}]", horPos.Value);
					DocuWorks.DebugWriteLine("  width.Value:      [{0}]", width.Value);
					DocuWorks.DebugWriteLine("");
				}

				// A non-null parent turns on the origin conversion in Value. With null, the
				// position passes through unchanged.
				mParentAnnotation = parentAnnotation;
				mHorPos = horPos;
				mWidth = width;
			}

			/// <summary>
			/// 設定された値
			/// </summary>
			public override int Value
			{
				get
				{
					// No parent means no origin to convert from, so the raw position is returned.
					if (mParentAnnotation == null)
					{
						return mHorPos.Value;
					}

					// Fetched on every read, so the result follows later changes to the
					// container's width.
					int parentWidth = _parentWidth();

					if (DocuWorks.Debug)
					{
						DocuWorks.DebugWriteLine("PropertyAnnotationInfoHorPosOrigin.Value:get");
						DocuWorks.DebugWriteLine("  ParentOrigin:  [{0}]", mParentAnnotation.ParentOrigin);
						DocuWorks.DebugWriteLine("  Origin:        [{0}]", mParentAnnotation.Origin);
						DocuWorks.DebugWriteLine("  parentWidth:   [{0}]", parentWidth);
						DocuWorks.DebugWriteLine("  mHorPos.Value: [{0}]", mHorPos.Value);
						DocuWorks.DebugWriteLine("  mWidth.Value:  [{0}]", mWidth.Value);
						DocuWorks.DebugWriteLine("");
					}

					// Only combinations involving a right-side origin convert. A left parent with
					// a left origin, and any origin outside these four, fall through to the raw
					// position.
					switch (mParentAnnotation.ParentOrigin)
					{
						case DocuWorksAnnotation.ORIGIN_TYPE.LeftTop:
						case DocuWorksAnnotation.ORIGIN_TYPE.LeftBottom:
							switch (mParentAnnotation.Origin)
							{
								case DocuWorksAnnotation.ORIGIN_TYPE.RightTop:
								case DocuWorksAnnotation.ORIGIN_TYPE.RightBottom:
									if (DocuWorks.Debug)
									{
										DocuWorks.DebugWriteLine("  value [{0}] = mHorPos.Value [{1}] + mWidth.Value [{2}]", mHorPos.Value + mWidth.Value, mHorPos.Value, mWidth.Value);
										DocuWorks.DebugWriteLine("");
									}

									// Parent measured from the left, this annotation's origin on
									// the right: the reported x is the right edge, e.g. 1000 + 500
									// = 1500.
									return mHorPos.Value + mWidth.Value;

								default:
									break;
							}
							break;

						case DocuWorksAnnotation.ORIGIN_TYPE.RightTop:
						case DocuWorksAnnotation.ORIGIN_TYPE.RightBottom:
							switch (mParentAnnotation.Origin)
							{
								case DocuWorksAnnotation.ORIGIN_TYPE.LeftTop:
								case DocuWorksAnnotation.ORIGIN_TYPE.LeftBottom:
									if (DocuWorks.Debug)
									{
										DocuWorks.DebugWriteLine("  value [{0}] = parentWidth [{1}] - mHorPos.Value [{2}]", parentWidth - mHorPos.Value, parentWidth, mHorPos.Value);
										DocuWorks.DebugWriteLine("");
									}

									// Parent measured from the right, origin on the left: the
									// result is the distance from the container's right side, e.g.
									// 21000 - 1000 = 20000.
									return parentWidth - mHorPos.Value;

								case DocuWorksAnnotation.ORIGIN_TYPE.RightTop:
								case DocuWorksAnnotation.ORIGIN_TYPE.RightBottom:
									if (DocuWorks.Debug)
									{
										DocuWorks.DebugWriteLine("  value [{0}] = parentWidth [{1}] - mHorPos.Value [{2}] - mWidth.Value [{3}]", parentWidth - mHorPos.Value - mWidth.Value, parentWidth, mHorPos.Value, mWidth.Value);
										DocuWorks.DebugWriteLine("");
									}

									// Both measured from the right: the result is the distance
									// from the container's right side to the far edge, e.g. 21000
									// - 1000 - 500 = 19500.
									return parentWidth - mHorPos.Value - mWidth.Value;

								default:
									break;
							}
							break;

						default:
							break;
					}

					if (DocuWorks.Debug)
					{
						DocuWorks.DebugWriteLine("  value [{0}] = mHorPos.Value [{0}]", mHorPos.Value);
						DocuWorks.DebugWriteLine("");
					}

					return mHorPos.Value;
				}
				set
				{
					// The comparison uses the converted getter, so an unchanged converted value
					// writes nothing.
					if (Value == value)
					{
						return;
					}

					if (mParentAnnotation == null)
					{
						// No parent: the value is stored raw with no conversion.
						mHorPos.Value = value;
						return;
					}

					int parentWidth = _parentWidth();

					if (DocuWorks.Debug)
					{
						DocuWorks.DebugWriteLine("PropertyAnnotationInfoHorPosOrigin.Value:set");
						DocuWorks.DebugWriteLine("  ParentOrigin:  [{0}]", mParentAnnotation.ParentOrigin);
						DocuWorks.DebugWriteLine("  Origin:        [{0}]", mParentAnnotation.Origin);
						DocuWorks.DebugWriteLine("  parentWidth:   [{0}]", parentWidth);
						DocuWorks.DebugWriteLine("  mHorPos.Value: [{0}]", mHorPos.Value);
						DocuWorks.DebugWriteLine("  mWidth.Value:  [{0}]", mWidth.Value);
						DocuWorks.DebugWriteLine("  value:         [{0}]", value);
						DocuWorks.DebugWriteLine("");
					}

					switch (mParentAnnotation.ParentOrigin)
					{
						case DocuWorksAnnotation.ORIGIN_TYPE.LeftTop:
						case DocuWorksAnnotation.ORIGIN_TYPE.LeftBottom:
							switch (mParentAnnotation.Origin)
							{
								case DocuWorksAnnotation.ORIGIN_TYPE.RightTop:
								case DocuWorksAnnotation.ORIGIN_TYPE.RightBottom:
									// Each branch inverts the matching getter branch, so reading
									// back returns the value that was set. Here 1500 with width
									// 500 stores 1000.
									mHorPos.Value = value - mWidth.Value;

									if (DocuWorks.Debug)
									{
										DocuWorks.DebugWriteLine("  mHorPos.Value [{0}] = value [{1}] - mWidth.Value [{2}]", mHorPos.Value, value, mWidth.Value);
										DocuWorks.DebugWriteLine("");
									}

									return;

								default:
									break;
							}
							break;

						case DocuWorksAnnotation.ORIGIN_TYPE.RightTop:
						case DocuWorksAnnotation.ORIGIN_TYPE.RightBottom:
							switch (mParentAnnotation.Origin)
							{
								case DocuWorksAnnotation.ORIGIN_TYPE.LeftTop:
								case DocuWorksAnnotation.ORIGIN_TYPE.LeftBottom:
									// Inverse of parentWidth - horPos: 20000 in a container 21000
									// wide stores 1000.
									mHorPos.Value = parentWidth - value;

									if (DocuWorks.Debug)
									{
										DocuWorks.DebugWriteLine("  mHorPos.Value [{0}] = parentWidth [{1}] - value [{2}]", mHorPos.Value, parentWidth, value);
										DocuWorks.DebugWriteLine("");
									}

									return;

								case DocuWorksAnnotation.ORIGIN_TYPE.RightTop:
								case DocuWorksAnnotation.ORIGIN_TYPE.RightBottom:
									// Inverse of the both-right case: 19500 with container 21000
									// and width 500 stores 1000.
									mHorPos.Value = parentWidth - value - mWidth.Value;

									if (DocuWorks.Debug)
									{
										DocuWorks.DebugWriteLine("  mHorPos.Value [{0}] = parentWidth [{1}] - value [{2}] - mWidth.Value [{3}]", mHorPos.Value, parentWidth, value, mWidth.Value);
										DocuWorks.DebugWriteLine("");
									}

									return;

								default:
									break;
							}
							break;

						default:
							break;
					}

					// Unconverted combinations store the value as given, mirroring the getter's
					// fall-through.
					mHorPos.Value = value;

					if (DocuWorks.Debug)
					{
						DocuWorks.DebugWriteLine("  mHorPos.Value [{0}] = value [{1}]", mHorPos.Value, value);
						DocuWorks.DebugWriteLine("");
					}
				}
			}

			/// <summary>
			/// 設定された値 (英語)
			/// </summary>
			public override string En
			{
				get
				{
					return ((decimal)Value / mUnit).ToString();
				}
				set
				{
					if (string.IsNullOrWhiteSpace(value))
					{
						return;
					}

					decimal parsed;
					if (decimal.TryParse(value, out parsed))
					{
						// The string setters take the converted path through Value, so text is
						// read in the same origin as the getter reports.
						Value = (int)(parsed * mUnit);
						return;
					}

					ThrowExceptionMustUseNumeric(value);
				}
			}

			/// <summary>
			/// 設定された値 (日本語)
			/// </summary>
			public override string Ja
			{
				get
				{
					return ((decimal)Value / mUnit).ToString();
				}
				set
				{
					if (string.IsNullOrWhiteSpace(value))
					{
						return;
					}

					decimal parsed;
					if (decimal.TryParse(value, out parsed))
					{
						Value = (int)(parsed * mUnit);
						return;
					}

					ThrowExceptionMustUseNumeric(value);
				}
			}

			/// <summary>
			/// 親アノテーションの幅を取得する
			/// </summary>
			/// <returns></returns>
			private int _parentWidth()
			{
				// The container width comes from the enclosing annotation when this one is nested,
				// otherwise from the page. With neither, 0 is used, so right-based conversions
				// measure from 0.
				if ((mParentAnnotation != null) &&
					(mParentAnnotation.ParentAnnotations != null))
				{
					var tmpAnnotation = mParentAnnotation.ParentAnnotations.ParentAnnotation;
					if (tmpAnnotation != null)
					{
						// A nested annotation is measured against its enclosing annotation,
						// checked before the page.
						return tmpAnnotation.Info.Width.Value;
					}

					var tmpPage = mParentAnnotation.ParentAnnotations.ParentPage;
					if (tmpPage != null)
					{
						return tmpPage.Info.Width.Value;
					}
				}

				return 0;
			}
		}

		/// <summary>
		/// 座標 (整数) (基準位置NG) アノテーション属性情報クラス (内部用)
		/// 座標を(left, top)、幅と高さを(width, height)という 4 個のパラメータで図形を表現する場合
		/// </summary>
		public partial class PropertyAnnotationInfoVerPosOrigin : DocuWorksAnnotationAttribute.PropertyAnnotationInfoInt
		{
			/// <summary>
			/// 座標
			/// </summary>
			private DocuWorksAnnotationAttribute.PropertyAnnotationInfoPosition mVerPos;

			/// <summary>
			/// 高さ
			/// </summary>
			private DocuWorksAnnotationAttribute.PropertyAnnotationInfoSize mHeight;

			/// <summary>
			/// コンストラクタ
			/// </summary>
			public PropertyAnnotationInfoVerPosOrigin()
				: base(0)
			{
				// Standalone default: both wrapped objects start at 0 and mParentAnnotation is not
				// set here.
				mVerPos = new DocuWorksAnnotationAttribute.PropertyAnnotationInfoPosition();
				mHeight = new DocuWorksAnnotationAttribute.PropertyAnnotationInfoSize();
			}

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="value"></param>
			public PropertyAnnotationInfoVerPosOrigin(int value)
				: this()
			{
				Value = value;
			}

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="value"></param>
			public PropertyAnnotationInfoVerPosOrigin(string value)
				: this()
			{
				Any = value;
			}

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="value"></param>
			public PropertyAnnotationInfoVerPosOrigin(object value)
				: this()
			{
				Any = value;
			}

			/// <summary>
			/// コンストラクタ (アノテーション オブジェクトから呼び出す場合)
			/// </summary>
			/// <param name="parentAnnotation">親アノテーション</param>
			/// <param name="verPos">座標</param>
			/// <param name="height">高さ</param>
			public PropertyAnnotationInfoVerPosOrigin(DocuWorksAnnotation parentAnnotation, DocuWorksAnnotationAttribute.PropertyAnnotationInfoPosition verPos, DocuWorksAnnotationAttribute.PropertyAnnotationInfoSize height)
				: base(2)
			{
				if (DocuWorks.Debug)
				{
					DocuWorks.DebugWriteLine("new PropertyAnnotationInfoVerPosOrigin");

					if (parentAnnotation == null)
					{
						DocuWorks.DebugWriteLine("  parentAnnotation: null");
					}
					else
					{
						DocuWorks.DebugWriteLine("  parentAnnotation: [{0}]", parentAnnotation.No);
					}

					DocuWorks.DebugWriteLine("  verPos.Value:     [{0}]", verPos.Value);
					DocuWorks.DebugWriteLine("  height.Value:     [{0}]", height.Value);
					DocuWorks.DebugWriteLine("");
				}

				// Stores the parent and shares the given position and height objects by reference,
				// as HorPosOrigin does horizontally.
				mParentAnnotation = parentAnnotation;
				mVerPos = verPos;
				mHeight = height;
			}
		}
	}
}
