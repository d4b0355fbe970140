/*
 * Wraps each signature-related status enum from the DocuWorks interop in a small class that holds
 * one enum value and converts it to and from several forms. Each wrapper pairs an enum with a
 * matching _JA enum whose members are linked by numeric value. En and Ja read and write the member
 * name through either enum, while Value exposes the raw enum. The Any setter is the shared entry
 * point for the string and object constructors: it accepts strings, ints, either enum or another
 * wrapper, and tries the Ja name before the En name for strings. Parse failures surface as
 * DocuWorksException with a Japanese message that embeds the rejected input, and the IsDefined and
 * HasFlag helpers test membership and bits against the English enum.
 */
using System;

namespace BelvoRo
{
    public static partial class DocuWorksAPI
    {
        #region XDW_PROP_SIGNATURE

        public partial class PropertySignatureStampDocument
        {
            /// <summary>
            /// The _JA value is cast to the English enum by number before the check, so this asks
            /// whether that number has a member in XDW_SIGNATURE_STAMP_DOC, not whether it is a
            /// named _JA member.
            /// </summary>
            public bool IsDefined(XDW_SIGNATURE_STAMP_DOC_JA value) => Enum.IsDefined(typeof(XDW_SIGNATURE_STAMP_DOC), (XDW_SIGNATURE_STAMP_DOC)value);

            /// <summary>
            /// Enum.IsDefined compares the int against declared member values only; 5 is defined
            /// only if some single member equals 5, and a bitwise combination of members counts as
            /// undefined.
            /// </summary>
            public bool IsDefined(int value) => Enum.IsDefined(typeof(XDW_SIGNATURE_STAMP_DOC), value);

            /// <summary>
            /// Name matching is exact and case-sensitive, and a string passes if it names a member
            /// of either the English or the _JA enum.
            /// </summary>
            public bool IsDefined(string value) =>
                Enum.IsDefined(typeof(XDW_SIGNATURE_STAMP_DOC), value) ||
                Enum.IsDefined(typeof(XDW_SIGNATURE_STAMP_DOC_JA), value);

            /// <summary>
            /// True when every bit of the argument is also set in Value; with Value 0b0110, an
            /// argument of 0b0100 gives true, 0b0101 gives false, and an argument of zero always
            /// gives true.
            /// </summary>
            public bool HasFlag(XDW_SIGNATURE_STAMP_DOC value) => Value.HasFlag(value);

            /// <summary>
            /// The _JA argument is reinterpreted as the English enum by its numeric value, so the
            /// test compares numbers, not names.
            /// </summary>
            public bool HasFlag(XDW_SIGNATURE_STAMP_DOC_JA value) => Value.HasFlag((XDW_SIGNATURE_STAMP_DOC)value);

            /// <summary>
            /// The int is cast with no range check, so any bit pattern can be tested, including
            /// bits no member uses.
            /// </summary>
            public bool HasFlag(int value) => Value.HasFlag((XDW_SIGNATURE_STAMP_DOC)value);

            /// <summary>
            /// Converts the string into a fresh wrapper through its string constructor and tests
            /// that wrapper's Value; any exception from the conversion is swallowed, and the method
            /// returns false instead of throwing.
            /// </summary>
            public bool HasFlag(string value)
            {
                try
                {
                    return Value.HasFlag(new PropertySignatureStampDocument(value).Value);
                }
                catch { }
                return false;
            }
        }


        /// <summary>
        /// Holds one XDW_SIGNATURE_STAMP_STAMP value; Value, En, Ja and Any all read or write the
        /// single mValue field, so whichever setter runs last determines the state.
        /// </summary>
        public class PropertySignatureStampStamp
        {
            /// <summary>
            /// Backing field for every accessor; when a string or object constructor receives null
            /// it is never assigned and keeps the enum's zero default.
            /// </summary>
            private XDW_SIGNATURE_STAMP_STAMP mValue;

            public PropertySignatureStampStamp()
            {
                // Only this parameterless constructor assigns NONE explicitly; the other
                // constructors store whatever their input converts to.
                mValue = XDW_SIGNATURE_STAMP_STAMP.NONE;
            }
            public PropertySignatureStampStamp(XDW_SIGNATURE_STAMP_STAMP value)
            {
                mValue = value;
            }
            /// <summary>
            /// Delegates to Any, so the string goes through the Ja-then-En parse, and a null string
            /// leaves mValue at its zero default without the NONE assignment above.
            /// </summary>
            public PropertySignatureStampStamp(string value)
            {
                Any = value;
            }
            /// <summary>
            /// Because string has its own overload, this one receives ints, enums and other
            /// wrappers, plus strings typed as object; an unsupported type makes Any throw
            /// DocuWorksException.
            /// </summary>
            public PropertySignatureStampStamp(object value)
            {
                Any = value;
            }


