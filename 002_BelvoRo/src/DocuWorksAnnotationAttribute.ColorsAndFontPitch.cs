using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using static BelvoRo.DocuWorksAPI;

namespace BelvoRo
{
	public partial class DocuWorksAnnotationAttribute : DocuWorksBase
	{
#region PropertyAttributeBackColor

		/// <summary> 1ビットごとに意味を持つプロパティに対して使用してください。
		/// 複数の値により割り当てる場合は、Any プロパティの使用を推奨します。</summary>
		/// <remarks> 注釈テキスト背景色 </remarks>
		/// <seealso cref="DocuWorksAPI.XDW_BACK_COLOR">背景色 を参照してください</seealso>
		public partial class PropertyAttributeBackColor : PropertyAttributeBase
		{
			/// <summary> "なし"で注釈属性を指定できるようする値の変換表 </summary>
			static readonly Dictionary<string, DocuWorksAPI.XDW_BACK_COLOR> mBackColorDictionaries = new Dictionary<string, DocuWorksAPI.XDW_BACK_COLOR>() {
				{"なし", DocuWorksAPI.XDW_BACK_COLOR.NONE }
			};

			/// <summary> 色を列挙型 XDW_BACK_COLOR の名称 として返すまたは設定します。
			/// 各色はビットフラグですが ビット演算はできないので Any プロパティを使って下さい。
			/// Excelの色ではなく、DocuWorksの色です。</summary>
			public string En
			{
				get
				{
					return Value.ToString();
				}
				set
				{
					if (String.IsNullOrWhiteSpace(value))
						return;

					// XDW_BACK_COLOR.　の形式で指定した場合
					try
					{
						Value = (XDW_BACK_COLOR)Enum.Parse(typeof(XDW_BACK_COLOR), value);
					}
					// 側の指定が見つからない場合
					catch
					{
						// 変換表を参照
						try
						{
							// The lookup key is lower-cased, so the table keys must also be lower
							// case; a missing key throws and is rejected.
							Value = mBackColorDictionaries[value.ToLower()];
						}
						catch
						{
							ThrowExceptionCanNotUse(value);
						}
					}
				}
			}

			/// <summary> 色を列挙型 XDW_BACK_COLOR の名称 として返すまたは設定します。
			/// 各色はビットフラグですが ビット演算はできないので Any プロパティを使って下さい。
			/// Excelの色ではなく、DocuWorksの色です。</summary>
			public string Ja
			{
				get
				{
					// Casting to the Japanese enum relies on both enums having the same numeric
					// values.
					return ((DocuWorksAPI.XDW_BACK_COLOR_JA) this.Value).ToString();
				}
				set
				{
					// 空の値を指定された場合は何もしない
					if (String.IsNullOrWhiteSpace(value))
						return;

					// XDW_BACK_COLOR_JA.　の形式で指定した場合
					try
					{
						Value = (XDW_BACK_COLOR) Enum.Parse(typeof(XDW_BACK_COLOR_JA), value);
					}
					// 側の指定が見つからない場合
					catch
					{
						// 変換表を参照
						try
						{
							// The lookup key is lower-cased, so the table keys must also be lower
							// case; a missing key throws and is rejected.
							Value = mBackColorDictionaries[value.ToLower()];
						}
						catch
						{
							ThrowExceptionCanNotUse(value);
						}
					}
				}
			}

			/// <summary> 色を .NET Framework の色 Color として取得・設定します。
			/// Excelの色ではなく、DocuWorksの色です。</summary>
			public Color Color
			{
				get
				{
					// 設定されている値を取得
					int rgbColorCode = (int)Value;

					// RGBコードからColorを作成
					return ConvertColorCode_RGB_to_Color(rgbColorCode);
				}
				set
				{
					// Color を 9ビットの値に変換されない場合はエラー
					var result = XDW_BACK_COLOR.BLACK;
					try
					{
						result = (XDW_BACK_COLOR)ConvertColorCode_Color_to_RGB(value);
					}
					catch
					{
						// After this call result stays BLACK, so it is assumed that
						// ThrowExceptionCanNotUse throws; otherwise BLACK would be written.
						ThrowExceptionCanNotUse(value);
					}
					// Only reached when the conversion succeeded, or with BLACK if the rejection
					// call returns.
					Value = result;
				}
			}

			/// <summary> DocuWorks 注釈属性が取りえる値を確認なしで取得・設定します。
			/// DocuWorksに存在しない値を設定しても、エラーになりませんのでご注意ください。
			/// このプロパティでは既存の値を上書きしますが、AddFlag や RemoveFlag の使用もできます。</summary>
			/// <remarks> 注釈テキスト背景色 </remarks>
			/// <remarks> DocuWorks でセットできるかどうかの事前確認ができません。
			/// ですので、設定できない色を設定するとエラーになります。
			/// </remarks>
			/// <seealso cref="DocuWorksAPI.XDW_BACK_COLOR">背景色 を参照してください</seealso>
			public object Any
			{
				get
				{
					// Returns the Japanese name, so assigning Any back to Any round-trips through
					// the Ja setter.
					return Ja;
				}
				set
				{
					// null は受け付けない
					if (value == null)
						return;

					// ロジックが見通し良くなるように記述
					try
					{
						// 文字列で指定された場合
						var strBuf = value as string;
						// A string is tried as a Japanese name first; only a DocuWorksException
						// with ErrorNo -1 falls back to the English name.
						if (strBuf != null)
						{
							// nameof(XDW_BACK_COLOR)属性 であると仮定してプロパティを設定する
							try
							{
								// XDW_BACK_COLOR_JA.の形式で指定した場合
								Ja = strBuf;
							}
							catch (DocuWorksException exc) when (exc.ErrorNo == -1) // nameof(XDW_BACK_COLOR)属性 ではなかった場合
							{
								// XDW_BACK_COLOR.　の形式で指定した場合
								En = strBuf;
							}
							return;
						}

						// int実数が指定された場合
						if (value is int)
						{
							int i = (int)value;
							// An int is cast without a range check, so undefined codes are
							// accepted; IsDefined can check them afterwards.
							Value = (XDW_BACK_COLOR)i;
							return;
						}

						// XDW_BACK_COLOR で指定された場合
						if (value is XDW_BACK_COLOR)
						{
							XDW_BACK_COLOR xdw_back_color = (XDW_BACK_COLOR)value;
							Value = xdw_back_color;
							return;
						}

						// XDW_BACK_COLOR_JA で指定された場合
						if (value is XDW_BACK_COLOR_JA)
						{
							XDW_BACK_COLOR_JA xdw_back_color_ja = (XDW_BACK_COLOR_JA)value;
							Value = (XDW_BACK_COLOR)xdw_back_color_ja;
							return;
						}

						// .NET Framework の型 Color で指定された場合
						if (value is Color)
						{
							Color color = (Color)value;
							Color = color;
							return;
						}

						// PropertyAttributeBackColor で指定された場合（通常ありえない）
						var pen = value as PropertyAttributeBackColor;
						if (pen != null)
						{
							Value = pen.Value;
							return;
						}

						// Any unmatched type reaches here and is reported through
						// ThrowExceptionCanNotUse by the catch below.
						throw new Exception();
					}
					catch (Exception exc) when (!(exc is DocuWorksException))
					{
						ThrowExceptionCanNotUse(value);
					}
				}
			}

