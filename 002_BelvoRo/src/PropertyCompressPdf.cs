/*
 * Holds the XDW_COMPRESS_PDF setting for PDF image compression and builds it from English names,
 * Japanese names, integers, either enum or another instance. Text assigned to Any is parsed as
 * Japanese first and as English only after Ja throws a DocuWorksException with ErrorNo -1. Each
 * text setter falls back from a case-sensitive Enum.Parse to a lowercase alias table covering the
 * normal, quality, compress and MRC modes.
 */
using System.Collections.Generic;
using System;

namespace BelvoRo
{
    /// <summary>
    /// DocuWorksAPI関係の機能を格納するクラス
    /// </summary>
    public static partial class DocuWorksAPI
    {
        /// <summary>
        /// PDF形式の作成時画像圧縮方式に使われるプロパティのクラス
        /// </summary>
        public class PropertyCompressPdf
        {
            /// <summary>
            /// Holds the zero value of XDW_COMPRESS_PDF, not NORMAL, when the string or object
            /// constructor receives null or blank text, because Any then stores nothing.
            /// </summary>
            private XDW_COMPRESS_PDF mValue;
            /// <summary/>
            public PropertyCompressPdf()
            {
                mValue = XDW_COMPRESS_PDF.NORMAL;
            }
            /// <summary/>
            public PropertyCompressPdf(XDW_COMPRESS_PDF value)
            {
                mValue = value;
            }
            /// <summary/>
            public PropertyCompressPdf(string value)
            {
                Any = value;
            }
            /// <summary/>
            public PropertyCompressPdf(object value)
            {
                Any = value;
            }
            /// <summary>
            /// 実際の値
            /// </summary>
            public XDW_COMPRESS_PDF Value
            {
                get { return mValue; }
                set { mValue = value; }
            }
            /// <summary>
            /// 英語表記での値
            /// </summary>
            public string En
            {
                get { return mValue.ToString(); }
                set
                {
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }

                    try
                    {
                        // Enum.Parse accepts exact member names, comma-joined names and numeric
                        // text; anything else drops to the alias table.
                        mValue = (XDW_COMPRESS_PDF)Enum.Parse(typeof(XDW_COMPRESS_PDF), value);
                    }
                    catch
                    {
                        try
                        {
                            // The lowercase lookup lets "mrcnormal" and "mrc_normal" both reach
                            // MRC_NORMAL, whatever their case.
                            mValue = mCompressPdfDictionaries[value.ToLower()];
                        }
                        catch
                        {
                            throw new DocuWorksException("圧縮方式に使用できない値が指定されています。指定された値 [" + value + "]");
                        }
                    }
                }
            }
            /// <summary>
            /// 日本語表記での値
            /// </summary>
            public string Ja
            {
                // The Japanese name is picked by numeric value; a number with no
                // XDW_COMPRESS_PDF_JA member prints as digits.
                get { return ((XDW_COMPRESS_PDF_JA)mValue).ToString(); }
                set
                {
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }

                    try
                    {
                        // Parsed against XDW_COMPRESS_PDF_JA names and stored after a numeric
                        // cast; the alias table below is the same one En uses.
                        mValue = (XDW_COMPRESS_PDF)Enum.Parse(typeof(XDW_COMPRESS_PDF_JA), value);
                    }
                    catch
                    {
                        try
                        {
                            mValue = mCompressPdfDictionaries[value.ToLower()];
                        }
                        catch
                        {
                            throw new DocuWorksException($"圧縮方式に使用できない値が指定されています。指定された値 [{value}]");
                        }
                    }
                }
            }