            /// <summary>
            /// Direct access with no validation; any number cast to the enum can be stored here and
            /// read back unchanged.
            /// </summary>
            public XDW_SIGNATURE_STAMP_STAMP Value
            {
                get { return mValue; }
                set { mValue = value; }
            }


            public string En
            {
                // ToString gives the member name, or, when no single member matches, the text
                // Enum.ToString builds for that number, such as the digits themselves.
                get { return mValue.ToString(); }
                set
                {
                    try
                    {
                        // Enum.Parse here is case-sensitive, trims surrounding whitespace, accepts
                        // comma-separated names, and also accepts plain digits, so "7" is stored
                        // as 7 even when no member has that value.
                        mValue = (XDW_SIGNATURE_STAMP_STAMP)Enum.Parse(typeof(XDW_SIGNATURE_STAMP_STAMP), value);
                    }
                    catch
                    {
                        // Every parse failure, including a null input, is rethrown as
                        // DocuWorksException, and the original exception is not attached.
                        throw new DocuWorksException($"署名電子印鑑登録に使用できない値が指定されています。指定された値 [{value}]");
                    }
                }
            }


            /// <summary>
            /// The same field seen through the _JA enum; getter and setter convert by numeric
            /// value, so a _JA member name maps to the English member with the same number.
            /// </summary>
            public string Ja
            {
                // The cast only relabels the number; if XDW_SIGNATURE_STAMP_STAMP_JA has no member
                // for it, the returned text falls back to the digits.
                get { return ((XDW_SIGNATURE_STAMP_STAMP_JA)mValue).ToString(); }
                set
                {
                    try
                    {
                        // Parsing uses the _JA type, so an English name fails here, and Any relies
                        // on that failure to fall back to En.
                        mValue = (XDW_SIGNATURE_STAMP_STAMP)Enum.Parse(typeof(XDW_SIGNATURE_STAMP_STAMP_JA), value);
                    }
                    catch
                    {
                        throw new DocuWorksException($"署名電子印鑑登録に使用できない値が指定されています。指定された値 [{value}]");
                    }
                }
            }


            /// <summary>
            /// Accepts several input shapes but always reads back as the Ja name, so after writing
            /// an English name, reading Any returns the matching _JA name, not the text written.
            /// </summary>
            public object Any
            {
                get { return Ja; }
                set
                {
                    // Null is ignored rather than rejected; mValue keeps whatever it held before
                    // the call.
                    if (value == null) return;
                    try
                    {
                        // Strings try the _JA name first; digit strings succeed at that step
                        // because Enum.Parse accepts numbers, so En is reached only for
                        // non-numeric text that is not a _JA name.
                        if (value is string)
                        {
                            var valueString = (string)value;
                            try
                            {
                                Ja = valueString;
                            }
                            catch (DocuWorksException e) when (e.ErrorNo == -1)
                            {
                                // This fallback runs only when the Ja failure carries ErrorNo -1;
                                // a DocuWorksException with any other ErrorNo, or any failure from
                                // En, reaches the caller unchanged.
                                En = valueString;
                            }
                            return;
                        }
                        else if (value is int) { mValue = (XDW_SIGNATURE_STAMP_STAMP)(int)value; }
                        else if (value is XDW_SIGNATURE_STAMP_STAMP) { var v = (XDW_SIGNATURE_STAMP_STAMP)value; mValue = v; }
                        else if (value is XDW_SIGNATURE_STAMP_STAMP_JA) { var v = (XDW_SIGNATURE_STAMP_STAMP_JA)value; mValue = (XDW_SIGNATURE_STAMP_STAMP)v; }
                        else if (value is PropertySignatureStampStamp v2)
                        {
                            // Only the numeric Value is copied from the other wrapper; the two
                            // objects share no state afterwards.
                            mValue = v2.Value;
                        }
                        else { throw new Exception(); }
                        return;
                    }
                    catch (Exception e) when (!(e is DocuWorksException))
                    {
                        // Non-DocuWorks failures, including the bare Exception thrown for
                        // unsupported types such as long or double, become DocuWorksException; the
                        // filter lets exceptions from the string path pass through unwrapped.
                        throw new DocuWorksException($"署名電子印鑑登録に使用できない値が指定されています。指定された値 [{value}]");
                    }
                }
            }