			public bool IsDefined()
			{
				// Reads mValue directly without loading, so before any load it checks the unloaded
				// value.
				return Enum.IsDefined(typeof(XDW_BACK_COLOR), mValue);
			}

			/// <summary> 定義されているかどうかを確認します。
			/// Value プロパティで値の判定をする場合、Ja や En プロパティでの文字列値による判定は行えません。</summary>
			/// <param name="value"> DocuWorks定義値 </param>
			public bool IsDefined(XDW_BACK_COLOR value)
			{
				return Enum.IsDefined(typeof(XDW_BACK_COLOR), value);
			}

			/// <summary> 定義されているかどうかを確認します。
			/// Ja プロパティの値で判定してください。</summary>
			/// <param name="value"> DocuWorks定義値（日本語版） </param>
			public bool IsDefined(XDW_BACK_COLOR_JA value)
			{
				return Enum.IsDefined(typeof(XDW_BACK_COLOR), (XDW_BACK_COLOR)value);
			}

			/// <summary> 定義されているかどうかを確認します。
			/// Value プロパティで値の判定をする場合、と Ja や En プロパティでの文字列値による判定は行えません。</summary>
			/// <param name="value"> Value プロパティが示す値 </param>
			public bool IsDefined(int value)
			{
				return Enum.IsDefined(typeof(XDW_BACK_COLOR), value);
			}

			/// <summary> 定義されているかどうかを確認します。
			/// DocuWorksにより定義されているビットフラグで比較を行います。
			/// Excel の色を指定しても判定は行われませんのでご注意ください。</summary>
			/// <param name="value"> 日本語版の „Äźǎœœ "形式で指定する色名か ビットフラグで定義された色名 </param>
			public bool IsDefined(string value)
			{
				// value は XDW_＊＊＊　　のビットフラグで構成されていなければならない。
				return Enum.IsDefined(typeof(XDW_BACK_COLOR), value) || Enum.IsDefined(typeof(XDW_BACK_COLOR_JA), value);
			}

			/// <summary> 定義されているかどうかを確認します。
			/// .NET Framework の Color 構造体 を使った判定をします。
			/// .NET Framework において、Color構造体 は Excel の色 int を保持していますが Excelの色ではありませんのでご注意ください。</summary>
			/// <param name="value"> DocuWorksにより定義されたRGB値としての .NET Framework の色。カラーコードの上位詰めにより比較します (alpha値 は検査しません)。</param>
			public bool IsDefined(Color value)
			{
				// This checks against XDW_BACK_COLOR, as the other IsDefined overloads do.
				return Enum.IsDefined(typeof(XDW_BACK_COLOR), ConvertColorCode_Color_to_RGB(value));
			}

			/// <summary> 現在のインスタンスにある 1 つ以上のビット フィールドが設定されているかどうかを判断します。 　</summary>
			/// <param name="value"> Value プロパティが示す値 </param>
			/// <returns> パラメーターの値が設定されている場合は true。それ以外の場合は false。</returns>
			public bool HasFlag(DocuWorksAPI.XDW_BACK_COLOR value)
			{
				return this.Value.HasFlag(value);
			}

			/// <summary> 現在のインスタンスにある 1 つ以上のビット フィールドが設定されているかどうかを判断します。 　</summary>
			/// <param name="value"> Ja プロパティが示す値 </param>
			/// <returns> パラメーターの値が設定されている場合は true。それ以外の場合は false。</returns>
			public bool HasFlag(DocuWorksAPI.XDW_BACK_COLOR_JA value)
			{
				return this.Value.HasFlag((XDW_BACK_COLOR)value);
			}

			/// <summary> 現在のインスタンスにある 1 つ以上のビット フィールドが設定されているかどうかを判断します。 　</summary>
			/// <param name="value"> Ja か El プロパティが示す日本語名称、または DocuWorksで定義されたビットの名称 </param>
			/// <returns> パラメーターの値が設定されている場合は true。それ以外の場合は false。</returns>
			public bool HasFlag(int value)
			{
				return this.Value.HasFlag((XDW_BACK_COLOR)value);
			}

			/// <summary> 現在のインスタンスにある 1 つ以上のビット フィールドが設定されているかどうかを判断します。
			/// </summary>
			/// <param name="value"> Ja か El プロパティが示す 日本語名称、または DocuWorksで定義されたビットの名称 の "必ず" Or演算でつなげられた文字列  </param>
			/// <returns> パラメーターの値が設定されている場合は true。それ以外の場合は false。</returns>
			public bool HasFlag(string value)
			{
				try
				{
					// The string is parsed through the Any setter, so both Japanese and English
					// names are accepted.
					var val = new PropertyAttributeBackColor(value);
					return this.Value.HasFlag(val.Value);
				}
				catch
				{
				}
				// Any parse failure gives false instead of an exception.
				return false;
			}
		}
#endregion

#region PropertyAttributeFusenColor

		/// <summary> 注釈属性の利用において、加工しやすくします。
		/// 使用する際は共通注釈属性管理クラスの FusenColor で使用します。 　</summary>
		public class PropertyAttributeFusenColor : PropertyAttributeBase
		{
			DocuWorksAPI.XDW_FUSEN_COLOR mValue;

			/// <summary> 色を指定しないインスタンスの初期化 </summary>
			public PropertyAttributeFusenColor()
			{
				mValue = (DocuWorksAPI.XDW_FUSEN_COLOR)0;
			}

			/// <summary> 色を列挙型 XDW_FUSEN_COLOR の値で指定して、インスタンスを作成 </summary>
			/// <param name="value"> 概要付箋の色に指定する値 </param>
			public PropertyAttributeFusenColor(DocuWorksAPI.XDW_FUSEN_COLOR value)
			{
				this.mValue = value;
			}

			/// <summary> 色を列挙型 XDW_FUSEN_COLOR_JA の値で指定して、インスタンスを作成 </summary>
			/// <param name="value"> 色に指定する値 </param>
			public PropertyAttributeFusenColor(DocuWorksAPI.XDW_FUSEN_COLOR_JA value)
			{
				this.mValue = (XDW_FUSEN_COLOR)value;
			}
			 
			/// <summary> 色を整数値で指定して、インスタンスを作成 </summary>
			/// <param name="value"> 色に指定する値 </param>
			public PropertyAttributeFusenColor(int value)
			{
				this.mValue = (XDW_FUSEN_COLOR)value;
			}

			/// <summary> 色を文字列で指定して、インスタンスを作成 </summary>
			/// <param name="value"> 色に指定する値 </param>
			public PropertyAttributeFusenColor(string value)
			{
				this.Any = value;
			}

			/// <summary> 色を任意の型で指定して、インスタンスを作成 </summary>
			/// <param name="value"> 色に指定する値 </param>
			public PropertyAttributeFusenColor(object value)
			{
				this.Any = value;
			}

			/// <summary> 色を .NETの色クラスで指定して、インスタンスを作成 </summary>
			/// <param name="value"> 色に指定する値 </param>
			public PropertyAttributeFusenColor(Color value)
			{
				this.Color = value;
			}

			public PropertyAttributeFusenColor(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName) : base(annotation, attributeName)
			{
				if (mAttributeValue != null)
				{
					// This path applies the same BGR to RGB conversion as the Value getter.
					mValue = (XDW_FUSEN_COLOR)ConvertColorCode_BGR_to_RGB(this.mIntAttributeValue);
				}
			}