            /// <summary>
            /// 値の指定に最も適した方法で実際の値を扱います。
            /// </summary>
            public object Any
            {
                get { return Ja; }
                set
                {
                    if (value == null)
                    {
                        return;
                    }

                    try
                    {
                        if (value is string s)
                        {
                            try
                            {
                                this.Ja = s;
                            }
                            catch (DocuWorksException e) when (e.ErrorNo == -1)
                            {
                                // The English attempt runs only after Ja reported ErrorNo -1; if
                                // En also fails, its DocuWorksException reaches the caller.
                                this.En = s;
                            }
                        }
                        else if (value is int i)
                        {
                            // No range check: a number outside the enum is kept as is, and
                            // IsDefined() detects it.
                            mValue = (XDW_COMPRESS_PDF)i;
                        }
                        else if (value is XDW_COMPRESS_PDF pdf)
                        {
                            mValue = pdf;
                        }
                        else if (value is XDW_COMPRESS_PDF_JA pdf_ja)
                        {
                            mValue = (XDW_COMPRESS_PDF)pdf_ja;
                        }
                        else if (value is PropertyCompressPdf p)
                        {
                            // Copies the other instance's stored value, not its text.
                            mValue = p.Value;
                        }
                        else
                        {
                            // Covers every other runtime type. The filter below converts it, and
                            // any other non-DocuWorksException, into a DocuWorksException quoting
                            // the value.
                            throw new Exception();
                        }
                    }
                    catch (Exception e) when (!(e is DocuWorksException))
                    {
                        throw new DocuWorksException($"圧縮方式に使用できない値が指定されています。指定された値 [{value}]");
                    }
                }
            }

            public bool IsDefined()
            {
                // Detects numbers stored through the int path of Any or through Value, neither of
                // which validates its input.
                return Enum.IsDefined(typeof(XDW_COMPRESS_PDF), mValue);
            }
            public bool IsDefined(XDW_COMPRESS_PDF value)
            {
                return Enum.IsDefined(typeof(XDW_COMPRESS_PDF), value);
            }
            public bool IsDefined(XDW_COMPRESS_PDF_JA value)
            {
                return Enum.IsDefined(typeof(XDW_COMPRESS_PDF), (XDW_COMPRESS_PDF)value);
            }
            public bool IsDefined(int value)
            {
                return Enum.IsDefined(typeof(XDW_COMPRESS_PDF), value);
            }
            public bool IsDefined(string value)
            {
                // Exact-name check against both enums; alias spellings from the table are not
                // recognized.
                return Enum.IsDefined(typeof(XDW_COMPRESS_PDF), value) || Enum.IsDefined(typeof(XDW_COMPRESS_PDF_JA), value);
            }

            public bool HasFlag(XDW_COMPRESS_PDF value)
            {
                return Value.HasFlag(value);
            }
            public bool HasFlag(XDW_COMPRESS_PDF_JA value)
            {
                return Value.HasFlag((XDW_COMPRESS_PDF)value);
            }
            public bool HasFlag(int value)
            {
                return Value.HasFlag((XDW_COMPRESS_PDF)value);
            }
            /// <summary>
            /// Swallows every parsing failure and returns false; blank text also returns false
            /// before any parse.
            /// </summary>
            public bool HasFlag(string value)
            {
                if (string.IsNullOrWhiteSpace(value)) return false;
                try
                {
                    // Value.HasFlag is true when all bits of the parsed value are present, so a
                    // parsed value of zero gives true for any stored value.
                    return Value.HasFlag(new PropertyCompressPdf(value).Value);
                }
                catch { }
                return false;
            }

            /// <summary>
            /// Lowercase keys paired with the ToLower in both setters; each MRC mode has an
            /// underscored and an unseparated spelling.
            /// </summary>
            private static readonly Dictionary<string, XDW_COMPRESS_PDF> mCompressPdfDictionaries =
                new Dictionary<string, XDW_COMPRESS_PDF>
            {
                { "normal", XDW_COMPRESS_PDF.NORMAL },
                { "highquality", XDW_COMPRESS_PDF.HIGHQUALITY },
                { "highcompress", XDW_COMPRESS_PDF.HIGHCOMPRESS },
                { "mrc_normal", XDW_COMPRESS_PDF.MRC_NORMAL},
                { "mrc_highquality", XDW_COMPRESS_PDF.MRC_HIGHQUALITY },
                { "mrc_highcompress", XDW_COMPRESS_PDF.MRC_HIGHCOMPRESS },
                { "mrcnormal", XDW_COMPRESS_PDF.MRC_NORMAL},
                { "mrchighquality", XDW_COMPRESS_PDF.MRC_HIGHQUALITY },
                { "mrchighcompress", XDW_COMPRESS_PDF.MRC_HIGHCOMPRESS },
            };
        }
    }
}