            /// <summary>
            /// Tests the stored value, so a number written through Value or the int branch of Any
            /// can be checked here; a combination of flag members counts as undefined.
            /// </summary>
            public bool IsDefined() => Enum.IsDefined(typeof(XDW_SIGNATURE_STAMP_STAMP), mValue);

            /// <summary>
            /// Ignores mValue and checks only the argument; the same holds for the remaining
            /// overloads that take a parameter.
            /// </summary>
            public bool IsDefined(XDW_SIGNATURE_STAMP_STAMP value) => Enum.IsDefined(typeof(XDW_SIGNATURE_STAMP_STAMP), value);

            public bool IsDefined(XDW_SIGNATURE_STAMP_STAMP_JA value) => Enum.IsDefined(typeof(XDW_SIGNATURE_STAMP_STAMP), (XDW_SIGNATURE_STAMP_STAMP)value);

            /// <summary>
            /// With an int argument, Enum.IsDefined requires the enum's underlying type to be int;
            /// for any other underlying type the library throws ArgumentException.
            /// </summary>
            public bool IsDefined(int value) => Enum.IsDefined(typeof(XDW_SIGNATURE_STAMP_STAMP), value);

            /// <summary>
            /// Matches member names only, so "3" returns false here even though the string
            /// constructor parses it; a name passes if it belongs to either enum.
            /// </summary>
            public bool IsDefined(string value) =>
                Enum.IsDefined(typeof(XDW_SIGNATURE_STAMP_STAMP), value) ||
                Enum.IsDefined(typeof(XDW_SIGNATURE_STAMP_STAMP_JA), value);

            public bool HasFlag(XDW_SIGNATURE_STAMP_STAMP value) => Value.HasFlag(value);

            /// <summary>
            /// The _JA flag is compared by number, so it tests the same bits as the English member
            /// sharing that value.
            /// </summary>
            public bool HasFlag(XDW_SIGNATURE_STAMP_STAMP_JA value) => Value.HasFlag((XDW_SIGNATURE_STAMP_STAMP)value);

            public bool HasFlag(int value) => Value.HasFlag((XDW_SIGNATURE_STAMP_STAMP)value);

            /// <summary>
            /// A null string builds a wrapper whose Value is the zero default, and a zero flag
            /// always tests true, so HasFlag(null) returns true; an unparsable string returns
            /// false.
            /// </summary>
            public bool HasFlag(string value)
            {
                try
                {
                    return Value.HasFlag(new PropertySignatureStampStamp(value).Value);
                }
                catch { }
                return false;
            }
        }


        /// <summary>
        /// Applies the same conversion scheme to XDW_SIGNATURE_STAMP_ERROR, with OK as the
        /// parameterless default and messages naming the stamp error field.
        /// </summary>
        public class PropertySignatureStampError
        {
            private XDW_SIGNATURE_STAMP_ERROR mValue;

            public PropertySignatureStampError()
            {
                mValue = XDW_SIGNATURE_STAMP_ERROR.OK;
            }
            public PropertySignatureStampError(XDW_SIGNATURE_STAMP_ERROR value)
            {
                mValue = value;
            }
            /// <summary>
            /// An English member name fails the _JA parse inside Any and, if that failure carries
            /// ErrorNo -1, is parsed again with En; a name in neither enum makes this constructor
            /// throw.
            /// </summary>
            public PropertySignatureStampError(string value)
            {
                Any = value;
            }
            public PropertySignatureStampError(object value)
            {
                Any = value;
            }

            public XDW_SIGNATURE_STAMP_ERROR Value
            {
                get { return mValue; }
                // The setter skips the Enum.IsDefined check, so an undefined number can be stored
                // and shown as digits by En and Ja.
                set { mValue = value; }
            }


            public string En
            {
                // Returns the English member name; Ja returns the _JA name for the same number, so
                // both views always describe one value.
                get { return mValue.ToString(); }
                set
                {
                    try
                    {
                        // Parse type and field type are the same enum, so the cast only unboxes
                        // the object Enum.Parse returns.
                        mValue = (XDW_SIGNATURE_STAMP_ERROR)Enum.Parse(typeof(XDW_SIGNATURE_STAMP_ERROR), value);
                    }
                    catch
                    {
                        throw new DocuWorksException($"署名電子印鑑エラーに使用できない値が指定されています。指定された値 [{value}]");
                    }
                }
            }


