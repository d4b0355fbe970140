/*
 * Wraps DocuWorks enumeration values (OCR priority, character set, creation phase, succession
 * targets, ignored character kinds and found-rectangle status) in small classes that convert one
 * stored value between its numeric enum form, an English name and a Japanese name. Each class
 * keeps its value in mValue. Value reads and writes it directly. En and Ja parse or format it
 * through the English enum and its _JA twin, which are matched by numeric cast. Any accepts a
 * string, int, either enum or another instance of the same class and routes to the matching path.
 * The string constructors and HasFlag(string) reuse Any's parsing, and conversion failures surface
 * as DocuWorksException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using static BelvoRo.DocuWorksAPI;

namespace BelvoRo
{
    /// <summary>
    /// DocuWorks API
    /// </summary>
    public static partial class DocuWorksAPI
    {
        /// <summary>
        /// DocuWorks 9.0以前に搭載されていたOCR優先度を内部バージョンごとに変換するクラス。
        /// </summary>
        public partial class PropertyOcrPriorityV9
        {
            /// <summary>
            /// 英語、日本語もしくは、Value値での設定値。プログラム内から指定された値を使用する場合、このプロパティを使用すると簡単に設定できます。
            /// </summary>
            public object Any
            {
                // Reading Any returns the Ja value rather than the enum, so code that needs the
                // number should read Value instead.
                get
                {
                    return Ja;
                }
                set
                {
                    // A null assignment is ignored. mValue keeps whatever it held before, and no
                    // exception is raised.
                    if (value == null)
                    {
                        return;
                    }
                    // The filtered catch below wraps every non-DocuWorks exception raised in this
                    // block, including the deliberate one for unsupported types, into a
                    // DocuWorksException that quotes the value. A DocuWorksException thrown inside
                    // passes through untouched.
                    try
                    {
                        if (value is String)
                        {
                            string v = (String)value;
                            // The Japanese name is tried first. The English setter runs only when
                            // the Ja setter throws a DocuWorksException whose ErrorNo is -1. Any
                            // other DocuWorksException escapes to the caller, because the outer
                            // filter does not catch it.
                            try
                            {
                                Ja = v;
                            }
                            catch (DocuWorksException ex) when (ex.ErrorNo == -1)
                            {
                                En = v;
                            }
                        }
                        else if (value is int)
                        {
                            int v = (int)value;
                            // The int is cast with no range check, so a number such as 999 is
                            // stored even if no member has that value. IsDefined() reports
                            // afterwards whether it names a member.
                            mValue = (XDW_OCR_PRIORITY_V9)v;
                        }
                        else if (value is XDW_OCR_PRIORITY_V9)
                        {
                            XDW_OCR_PRIORITY_V9 v = (XDW_OCR_PRIORITY_V9)value;
                            mValue = v;
                        }
                        else if (value is XDW_OCR_PRIORITY_V9_JA)
                        {
                            XDW_OCR_PRIORITY_V9_JA v = (XDW_OCR_PRIORITY_V9_JA)value;
                            // The Japanese enum is converted by its underlying number, so a _JA
                            // member becomes whichever English member shares that number.
                            mValue = (XDW_OCR_PRIORITY_V9)v;
                        }
                        else if (value is PropertyOcrPriorityV9)
                        {
                            PropertyOcrPriorityV9 v = (PropertyOcrPriorityV9)value;
                            // Only the enum value is copied from the other instance, so later
                            // changes to either object do not affect the other.
                            mValue = v.Value;
                        }
                        else
                        {
                            // Any other runtime type, for example a double or a different wrapper
                            // class, reaches this throw. The catch below turns it into the usual
                            // DocuWorksException.
                            throw new Exception();
                        }
                    }
                    catch (Exception ex)  when ( !(ex is DocuWorksException) )
                    {
                        // The message embeds value through string.Format, so the caller sees the
                        // ToString form of whatever was passed.
                        throw new DocuWorksException(string.Format("OCR優先度に使用できない値が指定されています。指定された値 [{0}]", value));
                    }
                }
            }
            /// <summary>
            /// 設定された Value 値が、PropertyOcrPriorityV9 型で定義されているかを検査します。
            /// </summary>
            /// <returns>定義されていれば true、されていなければ false。</returns>
            public bool IsDefined()
            {
                // Enum.IsDefined compares against named members only, so a value stored from an
                // out-of-range int makes this false.
                return Enum.IsDefined(typeof(XDW_OCR_PRIORITY_V9), mValue);
            }
            /// <summary>
            /// 特定の Value 値が、PropertyOcrPriorityV9 型で定義されているかを検査します。
            /// </summary>
            /// <returns>定義されていれば true、されていなければ false。</returns>
            public bool IsDefined(XDW_OCR_PRIORITY_V9 value)
            {
                // Checks the argument alone; the instance's own mValue plays no part.
                return Enum.IsDefined(typeof(XDW_OCR_PRIORITY_V9), value);
            }
            /// <summary>
            /// 特定の Value 値が、PropertyOcrPriorityV9 型で定義されているかを検査します。
            /// </summary>
            /// <returns>定義されていれば true、されていなければ false。</returns>
            public bool IsDefined(XDW_OCR_PRIORITY_V9_JA value)
            {
                // The _JA argument is cast to the English enum by number before the lookup. The
                // answer is therefore whether the English enum has a member with that same number.
                return Enum.IsDefined(typeof(XDW_OCR_PRIORITY_V9), (XDW_OCR_PRIORITY_V9)value);
            }
            /// <summary>
            /// 特定の Value 値、もしくは、En 値が、PropertyOcrPriorityV9 型で定義されているかを検査します。
            /// </summary>
            /// <returns>定義されていれば true、されていなければ false。</returns>
            public bool IsDefined(int value)
            {
                // An int is compared against the numeric values of the English enum's members. A
                // number that is a member of neither enum gives false.
                return Enum.IsDefined(typeof(XDW_OCR_PRIORITY_V9), value);
            }
            /// <summary>
            /// 特定の Value 値、もしくは、En 値が、PropertyOcrPriorityV9 型で定義されているかを検査します。
            /// </summary>
            /// <returns>定義されていれば true、されていなければ false。</returns>
            public bool IsDefined(string value)
            {
                // With a string argument, Enum.IsDefined matches member names exactly and
                // case-sensitively. A name from either enum passes, but a numeric string or a
                // differently cased name returns false, even where Enum.Parse in a setter might
                // accept it.
                return Enum.IsDefined(typeof(XDW_OCR_PRIORITY_V9), value) || Enum.IsDefined(typeof(XDW_OCR_PRIORITY_V9_JA), value);
            }
            /// <summary>
            /// このインスタンスの値フィールドに特定のフラグが設定されているかどうかを判断します。
            /// </summary>
            /// <returns>
            ///  <paramref name="flag"/>のビット フィールドが、このインスタンス値に設定されている場合はtrue。それ以外の場合はfalseになります。
            /// </returns>
            /// <param name="flag">検査する列挙型フラグ。</param>
            /// <exception cref="System.ArgumentException">flag'および'このインスタンスが、異なる列挙型を持つ列挙型です。</exception>
            public bool HasFlag(XDW_OCR_PRIORITY_V9 value)
            {
                // Enum.HasFlag is true when every bit of the argument is also set in Value. For
                // example, Value 3 with argument 1 gives true, with argument 4 gives false, and an
                // argument of 0 is true for any Value.
                return Value.HasFlag(value);
            }
            /// <summary>
            /// このインスタンスの値フィールドに特定のフラグが設定されているかどうかを判断します。
            /// </summary>
            /// <returns>
            ///  <paramref name="flag"/>のビット フィールドが、このインスタンス値に設定されている場合はtrue。それ以外の場合はfalseになります。
            /// </returns>
            /// <param name="flag">検査する列挙型フラグ。</param>
            /// <exception cref="System.ArgumentException">flag'および'このインスタンスが、異なる列挙型を持つ列挙型です。</exception>
            public bool HasFlag(XDW_OCR_PRIORITY_V9_JA value)
            {
                // The Japanese member is reduced to its number and tested against the
                // English-typed Value, because HasFlag needs both sides to have the same enum
                // type.
                return Value.HasFlag((XDW_OCR_PRIORITY_V9)value);
            }

            /// <summary>
            /// このインスタンスの値フィールドに特定のフラグが設定されているかどうかを判断します。
            /// </summary>
            /// <returns>
            ///  <paramref name="flag"/>のビット フィールドが、このインスタンス値に設定されている場合はtrue。それ以外の場合はfalseになります。
            /// </returns>
            /// <param name="flag">検査する列挙型フラグ。</param>
            /// <exception cref="System.ArgumentException">flag'および'このインスタンスが、異なる列挙型を持つ列挙型です。</exception>
            public bool HasFlag(int value)
            {
                // Casting the int first keeps HasFlag's operand types equal. The bit test is the
                // same as the enum overload.
                return Value.HasFlag((XDW_OCR_PRIORITY_V9)value);
            }
            /// <summary>
            /// このインスタンスの値フィールドに特定のフラグが設定されているかどうかを判断します。
            /// </summary>
            /// <returns>
            ///  <paramref name="flag"/>のビット フィールドが、このインスタンス値に設定されている場合はtrue。それ以外の場合はfalseになります。
            /// </returns>
            /// <param name="flag">検査する列挙型フラグ。</param>
            /// <exception cref="System.ArgumentException">flag'および'このインスタンスが、異なる列挙型を持つ列挙型です。</exception>
            public bool HasFlag(string value)
            {
                try
                {
                    // The string is parsed by the string constructor, so it accepts the same names
                    // the constructor does.
                    var v = new PropertyOcrPriorityV9(value);
                    return Value.HasFlag(v.Value);
                }
                catch
                {
                }
                // Any exception while parsing or testing is swallowed, so an unknown name yields
                // false instead of an error.
                return false;
            }
        }
        /// <summary>
        /// DocuWorks 9.0以前、DocuWorks 9.0以降に搭載されていた文字セットを内部バージョンごとに変換するクラス。
        /// </summary>
        public class PropertyCharSet
        {
            /// <summary>
            /// The default is ANSI_CHARSET. That value also remains when a constructor receives
            /// null, since Any ignores null.
            /// </summary>
            private XDW_FCS mValue = XDW_FCS.ANSI_CHARSET;
            public PropertyCharSet() { }
            public PropertyCharSet(XDW_FCS value) { mValue = value; }
            /// <summary>
            /// The string and object constructors both go through Any. They therefore accept the
            /// same input forms and throw the same DocuWorksException on a bad value.
            /// </summary>
            public PropertyCharSet(string value) { Any = value; }
            public PropertyCharSet(object value) { Any = value; }
            /// <summary>
            /// 内部バージョンに合わせたValue値。
            /// </summary>
            public XDW_FCS Value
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
            /// 英語での設定値。
            /// </summary>
            public string En
            {
                get
                {
                    // Enum.ToString gives the English member name, or just the digits when mValue
                    // matches no member.
                    return mValue.ToString();
                }
                set
                {
                    try
                    {
                        // Enum.Parse is called without ignoreCase, so names must match exactly; a
                        // numeric string such as "1" is also accepted. On any failure, including
                        // null, mValue is left unchanged and a DocuWorksException is thrown.
                        mValue = (XDW_FCS)Enum.Parse(typeof(XDW_FCS), value);
                    }
                    catch
                    {
                        throw new DocuWorksException("文字セットに使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }
            /// <summary>
            /// 日本語での設定値。
            /// </summary>
            public string Ja
            {
                get
                {
                    // The cast reinterprets the same number as XDW_FCS_JA, so the Japanese name
                    // shown is the _JA member with mValue's numeric value.
                    return ((XDW_FCS_JA)mValue).ToString();
                }
                set
                {
                    try
                    {
                        // The Japanese name is parsed against XDW_FCS_JA and then cast back to
                        // XDW_FCS by number. Only the English-typed value is stored.
                        mValue = (XDW_FCS)Enum.Parse(typeof(XDW_FCS_JA), value);
                    }
                    catch
                    {
                        throw new DocuWorksException("文字セットに使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }
            /// <summary>
            /// 英語、日本語もしくは、Value値での設定値。プログラム内から指定された値を使用する場合、このプロパティを使用すると簡単に設定できます。
            /// </summary>
            public object Any
            {
                get
                {
                    // Reading Any returns the Japanese name string, not an XDW_FCS.
                    return Ja;
                }
                set
                {
                    // A null value leaves the current character set in place.
                    if (value == null)
                    {
                        return;
                    }
                    // Exceptions other than DocuWorksException raised inside this block are
                    // re-thrown by the filtered catch as a DocuWorksException that names the
                    // value.
                    try
                    {
                        if (value is String)
                        {
                            string v = (String)value;
                            // The Japanese name is tried first. The English name is tried only
                            // when the Ja setter's exception has ErrorNo -1.
                            try
                            {
                                Ja = v;
                            }
                            catch (DocuWorksException ex) when (ex.ErrorNo == -1)
                            {
                                En = v;
                            }
                        }
                        else if (value is int)
                        {
                            int v = (int)value;
                            // No range check is made here, so an int with no matching member is
                            // stored as is.
                            mValue = (XDW_FCS)v;
                        }
                        else if (value is XDW_FCS)
                        {
                            XDW_FCS v = (XDW_FCS)value;
                            mValue = v;
                        }
                        else if (value is XDW_FCS_JA)
                        {
                            XDW_FCS_JA v = (XDW_FCS_JA)value;
                            // XDW_FCS_JA converts to XDW_FCS by numeric value.
                            mValue = (XDW_FCS)v;
                        }
                        else if (value is PropertyCharSet)
                        {
                            PropertyCharSet v = (PropertyCharSet)value;
                            // Copies the other instance's value; the two objects do not share
                            // state afterwards.
                            mValue = v.Value;
                        }
                        else
                        {
                            // Unsupported input types end here and come out of the catch below as
                            // a DocuWorksException.
                            throw new Exception();
                        }
                    }
                    catch (Exception ex)  when ( !(ex is DocuWorksException) )
                    {
                        // The message quotes value through string.Format, which shows its ToString
                        // form.
                        throw new DocuWorksException(string.Format("文字セットに使用できない値が指定されています。指定された値 [{0}]", value));
                    }
                }
            }

            /// <summary>
            /// 設定された Value 値が、PropertyCharSet 型で定義されているかを検査します。
            /// </summary>
            /// <returns>定義されていれば true、されていなければ false。</returns>
            public bool IsDefined()
            {
                // False when mValue holds a number with no named XDW_FCS member, for example after
                // Any was given an unmatched int.
                return Enum.IsDefined(typeof(XDW_FCS), mValue);
            }
            /// <summary>
            /// 特定の Value 値が、PropertyCharSet 型で定義されているかを検査します。
            /// </summary>
            /// <returns>定義されていれば true、されていなければ false。</returns>
            public bool IsDefined(XDW_FCS value)
            {
                return Enum.IsDefined(typeof(XDW_FCS), value);
            }
            /// <summary>
            /// 特定の Value 値が、PropertyCharSet 型で定義されているかを検査します。
            /// </summary>
            /// <returns>定義されていれば true、されていなければ false。</returns>
            public bool IsDefined(XDW_FCS_JA value)
            {
                // The _JA value is cast to XDW_FCS by number first, so this tests the English enum
                // for that number.
                return Enum.IsDefined(typeof(XDW_FCS), (XDW_FCS)value);
            }
            /// <summary>
            /// 特定の Value 値、もしくは、En 値が、PropertyCharSet 型で定義されているかを検査します。
            /// </summary>
            /// <returns>定義されていれば true、されていなければ false。</returns>
            public bool IsDefined(int value)
            {
                // True only when some XDW_FCS member has exactly this numeric value.
                return Enum.IsDefined(typeof(XDW_FCS), value);
            }
            /// <summary>
            /// 特定の Value 値、もしくは、En 値が、PropertyCharSet 型で定義されているかを検査します。
            /// </summary>
            /// <returns>定義されていれば true、されていなければ false。</returns>
            public bool IsDefined(string value)
            {
                // Member names are matched exactly and case-sensitively in either language.
                // Numeric strings return false here, even though the En setter can parse them.
                return Enum.IsDefined(typeof(XDW_FCS), value) || Enum.IsDefined(typeof(XDW_FCS_JA), value);
            }
            /// <summary>
            /// このインスタンスの値フィールドに特定のフラグが設定されているかどうかを判断します。
            /// </summary>
            /// <returns>
            ///  <paramref name="flag"/>のビット フィールドが、このインスタンス値に設定されている場合はtrue。それ以外の場合はfalseになります。
            /// </returns>
            /// <param name="flag">検査する列挙型フラグ。</param>
            /// <exception cref="System.ArgumentException">flag'および'このインスタンスが、異なる列挙型を持つ列挙型です。</exception>
            public bool HasFlag(XDW_FCS value)
            {
                // True when every bit of the argument is set in Value, so an argument of 0 is true
                // for any Value.
                return Value.HasFlag(value);
            }
            /// <summary>
            /// このインスタンスの値フィールドに特定のフラグが設定されているかどうかを判断します。
            /// </summary>
            /// <returns>
            ///  <paramref name="flag"/>のビット フィールドが、このインスタンス値に設定されている場合はtrue。それ以外の場合はfalseになります。
            /// </returns>
            /// <param name="flag">検査する列挙型フラグ。</param>
            /// <exception cref="System.ArgumentException">flag'および'このインスタンスが、異なる列挙型を持つ列挙型です。</exception>
            public bool HasFlag(XDW_FCS_JA value)
            {
                // The Japanese member is converted to XDW_FCS by number, so that HasFlag compares
                // two values of the same enum type.
                return Value.HasFlag((XDW_FCS)value);
            }

            /// <summary>
            /// このインスタンスの値フィールドに特定のフラグが設定されているかどうかを判断します。
            /// </summary>
            /// <returns>
            ///  <paramref name="flag"/>のビット フィールドが、このインスタンス値に設定されている場合はtrue。それ以外の場合はfalseになります。
            /// </returns>
            /// <param name="flag">検査する列挙型フラグ。</param>
            /// <exception cref="System.ArgumentException">flag'および'このインスタンスが、異なる列挙型を持つ列挙型です。</exception>
            public bool HasFlag(int value)
            {
                // The int is cast to XDW_FCS before the bit test.
                return Value.HasFlag((XDW_FCS)value);
            }
            /// <summary>
            /// このインスタンスの値フィールドに特定のフラグが設定されているかどうかを判断します。
            /// </summary>
            /// <returns>
            ///  <paramref name="flag"/>のビット フィールドが、このインスタンス値に設定されている場合はtrue。それ以外の場合はfalseになります。
            /// </returns>
            /// <param name="flag">検査する列挙型フラグ。</param>
            /// <exception cref="System.ArgumentException">flag'および'このインスタンスが、異なる列挙型を持つ列挙型です。</exception>
            public bool HasFlag(string value)
            {
                try
                {
                    // A null string reaches the string constructor, and Any ignores it. The
                    // temporary instance therefore keeps ANSI_CHARSET, and the result is
                    // HasFlag(ANSI_CHARSET), not false.
                    var v = new PropertyCharSet(value);
                    return Value.HasFlag(v.Value);
                }
                catch
                {
                }
                // Any conversion error is swallowed here, so an unknown name returns false.
                return false;
            }
        }
        /// <summary>
        /// DocuWorks 9.0以前、DocuWorks 9.0以降に搭載されていたメニューなどの変換状況に渡される第1パラメータを内部バージョンごとに変換するクラス。
        /// </summary>
        public class PropertyCreationPhase
        {
            /// <summary>
            /// Starts at the number 0, whether or not XDW_CRTP names that value. IsDefined()
            /// reports which is the case.
            /// </summary>
            private XDW_CRTP mValue = (XDW_CRTP)0;
            public PropertyCreationPhase() { }
            public PropertyCreationPhase(XDW_CRTP value) { mValue = value; }
            /// <summary>
            /// The string and object constructors share Any's parsing. Invalid input therefore
            /// throws from the constructor, and null leaves the value at 0.
            /// </summary>
            public PropertyCreationPhase(string value) { Any = value; }
            public PropertyCreationPhase(object value) { Any = value; }
            /// <summary>
            /// 内部バージョンに合わせたValue値。
            /// </summary>
            public XDW_CRTP Value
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
            /// 英語での設定値。
            /// </summary>
            public string En
            {
                get
                {
                    // Returns the English member name, or the digits if mValue matches no member.
                    return mValue.ToString();
                }
                set
                {
                    try
                    {
                        // Case-sensitive parse against the English names; numeric strings are
                        // accepted as well. On failure, mValue stays as it was and a
                        // DocuWorksException reports the rejected text.
                        mValue = (XDW_CRTP)Enum.Parse(typeof(XDW_CRTP), value);
                    }
                    catch
                    {
                        throw new DocuWorksException("変換状況に使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }
            /// <summary>
            /// 日本語での設定値。
            /// </summary>
            public string Ja
            {
                get
                {
                    // The number in mValue is reinterpreted as XDW_CRTP_JA to obtain the Japanese
                    // member name.
                    return ((XDW_CRTP_JA)mValue).ToString();
                }
                set
                {
                    try
                    {
                        // The Japanese name is parsed, then stored by numeric cast into the
                        // English-typed field.
                        mValue = (XDW_CRTP)Enum.Parse(typeof(XDW_CRTP_JA), value);
                    }
                    catch
                    {
                        throw new DocuWorksException("変換状況に使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }
            /// <summary>
            /// 英語、日本語もしくは、Value値での設定値。プログラム内から指定された値を使用する場合、このプロパティを使用すると簡単に設定できます。
            /// </summary>
            public object Any
            {
                get
                {
                    // Reading Any returns the Japanese name string.
                    return Ja;
                }
                set
                {
                    // Null is ignored, leaving the current phase.
                    if (value == null)
                    {
                        return;
                    }
                    try
                    {
                        if (value is string)
                        {
                            string v = (string)value;
                            // Japanese first. The fallback to the English setter happens only for
                            // a DocuWorksException whose ErrorNo is -1; any other
                            // DocuWorksException propagates to the caller.
                            try
                            {
                                Ja = v;
                            }
                            catch (DocuWorksException ex) when (ex.ErrorNo == -1)
                            {
                                En = v;
                            }
                        }
                        else if (value is int)
                        {
                            int v = (int)value;
                            // The int is stored unchecked, so it may be a number with no XDW_CRTP
                            // name.
                            mValue = (XDW_CRTP)v;
                        }
                        else if (value is XDW_CRTP)
                        {
                            XDW_CRTP v = (XDW_CRTP)value;
                            mValue = v;
                        }
                        else if (value is XDW_CRTP_JA)
                        {
                            XDW_CRTP_JA v = (XDW_CRTP_JA)value;
                            // The Japanese member maps to the English member with the same number.
                            mValue = (XDW_CRTP)v;
                        }
                        else if (value is PropertyCreationPhase)
                        {
                            PropertyCreationPhase v = (PropertyCreationPhase)value;
                            // Only the numeric value is copied from the other instance.
                            mValue = v.Value;
                        }
                        else
                        {
                            // Other types fall through to this throw and are reported by the catch
                            // below as an unusable value.
                            throw new Exception();
                        }
                    }
                    catch (Exception ex)  when ( !(ex is DocuWorksException) )
                    {
                        // The message quotes the original argument, not a converted form.
                        throw new DocuWorksException(string.Format("変換状況に使用できない値が指定されています。指定された値 [{0}]", value));
                    }
                }
            }

            /// <summary>
            /// 設定された Value 値が、PropertyCreationPhase 型で定義されているかを検査します。
            /// </summary>
            /// <returns>定義されていれば true、されていなければ false。</returns>
            public bool IsDefined()
            {
                // True only when mValue equals a named XDW_CRTP member.
                return Enum.IsDefined(typeof(XDW_CRTP), mValue);
            }
            /// <summary>
            /// 特定の Value 値が、PropertyCreationPhase 型で定義されているかを検査します。
            /// </summary>
            /// <returns>定義されていれば true、されていなければ false。</returns>
            public bool IsDefined(XDW_CRTP value)
            {
                return Enum.IsDefined(typeof(XDW_CRTP), value);
            }
            /// <summary>
            /// 特定の Value 値が、PropertyCreationPhase 型で定義されているかを検査します。
            /// </summary>
            /// <returns>定義されていれば true、されていなければ false。</returns>
            public bool IsDefined(XDW_CRTP_JA value)
            {
                // Casts the Japanese member by number and checks that number against XDW_CRTP.
                return Enum.IsDefined(typeof(XDW_CRTP), (XDW_CRTP)value);
            }
            /// <summary>
            /// 特定の Value 値、もしくは、Ja 値が、PropertyCreationPhase 型で定義されているかを検査します。
            /// </summary>
            /// <returns>定義されていれば true、されていなければ false。</returns>
            public bool IsDefined(int value)
            {
                // Checks the number against XDW_CRTP members; out-of-range numbers give false.
                return Enum.IsDefined(typeof(XDW_CRTP), value);
            }
            /// <summary>
            /// 特定の Value 値、もしくは、En 値が、PropertyCreationPhase 型で定義されているかを検査します。
            /// </summary>
            /// <returns>定義されていれば true、されていなければ false。</returns>
            public bool IsDefined(string value)
            {
                // Exact, case-sensitive name match in English or Japanese; numeric strings give
                // false.
                return Enum.IsDefined(typeof(XDW_CRTP), value) || Enum.IsDefined(typeof(XDW_CRTP_JA), value);
            }
            /// <summary>
            /// このインスタンスの値フィールドに特定のフラグが設定されているかどうかを判断します。
            /// </summary>
            /// <returns>
            ///  <paramref name="flag"/>のビット フィールドが、このインスタンス値に設定されている場合はtrue。それ以外の場合はfalseになります。
            /// </returns>
            /// <param name="flag">検査する列挙型フラグ。</param>
            /// <exception cref="System.ArgumentException">flag'および'このインスタンスが、異なる列挙型を持つ列挙型です。</exception>
            public bool HasFlag(XDW_CRTP value)
            {
                // True when all bits of the argument are present in Value; an argument of 0 gives
                // true.
                return Value.HasFlag(value);
            }
            /// <summary>
            /// このインスタンスの値フィールドに特定のフラグが設定されているかどうかを判断します。
            /// </summary>
            /// <returns>
            ///  <paramref name="flag"/>のビット フィールドが、このインスタンス値に設定されている場合はtrue。それ以外の場合はfalseになります。
            /// </returns>
            /// <param name="flag">検査する列挙型フラグ。</param>
            /// <exception cref="System.ArgumentException">flag'および'このインスタンスが、異なる列挙型を持つ列挙型です。</exception>
            public bool HasFlag(XDW_CRTP_JA value)
            {
                // The Japanese member is cast to XDW_CRTP so that both HasFlag operands share one
                // enum type.
                return Value.HasFlag((XDW_CRTP)value);
            }

            /// <summary>
            /// このインスタンスの値フィールドに特定のフラグが設定されているかどうかを判断します。
            /// </summary>
            /// <returns>
            ///  <paramref name="flag"/>のビット フィールドが、このインスタンス値に設定されている場合はtrue。それ以外の場合はfalseになります。
            /// </returns>
            /// <param name="flag">検査する列挙型フラグ。</param>
            /// <exception cref="System.ArgumentException">flag'および'このインスタンスが、異なる列挙型を持つ列挙型です。</exception>
            public bool HasFlag(int value)
            {
                // The int is cast to XDW_CRTP before the bit test.
                return Value.HasFlag((XDW_CRTP)value);
            }
            /// <summary>
            /// このインスタンスの値フィールドに特定のフラグが設定されているかどうかを判断します。
            /// </summary>
            /// <returns>
            ///  <paramref name="flag"/>のビット フィールドが、このインスタンス値に設定されている場合はtrue。それ以外の場合はfalseになります。
            /// </returns>
            /// <param name="flag">検査する列挙型フラグ。</param>
            /// <exception cref="System.ArgumentException">flag'および'このインスタンスが、異なる列挙型を持つ列挙型です。</exception>
            public bool HasFlag(string value)
            {
                try
                {
                    // A null string leaves the temporary instance at 0, and HasFlag(0) is true. A
                    // name that fails to parse makes the constructor throw, and the catch turns
                    // that into false.
                    var v = new PropertyCreationPhase(value);
                    return Value.HasFlag(v.Value);
                }
                catch
                {
                }
                // Reached only when parsing or the bit test threw.
                return false;
            }
        }

        /// <summary>
        /// DocuWorks ビューア XDWオブジェクトの操作を行う DocuWorks ビューア XDWオブジェクト の継承対象を内部バージョンごとに変換するクラス。
        /// </summary>
        public class PropertySuccession
        {
            /// <summary>
            /// Lower-case aliases used when a '|'-separated token is not an exact enum name. Tokens
            /// are lower-cased before lookup, so a token such as "User" that no enum accepts
            /// becomes "user" and maps to USER_DEF. The table is static and read-only, shared by
            /// every instance.
            /// </summary>
            private static readonly Dictionary<string, XDW_SUCCESSION> mSuccessionDictionaries = new Dictionary<string, XDW_SUCCESSION>() {
                { "annotation", XDW_SUCCESSION.ANNOTATION },
                { "summaryinfo", XDW_SUCCESSION.SUMMARY_INFO },
                { "summary", XDW_SUCCESSION.SUMMARY_INFO },
                { "userdef", XDW_SUCCESSION.USER_DEF },
                { "user", XDW_SUCCESSION.USER_DEF },
            };

            /// <summary>
            /// Starts at 0, meaning no succession targets are set.
            /// </summary>
            private XDW_SUCCESSION mValue = (XDW_SUCCESSION)0;
            public PropertySuccession() { }
            public PropertySuccession(XDW_SUCCESSION value) { mValue = value; }
            public PropertySuccession(string value) { Any = value; }
            public PropertySuccession(object value) { Any = value; }
            /// <summary>
            /// 内部バージョンに合わせたValue値。
            /// </summary>
            public XDW_SUCCESSION Value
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
            /// 英語での設定値。"|"区切りで複数の対象を設定できます。
            /// </summary>
            public string En
            {
                get
                {
                    // Collects every English member whose bits are all present in mValue, then
                    // joins their names with '|'. For example, ANNOTATION|USER_DEF yields both
                    // names. If mValue is 0 and no member has value 0, the result is an empty
                    // string.
                    var tempStrList = new List<string>();
                    foreach (XDW_SUCCESSION v in Enum.GetValues(typeof(XDW_SUCCESSION)))
                    {
                        if (mValue.HasFlag(v))
                        {
                            tempStrList.Add(v.ToString());
                        }
                    }
                    return string.Join("|", tempStrList.ToArray());
                }
                set
                {
                    // Null, empty or whitespace-only input is ignored and mValue is unchanged, so
                    // this setter cannot clear the targets. Assigning Value, or Any with the int
                    // 0, does that.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }
                    // Flags are accumulated in a local. A failure part-way through therefore never
                    // leaves a half-built value in mValue.
                    XDW_SUCCESSION v = (XDW_SUCCESSION)0;
                    try
                    {
                        // Each '|'-separated token contributes its bits through OR, so repeated
                        // tokens such as "ANNOTATION|ANNOTATION" are harmless.
                        foreach (string s in value.Split('|'))
                        {
                            try
                            {
                                // Exact-case English name first; Enum.Parse also accepts a numeric
                                // token such as "1".
                                v |= (XDW_SUCCESSION)Enum.Parse(typeof(XDW_SUCCESSION), s);
                            }
                            catch
                            {
                                // If the name parse fails, the token is lower-cased and looked up
                                // among the aliases. A token that is not in the table throws
                                // KeyNotFoundException, which the outer catch handles.
                                v |= mSuccessionDictionaries[s.ToLower()];
                            }
                        }
                    }
                    catch
                    {
                        // One bad token rejects the whole string. For example, "ANNOTATION|bogus"
                        // throws and leaves the previous value in place.
                        throw new DocuWorksException("継承対象に使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                    // Stored only after every token converted successfully.
                    mValue = v;
                }
            }
            /// <summary>
            /// 日本語での設定値。"|"区切りで複数の対象を設定できます。
            /// </summary>
            public string Ja
            {
                get
                {
                    // Iterates the Japanese enum's members and tests each one by number against
                    // mValue, returning their names joined with '|'.
                    var tempStrList = new List<string>();
                    foreach (XDW_SUCCESSION_JA v in Enum.GetValues(typeof(XDW_SUCCESSION_JA)))
                    {
                        if (mValue.HasFlag((XDW_SUCCESSION)v))
                        {
                            tempStrList.Add(v.ToString());
                        }
                    }
                    return string.Join("|", tempStrList.ToArray());
                }
                set
                {
                    // Blank input is skipped without changing mValue, as in the English setter.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }
                    XDW_SUCCESSION v = (XDW_SUCCESSION)0;
                    try
                    {
                        foreach (string s in value.Split('|'))
                        {
                            try
                            {
                                // Japanese member names are parsed and cast to XDW_SUCCESSION by
                                // number. The fallback uses the same English alias table, so
                                // aliases such as "summary" are accepted here too.
                                v |= (XDW_SUCCESSION)Enum.Parse(typeof(XDW_SUCCESSION_JA), s);
                            }
                            catch
                            {
                                v |= mSuccessionDictionaries[s.ToLower()];
                            }
                        }
                    }
                    catch
                    {
                        throw new DocuWorksException("継承対象に使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                    mValue = v;
                }
            }
            /// <summary>
            /// 英語、日本語もしくは、Value値での設定値。"|"区切りで複数の対象を設定できます。プログラム内から指定された値を使用する場合、このプロパティを使用すると簡単に設定できます。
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
                        if (value is string)
                        {
                            string v = (string)value;
                            // Each token tries the English name, then the Japanese name, then the
                            // alias table, so one string may mix languages. Unlike En and Ja, an
                            // empty string is not skipped: its single empty token fails all three
                            // lookups and ends as a DocuWorksException.
                            XDW_SUCCESSION tmp = (XDW_SUCCESSION)0;
                            foreach (string s in v.Split('|'))
                            {
                                try
                                {
                                    tmp |= (XDW_SUCCESSION)Enum.Parse(typeof(XDW_SUCCESSION), s);
                                }
                                catch
                                {
                                    try
                                    {
                                        tmp |= (XDW_SUCCESSION)Enum.Parse(typeof(XDW_SUCCESSION_JA), s);
                                    }
                                    catch
                                    {
                                        // The last resort is the lower-cased alias lookup. A
                                        // KeyNotFoundException here is converted by the filtered
                                        // catch below.
                                        tmp |= mSuccessionDictionaries[s.ToLower()];
                                    }
                                }
                            }
                            // The combined flags replace mValue only after every token has been
                            // resolved.
                            mValue = tmp;
                        }
                        else if (value is int)
                        {
                            int v = (int)value;
                            // Any int, including combinations or undefined bits, is stored
                            // unchecked. For example, 0 clears all targets.
                            mValue = (XDW_SUCCESSION)v;
                        }
                        else if (value is XDW_SUCCESSION)
                        {
                            XDW_SUCCESSION v = (XDW_SUCCESSION)value;
                            mValue = v;
                        }
                        else if (value is XDW_SUCCESSION_JA)
                        {
                            XDW_SUCCESSION_JA v = (XDW_SUCCESSION_JA)value;
                            // Converted by number, so a combined _JA value keeps all of its bits.
                            mValue = (XDW_SUCCESSION)v;
                        }
                        else if (value is PropertySuccession)
                        {
                            PropertySuccession v = (PropertySuccession)value;
                            // Takes over the other instance's full flag set.
                            mValue = v.Value;
                        }
                        else
                        {
                            // Unsupported types end here and are re-thrown by the catch as a
                            // DocuWorksException.
                            throw new Exception();
                        }
                    }
                    catch (Exception ex)  when ( !(ex is DocuWorksException) )
                    {
                        // The message shows the argument's ToString form; for a string, that is
                        // the text as given.
                        throw new DocuWorksException(string.Format("継承対象に使用できない値が指定されています。指定された値 [{0}]", value));
                    }
                }
            }

            /// <summary>
            /// 設定された Value 値が、PropertySuccession 型で定義されているかを検査します。
            /// </summary>
            /// <returns>定義されていれば true、されていなければ false。</returns>
            public bool IsDefined()
            {
                // Enum.IsDefined does not split combinations. ANNOTATION|USER_DEF returns false
                // unless some single member has exactly that number, and 0 returns true only if a
                // member is 0.
                return Enum.IsDefined(typeof(XDW_SUCCESSION), mValue);
            }
            /// <summary>
            /// 特定の Value 値が、PropertySuccession 型で定義されているかを検査します。
            /// </summary>
            /// <returns>定義されていれば true、されていなければ false。</returns>
            public bool IsDefined(XDW_SUCCESSION value)
            {
                return Enum.IsDefined(typeof(XDW_SUCCESSION), value);
            }
            /// <summary>
            /// 特定の Value 値が、PropertySuccession 型で定義されているかを検査します。
            /// </summary>
            /// <returns>定義されていれば true、されていなければ false。</returns>
            public bool IsDefined(XDW_SUCCESSION_JA value)
            {
                // Casts by number, then applies the same whole-value test, so combinations are
                // judged as a single number.
                return Enum.IsDefined(typeof(XDW_SUCCESSION), (XDW_SUCCESSION)value);
            }
            /// <summary>
            /// 特定の Value 値が、PropertySuccession 型で定義されているかを検査します。
            /// </summary>
            /// <returns>定義されていれば true、されていなければ false。</returns>
            public bool IsDefined(int value)
            {
                // The int is tested as one value, not bit by bit.
                return Enum.IsDefined(typeof(XDW_SUCCESSION), value);
            }
            /// <summary>
            /// 特定の Value 値、もしくは、En 値が、PropertySuccession 型で定義されているかを検査します。
            /// </summary>
            /// <returns>定義されていれば true、されていなければ false。</returns>
            public bool IsDefined(string value)
            {
                // Only a single exact, case-sensitive member name in either language passes. '|'
                // combinations and aliases such as "summary" return false, even though the setters
                // accept them.
                return Enum.IsDefined(typeof(XDW_SUCCESSION), value) || Enum.IsDefined(typeof(XDW_SUCCESSION_JA), value);
            }
            /// <summary>
            /// このインスタンスの値フィールドに特定のフラグが設定されているかどうかを判断します。
            /// </summary>
            /// <returns>
            ///  <paramref name="flag"/>のビット フィールドが、このインスタンス値に設定されている場合はtrue。それ以外の場合はfalseになります。
            /// </returns>
            /// <param name="flag">検査する列挙型フラグ。</param>
            /// <exception cref="System.ArgumentException">flag'および'このインスタンスが、異なる列挙型を持つ列挙型です。</exception>
            public bool HasFlag(XDW_SUCCESSION value)
            {
                // True when all bits of the argument are set. For example, Value
                // ANNOTATION|USER_DEF with USER_DEF gives true, and an argument of 0 gives true.
                return Value.HasFlag(value);
            }
            /// <summary>
            /// このインスタンスの値フィールドに特定のフラグが設定されているかどうかを判断します。
            /// </summary>
            /// <returns>
            ///  <paramref name="flag"/>のビット フィールドが、このインスタンス値に設定されている場合はtrue。それ以外の場合はfalseになります。
            /// </returns>
            /// <param name="flag">検査する列挙型フラグ。</param>
            /// <exception cref="System.ArgumentException">flag'および'このインスタンスが、異なる列挙型を持つ列挙型です。</exception>
            public bool HasFlag(XDW_SUCCESSION_JA value)
            {
                // The Japanese flag set is converted by number and then bit-tested against Value.
                return Value.HasFlag((XDW_SUCCESSION)value);
            }

            /// <summary>
            /// このインスタンスの値フィールドに特定のフラグが設定されているかどうかを判断します。
            /// </summary>
            /// <returns>
            ///  <paramref name="flag"/>のビット フィールドが、このインスタンス値に設定されている場合はtrue。それ以外の場合はfalseになります。
            /// </returns>
            /// <param name="flag">検査する列挙型フラグ。</param>
            /// <exception cref="System.ArgumentException">flag'および'このインスタンスが、異なる列挙型を持つ列挙型です。</exception>
            public bool HasFlag(int value)
            {
                // The int is cast to XDW_SUCCESSION, so several bits can be tested together.
                return Value.HasFlag((XDW_SUCCESSION)value);
            }
            /// <summary>
            /// このインスタンスの値フィールドに特定のフラグが設定されているかどうかを判断します。
            /// </summary>
            /// <returns>
            ///  <paramref name="flag"/>のビット フィールドが、このインスタンス値に設定されている場合はtrue。それ以外の場合はfalseになります。
            /// </returns>
            /// <param name="flag">検査する列挙型フラグ。</param>
            /// <exception cref="System.ArgumentException">flag'および'このインスタンスが、異なる列挙型を持つ列挙型です。</exception>
            public bool HasFlag(string value)
            {
                try
                {
                    // The constructor goes through Any, so the string may list several targets,
                    // aliases included. For example, "annotation|user" against Value
                    // ANNOTATION|USER_DEF gives true. A null string leaves the temporary at 0,
                    // which makes the result true.
                    var v = new PropertySuccession(value);
                    return Value.HasFlag(v.Value);
                }
                catch
                {
                }
                // Reached when parsing threw. Because Any rejects an empty string, "" returns
                // false here.
                return false;
            }
        }
        /// <summary>
        /// DocuWorks ビューア XDWオブジェクトの操作を行う DocuWorks ビューア XDWオブジェクト の検索時に区別する文字種を内部バージョンごとに変換するクラス。
        /// </summary>
        public class PropertyIgnore
        {
            /// <summary>
            /// Starts at 0, meaning no character kinds are set.
            /// </summary>
            private XDW_IGNORE mValue = (XDW_IGNORE)0;
            public PropertyIgnore() { }
            public PropertyIgnore(XDW_IGNORE value) { mValue = value; }
            public PropertyIgnore(string value) { Any = value; }
            public PropertyIgnore(object value) { Any = value; }
            /// <summary>
            /// 内部バージョンに合わせたValue値。
            /// </summary>
            public XDW_IGNORE Value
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
            /// 英語での設定値。"|"区切りで複数の対象を設定できます。
            /// </summary>
            public string En
            {
                get
                {
                    // Joins with '|' the name of every English member whose bits are all present
                    // in mValue. A value of 0 with no zero-valued member gives an empty string.
                    var tempStrList = new List<string>();
                    foreach (XDW_IGNORE v in Enum.GetValues(typeof(XDW_IGNORE)))
                    {
                        if (mValue.HasFlag(v))
                        {
                            tempStrList.Add(v.ToString());
                        }
                    }
                    return string.Join("|", tempStrList.ToArray());
                }
                set
                {
                    // Blank input is ignored, so this setter never clears mValue. Use Value or Any
                    // with 0 for that.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }
                    // Accumulated locally so that a bad token cannot leave a partial set in
                    // mValue.
                    var v = (XDW_IGNORE)0;
                    try
                    {
                        foreach (string s in value.Split('|'))
                        {
                            // Each token must be an exact English name or a numeric string. There
                            // is no alias table here, so any other token fails the whole
                            // assignment.
                            v |= (XDW_IGNORE)Enum.Parse(typeof(XDW_IGNORE), s);
                        }
                    }
                    catch
                    {
                        throw new DocuWorksException("検索時に区別する文字種に使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                    // Assigned only after every token parsed.
                    mValue = v;
                }
            }
            /// <summary>
            /// 日本語での設定値。"|"区切りで複数の対象を設定できます。
            /// </summary>
            public string Ja
            {
                get
                {
                    // Lists the Japanese names of all _JA members whose numeric bits are set in
                    // mValue, separated by '|'.
                    var tempStrList = new List<string>();
                    foreach (XDW_IGNORE_JA v in Enum.GetValues(typeof(XDW_IGNORE_JA)))
                    {
                        if (mValue.HasFlag((XDW_IGNORE)v))
                        {
                            tempStrList.Add(v.ToString());
                        }
                    }
                    return string.Join("|", tempStrList.ToArray());
                }
                set
                {
                    // Blank input leaves mValue untouched.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }
                    var v = (XDW_IGNORE)0;
                    try
                    {
                        foreach (string s in value.Split('|'))
                        {
                            // Each token is parsed as a Japanese member name and ORed in by its
                            // number.
                            v |= (XDW_IGNORE)Enum.Parse(typeof(XDW_IGNORE_JA), s);
                        }
                    }
                    catch
                    {
                        throw new DocuWorksException("検索時に区別する文字種に使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                    // Reached only after every Japanese token parsed.
                    mValue = v;
                }
            }
            /// <summary>
            /// 英語、日本語もしくは、Value値での設定値。"|"区切りで複数の対象を設定できます。プログラム内から指定された値を使用する場合、このプロパティを使用すると簡単に設定できます。
            /// </summary>
            public object Any
            {
                get
                {
                    // Reading Any returns the Japanese '|'-joined names.
                    return Ja;
                }
                set
                {
                    // Null is ignored and the current set is kept.
                    if (value == null)
                    {
                        return;
                    }
                    try
                    {
                        if (value is string)
                        {
                            string v = (string)value;
                            // Per token, the English name is tried first and then the Japanese
                            // name, so a string may mix both languages. An empty string is not
                            // filtered here, so it throws.
                            XDW_IGNORE tmp = (XDW_IGNORE)0;
                            foreach (string s in v.Split('|'))
                            {
                                try
                                {
                                    tmp |= (XDW_IGNORE)Enum.Parse(typeof(XDW_IGNORE), s);
                                }
                                catch
                                {
                                    // If the Japanese parse also fails, its exception leaves the
                                    // loop and becomes a DocuWorksException, and mValue is not
                                    // changed.
                                    tmp |= (XDW_IGNORE)Enum.Parse(typeof(XDW_IGNORE_JA), s);
                                }
                            }
                            mValue = tmp;
                        }
                        else if (value is int)
                        {
                            int v = (int)value;
                            // The int is stored unchecked as a bit combination.
                            mValue = (XDW_IGNORE)v;
                        }
                        else if (value is XDW_IGNORE)
                        {
                            XDW_IGNORE v = (XDW_IGNORE)value;
                            mValue = v;
                        }
                        else if (value is XDW_IGNORE_JA)
                        {
                            XDW_IGNORE_JA v = (XDW_IGNORE_JA)value;
                            // Cast by number, so all of the _JA value's bits carry over.
                            mValue = (XDW_IGNORE)v;
                        }
                        else if (value is PropertyIgnore)
                        {
                            PropertyIgnore v = (PropertyIgnore)value;
                            // Copies the full flag set from the other instance.
                            mValue = v.Value;
                        }
                        else
                        {
                            // Other types are rejected here and re-thrown by the catch below as a
                            // DocuWorksException.
                            throw new Exception();
                        }
                    }
                    catch (Exception ex)  when ( !(ex is DocuWorksException) )
                    {
                        throw new DocuWorksException(string.Format("検索時に区別する文字種に使用できない値が指定されています。指定された値 [{0}]", value));
                    }
                }
            }

            /// <summary>
            /// 設定された Value 値が、PropertyIgnore 型で定義されているかを検査します。
            /// </summary>
            /// <returns>定義されていれば true、されていなければ false。</returns>
            public bool IsDefined()
            {
                // Tests the whole value against the member list, so a combination of several flags
                // is false unless a member has that exact number.
                return Enum.IsDefined(typeof(XDW_IGNORE), mValue);
            }
            /// <summary>
            /// 特定の Value 値が、PropertyIgnore 型で定義されているかを検査します。
            /// </summary>
            /// <returns>定義されていれば true、されていなければ false。</returns>
            public bool IsDefined(XDW_IGNORE value)
            {
                return Enum.IsDefined(typeof(XDW_IGNORE), value);
            }
            /// <summary>
            /// 特定の Value 値が、PropertyIgnore 型で定義されているかを検査します。
            /// </summary>
            /// <returns>定義されていれば true、されていなければ false。</returns>
            public bool IsDefined(XDW_IGNORE_JA value)
            {
                // The _JA value is cast by number, then tested as one whole value.
                return Enum.IsDefined(typeof(XDW_IGNORE), (XDW_IGNORE)value);
            }
            /// <summary>
            /// 特定の Value 値が、PropertyIgnore 型で定義されているかを検査します。
            /// </summary>
            /// <returns>定義されていれば true、されていなければ false。</returns>
            public bool IsDefined(int value)
            {
                // A combined int such as two flags ORed together is false unless it equals a
                // single member's number.
                return Enum.IsDefined(typeof(XDW_IGNORE), value);
            }
            /// <summary>
            /// 特定の Value 値、もしくは、En 値が、PropertyIgnore 型で定義されているかを検査します。
            /// </summary>
            /// <returns>定義されていれば true、されていなければ false。</returns>
            public bool IsDefined(string value)
            {
                // Only an exact single member name passes. '|' lists return false even though the
                // setters accept them.
                return Enum.IsDefined(typeof(XDW_IGNORE), value) || Enum.IsDefined(typeof(XDW_IGNORE_JA), value);
            }
            /// <summary>
            /// このインスタンスの値フィールドに特定のフラグが設定されているかどうかを判断します。
            /// </summary>
            /// <returns>
            ///  <paramref name="flag"/>のビット フィールドが、このインスタンス値に設定されている場合はtrue。それ以外の場合はfalseになります。
            /// </returns>
            /// <param name="flag">検査する列挙型フラグ。</param>
            /// <exception cref="System.ArgumentException">flag'および'このインスタンスが、異なる列挙型を持つ列挙型です。</exception>
            public bool HasFlag(XDW_IGNORE value)
            {
                // True when every bit of the argument is set in Value; an argument of 0 is true.
                return Value.HasFlag(value);
            }
            /// <summary>
            /// このインスタンスの値フィールドに特定のフラグが設定されているかどうかを判断します。
            /// </summary>
            /// <returns>
            ///  <paramref name="flag"/>のビット フィールドが、このインスタンス値に設定されている場合はtrue。それ以外の場合はfalseになります。
            /// </returns>
            /// <param name="flag">検査する列挙型フラグ。</param>
            /// <exception cref="System.ArgumentException">flag'および'このインスタンスが、異なる列挙型を持つ列挙型です。</exception>
            public bool HasFlag(XDW_IGNORE_JA value)
            {
                // Converts the Japanese flags by number so that HasFlag compares like types.
                return Value.HasFlag((XDW_IGNORE)value);
            }
            /// <summary>
            /// このインスタンスの値フィールドに特定のフラグが設定されているかどうかを判断します。
            /// </summary>
            /// <returns>
            ///  <paramref name="flag"/>のビット フィールドが、このインスタンス値に設定されている場合はtrue。それ以外の場合はfalseになります。
            /// </returns>
            /// <param name="flag">検査する列挙型フラグ。</param>
            /// <exception cref="System.ArgumentException">flag'および'このインスタンスが、異なる列挙型を持つ列挙型です。</exception>
            public bool HasFlag(int value)
            {
                // The int is cast to XDW_IGNORE, so several bits can be tested in one call.
                return Value.HasFlag((XDW_IGNORE)value);
            }
            /// <summary>
            /// このインスタンスの値フィールドに特定のフラグが設定されているかどうかを判断します。
            /// </summary>
            /// <returns>
            ///  <paramref name="flag"/>のビット フィールドが、このインスタンス値に設定されている場合はtrue。それ以外の場合はfalseになります。
            /// </returns>
            /// <param name="flag">検査する列挙型フラグ。</param>
            /// <exception cref="System.ArgumentException">flag'および'このインスタンスが、異なる列挙型を持つ列挙型です。</exception>
            public bool HasFlag(string value)
            {
                try
                {
                    // A null string leaves the temporary at 0, so the result is true. A token that
                    // fails to parse, or an empty string, makes the constructor throw, and the
                    // method returns false.
                    var v = new PropertyIgnore(value);
                    return Value.HasFlag(v.Value);
                }
                catch
                {
                }
                // Reached only when parsing or the bit test threw.
                return false;
            }
        }
        /// <summary>
        /// DocuWorks ビューア XDWオブジェクトの操作を行う DocuWorks ビューア XDWオブジェクト の見つかった矩形の状態を内部バージョンごとに変換するクラス。
        /// </summary>
        public partial class PropertyFoundRectStatus
        {
            /// <summary>
            /// The default status is HIT, which also stays in place when a constructor is given
            /// null.
            /// </summary>
            private XDW_FOUND_RECT_STATUS mValue = XDW_FOUND_RECT_STATUS.HIT;
            public PropertyFoundRectStatus() { }
            public PropertyFoundRectStatus(XDW_FOUND_RECT_STATUS value) { mValue = value; }
            public PropertyFoundRectStatus(string value) { Any = value; }
            public PropertyFoundRectStatus(object value) { Any = value; }
            /// <summary>
            /// 内部バージョンに合わせたValue値。
            /// </summary>
            public XDW_FOUND_RECT_STATUS Value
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
            /// 英語での設定値。
            /// </summary>
            public string En
            {
                get
                {
                    // Returns the English member name, or the digits if mValue matches no member.
                    return mValue.ToString();
                }
                set
                {
                    try
                    {
                        // Case-sensitive English parse; numeric strings are accepted too. On
                        // failure, mValue keeps its value and a DocuWorksException reports the
                        // text.
                        mValue = (XDW_FOUND_RECT_STATUS)Enum.Parse(typeof(XDW_FOUND_RECT_STATUS), value);
                    }
                    catch
                    {
                        throw new DocuWorksException("見つかった矩形の状態に使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }
            /// <summary>
            /// 日本語での設定値。
            /// </summary>
            public string Ja
            {
                get
                {
                    // Reinterprets mValue's number as the Japanese enum to obtain its name.
                    return ((XDW_FOUND_RECT_STATUS_JA)mValue).ToString();
                }
                set
                {
                    try
                    {
                        // The Japanese name is parsed and stored by numeric cast into the
                        // English-typed field.
                        mValue = (XDW_FOUND_RECT_STATUS)Enum.Parse(typeof(XDW_FOUND_RECT_STATUS_JA), value);
                    }
                    catch
                    {
                        throw new DocuWorksException("見つかった矩形の状態に使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }
            /// <summary>
            /// 英語、日本語もしくは、Value値での設定値。プログラム内から指定された値を使用する場合、このプロパティを使用すると簡単に設定できます。
            /// </summary>
            public object Any
            {
                get
                {
                    // Reading Any returns the Japanese name, not the enum.
                    return Ja;
                }
                set
                {
                    // Null leaves the current status unchanged.
                    if (value == null)
                    {
                        return;
                    }
                    try
                    {
                        if (value is string)
                        {
                            string v = (string)value;
                            try
                            {
                                // Japanese first. The English setter is tried only when the Ja
                                // setter's exception has ErrorNo -1.
                                Ja = v;
                            }
                            catch (DocuWorksException ex) when (ex.ErrorNo == -1)
                            {
                                En = v;
                            }
                        }
                        else if (value is int)
                        {
                            int v = (int)value;
                            // The int is stored unchecked; IsDefined() can confirm whether it
                            // names a status.
                            mValue = (XDW_FOUND_RECT_STATUS)v;
                        }
                        else if (value is XDW_FOUND_RECT_STATUS)
                        {
                            XDW_FOUND_RECT_STATUS v = (XDW_FOUND_RECT_STATUS)value;
                            mValue = v;
                        }
                        else if (value is XDW_FOUND_RECT_STATUS_JA)
                        {
                            XDW_FOUND_RECT_STATUS_JA v = (XDW_FOUND_RECT_STATUS_JA)value;
                            // The Japanese member maps to the English member with the same number.
                            mValue = (XDW_FOUND_RECT_STATUS)v;
                        }
                        else if (value is PropertyFoundRectStatus)
                        {
                            PropertyFoundRectStatus v = (PropertyFoundRectStatus)value;
                            // Only the value is copied from the other instance.
                            mValue = v.Value;
                        }
                        else
                        {
                            // Unsupported types land here and come out as a DocuWorksException
                            // through the catch below.
                            throw new Exception();
                        }
                    }
                    catch (Exception ex)  when ( !(ex is DocuWorksException) )
                    {
                        throw new DocuWorksException(string.Format("見つかった矩形の状態に使用できない値が指定されています。指定された値 [{0}]", value));
                    }
                }
            }

            /// <summary>
            /// 設定された Value 値が、PropertyFoundRectStatus 型で定義されているかを検査します。
            /// </summary>
            /// <returns>定義されていれば true、されていなければ false。</returns>
            public bool IsDefined()
            {
                // True only when mValue equals a named status; an unchecked int from Any may fail
                // this.
                return Enum.IsDefined(typeof(XDW_FOUND_RECT_STATUS), mValue);
            }
            /// <summary>
            /// 特定の Value 値が、PropertyFoundRectStatus 型で定義されているかを検査します。
            /// </summary>
            /// <returns>定義されていれば true、されていなければ false。</returns>
            public bool IsDefined(XDW_FOUND_RECT_STATUS value)
            {
                return Enum.IsDefined(typeof(XDW_FOUND_RECT_STATUS), value);
            }
            /// <summary>
            /// 特定の Value 値が、PropertyFoundRectStatus 型で定義されているかを検査します。
            /// </summary>
            /// <returns>定義されていれば true、されていなければ false。</returns>
            public bool IsDefined(XDW_FOUND_RECT_STATUS_JA value)
            {
                return Enum.IsDefined(typeof(XDW_FOUND_RECT_STATUS), (XDW_FOUND_RECT_STATUS)value);
            }
            /// <summary>
            /// 特定の Value 値、もしくは、Ja 値が、PropertyFoundRectStatus 型で定義されているかを検査します。
            /// </summary>
            /// <returns>定義されていれば true、されていなければ false。</returns>
            public bool IsDefined(int value)
            {
                // Compares the number against XDW_FOUND_RECT_STATUS members only.
                return Enum.IsDefined(typeof(XDW_FOUND_RECT_STATUS), value);
            }
            /// <summary>
            /// 特定の Value 値、もしくは、En 値が、PropertyFoundRectStatus 型で定義されているかを検査します。
            /// </summary>
            /// <returns>定義されていれば true、されていなければ false。</returns>
            public bool IsDefined(string value)
            {
                // Exact, case-sensitive name match in either language; numeric strings return
                // false.
                return Enum.IsDefined(typeof(XDW_FOUND_RECT_STATUS), value) || Enum.IsDefined(typeof(XDW_FOUND_RECT_STATUS_JA), value);
            }
            /// <summary>
            /// このインスタンスの値フィールドに特定のフラグが設定されているかどうかを判断します。
            /// </summary>
            /// <returns>
            ///  <paramref name="flag"/>のビット フィールドが、このインスタンス値に設定されている場合はtrue。それ以外の場合はfalseになります。
            /// </returns>
            /// <param name="flag">検査する列挙型フラグ。</param>
            /// <exception cref="System.ArgumentException">flag'および'このインスタンスが、異なる列挙型を持つ列挙型です。</exception>
            public bool HasFlag(XDW_FOUND_RECT_STATUS value)
            {
                // True when all bits of the argument are set in Value, so an argument of 0 always
                // passes.
                return Value.HasFlag(value);
            }
            /// <summary>
            /// このインスタンスの値フィールドに特定のフラグが設定されているかどうかを判断します。
            /// </summary>
            /// <returns>
            ///  <paramref name="flag"/>のビット フィールドが、このインスタンス値に設定されている場合はtrue。それ以外の場合はfalseになります。
            /// </returns>
            /// <param name="flag">検査する列挙型フラグ。</param>
            /// <exception cref="System.ArgumentException">flag'および'このインスタンスが、異なる列挙型を持つ列挙型です。</exception>
            public bool HasFlag(XDW_FOUND_RECT_STATUS_JA value)
            {
                return Value.HasFlag((XDW_FOUND_RECT_STATUS)value);
            }

            /// <summary>
            /// このインスタンスの値フィールドに特定のフラグが設定されているかどうかを判断します。
            /// </summary>
            /// <returns>
            ///  <paramref name="flag"/>のビット フィールドが、このインスタンス値に設定されている場合はtrue。それ以外の場合はfalseになります。
            /// </returns>
            /// <param name="flag">検査する列挙型フラグ。</param>
            /// <exception cref="System.ArgumentException">flag'および'このインスタンスが、異なる列挙型を持つ列挙型です。</exception>
            public bool HasFlag(int value)
            {
                // The int is cast to the status enum before the bit test. No string overload
                // exists in this class, so names must be converted by the caller first.
                return Value.HasFlag((XDW_FOUND_RECT_STATUS)value);
            }
        }
    }
}
