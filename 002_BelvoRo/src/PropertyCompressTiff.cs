/*
 * Keeps the XDW_COMPRESS_TIFF setting for TIFF output and converts between it and English names,
 * Japanese names, integers, both enum types and other instances. String input reaches Ja first
 * through Any, then En when Ja throws a DocuWorksException whose ErrorNo is -1. Each text setter
 * tries Enum.Parse and then a lowercase alias table listing nocompress, jpeg, packbits, g4 and
 * both spellings of jpeg_ttn2.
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
        /// TIFF形式の圧縮方式に使われるプロパティのクラス
        /// </summary>
        public class PropertyCompressTiff
        {
            /// <summary>
            /// This type has no NORMAL default, unlike the other compression properties. Every
            /// constructor path that stores nothing leaves the enum's zero value.
            /// </summary>
            private XDW_COMPRESS_TIFF mValue;
            /// <summary/>
            public PropertyCompressTiff()
            {
                // default(XDW_COMPRESS_TIFF) is the zero value, which may or may not name a
                // member; IsDefined() tells which.
                mValue = default(XDW_COMPRESS_TIFF);
            }
            /// <summary/>
            public PropertyCompressTiff(XDW_COMPRESS_TIFF value)
            {
                mValue = value;
            }
            /// <summary/>
            public PropertyCompressTiff(string value)
            {
                Any = value;
            }
            /// <summary/>
            public PropertyCompressTiff(object value)
            {
                Any = value;
            }
            /// <summary>
            /// 実際の値
            /// </summary>
            public XDW_COMPRESS_TIFF Value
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
                        // Case-sensitive parse of an English member name or numeric text; on
                        // failure the alias table is tried.
                        mValue = (XDW_COMPRESS_TIFF)Enum.Parse(typeof(XDW_COMPRESS_TIFF), value);
                    }
                    catch
                    {
                        try
                        {
                            // "JpegTtn2" or "JPEGTTN2", if Enum.Parse rejects them, lowercase to
                            // "jpegttn2" and map to JPEG_TTN2. An unknown key becomes a
                            // DocuWorksException with the text.
                            mValue = mCompressTiffDictionaries[value.ToLower()];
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
                // Chooses the XDW_COMPRESS_TIFF_JA name with the same underlying number; if there
                // is none, the number is printed.
                get { return ((XDW_COMPRESS_TIFF_JA)mValue).ToString(); }
                set
                {
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }

                    try
                    {
                        // Japanese names are parsed and stored by number. The English alias table
                        // is the fallback here too, so aliases are accepted through Ja as well.
                        mValue = (XDW_COMPRESS_TIFF)Enum.Parse(typeof(XDW_COMPRESS_TIFF_JA), value);
                    }
                    catch
                    {
                        try
                        {
                            mValue = mCompressTiffDictionaries[value.ToLower()];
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
                                // Only reached for ErrorNo -1 from Ja; En then either stores the
                                // value or throws its own DocuWorksException.
                                this.En = s;
                            }
                        }
                        else if (value is int i)
                        {
                            // Stored unchecked, so out-of-range numbers remain until IsDefined()
                            // is asked.
                            mValue = (XDW_COMPRESS_TIFF)i;
                        }
                        else if (value is XDW_COMPRESS_TIFF tiff)
                        {
                            mValue = tiff;
                        }
                        else if (value is XDW_COMPRESS_TIFF_JA tiff_ja)
                        {
                            mValue = (XDW_COMPRESS_TIFF)tiff_ja;
                        }
                        else if (value is PropertyCompressTiff p)
                        {
                            mValue = p.Value;
                        }
                        else
                        {
                            // Any runtime type not listed above, such as a boxed long, arrives
                            // here and is rewrapped below.
                            throw new Exception();
                        }
                    }
                    catch (Exception e) when (!(e is DocuWorksException))
                    {
                        // The filter lets DocuWorksException through untouched and replaces every
                        // other exception with one quoting the rejected value.
                        throw new DocuWorksException($"圧縮方式に使用できない値が指定されています。指定された値 [{value}]");
                    }
                }
            }
            public bool IsDefined()
            {
                return Enum.IsDefined(typeof(XDW_COMPRESS_TIFF), mValue);
            }
            public bool IsDefined(XDW_COMPRESS_TIFF value)
            {
                return Enum.IsDefined(typeof(XDW_COMPRESS_TIFF), value);
            }
            public bool IsDefined(XDW_COMPRESS_TIFF_JA value)
            {
                return Enum.IsDefined(typeof(XDW_COMPRESS_TIFF), (XDW_COMPRESS_TIFF)value);
            }
            public bool IsDefined(int value)
            {
                return Enum.IsDefined(typeof(XDW_COMPRESS_TIFF), value);
            }
            public bool IsDefined(string value)
            {
                // Compares with exact member names of both enums, ignoring the alias keys.
                return Enum.IsDefined(typeof(XDW_COMPRESS_TIFF), value) || Enum.IsDefined(typeof(XDW_COMPRESS_TIFF_JA), value);
            }

            public bool HasFlag(XDW_COMPRESS_TIFF value)
            {
                return Value.HasFlag(value);
            }
            public bool HasFlag(XDW_COMPRESS_TIFF_JA value)
            {
                return Value.HasFlag((XDW_COMPRESS_TIFF)value);
            }
            public bool HasFlag(int value)
            {
                return Value.HasFlag((XDW_COMPRESS_TIFF)value);
            }
            /// <summary>
            /// Never throws: blank text and unparseable text both give false.
            /// </summary>
            public bool HasFlag(string value)
            {
                if (string.IsNullOrWhiteSpace(value)) return false;
                try
                {
                    // True when each bit of the parsed value is also set in Value; zero always
                    // matches.
                    return Value.HasFlag(new PropertyCompressTiff(value).Value);
                }
                catch { }
                return false;
            }

            /// <summary>
            /// Keys are lowercase to match the ToLower in both setters; this type has no "normal"
            /// entry.
            /// </summary>
            private static readonly Dictionary<string, XDW_COMPRESS_TIFF> mCompressTiffDictionaries =
                new Dictionary<string, XDW_COMPRESS_TIFF>
            {
                { "nocompress", XDW_COMPRESS_TIFF.NOCOMPRESS },
                { "jpeg", XDW_COMPRESS_TIFF.JPEG },
                { "packbits", XDW_COMPRESS_TIFF.PACKBITS },
                { "g4", XDW_COMPRESS_TIFF.G4 },
                { "jpeg_ttn2", XDW_COMPRESS_TIFF.JPEG_TTN2 },
                { "jpegttn2", XDW_COMPRESS_TIFF.JPEG_TTN2 },
            };
        }
    }
}
