/*
 * Nested attribute wrappers expose a DocuWorks annotation's text layout and link settings as typed
 * values: enum-backed ones (font family checks, character set, word wrap, text direction, link
 * target, relative path) and numeric or toggle ones built on PropertyAttributeInt and
 * PropertyAttributeToggle. Each enum wrapper keeps its enum in mValue, fills it lazily from the
 * base class's mIntAttributeValue through _GetAnnotationAttribute, and writes changes back as the
 * integer's decimal string through _SetAnnotationAttribute. English and Japanese names map to the
 * same numbers, so En, Ja and Any are different ways in to the one Value setter. The numeric
 * wrappers only add range checks in _ValidateValue, and the auto-resize toggle checks the parent
 * annotation's word wrap setting.
 */
using System;
using System.Reflection;

namespace BelvoRo {
    public partial class DocuWorksAnnotationAttribute : DocuWorksBase {
        public partial class PropertyAttributeFontFamily : PropertyAttributeBase {
            /// <summary>
            /// Enum.IsDefined with an int accepts only a number that is exactly one declared member
            /// of XDW_FONT_FAMILY; a sum of two members counts as undefined unless it is itself
            /// declared.
            /// </summary>
            public bool IsDefined(int value) {
                return Enum.IsDefined(
                    typeof(DocuWorksAPI.XDW_FONT_FAMILY),
                    value
                );
            }
            /// <summary>
            /// Names are compared case-sensitively against both the English and the Japanese member
            /// names, so a name in either language passes while a numeric string such as "1" does
            /// not.
            /// </summary>
            public bool IsDefined(string value) {
                return (
                    Enum.IsDefined(typeof(DocuWorksAPI.XDW_FONT_FAMILY), value) ||
                    Enum.IsDefined(typeof(DocuWorksAPI.XDW_FONT_FAMILY_JA), value)
                );
            }
            /// <summary>
            /// Enum.HasFlag tests (Value &amp; value) == value, so a member whose number is 0
            /// reports true whatever Value holds.
            /// </summary>
            public bool HasFlag(DocuWorksAPI.XDW_FONT_FAMILY value) {
                return Value.HasFlag(value);
            }
            public bool HasFlag(DocuWorksAPI.XDW_FONT_FAMILY_JA value) {
                return Value.HasFlag((DocuWorksAPI.XDW_FONT_FAMILY)value);
            }
            public bool HasFlag(int value) {
                return Value.HasFlag((DocuWorksAPI.XDW_FONT_FAMILY)value);
            }
            /// <summary>
            /// The string is parsed by building a temporary wrapper, so it takes a Japanese or an
            /// English name; any exception while building it or reading its Value is swallowed and
            /// yields false.
            /// </summary>
            public bool HasFlag(string value) {
                try { return Value.HasFlag(new PropertyAttributeFontFamily(value).Value); }
                catch { }
                return false;
            }
        }
        /// <summary>
        /// Wraps the character set attribute as XDW_FCS, with XDW_FCS_JA giving Japanese names for
        /// the same numbers; WordWrap, TextDirection and LinkType below follow the same pattern.
        /// </summary>
        public class PropertyAttributeCharSet : PropertyAttributeBase {
            /// <summary>
            /// Get/Set Attribute of Character Set.
            /// </summary>
            private DocuWorksAPI.XDW_FCS mValue;
            public DocuWorksAPI.XDW_FCS Value {
                // The attribute is read only while the base class holds no raw value; after that
                // the cached mValue is returned without touching the annotation.
                get {
                    if(mAttributeValue == null) {
                        _GetAnnotationAttribute();
                        mValue = (DocuWorksAPI.XDW_FCS)mIntAttributeValue;
                    }
                    return mValue;
                }
                set {
                    // Comparing through the getter loads the stored value first, so setting the
                    // value it already holds writes nothing back.
                    if(Value == value) return;
                    mValue = value;
                    // The enum goes back as its decimal number, for example a member numbered 2 is
                    // written as "2".
                    _SetAnnotationAttribute(((int)mValue).ToString());
                }
            }
            public string En {
                get { return Value.ToString(); }
                set {
                    // Null, empty or whitespace-only text is ignored and leaves Value unchanged.
                    if(string.IsNullOrWhiteSpace(value)) return;
                    DocuWorksAPI.XDW_FCS en = 0;
                    try {
                        // Enum.Parse is case-sensitive here and also accepts a numeric string,
                        // which is cast even if no member carries that number.
                        en = (DocuWorksAPI.XDW_FCS)Enum.Parse(
                             typeof(DocuWorksAPI.XDW_FCS),
                             value
                         );
                    }
                    catch { ThrowExceptionCanNotUse(value); }
                    Value = en;
                }
            }
            public string Ja {
                // The cast keeps the number and reads it back under the Japanese names; a number
                // no Japanese member has prints as its digits.
                get { return ((DocuWorksAPI.XDW_FCS_JA)Value).ToString(); }
                set {
                    if(string.IsNullOrWhiteSpace(value)) return;
                    DocuWorksAPI.XDW_FCS ja = 0;
                    try {
                        // The Japanese member is converted by number, so it relies on XDW_FCS_JA
                        // and XDW_FCS giving the same number to matching members.
                        ja = (DocuWorksAPI.XDW_FCS)Enum.Parse(
                            typeof(DocuWorksAPI.XDW_FCS_JA),
                            value);
                    }
                    catch { ThrowExceptionCanNotUse(value); }
                    Value = ja;
                }
            }
            /// <summary>
            /// Accepts a string, a boxed int, either enum or another PropertyAttributeCharSet, and
            /// always reads back the Japanese name.
            /// </summary>
            public object Any {
                get { return Ja; }
                set {
                    // A null argument is ignored rather than reported.
                    if(value == null) return;
                    try {
                        if(value is string) {
                            string v = value as string;
                            // The Japanese name is tried first; only a DocuWorksException whose
                            // ErrorNo is -1 makes it retry the same text as an English name, and
                            // any other error propagates.
                            try { Ja = v; }
                            catch(DocuWorksException e) when(e.ErrorNo == -1) { En = v; }
                        }
                        else if(value is int) {
                            // Only a boxed int matches here; a boxed long or short falls through
                            // to the last branch and is reported as unusable.
                            int v = (int)value;
                            Value = (DocuWorksAPI.XDW_FCS)v;
                        }
                        else if(value is DocuWorksAPI.XDW_FCS) {
                            DocuWorksAPI.XDW_FCS v = (DocuWorksAPI.XDW_FCS)value;
                            Value = v;
                        }
                        else if(value is DocuWorksAPI.XDW_FCS_JA) {
                            DocuWorksAPI.XDW_FCS_JA v = (DocuWorksAPI.XDW_FCS_JA)value;
                            Value = (DocuWorksAPI.XDW_FCS)v;
                        }
                        else {
                            // Copies the Value of another wrapper of the same class; any other
                            // type raises a plain Exception so the filter below turns it into
                            // ThrowExceptionCanNotUse.
                            var v = value as PropertyAttributeCharSet;
                            if(v != null) {
                                Value = v.Value;
                            }
                            else throw new Exception();
                        }
                    }
                    catch(Exception e) when(!(e is DocuWorksException)) { ThrowExceptionCanNotUse(value); }
                }
            }
            /// <summary>
            /// Without an annotation the wrapper starts at ANSI_CHARSET.
            /// </summary>
            public PropertyAttributeCharSet() { mValue = DocuWorksAPI.XDW_FCS.ANSI_CHARSET; }
            public PropertyAttributeCharSet(DocuWorksAPI.XDW_FCS value) {
                mValue = value;
            }
            public PropertyAttributeCharSet(DocuWorksAPI.XDW_FCS_JA value) {
                mValue = (DocuWorksAPI.XDW_FCS)value;
            }
            /// <summary>
            /// The int is cast without checking, so an undeclared number is stored as is;
            /// IsDefined() can test it afterwards.
            /// </summary>
            public PropertyAttributeCharSet(int value) {
                mValue = (DocuWorksAPI.XDW_FCS)value;
            }
            /// <summary>
            /// Text and object arguments go through Any, so they get the same Japanese-then-English
            /// parsing and type rules.
            /// </summary>
            public PropertyAttributeCharSet(string value) { Any = value; }
            public PropertyAttributeCharSet(object value) { Any = value; }
            public PropertyAttributeCharSet(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName)
                : base(annotation, attributeName) {
                // mValue is primed only when the base constructor already holds a raw value;
                // otherwise it stays 0 until the Value getter loads it.
                if(mAttributeValue != null) {
                    mValue = (DocuWorksAPI.XDW_FCS)mIntAttributeValue;
                }
            }
            /// <summary>
            /// Reads the mValue field directly, so it does not trigger the lazy load and reports on
            /// whatever is cached.
            /// </summary>
            public bool IsDefined() {
                return Enum.IsDefined(
                    typeof(DocuWorksAPI.XDW_FCS),
                    mValue
                );
            }
            public bool IsDefined(DocuWorksAPI.XDW_FCS value) {
                return Enum.IsDefined(
                    typeof(DocuWorksAPI.XDW_FCS),
                    value
                );
            }
            /// <summary>
            /// The Japanese member is checked by its number against the English enum.
            /// </summary>
            public bool IsDefined(DocuWorksAPI.XDW_FCS_JA value) {
                return Enum.IsDefined(
                    typeof(DocuWorksAPI.XDW_FCS),
                    (DocuWorksAPI.XDW_FCS)value
                );
            }
            /// <summary>
            /// Enum.IsDefined requires an int argument here to match the enum's underlying type; a
            /// value of another integer type raises an ArgumentException instead of returning
            /// false.
            /// </summary>
            public bool IsDefined(int value) {
                return Enum.IsDefined(
                    typeof(DocuWorksAPI.XDW_FCS),
                    value
                );
            }
            public bool IsDefined(string value) {
                return (
                    Enum.IsDefined(typeof(DocuWorksAPI.XDW_FCS), value) ||
                    Enum.IsDefined(typeof(DocuWorksAPI.XDW_FCS_JA), value)
                );
            }
            public bool HasFlag(DocuWorksAPI.XDW_FCS value) {
                return Value.HasFlag(value);
            }
            public bool HasFlag(DocuWorksAPI.XDW_FCS_JA value) {
                return Value.HasFlag((DocuWorksAPI.XDW_FCS)value);
            }
            public bool HasFlag(int value) {
                return Value.HasFlag((DocuWorksAPI.XDW_FCS)value);
            }
            /// <summary>
            /// Returns false for any text that cannot be turned into a character set, rather than
            /// throwing.
            /// </summary>
            public bool HasFlag(string value) {
                try { return Value.HasFlag(new PropertyAttributeCharSet(value).Value); }
                catch { }
                return false;
            }
        }
        /// <summary>
        /// Wraps the word wrap attribute as XDW_WW with Japanese names in XDW_WW_JA;
        /// PropertyAttributeTextAutoResizeHeight reads this Value from the parent annotation.
        /// </summary>
        public class PropertyAttributeWordWrap : PropertyAttributeBase {
            /// <summary>
            /// Get/Set Attribute of Word Wrap.
            /// </summary>
            private DocuWorksAPI.XDW_WW mValue;
            public DocuWorksAPI.XDW_WW Value {
                get {
                    // Lazy load as in PropertyAttributeCharSet: the annotation is queried only
                    // while no raw value has been fetched.
                    if(mAttributeValue == null) {
                        _GetAnnotationAttribute();
                        mValue = (DocuWorksAPI.XDW_WW)mIntAttributeValue;
                    }
                    return mValue;
                }
                set {
                    // Unchanged values are not written, so repeated assignment does not touch the
                    // annotation.
                    if(Value == value) return;
                    mValue = value;
                    _SetAnnotationAttribute(((int)mValue).ToString());
                }
            }
            public string En {
                get { return Value.ToString(); }
                set {
                    if(string.IsNullOrWhiteSpace(value)) return;
                    DocuWorksAPI.XDW_WW en = 0;
                    try {
                        en = (DocuWorksAPI.XDW_WW)Enum.Parse(
                             typeof(DocuWorksAPI.XDW_WW),
                             value
                         );
                    }
                    catch { ThrowExceptionCanNotUse(value); }
                    Value = en;
                }
            }
            public string Ja {
                // Shows the Japanese name for the current number, or its digits when no Japanese
                // member matches.
                get { return ((DocuWorksAPI.XDW_WW_JA)Value).ToString(); }
                set {
                    if(string.IsNullOrWhiteSpace(value)) return;
                    DocuWorksAPI.XDW_WW ja = 0;
                    try {
                        ja = (DocuWorksAPI.XDW_WW)Enum.Parse(
                            typeof(DocuWorksAPI.XDW_WW_JA),
                            value);
                    }
                    catch { ThrowExceptionCanNotUse(value); }
                    Value = ja;
                }
            }
            public object Any {
                get { return Ja; }
                set {
                    if(value == null) return;
                    try {
                        if(value is string) {
                            string v = value as string;
                            // Japanese first, English on a DocuWorksException with ErrorNo -1; a
                            // numeric string already succeeds on the Japanese parse.
                            try { Ja = v; }
                            catch(DocuWorksException e) when(e.ErrorNo == -1) { En = v; }
                        }
                        else if(value is int) {
                            int v = (int)value;
                            Value = (DocuWorksAPI.XDW_WW)v;
                        }
                        else if(value is DocuWorksAPI.XDW_WW) {
                            DocuWorksAPI.XDW_WW v = (DocuWorksAPI.XDW_WW)value;
                            Value = v;
                        }
                        else if(value is DocuWorksAPI.XDW_WW_JA) {
                            DocuWorksAPI.XDW_WW_JA v = (DocuWorksAPI.XDW_WW_JA)value;
                            Value = (DocuWorksAPI.XDW_WW)v;
                        }
                        else {
                            var v = value as PropertyAttributeWordWrap;
                            if(v != null) {
                                Value = v.Value;
                            }
                            else throw new Exception();
                        }
                    }
                    catch(Exception e) when(!(e is DocuWorksException)) {
                        // Unsupported argument types, such as a double, end up here and are
                        // reported as unusable.
                        ThrowExceptionCanNotUse(value);
                    }
                }
            }
            /// <summary>
            /// A detached wrapper defaults to NOT_FOLDED.
            /// </summary>
            public PropertyAttributeWordWrap() { mValue = DocuWorksAPI.XDW_WW.NOT_FOLDED; }
            public PropertyAttributeWordWrap(DocuWorksAPI.XDW_WW value) {
                mValue = value;
            }
            public PropertyAttributeWordWrap(DocuWorksAPI.XDW_WW_JA value) {
                mValue = (DocuWorksAPI.XDW_WW)value;
            }
            public PropertyAttributeWordWrap(int value) {
                mValue = (DocuWorksAPI.XDW_WW)value;
            }
            public PropertyAttributeWordWrap(string value) { Any = value; }
            public PropertyAttributeWordWrap(object value) { Any = value; }
            public PropertyAttributeWordWrap(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName)
                : base(annotation, attributeName) {
                // Primes mValue from the raw value fetched by the base constructor, if there is
                // one.
                if(mAttributeValue != null) {
                    mValue = (DocuWorksAPI.XDW_WW)mIntAttributeValue;
                }
            }
            /// <summary>
            /// Checks only the cached field, without reading the annotation.
            /// </summary>
            public bool IsDefined() {
                return Enum.IsDefined(
                    typeof(DocuWorksAPI.XDW_WW),
                    mValue
                );
            }
            public bool IsDefined(DocuWorksAPI.XDW_WW value) {
                return Enum.IsDefined(
                    typeof(DocuWorksAPI.XDW_WW),
                    value
                );
            }
            public bool IsDefined(DocuWorksAPI.XDW_WW_JA value) {
                return Enum.IsDefined(
                    typeof(DocuWorksAPI.XDW_WW),
                    (DocuWorksAPI.XDW_WW)value
                );
            }
            public bool IsDefined(int value) {
                return Enum.IsDefined(
                    typeof(DocuWorksAPI.XDW_WW),
                    value
                );
            }
            public bool IsDefined(string value) {
                return (
                    Enum.IsDefined(typeof(DocuWorksAPI.XDW_WW), value) ||
                    Enum.IsDefined(typeof(DocuWorksAPI.XDW_WW_JA), value)
                );
            }
            public bool HasFlag(DocuWorksAPI.XDW_WW value) {
                return Value.HasFlag(value);
            }
            public bool HasFlag(DocuWorksAPI.XDW_WW_JA value) {
                return Value.HasFlag((DocuWorksAPI.XDW_WW)value);
            }
            public bool HasFlag(int value) {
                return Value.HasFlag((DocuWorksAPI.XDW_WW)value);
            }
            /// <summary>
            /// A text that parses to a member numbered 0 always gives true, because HasFlag with 0
            /// is true for any Value.
            /// </summary>
            public bool HasFlag(string value) {
                try { return Value.HasFlag(new PropertyAttributeWordWrap(value).Value); }
                catch { }
                return false;
            }
        }
        /// <summary>
        /// Wraps the text direction attribute as XDW_TD, with Japanese names from XDW_TD_JA.
        /// </summary>
        public class PropertyAttributeTextDirection : PropertyAttributeBase {
            /// <summary>
            /// Get/Set Attribute of Text Direction.
            /// </summary>
            private DocuWorksAPI.XDW_TD mValue;
            public DocuWorksAPI.XDW_TD Value {
                get {
                    // The first read fetches the stored attribute, and later reads return mValue.
                    if(mAttributeValue == null) {
                        _GetAnnotationAttribute();
                        mValue = (DocuWorksAPI.XDW_TD)mIntAttributeValue;
                    }
                    return mValue;
                }
                set {
                    // Assigning the current direction returns early and writes nothing.
                    if(Value == value) return;
                    mValue = value;
                    _SetAnnotationAttribute(((int)mValue).ToString());
                }
            }
            public string En {
                get { return Value.ToString(); }
                set {
                    if(string.IsNullOrWhiteSpace(value)) return;
                    DocuWorksAPI.XDW_TD en = 0;
                    try {
                        // Parsing failures are passed to ThrowExceptionCanNotUse rather than
                        // thrown from Enum.Parse.
                        en = (DocuWorksAPI.XDW_TD)Enum.Parse(
                             typeof(DocuWorksAPI.XDW_TD),
                             value
                         );
                    }
                    catch { ThrowExceptionCanNotUse(value); }
                    Value = en;
                }
            }
            public string Ja {
                get { return ((DocuWorksAPI.XDW_TD_JA)Value).ToString(); }
                set {
                    if(string.IsNullOrWhiteSpace(value)) return;
                    DocuWorksAPI.XDW_TD ja = 0;
                    try {
                        ja = (DocuWorksAPI.XDW_TD)Enum.Parse(
                            typeof(DocuWorksAPI.XDW_TD_JA),
                            value);
                    }
                    catch { ThrowExceptionCanNotUse(value); }
                    Value = ja;
                }
            }
            public object Any {
                get { return Ja; }
                set {
                    if(value == null) return;
                    try {
                        if(value is string) {
                            string v = value as string;
                            // For example Any = "1": Enum.Parse on XDW_TD_JA accepts the numeric
                            // text, so Ja sets Value to the member numbered 1 without the English
                            // retry.
                            try { Ja = v; }
                            catch(DocuWorksException e) when(e.ErrorNo == -1) { En = v; }
                        }
                        else if(value is int) {
                            int v = (int)value;
                            Value = (DocuWorksAPI.XDW_TD)v;
                        }
                        else if(value is DocuWorksAPI.XDW_TD) {
                            DocuWorksAPI.XDW_TD v = (DocuWorksAPI.XDW_TD)value;
                            Value = v;
                        }
                        else if(value is DocuWorksAPI.XDW_TD_JA) {
                            DocuWorksAPI.XDW_TD_JA v = (DocuWorksAPI.XDW_TD_JA)value;
                            Value = (DocuWorksAPI.XDW_TD)v;
                        }
                        else {
                            var v = value as PropertyAttributeTextDirection;
                            if(v != null) {
                                Value = v.Value;
                            }
                            else throw new Exception();
                        }
                    }
                    catch(Exception e) when(!(e is DocuWorksException)) { ThrowExceptionCanNotUse(value); }
                }
            }
            /// <summary>
            /// A detached wrapper defaults to HORIZONTAL.
            /// </summary>
            public PropertyAttributeTextDirection() { mValue = DocuWorksAPI.XDW_TD.HORIZONTAL; }
            public PropertyAttributeTextDirection(DocuWorksAPI.XDW_TD value) {
                mValue = value;
            }
            public PropertyAttributeTextDirection(DocuWorksAPI.XDW_TD_JA value) {
                mValue = (DocuWorksAPI.XDW_TD)value;
            }
            public PropertyAttributeTextDirection(int value) {
                mValue = (DocuWorksAPI.XDW_TD)value;
            }
            public PropertyAttributeTextDirection(string value) { Any = value; }
            public PropertyAttributeTextDirection(object value) { Any = value; }
            public PropertyAttributeTextDirection(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName)
                : base(annotation, attributeName) {
                // Copies the raw value only when one was fetched, leaving the lazy getter to load
                // it otherwise.
                if(mAttributeValue != null) {
                    mValue = (DocuWorksAPI.XDW_TD)mIntAttributeValue;
                }
            }
            /// <summary>
            /// Tests the cached mValue, so the result on an annotation-bound wrapper depends on
            /// whether the value was loaded.
            /// </summary>
            public bool IsDefined() {
                return Enum.IsDefined(
                    typeof(DocuWorksAPI.XDW_TD),
                    mValue
                );
            }
            public bool IsDefined(DocuWorksAPI.XDW_TD value) {
                return Enum.IsDefined(
                    typeof(DocuWorksAPI.XDW_TD),
                    value
                );
            }
            public bool IsDefined(DocuWorksAPI.XDW_TD_JA value) {
                return Enum.IsDefined(
                    typeof(DocuWorksAPI.XDW_TD),
                    (DocuWorksAPI.XDW_TD)value
                );
            }
            public bool IsDefined(int value) {
                return Enum.IsDefined(
                    typeof(DocuWorksAPI.XDW_TD),
                    value
                );
            }
            public bool IsDefined(string value) {
                return (
                    Enum.IsDefined(typeof(DocuWorksAPI.XDW_TD), value) ||
                    Enum.IsDefined(typeof(DocuWorksAPI.XDW_TD_JA), value)
                );
            }
            public bool HasFlag(DocuWorksAPI.XDW_TD value) {
                return Value.HasFlag(value);
            }
            public bool HasFlag(DocuWorksAPI.XDW_TD_JA value) {
                return Value.HasFlag((DocuWorksAPI.XDW_TD)value);
            }
            public bool HasFlag(int value) {
                return Value.HasFlag((DocuWorksAPI.XDW_TD)value);
            }
            /// <summary>
            /// Any failure to interpret the text gives false instead of an exception.
            /// </summary>
            public bool HasFlag(string value) {
                try { return Value.HasFlag(new PropertyAttributeTextDirection(value).Value); }
                catch { }
                return false;
            }
        }

