/*
 * Wraps several XDW_ enumerations in small mutable holder classes, each keeping one private enum
 * field that the Value, En, Ja and Any members read and write. A value can come in as the English
 * enum, as a parallel _JA enum converted by its underlying number, as an int, as another holder of
 * the same class, or as text; the Any setter tries text as a Japanese name first and as an English
 * name second. The Any setters report rejected input as DocuWorksException with the offending
 * value in the message. IsDefined and HasFlag test values against the English enum through
 * Enum.IsDefined and Enum.HasFlag. Reading Any returns the Japanese name as a string, so it can be
 * assigned straight to another holder's Any.
 */
namespace BelvoRo
{
    using System;

    public static partial class DocuWorksAPI
    {
        #region 属性の設定

        /// <summary>
        /// 署名PKIエラーの種類を取得・設定するプロパティ
        /// </summary>
        public partial class PropertySignaturePkiError
        {
            /// <summary>
            /// 署名PKIエラーの値（int/XDW_SIGNATURE_PKI_ERROR/英語表記/日本語表記）を取得・設定する
            /// <para>指定された型毎で以下のように動作します。</para>
            /// <para>- stringの英語表記が指定された場合、 Enに署名PKIエラー値をセットします</para>
            /// <para>- stringの日本語表記が指定された場合、 Jaに署名PKIエラー値をセットします</para>
            /// <para>- intが指定された場合、 Valueに署名PKIエラー値をキャストした値をセットします</para>
            /// <para>- XDW_SIGNATURE_PKI_ERRORが指定された場合、	Valueに署名PKIエラー値をキャストした値をセットします</para>
            /// </summary>
            public object Any
            {
                get
                {
                    // Reads through the Ja property, so the getter returns a Japanese name string
                    // rather than the enum; assigning that string to another Any goes through the
                    // string branch of the setter.
                    return this.Ja;
                }
                set
                {
                    // A null assignment is silently ignored and the stored value stays whatever it
                    // was before; no exception is raised.
                    if (value == null)
                    {
                        return;
                    }
                    // Any non-DocuWorksException thrown in this block, including the bare
                    // Exception for unsupported types, is rewrapped by the filtered catch below. A
                    // DocuWorksException passes through untouched, keeping its own message and
                    // ErrorNo.
                    try
                    {
                        if (value is string)
                        {
                            // Text is tried as a Japanese name first. The English parse runs only
                            // when the Japanese attempt throws a DocuWorksException whose ErrorNo
                            // is -1; any other failure goes straight to the caller.
                            try
                            {
                                Ja = (string)value;
                            }
                            catch (DocuWorksException ex) when (ex.ErrorNo == -1)
                            {
                                // If the English parse also fails, its DocuWorksException leaves
                                // this inner catch and passes the outer filter unchanged, so the
                                // caller sees the English error.
                                En = (string)value;
                            }
                            // Returns early so text never falls into the type checks below.
                            return;
                        }
                        else if (value is int)
                        {
                            // The int is cast without a range check, so a number such as 99 is
                            // stored even when no member has that number; IsDefined() can test it
                            // afterwards.
                            int intValue = (int)value;
                            this.mValue = (XDW_SIGNATURE_PKI_ERROR)intValue;
                        }
                        else if (value is XDW_SIGNATURE_PKI_ERROR)
                        {
                            XDW_SIGNATURE_PKI_ERROR otherValue = (XDW_SIGNATURE_PKI_ERROR)value;
                            this.mValue = otherValue;
                        }
                        else if (value is XDW_SIGNATURE_PKI_ERROR_JA)
                        {
                            // The JA value is converted by number, so it maps to whichever English
                            // member has the same underlying value.
                            XDW_SIGNATURE_PKI_ERROR_JA otherValue = (XDW_SIGNATURE_PKI_ERROR_JA)value;
                            this.mValue = (XDW_SIGNATURE_PKI_ERROR)otherValue;
                        }
                        else if (value is PropertySignaturePkiError)
                        {
                            PropertySignaturePkiError otherValue =
                                (PropertySignaturePkiError)value;
                            // Copies the other holder's current value; holders of any other class
                            // do not match here and reach the final branch.
                            this.mValue = otherValue.Value;
                        }
                        else
                        {
                            // Every remaining type, such as a boxed long or a holder of a
                            // different class, lands here and becomes a DocuWorksException in the
                            // catch below.
                            throw new Exception();
                        }
                    }
                    catch (Exception ex) when (!(ex is DocuWorksException))
                    {
                        // string.Format embeds the rejected value using its ToString, so the
                        // message shows what the caller passed.
                        throw new DocuWorksException(
                            string.Format("署名PKIエラーに使用できない値が指定されています。指定された値 [{0}]",
                                                value));
                    }
                }
            }

            /// <summary>
            /// 署名PKIエラーの値が属性に定義されているかを判定する
            /// </summary>
            /// <returns>属性に定義されているならTrue、そうでないならFalse</returns>
            public bool IsDefined()
            {
                // Tests the stored number against the enum's named members; a value that came in
                // through an unchecked int cast can fail this.
                return Enum.IsDefined(typeof(XDW_SIGNATURE_PKI_ERROR), this.mValue);
            }

            /// <summary>
            /// 署名PKIエラーの値が属性に定義されているかを判定する
            /// </summary>
            /// <param name="value">署名PKIエラー属性</param>
            /// <returns>属性に定義されているならTrue、そうでないならFalse</returns>
            public bool IsDefined(XDW_SIGNATURE_PKI_ERROR value)
            {
                // Checks only the argument; the holder's stored value plays no part.
                return Enum.IsDefined(typeof(XDW_SIGNATURE_PKI_ERROR), value);
            }

            /// <summary>
            /// 署名PKIエラーの値が属性に定義されているかを判定する
            /// </summary>
            /// <param name="value">署名PKIエラー属性</param>
            /// <returns>属性に定義されているならTrue、そうでないならFalse</returns>
            public bool IsDefined(XDW_SIGNATURE_PKI_ERROR_JA value)
            {
                // The JA value is cast by number and checked against the English enum, so the
                // answer depends on the English members, not the JA ones.
                return Enum.IsDefined(typeof(XDW_SIGNATURE_PKI_ERROR), (XDW_SIGNATURE_PKI_ERROR)value);
            }

            /// <summary>
            /// 署名PKIエラーの値が属性に定義されているかを判定する
            /// </summary>
            /// <param name="value">署名PKIエラー属性</param>
            /// <returns>属性に定義されているならTrue、そうでないならFalse</returns>
            public bool IsDefined(int value)
            {
                // Enum.IsDefined compares the boxed int with the enum's numeric values and throws
                // ArgumentException when int is not the enum's underlying type.
                return Enum.IsDefined(typeof(XDW_SIGNATURE_PKI_ERROR), value);
            }


            /// <summary>
            /// 署名PKIエラーの値が属性に定義されているかを判定する
            /// </summary>
            /// <param name="value">署名PKIエラー属性（英語表記か日本語表記）</param>
            /// <returns>属性に定義されているならTrue、そうでないならFalse</returns>
            public bool IsDefined(string value)
            {
                // With a string, Enum.IsDefined matches exact, case-sensitive member names in
                // either enum, never numeric text, so "1" gives false; a null string makes it
                // throw ArgumentNullException.
                return
                    Enum.IsDefined(typeof(XDW_SIGNATURE_PKI_ERROR), value) ||
                    Enum.IsDefined(typeof(XDW_SIGNATURE_PKI_ERROR_JA), value);
            }

            /// <summary>
            /// 署名PKIエラーのフラグが、指定したフラグと等しいかどうかを判断する
            /// </summary>
            /// <param name="value">署名PKIエラー</param>
            /// <returns>署名PKIエラーのフラグが、指定したフラグと等しい場合は true、それ以外の場合は false</returns>
            public bool HasFlag(XDW_SIGNATURE_PKI_ERROR value)
            {
                // Enum.HasFlag is true when every bit set in the argument is also set in Value.
                // For example, with Value 6 (binary 110), an argument of 2 gives true, 3 gives
                // false, and 0 always gives true.
                return this.Value.HasFlag(value);
            }
            /// <summary>
            /// 署名PKIエラーのフラグが、指定したフラグと等しいかどうかを判断する
            /// </summary>
            /// <param name="value">署名PKIエラー</param>
            /// <returns>署名PKIエラーのフラグが、指定したフラグと等しい場合は true、それ以外の場合は false</returns>
            public bool HasFlag(XDW_SIGNATURE_PKI_ERROR_JA value)
            {
                // The JA argument is converted by number before the bit test, so it behaves like
                // the English member with the same value.
                return this.Value.HasFlag((XDW_SIGNATURE_PKI_ERROR)value);
            }
            /// <summary>
            /// 署名PKIエラーのフラグが、指定したフラグと等しいかどうかを判断する
            /// </summary>
            /// <param name="value">署名PKIエラー</param>
            /// <returns>署名PKIエラーのフラグが、指定したフラグと等しい場合は true、それ以外の場合は false</returns>
            public bool HasFlag(int value)
            {
                // The int is cast without validation and then bit-tested the same way.
                return this.Value.HasFlag((XDW_SIGNATURE_PKI_ERROR)value);
            }
            /// <summary>
            /// 署名PKIエラーのフラグが、指定したフラグと等しいかどうかを判断する
            /// </summary>
            /// <param name="value">署名PKIエラー</param>
            /// <returns>署名PKIエラーのフラグが、指定したフラグと等しい場合は true、それ以外の場合は false</returns>
            public bool HasFlag(string value)
            {
                try
                {
                    // Parses the text by building a throwaway holder and bit-tests its value; this
                    // holder's own state is not changed.
                    return this.Value.HasFlag(new PropertySignaturePkiError(value).Value);
                }
                catch
                { }
                // Reached when parsing or the bit test throws, so unusable text returns false
                // instead of raising an exception.
                return false;
            }
        }