            public string Ja
            {
                get { return ((XDW_SIGNATURE_STAMP_ERROR_JA)mValue).ToString(); }
                set
                {
                    try
                    {
                        // Parses against XDW_SIGNATURE_STAMP_ERROR_JA and reinterprets the number,
                        // so the stored value is the English member sharing that _JA member's
                        // number.
                        mValue = (XDW_SIGNATURE_STAMP_ERROR)Enum.Parse(typeof(XDW_SIGNATURE_STAMP_ERROR_JA), value);
                    }
                    catch
                    {
                        throw new DocuWorksException($"署名電子印鑑エラーに使用できない値が指定されています。指定された値 [{value}]");
                    }
                }
            }


            /// <summary>
            /// The getter returns Ja, so writing x and reading Any yields the _JA name text, which
            /// Any can take back as input.
            /// </summary>
            public object Any
            {
                get { return Ja; }
                set
                {
                    if (value == null) return;
                    try
                    {
                        // A numeric string such as "2" is parsed by the Ja step and stored as 2
                        // even if no member has that value.
                        if (value is string)
                        {
                            var valueString = (string)value;
                            try
                            {
                                Ja = valueString;
                            }
                            catch (DocuWorksException e) when (e.ErrorNo == -1)
                            {
                                En = valueString;
                            }
                            return;
                        }
                        else if (value is int) { mValue = (XDW_SIGNATURE_STAMP_ERROR)(int)value; }
                        else if (value is XDW_SIGNATURE_STAMP_ERROR) { var v = (XDW_SIGNATURE_STAMP_ERROR)value; mValue = v; }
                        else if (value is XDW_SIGNATURE_STAMP_ERROR_JA) { var v = (XDW_SIGNATURE_STAMP_ERROR_JA)value; mValue = (XDW_SIGNATURE_STAMP_ERROR)v; }
                        else if (value is PropertySignatureStampError v2)
                        {
                            mValue = v2.Value;
                        }
                        else { throw new Exception(); }
                        return;
                    }
                    catch (Exception e) when (!(e is DocuWorksException))
                    {
                        // The message interpolates the original argument, so for an unsupported
                        // object it shows that object's ToString output.
                        throw new DocuWorksException($"署名電子印鑑エラーに使用できない値が指定されています。指定された値 [{value}]");
                    }
                }
            }

            /// <summary>
            /// A value stored through the int branch of Any can be checked here before it is used.
            /// </summary>
            public bool IsDefined() => Enum.IsDefined(typeof(XDW_SIGNATURE_STAMP_ERROR), mValue);

            public bool IsDefined(XDW_SIGNATURE_STAMP_ERROR value) => Enum.IsDefined(typeof(XDW_SIGNATURE_STAMP_ERROR), value);

            public bool IsDefined(XDW_SIGNATURE_STAMP_ERROR_JA value) => Enum.IsDefined(typeof(XDW_SIGNATURE_STAMP_ERROR), (XDW_SIGNATURE_STAMP_ERROR)value);

            public bool IsDefined(int value) => Enum.IsDefined(typeof(XDW_SIGNATURE_STAMP_ERROR), value);

            /// <summary>
            /// Membership by name only; digit strings return false even where the string
            /// constructor would accept them.
            /// </summary>
            public bool IsDefined(string value) =>
                Enum.IsDefined(typeof(XDW_SIGNATURE_STAMP_ERROR), value) ||
                Enum.IsDefined(typeof(XDW_SIGNATURE_STAMP_ERROR_JA), value);

            public bool HasFlag(XDW_SIGNATURE_STAMP_ERROR value) => Value.HasFlag(value);

            public bool HasFlag(XDW_SIGNATURE_STAMP_ERROR_JA value) => Value.HasFlag((XDW_SIGNATURE_STAMP_ERROR)value);

            public bool HasFlag(int value) => Value.HasFlag((XDW_SIGNATURE_STAMP_ERROR)value);

            /// <summary>
            /// Conversion errors are caught and reported as false, so an unknown name cannot be
            /// told apart from a flag that is not set.
            /// </summary>
            public bool HasFlag(string value)
            {
                try
                {
                    return Value.HasFlag(new PropertySignatureStampError(value).Value);
                }
                catch { }
                return false;
            }
        }


        /// <summary>
        /// Wraps XDW_SIGNATURE_PKI_DOC, with UNKNOWN as the parameterless default and messages
        /// naming the PKI document field.
        /// </summary>
        public class PropertySignaturePkiDocument
        {
            private XDW_SIGNATURE_PKI_DOC mValue;