        /// <summary>
        /// Text orientation as an integer attribute whose only added rule is the range check below;
        /// every constructor passes 0d to the base.
        /// </summary>
        public class PropertyAttributeTextOrientation : PropertyAttributeInt {
            public PropertyAttributeTextOrientation() : base(0d) { }
            public PropertyAttributeTextOrientation(int value) : base(value, 0d) { }
            public PropertyAttributeTextOrientation(string value) : base(value, 0d) { }
            public PropertyAttributeTextOrientation(object value) : base(value, 0d) { }
            public PropertyAttributeTextOrientation(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName)
                : base(annotation, attributeName, 0d) { }

            protected override void _ValidateValue(int value) {
                // The bounds scale with mUnit; with an mUnit of 100, 35900 passes and 36000 fails,
                // and the message shows 360 because the value is divided back by mUnit.
                if(0 > value || value > mUnit * 359) {
                    // The message asks for a value from 0 to 359, prefixed by the attribute name
                    // with the particle は, and quotes the rejected value in user units.
                    throw new DocuWorksException(
                        new DocuWorksException.StackInfo(1),
                        string.Format(
                            "{0}0～359の範囲で指定してください。指定された値 [{1}]",
                            _AttributeNameAndParticle(AttributeNameParticleType.は),
                            (decimal)value / (decimal)mUnit
                        )
                    );
                }
            }
        }
        /// <summary>
        /// Line spacing as an integer attribute; the parameterless constructor passes 0d while the
        /// others pass 2d.
        /// </summary>
        public class PropertyAttributeLineSpace : PropertyAttributeInt {
            public PropertyAttributeLineSpace() : base(0d) { }
            public PropertyAttributeLineSpace(int value) : base(value, 2d) { }
            public PropertyAttributeLineSpace(string value) : base(value, 2d) { }
            public PropertyAttributeLineSpace(object value) : base(value, 2d) { }
            public PropertyAttributeLineSpace(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName)
                : base(annotation, attributeName, 2d) { }

