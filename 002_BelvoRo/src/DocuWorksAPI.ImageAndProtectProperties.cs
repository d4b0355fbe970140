/*
 * Wraps several DocuWorks enum values (image color, image type, conversion method, protection
 * type, signature module and signature stamp document) in small classes, and adds flag tests to
 * the partial attribute-type class. Each setting can be read and written as the enum, an int, an
 * English name or a name from the matching _JA enum. Each class holds one enum in mValue. The
 * string and object constructors both go through the Any setter, which dispatches on the runtime
 * type of the input and, for strings, tries the Ja setter before the En setter. The paired _JA
 * enums are converted only by numeric cast, so a Japanese member stands for the main member with
 * the same number. Rejected input surfaces as DocuWorksException, while IsDefined and HasFlag
 * inspect the stored or a supplied value without changing it.
 */
using System;
using System.Collections.Generic;

namespace BelvoRo
{
    public static partial class DocuWorksAPI
    {
        /// <summary>
        /// 属性 [値属性タイプ] を取り扱うクラスです。
        /// </summary>
        public partial class PropertyAttributeType
        {

            /// <summary>
            /// 保持している値にフラグが含まれているか戻します。
            /// </summary>
            /// <param name="value">　戻すフラグ</param>
            /// <returns>含まれていたら true、フラグが含まれていなければ false</returns>
            public bool HasFlag(int value)
            {
                // The int is cast to XDW_ATYPE first because Enum.HasFlag throws ArgumentException
                // when its argument is not the same enum type as the instance. The result is true
                // when every bit set in value is also set in Value, so a value of 0 always gives
                // true.
                return ((Enum)this.Value).HasFlag((XDW_ATYPE)value);
            }
            /// <summary>
            /// 保持している値にフラグが含まれているか戻します。
            /// </summary>
            /// <param name="value">　戻すフラグ</param>
            /// <returns>含まれていたら true、フラグが含まれていなければ false</returns>
            public bool HasFlag(string value)
            {
                // The name is parsed by building a temporary PropertyAttributeType. Any exception
                // from that constructor or from HasFlag is swallowed and reported as false, so an
                // unrecognised name cannot be told apart from a flag that is simply absent.
                try
                {
                    // Uses the temporary's Value only; this instance's own value is not changed by
                    // the parsing.
                    return ((Enum)this.Value).HasFlag(new PropertyAttributeType(value).Value);
                }
                catch
                { }
                // Reached only when the try block threw.
                return false;
            }

            #region private
            /// <summary>
            /// The keys are lowercase English aliases, with pairs such as "int" and "integer"
            /// mapping to one member. The dictionary uses the default case-sensitive comparer, so a
            /// key such as "Int" matches only if the lookup lowercases it first.
            /// </summary>
            private static readonly Dictionary<string, XDW_ATYPE> mAttributeTypeEnDictionaries = new Dictionary<string, XDW_ATYPE>()
            {
                ["int"] = XDW_ATYPE.INT,
                ["integer"] = XDW_ATYPE.INT,
                ["str"] = XDW_ATYPE.STRING,
                ["string"] = XDW_ATYPE.STRING,
                ["date"] = XDW_ATYPE.DATE,
                ["bool"] = XDW_ATYPE.BOOL,
                ["boolean"] = XDW_ATYPE.BOOL,
                ["octs"] = XDW_ATYPE.OCTS,
                ["octets"] = XDW_ATYPE.OCTS,
                ["other"] = XDW_ATYPE.OTHER,
            };
            /// <summary>
            /// 日本語版 値属性タイプの列挙型に文字列が使えるようにするためのサポート機能
            /// </summary>
            private static readonly Dictionary<string, XDW_ATYPE> mAttributeTypeJaDictionaries = new Dictionary<string, XDW_ATYPE>()
            {
                ["整数"] = XDW_ATYPE.INT,
                ["文字列"] = XDW_ATYPE.STRING,
                ["日付"] = XDW_ATYPE.DATE,
                ["論理"] = XDW_ATYPE.BOOL,
                ["オクテッツ"] = XDW_ATYPE.OCTS,
            };
            #endregion
        } // PropertyAttributeType

        /// <summary>
        /// プロパティ画像色を取り扱うクラスです。
        /// </summary>
        /// <example>
        /// \code
        /// PropertyImageColor vType = new PropertyImageColor();
        /// vType.En = "Mono_HighQuality";
        /// \endcode
        /// </example>
        public class PropertyImageColor
        {
            /// <summary>
            /// 内部に保持する画像色
            /// </summary>
            XDW_IMAGE_COLOR mValue;

            /// <summary>
            /// コンストラクタ・初期化
            /// </summary>
            public PropertyImageColor()
            {
                // Only the parameterless constructor picks MONO explicitly. If Any returns without
                // assigning (null input, or a blank string that Ja ignores), the string and object
                // constructors leave mValue at the enum's zero value instead.
                this.mValue = XDW_IMAGE_COLOR.MONO;
            }
            /// <summary>
            /// コンストラクタ・初期化
            /// </summary>
            public PropertyImageColor(XDW_IMAGE_COLOR value)
            {
                // The value is stored as given, with no IsDefined check, so a cast out-of-range
                // number is kept unchanged.
                this.mValue = value;
            }
            /// <summary>
            /// コンストラクタ・初期化
            /// </summary>
            public PropertyImageColor(string value)
            {
                // A string goes through Any, which tries it as a Japanese name first, then
                // English, and raises DocuWorksException if neither is accepted.
                this.Any = value;
            }
            /// <summary>
            /// コンストラクタ・初期化
            /// </summary>
            public PropertyImageColor(object value)
            {
                // Goes through the same Any dispatch, which takes a string, an int, either enum or
                // another PropertyImageColor; any other type makes this constructor throw
                // DocuWorksException.
                this.Any = value;
            }

