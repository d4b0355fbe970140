/*
 * Wraps several DocuWorks option enums in small property classes: maximum paper size, noise
 * reduction, a single OCR language, two multiple-OCR-language flag sets and OCR form. Each class
 * converts between one enum field, English member names, names from a matching Japanese _JA enum,
 * and loose object input. En and Ja read and write the field through Enum.Parse and ToString on
 * the English or Japanese enum. Any sends strings, ints, either enum or another instance of the
 * same class into the field, and wraps conversion failures in DocuWorksException. IsDefined checks
 * against the English enum's named members, and HasFlag tests bits of the current value. The
 * multiple-language classes read and write strings as '|'-separated lists whose parsed flags are
 * OR'd together.
 */
using System;
using System.Collections.Generic;
using System.Security;

namespace BelvoRo
{
    public static partial class DocuWorksAPI
    {
        #region "ドライバクラス"
        public partial class PropertyMaxPaperSize
        {
            /// <summary>
            /// Strings go to Ja first, and to En only when Ja throws a DocuWorksException whose
            /// ErrorNo is -1. Ints and both enum types are cast, and another PropertyMaxPaperSize
            /// has its Value copied. Any other type, or any non-DocuWorksException raised inside,
            /// is rethrown as a DocuWorksException quoting the value. A DocuWorksException with any
            /// other ErrorNo passes through unchanged.
            /// </summary>
            public object Any
            {
                set
                {
                    if (value == null) return; // Nullの場合、なにもしない。

                    try
                    {
                        // The int branch casts without checking that the number names a member, so
                        // an undefined number is stored as-is; IsDefined() is the way to detect it
                        // afterwards.
                        if (value is string valueString)
                        {
                            //最大定形用紙サイズが日本語の文字列ならテーブル変換
                            try
                            {
                                Ja = valueString;
                                // Returning here skips the En fallback once Ja has accepted the
                                // text.
                                return;
                            }
                            //日本語で変換できないなら英語名
                            catch (DocuWorksException ed) when (ed.ErrorNo == -1)
                            {
                                En = valueString;
                            }
                        }
                        else if (value is int)
                            mValue = (XDW_CREATE_MAX_PAPER_SIZE)(int)value; //数値ならEnum型に変換
                        else if (value is XDW_CREATE_MAX_PAPER_SIZE)
                            mValue = (XDW_CREATE_MAX_PAPER_SIZE)value;
                        else if (value is XDW_CREATE_MAX_PAPER_SIZE_JA)
                            mValue = (XDW_CREATE_MAX_PAPER_SIZE)(XDW_CREATE_MAX_PAPER_SIZE_JA)value;
                        else if(value is PropertyMaxPaperSize pm)
                            mValue = pm.Value;
                        else { throw new Exception(); }
                    }
                    catch (Exception ed) when (!(ed is DocuWorksException))
                    {
                        // The catch filter lets a DocuWorksException from Ja or En through
                        // untouched, so its own message is not replaced by this one.
                        throw new DocuWorksException($"最大定形用紙サイズに使用できない値が指定されています。指定された値 [{value}]");
                    }
                }
                // Reading gives the Japanese text, so a value written from an int or an English
                // name comes back in Japanese form.
                get { return Ja; }
            }