			/// <summary> 色を列挙型 XDW_FUSEN_COLOR で取得・設定します。 </summary>
			public DocuWorksAPI.XDW_FUSEN_COLOR Value
			{
				get
				{
					if (mAttributeValue == null)
					{
						_GetAnnotationAttribute();
						// The stored attribute is in BGR order and is converted to RGB before
						// being kept, so mValue always holds an RGB code comparable with
						// XDW_FUSEN_COLOR.
						mValue = (XDW_FUSEN_COLOR)ConvertColorCode_BGR_to_RGB(mIntAttributeValue);
					}
					return this.mValue;
				}
				set
				{
					// Reading this.Value first may trigger a load from the annotation; when the
					// value is unchanged nothing is written back.
					if (this.Value == value) return;

					this.mValue = value;

					// The RGB value is converted back to BGR before writing, the reverse of the
					// getter, so a read followed by a write round-trips.
					_SetAnnotationAttribute(ConvertColorCode_RGB_to_BGR((int)this.mValue).ToString());
				}
			}

			/// <summary> 色を列挙型 XDW_FUSEN_COLORの名称 として返すまたは設定します。 </summary>
			public string En
			{
				get
				{
					return this.Value.ToString();
				}
				set
				{
					// 空の値を指定された場合は何もしない
					if (String.IsNullOrWhiteSpace(value))
						return;

					// 色名を列挙型に変換
					var result = (XDW_FUSEN_COLOR)0;
					try
					{
						// A numeric string also parses here, so any number is accepted as a colour
						// code without a range check.
						result = (XDW_FUSEN_COLOR)Enum.Parse(typeof(XDW_FUSEN_COLOR), value);
					}
					catch
					{
						// 定義されていない場合は例外ハンドラーへ
						ThrowExceptionCanNotUse(value);
					}
					// If ThrowExceptionCanNotUse returns instead of throwing, zero is written
					// here.
					Value = result;
				}
			}

			/// <summary> 色を列挙型 XDW_FUSEN_COLORの名称 として返すまたは設定します。 </summary>
			public string Ja
			{
				get
				{
					// Casting to the Japanese enum relies on both enums having the same numeric
					// values.
					return ((DocuWorksAPI.XDW_FUSEN_COLOR_JA) this.Value).ToString();
				}
				set
				{
					// 空の値を指定された場合は何もしない
					if (String.IsNullOrWhiteSpace(value))
						return;

					// 色名を列挙型に変換
					var result = (XDW_FUSEN_COLOR)0;
					try
					{
						result = (XDW_FUSEN_COLOR)Enum.Parse(typeof(XDW_FUSEN_COLOR_JA), value);
					}
					catch
					{
						// 定義されていない場合は例外ハンドラーへ
						ThrowExceptionCanNotUse(value);
					}
					// If ThrowExceptionCanNotUse returns instead of throwing, zero is written
					// here.
					Value = result;
				}
			}

			/// <summary> 色を .NET Framework の色 Color で取得・設定します。 </summary>
			public Color Color
			{
				get
				{
					// 色を表すRGB値を取得
					int rgbColorCode = (int)this.Value;

					// RGBコードからColorを作成
					return ConvertColorCode_RGB_to_Color(rgbColorCode);
				}
				set
				{
					// 色を表す値に変換
					var result = (XDW_FUSEN_COLOR)0;
					try
					{
						// The Color is reduced to an RGB code; it is written only if the
						// conversion does not throw.
						result = (XDW_FUSEN_COLOR)ConvertColorCode_Color_to_RGB(value);
					}
					catch
					{
						ThrowExceptionCanNotUse(value);
					}
					Value = result;
				}
			}

			/// <summary> 色を任意の型で取得・設定します。
			/// 各色はビットフラグですが ビット演算はできないので Any プロパティを使って下さい。 </summary>
			/// <remarks> ビットフラグのプロパティの場合は XDW_＊＊＊ 列挙型データ に対応しています。
			/// DocuWorks でセットできるかどうかは確認していませんので設定できない色を設定すると エラーになります。
			/// </remarks>
			public object Any
			{
				get
				{
					return this.Ja;
				}
				set
				{
					// null は受け付けない
					if (value == null)
						return;

					// ロジックが見通し良くなるように記述
					try
					{
						// 文字列で指定された場合
						var strBuf = value as string;
						// A string is tried as a Japanese name first; only a DocuWorksException
						// with ErrorNo -1 falls back to the English name.
						if (strBuf != null)
						{
							// nameof(XDW_FUSEN_COLOR)属性 であると仮定してプロパティを設定する
							try
							{
								// XDW_FUSEN_COLOR_JA の形式の指定をする
								this.Ja = strBuf;
							}
							catch (DocuWorksException exc) when (exc.ErrorNo == -1)// nameof(XDW_FUSEN_COLOR)属性 が見つからなかった場合
							{
								// XDW_FUSEN_COLOR の形式の指定をする
								this.En = strBuf;
							}
							return;
						}

						// int実数が指定された場合
						if (value is int)
						{
							int i = (int)value;
							// An int is cast without a range check, so undefined codes are
							// accepted; IsDefined can check them afterwards.
							this.Value = (XDW_FUSEN_COLOR)i;
							return;
						}

						// XDW_FUSEN_COLOR で指定された場合
						if (value is XDW_FUSEN_COLOR)
						{
							XDW_FUSEN_COLOR xdw_fusen_color = (XDW_FUSEN_COLOR)value;
							this.Value = xdw_fusen_color;
							return;
						}

						// XDW_FUSEN_COLOR_JA で指定された場合
						if (value is XDW_FUSEN_COLOR_JA)
						{
							XDW_FUSEN_COLOR_JA xdw_fusen_color_ja = (XDW_FUSEN_COLOR_JA)value;
							this.Value = (XDW_FUSEN_COLOR)xdw_fusen_color_ja;
							return;
						}

						// .NET Framework の型 Color で指定された場合
						if (value is Color)
						{
							Color color = (Color)value;
							this.Color = color;
							return;
						}

						// PropertyAttributeFusenColor で指定された場合（通常ありえない）
						var pen = value as PropertyAttributeFusenColor;
						if (pen != null)
						{
							this.Value = pen.Value;
							return;
						}

						// Any unmatched type reaches here and is reported through
						// ThrowExceptionCanNotUse by the catch below.
						throw new Exception();
					}
					catch (Exception exc) when (!(exc is DocuWorksException))
					{
						ThrowExceptionCanNotUse(value);
					}
				}
			}

			public bool IsDefined()
			{
				// Reads mValue directly without loading, so before the first Value read it checks
				// the default zero, not the annotation.
				return Enum.IsDefined(typeof(XDW_FUSEN_COLOR), this.mValue);
			}

			/// <summary> 定義されているかどうかを確認します。
			/// Value プロパティで値の判定をする場合、Ja や En プロパティでの文字列値による判定は行えません。</summary>
			/// <param name="value"> Value プロパティが示す値 </param>
			public bool IsDefined(XDW_FUSEN_COLOR value)
			{
				return Enum.IsDefined(typeof(XDW_FUSEN_COLOR), value);
			}

			/// <summary> 定義されているかどうかを確認します。
			/// Ja プロパティの値で判定してください。</summary>
			/// <param name="value"> Value プロパティが示す値 </param>
			public bool IsDefined(XDW_FUSEN_COLOR_JA value)
			{
				return Enum.IsDefined(typeof(XDW_FUSEN_COLOR), (XDW_FUSEN_COLOR)value);
			}