            /// <summary>
            /// 内部に保持する画像色
            /// </summary>
            public XDW_IMAGE_COLOR Value
            {
                get { return this.mValue; }
                // This raw setter bypasses all name parsing and checking; call IsDefined()
                // afterwards if the value came from arithmetic or a cast.
                set { this.mValue = value; }
            }
            /// <summary>
            /// 内部に保持する画像色
            /// </summary>
            public string En
            {
                // Returns the XDW_IMAGE_COLOR member name, which is the form that the En setter's
                // Enum.Parse reads back.
                get { return this.mValue.ToString(); }
                set
                {
                    // Null, empty or whitespace-only input is ignored without an exception and
                    // leaves the current value unchanged.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }
                    try
                    {
                        // Enum.Parse is case-sensitive here, so only exact member names such as
                        // "MONO" match directly. It also accepts a numeric string and stores that
                        // number even when no member has it.
                        this.mValue = (XDW_IMAGE_COLOR)Enum.Parse(typeof(XDW_IMAGE_COLOR), value);
                    }
                    catch
                    {
                        try
                        {
                            // This fallback handles case variants and aliases. For example,
                            // "Mono_HighQuality" fails Enum.Parse, lowercases to
                            // "mono_highquality" and maps to MONO_HIGHQUALITY, as does
                            // "MonoHighQuality" through "monohighquality".
                            this.mValue = mImageColorDictionaries[value.ToLower()];
                        }
                        catch
                        {
                            // A missing key raises KeyNotFoundException from the indexer, which is
                            // replaced here by a DocuWorksException quoting the rejected input.
                            throw new DocuWorksException("画像色に使用できない値が指定されています。指定された値 [" + value + "]");
                        }
                    }
                }
            }
            /// <summary>
            /// 内部に保持する画像色（日本語版専用）
            /// </summary>
            public string Ja
            {
                get
                {
                    // Reinterprets the stored number as XDW_IMAGE_COLOR_JA and returns that
                    // member's name; the Any getter returns this same string.
                    return ((XDW_IMAGE_COLOR_JA)this.mValue).ToString();
                }
                set
                {
                    // Blank input is ignored here just as in En, which also means Any silently
                    // accepts a blank string for this class.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }
                    try
                    {
                        // Parses against the Japanese enum's member names, case-sensitively, and
                        // casts the result back, so the stored number is the number of the matched
                        // _JA member.
                        this.mValue = (XDW_IMAGE_COLOR)Enum.Parse(typeof(XDW_IMAGE_COLOR_JA), value);
                    }
                    catch
                    {
                        try
                        {
                            // Falls back to the same lowercase English alias dictionary as En, so
                            // the Ja setter also accepts input such as "color" or
                            // "monohighquality".
                            this.mValue = mImageColorDictionaries[value.ToLower()];
                        }
                        catch
                        {
                            // Thrown for input that matches neither the _JA names nor a dictionary
                            // key.
                            throw new DocuWorksException("画像色に使用できない値が指定されています。指定された値 [" + value + "]");
                        }
                    }
                }
            }
            /// <summary>
            /// 内部に保持する画像色（全言語対応型）
            /// </summary>
            public Object Any
            {
                get
                {
                    // Always yields the Japanese name as a string boxed in object, whatever form
                    // was assigned.
                    return this.Ja;
                }
                set
                {
                    // A null object is ignored and the current value is kept.
                    if (value == null)
                    {
                        return;
                    }
                    // The type checks run in order: string, int, XDW_IMAGE_COLOR,
                    // XDW_IMAGE_COLOR_JA, PropertyImageColor. A string is tried with Ja first; En
                    // runs only when Ja's DocuWorksException has ErrorNo -1, and since Ja already
                    // consults the dictionary, En adds case-sensitive English member names and
                    // numeric strings. A boxed value of any other type, including another enum or
                    // a long, matches no check and reaches the sentinel throw.
                    try
                    {
                        // string か？
                        if (value is string s)
                        {
                            // 日本語か？
                            try { this.Ja = s; return; }
                            // 英語か？
                            catch (DocuWorksException e) when (e.ErrorNo == -1)
                            { this.En = s; return; }
                        }
                        // int か？
                        if (value is int i)
                        {
                            // The cast has no range check; IsDefined() shows whether the resulting
                            // number is a named member.
                            this.mValue = (XDW_IMAGE_COLOR)i;
                            return;
                        }
                        // enumか？
                        if (value is XDW_IMAGE_COLOR)
                        {
                            // This is an exact boxed-type test; a value that is already an
                            // XDW_IMAGE_COLOR is stored unchanged.
                            XDW_IMAGE_COLOR en = (XDW_IMAGE_COLOR)value;
                            this.mValue = en;
                            return;
                        }
                        // enum (JA)か？
                        if (value is XDW_IMAGE_COLOR_JA)
                        {
                            // The numeric cast maps a _JA member to the XDW_IMAGE_COLOR member
                            // with the same underlying number.
                            XDW_IMAGE_COLOR_JA ja = (XDW_IMAGE_COLOR_JA)value;
                            this.mValue = (XDW_IMAGE_COLOR)ja;
                            return;
                        }
                        // PropertyImageColorか？
                        if (value is PropertyImageColor pic)
                        {
                            // Copies the other instance's current enum value; since an enum is a
                            // value type, the two instances are not linked afterwards.
                            this.mValue = pic.Value;
                            return;
                        }
                        // 上記以外は、エラーにして、下記の例外に任せる。
                        throw new System.Exception();
                    }
                    catch (System.Exception e) when (!(e is DocuWorksException))
                    {
                        // Catches the sentinel and any other non-DocuWorks exception raised inside
                        // the try. DocuWorksExceptions from Ja or En skip this catch because of
                        // the filter and propagate with their own message. The message formats
                        // value with ToString, so an unsupported object shows its type name or its
                        // own override.
                        throw new DocuWorksException(string.Format("画像色に使用できない値が指定されています。指定された値 [{0}]", value));
                    }
                }
            }

            /// <summary>
            /// 内部状態が正しく定義されているかを戻します。
            /// </summary>
            /// <returns>内部値が正しく定義されていたら true、正しく定義されていなければ false
            /// </returns>
            public bool IsDefined()
            {
                // Returns false when mValue was set from an int, a numeric string or the raw
                // setter to a number that no member of XDW_IMAGE_COLOR carries.
                return Enum.IsDefined(typeof(XDW_IMAGE_COLOR), this.mValue);
            }
            /// <summary>
            /// 指定した値が正しく定義されているか調べます。
            /// </summary>
            /// <param name="value">調べる値</param>
            /// <returns>定義されていたら true、定義されていなければ false</returns>
            public bool IsDefined(XDW_IMAGE_COLOR value)
            {
                // Ignores the instance's state and only checks the argument.
                return Enum.IsDefined(typeof(XDW_IMAGE_COLOR), value);
            }
            /// <summary>
            /// 指定した値が正しく定義されているか調べます。
            /// </summary>
            /// <param name="value">調べる値</param>
            /// <returns>定義されていたら true、定義されていなければ false</returns>
            public bool IsDefined(XDW_IMAGE_COLOR_JA value)
            {
                // The _JA value is cast first, so this tests whether XDW_IMAGE_COLOR has a member
                // with that number, not whether XDW_IMAGE_COLOR_JA does.
                return Enum.IsDefined(typeof(XDW_IMAGE_COLOR), (XDW_IMAGE_COLOR)value);
            }
            /// <summary>
            /// 指定した値が正しく定義されているか調べます。
            /// </summary>
            /// <param name="value">調べる値</param>
            /// <returns>定義されていたら true、定義されていなければ false</returns>
            public bool IsDefined(int value)
            {
                // Enum.IsDefined compares the int with the members' underlying values, and it
                // throws ArgumentException if the enum's underlying type is not int.
                return Enum.IsDefined(typeof(XDW_IMAGE_COLOR), value);
            }

            /// <summary>
            /// 指定した値が正しく定義されているか調べます。
            /// </summary>
            /// <param name="value">調べる値</param>
            /// <returns>定義されていたら true、定義されていなければ false</returns>
            public bool IsDefined(string value)
            {
                // Checks exact, case-sensitive member names in either enum. Unlike the En and Ja
                // setters it does not consult the alias dictionary or accept numeric strings, so
                // it can return false for input the setters accept, such as a lowercase alias
                // found only in the dictionary.
                return Enum.IsDefined(typeof(XDW_IMAGE_COLOR), value) || Enum.IsDefined(typeof(XDW_IMAGE_COLOR_JA), value);
            }

            /// <summary>
            /// 保持している値に指定したフラグが含まれているか戻します。
            /// </summary>
            /// <param name="value">　戻すフラグ</param>
            /// <returns>含まれていたら true、フラグが含まれていなければ false</returns>
            public bool HasFlag(XDW_IMAGE_COLOR value)
            {
                // True when every bit set in value is also set in Value. For example, a stored
                // 0b0110 with an argument of 0b0010 gives true, and with 0b0001 gives false; a
                // zero-valued argument always gives true.
                return ((Enum)this.Value).HasFlag(value);
            }
            /// <summary>
            /// 保持している値に指定したフラグが含まれているか戻します。
            /// </summary>
            /// <param name="value">　戻すフラグ</param>
            /// <returns>含まれていたら true、フラグが含まれていなければ false</returns>
            public bool HasFlag(XDW_IMAGE_COLOR_JA value)
            {
                // The cast to XDW_IMAGE_COLOR is needed because HasFlag throws ArgumentException
                // when the argument is a different enum type than the instance.
                return ((Enum)this.Value).HasFlag((XDW_IMAGE_COLOR)value);
            }
            /// <summary>
            /// 保持している値に指定したフラグが含まれているか戻します。
            /// </summary>
            /// <param name="value">　戻すフラグ</param>
            /// <returns>含まれていたら true、フラグが含まれていなければ false</returns>
            public bool HasFlag(int value)
            {
                // The int is cast to XDW_IMAGE_COLOR so that HasFlag gets an argument of the same
                // enum type as the instance.
                return ((Enum)this.Value).HasFlag((XDW_IMAGE_COLOR)value);
            }
            /// <summary>
            /// 保持している値に指定したフラグが含まれているか戻します。
            /// </summary>
            /// <param name="value">　戻すフラグ</param>
            /// <returns>含まれていたら true、フラグが含まれていなければ false</returns>
            public bool HasFlag(string value)
            {
                try
                {
                    // Parses through a temporary instance. A null or blank string leaves the
                    // temporary at the zero value, and HasFlag of zero is true; a string that
                    // fails to parse throws inside the try.
                    return ((Enum)this.Value).HasFlag(new PropertyImageColor(value).Value);
                }
                catch
                { }
                // Any parse failure is reported as false rather than rethrown.
                return false;
            }