            public PropertySignaturePkiDocument()
            {
                mValue = XDW_SIGNATURE_PKI_DOC.UNKNOWN;
            }
            public PropertySignaturePkiDocument(XDW_SIGNATURE_PKI_DOC value)
            {
                mValue = value;
            }
            public PropertySignaturePkiDocument(string value)
            {
                Any = value;
            }
            /// <summary>
            /// Routes through Any, so a null argument leaves mValue at its zero default and skips
            /// the UNKNOWN assignment.
            /// </summary>
            public PropertySignaturePkiDocument(object value)
            {
                Any = value;
            }


            public XDW_SIGNATURE_PKI_DOC Value
            {
                get { return mValue; }
                set { mValue = value; }
            }


            public string En
            {
                get { return mValue.ToString(); }
                set
                {
                    try
                    {
                        // Case-sensitive: a name in different letter case fails and is rethrown as
                        // DocuWorksException.
                        mValue = (XDW_SIGNATURE_PKI_DOC)Enum.Parse(typeof(XDW_SIGNATURE_PKI_DOC), value);
                    }
                    catch
                    {
                        throw new DocuWorksException($"署名PKIドキュメントに使用できない値が指定されています。指定された値 [{value}]");
                    }
                }
            }


            public string Ja
            {
                get { return ((XDW_SIGNATURE_PKI_DOC_JA)mValue).ToString(); }
                set
                {
                    try
                    {
                        // The number of the parsed _JA member becomes the stored
                        // XDW_SIGNATURE_PKI_DOC value.
                        mValue = (XDW_SIGNATURE_PKI_DOC)Enum.Parse(typeof(XDW_SIGNATURE_PKI_DOC_JA), value);
                    }
                    catch
                    {
                        throw new DocuWorksException($"署名PKIドキュメントに使用できない値が指定されています。指定された値 [{value}]");
                    }
                }
            }


            /// <summary>
            /// Each branch assigns mValue once and then leaves the try block; strings reach En only
            /// after a Ja failure whose ErrorNo is -1.
            /// </summary>
            public object Any
            {
                get { return Ja; }
                set
                {
                    if (value == null) return;
                    try
                    {
                        if (value is string)
                        {
                            var valueString = (string)value;
                            try
                            {
                                Ja = valueString;
                            }
                            catch (DocuWorksException e) when (e.ErrorNo == -1)
                            {
                                // English names are parsed here once the _JA parse has failed with
                                // ErrorNo -1.
                                En = valueString;
                            }
                        }
                        else if (value is int) { mValue = (XDW_SIGNATURE_PKI_DOC)(int)value; }
                        else if (value is XDW_SIGNATURE_PKI_DOC) { var v = (XDW_SIGNATURE_PKI_DOC)value; mValue = v; }
                        else if (value is XDW_SIGNATURE_PKI_DOC_JA) { var v = (XDW_SIGNATURE_PKI_DOC_JA)value; mValue = (XDW_SIGNATURE_PKI_DOC)v; }
                        else if (value is PropertySignaturePkiDocument v2)
                        {
                            mValue = v2.Value;
                        }
                        else { throw new Exception(); }
                    }
                    catch (Exception e) when (!(e is DocuWorksException))
                    {
                        // Wraps non-DocuWorks failures only, as in the other wrappers; a
                        // DocuWorksException from En passes through as thrown.
                        throw new DocuWorksException($"署名PKIドキュメントに使用できない値が指定されています。指定された値 [{value}]");
                    }
                }
            }

            /// <summary>
            /// Checks the current mValue against the declared XDW_SIGNATURE_PKI_DOC members.
            /// </summary>
            public bool IsDefined() => Enum.IsDefined(typeof(XDW_SIGNATURE_PKI_DOC), mValue);

            public bool IsDefined(XDW_SIGNATURE_PKI_DOC value) => Enum.IsDefined(typeof(XDW_SIGNATURE_PKI_DOC), value);

            public bool IsDefined(XDW_SIGNATURE_PKI_DOC_JA value) => Enum.IsDefined(typeof(XDW_SIGNATURE_PKI_DOC), (XDW_SIGNATURE_PKI_DOC)value);

            public bool IsDefined(int value) => Enum.IsDefined(typeof(XDW_SIGNATURE_PKI_DOC), value);

            public bool IsDefined(string value) =>
                Enum.IsDefined(typeof(XDW_SIGNATURE_PKI_DOC), value) ||
                Enum.IsDefined(typeof(XDW_SIGNATURE_PKI_DOC_JA), value);