			/// <summary> 定義されているかどうかを確認します。
			/// Value プロパティで値の判定をする場合、と Ja や En プロパティでの文字列値による判定は行えません。</summary>
			/// <param name="value"> Value プロパティが示す値 </param>
			public bool IsDefined(int value)
			{
				return Enum.IsDefined(typeof(XDW_FUSEN_COLOR), value);
			}

			/// <summary> 定義されているかどうかを確認します。
			/// DocuWorksにより定義されているビットフラグで比較を行います。
			/// Excel の色を指定しても判定は行われませんのでご注意ください。</summary>
			/// <param name="value"> 日本語版の „Äźǎœœ "形式で指定する色名か ビットフラグで定義された色名 </param>
			public bool IsDefined(string value)
			{
				// value は XDW_＊＊＊　　のビットフラグで構成されていなければならない。
				return Enum.IsDefined(typeof(XDW_FUSEN_COLOR), value) || Enum.IsDefined(typeof(XDW_FUSEN_COLOR_JA), value);
			}

			/// <summary> 定義されているかどうかを確認します。
			/// .NET Framework の Color 構造体 を使った判定をします。
			/// .NET Framework において、Color構造体 は Excel の色 int を保持していますが Excelの色ではありませんのでご注意ください。</summary>
			/// <param name="value"> Value プロパティが示す値 </param>
			public bool IsDefined(Color value)
			{
				// System.Drawing.Colorの　A-RGB の値 から DocuWorksにより定義されたRGB値を求める
				return Enum.IsDefined(typeof(XDW_FUSEN_COLOR), ConvertColorCode_Color_to_RGB(value));
			}

			/// <summary> 現在のインスタンスにある 1 つ以上のビット フィールドが設定されているかどうかを判断します。 　</summary>
			/// <param name="value"> Value プロパティが示す値 </param>
			/// <returns> パラメーターの値が設定されている場合は true。それ以外の場合は false。</returns>
			public bool HasFlag(DocuWorksAPI.XDW_FUSEN_COLOR value)
			{
				return this.Value.HasFlag(value);
			}

			/// <summary> 現在のインスタンスにある 1 つ以上のビット フィールドが設定されているかどうかを判断します。 　</summary>
			/// <param name="value"> Ja プロパティが示す値 </param>
			/// <returns> パラメーターの値が設定されている場合は true。それ以外の場合は false。</returns>
			public bool HasFlag(DocuWorksAPI.XDW_FUSEN_COLOR_JA value)
			{
				return this.Value.HasFlag((XDW_FUSEN_COLOR)value);
			}

			/// <summary> 現在のインスタンスにある 1 つ以上のビット フィールドが設定されているかどうかを判断します。 　</summary>
			/// <param name="value"> Ja か El プロパティが示す日本語名称、または DocuWorksで定義されたビットの名称 </param>
			/// <returns> パラメーターの値が設定されている場合は true。それ以外の場合は false。</returns>
			public bool HasFlag(int value)
			{
				return this.Value.HasFlag((XDW_FUSEN_COLOR)value);
			}

			/// <summary> 現在のインスタンスにある 1 つ以上のビット フィールドが設定されているかどうかを判断します。
			/// </summary>
			/// <param name="value"> Ja か El プロパティが示す 日本語名称、または DocuWorksで定義されたビットの名称 の "必ず" Or演算でつなげられた文字列  </param>
			/// <returns> パラメーターの値が設定されている場合は true。それ以外の場合は false。</returns>
			public bool HasFlag(string value)
			{
				try
				{
					// The string is parsed through the Any setter, so both Japanese and English
					// names are accepted; a parse failure gives false.
					var val = new PropertyAttributeFusenColor(value);
					return this.Value.HasFlag(val.Value);
				}
				catch
				{
				}
				return false;
			}
		}

#endregion

#region PropertyAttributeFontPitchAndFamily

		/// <summary> 注釈属性の利用において、加工しやすくします。
		/// 使用する際は共通注釈属性管理クラスの FontPitchAndFamily で使用します。 　</summary>
		public class PropertyAttributeFontPitchAndFamily : PropertyAttributeBase
		{
			DocuWorksAPI.XDW_FPAF mValue;

			/// <summary> フォントビットの値を指定しないインスタンスの初期化 </summary>
			public PropertyAttributeFontPitchAndFamily()
			{
				// The default is DEFAULT_PITCH, which En and Ja also use for a zero pitch.
				mValue = DocuWorksAPI.XDW_FPAF.DEFAULT_PITCH;
			}

			/// <summary> フォントビットの値を列挙型で指定をしてインスタンスの初期化 </summary>
			/// <param name="value"> フォントに指定する値 </param>
			public PropertyAttributeFontPitchAndFamily(DocuWorksAPI.XDW_FPAF value)
			{
				mValue = value;
			}

			/// <summary> フォントビットの値を列挙型で指定をしてインスタンスの初期化 </summary>
			/// <param name="value"> フォントに指定する値 </param>
			public PropertyAttributeFontPitchAndFamily(DocuWorksAPI.XDW_FPAF_JA value)
			{
				mValue = (DocuWorksAPI.XDW_FPAF)value;
			}

			/// <summary> フォントビットの値を整数で指定をしてインスタンスの初期化 </summary>
			/// <param name="value"> フォントに指定する値 </param>
			public PropertyAttributeFontPitchAndFamily(int value)
			{
				mValue = (DocuWorksAPI.XDW_FPAF)value;
			}

			/// <summary> フォントビットの値を文字列で指定をしてインスタンスの初期化 </summary>
			/// <param name="value"> フォントに指定する値 </param>
			public PropertyAttributeFontPitchAndFamily(string value)
			{
				this.Any = value;
			}

			/// <summary> フォントビットの値を任意の型で指定をしてインスタンスの初期化 </summary>
			/// <param name="value"> フォントに指定する値 </param>
			public PropertyAttributeFontPitchAndFamily(object value)
			{
				this.Any = value;
			}
			
			public PropertyAttributeFontPitchAndFamily(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName) : base(annotation, attributeName)
			{
				if (mAttributeValue != null)
				{
					mValue = (XDW_FPAF)this.mIntAttributeValue;
				}
			}

			/// <summary> フォントビットの値 を列挙型で取得・設定します。(各フォント情報は値の重複がないため ビットフラグは使用されていません) </summary>
			public DocuWorksAPI.XDW_FPAF Value
			{
				get
				{
					// The attribute is loaded only the first time; after that mValue is returned,
					// so later changes made elsewhere to the annotation are not seen.
					if (mAttributeValue == null)
					{
						_GetAnnotationAttribute();
						mValue = (XDW_FPAF)this.mIntAttributeValue;
					}
					return this.mValue;
				}
				set
				{
					// Reading this.Value first may trigger a load from the annotation; when the
					// value is unchanged nothing is written back.
					if (this.Value == value) return;

					this.mValue = value;

					// The value is stored as its decimal integer string with no byte-order
					// conversion, unlike the sticky-note colour.
					_SetAnnotationAttribute(((int)this.mValue).ToString());
				}
			}