            /// <summary>
            /// 日本語版 プロパティ画像色の列挙型に文字列が使えるようにするためのサポート機能
            /// </summary>
            private static readonly Dictionary<string, XDW_IMAGE_COLOR> mImageColorDictionaries = new Dictionary<string, XDW_IMAGE_COLOR>()
            {
                ["mono"] = XDW_IMAGE_COLOR.MONO,
                ["color"] = XDW_IMAGE_COLOR.COLOR,
                ["mono_highquality"] = XDW_IMAGE_COLOR.MONO_HIGHQUALITY,
                ["monohighquality"] = XDW_IMAGE_COLOR.MONO_HIGHQUALITY,
            };
        } // PropertyImageColor

        /// <summary>
        /// プロパティ画像タイプを取り扱うクラスです。
        /// </summary>
        /// <example>
        /// \code
        /// PropertyImageType vType = new PropertyImageType();
        /// vType.En = "TIFF";
        /// \endcode
        /// </example>
        public class PropertyImageType
        {
            /// <summary>
            /// 内部に保持する画像タイプ
            /// </summary>
            XDW_IMAGE_TYPE mValue;

            /// <summary>
            /// コンストラクタ・初期化
            /// </summary>
            public PropertyImageType()
            {
                // The default is DIB. The string and object constructors keep the zero value only
                // when Any returns early for null, because blank strings are rejected by the
                // switch in this class.
                this.mValue = XDW_IMAGE_TYPE.DIB;
            }
            /// <summary>
            /// コンストラクタ・初期化
            /// </summary>
            public PropertyImageType(XDW_IMAGE_TYPE value)
            {
                // The value is stored as given, with no IsDefined check, so a cast out-of-range
                // number is kept unchanged.
                this.mValue = value;
            }
            /// <summary>
            /// コンストラクタ・初期化
            /// </summary>
            public PropertyImageType(string value)
            {
                // A string is matched against the extension-like tokens listed in the En and Ja
                // switches, ignoring case.
                this.Any = value;
            }
            /// <summary>
            /// コンストラクタ・初期化
            /// </summary>
            public PropertyImageType(object value)
            {
                // Goes through the same Any dispatch as the string constructor; unsupported types
                // make the constructor throw DocuWorksException.
                this.Any = value;
            }

