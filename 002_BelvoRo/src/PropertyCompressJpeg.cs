/*
 * Keeps one XDW_COMPRESS_JPEG setting for JPEG compression and converts it between English names,
 * Japanese names and several input types. Strings given to Any or the text constructors are tried
 * as a Japanese name first, falling back to En only when Ja's DocuWorksException carries ErrorNo
 * -1. Both text setters run Enum.Parse and then a three-entry lowercase alias table.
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
        /// JPEG形式の作成時画像圧縮方式に使われるプロパティのクラス
        /// </summary>
        public class PropertyCompressJpeg
        {
            /// <summary>
            /// Starts as NORMAL through the parameterless constructor. Null or whitespace passed to
            /// the string or object constructor leaves it at the zero value of XDW_COMPRESS_JPEG.
            /// </summary>
            private XDW_COMPRESS_JPEG mValue;
            /// <summary/>
            public PropertyCompressJpeg()
            {
                mValue = XDW_COMPRESS_JPEG.NORMAL;
            }
            /// <summary/>
            public PropertyCompressJpeg(XDW_COMPRESS_JPEG value)
            {
                mValue = value;
            }
            /// <summary/>
            public PropertyCompressJpeg(string value)
            {
                Any = value;
            }
            /// <summary/>
            public PropertyCompressJpeg(object value)
            {
                Any = value;
            }
            /// <summary>
            /// 実際の値
            /// </summary>
            public XDW_COMPRESS_JPEG Value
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
                    // Blank text is ignored rather than rejected, so the previous value is kept.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }

                    try
                    {
                        mValue = (XDW_COMPRESS_JPEG)Enum.Parse(typeof(XDW_COMPRESS_JPEG), value);
                    }
                    catch
                    {
                        try
                        {
                            // Fallback after Enum.Parse fails: the text is lowercased, so
                            // "HighQuality" finds the "highquality" key. A KeyNotFoundException or
                            // any other failure becomes a DocuWorksException naming the value.
                            mValue = mCompressJpegDictionaries[value.ToLower()];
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
                // Converts by number into the Japanese enum; if no XDW_COMPRESS_JPEG_JA member has
                // that number, ToString yields the digits.
                get { return ((XDW_COMPRESS_JPEG_JA)mValue).ToString(); }
                set
                {
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }

                    try
                    {
                        // Parsed as an XDW_COMPRESS_JPEG_JA name, which also accepts numeric text,
                        // then cast by number to XDW_COMPRESS_JPEG.
                        mValue = (XDW_COMPRESS_JPEG)Enum.Parse(typeof(XDW_COMPRESS_JPEG_JA), value);
                    }
                    catch
                    {
                        try
                        {
                            mValue = mCompressJpegDictionaries[value.ToLower()];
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
                                // Reached only when Ja failed with ErrorNo -1; the same text is
                                // then tried as an English name, and En's own failure propagates.
                                this.En = s;
                            }
                        }
                        else if (value is int i)
                        {
                            // Any integer is stored unchecked; call IsDefined() to test it.
                            mValue = (XDW_COMPRESS_JPEG)i;
                        }
                        else if (value is XDW_COMPRESS_JPEG jpeg)
                        {
                            mValue = jpeg;
                        }
                        else if (value is XDW_COMPRESS_JPEG_JA jpeg_ja)
                        {
                            // Converted by its underlying number, not by name.
                            mValue = (XDW_COMPRESS_JPEG)jpeg_ja;
                        }
                        else if (value is PropertyCompressJpeg p)
                        {
                            mValue = p.Value;
                        }
                        else
                        {
                            // Raised for unsupported types such as double or long; the filter
                            // below rewraps it together with every other non-DocuWorksException.
                            throw new Exception();
                        }
                    }
                    catch (Exception e) when (!(e is DocuWorksException))
                    {
                        throw new DocuWorksException($"圧縮方式に使用できない値が指定されています。指定された値 [{value}]");
                    }
                }
            }

            /// <summary>
            /// Checks the stored number against XDW_COMPRESS_JPEG's members. This detects integers
            /// stored through Any or Value, neither of which validates.
            /// </summary>
            public bool IsDefined()
            {
                return Enum.IsDefined(typeof(XDW_COMPRESS_JPEG), mValue);
            }
            public bool IsDefined(XDW_COMPRESS_JPEG value)
            {
                return Enum.IsDefined(typeof(XDW_COMPRESS_JPEG), value);
            }
            public bool IsDefined(XDW_COMPRESS_JPEG_JA value)
            {
                return Enum.IsDefined(typeof(XDW_COMPRESS_JPEG), (XDW_COMPRESS_JPEG)value);
            }
            public bool IsDefined(int value)
            {
                return Enum.IsDefined(typeof(XDW_COMPRESS_JPEG), value);
            }
            public bool IsDefined(string value)
            {
                // Tests exact names in either enum; the lowercase alias keys are not consulted.
                return Enum.IsDefined(typeof(XDW_COMPRESS_JPEG), value) || Enum.IsDefined(typeof(XDW_COMPRESS_JPEG_JA), value);
            }

            public bool HasFlag(XDW_COMPRESS_JPEG value)
            {
                return Value.HasFlag(value);
            }
            public bool HasFlag(XDW_COMPRESS_JPEG_JA value)
            {
                return Value.HasFlag((XDW_COMPRESS_JPEG)value);
            }
            public bool HasFlag(int value)
            {
                return Value.HasFlag((XDW_COMPRESS_JPEG)value);
            }
            /// <summary>
            /// Parsing goes through a throwaway PropertyCompressJpeg, so any text it rejects, and
            /// blank text, yields false instead of an exception.
            /// </summary>
            public bool HasFlag(string value)
            {
                if (string.IsNullOrWhiteSpace(value)) return false;
                try
                {
                    // HasFlag is true when all bits of the parsed value are also set in Value; a
                    // parsed value of zero always matches.
                    return Value.HasFlag(new PropertyCompressJpeg(value).Value);
                }
                catch { }
                return false;
            }

            /// <summary>
            /// Lowercase keys only, matching the ToLower call in both setters; this type has no MRC
            /// entries.
            /// </summary>
            private static readonly Dictionary<string, XDW_COMPRESS_JPEG> mCompressJpegDictionaries =
                new Dictionary<string, XDW_COMPRESS_JPEG>
            {
                { "normal", XDW_COMPRESS_JPEG.NORMAL },
                { "highquality", XDW_COMPRESS_JPEG.HIGHQUALITY },
                { "highcompress", XDW_COMPRESS_JPEG.HIGHCOMPRESS },
            };
        }
    }
}