			/// <summary> フォントビットの値 を列挙型の名称 として返すまたは設定します。 </summary>
			public string En
			{
				get
				{
					var ary = new List<string>();

					// 8ビット目のフォント情報の値を取得して配列に格納 
					var fontPitch = (int)this.Value & 0xf;
					ary.Add(fontPitch != 0 ? ((DocuWorksAPI.XDW_FPAF)fontPitch).ToString() : XDW_FPAF.DEFAULT_PITCH.ToString());

					// 7ビット目以下のフォント情報の値を取得して配列に格納
					var fontFamily = (int)this.mValue & 0xf0;
					// A family of zero is written as the literal "FF_DONTCARE", not as an XDW_FPAF
					// name.
					ary.Add(fontFamily != 0 ? ((DocuWorksAPI.XDW_FPAF)fontFamily).ToString() : "FF_DONTCARE");

					// The result joins pitch and family with "|", in the same form the setter
					// splits on.
					return String.Join("|", ary.ToArray());
				}
				set
				{
					// 空の値を指定された場合は何もしない
					if (String.IsNullOrWhiteSpace(value))
						return;

					// フォントを列挙型に変換
					var result = DocuWorksAPI.XDW_FPAF.DEFAULT_PITCH;

					// フォント名を OR演算子「|」で分解して最大２種類を加算・演算する
					var work = value.Split('|');
					try
					{
						foreach (var w in work)
						{
							// Enum.Parse may throw for an empty part, such as one left by a
							// trailing "|", which then goes to the rejection path.
							result |= (DocuWorksAPI.XDW_FPAF)Enum.Parse(typeof(DocuWorksAPI.XDW_FPAF), w);
						}
					}
					catch
					{
						// 定義されていない場合は例外ハンドラーへ
						ThrowExceptionCanNotUse(value);
					}
					Value = result;
				}
			}

			/// <summary> フォントビットの値を列挙型の日本語名称 として返すまたは設定します。 </summary>
			public string Ja
			{
				get
				{
					var ary = new List<string>();

					// 8ビット目のフォント情報の値を取得して配列に格納 
					var fontPitch = (int)this.Value & 0xf;
					ary.Add(fontPitch != 0 ? ((DocuWorksAPI.XDW_FPAF_JA)fontPitch).ToString() : XDW_FPAF_JA.デフォルト幅.ToString());

					// 7ビット目以下のフォント情報の値を取得して配列に格納
					var fontFamily = (int)this.mValue & 0xf0;
					// A family of zero is written as a literal Japanese string, not as an
					// XDW_FPAF_JA name.
					ary.Add(fontFamily != 0 ? ((DocuWorksAPI.XDW_FPAF_JA)fontFamily).ToString() : "一般的なファミリー");

					return String.Join("|", ary.ToArray());
				}
				set
				{
					// 空の値を指定された場合は何もしない
					if (String.IsNullOrWhiteSpace(value))
						return;

					// フォントを列挙型に変換
					var result = DocuWorksAPI.XDW_FPAF.DEFAULT_PITCH;

					// フォント名を OR演算子「|」で分解して最大２種類を加算・演算する
					var work = value.Split('|');
					try
					{
						foreach (var w in work)
						{
							result |= (DocuWorksAPI.XDW_FPAF)Enum.Parse(typeof(DocuWorksAPI.XDW_FPAF_JA), w);
						}
					}
					catch
					{
						// 定義されていない場合は例外ハンドラーへ
						ThrowExceptionCanNotUse(value);
					}
					Value = result;
				}
			}

			/// <summary> フォントビットの値を任意の型で取得・設定します。
			/// 各色はビットフラグですが ビット演算はできないので Any プロパティを使って下さい。
			/// フォントビットは XDW_＊＊＊ の列挙型になります。</summary>
			public object Any
			{
				get
				{
					return this.Ja;
				}
				set
				{
					// null は受け付けない
					if (value == null)
						return;

					// ロジックが見通し良くなるように記述
					try
					{
						// 文字列で指定された場合
						var strBuf = value as string;
						if (strBuf != null)
						{
							// XDW_FPAF で指定する場合は OR演算子「|」を使って2種類までのフォントビットを併用できる
							var result = DocuWorksAPI.XDW_FPAF.DEFAULT_PITCH;
							// Each part is tried first as an English name and then as a Japanese
							// name, so one string may mix both forms, such as the output of Ja.
							var work = strBuf.Split('|');
							foreach (var w in work)
							{
								try
								{
									// (XDW_FPAF_JA ではない) nameof(XDW_FPAF)属性 だった場合
									result |= (DocuWorksAPI.XDW_FPAF)Enum.Parse(typeof(DocuWorksAPI.XDW_FPAF), w);
								}
								catch // nameof(XDW_FPAF)属性 ではなかった場合
								{
									// XDW_FPAF_JA の形式の指定をする
									result |= (DocuWorksAPI.XDW_FPAF)Enum.Parse(typeof(DocuWorksAPI.XDW_FPAF_JA), w);
								}
							}
							Value = result;
							return;
						}

						// int実数が指定された場合
						if (value is int)
						{
							int i = (int)value;
							// An int is cast without a range check, so undefined bit patterns are
							// accepted.
							Value = (DocuWorksAPI.XDW_FPAF)i;
							return;
						}

						// XDW_FPAF で指定された場合
						if (value is DocuWorksAPI.XDW_FPAF)
						{
							DocuWorksAPI.XDW_FPAF xdw_fpaf = (DocuWorksAPI.XDW_FPAF)value;
							Value = xdw_fpaf;
							return;
						}

						// XDW_FPAF_JA で指定された場合
						if (value is DocuWorksAPI.XDW_FPAF_JA)
						{
							DocuWorksAPI.XDW_FPAF_JA xdw_fpaf_ja = (DocuWorksAPI.XDW_FPAF_JA)value;
							Value = (XDW_FPAF)xdw_fpaf_ja;
							return;
						}

						// PropertyAttributeFontPitchAndFamily で指定された場合（通常ありえない）
						var holder = value as PropertyAttributeFontPitchAndFamily;
						if (holder != null)
						{
							Value = holder.Value;
							return;
						}

						// Any unmatched type reaches here and is reported through
						// ThrowExceptionCanNotUse by the catch below.
						throw new Exception();
					}
					catch (Exception exc) when (!(exc is DocuWorksException))
					{
						ThrowExceptionCanNotUse(value);
					}
				}
			}

			public bool IsDefined()
			{
				// Reads mValue directly, and a combined pitch and family such as 0x31 is defined
				// only if that exact sum is an enum member.
				return Enum.IsDefined(typeof(XDW_FPAF), mValue);
			}

			/// <summary> 定義されているかどうかを確認します。
			/// Value プロパティで値の判定をする場合、Ja や En プロパティでの文字列値による判定は行えません。</summary>
			/// <param name="value"> Value プロパティが示す値 </param>
			public bool IsDefined(XDW_FPAF value)
			{
				return Enum.IsDefined(typeof(XDW_FPAF), value);
			}

			/// <summary> 定義されているかどうかを確認します。
			/// Ja プロパティの値で判定してください。</summary>
			/// <param name="value"> Value プロパティが示す値 </param>
			public bool IsDefined(XDW_FPAF_JA value)
			{
				return Enum.IsDefined(typeof(XDW_FPAF), (XDW_FPAF)value);
			}

			/// <summary> 定義されているかどうかを確認します。
			/// Value プロパティで値の判定をする場合、と Ja や En プロパティでの文字列値による判定は行えません。</summary>
			/// <param name="value"> Value プロパティが示す値 </param>
			public bool IsDefined(int value)
			{
				return Enum.IsDefined(typeof(XDW_FPAF), value);
			}

