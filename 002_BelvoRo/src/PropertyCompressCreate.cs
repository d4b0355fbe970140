/*
 * Stores one XDW_COMPRESS_CREATE value and converts it to and from English names, Japanese names,
 * integers, enum values and other instances. Any is the entry point for the string and object
 * constructors: text goes to Ja and, if that throws a DocuWorksException with ErrorNo -1, to En.
 * Each text setter tries an exact Enum.Parse first and then a lowercase lookup in the static alias
 * table. HasFlag(string) parses through a temporary instance, so it follows the same rules.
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
        /// 作成時画像圧縮方式に使われるプロパティのクラス
        /// </summary>
        public class PropertyCompressCreate
        {
            /// <summary>
            /// Holds NORMAL only after the parameterless constructor. When the string or object
            /// constructor gets null or blank text, Any returns early and this stays at the enum's
            /// zero value.
            /// </summary>
            private XDW_COMPRESS_CREATE mValue;
            /// <summary/>
            public PropertyCompressCreate()
            {
                mValue = XDW_COMPRESS_CREATE.NORMAL;
            }
            /// <summary/>
            public PropertyCompressCreate(XDW_COMPRESS_CREATE value)
            {
                mValue = value;
            }
            /// <summary/>
            public PropertyCompressCreate(string value)
            {
                Any = value;
            }
            /// <summary/>
            public PropertyCompressCreate(object value)
            {
                Any = value;
            }
            /// <summary>
            /// 実際の値
            /// </summary>
            public XDW_COMPRESS_CREATE Value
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
                        // Enum.Parse is case-sensitive and also accepts numeric text, so "2" is
                        // stored as the number 2 whether or not a member carries it.
                        mValue = (XDW_COMPRESS_CREATE)Enum.Parse(typeof(XDW_COMPRESS_CREATE), value);
                    }
                    catch
                    {
                        try
                        {
                            // Reached when Enum.Parse throws: text such as "MrcNormal" that it
                            // rejects is lowercased to "mrcnormal" and maps to MRC_NORMAL; a
                            // missing key throws and is reported with the rejected text.
                            mValue = mCompressCreateDictionaries[value.ToLower()];
                        }
                        catch
                        {
                            throw new DocuWorksException($"圧縮方式に使用できない値が指定されています。指定された値 [{value}]");
                        }
                    }
                }
            }
            /// <summary>
            /// 日本語表記での値
            /// </summary>
            public string Ja
            {
                // The cast keeps the underlying number, so the name shown is that of the
                // XDW_COMPRESS_CREATE_JA member with the same number, or plain digits if none has
                // it.
                get { return ((XDW_COMPRESS_CREATE_JA)mValue).ToString(); }
                set
                {
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }

                    try
                    {
                        // The text is matched against Japanese member names and converted by
                        // number; on failure the same alias table as En is tried.
                        mValue = (XDW_COMPRESS_CREATE)Enum.Parse(typeof(XDW_COMPRESS_CREATE_JA), value);
                    }
                    catch
                    {
                        try
                        {
                            mValue = mCompressCreateDictionaries[value.ToLower()];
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
                                // Only an ErrorNo of -1 sends the text on to En; any other
                                // DocuWorksException from Ja propagates to the caller.
                                this.En = s;
                            }
                        }
                        else if (value is int i)
                        {
                            // Cast without a range check; IsDefined() reports afterwards whether
                            // the stored number names a member.
                            mValue = (XDW_COMPRESS_CREATE)i;
                        }
                        else if (value is XDW_COMPRESS_CREATE create)
                        {
                            mValue = create;
                        }
                        else if (value is XDW_COMPRESS_CREATE_JA create_ja)
                        {
                            mValue = (XDW_COMPRESS_CREATE)create_ja;
                        }
                        else if (value is PropertyCompressCreate p)
                        {
                            mValue = p.Value;
                        }
                        else
                        {
                            // Other runtime types, such as a boxed long, end here. The filter
                            // below turns this into a DocuWorksException, while
                            // DocuWorksExceptions from Ja or En pass through with their own
                            // message.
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
                return Enum.IsDefined(typeof(XDW_COMPRESS_CREATE), mValue);
            }
            public bool IsDefined(XDW_COMPRESS_CREATE value)
            {
                return Enum.IsDefined(typeof(XDW_COMPRESS_CREATE), value);
            }
            public bool IsDefined(XDW_COMPRESS_CREATE_JA value)
            {
                return Enum.IsDefined(typeof(XDW_COMPRESS_CREATE), (XDW_COMPRESS_CREATE)value);
            }
            public bool IsDefined(int value)
            {
                return Enum.IsDefined(typeof(XDW_COMPRESS_CREATE), value);
            }
            public bool IsDefined(string value)
            {
                // Matches exact member names of either enum only, with no lowercase alias lookup,
                // so it can return false for text the setters accept.
                return Enum.IsDefined(typeof(XDW_COMPRESS_CREATE), value) || Enum.IsDefined(typeof(XDW_COMPRESS_CREATE_JA), value);
            }

            public bool HasFlag(XDW_COMPRESS_CREATE value)
            {
                return Value.HasFlag(value);
            }
            public bool HasFlag(XDW_COMPRESS_CREATE_JA value)
            {
                return Value.HasFlag((XDW_COMPRESS_CREATE)value);
            }
            public bool HasFlag(int value)
            {
                return Value.HasFlag((XDW_COMPRESS_CREATE)value);
            }
            /// <summary>
            /// Returns false for blank text and for anything the constructor cannot parse.
            /// Otherwise it is true when every bit of the parsed value is set in Value, which
            /// always holds when the parsed value is zero.
            /// </summary>
            public bool HasFlag(string value)
            {
                if (string.IsNullOrWhiteSpace(value)) return false;
                try
                {
                    return Value.HasFlag(new PropertyCompressCreate(value).Value);
                }
                catch { }
                return false;
            }

            /// <summary>
            /// Keys are lowercase because both setters lowercase the input before looking up; MRC
            /// modes are listed with and without the underscore so both spellings resolve to the
            /// same member.
            /// </summary>
            private static readonly Dictionary<string, XDW_COMPRESS_CREATE> mCompressCreateDictionaries =
                new Dictionary<string, XDW_COMPRESS_CREATE>
            {
                { "normal", XDW_COMPRESS_CREATE.NORMAL },
                { "lossless", XDW_COMPRESS_CREATE.LOSSLESS },
                { "highquality", XDW_COMPRESS_CREATE.HIGHQUALITY },
                { "highcompress", XDW_COMPRESS_CREATE.HIGHCOMPRESS },
                { "nocompress", XDW_COMPRESS_CREATE.NOCOMPRESS },
                { "mrc_normal", XDW_COMPRESS_CREATE.MRC_NORMAL },
                { "mrc_highquality", XDW_COMPRESS_CREATE.MRC_HIGHQUALITY },
                { "mrc_highcompress", XDW_COMPRESS_CREATE.MRC_HIGHCOMPRESS },
                { "mrcnormal", XDW_COMPRESS_CREATE.MRC_NORMAL },
                { "mrchighquality", XDW_COMPRESS_CREATE.MRC_HIGHQUALITY },
                { "mrchighcompress", XDW_COMPRESS_CREATE.MRC_HIGHCOMPRESS },
            };
        }
    }
}