            protected override void _ValidateValue(int value) {
                // Unlike the other ranges the lower bound is mUnit, not 0, so zero line spacing is
                // rejected; the message asks for 1 to 10 lines.
                if(mUnit > value || value > 10 * mUnit) {
                    throw new DocuWorksException(
                        new DocuWorksException.StackInfo(1),
                        string.Format(
                            "{0}1～10行の範囲で指定してください。指定された値 [{1}]",
                            _AttributeNameAndParticle(AttributeNameParticleType.は),
                            (decimal)value / (decimal)mUnit
                        )
                    );
                }
            }
        }
        /// <summary>
        /// Text spacing as an integer attribute, passing 1d to the base except in the parameterless
        /// constructor.
        /// </summary>
        public class PropertyAttributeTextSpacing : PropertyAttributeInt {
            public PropertyAttributeTextSpacing() : base(0d) { }
            public PropertyAttributeTextSpacing(int value) : base(value, 1d) { }
            public PropertyAttributeTextSpacing(string value) : base(value, 1d) { }
            public PropertyAttributeTextSpacing(object value) : base(value, 1d) { }
            public PropertyAttributeTextSpacing(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName)
                : base(annotation, attributeName, 1d) { }

            protected override void _ValidateValue(int value) {
                // Accepts 0 up to 100 times mUnit and reports failures as a 0 to 100 point range,
                // quoting the value divided by mUnit.
                if(0 > value || value > mUnit * 100) {
                    throw new DocuWorksException(
                        new DocuWorksException.StackInfo(1),
                        string.Format(
                            "{0}0～100ポイントの範囲で指定してください。指定された値 [{1}]",
                            _AttributeNameAndParticle(AttributeNameParticleType.は),
                            (decimal)value / (decimal)mUnit
                        )
                    );
                }
            }
        }
        /// <summary>
        /// Text margin as an integer attribute, passing 2d to the base except in the parameterless
        /// constructor.
        /// </summary>
        public class PropertyAttributeTextMargin : PropertyAttributeInt {
            public PropertyAttributeTextMargin() : base(0d) { }
            public PropertyAttributeTextMargin(int value) : base(value, 2d) { }
            public PropertyAttributeTextMargin(string value) : base(value, 2d) { }
            public PropertyAttributeTextMargin(object value) : base(value, 2d) { }
            public PropertyAttributeTextMargin(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName)
                : base(annotation, attributeName, 2d) { }