            /// <summary>
            /// True only when the current value equals a named member of the English enum.
            /// </summary>
            public bool IsDefined() => Enum.IsDefined(typeof(XDW_CREATE_MAX_PAPER_SIZE), mValue);
            public bool IsDefined(XDW_CREATE_MAX_PAPER_SIZE value) => Enum.IsDefined(typeof(XDW_CREATE_MAX_PAPER_SIZE), value);
            public bool IsDefined(XDW_CREATE_MAX_PAPER_SIZE_JA value) => Enum.IsDefined(typeof(XDW_CREATE_MAX_PAPER_SIZE), (XDW_CREATE_MAX_PAPER_SIZE)value);
            public bool IsDefined(int value) => Enum.IsDefined(typeof(XDW_CREATE_MAX_PAPER_SIZE), value);
            /// <summary>
            /// Matches a single member name, case-sensitively, in either enum; numeric text and
            /// other spellings give false here even if Any would accept them.
            /// </summary>
            public bool IsDefined(string value) => Enum.IsDefined(typeof(XDW_CREATE_MAX_PAPER_SIZE), value)
                    || Enum.IsDefined(typeof(XDW_CREATE_MAX_PAPER_SIZE_JA), value);
            /// <summary>
            /// Enum.HasFlag tests (Value &amp; value) == value, so passing zero always yields true.
            /// </summary>
            public bool HasFlag(XDW_CREATE_MAX_PAPER_SIZE value) => Value.HasFlag(value);
            public bool HasFlag(XDW_CREATE_MAX_PAPER_SIZE_JA value) => Value.HasFlag((XDW_CREATE_MAX_PAPER_SIZE)value);
            public bool HasFlag(int value) => Value.HasFlag((XDW_CREATE_MAX_PAPER_SIZE)value);
            /// <summary>
            /// Parses the text through a temporary instance's constructor and tests its value; any
            /// exception during parsing becomes false instead of propagating.
            /// </summary>
            public bool HasFlag(string value)
            {
                try
                {
                    return Value.HasFlag(new PropertyMaxPaperSize(value).Value);
                }
                catch { }
                return false;
            }

        }
        public class PropertyReduceNoise
        {
            /// <summary>
            /// Lower-case fallback keys shared by En and Ja; input is lower-cased before lookup, so
            /// 'Strong' resolves here when Enum.Parse rejects it.
            /// </summary>
            static readonly Dictionary<string, XDW_REDUCE_NOISE> mReduceNoiseDictionaries = new Dictionary<string, XDW_REDUCE_NOISE>
            {
                ["none"] = XDW_REDUCE_NOISE.NONE,
                ["normal"] = XDW_REDUCE_NOISE.NORMAL,
                ["weak"] = XDW_REDUCE_NOISE.WEAK,
                ["strong"] = XDW_REDUCE_NOISE.STRONG
            };
            private XDW_REDUCE_NOISE mValue;