        /// <summary>
        /// 見出しを取得・設定するプロパティ
        /// </summary>
        public class PropertyPageForm
        {
            /// <summary>
            /// 見出しの値を格納するフィールド
            /// </summary>
            private XDW_PAGE_FORM mValue;

            /// <summary>
            /// 見出しを取得・設定する
            /// <para>初期値は XDW_PAGE_FORM.HEADER になります。</para>
            /// </summary>
            public PropertyPageForm()
            {
                // A parameterless holder starts at HEADER, not at the enum's zero value.
                this.mValue = XDW_PAGE_FORM.HEADER;
            }
            /// <summary>
            /// 見出しを取得・設定する
            /// <para>初期値は value になります。</para>
            /// </summary>
            /// <param name="value">見出し</param>
            public PropertyPageForm(XDW_PAGE_FORM value)
            {
                // Stored as given without IsDefined, so any cast number is kept.
                this.mValue = value;
            }

            /// <summary>
            /// 見出しを取得・設定する
            /// <para>初期値は value になります。</para>
            /// <para>正常に値がセットされた場合、Valueに見出しがセットされます。</para>
            /// </summary>
            /// <param name="value">見出し（英語表記か日本語表記）</param>
            public PropertyPageForm(string value)
            {
                // Goes through the Any setter. A null string returns early there, leaving the
                // field at the enum's zero value rather than HEADER, and an unknown name throws
                // DocuWorksException out of the constructor.
                this.Any = value;
            }
            /// <summary>
            /// 見出しを取得・設定する
            /// <para>初期値は value になります。</para>
            /// <para>
            /// 指定された型毎で以下のように動作します。
            /// <para>- stringの英語表記が指定された場合、 Enに見出しをセットします</para>
            /// <para>- stringの日本語表記が指定された場合、 Jaに見出しをセットします</para>
            /// <para>- intが指定された場合、 Valueに見出しをキャストした値をセットします</para>
            /// <para>- XDW_PAGE_FORMが指定された場合、	Valueに見出しをキャストした値をセットします</para>
            /// </para>
            /// </summary>
            /// <param name="value">見出しの値（int/XDW_PAGE_FORM/英語表記/日本語表記）</param>
            public PropertyPageForm(object value)
            {
                // Non-string arguments, such as an int variable or a JA enum, bind to this
                // overload and go through the same Any type dispatch; null leaves the zero value.
                this.Any = value;
            }

            /// <summary>
            /// 見出しの値を取得・設定する
            /// </summary>
            public XDW_PAGE_FORM Value
            {
                get
                {
                    return this.mValue;
                }
                set
                {
                    // Writes the field directly with no validation, unlike En, Ja and Any, which
                    // reject text they cannot parse.
                    this.mValue = value;
                }
            }