            protected override void _ValidateValue(int value) {
                // Accepts 0 up to 200 times mUnit and reports failures as a 0 to 200 mm range,
                // quoting the value divided by mUnit.
                if(0 > value || value > mUnit * 200) {
                    throw new DocuWorksException(
                        new DocuWorksException.StackInfo(1),
                        string.Format(
                            "{0}0～200mmの範囲で指定してください。指定された値 [{1}]",
                            _AttributeNameAndParticle(AttributeNameParticleType.は),
                            (decimal)value / (decimal)mUnit
                        )
                    );
                }
            }
        }
        /// <summary>
        /// Toggle for automatic text height, adding a check that ties it to the parent annotation's
        /// word wrap setting.
        /// </summary>
        public class PropertyAttributeTextAutoResizeHeight : PropertyAttributeToggle {
            public PropertyAttributeTextAutoResizeHeight() { }
            public PropertyAttributeTextAutoResizeHeight(DocuWorksAPI.XDW_TOGGLE value) : base(value) { }
            public PropertyAttributeTextAutoResizeHeight(DocuWorksAPI.XDW_TOGGLE_JA value) : base(value) { }
            public PropertyAttributeTextAutoResizeHeight(int value) : base(value) { }
            public PropertyAttributeTextAutoResizeHeight(string value) : base(value) { }
            public PropertyAttributeTextAutoResizeHeight(object value) : base(value) { }
            public PropertyAttributeTextAutoResizeHeight(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName)
                : base(annotation, attributeName) {
                // Unlike the enum wrappers above, this copies mIntAttributeValue without checking
                // whether a raw value was fetched.
                mValue = (DocuWorksAPI.XDW_TOGGLE)mIntAttributeValue;
            }