            /// <summary>
            /// Only this constructor sets NONE explicitly.
            /// </summary>
            public PropertyReduceNoise()
            {
                mValue = XDW_REDUCE_NOISE.NONE;
            }
            public PropertyReduceNoise(XDW_REDUCE_NOISE value)
            {
                mValue = value;
            }
            /// <summary>
            /// The string and object constructors go through Any, so null or blank input leaves
            /// mValue at the enum's zero value instead of assigning NONE.
            /// </summary>
            public PropertyReduceNoise(string value)
            {
                Any = value;
            }
            public PropertyReduceNoise(object value)
            {
                Any = value;
            }
            public XDW_REDUCE_NOISE Value { get => mValue; set => mValue = value; }
            /// <summary>
            /// The getter returns the English member name, or the number as text when mValue is not
            /// a named member.
            /// </summary>
            public string En
            {
                get
                {
                    return mValue.ToString();
                }
                set
                {
                    //nullや空文字列は無視する。
                    if (string.IsNullOrWhiteSpace(value))
                        return;

                    //Enumの名称でパースしてみて、だめならDicから変換してみる。
                    try
                    {
                        // Enum.Parse here is case-sensitive and also accepts numeric text such as
                        // '2', storing that number even when no member has it.
                        mValue = (XDW_REDUCE_NOISE)Enum.Parse(typeof(XDW_REDUCE_NOISE), value);
                    }
                    catch
                    {
                        //辞書から変換してみる。
                        try
                        {
                            mValue = mReduceNoiseDictionaries[value.ToLower()]; //辞書にレッツラゴー
                        }
                        catch
                        {
                            // A dictionary miss raises KeyNotFoundException, which becomes this
                            // DocuWorksException; mValue keeps its previous value.
                            throw new DocuWorksException("ノイズ除去に使用できない値が指定されています。指定された値 [" + value + "]");
                        }
                    }
                }
            }
            public string Ja
            {
                get
                {
                    // The cast keeps the number, so the text is whichever _JA member has the same
                    // value, or the number itself when none does.
                    return ((XDW_REDUCE_NOISE_JA)mValue).ToString();
                }
                set
                {
                    //nullや空文字列は無視する。
                    if (string.IsNullOrWhiteSpace(value))
                        return;

                    //Enumの名称でパースしてみて、だめならDicから変換してみる。
                    try
                    {
                        // Parses against the Japanese enum, then casts to the English one by
                        // number. The English dictionary is still the fallback, so Ja also accepts
                        // words such as 'weak' or 'Normal'.
                        mValue = (XDW_REDUCE_NOISE)Enum.Parse(typeof(XDW_REDUCE_NOISE_JA), value);
                    }
                    catch
                    {
                        //辞書から変換してみる。
                        try
                        {
                            mValue = mReduceNoiseDictionaries[value.ToLower()]; //辞書にレッツラゴー
                        }
                        catch
                        {
                            throw new DocuWorksException("ノイズ除去に使用できない値が指定されています。指定された値 [" + value + "]");
                        }
                    }
                }
            }
            /// <summary>
            /// Dispatches by input type in the same way as PropertyMaxPaperSize.Any.
            /// </summary>
            public object Any
            {
                set
                {
                    if (value == null) return; // Nullの場合、なにもしない。
                    try
                    {
                        if (value is string valueString)
                        {
                            //ノイズ除去方向が日本語の文字列ならテーブル変換
                            try
                            {
                                // Dictionary words already succeed inside Ja, so En runs only when
                                // Ja throws a DocuWorksException whose ErrorNo is -1.
                                Ja = valueString;
                                return;
                            }
                            //日本語で変換できないなら英語名
                            catch (DocuWorksException ed) when (ed.ErrorNo == -1)
                            {
                                En = valueString;
                            }
                        }
                        else if (value is int)
                            mValue = (XDW_REDUCE_NOISE)(int)value; //数値ならEnum型に変換
                        else if (value is XDW_REDUCE_NOISE)
                            mValue = (XDW_REDUCE_NOISE)value;
                        else if (value is XDW_REDUCE_NOISE_JA)
                            mValue = (XDW_REDUCE_NOISE)(XDW_REDUCE_NOISE_JA)value;
                        else if(value is PropertyReduceNoise pm)
                            mValue = pm.Value;
                        else { throw new Exception(); }
                    }
                    catch (Exception ed) when (!(ed is DocuWorksException))
                    {
                        throw new DocuWorksException($"ノイズ除去に使用できない値が指定されています。指定された値 [{value}]");
                    }
                }
                get { return Ja; }
            }
            /// <summary>
            /// Compares against the English enum's named members; an int passed through Any is
            /// stored unchecked, so this can be false after a successful assignment.
            /// </summary>
            public bool IsDefined() => Enum.IsDefined(typeof(XDW_REDUCE_NOISE), mValue);
            public bool IsDefined(XDW_REDUCE_NOISE value) => Enum.IsDefined(typeof(XDW_REDUCE_NOISE), value);
            public bool IsDefined(XDW_REDUCE_NOISE_JA value) => Enum.IsDefined(typeof(XDW_REDUCE_NOISE), (XDW_REDUCE_NOISE)value);
            public bool IsDefined(int value) => Enum.IsDefined(typeof(XDW_REDUCE_NOISE), value);
            /// <summary>
            /// Accepts only an exact member name from either enum; lower-case dictionary words that
            /// En and Ja accept give false here.
            /// </summary>
            public bool IsDefined(string value) => Enum.IsDefined(typeof(XDW_REDUCE_NOISE), value)
                    || Enum.IsDefined(typeof(XDW_REDUCE_NOISE_JA), value);
            public bool HasFlag(XDW_REDUCE_NOISE value) => Value.HasFlag(value);
            public bool HasFlag(XDW_REDUCE_NOISE_JA value) => Value.HasFlag((XDW_REDUCE_NOISE)value);
            public bool HasFlag(int value) => Value.HasFlag((XDW_REDUCE_NOISE)value);
            /// <summary>
            /// Blank text never throws: the temporary instance keeps the zero value, and HasFlag of
            /// zero is true. Text that no parse accepts gives false.
            /// </summary>
            public bool HasFlag(string value)
            {
                try
                {
                    return Value.HasFlag(new PropertyReduceNoise(value).Value);
                }
                catch { }
                return false;
            }
        }