            public bool HasFlag(XDW_SIGNATURE_PKI_DOC value) => Value.HasFlag(value);

            public bool HasFlag(XDW_SIGNATURE_PKI_DOC_JA value) => Value.HasFlag((XDW_SIGNATURE_PKI_DOC)value);

            public bool HasFlag(int value) => Value.HasFlag((XDW_SIGNATURE_PKI_DOC)value);

            public bool HasFlag(string value)
            {
                try
                {
                    // Any failure converting the string, including an unknown name, makes this
                    // return false.
                    return Value.HasFlag(new PropertySignaturePkiDocument(value).Value);
                }
                catch { }
                return false;
            }
        }


        /// <summary>
        /// Wraps XDW_SIGNATURE_PKI_TYPE; its parameterless default is LOW, not a NONE or UNKNOWN
        /// member.
        /// </summary>
        public class PropertySignaturePkiType
        {
            private XDW_SIGNATURE_PKI_TYPE mValue;

            public PropertySignaturePkiType()
            {
                mValue = XDW_SIGNATURE_PKI_TYPE.LOW;
            }
            public PropertySignaturePkiType(XDW_SIGNATURE_PKI_TYPE value)
            {
                mValue = value;
            }
            public PropertySignaturePkiType(string value)
            {
                Any = value;
            }
            public PropertySignaturePkiType(object value)
            {
                // A PropertySignaturePkiType argument has its Value copied through the wrapper
                // branch of Any.
                Any = value;
            }


            public XDW_SIGNATURE_PKI_TYPE Value
            {
                get { return mValue; }
                set { mValue = value; }
            }


            public string En
            {
                get { return mValue.ToString(); }
                set
                {
                    try
                    {
                        // Accepts digits as well as names, so a numeric string sets the raw number
                        // without a membership check.
                        mValue = (XDW_SIGNATURE_PKI_TYPE)Enum.Parse(typeof(XDW_SIGNATURE_PKI_TYPE), value);
                    }
                    catch
                    {
                        throw new DocuWorksException($"署名PKIタイプに使用できない値が指定されています。指定された値 [{value}]");
                    }
                }
            }


            public string Ja
            {
                get { return ((XDW_SIGNATURE_PKI_TYPE_JA)mValue).ToString(); }
                set
                {
                    try
                    {
                        // Only _JA names or digits are accepted; English names fail and are
                        // rethrown as DocuWorksException.
                        mValue = (XDW_SIGNATURE_PKI_TYPE)Enum.Parse(typeof(XDW_SIGNATURE_PKI_TYPE_JA), value);
                    }
                    catch
                    {
                        throw new DocuWorksException($"署名PKIタイプに使用できない値が指定されています。指定された値 [{value}]");
                    }
                }
            }


            /// <summary>
            /// Reads back as the _JA name, so a value set by number or by English name is reported
            /// in the _JA form.
            /// </summary>
            public object Any
            {
                get { return Ja; }
                set
                {
                    if (value == null) return;
                    try
                    {
                        if (value is string)
                        {
                            var valueString = (string)value;
                            try
                            {
                                // The Ja attempt runs first for every string, so a text that is a
                                // valid name in both enums resolves through its _JA member.
                                Ja = valueString;
                            }
                            catch (DocuWorksException e) when (e.ErrorNo == -1)
                            {
                                En = valueString;
                            }
                            return;
                        }
                        else if (value is int) { mValue = (XDW_SIGNATURE_PKI_TYPE)(int)value; }
                        else if (value is XDW_SIGNATURE_PKI_TYPE) { var v = (XDW_SIGNATURE_PKI_TYPE)value; mValue = v; }
                        else if (value is XDW_SIGNATURE_PKI_TYPE_JA) { var v = (XDW_SIGNATURE_PKI_TYPE_JA)value; mValue = (XDW_SIGNATURE_PKI_TYPE)v; }
                        else if (value is PropertySignaturePkiType v2)
                        {
                            mValue = v2.Value;
                        }
                        else { throw new Exception(); }
                        return;
                    }
                    catch (Exception e) when (!(e is DocuWorksException))
                    {
                        // The message names the PKI type field and embeds the rejected input.
                        throw new DocuWorksException($"署名PKIタイプに使用できない値が指定されています。指定された値 [{value}]");
                    }
                }
            }

            public bool IsDefined() => Enum.IsDefined(typeof(XDW_SIGNATURE_PKI_TYPE), mValue);

            public bool IsDefined(XDW_SIGNATURE_PKI_TYPE value) => Enum.IsDefined(typeof(XDW_SIGNATURE_PKI_TYPE), value);

