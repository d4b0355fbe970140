/*
 * Holds a resolution as an int kept within 10 to 600 by ValidateValue, which the Value, En and Ja
 * setters and the int constructor call before storing. Text is read with int.TryParse. Any formats
 * decimal, double and float as text so they pass the same parse, and sends int straight to Value.
 * En and Ja behave identically.
 */
using System;

namespace BelvoRo
{
    /// <summary>
    /// DocuWorksAPI関係の機能を格納するクラス
    /// </summary>
    public static partial class DocuWorksAPI
    {
        /// <summary>
        /// DPI（解像度）プロパティのクラス
        /// </summary>
        public class PropertyDpi
        {
            private int mValue;
            /// <summary/>
            public PropertyDpi()
            {
                // Assigned directly without ValidateValue; 300 is inside the allowed range.
                mValue = 300;
            }
            /// <summary/>
            public PropertyDpi(int value)
            {
                ValidateValue(value);
                mValue = value;
            }
            /// <summary/>
            public PropertyDpi(string value)
            {
                Any = value;
            }
            /// <summary/>
            public PropertyDpi(object value)
            {
                Any = value;
            }
            /// <summary>
            /// 実際の値
            /// </summary>
            public int Value
            {
                get { return mValue; }
                set
                {
                    ValidateValue(value);
                    mValue = value;
                }
            }
            /// <summary>
            /// 英語表記での値
            /// </summary>
            public string En
            {
                get { return mValue.ToString(); }
                set
                {
                    // int.TryParse fails on null, blank and fractional text, so empty input throws
                    // here, whereas the compression properties ignore it.
                    if (!int.TryParse(value, out int v))
                    {
                        throw new DocuWorksException("数字を指定してください。指定された値 [" + value + "]");
                    }
                    ValidateValue(v);
                    mValue = v;
                }
            }
            /// <summary>
            /// 日本語表記での値
            /// </summary>
            public string Ja
            {
                get { return mValue.ToString(); }
                set
                {
                    if (!int.TryParse(value, out int v))
                    {
                        throw new DocuWorksException("数字を指定してください。指定された値 [" + value + "]");
                    }
                    ValidateValue(v);
                    mValue = v;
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
                            this.Ja = s;
                        }
                        else if (value is decimal de)
                        {
                            // G29 drops trailing zeros, so 300.00m becomes "300" and parses, while
                            // 300.5m becomes "300.5" and is rejected by Ja.
                            this.Ja = de.ToString("G29");
                        }
                        else if (value is double d)
                        {
                            // ToString and int.TryParse both use the current culture; a whole
                            // number such as 300.0 formats as "300", while a fractional one fails
                            // to parse.
                            this.Ja = d.ToString();
                        }
                        else if (value is float f)
                        {
                            this.Ja = f.ToString();
                        }
                        else if (value is int i)
                        {
                            Value = i;
                        }
                        else
                        {
                            // Types not listed, such as a boxed long or short, are rejected here
                            // and rewrapped as a DocuWorksException by the filter below.
                            throw new Exception();
                        }
                    }
                    catch (Exception e) when (!(e is DocuWorksException))
                    {
                        throw new DocuWorksException($"数字を指定してください。指定された値 [{value}]");
                    }
                }
            }

            private void ValidateValue(int value)
            {
                // Both bounds are inclusive: 10 and 600 pass, while 9 and 601 throw.
                if (10 > value || value > 600)
                {
                    throw new DocuWorksException(new DocuWorksException.StackInfo(1), $"DPIは10～600の範囲で指定してください。指定された値 [{value}]");
                }
            }
        }
    }
}