        public class PropertyOcrLanguage
        {
            private XDW_OCR_LANGUAGE mValue;
            /// <summary>
            /// JAPANESE is assigned only by this constructor.
            /// </summary>
            public PropertyOcrLanguage()
            {
                mValue = XDW_OCR_LANGUAGE.JAPANESE;
            }
            public PropertyOcrLanguage(XDW_OCR_LANGUAGE value)
            {
                mValue = value;
            }
            /// <summary>
            /// The string and object constructors assign through Any, so a null argument leaves
            /// mValue at the enum's zero value rather than JAPANESE.
            /// </summary>
            public PropertyOcrLanguage(string value)
            {
                Any = value;
            }
            public PropertyOcrLanguage(object value)
            {
                Any = value;
            }
            public XDW_OCR_LANGUAGE Value { get => mValue; set => mValue = value; }
            public string En
            {
                get
                {
                    return mValue.ToString();
                }
                // Unlike the noise property, there is no blank check and no dictionary. Null or
                // whitespace makes Enum.Parse throw, which surfaces as DocuWorksException, and
                // only exact member names or numeric text are accepted.
                set
                {
                    //Enumの名称でパース
                    try
                    {
                        mValue = (XDW_OCR_LANGUAGE)Enum.Parse(typeof(XDW_OCR_LANGUAGE), value);
                    }
                    catch
                    {
                        throw new DocuWorksException("OCR言語に使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }
            public string Ja
            {
                get
                {
                    return ((XDW_OCR_LANGUAGE_JA)mValue).ToString();
                }
                // Same rules as En, but parsed against the Japanese enum and cast to the English
                // one by number.
                set
                {
                    //Enumの名称でパース
                    try
                    {
                        mValue = (XDW_OCR_LANGUAGE)Enum.Parse(typeof(XDW_OCR_LANGUAGE_JA), value);
                    }
                    catch
                    {
                        throw new DocuWorksException("OCR言語に使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                }
            }
            /// <summary>
            /// Null is ignored here, so new PropertyOcrLanguage((string)null) succeeds, while
            /// assigning null to En or Ja directly throws.
            /// </summary>
            public object Any
            {
                set
                {
                    if (value == null) return; // Nullの場合、なにもしない。
                    try
                    {
                        if (value is string valueString)
                        {
                            //OCR言語が日本語の文字列ならテーブル変換
                            try
                            {
                                // A Japanese name succeeds here. An English name reaches En only
                                // if Ja's DocuWorksException carries ErrorNo -1; otherwise that
                                // exception propagates.
                                Ja = valueString;
                                return;
                            }
                            //日本語で変換できないなら英語名
                            catch (DocuWorksException ed) when (ed.ErrorNo == -1)
                            {
                                En = valueString;
                            }
                        }
                        else if (value is int)
                            mValue = (XDW_OCR_LANGUAGE)(int)value; //数値ならEnum型に変換
                        else if (value is XDW_OCR_LANGUAGE)
                            mValue = (XDW_OCR_LANGUAGE)value;
                        else if (value is XDW_OCR_LANGUAGE_JA)
                            mValue = (XDW_OCR_LANGUAGE)(XDW_OCR_LANGUAGE_JA)value;
                        else if(value is PropertyOcrLanguage pm)
                            mValue = pm.Value;
                        else { throw new Exception(); }
                    }
                    catch (Exception ed) when (!(ed is DocuWorksException))
                    {
                        throw new DocuWorksException($"OCR言語に使用できない値が指定されています。指定された値 [{value}]");
                    }
                }
                get { return Ja; }
            }
            /// <summary>
            /// True only for a single named member of the English enum.
            /// </summary>
            public bool IsDefined() => Enum.IsDefined(typeof(XDW_OCR_LANGUAGE), mValue);
            public bool IsDefined(XDW_OCR_LANGUAGE value) => Enum.IsDefined(typeof(XDW_OCR_LANGUAGE), value);
            public bool IsDefined(XDW_OCR_LANGUAGE_JA value) => Enum.IsDefined(typeof(XDW_OCR_LANGUAGE), (XDW_OCR_LANGUAGE)value);
            public bool IsDefined(int value) => Enum.IsDefined(typeof(XDW_OCR_LANGUAGE), value);
            public bool IsDefined(string value) => Enum.IsDefined(typeof(XDW_OCR_LANGUAGE), value)
                    || Enum.IsDefined(typeof(XDW_OCR_LANGUAGE_JA), value);
            public bool HasFlag(XDW_OCR_LANGUAGE value) => Value.HasFlag(value);
            public bool HasFlag(XDW_OCR_LANGUAGE_JA value) => Value.HasFlag((XDW_OCR_LANGUAGE)value);
            public bool HasFlag(int value) => Value.HasFlag((XDW_OCR_LANGUAGE)value);
            /// <summary>
            /// Blank or unknown text throws inside the temporary constructor, so it yields false
            /// here.
            /// </summary>
            public bool HasFlag(string value)
            {
                try
                {
                    return Value.HasFlag(new PropertyOcrLanguage(value).Value);
                }
                catch { }
                return false;
            }
        }

        public class PropertyOcrMultipleLanguages
        {
            /// <summary>
            /// Holds a combination of flags; zero means no flag is set.
            /// </summary>
            private XDW_OCR_MULTIPLE_LANGUAGES mValue;
            public PropertyOcrMultipleLanguages()
            {
                mValue = (XDW_OCR_MULTIPLE_LANGUAGES)0;
            }
            public PropertyOcrMultipleLanguages(XDW_OCR_MULTIPLE_LANGUAGES value)
            {
                mValue = value;
            }
            public PropertyOcrMultipleLanguages(string value)
            {
                Any = value;
            }
            public PropertyOcrMultipleLanguages(object value)
            {
                Any = value;
            }
            public XDW_OCR_MULTIPLE_LANGUAGES Value { get => mValue; set => mValue = value; }
            public string En
            {
                get
                {
                    // Lists each constant whose bits are all present in mValue, in Enum.GetValues
                    // order (ascending value), joined with '|'. With constants 1, 2 and 4 and
                    // mValue 5, it lists the names for 1 and 4. A zero-valued constant, if the
                    // enum has one, is always listed, and a composite constant is listed next to
                    // its parts.
                    var list = new List<string>();
                    foreach (var constant in Enum.GetValues(typeof(XDW_OCR_MULTIPLE_LANGUAGES)))
                        if (mValue.HasFlag((XDW_OCR_MULTIPLE_LANGUAGES)constant))
                            list.Add(constant.ToString());
                    return String.Join("|", list.ToArray());
                }
                set
                {
                    //nullや空文字列は無視する。
                    if (string.IsNullOrWhiteSpace(value))
                        return;
                    //フラグのORを取って値を作る。
                    var item = (XDW_OCR_MULTIPLE_LANGUAGES)0;
                    // The result is built in a local and stored only after every segment parses,
                    // so one bad segment leaves mValue untouched. An empty segment, as in 'A||B',
                    // makes Enum.Parse throw and rejects the whole text.
                    try
                    {
                        foreach (var v in value.Split('|'))
                            item = item | (XDW_OCR_MULTIPLE_LANGUAGES)Enum.Parse(typeof(XDW_OCR_MULTIPLE_LANGUAGES), v);
                    }
                    catch
                    {
                        throw new DocuWorksException("OCR言語複数指定に使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                    mValue = item;
                }
            }
            public string Ja
            {
                get
                {
                    // Walks the Japanese enum's constants and tests each by number against the
                    // English-typed value, so the output uses Japanese names.
                    var list = new List<string>();
                    foreach (var constant in Enum.GetValues(typeof(XDW_OCR_MULTIPLE_LANGUAGES_JA)))
                        if (mValue.HasFlag((XDW_OCR_MULTIPLE_LANGUAGES)constant))
                            list.Add(constant.ToString());
                    return String.Join("|", list.ToArray());
                }
                set
                {
                    //nullや空文字列は無視する。
                    if (string.IsNullOrWhiteSpace(value))
                        return;
                    //フラグのORを取って値を作る。
                    var item = (XDW_OCR_MULTIPLE_LANGUAGES)0;
                    try
                    {
                        // Every segment must be a Japanese name; mixing in English names fails
                        // here, though Any allows it.
                        foreach (var v in value.Split('|'))
                            item = item | (XDW_OCR_MULTIPLE_LANGUAGES)Enum.Parse(typeof(XDW_OCR_MULTIPLE_LANGUAGES_JA), v);
                    }
                    catch
                    {
                        throw new DocuWorksException("OCR言語複数指定に使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                    mValue = item;
                }
            }
            /// <summary>
            /// Strings bypass En and Ja. Each '|' segment is tried as an English name and, if that
            /// throws, as a Japanese name, so one string may mix both. There is no blank check, so
            /// an empty string fails both parses and throws, whereas the En and Ja setters ignore
            /// it.
            /// </summary>
            public object Any
            {
                set
                {
                    if (value == null) return; // Nullの場合、なにもしない。
                    try
                    {
                        if (value is string valueString)
                        {
                            //フラグのORを取って値を作る。
                            var item = (XDW_OCR_MULTIPLE_LANGUAGES)0;
                            foreach (var v in valueString.Split('|'))
                            {
                                try
                                {
                                    item = item | (XDW_OCR_MULTIPLE_LANGUAGES)Enum.Parse(typeof(XDW_OCR_MULTIPLE_LANGUAGES), v);
                                }
                                catch
                                {
                                    // An exception from this second parse is not caught locally;
                                    // it reaches the outer catch and becomes a DocuWorksException,
                                    // with mValue unchanged.
                                    item = item | (XDW_OCR_MULTIPLE_LANGUAGES)Enum.Parse(typeof(XDW_OCR_MULTIPLE_LANGUAGES_JA), v);
                                }
                            }
                            // Assigned only after all segments parsed, so a failure partway leaves
                            // the previous flags in place.
                            mValue = item;
                        }
                        else if (value is int)
                            mValue = (XDW_OCR_MULTIPLE_LANGUAGES)(int)value; //数値ならEnum型に変換
                        else if (value is XDW_OCR_MULTIPLE_LANGUAGES)
                            mValue = (XDW_OCR_MULTIPLE_LANGUAGES)value;
                        else if (value is XDW_OCR_MULTIPLE_LANGUAGES_JA)
                            mValue = (XDW_OCR_MULTIPLE_LANGUAGES)(XDW_OCR_MULTIPLE_LANGUAGES_JA)value;
                        else if (value is PropertyOcrMultipleLanguages pm)
                            mValue = pm.Value;
                        else { throw new Exception(); }
                    }
                    catch (Exception ed) when (!(ed is DocuWorksException))
                    {
                        throw new DocuWorksException($"OCR言語複数指定に使用できない値が指定されています。指定された値 [{value}]");
                    }
                }
                get { return Ja; }
            }
            /// <summary>
            /// Enum.IsDefined matches single named constants only, so two separate bits OR'd
            /// together give false unless some constant equals exactly that combination.
            /// </summary>
            public bool IsDefined() => Enum.IsDefined(typeof(XDW_OCR_MULTIPLE_LANGUAGES), mValue);
            public bool IsDefined(XDW_OCR_MULTIPLE_LANGUAGES value) => Enum.IsDefined(typeof(XDW_OCR_MULTIPLE_LANGUAGES), value);
            public bool IsDefined(XDW_OCR_MULTIPLE_LANGUAGES_JA value) => Enum.IsDefined(typeof(XDW_OCR_MULTIPLE_LANGUAGES), (XDW_OCR_MULTIPLE_LANGUAGES)value);
            public bool IsDefined(int value) => Enum.IsDefined(typeof(XDW_OCR_MULTIPLE_LANGUAGES), value);
            /// <summary>
            /// A '|'-joined list is not one name, so it gives false here even when each part is
            /// valid.
            /// </summary>
            public bool IsDefined(string value) => Enum.IsDefined(typeof(XDW_OCR_MULTIPLE_LANGUAGES), value)
                    || Enum.IsDefined(typeof(XDW_OCR_MULTIPLE_LANGUAGES_JA), value);
            public bool HasFlag(XDW_OCR_MULTIPLE_LANGUAGES value) => Value.HasFlag(value);
            public bool HasFlag(XDW_OCR_MULTIPLE_LANGUAGES_JA value) => Value.HasFlag((XDW_OCR_MULTIPLE_LANGUAGES)value);
            public bool HasFlag(int value) => Value.HasFlag((XDW_OCR_MULTIPLE_LANGUAGES)value);
            /// <summary>
            /// True when every flag in the parsed text is set in Value: with A and B set, 'A' gives
            /// true and 'A|C' gives false. Empty text throws in the constructor and gives false.
            /// </summary>
            public bool HasFlag(string value)
            {
                try
                {
                    return Value.HasFlag(new PropertyOcrMultipleLanguages(value).Value);
                }
                catch { }
                return false;
            }
        }

        /// <summary>
        /// Follows the same rules as PropertyOcrMultipleLanguages, applied to the V9 flag enum and
        /// its Japanese counterpart.
        /// </summary>
        public class PropertyOcrMultipleLanguagesV9
        {
            private XDW_OCR_MULTIPLE_LANGUAGES_V9 mValue;
            public PropertyOcrMultipleLanguagesV9()
            {
                // Starts with no flag set.
                mValue = (XDW_OCR_MULTIPLE_LANGUAGES_V9)0;
            }
            public PropertyOcrMultipleLanguagesV9(XDW_OCR_MULTIPLE_LANGUAGES_V9 value)
            {
                mValue = value;
            }
            /// <summary>
            /// Goes through Any, so null leaves the zero value and an empty string throws
            /// DocuWorksException.
            /// </summary>
            public PropertyOcrMultipleLanguagesV9(string value)
            {
                Any = value;
            }
            public PropertyOcrMultipleLanguagesV9(object value)
            {
                Any = value;
            }
            public XDW_OCR_MULTIPLE_LANGUAGES_V9 Value { get => mValue; set => mValue = value; }
            public string En
            {
                get
                {
                    var list = new List<string>();
                    // Lists set constants in ascending value order, joined with '|'; a zero
                    // constant, if defined, always appears.
                    foreach (var constant in Enum.GetValues(typeof(XDW_OCR_MULTIPLE_LANGUAGES_V9)))
                        if (mValue.HasFlag((XDW_OCR_MULTIPLE_LANGUAGES_V9)constant))
                            list.Add(constant.ToString());
                    return String.Join("|", list.ToArray());
                }
                set
                {
                    //nullや空文字列は無視する。
                    if (string.IsNullOrWhiteSpace(value))
                        return;
                    //フラグのORを取って値を作る。
                    var item = (XDW_OCR_MULTIPLE_LANGUAGES_V9)0;
                    try
                    {
                        // The parsed flags are stored only after the whole loop succeeds, so a
                        // rejected segment leaves mValue as it was.
                        foreach (var v in value.Split('|'))
                            item = item | (XDW_OCR_MULTIPLE_LANGUAGES_V9)Enum.Parse(typeof(XDW_OCR_MULTIPLE_LANGUAGES_V9), v);
                    }
                    catch
                    {
                        throw new DocuWorksException("OCR言語複数指定に使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                    mValue = item;
                }
            }
            public string Ja
            {
                get
                {
                    var list = new List<string>();
                    // Iterates Japanese constants and tests them by number against the V9 value.
                    foreach (var constant in Enum.GetValues(typeof(XDW_OCR_MULTIPLE_LANGUAGES_V9_JA)))
                        if (mValue.HasFlag((XDW_OCR_MULTIPLE_LANGUAGES_V9)constant))
                            list.Add(constant.ToString());
                    return String.Join("|", list.ToArray());
                }
                set
                {
                    //nullや空文字列は無視する。
                    if (string.IsNullOrWhiteSpace(value))
                        return;
                    //フラグのORを取って値を作る。
                    var item = (XDW_OCR_MULTIPLE_LANGUAGES_V9)0;
                    try
                    {
                        // Accepts Japanese names only; every segment must parse or the whole text
                        // is rejected.
                        foreach (var v in value.Split('|'))
                            item = item | (XDW_OCR_MULTIPLE_LANGUAGES_V9)Enum.Parse(typeof(XDW_OCR_MULTIPLE_LANGUAGES_V9_JA), v);
                    }
                    catch
                    {
                        throw new DocuWorksException("OCR言語複数指定に使用できない値が指定されています。指定された値 [" + value + "]");
                    }
                    mValue = item;
                }
            }
            public object Any
            {
                set
                {
                    if (value == null) return; // Nullの場合、なにもしない。
                    try
                    {
                        // Each segment is tried as an English name and then as a Japanese name, so
                        // mixed lists work and an empty string throws.
                        if (value is string valueString)
                        {
                            //フラグのORを取って値を作る。
                            var item = (XDW_OCR_MULTIPLE_LANGUAGES_V9)0;
                            foreach (var v in valueString.Split('|'))
                            {
                                try
                                {
                                    item = item | (XDW_OCR_MULTIPLE_LANGUAGES_V9)Enum.Parse(typeof(XDW_OCR_MULTIPLE_LANGUAGES_V9), v);
                                }
                                catch
                                {
                                    // A failure here reaches the outer catch and is rethrown as
                                    // DocuWorksException with mValue unchanged.
                                    item = item | (XDW_OCR_MULTIPLE_LANGUAGES_V9)Enum.Parse(typeof(XDW_OCR_MULTIPLE_LANGUAGES_V9_JA), v);
                                }
                            }
                            mValue = item;
                        }
                        else if (value is int)
                            mValue = (XDW_OCR_MULTIPLE_LANGUAGES_V9)(int)value; //数値ならEnum型に変換
                        else if (value is XDW_OCR_MULTIPLE_LANGUAGES_V9)
                            mValue = (XDW_OCR_MULTIPLE_LANGUAGES_V9)value;
                        else if (value is XDW_OCR_MULTIPLE_LANGUAGES_V9_JA)
                            mValue = (XDW_OCR_MULTIPLE_LANGUAGES_V9)(XDW_OCR_MULTIPLE_LANGUAGES_V9_JA)value;
                        else if (value is PropertyOcrMultipleLanguagesV9 pm)
                            mValue = pm.Value;
                        else { throw new Exception(); }
                    }
                    catch (Exception ed) when (!(ed is DocuWorksException))
                    {
                        throw new DocuWorksException($"OCR言語複数指定に使用できない値が指定されています。指定された値 [{value}]");
                    }
                }
                get { return Ja; }
            }
            /// <summary>
            /// Combinations that no single constant names give false.
            /// </summary>
            public bool IsDefined() => Enum.IsDefined(typeof(XDW_OCR_MULTIPLE_LANGUAGES_V9), mValue);
            public bool IsDefined(XDW_OCR_MULTIPLE_LANGUAGES_V9 value) => Enum.IsDefined(typeof(XDW_OCR_MULTIPLE_LANGUAGES_V9), value);
            public bool IsDefined(XDW_OCR_MULTIPLE_LANGUAGES_V9_JA value) => Enum.IsDefined(typeof(XDW_OCR_MULTIPLE_LANGUAGES_V9), (XDW_OCR_MULTIPLE_LANGUAGES_V9)value);
            public bool IsDefined(int value) => Enum.IsDefined(typeof(XDW_OCR_MULTIPLE_LANGUAGES_V9), value);
            public bool IsDefined(string value) => Enum.IsDefined(typeof(XDW_OCR_MULTIPLE_LANGUAGES_V9), value)
                    || Enum.IsDefined(typeof(XDW_OCR_MULTIPLE_LANGUAGES_V9_JA), value);
            public bool HasFlag(XDW_OCR_MULTIPLE_LANGUAGES_V9 value) => Value.HasFlag(value);
            public bool HasFlag(XDW_OCR_MULTIPLE_LANGUAGES_V9_JA value) => Value.HasFlag((XDW_OCR_MULTIPLE_LANGUAGES_V9)value);
            public bool HasFlag(int value) => Value.HasFlag((XDW_OCR_MULTIPLE_LANGUAGES_V9)value);
            /// <summary>
            /// True only when every parsed flag is set in Value; parse failures, including empty
            /// text, give false.
            /// </summary>
            public bool HasFlag(string value)
            {
                try
                {
                    return Value.HasFlag(new PropertyOcrMultipleLanguagesV9(value).Value);
                }
                catch { }
                return false;
            }
        }

        public partial class PropertyOcrForm
        {
            /// <summary>
            /// Field backing the OCR form value; the Any property used by the string and object
            /// constructors is part of this partial class.
            /// </summary>
            private XDW_OCR_FORM mValue;
            public PropertyOcrForm()
            {
                // AUTO is assigned only by this parameterless constructor.
                mValue = XDW_OCR_FORM.AUTO;
            }
            public PropertyOcrForm(XDW_OCR_FORM value)
            {
                mValue = value;
            }
            /// <summary>
            /// The string and object constructors assign through Any instead of chaining to the
            /// default, so they do not first assign AUTO.
            /// </summary>
            public PropertyOcrForm(string value)
            {
                Any = value;
            }
            public PropertyOcrForm(object value)
            {
                Any = value;
            }
        }
        #endregion
    }
}