            public bool IsDefined(XDW_SIGNATURE_PKI_TYPE_JA value) => Enum.IsDefined(typeof(XDW_SIGNATURE_PKI_TYPE), (XDW_SIGNATURE_PKI_TYPE)value);

            public bool IsDefined(int value) => Enum.IsDefined(typeof(XDW_SIGNATURE_PKI_TYPE), value);

            public bool IsDefined(string value) =>
                Enum.IsDefined(typeof(XDW_SIGNATURE_PKI_TYPE), value) ||
                Enum.IsDefined(typeof(XDW_SIGNATURE_PKI_TYPE_JA), value);

            public bool HasFlag(XDW_SIGNATURE_PKI_TYPE value) => Value.HasFlag(value);

            public bool HasFlag(XDW_SIGNATURE_PKI_TYPE_JA value) => Value.HasFlag((XDW_SIGNATURE_PKI_TYPE)value);

            /// <summary>
            /// The int is reinterpreted as XDW_SIGNATURE_PKI_TYPE without validation before its
            /// bits are compared.
            /// </summary>
            public bool HasFlag(int value) => Value.HasFlag((XDW_SIGNATURE_PKI_TYPE)value);

            public bool HasFlag(string value)
            {
                try
                {
                    // A string naming no member of either enum raises inside the constructor and
                    // makes this return false.
                    return Value.HasFlag(new PropertySignaturePkiType(value).Value);
                }
                catch { }
                return false;
            }
        }


        /// <summary>
        /// Wraps XDW_SIGNATURE_PKI_CERT, with UNKNOWN as the parameterless default and messages
        /// naming the PKI certificate field.
        /// </summary>
        public class PropertySignaturePkiCert
        {
            private XDW_SIGNATURE_PKI_CERT mValue;

            public PropertySignaturePkiCert()
            {
                mValue = XDW_SIGNATURE_PKI_CERT.UNKNOWN;
            }
            public PropertySignaturePkiCert(XDW_SIGNATURE_PKI_CERT value)
            {
                mValue = value;
            }
            public PropertySignaturePkiCert(string value)
            {
                Any = value;
            }
            public PropertySignaturePkiCert(object value)
            {
                // Routes through Any: ints, both enums and other PropertySignaturePkiCert objects
                // are accepted, and anything else throws DocuWorksException.
                Any = value;
            }


            public XDW_SIGNATURE_PKI_CERT Value
            {
                get { return mValue; }
                set { mValue = value; }
            }


            public string En
            {
                get { return mValue.ToString(); }
                set
                {
                    try
                    {
                        // Surrounding whitespace is trimmed by Enum.Parse, so " NAME " parses like
                        // "NAME".
                        mValue = (XDW_SIGNATURE_PKI_CERT)Enum.Parse(typeof(XDW_SIGNATURE_PKI_CERT), value);
                    }
                    catch
                    {
                        throw new DocuWorksException($"署名PKI証明書に使用できない値が指定されています。指定された値 [{value}]");
                    }
                }
            }


            public string Ja
            {
                get { return ((XDW_SIGNATURE_PKI_CERT_JA)mValue).ToString(); }
                set
                {
                    try
                    {
                        // Reinterprets the parsed _JA number as XDW_SIGNATURE_PKI_CERT, so names
                        // map by value.
                        mValue = (XDW_SIGNATURE_PKI_CERT)Enum.Parse(typeof(XDW_SIGNATURE_PKI_CERT_JA), value);
                    }
                    catch
                    {
                        throw new DocuWorksException($"署名PKI証明書に使用できない値が指定されています。指定された値 [{value}]");
                    }
                }
            }


            public object Any
            {
                get { return Ja; }
                set
                {
                    if (value == null) return;
                    try
                    {
                        if (value is string)
                        {
                            var valueString = (string)value;
                            try
                            {
                                Ja = valueString;
                            }
                            catch (DocuWorksException e) when (e.ErrorNo == -1)
                            {
                                En = valueString;
                            }
                            // Returning here skips the closing return below, but both paths leave
                            // mValue set once.
                            return;
                        }
                        else if (value is int) { mValue = (XDW_SIGNATURE_PKI_CERT)(int)value; }
                        else if (value is XDW_SIGNATURE_PKI_CERT) { var v = (XDW_SIGNATURE_PKI_CERT)value; mValue = v; }
                        else if (value is XDW_SIGNATURE_PKI_CERT_JA) { var v = (XDW_SIGNATURE_PKI_CERT_JA)value; mValue = (XDW_SIGNATURE_PKI_CERT)v; }
                        else if (value is PropertySignaturePkiCert v2)
                        {
                            mValue = v2.Value;
                        }
                        else { throw new Exception(); }
                        return;
                    }
                    catch (Exception e) when (!(e is DocuWorksException))
                    {
                        // Both the bare Exception for unsupported types and unboxing failures end
                        // up as this DocuWorksException.
                        throw new DocuWorksException($"署名PKI証明書に使用できない値が指定されています。指定された値 [{value}]");
                    }
                }
            }