            /// <summary>
            /// 見出し値（英語表記）を取得・設定する
            /// <para>正常に値がセットされた場合、Valueに見出しがセットされます。</para>
            /// </summary>
            public string En
            {
                get
                {
                    // Returns the enum member name; a number with no member name comes back as
                    // Enum.ToString renders it, such as plain digits.
                    return this.mValue.ToString();
                }
                set
                {
                    try
                    {
                        // This Enum.Parse overload is case-sensitive. It also accepts numeric
                        // text, converting it without checking that the number is defined, and
                        // comma-separated member names, whose values it combines with bitwise OR.
                        this.mValue = (XDW_PAGE_FORM)
                            Enum.Parse(typeof(XDW_PAGE_FORM),
                            value);
                    }
                    catch
                    {
                        // Any parse failure, including null input, becomes DocuWorksException; the
                        // field keeps its earlier value because the assignment never ran.
                        throw new DocuWorksException("見出しに使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }

            /// <summary>
            /// 見出し値（日本語表記）を取得・設定する
            /// <para>正常に値がセットされた場合、Valueに見出しがセットされます。</para>
            /// </summary>
            public string Ja
            {
                get
                {
                    // Casts the stored number to the JA enum so that ToString yields the Japanese
                    // member name with that number.
                    return ((XDW_PAGE_FORM_JA)this.mValue).ToString();
                }
                set
                {
                    try
                    {
                        // Parses against the JA names and casts the result back by number. Numeric
                        // text such as "1" also succeeds here, so Any's string branch never
                        // reaches En for digits.
                        this.mValue = (XDW_PAGE_FORM)
                            Enum.Parse(typeof(XDW_PAGE_FORM_JA),
                            value);
                    }
                    catch
                    {
                        // Any's string branch catches this exception and retries the text with En
                        // only when its ErrorNo is -1.
                        throw new DocuWorksException("見出しに使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }

            /// <summary>
            /// 見出しの値（int/XDW_PAGE_FORM/英語表記/日本語表記）を取得・設定する
            /// <para>指定された型毎で以下のように動作します。</para>
            /// <para>- stringの英語表記が指定された場合、 Enに見出しをセットします</para>
            /// <para>- stringの日本語表記が指定された場合、 Jaに見出しをセットします</para>
            /// <para>- intが指定された場合、 Valueに見出しをキャストした値をセットします</para>
            /// <para>- XDW_PAGE_FORMが指定された場合、	Valueに見出しをキャストした値をセットします</para>
            /// </summary>
            public object Any
            {
                get
                {
                    // Returns the Japanese name text, not the enum, for the same reason as Ja
                    // above.
                    return this.Ja;
                }
                set
                {
                    // Null is ignored, so assigning null through the string or object constructor
                    // leaves the field at zero.
                    if (value == null)
                    {
                        return;
                    }
                    // The catch filter below wraps only exceptions that are not
                    // DocuWorksException; parse errors from Ja and En reach the caller unchanged.
                    try
                    {
                        if (value is string)
                        {
                            try
                            {
                                // For example, an English member name first fails this Japanese
                                // parse; En then runs only if that failure carries ErrorNo -1,
                                // otherwise the Japanese error is raised.
                                Ja = (string)value;
                            }
                            catch (DocuWorksException ex) when (ex.ErrorNo == -1)
                            {
                                // An English failure here propagates as is, because the outer
                                // filter excludes DocuWorksException.
                                En = (string)value;
                            }
                            return;
                        }
                        else if (value is int)
                        {
                            int intValue = (int)value;
                            // Unchecked cast: any int is kept, named or not.
                            this.mValue = (XDW_PAGE_FORM)intValue;
                        }
                        else if (value is XDW_PAGE_FORM)
                        {
                            XDW_PAGE_FORM otherValue = (XDW_PAGE_FORM)value;
                            this.mValue = otherValue;
                        }
                        else if (value is XDW_PAGE_FORM_JA)
                        {
                            XDW_PAGE_FORM_JA otherValue = (XDW_PAGE_FORM_JA)value;
                            // Maps the JA member to the English member that has the same
                            // underlying number.
                            this.mValue = (XDW_PAGE_FORM)otherValue;
                        }
                        else if (value is PropertyPageForm)
                        {
                            PropertyPageForm otherValue =
                                (PropertyPageForm)value;
                            // Copies the other holder's stored value; the two holders stay
                            // independent afterwards.
                            this.mValue = otherValue.Value;
                        }
                        else
                        {
                            // Unsupported types fall here. The bare Exception exists only so the
                            // catch below turns it into a DocuWorksException with the value in the
                            // message.
                            throw new Exception();
                        }
                    }
                    catch (Exception ex) when (!(ex is DocuWorksException))
                    {
                        // Builds the caller-facing error; value is non-null here because null
                        // returned earlier.
                        throw new DocuWorksException(
                            string.Format("見出しに使用できない値が指定されています。指定された値 [{0}]",
                                                value));
                    }
                }
            }

            /// <summary>
            /// 見出しの値が属性に定義されているかを判定する
            /// </summary>
            /// <returns>属性に定義されているならTrue、そうでないならFalse</returns>
            public bool IsDefined()
            {
                // A value stored through an unchecked int cast or through Value can make this
                // false.
                return Enum.IsDefined(typeof(XDW_PAGE_FORM), this.mValue);
            }

            /// <summary>
            /// 見出しの値が属性に定義されているかを判定する
            /// </summary>
            /// <param name="value">見出し属性</param>
            /// <returns>属性に定義されているならTrue、そうでないならFalse</returns>
            public bool IsDefined(XDW_PAGE_FORM value)
            {
                return Enum.IsDefined(typeof(XDW_PAGE_FORM), value);
            }

            /// <summary>
            /// 見出しの値が属性に定義されているかを判定する
            /// </summary>
            /// <param name="value">見出し属性</param>
            /// <returns>属性に定義されているならTrue、そうでないならFalse</returns>
            public bool IsDefined(XDW_PAGE_FORM_JA value)
            {
                // The JA value is judged by whether its number names a member of the English enum.
                return Enum.IsDefined(typeof(XDW_PAGE_FORM), (XDW_PAGE_FORM)value);
            }

            /// <summary>
            /// 見出しの値が属性に定義されているかを判定する
            /// </summary>
            /// <param name="value">見出し属性</param>
            /// <returns>属性に定義されているならTrue、そうでないならFalse</returns>
            public bool IsDefined(int value)
            {
                // Enum.IsDefined throws ArgumentException if int is not the enum's underlying
                // type.
                return Enum.IsDefined(typeof(XDW_PAGE_FORM), value);
            }


            /// <summary>
            /// 見出しの値が属性に定義されているかを判定する
            /// </summary>
            /// <param name="value">見出し属性（英語表記か日本語表記）</param>
            /// <returns>属性に定義されているならTrue、そうでないならFalse</returns>
            public bool IsDefined(string value)
            {
                // Matches exact member names in either enum; numeric text and null are not
                // accepted, and null makes Enum.IsDefined throw.
                return
                    Enum.IsDefined(typeof(XDW_PAGE_FORM), value) ||
                    Enum.IsDefined(typeof(XDW_PAGE_FORM_JA), value);
            }

            /// <summary>
            /// 見出しのフラグが、指定したフラグと等しいかどうかを判断する
            /// </summary>
            /// <param name="value">見出し</param>
            /// <returns>見出しのフラグが、指定したフラグと等しい場合は true、それ以外の場合は false</returns>
            public bool HasFlag(XDW_PAGE_FORM value)
            {
                // True when all bits of the argument are set in Value. For example, with Value 5
                // (binary 101), 4 gives true and 2 gives false.
                return this.Value.HasFlag(value);
            }
            /// <summary>
            /// 見出しのフラグが、指定したフラグと等しいかどうかを判断する
            /// </summary>
            /// <param name="value">見出し</param>
            /// <returns>見出しのフラグが、指定したフラグと等しい場合は true、それ以外の場合は false</returns>
            public bool HasFlag(XDW_PAGE_FORM_JA value)
            {
                // The JA argument is turned into its English counterpart by number before the bit
                // test.
                return this.Value.HasFlag((XDW_PAGE_FORM)value);
            }
            /// <summary>
            /// 見出しのフラグが、指定したフラグと等しいかどうかを判断する
            /// </summary>
            /// <param name="value">見出し</param>
            /// <returns>見出しのフラグが、指定したフラグと等しい場合は true、それ以外の場合は false</returns>
            public bool HasFlag(int value)
            {
                // No validation of the int; an argument of 0 always yields true.
                return this.Value.HasFlag((XDW_PAGE_FORM)value);
            }
            /// <summary>
            /// 見出しのフラグが、指定したフラグと等しいかどうかを判断する
            /// </summary>
            /// <param name="value">見出し</param>
            /// <returns>見出しのフラグが、指定したフラグと等しい場合は true、それ以外の場合は false</returns>
            public bool HasFlag(string value)
            {
                try
                {
                    // For a null string the temporary holder's Any returns early, so its Value is
                    // zero and the bit test returns true.
                    return this.Value.HasFlag(new PropertyPageForm(value).Value);
                }
                catch
                { }
                // Reached when the temporary holder rejects the text, turning a DocuWorksException
                // into false.
                return false;
            }

        }

        /// <summary>
        /// 見出し(他方)を取得・設定するプロパティ
        /// </summary>
        public class PropertyOtherPageForm
        {
            /// <summary>
            /// 見出しの値を格納するフィールド
            /// </summary>
            private XDW_OTHER_PAGE_FORM mValue;

            /// <summary>
            /// 見出し(他方)を取得・設定する
            /// <para>初期値は XDW_OTHER_PAGE_FORM.STAY になります。</para>
            /// </summary>
            public PropertyOtherPageForm()
            {
                // A parameterless holder starts at STAY, not at the enum's zero value.
                this.mValue = XDW_OTHER_PAGE_FORM.STAY;
            }
            /// <summary>
            /// 見出し(他方)を取得・設定する
            /// <para>初期値は value になります。</para>
            /// </summary>
            /// <param name="value">見出し</param>
            public PropertyOtherPageForm(XDW_OTHER_PAGE_FORM value)
            {
                // Kept as passed; no check that the number names a member.
                this.mValue = value;
            }

            /// <summary>
            /// 見出しを取得・設定する
            /// <para>初期値は value になります。</para>
            /// <para>正常に値がセットされた場合、Valueに見出しがセットされます。</para>
            /// </summary>
            /// <param name="value">見出し（英語表記か日本語表記）</param>
            public PropertyOtherPageForm(string value)
            {
                // Delegates to Any. Unknown text throws DocuWorksException from the constructor,
                // and null leaves the field at zero instead of STAY.
                this.Any = value;
            }
            /// <summary>
            /// 見出しを取得・設定する
            /// <para>初期値は value になります。</para>
            /// <para>
            /// 指定された型毎で以下のように動作します。
            /// <para>- stringの英語表記が指定された場合、 Enに見出しをセットします</para>
            /// <para>- stringの日本語表記が指定された場合、 Jaに見出しをセットします</para>
            /// <para>- intが指定された場合、 Valueに見出しをキャストした値をセットします</para>
            /// <para>- XDW_OTHER_PAGE_FORMが指定された場合、	Valueに見出しをキャストした値をセットします</para>
            /// </para>
            /// </summary>
            /// <param name="value">見出しの値（int/XDW_OTHER_PAGE_FORM/英語表記/日本語表記）</param>
            public PropertyOtherPageForm(object value)
            {
                // Receives every non-string argument, including int variables and JA enum values,
                // and dispatches on the runtime type inside Any.
                this.Any = value;
            }

            /// <summary>
            /// 見出しの値を取得・設定する
            /// </summary>
            public XDW_OTHER_PAGE_FORM Value
            {
                get
                {
                    return this.mValue;
                }
                set
                {
                    // Direct write with no validation.
                    this.mValue = value;
                }
            }


            /// <summary>
            /// 見出し値（英語表記）を取得・設定する
            /// <para>正常に値がセットされた場合、Valueに見出しがセットされます。</para>
            /// </summary>
            public string En
            {
                get
                {
                    // English member name, or Enum.ToString's rendering of a number that has no
                    // name.
                    return this.mValue.ToString();
                }
                set
                {
                    try
                    {
                        // Case-sensitive parse that also takes numeric text without range checks
                        // and comma-joined names combined by OR.
                        this.mValue = (XDW_OTHER_PAGE_FORM)
                            Enum.Parse(typeof(XDW_OTHER_PAGE_FORM),
                            value);
                    }
                    catch
                    {
                        // Null or unparseable input ends here; the previous value is left intact
                        // because the assignment did not happen.
                        throw new DocuWorksException("他方に付与された見出しに使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }

            /// <summary>
            /// 見出し値（日本語表記）を取得・設定する
            /// <para>正常に値がセットされた場合、Valueに見出しがセットされます。</para>
            /// </summary>
            public string Ja
            {
                get
                {
                    // Reinterprets the stored number as the JA enum to produce the Japanese member
                    // name with the same value.
                    return ((XDW_OTHER_PAGE_FORM_JA)this.mValue).ToString();
                }
                set
                {
                    try
                    {
                        // A Japanese name sets the English member sharing its number; numeric text
                        // is accepted too.
                        this.mValue = (XDW_OTHER_PAGE_FORM)
                            Enum.Parse(typeof(XDW_OTHER_PAGE_FORM_JA),
                            value);
                    }
                    catch
                    {
                        // Caught by Any's string branch, which falls back to En only when ErrorNo
                        // is -1.
                        throw new DocuWorksException("他方に付与された見出しに使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }


            /// <summary>
            /// 見出し(他方)の値（int/XDW_OTHER_PAGE_FORM/英語表記/日本語表記）を取得・設定する
            /// <para>指定された型毎で以下のように動作します。</para>
            /// <para>- stringの英語表記が指定された場合、 Enに見出しをセットします</para>
            /// <para>- stringの日本語表記が指定された場合、 Jaに見出しをセットします</para>
            /// <para>- intが指定された場合、 Valueに見出しをキャストした値をセットします</para>
            /// <para>- XDW_OTHER_PAGE_FORMが指定された場合、	Valueに見出しをキャストした値をセットします</para>
            /// </summary>
            public object Any
            {
                get
                {
                    // Returns the Japanese name string, which another holder's Any can accept
                    // back.
                    return this.Ja;
                }
                set
                {
                    // Null assignments are no-ops.
                    if (value == null)
                    {
                        return;
                    }
                    // Only failures that are not DocuWorksException get rewrapped below; Ja and En
                    // errors keep their own message.
                    try
                    {
                        if (value is string)
                        {
                            try
                            {
                                // Japanese first: text that parses as a JA name or as a number is
                                // settled here, and En is never tried for it.
                                Ja = (string)value;
                            }
                            catch (DocuWorksException ex) when (ex.ErrorNo == -1)
                            {
                                En = (string)value;
                            }
                            // Skips the type dispatch below once text has been handled.
                            return;
                        }
                        else if (value is int)
                        {
                            int intValue = (int)value;
                            // Unchecked int cast: for example, 99 is stored even when no member
                            // has that number.
                            this.mValue = (XDW_OTHER_PAGE_FORM)intValue;
                        }
                        else if (value is XDW_OTHER_PAGE_FORM)
                        {
                            XDW_OTHER_PAGE_FORM otherValue = (XDW_OTHER_PAGE_FORM)value;
                            this.mValue = otherValue;
                        }
                        else if (value is XDW_OTHER_PAGE_FORM_JA)
                        {
                            XDW_OTHER_PAGE_FORM_JA otherValue = (XDW_OTHER_PAGE_FORM_JA)value;
                            // Converted through the shared underlying number.
                            this.mValue = (XDW_OTHER_PAGE_FORM)otherValue;
                        }
                        else if (value is PropertyOtherPageForm)
                        {
                            PropertyOtherPageForm otherValue =
                                (PropertyOtherPageForm)value;
                            // Copies the value of another holder of this same class.
                            this.mValue = otherValue.Value;
                        }
                        else
                        {
                            // Anything else, including holders of other classes, is rejected
                            // through the wrapping catch below.
                            throw new Exception();
                        }
                    }
                    catch (Exception ex) when (!(ex is DocuWorksException))
                    {
                        // Reports the rejected value using its ToString in the message.
                        throw new DocuWorksException(
                            string.Format("他方に付与された見出しに使用できない値が指定されています。指定された値 [{0}]",
                                                value));
                    }
                }
            }

            /// <summary>
            /// 見出しの値が属性に定義されているかを判定する
            /// </summary>
            /// <returns>属性に定義されているならTrue、そうでないならFalse</returns>
            public bool IsDefined()
            {
                // False when the stored number has no named member, which can happen after an int
                // cast or a direct Value write.
                return Enum.IsDefined(typeof(XDW_OTHER_PAGE_FORM), this.mValue);
            }

            /// <summary>
            /// 見出しの値が属性に定義されているかを判定する
            /// </summary>
            /// <param name="value">見出し属性</param>
            /// <returns>属性に定義されているならTrue、そうでないならFalse</returns>
            public bool IsDefined(XDW_OTHER_PAGE_FORM value)
            {
                return Enum.IsDefined(typeof(XDW_OTHER_PAGE_FORM), value);
            }


            /// <summary>
            /// 見出しの値が属性に定義されているかを判定する
            /// </summary>
            /// <param name="value">見出し属性</param>
            /// <returns>属性に定義されているならTrue、そうでないならFalse</returns>
            public bool IsDefined(XDW_OTHER_PAGE_FORM_JA value)
            {
                // Checks the JA value's number against the English enum's members.
                return Enum.IsDefined(typeof(XDW_OTHER_PAGE_FORM), (XDW_OTHER_PAGE_FORM)value);
            }


            /// <summary>
            /// 見出しの値が属性に定義されているかを判定する
            /// </summary>
            /// <param name="value">見出し属性</param>
            /// <returns>属性に定義されているならTrue、そうでないならFalse</returns>
            public bool IsDefined(int value)
            {
                // Enum.IsDefined throws ArgumentException when int does not match the enum's
                // underlying type.
                return Enum.IsDefined(typeof(XDW_OTHER_PAGE_FORM), value);
            }


            /// <summary>
            /// 見出しの値が属性に定義されているかを判定する
            /// </summary>
            /// <param name="value">見出し属性（英語表記か日本語表記）</param>
            /// <returns>属性に定義されているならTrue、そうでないならFalse</returns>
            public bool IsDefined(string value)
            {
                // Case-sensitive name match against either enum; numeric text gives false.
                return
                    Enum.IsDefined(typeof(XDW_OTHER_PAGE_FORM), value) ||
                    Enum.IsDefined(typeof(XDW_OTHER_PAGE_FORM_JA), value);
            }

            /// <summary>
            /// 見出しのフラグが、指定したフラグと等しいかどうかを判断する
            /// </summary>
            /// <param name="value">見出し</param>
            /// <returns>見出しのフラグが、指定したフラグと等しい場合は true、それ以外の場合は false</returns>
            public bool HasFlag(XDW_OTHER_PAGE_FORM value)
            {
                // Bit test: every bit of the argument must be set in Value, and 0 always matches.
                return this.Value.HasFlag(value);
            }
            /// <summary>
            /// 見出しのフラグが、指定したフラグと等しいかどうかを判断する
            /// </summary>
            /// <param name="value">見出し</param>
            /// <returns>見出しのフラグが、指定したフラグと等しい場合は true、それ以外の場合は false</returns>
            public bool HasFlag(XDW_OTHER_PAGE_FORM_JA value)
            {
                // The JA argument is converted by number, then bit-tested.
                return this.Value.HasFlag((XDW_OTHER_PAGE_FORM)value);
            }
            /// <summary>
            /// 見出しのフラグが、指定したフラグと等しいかどうかを判断する
            /// </summary>
            /// <param name="value">見出し</param>
            /// <returns>見出しのフラグが、指定したフラグと等しい場合は true、それ以外の場合は false</returns>
            public bool HasFlag(int value)
            {
                // The int is cast unchecked and then bit-tested.
                return this.Value.HasFlag((XDW_OTHER_PAGE_FORM)value);
            }
            /// <summary>
            /// 見出しのフラグが、指定したフラグと等しいかどうかを判断する
            /// </summary>
            /// <param name="value">見出し</param>
            /// <returns>見出しのフラグが、指定したフラグと等しい場合は true、それ以外の場合は false</returns>
            public bool HasFlag(string value)
            {
                try
                {
                    // Parses the text through a temporary holder; null text yields a zero-valued
                    // holder, so the result is true.
                    return this.Value.HasFlag(new PropertyOtherPageForm(value).Value);
                }
                catch
                { }
                // Text that cannot be parsed gives false rather than an exception.
                return false;
            }
        }

        /// <summary>
        /// 元画像のサイズとの比較を取得・設定するプロパティ
        /// </summary>
        public class PropertyFitImage
        {
            /// <summary>
            /// 元画像のサイズとの比較の値を格納するフィールド
            /// </summary>
            private XDW_CREATE mValue;

            /// <summary>
            /// 元画像のサイズとの比較を取得・設定する
            /// <para>初期値は XDW_CREATE.FITDEF になります。</para>
            /// </summary>
            public PropertyFitImage()
            {
                // A parameterless holder starts at FITDEF.
                this.mValue = XDW_CREATE.FITDEF;
            }
            /// <summary>
            /// 元画像のサイズとの比較を取得・設定する
            /// <para>初期値は value になります。</para>
            /// </summary>
            /// <param name="value">元画像のサイズとの比較</param>
            public PropertyFitImage(XDW_CREATE value)
            {
                // Stored without validation.
                this.mValue = value;
            }

            /// <summary>
            /// 元画像のサイズとの比較を取得・設定する
            /// <para>初期値は value になります。</para>
            /// <para>正常に値がセットされた場合、Valueに元画像のサイズとの比較がセットされます。</para>
            /// </summary>
            /// <param name="value">元画像のサイズとの比較（英語表記か日本語表記）</param>
            public PropertyFitImage(string value)
            {
                // Uses Any; invalid text throws DocuWorksException, and null leaves the enum's
                // zero value rather than FITDEF.
                this.Any = value;
            }
            /// <summary>
            /// 元画像のサイズとの比較を取得・設定する
            /// 初期値は value になります。
            /// <para>
            /// 指定された型毎で以下のように動作します。
            /// <para>- stringの英語表記が指定された場合、 Enに元画像のサイズとの比較をセットします</para>
            /// <para>- stringの日本語表記が指定された場合、 Jaに元画像のサイズとの比較をセットします</para>
            /// <para>- intが指定された場合、 Valueに元画像のサイズとの比較をキャストした値をセットします</para>
            /// <para>- XDW_CREATEが指定された場合、	Valueに元画像のサイズとの比較をキャストした値をセットします</para>
            /// </para>
            /// </summary>
            /// <param name="value">元画像のサイズとの比較の値（int/XDW_CREATE/英語表記/日本語表記）</param>
            public PropertyFitImage(object value)
            {
                // Non-string inputs go through Any's type dispatch; unsupported types throw
                // DocuWorksException from the constructor.
                this.Any = value;
            }

            /// <summary>
            /// 元画像のサイズとの比較を取得・設定する
            /// </summary>
            public XDW_CREATE Value
            {
                get
                {
                    return this.mValue;
                }
                set
                {
                    // Unchecked direct write, bypassing the parsing in En, Ja and Any.
                    this.mValue = value;
                }
            }

            /// <summary>
            /// 元画像のサイズとの比較（英語表記）を取得・設定する
            /// <para>正常に値がセットされた場合、Valueに元画像のサイズとの比較がセットされます。</para>
            /// </summary>
            public string En
            {
                get
                {
                    // Member name, or Enum.ToString's rendering of a number with no name.
                    return this.mValue.ToString();
                }
                set
                {
                    try
                    {
                        // Case-sensitive parse; numeric text is accepted even when undefined, and
                        // comma-separated names are combined by OR.
                        this.mValue = (XDW_CREATE)
                            Enum.Parse(typeof(XDW_CREATE),
                            value);
                    }
                    catch
                    {
                        // Wraps every parse failure, including null, and leaves the field
                        // unchanged.
                        throw new DocuWorksException("ページサイズに使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }

            /// <summary>
            /// 元画像のサイズとの比較（日本語表記）を取得・設定する
            /// <para>正常に値がセットされた場合、Valueに元画像のサイズとの比較がセットされます。</para>
            /// </summary>
            public string Ja
            {
                get
                {
                    // Reads the same number through the JA enum to give the Japanese member name.
                    return ((XDW_CREATE_JA)this.mValue).ToString();
                }
                set
                {
                    try
                    {
                        // Parses a JA name, or numeric text, and stores the English member with
                        // the same number.
                        this.mValue = (XDW_CREATE)
                            Enum.Parse(typeof(XDW_CREATE_JA),
                            value);
                    }
                    catch
                    {
                        // Any's string branch retries with En only if this exception's ErrorNo is
                        // -1.
                        throw new DocuWorksException("ページサイズに使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }

            /// <summary>
            /// 元画像のサイズとの比較の値（int/XDW_CREATE/英語表記/日本語表記）を取得・設定する
            /// <para>指定された型毎で以下のように動作します。</para>
            /// <para>- stringの英語表記が指定された場合、 Enに元画像のサイズとの比較をセットします</para>
            /// <para>- stringの日本語表記が指定された場合、 Jaに元画像のサイズとの比較をセットします</para>
            /// <para>- intが指定された場合、 Valueに元画像のサイズとの比較をキャストした値をセットします</para>
            /// <para>- XDW_CREATEが指定された場合、	Valueに元画像のサイズとの比較をキャストした値をセットします</para>
            /// </summary>
            public object Any
            {
                get
                {
                    // Produces the Japanese name string rather than the enum value.
                    return this.Ja;
                }
                set
                {
                    // Null assignment is ignored.
                    if (value == null)
                    {
                        return;
                    }
                    // The filtered catch below rewraps only failures that are not
                    // DocuWorksException.
                    try
                    {
                        if (value is string)
                        {
                            try
                            {
                                // A Japanese name or numeric text succeeds here; an English name
                                // reaches En only through the ErrorNo -1 catch.
                                Ja = (string)value;
                            }
                            catch (DocuWorksException ex) when (ex.ErrorNo == -1)
                            {
                                // An English parse failure propagates unchanged past the outer
                                // filter.
                                En = (string)value;
                            }
                            return;
                        }
                        else if (value is int)
                        {
                            int intValue = (int)value;
                            // The int is cast unchecked, so out-of-range numbers are stored.
                            this.mValue = (XDW_CREATE)intValue;
                        }
                        else if (value is XDW_CREATE)
                        {
                            XDW_CREATE otherValue = (XDW_CREATE)value;
                            this.mValue = otherValue;
                        }
                        else if (value is XDW_CREATE_JA)
                        {
                            XDW_CREATE_JA otherValue = (XDW_CREATE_JA)value;
                            // Conversion by underlying number into the English enum.
                            this.mValue = (XDW_CREATE)otherValue;
                        }
                        else if (value is PropertyFitImage)
                        {
                            PropertyFitImage otherValue =
                                (PropertyFitImage)value;
                            // Copies the value from another holder of this class.
                            this.mValue = otherValue.Value;
                        }
                        else
                        {
                            // Other types, including other holder classes, are rejected here and
                            // rewrapped below.
                            throw new Exception();
                        }
                    }
                    catch (Exception ex) when (!(ex is DocuWorksException))
                    {
                        // The message carries the rejected value.
                        throw new DocuWorksException(
                            string.Format("ページサイズに使用できない値が指定されています。指定された値 [{0}]",
                                                value));
                    }
                }
            }

            /// <summary>
            /// 元画像のサイズとの比較の値が属性に定義されているかを判定する
            /// </summary>
            /// <returns>属性に定義されているならTrue、そうでないならFalse</returns>
            public bool IsDefined()
            {
                // Tests the stored number against the named members of XDW_CREATE.
                return Enum.IsDefined(typeof(XDW_CREATE), this.mValue);
            }

            /// <summary>
            /// 元画像のサイズとの比較の値が属性に定義されているかを判定する
            /// </summary>
            /// <param name="value">元画像のサイズとの比較属性</param>
            /// <returns>属性に定義されているならTrue、そうでないならFalse</returns>
            public bool IsDefined(XDW_CREATE value)
            {
                return Enum.IsDefined(typeof(XDW_CREATE), value);
            }

            /// <summary>
            /// 元画像のサイズとの比較の値が属性に定義されているかを判定する
            /// </summary>
            /// <param name="value">元画像のサイズとの比較属性</param>
            /// <returns>属性に定義されているならTrue、そうでないならFalse</returns>
            public bool IsDefined(XDW_CREATE_JA value)
            {
                // Judges the JA value by whether its number names an XDW_CREATE member.
                return Enum.IsDefined(typeof(XDW_CREATE), (XDW_CREATE)value);
            }

            /// <summary>
            /// 元画像のサイズとの比較の値が属性に定義されているかを判定する
            /// </summary>
            /// <param name="value">元画像のサイズとの比較属性</param>
            /// <returns>属性に定義されているならTrue、そうでないならFalse</returns>
            public bool IsDefined(int value)
            {
                // Enum.IsDefined throws ArgumentException if int is not XDW_CREATE's underlying
                // type.
                return Enum.IsDefined(typeof(XDW_CREATE), value);
            }


            /// <summary>
            /// 元画像のサイズとの比較の値が属性に定義されているかを判定する
            /// </summary>
            /// <param name="value">元画像のサイズとの比較属性（英語表記か日本語表記）</param>
            /// <returns>属性に定義されているならTrue、そうでないならFalse</returns>
            public bool IsDefined(string value)
            {
                // Exact, case-sensitive name match in either enum; numeric text and null are not
                // accepted.
                return
                    Enum.IsDefined(typeof(XDW_CREATE), value) ||
                    Enum.IsDefined(typeof(XDW_CREATE_JA), value);
            }

            /// <summary>
            /// 元画像のサイズとの比較のフラグが、指定したフラグと等しいかどうかを判断する
            /// </summary>
            /// <param name="value">元画像のサイズとの比較</param>
            /// <returns>元画像のサイズとの比較のフラグが、指定したフラグと等しい場合は true、それ以外の場合は false</returns>
            public bool HasFlag(XDW_CREATE value)
            {
                // Enum.HasFlag: with Value 3 (binary 011), 1 and 2 each give true, 4 gives false,
                // and 0 gives true.
                return this.Value.HasFlag(value);
            }
            /// <summary>
            /// 元画像のサイズとの比較のフラグが、指定したフラグと等しいかどうかを判断する
            /// </summary>
            /// <param name="value">元画像のサイズとの比較</param>
            /// <returns>元画像のサイズとの比較のフラグが、指定したフラグと等しい場合は true、それ以外の場合は false</returns>
            public bool HasFlag(XDW_CREATE_JA value)
            {
                // The JA argument is converted by number before the bit test.
                return this.Value.HasFlag((XDW_CREATE)value);
            }
            /// <summary>
            /// 元画像のサイズとの比較のフラグが、指定したフラグと等しいかどうかを判断する
            /// </summary>
            /// <param name="value">元画像のサイズとの比較</param>
            /// <returns>元画像のサイズとの比較のフラグが、指定したフラグと等しい場合は true、それ以外の場合は false</returns>
            public bool HasFlag(int value)
            {
                // Unchecked cast, then bit test.
                return this.Value.HasFlag((XDW_CREATE)value);
            }
            /// <summary>
            /// 元画像のサイズとの比較のフラグが、指定したフラグと等しいかどうかを判断する
            /// </summary>
            /// <param name="value">元画像のサイズとの比較</param>
            /// <returns>元画像のサイズとの比較のフラグが、指定したフラグと等しい場合は true、それ以外の場合は false</returns>
            public bool HasFlag(string value)
            {
                try
                {
                    // Parses through a temporary holder; null text produces zero and therefore
                    // true.
                    return this.Value.HasFlag(new PropertyFitImage(value).Value);
                }
                catch
                { }
                // Text that cannot be parsed returns false instead of throwing.
                return false;
            }
        }

        /// <summary>
        /// 水平位置を取得・設定するプロパティ
        /// </summary>
        public class PropertyHorPos
        {
            /// <summary>
            /// 水平位置の値を格納するフィールド
            /// </summary>
            private XDW_CREATE_HOR_POS mValue;

            /// <summary>
            /// 水平位置を取得・設定する
            /// <para>初期値は XDW_CREATE_HOR_POS.HCENTER になります。</para>
            /// </summary>
            public PropertyHorPos()
            {
                // A parameterless holder starts at HCENTER, not the zero value.
                this.mValue = XDW_CREATE_HOR_POS.HCENTER;
            }
            /// <summary>
            /// 水平位置を取得・設定する
            /// <para>初期値は value になります。</para>
            /// </summary>
            /// <param name="value">水平位置</param>
            public PropertyHorPos(XDW_CREATE_HOR_POS value)
            {
                // Any cast number is kept; no IsDefined check.
                this.mValue = value;
            }

            /// <summary>
            /// 水平位置を取得・設定する
            /// <para>初期値は value になります。</para>
            /// <para>正常に値がセットされた場合、Valueに水平位置がセットされます。</para>
            /// </summary>
            /// <param name="value">水平位置（英語表記か日本語表記）</param>
            public PropertyHorPos(string value)
            {
                // Runs the text through Any; null leaves zero rather than HCENTER, and bad text
                // throws DocuWorksException.
                this.Any = value;
            }
            /// <summary>
            /// 水平位置を取得・設定する
            /// <para>初期値は value になります。</para>
            /// <para>
            /// 指定された型毎で以下のように動作します。
            /// <para>- stringの英語表記が指定された場合、 Enに水平位置をセットします</para>
            /// <para>- stringの日本語表記が指定された場合、 Jaに水平位置をセットします</para>
            /// <para>- intが指定された場合、 Valueに水平位置をキャストした値をセットします</para>
            /// <para>- XDW_CREATE_HOR_POSが指定された場合、	Valueに水平位置をキャストした値をセットします</para>
            /// </para>
            /// </summary>
            /// <param name="value">水平位置の値（int/XDW_CREATE_HOR_POS/英語表記/日本語表記）</param>
            public PropertyHorPos(object value)
            {
                // Object inputs such as int variables, JA enums or another PropertyHorPos are
                // dispatched by runtime type in Any.
                this.Any = value;
            }

            /// <summary>
            /// 水平位置の値を取得・設定する
            /// </summary>
            public XDW_CREATE_HOR_POS Value
            {
                get
                {
                    return this.mValue;
                }
                set
                {
                    // Direct assignment without validation.
                    this.mValue = value;
                }
            }

            /// <summary>
            /// 水平位置値（英語表記）を取得・設定する
            /// <para>正常に値がセットされた場合、Valueに水平位置がセットされます。</para>
            /// </summary>
            public string En
            {
                get
                {
                    // Member name, or Enum.ToString's rendering of an unnamed number.
                    return this.mValue.ToString();
                }
                set
                {
                    try
                    {
                        // Case-sensitive parse that also takes numeric text unchecked and
                        // comma-separated names combined by OR.
                        this.mValue = (XDW_CREATE_HOR_POS)
                            Enum.Parse(typeof(XDW_CREATE_HOR_POS),
                            value);
                    }
                    catch
                    {
                        // Null or unknown text ends here with the previous value untouched.
                        throw new DocuWorksException("水平位置に使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }

            /// <summary>
            /// 水平位置値（日本語表記）を取得・設定する
            /// <para>正常に値がセットされた場合、Valueに水平位置がセットされます。</para>
            /// </summary>
            public string Ja
            {
                get
                {
                    // Casts the number to the JA enum to produce its Japanese name.
                    return ((XDW_CREATE_HOR_POS_JA)this.mValue).ToString();
                }
                set
                {
                    try
                    {
                        // Accepts JA names or numeric text and stores the English member with the
                        // same number.
                        this.mValue = (XDW_CREATE_HOR_POS)
                            Enum.Parse(typeof(XDW_CREATE_HOR_POS_JA),
                            value);
                    }
                    catch
                    {
                        // Caught by Any's string branch, which retries with En only when ErrorNo
                        // is -1.
                        throw new DocuWorksException("水平位置に使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }

            /// <summary>
            /// 水平位置の値（int/XDW_CREATE_HOR_POS/英語表記/日本語表記）を取得・設定する
            /// <para>指定された型毎で以下のように動作します。</para>
            /// <para>- stringの英語表記が指定された場合、 Enに水平位置をセットします</para>
            /// <para>- stringの日本語表記が指定された場合、 Jaに水平位置をセットします</para>
            /// <para>- intが指定された場合、 Valueに水平位置をキャストした値をセットします</para>
            /// <para>- XDW_CREATE_HOR_POSが指定された場合、	Valueに水平位置をキャストした値をセットします</para>
            /// </summary>
            public object Any
            {
                get
                {
                    // Returns the Japanese name string.
                    return this.Ja;
                }
                set
                {
                    // Null assignment leaves the value unchanged.
                    if (value == null)
                    {
                        return;
                    }
                    // Only failures that are not DocuWorksException are rewrapped by the filter
                    // below.
                    try
                    {
                        if (value is string)
                        {
                            try
                            {
                                // Japanese parse first; English text reaches En only through the
                                // ErrorNo -1 catch.
                                Ja = (string)value;
                            }
                            catch (DocuWorksException ex) when (ex.ErrorNo == -1)
                            {
                                // If English parsing fails as well, that error goes to the caller
                                // unchanged.
                                En = (string)value;
                            }
                            return;
                        }
                        else if (value is int)
                        {
                            int intValue = (int)value;
                            // The int is stored unchecked.
                            this.mValue = (XDW_CREATE_HOR_POS)intValue;
                        }
                        else if (value is XDW_CREATE_HOR_POS)
                        {
                            XDW_CREATE_HOR_POS otherValue = (XDW_CREATE_HOR_POS)value;
                            this.mValue = otherValue;
                        }
                        else if (value is XDW_CREATE_HOR_POS_JA)
                        {
                            XDW_CREATE_HOR_POS_JA otherValue = (XDW_CREATE_HOR_POS_JA)value;
                            // Mapped to the English member with the same underlying number.
                            this.mValue = (XDW_CREATE_HOR_POS)otherValue;
                        }
                        else if (value is PropertyHorPos)
                        {
                            PropertyHorPos otherValue =
                                (PropertyHorPos)value;
                            // Copies another PropertyHorPos; holders of other classes fall through
                            // to the rejection branch.
                            this.mValue = otherValue.Value;
                        }
                        else
                        {
                            // Unsupported types, such as PropertyVerPos or a boxed long, are
                            // rejected here.
                            throw new Exception();
                        }
                    }
                    catch (Exception ex) when (!(ex is DocuWorksException))
                    {
                        // The message includes the rejected value.
                        throw new DocuWorksException(
                            string.Format("水平位置に使用できない値が指定されています。指定された値 [{0}]",
                                                value));
                    }
                }
            }

            /// <summary>
            /// 水平位置の値が属性に定義されているかを判定する
            /// </summary>
            /// <returns>属性に定義されているならTrue、そうでないならFalse</returns>
            public bool IsDefined()
            {
                // False if the stored number has no member name in XDW_CREATE_HOR_POS.
                return Enum.IsDefined(typeof(XDW_CREATE_HOR_POS), this.mValue);
            }

            /// <summary>
            /// 水平位置の値が属性に定義されているかを判定する
            /// </summary>
            /// <param name="value">水平位置属性</param>
            /// <returns>属性に定義されているならTrue、そうでないならFalse</returns>
            public bool IsDefined(XDW_CREATE_HOR_POS value)
            {
                return Enum.IsDefined(typeof(XDW_CREATE_HOR_POS), value);
            }

            /// <summary>
            /// 水平位置の値が属性に定義されているかを判定する
            /// </summary>
            /// <param name="value">水平位置属性</param>
            /// <returns>属性に定義されているならTrue、そうでないならFalse</returns>
            public bool IsDefined(XDW_CREATE_HOR_POS_JA value)
            {
                // The JA value is judged by its number against the English enum.
                return Enum.IsDefined(typeof(XDW_CREATE_HOR_POS), (XDW_CREATE_HOR_POS)value);
            }

            /// <summary>
            /// 水平位置の値が属性に定義されているかを判定する
            /// </summary>
            /// <param name="value">水平位置属性</param>
            /// <returns>属性に定義されているならTrue、そうでないならFalse</returns>
            public bool IsDefined(int value)
            {
                // Enum.IsDefined throws ArgumentException on an int that does not match the
                // underlying type.
                return Enum.IsDefined(typeof(XDW_CREATE_HOR_POS), value);
            }


            /// <summary>
            /// 水平位置の値が属性に定義されているかを判定する
            /// </summary>
            /// <param name="value">水平位置属性（英語表記か日本語表記）</param>
            /// <returns>属性に定義されているならTrue、そうでないならFalse</returns>
            public bool IsDefined(string value)
            {
                // Exact member names from either enum only; "1" gives false.
                return
                    Enum.IsDefined(typeof(XDW_CREATE_HOR_POS), value) ||
                    Enum.IsDefined(typeof(XDW_CREATE_HOR_POS_JA), value);
            }

            /// <summary>
            /// 水平位置のフラグが、指定したフラグと等しいかどうかを判断する
            /// </summary>
            /// <param name="value">水平位置</param>
            /// <returns>水平位置のフラグが、指定したフラグと等しい場合は true、それ以外の場合は false</returns>
            public bool HasFlag(XDW_CREATE_HOR_POS value)
            {
                // All bits of the argument must be present in Value; 0 always matches.
                return this.Value.HasFlag(value);
            }
            /// <summary>
            /// 水平位置のフラグが、指定したフラグと等しいかどうかを判断する
            /// </summary>
            /// <param name="value">水平位置</param>
            /// <returns>水平位置のフラグが、指定したフラグと等しい場合は true、それ以外の場合は false</returns>
            public bool HasFlag(XDW_CREATE_HOR_POS_JA value)
            {
                // JA argument converted by number, then bit-tested.
                return this.Value.HasFlag((XDW_CREATE_HOR_POS)value);
            }
            /// <summary>
            /// 水平位置のフラグが、指定したフラグと等しいかどうかを判断する
            /// </summary>
            /// <param name="value">水平位置</param>
            /// <returns>水平位置のフラグが、指定したフラグと等しい場合は true、それ以外の場合は false</returns>
            public bool HasFlag(int value)
            {
                // Unchecked cast, then bit test.
                return this.Value.HasFlag((XDW_CREATE_HOR_POS)value);
            }
            /// <summary>
            /// 水平位置のフラグが、指定したフラグと等しいかどうかを判断する
            /// </summary>
            /// <param name="value">水平位置</param>
            /// <returns>水平位置のフラグが、指定したフラグと等しい場合は true、それ以外の場合は false</returns>
            public bool HasFlag(string value)
            {
                try
                {
                    // Temporary holder parses the text; null text gives zero and so true.
                    return this.Value.HasFlag(new PropertyHorPos(value).Value);
                }
                catch
                { }
                // Unparseable text yields false.
                return false;
            }
        }

        /// <summary>
        /// 垂直位置を取得・設定するプロパティ
        /// </summary>
        public class PropertyVerPos
        {
            /// <summary>
            /// 垂直位置の値を格納するフィールド
            /// </summary>
            private XDW_CREATE_VER_POS mValue;

            /// <summary>
            /// 垂直位置を取得・設定する
            /// <para>初期値は XDW_CREATE_VER_POS.VCENTER になります。</para>
            /// </summary>
            public PropertyVerPos()
            {
                // A parameterless holder starts at VCENTER, not the zero value.
                this.mValue = XDW_CREATE_VER_POS.VCENTER;
            }
            /// <summary>
            /// 垂直位置を取得・設定する
            /// <para>初期値は value になります。</para>
            /// </summary>
            /// <param name="value">垂直位置</param>
            public PropertyVerPos(XDW_CREATE_VER_POS value)
            {
                // Kept as passed, whether or not the number is named.
                this.mValue = value;
            }

            /// <summary>
            /// 垂直位置を取得・設定する
            /// <para>初期値は value になります。</para>
            /// <para>正常に値がセットされた場合、Valueに垂直位置がセットされます。</para>
            /// </summary>
            /// <param name="value">垂直位置（英語表記か日本語表記）</param>
            public PropertyVerPos(string value)
            {
                // Through Any: null leaves zero instead of VCENTER, and unknown text throws
                // DocuWorksException.
                this.Any = value;
            }
            /// <summary>
            /// 垂直位置を取得・設定する
            /// <para>初期値は value になります。</para>
            /// <para>
            /// 指定された型毎で以下のように動作します。
            /// <para>- stringの英語表記が指定された場合、 Enに垂直位置をセットします</para>
            /// <para>- stringの日本語表記が指定された場合、 Jaに垂直位置をセットします</para>
            /// <para>- intが指定された場合、 Valueに垂直位置をキャストした値をセットします</para>
            /// <para>- XDW_CREATE_VER_POSが指定された場合、	Valueに垂直位置をキャストした値をセットします</para>
            /// </para>
            /// </summary>
            /// <param name="value">垂直位置の値（int/XDW_CREATE_VER_POS/英語表記/日本語表記）</param>
            public PropertyVerPos(object value)
            {
                // Non-string arguments are dispatched by runtime type in Any; unsupported ones
                // throw from the constructor.
                this.Any = value;
            }

            /// <summary>
            /// 垂直位置の値を取得・設定する
            /// </summary>
            public XDW_CREATE_VER_POS Value
            {
                get
                {
                    return this.mValue;
                }
                set
                {
                    // Direct write with no validation.
                    this.mValue = value;
                }
            }

            /// <summary>
            /// 垂直位置値（英語表記）を取得・設定する
            /// <para>正常に値がセットされた場合、Valueに垂直位置がセットされます。</para>
            /// </summary>
            public string En
            {
                get
                {
                    // Member name, or Enum.ToString's rendering of an unnamed number.
                    return this.mValue.ToString();
                }
                set
                {
                    try
                    {
                        // Case-sensitive parse; numeric text is accepted unchecked, and
                        // comma-joined names are combined by OR.
                        this.mValue = (XDW_CREATE_VER_POS)
                            Enum.Parse(typeof(XDW_CREATE_VER_POS),
                            value);
                    }
                    catch
                    {
                        // All parse failures, including null, become DocuWorksException, and the
                        // field is unchanged.
                        throw new DocuWorksException("垂直位置に使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }

            /// <summary>
            /// 垂直位置値（日本語表記）を取得・設定する
            /// <para>正常に値がセットされた場合、Valueに垂直位置がセットされます。</para>
            /// </summary>
            public string Ja
            {
                get
                {
                    // Reads the stored number as the JA enum to get the Japanese name.
                    return ((XDW_CREATE_VER_POS_JA)this.mValue).ToString();
                }
                set
                {
                    try
                    {
                        // A JA name or numeric text sets the English member with the same number.
                        this.mValue = (XDW_CREATE_VER_POS)
                            Enum.Parse(typeof(XDW_CREATE_VER_POS_JA),
                            value);
                    }
                    catch
                    {
                        // Any's string branch falls back to En only if this exception has ErrorNo
                        // -1.
                        throw new DocuWorksException("垂直位置に使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }

            /// <summary>
            /// 垂直位置の値（int/XDW_CREATE_VER_POS/英語表記/日本語表記）を取得・設定する
            /// <para>指定された型毎で以下のように動作します。</para>
            /// <para>- stringの英語表記が指定された場合、 Enに垂直位置をセットします</para>
            /// <para>- stringの日本語表記が指定された場合、 Jaに垂直位置をセットします</para>
            /// <para>- intが指定された場合、 Valueに垂直位置をキャストした値をセットします</para>
            /// <para>- XDW_CREATE_VER_POSが指定された場合、	Valueに垂直位置をキャストした値をセットします</para>
            /// </summary>
            public object Any
            {
                get
                {
                    // Yields the Japanese name string.
                    return this.Ja;
                }
                set
                {
                    // Null is ignored.
                    if (value == null)
                    {
                        return;
                    }
                    // The filtered catch below wraps only failures that are not
                    // DocuWorksException.
                    try
                    {
                        if (value is string)
                        {
                            try
                            {
                                // Japanese or numeric text is settled here, and En is not tried
                                // for it.
                                Ja = (string)value;
                            }
                            catch (DocuWorksException ex) when (ex.ErrorNo == -1)
                            {
                                // An English failure propagates unchanged.
                                En = (string)value;
                            }
                            return;
                        }
                        else if (value is int)
                        {
                            int intValue = (int)value;
                            // The int is cast unchecked.
                            this.mValue = (XDW_CREATE_VER_POS)intValue;
                        }
                        else if (value is XDW_CREATE_VER_POS)
                        {
                            XDW_CREATE_VER_POS otherValue = (XDW_CREATE_VER_POS)value;
                            this.mValue = otherValue;
                        }
                        else if (value is XDW_CREATE_VER_POS_JA)
                        {
                            XDW_CREATE_VER_POS_JA otherValue = (XDW_CREATE_VER_POS_JA)value;
                            // Conversion by underlying number.
                            this.mValue = (XDW_CREATE_VER_POS)otherValue;
                        }
                        else if (value is PropertyVerPos)
                        {
                            PropertyVerPos otherValue =
                                (PropertyVerPos)value;
                            // Copies another PropertyVerPos's value.
                            this.mValue = otherValue.Value;
                        }
                        else
                        {
                            // Other types are rejected and rewrapped below.
                            throw new Exception();
                        }
                    }
                    catch (Exception ex) when (!(ex is DocuWorksException))
                    {
                        // The message includes the rejected value.
                        throw new DocuWorksException(
                            string.Format("垂直位置に使用できない値が指定されています。指定された値 [{0}]",
                                                value));
                    }
                }
            }

            /// <summary>
            /// 垂直位置の値が属性に定義されているかを判定する
            /// </summary>
            /// <returns>属性に定義されているならTrue、そうでないならFalse</returns>
            public bool IsDefined()
            {
                // Tests the stored number against XDW_CREATE_VER_POS's named members.
                return Enum.IsDefined(typeof(XDW_CREATE_VER_POS), this.mValue);
            }

            /// <summary>
            /// 垂直位置の値が属性に定義されているかを判定する
            /// </summary>
            /// <param name="value">垂直位置属性</param>
            /// <returns>属性に定義されているならTrue、そうでないならFalse</returns>
            public bool IsDefined(XDW_CREATE_VER_POS value)
            {
                return Enum.IsDefined(typeof(XDW_CREATE_VER_POS), value);
            }

            /// <summary>
            /// 垂直位置の値が属性に定義されているかを判定する
            /// </summary>
            /// <param name="value">垂直位置属性</param>
            /// <returns>属性に定義されているならTrue、そうでないならFalse</returns>
            public bool IsDefined(XDW_CREATE_VER_POS_JA value)
            {
                // The JA value is checked by its number against the English enum.
                return Enum.IsDefined(typeof(XDW_CREATE_VER_POS), (XDW_CREATE_VER_POS)value);
            }

            /// <summary>
            /// 垂直位置の値が属性に定義されているかを判定する
            /// </summary>
            /// <param name="value">垂直位置属性</param>
            /// <returns>属性に定義されているならTrue、そうでないならFalse</returns>
            public bool IsDefined(int value)
            {
                // Enum.IsDefined throws ArgumentException for an int that does not match the
                // underlying type.
                return Enum.IsDefined(typeof(XDW_CREATE_VER_POS), value);
            }


            /// <summary>
            /// 垂直位置の値が属性に定義されているかを判定する
            /// </summary>
            /// <param name="value">垂直位置属性（英語表記か日本語表記）</param>
            /// <returns>属性に定義されているならTrue、そうでないならFalse</returns>
            public bool IsDefined(string value)
            {
                // Case-sensitive name match in either enum; numeric text and null are not
                // accepted.
                return
                    Enum.IsDefined(typeof(XDW_CREATE_VER_POS), value) ||
                    Enum.IsDefined(typeof(XDW_CREATE_VER_POS_JA), value);
            }

            /// <summary>
            /// 垂直位置のフラグが、指定したフラグと等しいかどうかを判断する
            /// </summary>
            /// <param name="value">垂直位置</param>
            /// <returns>垂直位置のフラグが、指定したフラグと等しい場合は true、それ以外の場合は false</returns>
            public bool HasFlag(XDW_CREATE_VER_POS value)
            {
                // Bit test: with Value 6 (binary 110), 4 gives true and 1 gives false.
                return this.Value.HasFlag(value);
            }
            /// <summary>
            /// 垂直位置のフラグが、指定したフラグと等しいかどうかを判断する
            /// </summary>
            /// <param name="value">垂直位置</param>
            /// <returns>垂直位置のフラグが、指定したフラグと等しい場合は true、それ以外の場合は false</returns>
            public bool HasFlag(XDW_CREATE_VER_POS_JA value)
            {
                // JA argument converted by number first.
                return this.Value.HasFlag((XDW_CREATE_VER_POS)value);
            }
            /// <summary>
            /// 垂直位置のフラグが、指定したフラグと等しいかどうかを判断する
            /// </summary>
            /// <param name="value">垂直位置</param>
            /// <returns>垂直位置のフラグが、指定したフラグと等しい場合は true、それ以外の場合は false</returns>
            public bool HasFlag(int value)
            {
                // Unchecked cast, then bit test.
                return this.Value.HasFlag((XDW_CREATE_VER_POS)value);
            }
            /// <summary>
            /// 垂直位置のフラグが、指定したフラグと等しいかどうかを判断する
            /// </summary>
            /// <param name="value">垂直位置</param>
            /// <returns>垂直位置のフラグが、指定したフラグと等しい場合は true、それ以外の場合は false</returns>
            public bool HasFlag(string value)
            {
                try
                {
                    // Temporary holder parses the text; null text yields zero and so true.
                    return this.Value.HasFlag(new PropertyVerPos(value).Value);
                }
                catch
                { }
                // Unparseable text returns false.
                return false;
            }
        }

        /// <summary>
        /// 最大定形用紙サイズを取得・設定するプロパティ
        /// </summary>
        public partial class PropertyMaxPaperSize
        {
            /// <summary>
            /// 最大定形用紙サイズの値を格納するフィールド
            /// </summary>
            private XDW_CREATE_MAX_PAPER_SIZE mValue;

            /// <summary>
            /// 最大定形用紙サイズを取得・設定する
            /// <para>初期値は XDW_CREATE_MAX_PAPER_SIZE.DEFAULT_SIZE になります。</para>
            /// </summary>
            public PropertyMaxPaperSize()
            {
                // A parameterless holder starts at DEFAULT_SIZE.
                this.mValue = XDW_CREATE_MAX_PAPER_SIZE.DEFAULT_SIZE;
            }
            /// <summary>
            /// 最大定形用紙サイズを取得・設定する
            /// <para>初期値は value になります。</para>
            /// </summary>
            /// <param name="value">最大定形用紙サイズ</param>
            public PropertyMaxPaperSize(XDW_CREATE_MAX_PAPER_SIZE value)
            {
                // Stored without validation.
                this.mValue = value;
            }

            /// <summary>
            /// 最大定形用紙サイズを取得・設定する
            /// <para>初期値は value になります。</para>
            /// <para>正常に値がセットされた場合、Valueに最大定形用紙サイズがセットされます。</para>
            /// </summary>
            /// <param name="value">最大定形用紙サイズ（英語表記か日本語表記）</param>
            public PropertyMaxPaperSize(string value)
            {
                // Delegates to Any; null leaves the enum's zero value instead of DEFAULT_SIZE.
                this.Any = value;
            }
            /// <summary>
            /// 最大定形用紙サイズを取得・設定する
            /// <para>初期値は value になります。</para>
            /// <para>
            /// 指定された型毎で以下のように動作します。
            /// <para>- stringの英語表記が指定された場合、 Enに最大定形用紙サイズをセットします</para>
            /// <para>- stringの日本語表記が指定された場合、 Jaに最大定形用紙サイズをセットします</para>
            /// <para>- intが指定された場合、 Valueに最大定形用紙サイズをキャストした値をセットします</para>
            /// <para>- XDW_CREATE_MAX_PAPER_SIZEが指定された場合、	Valueに最大定形用紙サイズをキャストした値をセットします</para>
            /// </para>
            /// </summary>
            /// <param name="value">最大定形用紙サイズの値（int/XDW_CREATE_MAX_PAPER_SIZE/英語表記/日本語表記）</param>
            public PropertyMaxPaperSize(object value)
            {
                // Non-string inputs go through Any's type dispatch.
                this.Any = value;
            }

            /// <summary>
            /// 最大定形用紙サイズの値を取得・設定する
            /// </summary>
            public XDW_CREATE_MAX_PAPER_SIZE Value
            {
                get
                {
                    return this.mValue;
                }
                set
                {
                    // Direct write, bypassing the name conversion helpers used by En and Ja.
                    this.mValue = value;
                }
            }

            /// <summary>
            /// 最大定形用紙サイズ値（英語表記）を取得・設定する
            /// <para>正常に値がセットされた場合、Valueに最大定形用紙サイズがセットされます。</para>
            /// </summary>
            public string En
            {
                get
                {
                    // Unlike the other holders, the member name is passed through
                    // removeStartToUnderScore before being returned.
                    return removeStartToUnderScore(this.mValue.ToString());
                }
                set
                {
                    try
                    {
                        // The text goes through addUnderScoreToStartWhenStartIsNumeric before the
                        // case-sensitive Enum.Parse, and both calls sit inside the try, so a
                        // failure in either becomes DocuWorksException.
                        this.mValue = (XDW_CREATE_MAX_PAPER_SIZE)
                            Enum.Parse(typeof(XDW_CREATE_MAX_PAPER_SIZE),
                            addUnderScoreToStartWhenStartIsNumeric(value));
                    }
                    catch
                    {
                        // Reports the caller's original text rather than the adjusted one; the
                        // field is unchanged.
                        throw new DocuWorksException("最大定形用紙サイズに使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }

            /// <summary>
            /// 最大定形用紙サイズ値（日本語表記）を取得・設定する
            /// <para>正常に値がセットされた場合、Valueに最大定形用紙サイズがセットされます。</para>
            /// </summary>
            public string Ja
            {
                get
                {
                    // Casts the number to the JA enum and then passes the name through
                    // removeStartToUnderScore, the same as the English getter.
                    return removeStartToUnderScore(((XDW_CREATE_MAX_PAPER_SIZE_JA)this.mValue).ToString());
                }
                set
                {
                    try
                    {
                        // The same prefix helper is applied before parsing JA names, and the
                        // result is cast back to the English enum by number.
                        this.mValue = (XDW_CREATE_MAX_PAPER_SIZE)
                            Enum.Parse(typeof(XDW_CREATE_MAX_PAPER_SIZE_JA),
                            addUnderScoreToStartWhenStartIsNumeric(value));
                    }
                    catch
                    {
                        // Any failure, including one from the helper, is reported with the text as
                        // the caller supplied it.
                        throw new DocuWorksException("最大定形用紙サイズに使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }
        }

        #endregion

    }
}