            protected override void _ValidateValue(DocuWorksAPI.XDW_TOGGLE value) {
                // A wrapper with no parent annotation skips the check and accepts any toggle
                // value.
                if(mParentAnnotation == null) return;
                // Rejects only turning the toggle ON on a TEXT annotation whose word wrap is
                // NOT_FOLDED; set WordWrap to another value first. Reading the parent's
                // WordWrap.Value may fetch that attribute.
                if(mParentAnnotation.Info.AnnotationType.Value == DocuWorksAPI.XDW_AID.TEXT &&
                   value == DocuWorksAPI.XDW_TOGGLE.ON &&
                   mParentAnnotation.Attributes.WordWrap.Value == DocuWorksAPI.XDW_WW.NOT_FOLDED) {
                    // The message says height auto-adjustment cannot be enabled while wrapping is
                    // set to not wrap, and shows the rejected toggle under its Japanese name.
                    throw new DocuWorksException(
                        new DocuWorksException.StackInfo(1),
                        string.Format(
                            "テキストの折り返しが「折り返さない」の時は、テキストの高さ自動調整を有効にする事はできません。指定された値 [{0}]",
                            (DocuWorksAPI.XDW_TOGGLE_JA)value
                        )
                    );
                }
            }
        }
        /// <summary>
        /// Wraps the link target attribute as XDW_LT_LINK_TO with Japanese names from
        /// XDW_LT_LINK_TO_JA, using the same lazy read and write-back rules as the other enum
        /// wrappers.
        /// </summary>
        public class PropertyAttributeLinkType : PropertyAttributeBase {
            /// <summary>
            /// Get/Set Attribute of Target of Link Type.
            /// </summary>
            private DocuWorksAPI.XDW_LT_LINK_TO mValue;
            public DocuWorksAPI.XDW_LT_LINK_TO Value {
                get {
                    // The annotation is queried only on the first read, while no raw value is
                    // held.
                    if(mAttributeValue == null) {
                        _GetAnnotationAttribute();
                        mValue = (DocuWorksAPI.XDW_LT_LINK_TO)mIntAttributeValue;
                    }
                    return mValue;
                }
                set {
                    // Setting the current target is a no-op, so no write reaches the annotation.
                    if(Value == value) return;
                    mValue = value;
                    _SetAnnotationAttribute(((int)mValue).ToString());
                }
            }
            public string En {
                get { return Value.ToString(); }
                set {
                    if(string.IsNullOrWhiteSpace(value)) return;
                    DocuWorksAPI.XDW_LT_LINK_TO en = 0;
                    try {
                        en = (DocuWorksAPI.XDW_LT_LINK_TO)Enum.Parse(
                             typeof(DocuWorksAPI.XDW_LT_LINK_TO),
                             value
                         );
                    }
                    catch { ThrowExceptionCanNotUse(value); }
                    Value = en;
                }
            }
            public string Ja {
                // The number is shown under the Japanese name of the same number, or as digits if
                // none matches.
                get { return ((DocuWorksAPI.XDW_LT_LINK_TO_JA)Value).ToString(); }
                set {
                    if(string.IsNullOrWhiteSpace(value)) return;
                    DocuWorksAPI.XDW_LT_LINK_TO ja = 0;
                    try {
                        ja = (DocuWorksAPI.XDW_LT_LINK_TO)Enum.Parse(
                            typeof(DocuWorksAPI.XDW_LT_LINK_TO_JA),
                            value);
                    }
                    catch { ThrowExceptionCanNotUse(value); }
                    Value = ja;
                }
            }
            public object Any {
                get { return Ja; }
                set {
                    if(value == null) return;
                    try {
                        if(value is string) {
                            string v = value as string;
                            // Japanese first, English only when Ja fails with a DocuWorksException
                            // whose ErrorNo is -1.
                            try { Ja = v; }
                            catch(DocuWorksException e) when(e.ErrorNo == -1) { En = v; }
                        }
                        else if(value is int) {
                            int v = (int)value;
                            Value = (DocuWorksAPI.XDW_LT_LINK_TO)v;
                        }
                        else if(value is DocuWorksAPI.XDW_LT_LINK_TO) {
                            DocuWorksAPI.XDW_LT_LINK_TO v = (DocuWorksAPI.XDW_LT_LINK_TO)value;
                            Value = v;
                        }
                        else if(value is DocuWorksAPI.XDW_LT_LINK_TO_JA) {
                            DocuWorksAPI.XDW_LT_LINK_TO_JA v = (DocuWorksAPI.XDW_LT_LINK_TO_JA)value;
                            Value = (DocuWorksAPI.XDW_LT_LINK_TO)v;
                        }
                        else {
                            var v = value as PropertyAttributeLinkType;
                            if(v != null) {
                                Value = v.Value;
                            }
                            else throw new Exception();
                        }
                    }
                    catch(Exception e) when(!(e is DocuWorksException)) {
                        // Turns the plain Exception for unsupported types, and any other
                        // non-DocuWorks error, into the can-not-use report.
                        ThrowExceptionCanNotUse(value);
                    }
                }
            }
            /// <summary>
            /// A detached wrapper defaults to ME.
            /// </summary>
            public PropertyAttributeLinkType() { mValue = DocuWorksAPI.XDW_LT_LINK_TO.ME; }
            public PropertyAttributeLinkType(DocuWorksAPI.XDW_LT_LINK_TO value) {
                mValue = value;
            }
            public PropertyAttributeLinkType(DocuWorksAPI.XDW_LT_LINK_TO_JA value) {
                mValue = (DocuWorksAPI.XDW_LT_LINK_TO)value;
            }
            public PropertyAttributeLinkType(int value) {
                mValue = (DocuWorksAPI.XDW_LT_LINK_TO)value;
            }
            public PropertyAttributeLinkType(string value) { Any = value; }
            public PropertyAttributeLinkType(object value) { Any = value; }
            public PropertyAttributeLinkType(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName)
                : base(annotation, attributeName) {
                // Primes mValue from an already fetched raw value; otherwise the getter loads it
                // later.
                if(mAttributeValue != null) {
                    mValue = (DocuWorksAPI.XDW_LT_LINK_TO)mIntAttributeValue;
                }
            }
            /// <summary>
            /// Checks the cached field only, with no lazy read.
            /// </summary>
            public bool IsDefined() {
                return Enum.IsDefined(
                    typeof(DocuWorksAPI.XDW_LT_LINK_TO),
                    mValue
                );
            }
            public bool IsDefined(DocuWorksAPI.XDW_LT_LINK_TO value) {
                return Enum.IsDefined(
                    typeof(DocuWorksAPI.XDW_LT_LINK_TO),
                    value
                );
            }
            public bool IsDefined(DocuWorksAPI.XDW_LT_LINK_TO_JA value) {
                return Enum.IsDefined(
                    typeof(DocuWorksAPI.XDW_LT_LINK_TO),
                    (DocuWorksAPI.XDW_LT_LINK_TO)value
                );
            }
            public bool IsDefined(int value) {
                return Enum.IsDefined(
                    typeof(DocuWorksAPI.XDW_LT_LINK_TO),
                    value
                );
            }
            public bool IsDefined(string value) {
                return (
                    Enum.IsDefined(typeof(DocuWorksAPI.XDW_LT_LINK_TO), value) ||
                    Enum.IsDefined(typeof(DocuWorksAPI.XDW_LT_LINK_TO_JA), value)
                );
            }
            public bool HasFlag(DocuWorksAPI.XDW_LT_LINK_TO value) {
                return Value.HasFlag(value);
            }
            public bool HasFlag(DocuWorksAPI.XDW_LT_LINK_TO_JA value) {
                return Value.HasFlag((DocuWorksAPI.XDW_LT_LINK_TO)value);
            }
            public bool HasFlag(int value) {
                return Value.HasFlag((DocuWorksAPI.XDW_LT_LINK_TO)value);
            }
            /// <summary>
            /// Builds a temporary wrapper from the text and returns false if that or reading its
            /// Value throws.
            /// </summary>
            public bool HasFlag(string value) {
                try { return Value.HasFlag(new PropertyAttributeLinkType(value).Value); }
                catch { }
                return false;
            }
        }
        public partial class PropertyAttributePathRelative : PropertyAttributeBase {
            /// <summary>
            /// Holds the relative path setting for PropertyAttributePathRelative as XDW_PR; the
            /// constructors below set it from either enum, an int, or text and objects routed
            /// through Any.
            /// </summary>
            private DocuWorksAPI.XDW_PR mValue;