            /// <summary>
            /// Reports false for a number that no single member declares, including flag
            /// combinations.
            /// </summary>
            public bool IsDefined() => Enum.IsDefined(typeof(XDW_SIGNATURE_PKI_CERT), mValue);

            public bool IsDefined(XDW_SIGNATURE_PKI_CERT value) => Enum.IsDefined(typeof(XDW_SIGNATURE_PKI_CERT), value);

            public bool IsDefined(XDW_SIGNATURE_PKI_CERT_JA value) => Enum.IsDefined(typeof(XDW_SIGNATURE_PKI_CERT), (XDW_SIGNATURE_PKI_CERT)value);

            public bool IsDefined(int value) => Enum.IsDefined(typeof(XDW_SIGNATURE_PKI_CERT), value);

            public bool IsDefined(string value) =>
                Enum.IsDefined(typeof(XDW_SIGNATURE_PKI_CERT), value) ||
                Enum.IsDefined(typeof(XDW_SIGNATURE_PKI_CERT_JA), value);

            public bool HasFlag(XDW_SIGNATURE_PKI_CERT value) => Value.HasFlag(value);

            public bool HasFlag(XDW_SIGNATURE_PKI_CERT_JA value) => Value.HasFlag((XDW_SIGNATURE_PKI_CERT)value);

            public bool HasFlag(int value) => Value.HasFlag((XDW_SIGNATURE_PKI_CERT)value);

            public bool HasFlag(string value)
            {
                try
                {
                    // Parses through a temporary wrapper, so this instance's mValue is never
                    // changed by the call.
                    return Value.HasFlag(new PropertySignaturePkiCert(value).Value);
                }
                catch { }
                return false;
            }
        }


        public partial class PropertySignaturePkiError
        {
            /// <summary>
            /// Backing field for Value, En and Ja; the string and object constructors route through
            /// Any, so their parsing and null handling follow that setter.
            /// </summary>
            private XDW_SIGNATURE_PKI_ERROR mValue;


            public PropertySignaturePkiError()
            {
                // UNKNOWN is assigned only by this parameterless constructor.
                mValue = XDW_SIGNATURE_PKI_ERROR.UNKNOWN;
            }
            public PropertySignaturePkiError(XDW_SIGNATURE_PKI_ERROR value)
            {
                mValue = value;
            }
            public PropertySignaturePkiError(string value)
            {
                Any = value;
            }
            public PropertySignaturePkiError(object value)
            {
                Any = value;
            }


            public XDW_SIGNATURE_PKI_ERROR Value
            {
                get { return mValue; }
                // Stores any number cast to XDW_SIGNATURE_PKI_ERROR without a membership check.
                set { mValue = value; }
            }


            public string En
            {
                get { return mValue.ToString(); }
                set
                {
                    try
                    {
                        // A failed parse, including a null string, is rethrown as
                        // DocuWorksException that names the PKI error field and the rejected
                        // input.
                        mValue = (XDW_SIGNATURE_PKI_ERROR)Enum.Parse(typeof(XDW_SIGNATURE_PKI_ERROR), value);
                    }
                    catch
                    {
                        throw new DocuWorksException($"署名PKIエラーに使用できない値が指定されています。指定された値 [{value}]");
                    }
                }
            }


            public string Ja
            {
                // Converts by numeric value; an error number with no _JA member is returned as
                // digits.
                get { return ((XDW_SIGNATURE_PKI_ERROR_JA)mValue).ToString(); }
                set
                {
                    try
                    {
                        // Only _JA names or digits parse here; English names must go through En
                        // instead.
                        mValue = (XDW_SIGNATURE_PKI_ERROR)Enum.Parse(typeof(XDW_SIGNATURE_PKI_ERROR_JA), value);
                    }
                    catch
                    {
                        throw new DocuWorksException($"署名PKIエラーに使用できない値が指定されています。指定された値 [{value}]");
                    }
                }
            }
        }

        #endregion

    }
}