            /// <summary>
            /// 内部に保持する画像タイプ
            /// </summary>
            public XDW_IMAGE_TYPE Value
            {
                get { return this.mValue; }
                // This raw setter bypasses the token table and stores any number.
                set { this.mValue = value; }
            }
            /// <summary>
            /// 内部に保持する画像タイプ
            /// </summary>
            public string En
            {
                // Returns the XDW_IMAGE_TYPE member name, for example "TIFF".
                get { return this.mValue.ToString(); }
                set
                {
                    // Lowercasing before the switch lets "TIFF", "Tif" and "tiff" all match. A
                    // null value throws NullReferenceException from ToLower when En is set
                    // directly; Any never passes null here.
                    switch (value.ToLower())
                    {
                        // Both "dib" and "bmp" map to DIB.
                        case "dib":
                        case "bmp":
                            this.mValue = XDW_IMAGE_TYPE.DIB;
                            break;
                        case "tif":
                        case "tiff":
                            this.mValue = XDW_IMAGE_TYPE.TIFF;
                            break;
                        // For example, "JPG" lowercases to "jpg" and stores JPEG.
                        case "jpg":
                        case "jpeg":
                            this.mValue = XDW_IMAGE_TYPE.JPEG;
                            break;
                        case "pdf":
                            this.mValue = XDW_IMAGE_TYPE.PDF;
                            break;
                        default:
                            // Covers every other token, including an empty or whitespace-only
                            // string, which this class does not treat as "no change".
                            throw new DocuWorksException("画像タイプに使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }
            /// <summary>
            /// 内部に保持する画像タイプ（日本語版専用）
            /// </summary>
            public string Ja
            {
                get
                {
                    // Reinterprets the stored number as XDW_IMAGE_TYPE_JA and returns that
                    // member's name.
                    return ((XDW_IMAGE_TYPE_JA)this.mValue).ToString();
                }
                set
                {
                    // Uses the same case-insensitive tokens as En; XDW_IMAGE_TYPE_JA is used only
                    // by the getter, not for parsing here.
                    switch (value.ToLower())
                    {
                        case "dib":
                        case "bmp":
                            this.mValue = XDW_IMAGE_TYPE.DIB;
                            break;
                        case "tif":
                        case "tiff":
                            this.mValue = XDW_IMAGE_TYPE.TIFF;
                            break;
                        case "jpg":
                        case "jpeg":
                            this.mValue = XDW_IMAGE_TYPE.JPEG;
                            break;
                        case "pdf":
                            this.mValue = XDW_IMAGE_TYPE.PDF;
                            break;
                        default:
                            // Thrown for any token the switch does not list; Any relies on this
                            // exception to decide whether to try En.
                            throw new DocuWorksException("画像タイプに使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }
            /// <summary>
            /// 内部に保持する画像タイプ（全言語対応型）
            /// </summary>
            public Object Any
            {
                get
                {
                    // Always returns the Japanese member name from the Ja getter, boxed as object.
                    return this.Ja;
                }
                set
                {
                    if (value == null)
                    {
                        return;
                    }
                    // The dispatch order matches PropertyImageColor. Because Ja and En share one
                    // token table, En runs only when Ja's exception has ErrorNo -1, and it then
                    // judges the same input by the same rules.
                    try
                    {
                        // string か？
                        if (value is string s)
                        {
                            // 日本語か？
                            try { this.Ja = s; return; }
                            // 英語か？
                            catch (DocuWorksException e) when (e.ErrorNo == -1)
                            { this.En = s; return; }
                        }
                        // int か？
                        if (value is int i)
                        {
                            // The cast has no range check; IsDefined() reports whether the
                            // resulting number names a member.
                            this.mValue = (XDW_IMAGE_TYPE)i;
                            return;
                        }
                        // enumか？
                        if (value is XDW_IMAGE_TYPE)
                        {
                            XDW_IMAGE_TYPE en = (XDW_IMAGE_TYPE)value;
                            this.mValue = en;
                            return;
                        }
                        // enum (JA)か？
                        if (value is XDW_IMAGE_TYPE_JA)
                        {
                            // The numeric cast maps a _JA member to the XDW_IMAGE_TYPE member with
                            // the same number.
                            XDW_IMAGE_TYPE_JA ja = (XDW_IMAGE_TYPE_JA)value;
                            this.mValue = (XDW_IMAGE_TYPE)ja;
                            return;
                        }
                        // PropertyImageTypeか？
                        if (value is PropertyImageType pic)
                        {
                            // Copies the other instance's value; later changes to either instance
                            // do not affect the other.
                            this.mValue = pic.Value;
                            return;
                        }
                        // 上記以外は、エラーにして、下記の例外に任せる。
                        throw new System.Exception();
                    }
                    catch (System.Exception e) when (!(e is DocuWorksException))
                    {
                        // Wraps the sentinel and any other non-DocuWorks exception;
                        // DocuWorksExceptions thrown by the switches pass through unchanged.
                        throw new DocuWorksException(string.Format("画像タイプに使用できない値が指定されています。指定された値 [{0}]", value));
                    }
                }
            }

            /// <summary>
            /// 内部状態が正しく定義されているかを戻します。
            /// </summary>
            /// <returns>内部値が正しく定義されていたら true、正しく定義されていなければ false
            /// </returns>
            public bool IsDefined()
            {
                // Returns false when the stored number came from an int or the raw setter and
                // matches no XDW_IMAGE_TYPE member.
                return Enum.IsDefined(typeof(XDW_IMAGE_TYPE), this.mValue);
            }
            /// <summary>
            /// 指定した値が正しく定義されているか調べます。
            /// </summary>
            /// <param name="value">調べる値</param>
            /// <returns>定義されていたら true、定義されていなければ false</returns>
            public bool IsDefined(XDW_IMAGE_TYPE value)
            {
                return Enum.IsDefined(typeof(XDW_IMAGE_TYPE), value);
            }
            /// <summary>
            /// 指定した値が正しく定義されているか調べます。
            /// </summary>
            /// <param name="value">調べる値</param>
            /// <returns>定義されていたら true、定義されていなければ false</returns>
            public bool IsDefined(XDW_IMAGE_TYPE_JA value)
            {
                // The _JA value is cast, so this checks whether the main enum has a member with
                // that number.
                return Enum.IsDefined(typeof(XDW_IMAGE_TYPE), (XDW_IMAGE_TYPE)value);
            }
            /// <summary>
            /// 指定した値が正しく定義されているか調べます。
            /// </summary>
            /// <param name="value">調べる値</param>
            /// <returns>定義されていたら true、定義されていなければ false</returns>
            public bool IsDefined(int value)
            {
                // Enum.IsDefined throws ArgumentException here if XDW_IMAGE_TYPE's underlying type
                // is not int.
                return Enum.IsDefined(typeof(XDW_IMAGE_TYPE), value);
            }

            /// <summary>
            /// 指定した値が正しく定義されているか調べます。
            /// </summary>
            /// <param name="value">調べる値</param>
            /// <returns>定義されていたら true、定義されていなければ false</returns>
            public bool IsDefined(string value)
            {
                // Checks exact, case-sensitive member names only; the lowercase tokens and aliases
                // accepted by the En and Ja setters are not consulted, so the two can disagree.
                return Enum.IsDefined(typeof(XDW_IMAGE_TYPE), value) || Enum.IsDefined(typeof(XDW_IMAGE_TYPE_JA), value);
            }

            /// <summary>
            /// 保持している値に指定したフラグが含まれているか戻します。
            /// </summary>
            /// <param name="value">　戻すフラグ</param>
            /// <returns>含まれていたら true、フラグが含まれていなければ false</returns>
            public bool HasFlag(XDW_IMAGE_TYPE value)
            {
                // True only when all bits of value are present in Value; a zero-valued argument
                // always gives true.
                return ((Enum)this.Value).HasFlag(value);
            }
            /// <summary>
            /// 保持している値に指定したフラグが含まれているか戻します。
            /// </summary>
            /// <param name="value">　戻すフラグ</param>
            /// <returns>含まれていたら true、フラグが含まれていなければ false</returns>
            public bool HasFlag(XDW_IMAGE_TYPE_JA value)
            {
                // The cast gives HasFlag an argument of the same enum type, avoiding the
                // ArgumentException it throws on a type mismatch.
                return ((Enum)this.Value).HasFlag((XDW_IMAGE_TYPE)value);
            }
            /// <summary>
            /// 保持している値に指定したフラグが含まれているか戻します。
            /// </summary>
            /// <param name="value">　戻すフラグ</param>
            /// <returns>含まれていたら true、フラグが含まれていなければ false</returns>
            public bool HasFlag(int value)
            {
                // The int is cast so that HasFlag receives XDW_IMAGE_TYPE rather than a boxed int.
                return ((Enum)this.Value).HasFlag((XDW_IMAGE_TYPE)value);
            }
            /// <summary>
            /// 保持している値に指定したフラグが含まれているか戻します。
            /// </summary>
            /// <param name="value">　戻すフラグ</param>
            /// <returns>含まれていたら true、フラグが含まれていなければ false</returns>
            public bool HasFlag(string value)
            {
                try
                {
                    // A token the switch rejects throws inside the try and yields false; a null
                    // string reaches Any, which returns early, so the temporary keeps zero and
                    // HasFlag(zero) is true.
                    return ((Enum)this.Value).HasFlag(new PropertyImageType(value).Value);
                }
                catch
                { }
                return false;
            }
        } // PropertyImageType

        /// <summary>
        /// プロパティ変換方法を取り扱うクラスです。
        /// </summary>
        public class PropertyConvertMethod
        {

            /// <summary>
            /// 内部に保持する変換方法
            /// </summary>
            XDW_CONVERT mValue;

            /// <summary>
            /// コンストラクタ・初期化
            /// </summary>
            public PropertyConvertMethod()
            {
                // The default is MRC_ORIGINAL; the string and object constructors keep the zero
                // value only when Any returns early for null.
                this.mValue = XDW_CONVERT.MRC_ORIGINAL;
            }
            /// <summary>
            /// コンストラクタ・初期化
            /// </summary>
            public PropertyConvertMethod(XDW_CONVERT value)
            {
                // The value is stored as given, with no IsDefined check, so a cast out-of-range
                // number is kept unchanged.
                this.mValue = value;
            }
            /// <summary>
            /// コンストラクタ・初期化
            /// </summary>
            public PropertyConvertMethod(string value)
            {
                // A string is parsed as a XDW_CONVERT_JA name first, then as a XDW_CONVERT name
                // when Ja's exception allows it.
                this.Any = value;
            }
            /// <summary>
            /// コンストラクタ・初期化
            /// </summary>
            public PropertyConvertMethod(object value)
            {
                this.Any = value;
            }

            /// <summary>
            /// 内部に保持する変換方法
            /// </summary>
            public XDW_CONVERT Value
            {
                get { return this.mValue; }
                // This raw setter skips parsing and checking.
                set { this.mValue = value; }
            }
            /// <summary>
            /// 内部に保持する変換方法
            /// </summary>
            public string En
            {
                // Returns the XDW_CONVERT member name, which the En setter can parse back.
                get { return this.mValue.ToString(); }
                set
                {
                    try
                    {
                        // This class has no blank check and no alias dictionary. Null throws
                        // ArgumentNullException and an empty or whitespace-only string throws
                        // ArgumentException from Enum.Parse, and both become DocuWorksException.
                        // Matching is case-sensitive, and numeric strings are accepted even when
                        // no member has that number.
                        this.mValue = (XDW_CONVERT)Enum.Parse(typeof(XDW_CONVERT), value);
                    }
                    catch
                    {
                        // Replaces every parse failure, whatever its kind, with one
                        // DocuWorksException quoting the input.
                        throw new DocuWorksException("変換方法に使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }
            /// <summary>
            /// 内部に保持する変換方法（日本語版専用）
            /// </summary>
            public string Ja
            {
                get
                {
                    // Names the stored number through XDW_CONVERT_JA.
                    return ((XDW_CONVERT_JA)this.mValue).ToString();
                }
                set
                {
                    try
                    {
                        // Parses a case-sensitive XDW_CONVERT_JA name and casts it to XDW_CONVERT
                        // by number.
                        this.mValue = (XDW_CONVERT)Enum.Parse(typeof(XDW_CONVERT_JA), value);
                    }
                    catch
                    {
                        throw new DocuWorksException("変換方法に使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }
            /// <summary>
            /// 内部に保持する変換方法（全言語対応型）
            /// </summary>
            public Object Any
            {
                get
                {
                    // Returns the Japanese member name string, boxed as object.
                    return this.Ja;
                }
                set
                {
                    if (value == null)
                    {
                        return;
                    }
                    // For a string, English member names fail the _JA parse first, so they are
                    // stored only if that DocuWorksException carries ErrorNo -1 and the En parse
                    // then succeeds. Other types follow the same order as the other classes.
                    try
                    {
                        // string か？
                        if (value is string s)
                        {
                            // 日本語か？
                            try { this.Ja = s; return; }
                            // 英語か？
                            catch (DocuWorksException e) when (e.ErrorNo == -1)
                            { this.En = s; return; }
                        }
                        // int か？
                        if (value is int i)
                        {
                            // The cast has no range check, so an arbitrary int is stored as is.
                            this.mValue = (XDW_CONVERT)i;
                            return;
                        }
                        // enumか？
                        if (value is XDW_CONVERT)
                        {
                            XDW_CONVERT en = (XDW_CONVERT)value;
                            this.mValue = en;
                            return;
                        }
                        // enum (JA)か？
                        if (value is XDW_CONVERT_JA)
                        {
                            // The numeric cast maps a _JA member to the XDW_CONVERT member with
                            // the same number.
                            XDW_CONVERT_JA ja = (XDW_CONVERT_JA)value;
                            this.mValue = (XDW_CONVERT)ja;
                            return;
                        }
                        // PropertyConvertMethodか？
                        if (value is PropertyConvertMethod pic)
                        {
                            // Copies the other instance's current value.
                            this.mValue = pic.Value;
                            return;
                        }
                        // 上記以外は、エラーにして、下記の例外に任せる。
                        throw new System.Exception();
                    }
                    catch (System.Exception e) when (!(e is DocuWorksException))
                    {
                        // Wraps the sentinel and other non-DocuWorks exceptions, leaving
                        // DocuWorksExceptions from Ja and En untouched.
                        throw new DocuWorksException(string.Format("変換方法に使用できない値が指定されています。指定された値 [{0}]", value));
                    }
                }
            }

            /// <summary>
            /// 内部状態が正しく定義されているかを戻します。
            /// </summary>
            /// <returns>内部値が正しく定義されていたら true、正しく定義されていなければ false
            /// </returns>
            public bool IsDefined()
            {
                // Returns false for a stored number that no XDW_CONVERT member carries.
                return Enum.IsDefined(typeof(XDW_CONVERT), this.mValue);
            }
            /// <summary>
            /// 指定した値が正しく定義されているか調べます。
            /// </summary>
            /// <param name="value">調べる値</param>
            /// <returns>定義されていたら true、定義されていなければ false</returns>
            public bool IsDefined(XDW_CONVERT value)
            {
                return Enum.IsDefined(typeof(XDW_CONVERT), value);
            }
            /// <summary>
            /// 指定した値が正しく定義されているか調べます。
            /// </summary>
            /// <param name="value">調べる値</param>
            /// <returns>定義されていたら true、定義されていなければ false</returns>
            public bool IsDefined(XDW_CONVERT_JA value)
            {
                // Casts the _JA value first, so the check is made against XDW_CONVERT's members.
                return Enum.IsDefined(typeof(XDW_CONVERT), (XDW_CONVERT)value);
            }
            /// <summary>
            /// 指定した値が正しく定義されているか調べます。
            /// </summary>
            /// <param name="value">調べる値</param>
            /// <returns>定義されていたら true、定義されていなければ false</returns>
            public bool IsDefined(int value)
            {
                // Enum.IsDefined throws ArgumentException if the underlying type of XDW_CONVERT
                // differs from int.
                return Enum.IsDefined(typeof(XDW_CONVERT), value);
            }

            /// <summary>
            /// 指定した値が正しく定義されているか調べます。
            /// </summary>
            /// <param name="value">調べる値</param>
            /// <returns>定義されていたら true、定義されていなければ false</returns>
            public bool IsDefined(string value)
            {
                // Matches exact, case-sensitive names in either enum; numeric strings, which the
                // setters accept, give false here.
                return Enum.IsDefined(typeof(XDW_CONVERT), value) || Enum.IsDefined(typeof(XDW_CONVERT_JA), value);
            }

            /// <summary>
            /// 保持している値に指定したフラグが含まれているか戻します。
            /// </summary>
            /// <param name="value">　戻すフラグ</param>
            /// <returns>含まれていたら true、フラグが含まれていなければ false</returns>
            public bool HasFlag(XDW_CONVERT value)
            {
                // True when every bit of value is set in Value; a zero-valued argument always
                // gives true.
                return ((Enum)this.Value).HasFlag(value);
            }
            /// <summary>
            /// 保持している値に指定したフラグが含まれているか戻します。
            /// </summary>
            /// <param name="value">　戻すフラグ</param>
            /// <returns>含まれていたら true、フラグが含まれていなければ false</returns>
            public bool HasFlag(XDW_CONVERT_JA value)
            {
                return ((Enum)this.Value).HasFlag((XDW_CONVERT)value);
            }
            /// <summary>
            /// 保持している値に指定したフラグが含まれているか戻します。
            /// </summary>
            /// <param name="value">　戻すフラグ</param>
            /// <returns>含まれていたら true、フラグが含まれていなければ false</returns>
            public bool HasFlag(int value)
            {
                // Casts the int so that HasFlag's argument has the same type as the instance.
                return ((Enum)this.Value).HasFlag((XDW_CONVERT)value);
            }
            /// <summary>
            /// 保持している値に指定したフラグが含まれているか戻します。
            /// </summary>
            /// <param name="value">　戻すフラグ</param>
            /// <returns>含まれていたら true、フラグが含まれていなければ false</returns>
            public bool HasFlag(string value)
            {
                try
                {
                    // An unparsable name throws inside the try and yields false; a null string
                    // leaves the temporary at zero, which HasFlag treats as contained.
                    return ((Enum)this.Value).HasFlag(new PropertyConvertMethod(value).Value);
                }
                catch
                { }
                return false;
            }
        } // PropertyConvertMethod

        /// <summary>
        /// プロパティセキュリティ方式を取り扱うクラスです。
        /// </summary>
        /// <example>
        /// \code
        /// PropertyProtectType vType = new PropertyProtectType();
        /// vType.En = "NONE";
        /// \endcode
        /// </example>
        public class PropertyProtectType
        {

            /// <summary>
            /// 内部に保持するセキュリティ方式
            /// </summary>
            XDW_PROTECT mValue;

            /// <summary>
            /// コンストラクタ・初期化
            /// </summary>
            public PropertyProtectType()
            {
                // The default is NONE. The string and object constructors skip this assignment and
                // keep the zero value if Any returns early for null.
                this.mValue = XDW_PROTECT.NONE;
            }
            /// <summary>
            /// コンストラクタ・初期化
            /// </summary>
            public PropertyProtectType(XDW_PROTECT value)
            {
                // The value is stored as given, with no IsDefined check, so a cast out-of-range
                // number is kept unchanged.
                this.mValue = value;
            }
            /// <summary>
            /// コンストラクタ・初期化
            /// </summary>
            public PropertyProtectType(string value)
            {
                // Routes the string through Any: first as a XDW_PROTECT_JA name, then as a
                // XDW_PROTECT name.
                this.Any = value;
            }
            /// <summary>
            /// コンストラクタ・初期化
            /// </summary>
            public PropertyProtectType(object value)
            {
                // Accepts the same input types as the Any setter; other types make the constructor
                // throw DocuWorksException.
                this.Any = value;
            }

            /// <summary>
            /// 内部に保持するセキュリティ方式
            /// </summary>
            public XDW_PROTECT Value
            {
                get { return this.mValue; }
                // Raw assignment with no checking.
                set { this.mValue = value; }
            }
            /// <summary>
            /// 内部に保持するセキュリティ方式
            /// </summary>
            public string En
            {
                // Returns the XDW_PROTECT member name, for example "NONE" for the default.
                get { return this.mValue.ToString(); }
                set
                {
                    try
                    {
                        // Parsing is case-sensitive with no alias table, so "None" is rejected
                        // while "NONE" is accepted; a numeric string is stored even when no member
                        // has that number.
                        this.mValue = (XDW_PROTECT)Enum.Parse(typeof(XDW_PROTECT), value);
                    }
                    catch
                    {
                        // Any failure from Enum.Parse, including null or blank input, becomes this
                        // DocuWorksException.
                        throw new DocuWorksException("セキュリティ方式に使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }
            /// <summary>
            /// 内部に保持するセキュリティ方式（日本語版専用）
            /// </summary>
            public string Ja
            {
                get
                {
                    // Names the stored number through XDW_PROTECT_JA.
                    return ((XDW_PROTECT_JA)this.mValue).ToString();
                }
                set
                {
                    try
                    {
                        // A case-sensitive XDW_PROTECT_JA name is parsed and then cast back by
                        // number.
                        this.mValue = (XDW_PROTECT)Enum.Parse(typeof(XDW_PROTECT_JA), value);
                    }
                    catch
                    {
                        throw new DocuWorksException("セキュリティ方式に使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }
            /// <summary>
            /// 内部に保持するセキュリティ方式（全言語対応型）
            /// </summary>
            public Object Any
            {
                get
                {
                    // Returns the Japanese member name string, boxed as object.
                    return this.Ja;
                }
                set
                {
                    if (value == null)
                    {
                        return;
                    }
                    // The dispatch order and the Ja-then-En string handling are the same as in
                    // PropertyConvertMethod.
                    try
                    {
                        // string か？
                        if (value is string s)
                        {
                            // 日本語か？
                            try { this.Ja = s; return; }
                            // 英語か？
                            catch (DocuWorksException e) when (e.ErrorNo == -1)
                            { this.En = s; return; }
                        }
                        // int か？
                        if (value is int i)
                        {
                            // The int is stored without a range check.
                            this.mValue = (XDW_PROTECT)i;
                            return;
                        }
                        // enumか？
                        if (value is XDW_PROTECT)
                        {
                            XDW_PROTECT en = (XDW_PROTECT)value;
                            this.mValue = en;
                            return;
                        }
                        // enum (JA)か？
                        if (value is XDW_PROTECT_JA)
                        {
                            // The numeric cast maps a _JA member to the XDW_PROTECT member with
                            // the same number.
                            XDW_PROTECT_JA ja = (XDW_PROTECT_JA)value;
                            this.mValue = (XDW_PROTECT)ja;
                            return;
                        }
                        // PropertyProtectTypeか？
                        if (value is PropertyProtectType pic)
                        {
                            // Copies the other instance's current value.
                            this.mValue = pic.Value;
                            return;
                        }
                        // 上記以外は、エラーにして、下記の例外に任せる。
                        throw new System.Exception();
                    }
                    catch (System.Exception e) when (!(e is DocuWorksException))
                    {
                        // Wraps only non-DocuWorks exceptions; parse errors from Ja or En keep
                        // their own message.
                        throw new DocuWorksException(string.Format("セキュリティ方式に使用できない値が指定されています。指定された値 [{0}]", value));
                    }
                }
            }

            /// <summary>
            /// 内部状態が正しく定義されているかを戻します。
            /// </summary>
            /// <returns>内部値が正しく定義されていたら true、正しく定義されていなければ false
            /// </returns>
            public bool IsDefined()
            {
                // Returns false for a stored number that no XDW_PROTECT member carries.
                return Enum.IsDefined(typeof(XDW_PROTECT), this.mValue);
            }
            /// <summary>
            /// 指定した値が正しく定義されているか調べます。
            /// </summary>
            /// <param name="value">調べる値</param>
            /// <returns>定義されていたら true、定義されていなければ false</returns>
            public bool IsDefined(XDW_PROTECT value)
            {
                return Enum.IsDefined(typeof(XDW_PROTECT), value);
            }
            /// <summary>
            /// 指定した値が正しく定義されているか調べます。
            /// </summary>
            /// <param name="value">調べる値</param>
            /// <returns>定義されていたら true、定義されていなければ false</returns>
            public bool IsDefined(XDW_PROTECT_JA value)
            {
                // Tests the cast number against XDW_PROTECT, not against XDW_PROTECT_JA.
                return Enum.IsDefined(typeof(XDW_PROTECT), (XDW_PROTECT)value);
            }
            /// <summary>
            /// 指定した値が正しく定義されているか調べます。
            /// </summary>
            /// <param name="value">調べる値</param>
            /// <returns>定義されていたら true、定義されていなければ false</returns>
            public bool IsDefined(int value)
            {
                // Enum.IsDefined throws ArgumentException if XDW_PROTECT's underlying type is not
                // int.
                return Enum.IsDefined(typeof(XDW_PROTECT), value);
            }

            /// <summary>
            /// 指定した値が正しく定義されているか調べます。
            /// </summary>
            /// <param name="value">調べる値</param>
            /// <returns>定義されていたら true、定義されていなければ false</returns>
            public bool IsDefined(string value)
            {
                // Exact, case-sensitive names in either enum; numeric strings give false here.
                return Enum.IsDefined(typeof(XDW_PROTECT), value) || Enum.IsDefined(typeof(XDW_PROTECT_JA), value);
            }

            /// <summary>
            /// 保持している値に指定したフラグが含まれているか戻します。
            /// </summary>
            /// <param name="value">　戻すフラグ</param>
            /// <returns>含まれていたら true、フラグが含まれていなければ false</returns>
            public bool HasFlag(XDW_PROTECT value)
            {
                // True when all bits of value are set in Value; a zero-valued argument always
                // gives true.
                return ((Enum)this.Value).HasFlag(value);
            }
            /// <summary>
            /// 保持している値に指定したフラグが含まれているか戻します。
            /// </summary>
            /// <param name="value">　戻すフラグ</param>
            /// <returns>含まれていたら true、フラグが含まれていなければ false</returns>
            public bool HasFlag(XDW_PROTECT_JA value)
            {
                return ((Enum)this.Value).HasFlag((XDW_PROTECT)value);
            }
            /// <summary>
            /// 保持している値に指定したフラグが含まれているか戻します。
            /// </summary>
            /// <param name="value">　戻すフラグ</param>
            /// <returns>含まれていたら true、フラグが含まれていなければ false</returns>
            public bool HasFlag(int value)
            {
                // Casts the int to XDW_PROTECT so that HasFlag does not throw on a type mismatch.
                return ((Enum)this.Value).HasFlag((XDW_PROTECT)value);
            }
            /// <summary>
            /// 保持している値に指定したフラグが含まれているか戻します。
            /// </summary>
            /// <param name="value">　戻すフラグ</param>
            /// <returns>含まれていたら true、フラグが含まれていなければ false</returns>
            public bool HasFlag(string value)
            {
                try
                {
                    // A failed parse yields false; a null string leaves the temporary at zero, so
                    // the result is true.
                    return ((Enum)this.Value).HasFlag(new PropertyProtectType(value).Value);
                }
                catch
                { }
                return false;
            }
        } // PropertyProtectType

        /// <summary>
        /// プロパティ署名モジュールを取り扱うクラスです。
        /// </summary>
        /// <example>
        /// \code
        /// PropertySignatureType vType = new PropertySignatureType();
        /// vType.En = "Sign";
        /// \endcode
        /// </example>
        public class PropertySignatureType
        {

            /// <summary>
            /// 内部に保持する署名モジュール
            /// </summary>
            XDW_SIGNATURE mValue;

            /// <summary>
            /// コンストラクタ・初期化
            /// </summary>
            public PropertySignatureType()
            {
                // The default is the enum's zero value, which may or may not be a named member;
                // IsDefined() tells which. The string and object constructors reach the same zero
                // value when Any returns early for null.
                this.mValue = default(XDW_SIGNATURE);
            }
            /// <summary>
            /// コンストラクタ・初期化
            /// </summary>
            public PropertySignatureType(XDW_SIGNATURE value)
            {
                // The value is stored as given, with no IsDefined check, so a cast out-of-range
                // number is kept unchanged.
                this.mValue = value;
            }
            /// <summary>
            /// コンストラクタ・初期化
            /// </summary>
            public PropertySignatureType(string value)
            {
                // Parses the string first as a XDW_SIGNATURE_JA name, then as a XDW_SIGNATURE
                // name.
                this.Any = value;
            }
            /// <summary>
            /// コンストラクタ・初期化
            /// </summary>
            public PropertySignatureType(object value)
            {
                this.Any = value;
            }

            /// <summary>
            /// 内部に保持する署名モジュール
            /// </summary>
            public XDW_SIGNATURE Value
            {
                get { return this.mValue; }
                // Raw assignment with no checking.
                set { this.mValue = value; }
            }
            /// <summary>
            /// 内部に保持する署名モジュール
            /// </summary>
            public string En
            {
                // Returns the XDW_SIGNATURE member name.
                get { return this.mValue.ToString(); }
                set
                {
                    try
                    {
                        // Case-sensitive with no alias table; numeric strings are accepted and
                        // stored even when no member has that number.
                        this.mValue = (XDW_SIGNATURE)Enum.Parse(typeof(XDW_SIGNATURE), value);
                    }
                    catch
                    {
                        throw new DocuWorksException("署名モジュールに使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }
            /// <summary>
            /// 内部に保持する署名モジュール（日本語版専用）
            /// </summary>
            public string Ja
            {
                get
                {
                    // Names the stored number through XDW_SIGNATURE_JA.
                    return ((XDW_SIGNATURE_JA)this.mValue).ToString();
                }
                set
                {
                    try
                    {
                        // A case-sensitive XDW_SIGNATURE_JA name is parsed and then cast back by
                        // number.
                        this.mValue = (XDW_SIGNATURE)Enum.Parse(typeof(XDW_SIGNATURE_JA), value);
                    }
                    catch
                    {
                        throw new DocuWorksException("署名モジュールに使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }
            /// <summary>
            /// 内部に保持する署名モジュール（全言語対応型）
            /// </summary>
            public Object Any
            {
                get
                {
                    // Returns the Japanese member name string, boxed as object.
                    return this.Ja;
                }
                set
                {
                    if (value == null)
                    {
                        return;
                    }
                    // The same dispatch as in the other classes: string (Ja, then En on ErrorNo
                    // -1), int, the two enums, another instance, else the sentinel.
                    try
                    {
                        // string か？
                        if (value is string s)
                        {
                            // 日本語か？
                            try { this.Ja = s; return; }
                            // 英語か？
                            catch (DocuWorksException e) when (e.ErrorNo == -1)
                            { this.En = s; return; }
                        }
                        // int か？
                        if (value is int i)
                        {
                            // The int is stored without a range check.
                            this.mValue = (XDW_SIGNATURE)i;
                            return;
                        }
                        // enumか？
                        if (value is XDW_SIGNATURE)
                        {
                            XDW_SIGNATURE en = (XDW_SIGNATURE)value;
                            this.mValue = en;
                            return;
                        }
                        // enum (JA)か？
                        if (value is XDW_SIGNATURE_JA)
                        {
                            XDW_SIGNATURE_JA ja = (XDW_SIGNATURE_JA)value;
                            // The numeric cast maps a _JA member to the XDW_SIGNATURE member with
                            // the same number.
                            this.mValue = (XDW_SIGNATURE)ja;
                            return;
                        }
                        // PropertySignatureTypeか？
                        if (value is PropertySignatureType pic)
                        {
                            // Copies the other instance's current value.
                            this.mValue = pic.Value;
                            return;
                        }
                        // 上記以外は、エラーにして、下記の例外に任せる。
                        throw new System.Exception();
                    }
                    catch (System.Exception e) when (!(e is DocuWorksException))
                    {
                        // Wraps the sentinel and other non-DocuWorks exceptions;
                        // DocuWorksExceptions pass through unchanged.
                        throw new DocuWorksException(string.Format("署名モジュールに使用できない値が指定されています。指定された値 [{0}]", value));
                    }
                }
            }

            /// <summary>
            /// 内部状態が正しく定義されているかを戻します。
            /// </summary>
            /// <returns>内部値が正しく定義されていたら true、正しく定義されていなければ false
            /// </returns>
            public bool IsDefined()
            {
                // Returns false for a stored number that no XDW_SIGNATURE member carries,
                // including the constructor's zero default when no member has the value zero.
                return Enum.IsDefined(typeof(XDW_SIGNATURE), this.mValue);
            }
            /// <summary>
            /// 指定した値が正しく定義されているか調べます。
            /// </summary>
            /// <param name="value">調べる値</param>
            /// <returns>定義されていたら true、定義されていなければ false</returns>
            public bool IsDefined(XDW_SIGNATURE value)
            {
                return Enum.IsDefined(typeof(XDW_SIGNATURE), value);
            }
            /// <summary>
            /// 指定した値が正しく定義されているか調べます。
            /// </summary>
            /// <param name="value">調べる値</param>
            /// <returns>定義されていたら true、定義されていなければ false</returns>
            public bool IsDefined(XDW_SIGNATURE_JA value)
            {
                // Tests the cast number against XDW_SIGNATURE's members.
                return Enum.IsDefined(typeof(XDW_SIGNATURE), (XDW_SIGNATURE)value);
            }
            /// <summary>
            /// 指定した値が正しく定義されているか調べます。
            /// </summary>
            /// <param name="value">調べる値</param>
            /// <returns>定義されていたら true、定義されていなければ false</returns>
            public bool IsDefined(int value)
            {
                // Enum.IsDefined throws ArgumentException if XDW_SIGNATURE's underlying type is
                // not int.
                return Enum.IsDefined(typeof(XDW_SIGNATURE), value);
            }

            /// <summary>
            /// 指定した値が正しく定義されているか調べます。
            /// </summary>
            /// <param name="value">調べる値</param>
            /// <returns>定義されていたら true、定義されていなければ false</returns>
            public bool IsDefined(string value)
            {
                // Exact, case-sensitive names in either enum only; numeric strings give false
                // here.
                return Enum.IsDefined(typeof(XDW_SIGNATURE), value) || Enum.IsDefined(typeof(XDW_SIGNATURE_JA), value);
            }

            /// <summary>
            /// 保持している値に指定したフラグが含まれているか戻します。
            /// </summary>
            /// <param name="value">　戻すフラグ</param>
            /// <returns>含まれていたら true、フラグが含まれていなければ false</returns>
            public bool HasFlag(XDW_SIGNATURE value)
            {
                // True when all bits of value are set in Value; a zero-valued argument always
                // gives true.
                return ((Enum)this.Value).HasFlag(value);
            }
            /// <summary>
            /// 保持している値に指定したフラグが含まれているか戻します。
            /// </summary>
            /// <param name="value">　戻すフラグ</param>
            /// <returns>含まれていたら true、フラグが含まれていなければ false</returns>
            public bool HasFlag(XDW_SIGNATURE_JA value)
            {
                // Casts the _JA value so that HasFlag's argument has the instance's enum type.
                return ((Enum)this.Value).HasFlag((XDW_SIGNATURE)value);
            }
            /// <summary>
            /// 保持している値に指定したフラグが含まれているか戻します。
            /// </summary>
            /// <param name="value">　戻すフラグ</param>
            /// <returns>含まれていたら true、フラグが含まれていなければ false</returns>
            public bool HasFlag(int value)
            {
                return ((Enum)this.Value).HasFlag((XDW_SIGNATURE)value);
            }
            /// <summary>
            /// 保持している値に指定したフラグが含まれているか戻します。
            /// </summary>
            /// <param name="value">　戻すフラグ</param>
            /// <returns>含まれていたら true、フラグが含まれていなければ false</returns>
            public bool HasFlag(string value)
            {
                try
                {
                    // A failed parse yields false; a null string leaves the temporary at zero, so
                    // the result is true.
                    return ((Enum)this.Value).HasFlag(new PropertySignatureType(value).Value);
                }
                catch
                { }
                return false;
            }
        } // PropertySignatureType

        /// <summary>
        /// プロパティ署名電子印鑑ドキュメントを取り扱うクラスです。
        /// </summary>
        /// <example>
        /// \code
        /// PropertySignatureStampDocument vDocument = new PropertySignatureStampDocument();
        /// vDocument.En = "This";
        /// \endcode
        /// </example>
        public partial class PropertySignatureStampDocument
        {
            /// <summary>
            /// 内部に保持する署名電子印鑑ドキュメント
            /// </summary>
            XDW_SIGNATURE_STAMP_DOC mValue;

            /// <summary>
            /// コンストラクタ・初期化
            /// </summary>
            public PropertySignatureStampDocument()
            {
                // The default is NONE. The string and object constructors skip this assignment and
                // keep the zero value if Any returns early for null.
                this.mValue = XDW_SIGNATURE_STAMP_DOC.NONE;
            }
            /// <summary>
            /// コンストラクタ・初期化
            /// </summary>
            public PropertySignatureStampDocument(XDW_SIGNATURE_STAMP_DOC value)
            {
                // The value is stored as given, with no IsDefined check, so a cast out-of-range
                // number is kept unchanged.
                this.mValue = value;
            }
            /// <summary>
            /// コンストラクタ・初期化
            /// </summary>
            public PropertySignatureStampDocument(string value)
            {
                // Parses the string first as a XDW_SIGNATURE_STAMP_DOC_JA name, then as a
                // XDW_SIGNATURE_STAMP_DOC name.
                this.Any = value;
            }
            /// <summary>
            /// コンストラクタ・初期化
            /// </summary>
            public PropertySignatureStampDocument(object value)
            {
                // Accepts the same input types as the Any setter; other types make the constructor
                // throw DocuWorksException.
                this.Any = value;
            }

            /// <summary>
            /// 内部に保持する署名電子印鑑ドキュメント
            /// </summary>
            public XDW_SIGNATURE_STAMP_DOC Value
            {
                get { return this.mValue; }
                // Raw assignment with no checking.
                set { this.mValue = value; }
            }
            /// <summary>
            /// 内部に保持する署名電子印鑑ドキュメント
            /// </summary>
            public string En
            {
                // Returns the XDW_SIGNATURE_STAMP_DOC member name, for example "NONE" for the
                // default.
                get { return this.mValue.ToString(); }
                set
                {
                    try
                    {
                        // Case-sensitive with no alias table, so "this" fails unless a member is
                        // named exactly that way; numeric strings are accepted.
                        this.mValue = (XDW_SIGNATURE_STAMP_DOC)Enum.Parse(typeof(XDW_SIGNATURE_STAMP_DOC), value);
                    }
                    catch
                    {
                        throw new DocuWorksException("署名電子印鑑ドキュメントに使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }
            /// <summary>
            /// 内部に保持する署名電子印鑑ドキュメント（日本語版専用）
            /// </summary>
            public string Ja
            {
                get
                {
                    // Names the stored number through XDW_SIGNATURE_STAMP_DOC_JA.
                    return ((XDW_SIGNATURE_STAMP_DOC_JA)this.mValue).ToString();
                }
                set
                {
                    try
                    {
                        // A case-sensitive _JA name is parsed and then cast back by number.
                        this.mValue = (XDW_SIGNATURE_STAMP_DOC)Enum.Parse(typeof(XDW_SIGNATURE_STAMP_DOC_JA), value);
                    }
                    catch
                    {
                        throw new DocuWorksException("署名電子印鑑ドキュメントに使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }
            /// <summary>
            /// 内部に保持する署名電子印鑑ドキュメント（全言語対応型）
            /// </summary>
            public Object Any
            {
                get
                {
                    // Returns the Japanese member name string, boxed as object.
                    return this.Ja;
                }
                set
                {
                    if (value == null)
                    {
                        return;
                    }
                    // The same type dispatch as in the other classes, ending in the sentinel throw
                    // for unsupported types.
                    try
                    {
                        // string か？
                        if (value is string s)
                        {
                            // 日本語か？
                            try { this.Ja = s; return; }
                            // 英語か？
                            catch (DocuWorksException e) when (e.ErrorNo == -1)
                            { this.En = s; return; }
                        }
                        // int か？
                        if (value is int i)
                        {
                            // The int is stored without a range check.
                            this.mValue = (XDW_SIGNATURE_STAMP_DOC)i;
                            return;
                        }
                        // enumか？
                        if (value is XDW_SIGNATURE_STAMP_DOC)
                        {
                            XDW_SIGNATURE_STAMP_DOC en = (XDW_SIGNATURE_STAMP_DOC)value;
                            this.mValue = en;
                            return;
                        }
                        // enum (JA)か？
                        if (value is XDW_SIGNATURE_STAMP_DOC_JA)
                        {
                            XDW_SIGNATURE_STAMP_DOC_JA ja = (XDW_SIGNATURE_STAMP_DOC_JA)value;
                            // The numeric cast maps a _JA member to the XDW_SIGNATURE_STAMP_DOC
                            // member with the same number.
                            this.mValue = (XDW_SIGNATURE_STAMP_DOC)ja;
                            return;
                        }
                        // PropertySignatureStampDocumentか？
                        if (value is PropertySignatureStampDocument pic)
                        {
                            // Copies the other instance's current value.
                            this.mValue = pic.Value;
                            return;
                        }
                        // 上記以外は、エラーにして、下記の例外に任せる。
                        throw new System.Exception();
                    }
                    catch (System.Exception e) when (!(e is DocuWorksException))
                    {
                        // Wraps only non-DocuWorks exceptions; parse errors from Ja or En keep
                        // their own message.
                        throw new DocuWorksException(string.Format("署名電子印鑑ドキュメントに使用できない値が指定されています。指定された値 [{0}]", value));
                    }
                }
            }

            /// <summary>
            /// 内部状態が正しく定義されているかを戻します。
            /// </summary>
            /// <returns>内部値が正しく定義されていたら true、正しく定義されていなければ false
            /// </returns>
            public bool IsDefined()
            {
                // Returns false for a stored number that no XDW_SIGNATURE_STAMP_DOC member
                // carries.
                return Enum.IsDefined(typeof(XDW_SIGNATURE_STAMP_DOC), this.mValue);
            }
            /// <summary>
            /// 指定した値が正しく定義されているか調べます。
            /// </summary>
            /// <param name="value">調べる値</param>
            /// <returns>定義されていたら true、定義されていなければ false</returns>
            public bool IsDefined(XDW_SIGNATURE_STAMP_DOC value)
            {
                // Checks only the argument and ignores the instance's stored value.
                return Enum.IsDefined(typeof(XDW_SIGNATURE_STAMP_DOC), value);
            }
        } // PropertySignatureStampDocument
    } // DocuWorksAPI
} // BelvoRo