            /// <summary>
            /// A detached wrapper defaults to ABSOLUTE_PATH.
            /// </summary>
            public PropertyAttributePathRelative() { mValue = DocuWorksAPI.XDW_PR.ABSOLUTE_PATH; }
            public PropertyAttributePathRelative(DocuWorksAPI.XDW_PR value) {
                mValue = value;
            }
            public PropertyAttributePathRelative(DocuWorksAPI.XDW_PR_JA value) {
                mValue = (DocuWorksAPI.XDW_PR)value;
            }
            /// <summary>
            /// The int is cast unchecked, so undeclared numbers are stored unchanged.
            /// </summary>
            public PropertyAttributePathRelative(int value) {
                mValue = (DocuWorksAPI.XDW_PR)value;
            }
            /// <summary>
            /// Text and objects go through Any, so its parsing and type rules apply here.
            /// </summary>
            public PropertyAttributePathRelative(string value) { Any = value; }
            public PropertyAttributePathRelative(object value) { Any = value; }
            public PropertyAttributePathRelative(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName)
                : base(annotation, attributeName) {
                // mValue is set only when the base constructor fetched a raw value; otherwise it
                // keeps its default of 0.
                if(mAttributeValue != null) {
                    mValue = (DocuWorksAPI.XDW_PR)mIntAttributeValue;
                }
            }
        }
    }
}