			/// <summary> 定義されているかどうかを確認します。
			/// DocuWorksにより定義されているビットフラグで比較を行います。
			/// Excel の色を指定しても判定は行われませんのでご注意ください。</summary>
			/// <param name="value"> 日本語版の „Äźǎœœ "形式で指定する色名か ビットフラグで定義された色名 </param>
			public bool IsDefined(string value)
			{
				// value は XDW_＊＊＊　　のビットフラグで構成されていなければならない。
				return Enum.IsDefined(typeof(XDW_FPAF), value) || Enum.IsDefined(typeof(XDW_FPAF_JA), value);
			}

			/// <summary> 現在のインスタンスにある 1 つ以上のビット フィールドが設定されているかどうかを判断します。 　</summary>
			/// <param name="value"> Value プロパティが示す値 </param>
			/// <returns> パラメーターの値が設定されている場合は true。それ以外の場合は false。</returns>
			public bool HasFlag(DocuWorksAPI.XDW_FPAF value)
			{
				return this.Value.HasFlag(value);
			}

			/// <summary> 現在のインスタンスにある 1 つ以上のビット フィールドが設定されているかどうかを判断します。 　</summary>
			/// <param name="value"> Ja プロパティが示す値 </param>
			/// <returns> パラメーターの値が設定されている場合は true。それ以外の場合は false。</returns>
			public bool HasFlag(DocuWorksAPI.XDW_FPAF_JA value)
			{
				return this.Value.HasFlag((XDW_FPAF)value);
			}

			/// <summary> 現在のインスタンスにある 1 つ以上のビット フィールドが設定されているかどうかを判断します。 　</summary>
			/// <param name="value"> Ja か El プロパティが示す日本語名称、または DocuWorksで定義されたビットの名称 </param>
			/// <returns> パラメーターの値が設定されている場合は true。それ以外の場合は false。</returns>
			public bool HasFlag(int value)
			{
				return this.Value.HasFlag((XDW_FPAF)value);
			}

			/// <summary> 現在のインスタンスにある 1 つ以上のフィールド（＝同一バイトにある全てのビット）が設定されているかどうかを判断します。
			/// </summary>
			/// <param name="value"> Ja か El プロパティが示す 日本語名称、または DocuWorksで定義されたビットの名称 の "必ず" Or演算でつなげられた文字列  </param>
			/// <returns> パラメーターの値が設定されている場合は true。それ以外の場合は false。</returns>
			public bool HasFlag(string value)
			{
				try
				{
					// Parses "|"-joined names as the Any setter does; HasFlag is true only if
					// every bit of the parsed value is set.
					var val = new PropertyAttributeFontPitchAndFamily(value);
					return this.Value.HasFlag(val.Value);
				}
				catch
				{
				}
				return false;
			}
		}
#endregion

#region PropertyAttributeFontPitch

		/// <summary> 注釈属性の利用において、加工しやすくします。 　</summary>
		public class PropertyAttributeFontPitch : PropertyAttributeBase
		{
			DocuWorksAPI.XDW_FONT_PITCH mValue;

			/// <summary> フォントを指定しないインスタンスの初期化 </summary>
			public PropertyAttributeFontPitch()
			{
			}

			/// <summary> フォントの列挙型を指定してインスタンスを初期化 </summary>
			/// <param name="value"> フォントに指定する名称 </param>
			public PropertyAttributeFontPitch(DocuWorksAPI.XDW_FONT_PITCH value)
			{
				mValue = value;
			}

			/// <summary> フォントの列挙型を指定してインスタンスを初期化 </summary>
			/// <param name="value"> フォントに指定する名称 </param>
			public PropertyAttributeFontPitch(DocuWorksAPI.XDW_FONT_PITCH_JA value)
			{
				mValue = (DocuWorksAPI.XDW_FONT_PITCH)value;
			}

			/// <summary> フォントの列挙型を指定してインスタンスを初期化 </summary>
			/// <param name="value"> フォントに指定する名称 </param>
			public PropertyAttributeFontPitch(int value)
			{
				// An int is cast without a check; use IsDefined to check the result.
				mValue = (DocuWorksAPI.XDW_FONT_PITCH)value;
			}

			/// <summary> フォントの列挙型を指定してインスタンスを初期化 </summary>
			/// <param name="value"> フォントに指定する名称 </param>
			public PropertyAttributeFontPitch(string value)
			{
				this.Any = value;
			}

			/// <summary> フォントの列挙型を指定してインスタンスを初期化 </summary>
			/// <param name="value"> フォントに指定する名称 </param>
			public PropertyAttributeFontPitch(object value)
			{
				this.Any = value;
			}

			/// <summary>
			/// Does not call the base constructor with the annotation, so nothing is read here;
			/// Value reads through the parent's FontPitchAndFamily instead.
			/// </summary>
			public PropertyAttributeFontPitch(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName)
			{
				this.mParentAnnotation = annotation;
				this.mAttributeName = attributeName;
			}

			/// <summary> フォントの値 を列挙型で取得・設定します。AnnotationのAttributesプロパティから使用している場合、FontPitchAndFamily属性との同期が自動で行われます。 </summary>
			public DocuWorksAPI.XDW_FONT_PITCH Value
			{
				get
				{
					if (mParentAnnotation == null)
						return mValue;

					// 8ビット目のフォント情報の値
					return (XDW_FONT_PITCH)((int)mParentAnnotation.Attributes.FontPitchAndFamily.Value & 0xf);
				}
				set
				{
					// Comparing with the current Value avoids rewriting FontPitchAndFamily when
					// the pitch is already the same.
					if (this.Value == value) return;

					if (mParentAnnotation == null)
					{
						this.mValue = value;
						return;
					}

					// 注釈のフォントビットと同期させる
					mParentAnnotation.Attributes.FontPitchAndFamily.Value = (XDW_FPAF)((int)(mParentAnnotation.Attributes.FontPitchAndFamily.Value & (XDW_FPAF)0xf0) | (int)value);
				}
			}

			/// <summary> フォントを列挙型の名称 として返すまたは設定します。 </summary>
			public string En
			{
				get
				{
					return Value.ToString();
				}
				set
				{
					// 空の値を指定された場合は何もしない
					if (String.IsNullOrWhiteSpace(value))
						return;

					// フォント名を列挙型に変換
					var result = DocuWorksAPI.XDW_FONT_PITCH.DEFAULT;
					try
					{
						result = (DocuWorksAPI.XDW_FONT_PITCH)Enum.Parse(typeof(DocuWorksAPI.XDW_FONT_PITCH), value);
					}
					catch
					{
						// 定義されていない場合は例外ハンドラーへ
						ThrowExceptionCanNotUse(value);
					}
					Value = result;
				}
			}

			/// <summary> フォントを列挙型の名称 として返すまたは設定します。 </summary>
			public string Ja
			{
				get
				{
					return ((DocuWorksAPI.XDW_FONT_PITCH_JA) this.Value).ToString();
				}
				set
				{
					// 空の値を指定された場合は何もしない
					if (String.IsNullOrWhiteSpace(value))
						return;

					// フォント名を列挙型に変換
					var result = DocuWorksAPI.XDW_FONT_PITCH.DEFAULT;
					try
					{
						result = (DocuWorksAPI.XDW_FONT_PITCH)Enum.Parse(typeof(DocuWorksAPI.XDW_FONT_PITCH_JA), value);
					}
					catch
					{
						// 定義されていない場合は例外ハンドラーへ
						ThrowExceptionCanNotUse(value);
					}
					Value = result;
				}
			}

