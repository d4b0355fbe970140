/*
 * Defines nested attribute classes of the annotation attribute class. Each one reads one value
 * from a DocuWorks annotation, converts it between integer, enum, date or text forms, and writes
 * changes back. The enum and integer attributes read lazily: they fetch from the parent annotation
 * only while mAttributeValue is null, and then keep the result. Their setters first read Value,
 * which triggers that fetch, and return early if nothing changed. The straight-line position and
 * vector attributes come from the annotation's Points array instead of a single attribute.
 * PropertyAnnotationInfoBase holds the shared helpers that move or resize an annotation through
 * the DocuWorks API and then restore its origin values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BelvoRo
{
    /// <summary>DocuWorks アノテーションの属性クラスを表すクラス</summary>
    public partial class DocuWorksAnnotationAttribute :
        DocuWorksBase
    {
        /// <summary>アノテーションの押印時刻を表す PropertyAttributeBase</summary>
        public partial class PropertyAttributeStampDate :
            PropertyAttributeBase
        {
            /// <summary>属性値の値を表すプロパティ</summary>
            public Object Any
            {
                // Reads back through the Japanese form, so a date written as an int, a DateTime or
                // another stamp attribute is read back as that text.
                get { return Ja; }
                // A string is tried in the Japanese form first, and the English form is tried only
                // when that attempt fails with ErrorNo -1. Other types are converted to a DateTime
                // and stored through Value.
                set
                {
                    // A null assignment is ignored, so the stored date stays as it was.
                    if (value == null)
                        return;

                    // Any non-DocuWorks exception raised inside this block, including the bare
                    // Exception thrown for an unsupported type, becomes a "value cannot be used"
                    // DocuWorksException. DocuWorksExceptions pass through unchanged.
                    try
                    {
                        // If Ja throws a DocuWorksException with any other ErrorNo, En is not
                        // tried and the exception reaches the caller.
                        if (value is String)
                        {
                            String from = value as String;
                            try
                            { Ja = from; }
                            catch (DocuWorksException e) when (e.ErrorNo == -1)
                            { En = from; }
                        }
                        else if (value is int)
                        {
                            // An unboxing cast, so a boxed long or short does not match the
                            // previous test and ends in the unsupported-type branch.
                            Int32 from = (Int32)value;

                            // The int is taken as a tick count through the DateTime(long)
                            // constructor. For example, 0 gives DateTime.MinValue.
                            Value = new DateTime(from);
                        }
                        else if (value is DateTime)
                        {
                            DateTime from = (DateTime)value;

                            Value = from;
                        }
                        else if (value is PropertyAttributeStampDate)
                        {
                            PropertyAttributeStampDate from = value as PropertyAttributeStampDate;

                            // Copies the other attribute's date value, not the object, so later
                            // changes to either one do not affect the other.
                            Value = from.Value;
                        }
                        else
                            throw new Exception();
                    }
                    catch (Exception e) when (!(e is DocuWorksException))
                    {
                        // Always throws, so control never continues past the catch.
                        ThrowExceptionCanNotUse(value);
                    }
                }
            }

            /// <summary>属性値を解析して Value 値に設定する</summary>
            private void Parse(string value)
            {
                // Null, empty or whitespace-only text resets the date to the default DateTime,
                // which is DateTime.MinValue.
                if (String.IsNullOrWhiteSpace(value))
                {
                    mValue = new DateTime();
                    return;
                }

                // On failure TryParse also writes DateTime.MinValue into mValue, so unparseable
                // text ends in the same state as empty text.
                DateTime.TryParse(value, out mValue);
            }
        }

        /// <summary>アノテーションの多角形が描く線が閉じているかを表す PropertyAttributeBase</summary>
        public class PropertyAttributeClose :
            PropertyAttributeBase
        {
            /// <summary>
            /// The cached enum value; the owning annotation is read again only while
            /// mAttributeValue is null.
            /// </summary>
            private DocuWorksAPI.XDW_POLYGON_CLOSE mValue;

            /// <summary>パラメータのないコンストラクタ</summary>
            public PropertyAttributeClose()
            {
                // A detached instance starts as OPEN.
                mValue= DocuWorksAPI.XDW_POLYGON_CLOSE.OPEN;
            }

            /// <summary>属性値を XDW_POLYGON_CLOSE 値で指定して PropertyAttributeClose を構築する</summary>
            /// <param name="value">XDW_POLYGON_CLOSE 値</param>
            public PropertyAttributeClose(DocuWorksAPI.XDW_POLYGON_CLOSE value)
            {
                mValue = value;
            }

            /// <summary>属性値を XDW_POLYGON_CLOSE_JA 値で指定して PropertyAttributeClose を構築する</summary>
            /// <param name="value">XDW_POLYGON_CLOSE_JA 値</param>
            public PropertyAttributeClose(DocuWorksAPI.XDW_POLYGON_CLOSE_JA value)
            {
                // Converts by numeric value, so the two enums must share the same underlying
                // numbers for this to match.
                mValue = (DocuWorksAPI.XDW_POLYGON_CLOSE)value;
            }

            /// <summary>属性値を Int32 値で指定して PropertyAttributeClose を構築する</summary>
            /// <param name="value">属性値を表す Int32 値</param>
            public PropertyAttributeClose(int value)
            {
                // Any int is accepted without a range check; IsDefined can be used to test the
                // result.
                mValue = (DocuWorksAPI.XDW_POLYGON_CLOSE)value;
            }

            /// <summary>属性値を文字列で指定して PropertyAttributeClose を構築する</summary>
            /// <param name="value">属性値を表す文字列</param>
            public PropertyAttributeClose(String value)
            {
                // Goes through the Any setter, so the text is tried as a Japanese name first and
                // then as an English name.
                Any = value;
            }

            /// <summary>属性値を説明付きパラメータで指定して PropertyAttributeClose を構築する</summary>
            /// <param name="value">説明付きの属性値</param>
            public PropertyAttributeClose(object value)
            {
                // Also routes through Any, which accepts strings, ints, both enum types and
                // another PropertyAttributeClose, and rejects anything else.
                Any = value;
            }

            /// <summary>DocuWorksAnnotation とアトリビュート名を指定して PropertyAttributeClose を構築する</summary>
            /// <param name="annotation">アトリビュートを持つ DocuWorksAnnotation</param>
            /// <param name="attributeName">アトリビュート名</param>
            /// <remarks>文書・ページ・注釈から属性を取得するための初期化処理や文書へ属性を設定するときに使われる情報を初期化する</remarks>
            public PropertyAttributeClose(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName)
                : base(annotation, attributeName)
            {
                // The base constructor may already have fetched the attribute. If so, its integer
                // form is taken at once; otherwise the first Value read fetches it.
                if (mAttributeValue != null)
                {
                    mValue = (DocuWorksAPI.XDW_POLYGON_CLOSE)mIntAttributeValue;
                }
            }

            /// <summary>属性値の XDW_POLYGON_CLOSE 値を表すプロパティ</summary>
            public DocuWorksAPI.XDW_POLYGON_CLOSE Value
            {
                get
                {
                    // A null mAttributeValue means the attribute has not been read from the
                    // document yet, so it is read and cast from the integer value the base class
                    // keeps.
                    if (mAttributeValue == null)
                    {
                        _GetAnnotationAttribute();
                        mValue = (DocuWorksAPI.XDW_POLYGON_CLOSE)mIntAttributeValue;
                    }

                    return mValue;
                }
                set
                {
                    // Reading Value here loads the document value first, so an unchanged value
                    // causes no write to the document.
                    if (Value == value)
                        return;

                    mValue = value;
                    // The attribute is written as the decimal text of the enum's underlying
                    // integer, not its name.
                    _SetAnnotationAttribute(((int)mValue).ToString());
                }
            }

            /// <summary>属性値の英語表記の文字列値を表すプロパティ</summary>
            public string En
            {
                get { return Value.ToString(); }
                set
                {
                    if (String.IsNullOrWhiteSpace(value))
                        return;

                    // This initial value is overwritten or never used, because a parse failure
                    // always throws before the assignment below.
                    DocuWorksAPI.XDW_POLYGON_CLOSE  tmpValue = DocuWorksAPI.XDW_POLYGON_CLOSE.OPEN;
                    try
                    { tmpValue = (DocuWorksAPI.XDW_POLYGON_CLOSE)Enum.Parse(typeof(DocuWorksAPI.XDW_POLYGON_CLOSE), value); }
                    catch { ThrowExceptionCanNotUse(value); }

                    // Assigning through Value rather than mValue ensures the change is also
                    // written to the annotation.
                    Value = tmpValue;
                }
            }

            /// <summary>属性値の日本語表記の文字列値を表すプロパティ</summary>
            public string Ja
            {
                // Renders the same numeric value by its name in the Japanese enum.
                get { return ((DocuWorksAPI.XDW_POLYGON_CLOSE_JA)Value).ToString(); }
                set
                {
                    if (String.IsNullOrWhiteSpace(value))
                        return;

                    DocuWorksAPI.XDW_POLYGON_CLOSE  tmpValue = DocuWorksAPI.XDW_POLYGON_CLOSE.OPEN;
                    // Parses against the Japanese enum names, then casts numerically to
                    // XDW_POLYGON_CLOSE. Enum.Parse also accepts a digit string such as "1", even
                    // when it names no member.
                    try
                    { tmpValue = (DocuWorksAPI.XDW_POLYGON_CLOSE)Enum.Parse(typeof(DocuWorksAPI.XDW_POLYGON_CLOSE_JA), value); }
                    catch { ThrowExceptionCanNotUse(value); }

                    Value = tmpValue;
                }
            }

            /// <summary>属性値を表すプロパティ</summary>
            public Object Any
            {
                // Reading Any always gives the Japanese name of the current value.
                get { return Ja; }
                set
                {
                    if (value == null)
                        return;

                    try
                    {
                        // Strings are tried as Japanese names first, because Ja and En take
                        // different spellings of the same values.
                        if (value is String)
                        {
                            String from = value as String;
                            try
                            { Ja = from; }
                            catch (DocuWorksException e) when (e.ErrorNo == -1)
                            { En = from; }
                        }
                        else if (value is int)
                        {
                            Int32 from = (Int32)value;

                            // The int is cast without validation, so an undefined number is stored
                            // and written as it is.
                            Value = (DocuWorksAPI.XDW_POLYGON_CLOSE)from;
                        }
                        else if (value is DocuWorksAPI.XDW_POLYGON_CLOSE)
                        {
                            DocuWorksAPI.XDW_POLYGON_CLOSE  from = (DocuWorksAPI.XDW_POLYGON_CLOSE)value;

                            Value = from;
                        }
                        else if (value is DocuWorksAPI.XDW_POLYGON_CLOSE_JA)
                        {
                            DocuWorksAPI.XDW_POLYGON_CLOSE_JA   from = (DocuWorksAPI.XDW_POLYGON_CLOSE_JA)value;

                            // A Japanese enum value is cast to the English enum by number before
                            // it is stored.
                            Value = (DocuWorksAPI.XDW_POLYGON_CLOSE)from;
                        }
                        else if (value is PropertyAttributeClose)
                        {
                            PropertyAttributeClose  from = value as PropertyAttributeClose;

                            Value = from.Value;
                        }
                        else
                            throw new Exception();
                    }
                    catch (Exception e) when (!(e is DocuWorksException))
                    {
                        // Turns the bare Exception for an unsupported type, or any other
                        // non-DocuWorks error, into the library's "value cannot be used"
                        // exception.
                        ThrowExceptionCanNotUse(value);
                    }
                }
            }

            /// <summary>属性値が定義済みかどうかを判定する</summary>
            /// <returns>true:定義済み / false:未定義</returns>
            public bool IsDefined()
            {
                // Checks the cached field directly and does not load from the annotation, so on an
                // instance not yet read it tests the value set at construction.
                return Enum.IsDefined(typeof(DocuWorksAPI.XDW_POLYGON_CLOSE), mValue);
            }

            /// <summary>指定された属性値が定義済みかどうかを判定する</summary>
            /// <param name="value">参照する属性値</param>
            /// <returns>true:定義済み / false:未定義</returns>
            public bool IsDefined(DocuWorksAPI.XDW_POLYGON_CLOSE value)
            {
                return Enum.IsDefined(typeof(DocuWorksAPI.XDW_POLYGON_CLOSE), value);
            }

            /// <summary>指定された属性値が定義済みかどうかを判定する</summary>
            /// <param name="value">参照する属性値</param>
            /// <returns>true:定義済み / false:未定義</returns>
            public bool IsDefined(DocuWorksAPI.XDW_POLYGON_CLOSE_JA value)
            {
                return Enum.IsDefined(typeof(DocuWorksAPI.XDW_POLYGON_CLOSE), (DocuWorksAPI.XDW_POLYGON_CLOSE)value);
            }

            /// <summary>指定された属性値が定義済みかどうかを判定する</summary>
            /// <param name="value">参照する属性値</param>
            /// <returns>true:定義済み / false:未定義</returns>
            public bool IsDefined(int value)
            {
                return Enum.IsDefined(typeof(DocuWorksAPI.XDW_POLYGON_CLOSE), value);
            }

            /// <summary>指定された属性値が定義済みかどうかを判定する</summary>
            /// <param name="value">参照する属性値</param>
            /// <returns>true:定義済み / false:未定義</returns>
            public bool IsDefined(string value)
            {
                // Enum.IsDefined with a string matches member names exactly, including case, so
                // text is accepted only if it names a member of either enum.
                return Enum.IsDefined(typeof(DocuWorksAPI.XDW_POLYGON_CLOSE), value) || Enum.IsDefined(typeof(DocuWorksAPI.XDW_POLYGON_CLOSE_JA), value);
            }

            /// <summary>指定された属性値が対象のプロパティ値で有効であるかを判定する</summary>
            /// <param name="value">フラグを含む属性値</param>
            public bool HasFlag(DocuWorksAPI.XDW_POLYGON_CLOSE value)
            {
                // Enum.HasFlag is true when every bit set in the argument is also set in Value,
                // and Value is loaded from the annotation first if needed.
                return Value.HasFlag(value);
            }

            /// <summary>指定された属性値が対象のプロパティ値で有効であるかを判定する</summary>
            /// <param name="value">フラグを含む属性値</param>
            public bool HasFlag(DocuWorksAPI.XDW_POLYGON_CLOSE_JA value)
            {
                return Value.HasFlag((DocuWorksAPI.XDW_POLYGON_CLOSE)value);
            }

            /// <summary>指定された属性値が対象のプロパティ値で有効であるかを判定する</summary>
            /// <param name="value">フラグを含む属性値</param>
            public bool HasFlag(int value)
            {
                return Value.HasFlag((DocuWorksAPI.XDW_POLYGON_CLOSE)value);
            }

            /// <summary>指定された属性値が対象のプロパティ値で有効であるかを判定する</summary>
            /// <param name="value">フラグを含む属性値</param>
            public bool HasFlag(string value)
            {
                // A temporary instance parses the text through Any, and any failure there, such as
                // an unknown name, makes the result false instead of throwing.
                try
                { return Value.HasFlag(new PropertyAttributeClose(value).Value); }
                catch { }

                return false;
            }
        }

        /// <summary>アノテーションの線画が水平もしくは垂直に移動する量を表す PropertyAttributeInt</summary>
        public class PropertyAttributeVectorOfStraightLine :
            PropertyAttributeInt
        {
            /// <summary>パラメータのないコンストラクタ</summary>
            public PropertyAttributeVectorOfStraightLine()
                : base(0.0)
            { }

            /// <summary>属性値で指定して PropertyAttributeVectorOfStraightLine を構築する</summary>
            /// <param name="value">属性値</param>
            public PropertyAttributeVectorOfStraightLine(int value)
                : base(value, 2)
            { }
            /// <summary>属性値を文字列で指定して PropertyAttributeVectorOfStraightLine を構築する</summary>
            /// <param name="value">属性値を表す文字列</param>
            public PropertyAttributeVectorOfStraightLine(string value)
                : base(value, 2)
            { }
            /// <summary>属性値を説明付きパラメータで指定して PropertyAttributeVectorOfStraightLine を構築する</summary>
            /// <param name="value">説明付きの属性値</param>
            public PropertyAttributeVectorOfStraightLine(object value)
                : base(value, 2)
            { }

            /// <summary>DocuWorksAnnotation とアトリビュート名を指定して PropertyAttributeVectorOfStraightLine を構築する</summary>
            /// <param name="annotation">アトリビュートを持つ DocuWorksAnnotation</param>
            /// <param name="attributeName">アトリビュート名</param>
            /// <remarks>文書・ページ・注釈から属性を取得するための初期化処理や文書へ属性を設定するときに使われる情報を初期化する</remarks>
            public PropertyAttributeVectorOfStraightLine(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName)
                : base(0, 2)
            {
                // Keeping the parent and name, and clearing mAttributeValue, makes the first Value
                // read derive the number from the annotation's Points.
                mParentAnnotation = annotation;
                mAttributeName = attributeName;
                mAttributeValue = null;
            }

            /// <summary>属性値の int 値を表すプロパティ</summary>
            public override int Value
            {
                get
                {
                    // The result is derived once and then cached, because mAttributeValue is set
                    // to its text afterwards.
                    if (mAttributeValue == null)
                    {
                        if (mParentAnnotation != null)
                        {
                            // Needs at least two points; the second point's X or Y is the movement
                            // for HorVec or VerVec.
                            DocuWorksAPI.XDW_POINT[] v = mParentAnnotation.Attributes.Points.Value;
                            if (v.Length < 2)
                                throw new DocuWorksException(String.Format("座標データの数が不足しています。指定された値 [{0}]", v.Length));

                            switch (mAttributeName)
                            {
                                case DocuWorksAPI.XDW_ATN.HorVec:
                                    // For example, with points (0,0) and (1500,-300), HorVec reads
                                    // 1500 and VerVec reads -300.
                                    mValue = v[1].X.Value;
                                    break;
                                case DocuWorksAPI.XDW_ATN.VerVec:
                                    mValue = v[1].Y.Value;
                                    break;
                                default:
                                    throw new DocuWorksException("X座標上の移動量かY座標上の移動量を指定してください。指定された値 [" + _AttributeName() + "]");
                            }
                        }

                        // Marks the value as loaded. A detached instance also sets this and keeps
                        // the value given to its constructor.
                        mAttributeValue = mValue.ToString();
                    }
                    return mValue;
                }
                set
                {
                    // Reading Value first makes sure the cached number reflects the Points before
                    // it is compared.
                    if (Value == value)
                        return;

                    if (mParentAnnotation != null)
                    {
                        // Each point is rebuilt through the XDW_POINT copy constructor, so editing
                        // v does not touch the array Points handed out.
                        DocuWorksAPI.XDW_POINT[] v = Array.ConvertAll(mParentAnnotation.Attributes.Points.Value, p => new DocuWorksAPI.XDW_POINT(p));
                        if (v.Length < 2)
                            throw new DocuWorksException(String.Format("座標データの数が不足しています。指定された値 [{0}]", v.Length));

                        switch (mAttributeName)
                        {
                            case DocuWorksAPI.XDW_ATN.HorVec:
                                // XDW_POINT is changed in a copy of the array, and the copy is then
                                // assigned to Points, so that Points sees the change and writes it
                                // to the annotation.
                                v[1].X.Value = value;
                                break;
                            case DocuWorksAPI.XDW_ATN.VerVec:
                                v[1].Y.Value = value;
                                break;
                            default:
                                throw new DocuWorksException("X座標上の移動量かY座標上の移動量を指定してください。指定された値 [" + _AttributeName() + "]");
                        }
                        // Writing the whole array back through Points.Value is what reaches the
                        // annotation; editing v alone would change nothing in the document.
                        mParentAnnotation.Attributes.Points.Value = v;
                    }

                    // The cache is updated only after the write to Points has succeeded, since a
                    // throw above skips this line.
                    mValue = value;
                }
            }

            /// <summary>mm 換算の英語表記の文字列値を表すプロパティ</summary>
            public override string En
            {
                // Divides by mUnit in decimal, so no binary rounding occurs. For example, with a
                // unit of 100, a Value of 1234 gives "12.34".
                get { return ((decimal)Value / (decimal)mUnit).ToString(); }
                set
                {
                    if (String.IsNullOrWhiteSpace(value))
                        return;
                    decimal v;
                    if (!decimal.TryParse(value, out v))
                        throw new DocuWorksException(_AttributeNameAndParticle(AttributeNameParticleType.に) + "数字を指定してください。指定された値 [" + value + "]");

                    // The decimal cast to int truncates toward zero, so with a unit of 100,
                    // "12.345" gives 1234. A number outside the int range throws
                    // OverflowException.
                    Value = (int)(v * (decimal)mUnit);
                }
            }

            /// <summary>mm 換算の日本語表記の文字列値を表すプロパティ</summary>
            public override string Ja
            {
                get { return ((decimal)Value / (decimal)mUnit).ToString(); }
                set
                {
                    if (String.IsNullOrWhiteSpace(value))
                        return;
                    decimal v;
                    if (!decimal.TryParse(value, out v))
                        throw new DocuWorksException(_AttributeNameAndParticle(AttributeNameParticleType.に) + "数字を指定してください。指定された値 [" + value + "]");

                    // Same conversion as the En setter, so both text forms accept and produce the
                    // same numbers.
                    Value = (int)(v * (decimal)mUnit);
                }
            }
        }

        /// <summary>アノテーションの図形始点位置を表すプロパティ</summary>
        public class PropertyAttributeStartPositionOfStraightLine :
            PropertyAttributeInt
        {
            /// <summary>
            /// Subtracted from the requested start position when the annotation's HorPos or VerPos
            /// is computed in the setter below.
            /// </summary>
            private static readonly int MARGIN = 500;

            /// <summary>パラメータのないコンストラクタ</summary>
            public PropertyAttributeStartPositionOfStraightLine()
                : base(0.0)
            { }

            /// <summary>属性値で指定して PropertyAttributeStartPositionOfStraightLine を構築する</summary>
            /// <param name="value">属性値</param>
            public PropertyAttributeStartPositionOfStraightLine(int value)
                : base(value, 2)
            { }
            /// <summary>属性値を文字列で指定して PropertyAttributeStartPositionOfStraightLine を構築する</summary>
            /// <param name="value">属性値を表す文字列</param>
            public PropertyAttributeStartPositionOfStraightLine(string value)
                : base(value, 2)
            { }

            /// <summary>DocuWorksAnnotation とアトリビュート名を指定して PropertyAttributeStartPositionOfStraightLine を構築する</summary>
            /// <param name="annotation">アトリビュートを持つ DocuWorksAnnotation</param>
            /// <param name="attributeName">アトリビュート名</param>
            /// <remarks>文書・ページ・注釈から属性を取得するための初期化処理や文書へ属性を設定するときに使われる情報を初期化する</remarks>
            public PropertyAttributeStartPositionOfStraightLine(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName)
                : base(0, 2)
            {
                // As with the vector attribute, the value is left unloaded so the first read takes
                // it from the first point in Points.
                mParentAnnotation = annotation;
                mAttributeName = attributeName;
                mAttributeValue = null;
            }

            /// <summary>属性値の int 値を表すプロパティ</summary>
            public override int Value
            {
                get
                {
                    if (mAttributeValue == null)
                    {
                        if (mParentAnnotation != null)
                        {
                            // The first point holds the start position, and at least two points
                            // must exist even though only the first is read here.
                            DocuWorksAPI.XDW_POINT[] v = mParentAnnotation.Attributes.Points.Value;
                            if (v.Length < 2)
                                throw new DocuWorksException(String.Format("座標データの数が不足しています。指定された値 [{0}]", v.Length));

                            switch (mAttributeName)
                            {
                                case DocuWorksAPI.XDW_ATN.HorPosStart:
                                    // HorPosStart reads the first point's X and VerPosStart its Y;
                                    // any other name throws.
                                    mValue = v[0].X.Value;
                                    break;
                                case DocuWorksAPI.XDW_ATN.VerPosStart:
                                    mValue = v[0].Y.Value;
                                    break;
                                default:
                                    throw new DocuWorksException("X座標始点かY座標始点を指定してください。指定された値 [" + _AttributeName() + "]");
                            }
                        }

                        mAttributeValue = mValue.ToString();
                    }
                    return mValue;
                }
                set
                {
                    // An unchanged start position returns before the arrowhead or position is
                    // touched.
                    if (Value == value)
                        return;

                    if (mParentAnnotation != null)
                    {
                        // 値を変更する場合には矢じり位置を initValue に戻す
                        DocuWorksAPI.XDW_LINE_AH_TYPE    initValue = mParentAnnotation.Attributes.ArrowheadType.Value;
                        // The arrowhead type is set to NONE before the position change, and the
                        // finally block restores it even if the change throws.
                        try
                        {
                            // Only a type other than NONE is switched off and later restored, so
                            // an annotation with no arrowhead is left alone.
                            if (initValue != DocuWorksAPI.XDW_LINE_AH_TYPE.NONE)
                                mParentAnnotation.Attributes.ArrowheadType.Value = DocuWorksAPI.XDW_LINE_AH_TYPE.NONE;

                            // 値を変更する場合には終点位置が移動しないように調整する
                            DocuWorksAPI.XDW_POINT[] v = mParentAnnotation.Attributes.Points.Value;
                            // The points are read after the arrowhead has been switched off, so
                            // they reflect the annotation in that state.
                            if (v.Length < 2)
                                throw new DocuWorksException(String.Format("座標データの数が不足しています。指定された値 [{0}]", v.Length));

                            switch (mAttributeName)
                            {
                                case DocuWorksAPI.XDW_ATN.HorPosStart:
                                    int horPos = v[1].X.Value;
                                    // The end offset is added only when it is negative. For
                                    // example, a start of 3000 with v[1].X = -800 sets HorPos to
                                    // 3000 - 500 - 800 = 1700, and with v[1].X = 800 it sets 2500.
                                    mParentAnnotation.Attributes.HorPos.Value = value - MARGIN + ((horPos < 0) ? horPos : 0);
                                    break;
                                case DocuWorksAPI.XDW_ATN.VerPosStart:
                                    int verPos = v[1].Y.Value;
                                    // Same rule on the vertical axis, using the second point's Y.
                                    mParentAnnotation.Attributes.VerPos.Value = value - MARGIN + ((verPos < 0) ? verPos : 0);
                                    break;
                                default:
                                    throw new DocuWorksException("X座標始点かY座標始点を指定してください。指定された値 [" + _AttributeName() + "]");
                            }
                        }
                        finally
                        {
                            // Restores the arrowhead type saved before the change, only when it
                            // was not NONE at the start.
                            if (initValue != DocuWorksAPI.XDW_LINE_AH_TYPE.NONE)
                                mParentAnnotation.Attributes.ArrowheadType.Value = initValue;
                        }
                    }

                    // The cache takes the requested start position directly and is not recomputed
                    // from Points.
                    mValue = value;
                }
            }

            /// <summary>mm 換算の英語表記の文字列値を表すプロパティ</summary>
            public override string En
            {
                get { return ((decimal)Value / (decimal)mUnit).ToString(); }
                set
                {
                    if (String.IsNullOrWhiteSpace(value))
                        return;
                    decimal v;
                    if (!decimal.TryParse(value, out v))
                        throw new DocuWorksException(_AttributeNameAndParticle(AttributeNameParticleType.に) + "数字を指定してください。指定された値 [" + value + "]");

                    // Converts millimetre text to the stored integer by multiplying by mUnit and
                    // truncating, just as the vector attribute does.
                    Value = (int)(v * (decimal)mUnit);
                }
            }

            /// <summary>mm 換算の日本語表記の文字列値を表すプロパティ</summary>
            public override string Ja
            {
                get { return ((decimal)Value / (decimal)mUnit).ToString(); }
                set
                {
                    if (String.IsNullOrWhiteSpace(value))
                        return;
                    decimal v;
                    if (!decimal.TryParse(value, out v))
                        throw new DocuWorksException(_AttributeNameAndParticle(AttributeNameParticleType.に) + "数字を指定してください。指定された値 [" + value + "]");

                    // Same conversion as the En setter.
                    Value = (int)(v * (decimal)mUnit);
                }
            }
        }

        /// <summary>アノテーションのキーを表す PropertyAttributeBase</summary>
        public class PropertyAttributeAnnotationKey :
            PropertyAttributeString
        {
            /// <summary>パラメータのないコンストラクタ</summary>
            public PropertyAttributeAnnotationKey()
            { }

            /// <summary>属性値を文字列で指定して PropertyAttributeAnnotationKey を構築する</summary>
            /// <param name="value">属性値を表す文字列</param>
            public PropertyAttributeAnnotationKey(string value)
                : base(value)
            { }

            /// <summary>属性値を説明付きパラメータで指定して PropertyAttributeAnnotationKey を構築する</summary>
            /// <param name="value">説明付きの属性値</param>
            public PropertyAttributeAnnotationKey(object value)
                : base(value)
            { }

            /// <summary>DocuWorksAnnotation を指定して PropertyAttributeAnnotationKey を構築する</summary>
            /// <param name="annotation">アトリビュートを持つ DocuWorksAnnotation</param>
            /// <remarks>文書・ページ・注釈から属性を取得するための初期化処理や文書へ属性を設定するときに使われる情報を初期化する</remarks>
            public PropertyAttributeAnnotationKey(DocuWorksAnnotation annotation)
              : base("")
            {
                // The key attribute name is fixed here, and clearing mAttributeValue makes the
                // first read fetch the annotation's Key.
                mParentAnnotation = annotation;
                mAttributeName = DocuWorksAPI.XDW_ATN.Key;
                mAttributeValue = null;
            }

            /// <summary>属性値の値を表す string 値を表すプロパティ</summary>
            public override string Value
            {
                get
                {
                    // The key is fetched once and cached; a detached instance caches its own
                    // string.
                    if (mAttributeValue == null)
                    {
                        if (mParentAnnotation != null)
                            mValue= mParentAnnotation.Key;

                        mAttributeValue = mValue;
                    }

                    return mValue;
                }
                set
                {
                    // An attached key is read-only; only a detached instance may change its value.
                    if (mParentAnnotation != null)
                        throw new DocuWorksException("アノテーションキーは読み取り専用です。");

                    // Null is stored as an empty string, so Value never returns null for a
                    // detached instance.
                    if (value == null)
                        value = "";

                    // For a detached instance Value returns the cached string, so this only skips
                    // a redundant assignment.
                    if (Value == value)
                        return;

                    mValue = value;
                }
            }
        }

        /// <summary>付箋内に存在するテキストアノテーションの文字列を表すプロパティ</summary>
        public class PropertyAttributeTextOnFusen :
            PropertyAttributeString
        {
            /// <summary>パラメータのないコンストラクタ</summary>
            public PropertyAttributeTextOnFusen()
            { }

            /// <summary>属性値を文字列で指定して PropertyAttributeTextOnFusen を構築する</summary>
            /// <param name="value">属性値を表す文字列</param>
            public PropertyAttributeTextOnFusen(string value)
                : base(value)
            { }

            /// <summary>属性値を説明付きパラメータで指定して PropertyAttributeTextOnFusen を構築する</summary>
            /// <param name="value">説明付きの属性値</param>
            public PropertyAttributeTextOnFusen(object value)
                : base(value)
            { }

            /// <summary>DocuWorksAnnotation とアトリビュート名を指定して PropertyAttributeTextOnFusen を構築する</summary>
            /// <param name="annotation">アトリビュートを持つ DocuWorksAnnotation</param>
            /// <param name="attributeName">アトリビュート名</param>
            /// <remarks>文書・ページ・注釈から属性を取得するための初期化処理や文書へ属性を設定するときに使われる情報を初期化する</remarks>
            public PropertyAttributeTextOnFusen(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName)
                : base("")
            {
                // Only TextOnFusen and TextRecursiveOnFusen are accepted; any other name throws
                // before the instance is usable.
                mParentAnnotation = annotation;
                // mAttributeName is set only after the check passes, because the default case
                // throws.
                switch (attributeName)
                {
                    case DocuWorksAPI.XDW_ATN.TextOnFusen:
                    case DocuWorksAPI.XDW_ATN.TextRecursiveOnFusen:
                        break;
                    default:
                        throw new DocuWorksException(String.Format("指定できないアトリビュート名です。 {0}", attributeName));
                }
                mAttributeName = attributeName;
            }

            /// <summary>属性値の値を表す string 値を表すプロパティ</summary>
            public override string Value
            {
                get
                {
                    // The text is recomputed on every read and never cached, so it follows changes
                    // to the sticky note's children.
                    if (mParentAnnotation != null)
                    {
                        // An attached annotation that is not a sticky note, or has no children,
                        // reads as an empty string.
                        mValue = "";

                        DocuWorksAPI.XDW_ANNOTATION_INFO anoInfo = mParentAnnotation.Info;
                        // Child annotations are looked at only when the type is FUSEN and the info
                        // reports more than zero children.
                        if (anoInfo.AnnotationType.Value == DocuWorksAPI.XDW_AID.FUSEN && 0 < anoInfo.ChildAnnotations.Value)
                        {
                            IEnumerable<DocuWorksAnnotation>    childAnnotations = null;
                            // The default case comes first but is matched only for names other
                            // than the two cases; the constructor allows only those two names.
                            switch (mAttributeName)
                            {
                                default:
                                    throw new DocuWorksException(String.Format("使用できないアトリビュート名です。 {0}", mAttributeName));
                                case DocuWorksAPI.XDW_ATN.TextOnFusen:
                                    childAnnotations = mParentAnnotation.Annotations;
                                    break;
                                case DocuWorksAPI.XDW_ATN.TextRecursiveOnFusen:
                                    // The recursive name walks nested child annotations through
                                    // the flattening helper, while TextOnFusen takes only direct
                                    // children.
                                    childAnnotations = CreateFlatChildAnnotationsRecursive(mParentAnnotation.Annotations);
                                    break;
                            }

                            List<string> strs = new List<string>();
                            foreach (DocuWorksAnnotation anno in childAnnotations)
                            {
                                // Only TEXT annotations contribute; other child types are skipped.
                                switch (anno.Info.AnnotationType.Value)
                                {
                                    case DocuWorksAPI.XDW_AID.TEXT:
                                        strs.Add(anno.Attributes.Text.Value);
                                        break;
                                }
                            }
                            // Texts are joined with a tab in enumeration order. For example,
                            // children "A" and "B" give "A\tB", and no text children give "".
                            mValue = String.Join("\t", strs);
                        }
                    }

                    return mValue;
                }
                set
                {
                    // The message names the attribute by casting it to the Japanese enum.
                    if (mParentAnnotation != null)
                        throw new DocuWorksException(String.Format("{0}は読み取り専用です。", (DocuWorksAPI.XDW_ATN_JA)mAttributeName));

                    if (value == null)
                        value = "";

                    // A detached instance returns its stored string from Value, so this compares
                    // against that.
                    if (Value == value)
                        return;

                    mValue = value;
                }
            }
        }

        /// <summary>アノテーション情報の属性を保持する属性クラスの基底クラスを表すクラス</summary>
        /// <remarks>文書・ページ・注釈から属性を取得するための初期化処理や文書へ属性を設定するときに使われる情報を持つ</remarks>
        public abstract class PropertyAnnotationInfoBase :
            DocuWorksBase
        {
            /// <summary>属性を取得したアノテーションの DocuWorksAnnotation</summary>
            protected DocuWorksAnnotation           mParentAnnotation;

            /// <summary>属性を取得したアノテーションのアトリビュート名</summary>
            protected DocuWorksAPI.XDW_ATN            mAttributeName;

            /// <summary>属性値の string 値</summary>
            protected string                        mPropertyValue;

            /// <summary>属性値の int 値</summary>
            protected int                           mIntPropertyValue;

            /// <summary>パラメータのないコンストラクタ</summary>
            protected PropertyAnnotationInfoBase()
            {
                // Text is only a starting name; the second constructor replaces it with the given
                // attribute name.
                mAttributeName = DocuWorksAPI.XDW_ATN.Text;
                mPropertyValue = "";
                mIntPropertyValue = 0;
            }

            /// <summary>DocuWorksAnnotation とアトリビュート名を指定して PropertyAnnotationInfoBase を構築する</summary>
            /// <param name="annotation">アトリビュートを持つ DocuWorksAnnotation</param>
            /// <param name="attributeName">アトリビュート名</param>
            protected PropertyAnnotationInfoBase(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName)
                : this()
            {
                mParentAnnotation = annotation;
                mAttributeName = attributeName;

                // Only position and size names load a number here; for any other name the integer
                // stays 0 and the text becomes "0".
                switch (mAttributeName)
                {
                    case DocuWorksAPI.XDW_ATN.HorPos:
                        mIntPropertyValue = _AnnotationInfo.HorPos.Value;
                        break;
                    case DocuWorksAPI.XDW_ATN.VerPos:
                        mIntPropertyValue = _AnnotationInfo.VerPos.Value;
                        break;
                    case DocuWorksAPI.XDW_ATN.Width:
                        double width;
                        // A bitmap's width is taken from the VisualWidth user attribute when it is
                        // present and parses. It is scaled by 100 and rounded, so "12.34" gives
                        // 1234. Otherwise the width from the annotation info is used, and the same
                        // rule applies to the height.
                        if (_AnnotationInfo.AnnotationType.Value == DocuWorksAPI.XDW_AID.BITMAP
                          && mParentAnnotation.UserAttributes.ContainsKey("VisualWidth")
                          && double.TryParse(mParentAnnotation.UserAttributes["VisualWidth"], out width))
                            mIntPropertyValue = (int)Math.Round(width * 100.0);
                        else
                            mIntPropertyValue = _AnnotationInfo.Width.Value;
                        // See the note above for Width; Height follows the same rule.
                        break;
                    case DocuWorksAPI.XDW_ATN.Height:
                        // Uses the VisualHeight user attribute for bitmaps, scaled by 100 and
                        // rounded. Otherwise it uses the info's Height.
                        double height;
                        if (_AnnotationInfo.AnnotationType.Value == DocuWorksAPI.XDW_AID.BITMAP
                          && mParentAnnotation.UserAttributes.ContainsKey("VisualHeight")
                          && double.TryParse(mParentAnnotation.UserAttributes["VisualHeight"], out height))
                            mIntPropertyValue = (int)Math.Round(height * 100.0);
                        else
                            mIntPropertyValue = _AnnotationInfo.Height.Value;
                        break;
                }
                // Keeps the text form in step with the loaded integer.
                mPropertyValue = mIntPropertyValue.ToString();
            }

            /// <summary>文書情報へのアクセス可否を判定する</summary>
            protected void ValidateDocumentHandle(int stackCount = 0)
            { ValidateDocumentHandle(mParentAnnotation?.ParentAnnotations?.ParentPage?.ParentPages?.ParentDocument, stackCount + 1); }

            /// <summary>DocuWorksAPI.XDW_DOCUMENT_HANDLE を取得する</summary>
            protected DocuWorksAPI.XDW_DOCUMENT_HANDLE _DocumentHandle
            { get { return mParentAnnotation?.ParentAnnotations?.ParentPage?.ParentPages?.ParentDocument?.Handle ?? new DocuWorksAPI.XDW_DOCUMENT_HANDLE(); } }

            /// <summary>DocuWorksAPI.XDW_ANNOTATION_INFO を取得する</summary>
            protected DocuWorksAPI.XDW_ANNOTATION_INFO _AnnotationInfo
            { get { return mParentAnnotation?.Info ?? new DocuWorksAPI.XDW_ANNOTATION_INFO(); } }

            /// <summary>アノテーション情報に設定値を保存する</summary>
            /// <param name="value">属性値</param>
            protected void _SetAnnotationInfo(int value)
            {
                // Silently does nothing when the document handle, annotation handle or annotation
                // type is missing, so a detached instance never reaches the API.
                if (_DocumentHandle.Value == System.IntPtr.Zero
                 || _AnnotationInfo.Handle.Value == System.IntPtr.Zero
                 || _AnnotationInfo.AnnotationType.Value == DocuWorksAPI.XDW_AID.NONE
                    )
                    return;

                // Names other than the four position and size attributes fall through with no
                // effect.
                switch (mAttributeName)
                {
                    case DocuWorksAPI.XDW_ATN.HorPos:
                        // The API call comes first, and the info field is updated only if it did
                        // not throw.
                        _SetAnnotationPosition(value, _AnnotationInfo.VerPos.Value);
                        _AnnotationInfo.HorPos.Value = value;
                        break;
                    case DocuWorksAPI.XDW_ATN.VerPos:
                        _SetAnnotationPosition(_AnnotationInfo.HorPos.Value, value);
                        _AnnotationInfo.VerPos.Value = value;
                        break;
                    case DocuWorksAPI.XDW_ATN.Width:
                        _SetAnnotationSize(value, _AnnotationInfo.Height.Value);
                        _AnnotationInfo.Width.Value = value;
                        break;
                    case DocuWorksAPI.XDW_ATN.Height:
                        _SetAnnotationSize(_AnnotationInfo.Width.Value, value);
                        _AnnotationInfo.Height.Value = value;
                        break;
                }
            }

            /// <summary>アノテーション位置の変更</summary>
            /// <param name="horPos">變更後のアノテーションの水平位置</param>
            /// <param name="verPos">變更後のアノテーションの垂直位置</param>
            protected void _SetAnnotationPosition(int horPos, int verPos)
            {
                // Checks the owning document before the native call; stackCount 0 is passed into
                // the chain-walking overload.
                ValidateDocumentHandle(0);

                // Moves the annotation in one call using both coordinates; the caller supplies the
                // axis that is not changing.
                int err = DocuWorksAPI.XDW_SetAnnotationPosition(_DocumentHandle, _AnnotationInfo.Handle, horPos, verPos);
                if (err != 0)
                    throw new DocuWorksException(new DocuWorksException.StackInfo(2), err, String.Format("アノテーションの位置の設定に失敗しました。指定された値 [{0}, {1}]", horPos, verPos));

                // Records the requested coordinates in the Specified attributes after the move has
                // succeeded.
                mParentAnnotation.Attributes.HorPosSpecified.Value = horPos;
                mParentAnnotation.Attributes.VerPosSpecified.Value = verPos;
                // Assigning true again when it is already true makes the FitOnPage setter run
                // again after the move.
                if (mParentAnnotation.FitOnPage)
                    mParentAnnotation.FitOnPage = true;
            }

            /// <summary>アノテーションサイズの変更</summary>
            /// <param name="width">変更後のアノテーションの幅</param>
            /// <param name="height">変更後のアノテーションの高さ</param>
            protected void _SetAnnotationSize(int width, int height)
            {
                ValidateDocumentHandle(0);

                // サイズを変更すると水平位置Originが変わることがあるので、
                // 変更前の値に戻す
                bool        horPosFixedOriginFlg = false;
                // Both flags follow the same rule: a parent origin on the right or bottom, or a
                // parent on the left or top with an own origin on the opposite side, means the
                // origin value is saved and restored.
                int         horPosOrigin = 0;
                // On the horizontal axis, a parent origin on the left needs the restore only when
                // the annotation's own origin is on the right; a parent origin on the right always
                // needs it.
                switch (mParentAnnotation.ParentOrigin)
                {
                    case DocuWorksAnnotation.ORIGIN_TYPE.LeftTop:
                    case DocuWorksAnnotation.ORIGIN_TYPE.LeftBottom:
                        switch (mParentAnnotation.Origin)
                        {
                            case DocuWorksAnnotation.ORIGIN_TYPE.RightTop:
                            case DocuWorksAnnotation.ORIGIN_TYPE.RightBottom:
                                horPosFixedOriginFlg = true;
                                break;
                        }
                        break;
                    case DocuWorksAnnotation.ORIGIN_TYPE.RightTop:
                    case DocuWorksAnnotation.ORIGIN_TYPE.RightBottom:
                        horPosFixedOriginFlg = true;
                        break;
                }
                // The origin value is captured before resizing, because XDW_SetAnnotationSize may
                // change it.
                if (horPosFixedOriginFlg)
                    horPosOrigin = mParentAnnotation.Attributes.HorPosOrigin.Value;

                // サイズを変更すると垂直位置Originが変わるので、変更前の値に戻す
                bool        verPosFixedOriginFlg = false;
                int         verPosOrigin = 0;
                // On the vertical axis, a parent origin at the top needs the restore only when the
                // annotation's own origin is at the bottom; a parent origin at the bottom always
                // needs it.
                switch (mParentAnnotation.ParentOrigin)
                {
                    case DocuWorksAnnotation.ORIGIN_TYPE.LeftTop:
                    case DocuWorksAnnotation.ORIGIN_TYPE.RightTop:
                        switch (mParentAnnotation.Origin)
                        {
                            case DocuWorksAnnotation.ORIGIN_TYPE.LeftBottom:
                            case DocuWorksAnnotation.ORIGIN_TYPE.RightBottom:
                                verPosFixedOriginFlg = true;
                                break;
                        }
                        break;
                    case DocuWorksAnnotation.ORIGIN_TYPE.LeftBottom:
                    case DocuWorksAnnotation.ORIGIN_TYPE.RightBottom:
                        verPosFixedOriginFlg = true;
                        break;
                }
                // Captured before the resize for the same reason as the horizontal origin.
                if (verPosFixedOriginFlg)
                    verPosOrigin = mParentAnnotation.Attributes.VerPosOrigin.Value;

                if (DocuWorks.Debug)
                {
                    DocuWorks.DebugWriteLine("_SetAnnotationAttribute: FixedOrigin");
                    DocuWorks.DebugWriteLine("  horPosFixedOriginFlg: [{0}]", horPosFixedOriginFlg);
                    DocuWorks.DebugWriteLine("  horPosOrigin:         [{0}]", horPosOrigin);
                    DocuWorks.DebugWriteLine("  verPosFixedOriginFlg: [{0}]", verPosFixedOriginFlg);
                    DocuWorks.DebugWriteLine("  verPosOrigin:         [{0}]", verPosOrigin);
                    DocuWorks.DebugWriteLine("");
                }

                // A non-zero result throws, and the origin restore and bitmap user attributes
                // below are then skipped.
                int err = DocuWorksAPI.XDW_SetAnnotationSize(_DocumentHandle, _AnnotationInfo.Handle, width, height);
                if (err != 0)
                    throw new DocuWorksException(new DocuWorksException.StackInfo(2), err, String.Format("アノテーションのサイズの設定に失敗しました。指定された値 [{0}, {1}]", width, height));

                if (horPosFixedOriginFlg)
                {
                    if (DocuWorks.Debug)
                    {
                        DocuWorks.DebugWriteLine("  Attribute変更直後");
                        DocuWorks.DebugWriteLine("    mParentAnnotation.Attribute.HorPosOrigin.Value: [{0}]", mParentAnnotation.Attributes.HorPosOrigin.Value);
                        DocuWorks.DebugWriteLine("");
                    }

                    // Writes the saved origin back only when the resize changed it, so no extra
                    // write happens otherwise.
                    if (mParentAnnotation.Attributes.HorPosOrigin.Value != horPosOrigin)
                        mParentAnnotation.Attributes.HorPosOrigin.Value = horPosOrigin;

                    if (DocuWorks.Debug)
                    {
                        DocuWorks.DebugWriteLine("  HorPosOrigin復元後");
                        DocuWorks.DebugWriteLine("    mParentAnnotation.Attribute.HorPosOrigin.Value: [{0}]", mParentAnnotation.Attributes.HorPosOrigin.Value);
                        DocuWorks.DebugWriteLine("");
                    }
                }
                if (verPosFixedOriginFlg)
                {
                    if (DocuWorks.Debug)
                    {
                        DocuWorks.DebugWriteLine("  Attribute変更直後");
                        DocuWorks.DebugWriteLine("    mParentAnnotation.Attribute.VerPosOrigin.Value: [{0}]", mParentAnnotation.Attributes.VerPosOrigin.Value);
                        DocuWorks.DebugWriteLine("");
                    }

                    // Restores the vertical origin under the same rule.
                    if (mParentAnnotation.Attributes.VerPosOrigin.Value != verPosOrigin)
                        mParentAnnotation.Attributes.VerPosOrigin.Value = verPosOrigin;

                    if (DocuWorks.Debug)
                    {
                        DocuWorks.DebugWriteLine("  HorPosOrigin復元後");
                        DocuWorks.DebugWriteLine("    mParentAnnotation.Attribute.VerPosOrigin.Value: [{0}]", mParentAnnotation.Attributes.VerPosOrigin.Value);
                        DocuWorks.DebugWriteLine("");
                    }
                }

                // Only bitmaps store their size as user attributes, which the
                // PropertyAnnotationInfoBase constructor reads back.
                if (mParentAnnotation.Info.AnnotationType.Value == DocuWorksAPI.XDW_AID.BITMAP)
                {
                    // Stores the size divided by 100 with format "#.00". For example, 1234 gives
                    // "12.34" and 50 gives ".50", which double.TryParse reads back as 0.5 and the
                    // constructor turns into 50.
                    mParentAnnotation.UserAttributes["VisualWidth"] = string.Format("{0:#.00}", width / 100.0);
                    mParentAnnotation.UserAttributes["VisualHeight"] = string.Format("{0:#.00}", height / 100.0);
                }

                // As after a move, FitOnPage is assigned again after the resize when it is on.
                if (mParentAnnotation.FitOnPage)
                    mParentAnnotation.FitOnPage = true;
            }

            /// <summary>属性名を取得する</summary>
            protected string _AttributeName()
            {
                // Without a parent annotation the name is empty, even though mAttributeName holds
                // a value, so error messages then begin directly with their text.
                if(mParentAnnotation==null)
                    return "";

                return ((DocuWorksAPI.XDW_ATN_JA)mAttributeName).ToString();
            }

            /// <summary>属性名と「は」「に」の何れかの助詞を組み合わせた文字列値を取得する</summary>
            protected string _AttributeNameAndParticle(AttributeNameParticleType particle)
            {
                // The Japanese name comes from casting the attribute to XDW_ATN_JA and calling
                // ToString.
                string  name = _AttributeName();
                // An empty name gets no particle, so a detached instance's messages have no
                // dangling は or に.
                if (name.Length == 0)
                    return name;

                // The particle is the enum member's own name, appended directly to the attribute
                // name.
                return name + particle.ToString();
            }

            /// <summary>使用できない値の例外 (使用できない値が指定されています) のスロー</summary>
            protected void ThrowExceptionCanNotUse(object value)
            {
                // Always throws; the catch blocks above rely on it never returning.
                throw new DocuWorksException(new DocuWorksException.StackInfo(1), String.Format("{0}使用できない値が指定されています。指定された値 [{1}]", _AttributeNameAndParticle(AttributeNameParticleType.に), value));
            }

            /// <summary>使用できない値の例外 (数字を指定してください) のスロー</summary>
            protected void ThrowExceptionMustUseNumeric(object value)
            {
                // Same as ThrowExceptionCanNotUse but with the particle は.
                throw new DocuWorksException(new DocuWorksException.StackInfo(1), String.Format("{0}数字を指定してください。指定された値 [{1}]", _AttributeNameAndParticle(AttributeNameParticleType.は), value));
            }

            /// <summary>助詞</summary>
            protected enum AttributeNameParticleType
            {
                /// <summary>
                /// The member names are the particles themselves, because their ToString is used as
                /// message text.
                /// </summary>
                は,
                に
            }
        }

        /// <summary>アノテーション情報の int 値の値を保持するクラス (親クラス)</summary>
        public partial class PropertyAnnotationInfoInt :
            PropertyAnnotationInfoBase
        {
            /// <summary>属性値の int 値</summary>
            protected int                       mValue;

            /// <summary>属性値の単位値</summary>
            protected int                       mUnit;

            /// <summary>属性値の単位を 1, 10, 100 に設定して PropertyAnnotationInfoInt を構築する</summary>
            /// <param name="exponent">属性値の単位</param>
            /// <remarks>算出先で値のないコンストラクタを使うと e = 0.0 で呼び出されるため、値のないコンストラクタの定義も必須</remarks>
            public PropertyAnnotationInfoInt(double exponent = 0.0)
            {
                // The value starts at 0, and the unit comes from the exponent alone.
                mValue = 0;
                CalcUnit(exponent);
            }

            /// <summary>属性値を int 値で指定して PropertyAnnotationInfoInt を構築する</summary>
            /// <param name="value">属性値</param>
            /// <param name="exponent">属性値の単位</param>
            public PropertyAnnotationInfoInt(int value, double exponent = 0.0)
            {
                // The integer is stored as given, with no conversion by the unit.
                mValue = value;
                CalcUnit(exponent);
            }
            /// <summary>属性値を文字列で指定して PropertyAnnotationInfoInt を構築する</summary>
            /// <param name="value">属性値を表す文字列</param>
            /// <param name="exponent">属性値の単位</param>
            public PropertyAnnotationInfoInt(string value, double exponent = 0.0)
            {
                // mUnit is computed before Any is assigned, so that assignment sees the unit
                // already set.
                mValue = 0;
                CalcUnit(exponent);
                // The text is converted through Any rather than stored as it is.
                Any = value;
            }
            /// <summary>属性値を説明付きパラメータで指定して PropertyAnnotationInfoInt を構築する</summary>
            /// <param name="value">説明付きの属性値</param>
            /// <param name="exponent">属性値の単位</param>
            public PropertyAnnotationInfoInt(object value, double exponent = 0.0)
            {
                mValue = 0;
                CalcUnit(exponent);
                Any = value;
            }
        }
    }
}