			/// <summary> フォントの値を任意の型で取得・設定します。
			/// 各色はビットフラグですが ビット演算はできないので Any プロパティを使って下さい。
			/// フォントビットは XDW_＊＊＊ の列挙型になります。</summary>
			public object Any
			{
				get
				{
					return this.Ja;
				}
				set
				{
					// null は受け付けない
					if (value == null)
						return;

					// ロジックが見通し良くなるように記述
					try
					{
						// 文字列で指定された場合
						var strBuf = value as string;
						// A string is tried as a Japanese name first; only a DocuWorksException
						// with ErrorNo -1 falls back to the English name.
						if (strBuf != null)
						{
							// nameof(XDW_FONT_PITCH)属性 であると仮定してプロパティを設定する
							try
							{
								// XDW_FONT_PITCH_JA の形式で指定した場合
								this.Ja = strBuf;
							}
							catch (DocuWorksException exc) when (exc.ErrorNo == -1)// nameof(XDW_FONT_PITCH)属性 ではなかった場合
							{
								// XDW_FONT_PITCH の形式で指定した場合
								this.En = strBuf;
							}
							return;
						}

						// int実数が指定された場合
						if (value is int)
						{
							int i = (int)value;
							this.Value = (XDW_FONT_PITCH)i;
							return;
						}

						// XDW_FONT_PITCH で指定された場合
						if (value is XDW_FONT_PITCH)
						{
							XDW_FONT_PITCH xdw_font_pitch = (XDW_FONT_PITCH)value;
							this.Value = xdw_font_pitch;
							return;
						}

						// XDW_FONT_PITCH_JA で指定された場合
						if (value is XDW_FONT_PITCH_JA)
						{
							XDW_FONT_PITCH_JA xdw_font_pitch_ja = (XDW_FONT_PITCH_JA)value;
							this.Value = (XDW_FONT_PITCH)xdw_font_pitch_ja;
							return;
						}

						// PropertyAttributeFontPitch で指定された場合（通常ありえない）
						var holder = value as PropertyAttributeFontPitch;
						if (holder != null)
						{
							this.Value = holder.Value;
							return;
						}

						throw new Exception();
					}
					catch (Exception exc) when (!(exc is DocuWorksException))
					{
						ThrowExceptionCanNotUse(value);
					}
				}
			}

			public bool IsDefined()
			{
				// Uses Value, so when attached it checks the pitch bits taken from the annotation.
				return Enum.IsDefined(typeof(XDW_FONT_PITCH), this.Value);
			}

			/// <summary> 定義されているかどうかを確認します。
			/// Value プロパティで値の判定をする場合、Ja や En プロパティでの文字列値による判定は行えません。</summary>
			/// <param name="value"> Value プロパティが示す値 </param>
			public bool IsDefined(XDW_FONT_PITCH value)
			{
				return Enum.IsDefined(typeof(XDW_FONT_PITCH), value);
			}

			/// <summary> 定義されているかどうかを確認します。
			/// Ja プロパティの値で判定してください。</summary>
			/// <param name="value"> Value プロパティが示す値 </param>
			public bool IsDefined(XDW_FONT_PITCH_JA value)
			{
				return Enum.IsDefined(typeof(XDW_FONT_PITCH), (XDW_FONT_PITCH)value);
			}

			/// <summary> 定義されているかどうかを確認します。
			/// Value プロパティで値の判定をする場合、と Ja や En プロパティでの文字列値による判定は行えません。</summary>
			/// <param name="value"> Value プロパティが示す値 </param>
			public bool IsDefined(int value)
			{
				return Enum.IsDefined(typeof(XDW_FONT_PITCH), value);
			}

			/// <summary> 定義されているかどうかを確認します。
			/// DocuWorksにより定義されているビットフラグで比較を行います。
			/// Excel の色を指定しても判定は行われませんのでご注意ください。</summary>
			/// <param name="value"> 日本語版の „Äźǎœœ "形式で指定する色名か ビットフラグで定義された色名 </param>
			public bool IsDefined(string value)
			{
				// value は XDW_＊＊＊　　のビットフラグで構成されていなければならない。
				return Enum.IsDefined(typeof(XDW_FONT_PITCH), value) || Enum.IsDefined(typeof(XDW_FONT_PITCH_JA), value);
			}

			/// <summary> 現在のインスタンスにある 1 つ以上のビット フィールドが設定されているかどうかを判断します。 　</summary>
			/// <param name="value"> Value プロパティが示す値 </param>
			/// <returns> パラメーターの値が設定されている場合は true。それ以外の場合は false。</returns>
			public bool HasFlag(DocuWorksAPI.XDW_FONT_PITCH value)
			{
				return this.Value.HasFlag(value);
			}

			/// <summary> 現在のインスタンスにある 1 つ以上のビット フィールドが設定されているかどうかを判断します。 　</summary>
			/// <param name="value"> Ja プロパティが示す値 </param>
			/// <returns> パラメーターの値が設定されている場合は true。それ以外の場合は false。</returns>
			public bool HasFlag(DocuWorksAPI.XDW_FONT_PITCH_JA value)
			{
				return this.Value.HasFlag((XDW_FONT_PITCH)value);
			}

			/// <summary> 現在のインスタンスにある 1 つ以上のビット フィールドが設定されているかどうかを判断します。 　</summary>
			/// <param name="value"> Ja か El プロパティが示す日本語名称、または DocuWorksで定義されたビットの名称 </param>
			/// <returns> パラメーターの値が設定されている場合は true。それ以外の場合は false。</returns>
			public bool HasFlag(int value)
			{
				return this.Value.HasFlag((XDW_FONT_PITCH)value);
			}

			/// <summary> 現在のインスタンスにある 1 つ以上のビット フィールドが設定されているかどうかを判断します。
			/// </summary>
			/// <param name="value"> Ja か El プロパティが示す 日本語名称、または DocuWorksで定義されたビットの名称 の "必ず" Or演算でつなげられた文字列  </param>
			/// <returns> パラメーターの値が設定されている場合は true。それ以外の場合は false。</returns>
			public bool HasFlag(string value)
			{
				try
				{
					// A parse failure gives false instead of an exception.
					var val = new PropertyAttributeFontPitch(value);
					return this.Value.HasFlag(val.Value);
				}
				catch
				{
				}
				return false;
			}
		}

#endregion

#region PropertyAttributeFontFamily 

		/// <summary> 注釈属性の利用において、加工しやすくします。 　</summary>
		public partial class PropertyAttributeFontFamily : PropertyAttributeBase
		{
			DocuWorksAPI.XDW_FONT_FAMILY mValue;

			/// <summary> フォントを指定しないインスタンスの初期化 </summary>
			public PropertyAttributeFontFamily()
			{
			}

			/// <summary> フォントの列挙型を指定してインスタンスを初期化 </summary>
			/// <param name="value"> フォントに指定する名称 </param>
			public PropertyAttributeFontFamily(DocuWorksAPI.XDW_FONT_FAMILY value)
			{
				mValue = value;
			}

			/// <summary> フォントの列挙型を指定してインスタンスを初期化 </summary>
			/// <param name="value"> フォントに指定する名称 </param>
			public PropertyAttributeFontFamily(DocuWorksAPI.XDW_FONT_FAMILY_JA value)
			{
				mValue = (DocuWorksAPI.XDW_FONT_FAMILY)value;
			}

			/// <summary> フォントの列挙型を指定してインスタンスを初期化 </summary>
			/// <param name="value"> フォントに指定する名称 </param>
			public PropertyAttributeFontFamily(int value)
			{
				mValue = (DocuWorksAPI.XDW_FONT_FAMILY)value;
			}

			/// <summary> フォントの列挙型を指定してインスタンスを初期化 </summary>
			/// <param name="value"> フォントに指定する名称 </param>
			public PropertyAttributeFontFamily(string value)
			{
				this.Any = value;
			}

			/// <summary> フォントの列挙型を指定してインスタンスを初期化 </summary>
			/// <param name="value"> フォントに指定する名称 </param>
			public PropertyAttributeFontFamily(object value)
			{
				this.Any = value;
			}

			/// <summary>
			/// Does not call the base constructor with the annotation, so nothing is read here;
			/// Value reads through the parent's FontPitchAndFamily instead.
			/// </summary>
			public PropertyAttributeFontFamily(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName)
			{
				this.mParentAnnotation = annotation;
				this.mAttributeName = attributeName;
			}

			/// <summary> フォントの値 を列挙型で取得・設定します。AnnotationのAttributesプロパティから使用している場合、FontPitchAndFamily属性との同期が自動で行われます。 </summary>
			public DocuWorksAPI.XDW_FONT_FAMILY Value
			{
				get
				{
					if (mParentAnnotation == null)
						return mValue;

					// 7ビット目以下のフォント情報の値
					return (XDW_FONT_FAMILY)((int)mParentAnnotation.Attributes.FontPitchAndFamily.Value & 0xf0);
				}
				set
				{
					// Comparing with the current Value avoids rewriting FontPitchAndFamily when
					// the family is already the same.
					if (this.Value == value) return;

					if (mParentAnnotation == null)
					{
						this.mValue = value;
						return;
					}

					// 注釈のフォントビットと同期させる
					mParentAnnotation.Attributes.FontPitchAndFamily.Value = (XDW_FPAF)((int)(mParentAnnotation.Attributes.FontPitchAndFamily.Value & (XDW_FPAF)0xf) | (int)value);
				}
			}
			/// <summary> フォントを列挙型の名称 として返すまたは設定します。 </summary>
			public string En
			{
				get
				{
					return Value.ToString();
				}
				set
				{
					// 空の値を指定された場合は何もしない
					if (String.IsNullOrWhiteSpace(value))
						return;

					// フォント名を列挙型に変換
					var result = DocuWorksAPI.XDW_FONT_FAMILY.DONTCARE;
					try
					{
						result = (DocuWorksAPI.XDW_FONT_FAMILY)Enum.Parse(typeof(DocuWorksAPI.XDW_FONT_FAMILY), value);
					}
					catch
					{
						// 定義されていない場合は例外ハンドラーへ
						ThrowExceptionCanNotUse(value);
					}
					Value = result;
				}
			}

			/// <summary> フォントを列挙型の名称 として返すまたは設定します。 </summary>
			public string Ja
			{
				get
				{
					return ((DocuWorksAPI.XDW_FONT_FAMILY_JA) this.Value).ToString();
				}
				set
				{
					// 空の値を指定された場合は何もしない
					if (String.IsNullOrWhiteSpace(value))
						return;

					// フォント名を列挙型に変換
					var result = DocuWorksAPI.XDW_FONT_FAMILY.DONTCARE;
					try
					{
						result = (DocuWorksAPI.XDW_FONT_FAMILY)Enum.Parse(typeof(DocuWorksAPI.XDW_FONT_FAMILY_JA), value);
					}
					catch
					{
						// 定義されていない場合は例外ハンドラーへ
						ThrowExceptionCanNotUse(value);
					}
					Value = result;
				}
			}

			/// <summary> フォントの値を任意の型で取得・設定します。
			/// 各色はビットフラグですが ビット演算はできないので Any プロパティを使って下さい。
			/// フォントビットは XDW_＊＊＊ の列挙型になります。</summary>
			public object Any
			{
				get
				{
					return this.Ja;
				}
				set
				{
					// null は受け付けない
					if (value == null)
						return;

					// ロジックが見通し良くなるように記述
					try
					{
						// 文字列で指定された場合
						var strBuf = value as string;
						// A string is tried as a Japanese name first; only a DocuWorksException
						// with ErrorNo -1 falls back to the English name.
						if (strBuf != null)
						{
							// nameof(XDW_FONT_FAMILY)属性 であると仮定してプロパティを設定する
							try
							{
								// XDW_FONT_FAMILY_JA の形式で指定した場合
								this.Ja = strBuf;
							}
							catch (DocuWorksException exc) when (exc.ErrorNo == -1)// nameof(XDW_FONT_FAMILY)属性 ではなかった場合
							{
								// XDW_FONT_FAMILY の形式で指定した場合
								this.En = strBuf;
							}
							return;
						}

						// int実数が指定された場合
						if (value is int)
						{
							int i = (int)value;
							this.Value = (XDW_FONT_FAMILY)i;
							return;
						}

						// XDW_FONT_FAMILY で指定された場合
						if (value is XDW_FONT_FAMILY)
						{
							XDW_FONT_FAMILY xdw_font_pitch = (XDW_FONT_FAMILY)value;
							this.Value = xdw_font_pitch;
							return;
						}

						// XDW_FONT_FAMILY_JA で指定された場合
						if (value is XDW_FONT_FAMILY_JA)
						{
							XDW_FONT_FAMILY_JA xdw_font_pitch_ja = (XDW_FONT_FAMILY_JA)value;
							this.Value = (XDW_FONT_FAMILY)xdw_font_pitch_ja;
							return;
						}

						// PropertyAttributeFontFamily で指定された場合（通常ありえない）
						var holder = value as PropertyAttributeFontFamily;
						if (holder != null)
						{
							this.Value = holder.Value;
							return;
						}

						throw new Exception();
					}
					catch (Exception exc) when (!(exc is DocuWorksException))
					{
						ThrowExceptionCanNotUse(value);
					}
				}
			}

			public bool IsDefined()
			{
				// Uses Value, so when attached it checks the family bits taken from the
				// annotation.
				return Enum.IsDefined(typeof(XDW_FONT_FAMILY), this.Value);
			}

			/// <summary> 定義されているかどうかを確認します。
			/// Value プロパティで値の判定をする場合、Ja や En プロパティでの文字列値による判定は行えません。</summary>
			/// <param name="value"> Value プロパティが示す値 </param>
			public bool IsDefined(XDW_FONT_FAMILY value)
			{
				return Enum.IsDefined(typeof(XDW_FONT_FAMILY), value);
			}

			/// <summary> 定義されているかどうかを確認します。
			/// Ja プロパティの値で判定してください。</summary>
			/// <param name="value"> Value プロパティが示す値 </param>
			public bool IsDefined(XDW_FONT_FAMILY_JA value)
			{
				return Enum.IsDefined(typeof(XDW_FONT_FAMILY), (XDW_FONT_FAMILY)value);
			}
		}
#endregion
	}
}
