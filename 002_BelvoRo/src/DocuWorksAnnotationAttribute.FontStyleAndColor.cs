/*
 * Wraps annotation attributes for font style, the four font-style toggles, font size, text colour
 * and back colour as small objects. Each object holds a typed value and parses it from English or
 * Japanese enum names, regex matches, integers, booleans, Color values or another wrapper.
 * Assigned values are written back to the owning annotation through _SetAnnotationAttribute as
 * integer strings. A setter skips the write when the new value equals the current one. The italic,
 * bold, underline and strike-out toggles keep no attribute of their own: they read and flip one
 * bit of the parent annotation's FontStyle. Colour values pass through ConvertColorCode_BGR_to_RGB
 * when read and ConvertColorCode_RGB_to_BGR when written.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using static BelvoRo.DocuWorksAPI;


namespace BelvoRo
{
    public partial class DocuWorksAnnotationAttribute : DocuWorksBase
    {
        #region 書式プロパティ　列挙型

        public partial class PropertyAttributeToggle : PropertyAttributeBase
        {
            /// <summary>
            /// On/off wrapper used both for plain toggle attributes and as the base of the
            /// font-style bit toggles below. The value constructors only set mValue and do not
            /// touch an annotation. The Japanese enum is converted by a plain cast, so each of its
            /// members maps to the XDW_TOGGLE member with the same number.
            /// </summary>
            public PropertyAttributeToggle(XDW_TOGGLE_JA value)                         { mValue = (XDW_TOGGLE)value; }

            /// <summary>
            /// No range check is made: an int such as 5 is kept as (XDW_TOGGLE)5 even if no member
            /// has that number, which IsDefined() can detect later.
            /// </summary>
            public PropertyAttributeToggle(int value)                                   { mValue = (XDW_TOGGLE)value; }

            /// <summary>
            /// String and object input go through the Any setter, so they get the same parsing,
            /// fallback and error handling as later assignments.
            /// </summary>
            public PropertyAttributeToggle(string value)                                { Any = value; }

            /// <summary>
            /// An object of an unsupported type ends in ThrowExceptionCanNotUse through Any's catch
            /// filter.
            /// </summary>
            public PropertyAttributeToggle(object value)                                { Any = value; }

            /// <summary>
            /// Attached form: the base constructor binds the annotation and attribute name. mValue
            /// is filled from mIntAttributeValue only when the base left a non-null
            /// mAttributeValue; otherwise the first Value read loads it.
            /// </summary>
            public PropertyAttributeToggle(DocuWorksAnnotation annotation, XDW_ATN attributeName)
                : base(annotation, attributeName)
            {
                if (mAttributeValue != null)
                {
                    mValue = (XDW_TOGGLE)mIntAttributeValue;
                }
            }

            /// <summary>
            /// Reads take one of two routes. A subclass whose _GetAnnotationAttributeSelf returns
            /// true has already refreshed mValue itself, so the base read is skipped. Otherwise the
            /// stored attribute is fetched only while mAttributeValue is still null, and later
            /// reads return the cached mValue.
            /// </summary>
            public virtual XDW_TOGGLE Value
            {
                get
                {
                    if (!_GetAnnotationAttributeSelf() && mAttributeValue == null)
                    {
                        _GetAnnotationAttribute();

                        mValue = (XDW_TOGGLE)mIntAttributeValue;
                    }

                    return mValue;
                }
                set
                {
                    // Reading Value first means an attached wrapper compares against the
                    // annotation's current state and skips equal values. _ValidateValue runs
                    // before mValue changes, so a throwing override leaves the old value in place.
                    // mValue is updated before _SetAnnotationAttributeSelf runs because the
                    // subclass overrides use it as the requested state.
                    if (Value == value) return;

                    _ValidateValue(value);

                    mValue = value;

                    // A subclass returning true has done its own write; only the base path stores
                    // the toggle's integer code as text.
                    if (!_SetAnnotationAttributeSelf()) _SetAnnotationAttribute(((int)mValue).ToString());
                }
            }

            /// <summary>
            /// The English getter returns the XDW_TOGGLE member name, or the number as text when
            /// mValue is not a defined member, as Enum.ToString does.
            /// </summary>
            public virtual string En
            {
                get
                {
                    return Value.ToString();
                }
                set
                {
                    // Blank or whitespace text is ignored rather than treated as OFF, so the value
                    // stays unchanged.
                    if (string.IsNullOrWhiteSpace(value)) return;

                    XDW_TOGGLE tmp = XDW_TOGGLE.OFF;

                    // Exact XDW_TOGGLE names are tried first, and Enum.Parse also accepts numeric
                    // strings. Text that is neither falls back to reOnEn and then reOffEn, in that
                    // order, so a string matching both patterns becomes ON.
                    try { tmp = (XDW_TOGGLE)Enum.Parse(typeof(XDW_TOGGLE), value); }
                    catch
                    {
                        if (reOnEn.IsMatch(value))
                        {
                            tmp = XDW_TOGGLE.ON;
                        }
                        else if (reOffEn.IsMatch(value))
                        {
                            tmp = XDW_TOGGLE.OFF;
                        }
                        else
                        {
                            ThrowExceptionCanNotUse(value);
                        }
                    }

                    Value = tmp;
                }
            }

            public virtual string Ja
            {
                get
                {
                    // The Japanese getter casts Value to XDW_TOGGLE_JA and returns that member's
                    // name, relying on the two enums sharing numeric codes.
                    return ((XDW_TOGGLE_JA)Value).ToString();
                }
                set
                {
                    if (string.IsNullOrWhiteSpace(value)) return;

                    XDW_TOGGLE tmp = XDW_TOGGLE.OFF;

                    // Same order as the En setter, but with XDW_TOGGLE_JA names and the reOnJa and
                    // reOffJa patterns; the parsed Japanese member is cast to XDW_TOGGLE by
                    // number.
                    try { tmp = (XDW_TOGGLE)Enum.Parse(typeof(XDW_TOGGLE_JA), value); }
                    catch
                    {
                        if (reOnJa.IsMatch(value))
                        {
                            tmp = XDW_TOGGLE.ON;
                        }
                        else if (reOffJa.IsMatch(value))
                        {
                            tmp = XDW_TOGGLE.OFF;
                        }
                        else
                        {
                            ThrowExceptionCanNotUse(value);
                        }
                    }

                    Value = tmp;
                }
            }

            /// <summary>
            /// Untyped accessor used by the string and object constructors. Reading it returns the
            /// Japanese name, so a value copied out and back in through Any keeps the Japanese
            /// spelling.
            /// </summary>
            public object Any
            {
                get
                {
                    return Ja;
                }
                set
                {
                    // A null assignment is ignored and leaves the current value.
                    if (value == null) return;

                    try
                    {
                        if (value is string)
                        {
                            string tmp = value as string;

                            // Strings try the Japanese parser first. Only a DocuWorksException
                            // whose ErrorNo is -1 moves on to the English parser; any other
                            // DocuWorksException from Ja propagates unchanged.
                            try { Ja = tmp; }
                            catch (DocuWorksException ex) when (ex.ErrorNo == -1)
                            {
                                En = tmp;
                            }
                        }
                        else if (value is bool)
                        {
                            bool tmp = (bool)value;
                            // true maps to ON and false to OFF.
                            Value = tmp ? XDW_TOGGLE.ON : XDW_TOGGLE.OFF;
                        }
                        else if (value is int)
                        {
                            int tmp = (int)value;
                            // Any nonzero integer other than the OFF value counts as ON. This goes
                            // through the Value setter, so it is validated and written like the
                            // other branches.
                            Value = tmp == (int)XDW_TOGGLE.OFF ? XDW_TOGGLE.OFF : XDW_TOGGLE.ON;
                        }
                        else if (value is XDW_TOGGLE)
                        {
                            XDW_TOGGLE tmp = (XDW_TOGGLE)value;
                            Value = tmp;
                        }
                        else if (value is XDW_TOGGLE_JA)
                        {
                            XDW_TOGGLE_JA tmp = (XDW_TOGGLE_JA)value;
                            // Cast by number, the same as the XDW_TOGGLE_JA constructor.
                            Value = (XDW_TOGGLE)tmp;
                        }
                        else
                        {
                            // Another toggle wrapper is copied by reading its Value, which may
                            // load that wrapper's own annotation attribute first. Anything else
                            // throws a plain Exception so the catch below turns it into the
                            // standard can-not-use error.
                            PropertyAttributeToggle tmp = value as PropertyAttributeToggle;
                            if (tmp != null)
                            {
                                Value = tmp.Value;
                            }
                            else
                            {
                                throw new Exception();
                            }
                        }
                    }
                    catch (Exception ex) when (!(ex is DocuWorksException))
                    {
                        // The filter lets a DocuWorksException from the parsers, validation or
                        // attribute writes pass unchanged. Other failures, such as the plain
                        // Exception above or a failed cast, are reported as an unusable value.
                        ThrowExceptionCanNotUse(value);
                    }
                }
            }

            /// <summary>
            /// Hook for subclasses to reject a value before it is stored; the base accepts every
            /// XDW_TOGGLE, including undefined numbers.
            /// </summary>
            protected virtual void _ValidateValue(XDW_TOGGLE value)
            {
            }

            /// <summary>
            /// Returning true tells the Value getter that the subclass already refreshed mValue, so
            /// the stored-attribute read is skipped.
            /// </summary>
            protected virtual bool _GetAnnotationAttributeSelf()
            {
                return false;
            }

            /// <summary>
            /// Returning true tells the Value setter that the subclass performed the write, so no
            /// integer string is stored for this attribute name.
            /// </summary>
            protected virtual bool _SetAnnotationAttributeSelf()
            {
                return false;
            }

            /// <summary>
            /// Checks the cached mValue without reading the annotation, so on an attached wrapper
            /// it reflects whatever was last loaded or assigned.
            /// </summary>
            public virtual bool IsDefined()
            {
                return Enum.IsDefined(typeof(XDW_TOGGLE), mValue);
            }

            public virtual bool IsDefined(XDW_TOGGLE value)
            {
                return Enum.IsDefined(typeof(XDW_TOGGLE), value);
            }

            public virtual bool IsDefined(XDW_TOGGLE_JA value)
            {
                return Enum.IsDefined(typeof(XDW_TOGGLE), (XDW_TOGGLE)value);
            }

            public virtual bool IsDefined(int value)
            {
                // Enum.IsDefined with an int checks whether some XDW_TOGGLE member has exactly
                // that number.
                return Enum.IsDefined(typeof(XDW_TOGGLE), value);
            }

            /// <summary>
            /// Names are matched case-sensitively, then the four patterns are tried. This mirrors
            /// what the En and Ja setters accept, except that a numeric string counts only if one
            /// of the patterns matches it.
            /// </summary>
            public virtual bool IsDefined(string value)
            {
                if (Enum.IsDefined(typeof(XDW_TOGGLE), value)) return true;
                if (Enum.IsDefined(typeof(XDW_TOGGLE_JA), value)) return true;

                if (reOnEn.IsMatch(value)) return true;
                if (reOnJa.IsMatch(value)) return true;

                if (reOffEn.IsMatch(value)) return true;
                if (reOffJa.IsMatch(value)) return true;

                return false;
            }

            public bool HasFlag(XDW_TOGGLE value)
            {
                // Follows Enum.HasFlag: the result is true when every bit of the argument is set
                // in Value, so an argument whose code is 0 tests true for any Value.
                return Value.HasFlag(value);
            }

            public bool HasFlag(XDW_TOGGLE_JA value)
            {
                return Value.HasFlag((XDW_TOGGLE)value);
            }

            public bool HasFlag(int value)
            {
                return Value.HasFlag((XDW_TOGGLE)value);
            }

            public bool HasFlag(string value)
            {
                try
                {
                    // The text is parsed by a new toggle's Any setter; any parse failure or other
                    // exception returns false instead of throwing.
                    return Value.HasFlag(new PropertyAttributeToggle(value).Value);
                }
                catch { }

                return false;
            }
        }

        /// <summary>
        /// Bit-flag font style attribute. It has no override hooks, so Value always goes through
        /// _GetAnnotationAttribute and _SetAnnotationAttribute. The four style toggles below change
        /// bits through the parent annotation's Attributes.FontStyle.
        /// </summary>
        public class PropertyAttributeFontStyle : PropertyAttributeBase
        {
            /// <summary>
            /// Combination of XDW_FS flags held in memory; NONE when constructed without input.
            /// </summary>
            private XDW_FS mValue;

            public PropertyAttributeFontStyle()                                         { mValue = XDW_FS.NONE; }

            public PropertyAttributeFontStyle(XDW_FS value)                             { mValue = value; }

            public PropertyAttributeFontStyle(XDW_FS_JA value)                          { mValue = (XDW_FS)value; }

            /// <summary>
            /// Any bit pattern is kept as given; undefined bits are neither rejected nor masked.
            /// </summary>
            public PropertyAttributeFontStyle(int value)                                { mValue = (XDW_FS)value; }

            public PropertyAttributeFontStyle(string value)                             { Any = value; }

            public PropertyAttributeFontStyle(object value)                             { Any = value; }

            public PropertyAttributeFontStyle(DocuWorksAnnotation annotation, XDW_ATN attributeName)
                : base(annotation, attributeName)
            {
                if (mAttributeValue != null)
                {
                    mValue = (XDW_FS)mIntAttributeValue;
                }
            }

            public XDW_FS Value
            {
                get
                {
                    // Loaded from the annotation only while mAttributeValue is null; after that
                    // the cached mValue is returned.
                    if (mAttributeValue == null)
                    {
                        _GetAnnotationAttribute();

                        mValue = (XDW_FS)mIntAttributeValue;
                    }

                    return mValue;
                }
                set
                {
                    // Equal values are not written again. A compound update such as
                    // FontStyle.Value |= flag reads once and assigns once, so adding a bit that is
                    // already set causes no write.
                    if (Value == value) return;

                    mValue = value;

                    _SetAnnotationAttribute(((int)mValue).ToString());
                }
            }

            public string En
            {
                get
                {
                    // Lists each member other than NONE whose bits are all present in Value,
                    // joined with '|' in Enum.GetValues order, which is ascending by value. Value
                    // holding BOLD_FLAG and ITALIC_FLAG gives those two names with a '|' between
                    // them. A Value with no matching member gives "NONE". A member made of several
                    // bits is listed too whenever all its bits are set.
                    var tmp = new List<string>();

                    foreach (XDW_FS item in Enum.GetValues(typeof(XDW_FS)))
                    {
                        if (item == XDW_FS.NONE) continue;

                        if (Value.HasFlag(item))
                        {
                            tmp.Add(item.ToString());
                        }
                    }

                    if (tmp.Count == 0) tmp.Add(XDW_FS.NONE.ToString());

                    return string.Join("|", tmp.ToArray());
                }
                set
                {
                    if (string.IsNullOrWhiteSpace(value)) return;

                    XDW_FS tmp = XDW_FS.NONE;

                    try
                    {
                        // Each '|'-separated part must be an exact XDW_FS name or a number. The
                        // parts are ORed together, so "BOLD_FLAG|BOLD_FLAG" gives the same value
                        // as "BOLD_FLAG". One bad part sends the whole string to
                        // ThrowExceptionCanNotUse.
                        foreach (string item in value.Split('|'))
                        {
                            tmp |= (XDW_FS)Enum.Parse(typeof(XDW_FS), item);
                        }
                    }
                    catch
                    {
                        ThrowExceptionCanNotUse(value);
                    }

                    Value = tmp;
                }
            }

            public string Ja
            {
                get
                {
                    // Japanese mirror of En: it walks XDW_FS_JA, skips 無し, tests each member
                    // through a numeric cast to XDW_FS, and returns the 無し name when nothing
                    // matches.
                    var tmp = new List<string>();

                    foreach (XDW_FS_JA item in Enum.GetValues(typeof(XDW_FS_JA)))
                    {
                        if (item == XDW_FS_JA.無し) continue;

                        if (Value.HasFlag((XDW_FS)item))
                        {
                            tmp.Add(item.ToString());
                        }
                    }

                    if (tmp.Count == 0) tmp.Add(XDW_FS_JA.無し.ToString());

                    return string.Join("|", tmp.ToArray());
                }
                set
                {
                    if (string.IsNullOrWhiteSpace(value)) return;

                    XDW_FS tmp = XDW_FS.NONE;

                    try
                    {
                        // Each part must be an XDW_FS_JA name or a number; English names are not
                        // accepted here, unlike in Any.
                        foreach (string item in value.Split('|'))
                        {
                            tmp |= (XDW_FS)Enum.Parse(typeof(XDW_FS_JA), item);
                        }
                    }
                    catch
                    {
                        ThrowExceptionCanNotUse(value);
                    }

                    Value = tmp;
                }
            }

            public object Any
            {
                get
                {
                    return Ja;
                }
                set
                {
                    if (value == null) return;

                    try
                    {
                        if (value is string)
                        {
                            string tmp = value as string;

                            XDW_FS buf = XDW_FS.NONE;

                            // Each part is tried as an English name first and then as a Japanese
                            // one, so a string mixing the two languages across '|' is accepted. A
                            // part that is neither makes the inner Enum.Parse throw, and the outer
                            // filter reports the whole string as unusable. Unlike En and Ja, an
                            // empty string is not ignored: it splits into one empty part, which
                            // fails to parse.
                            foreach (string item in tmp.Split('|'))
                            {
                                try { buf |= (XDW_FS)Enum.Parse(typeof(XDW_FS), item); }
                                catch
                                {
                                    buf |= (XDW_FS)Enum.Parse(typeof(XDW_FS_JA), item);
                                }
                            }

                            Value = buf;
                        }
                        else if (value is int)
                        {
                            int tmp = (int)value;
                            // Integers are cast without validation, so any bit combination is
                            // stored.
                            Value = (XDW_FS)tmp;
                        }
                        else if (value is XDW_FS)
                        {
                            XDW_FS tmp = (XDW_FS)value;
                            Value = tmp;
                        }
                        else if (value is XDW_FS_JA)
                        {
                            XDW_FS_JA tmp = (XDW_FS_JA)value;
                            Value = (XDW_FS)tmp;
                        }
                        else
                        {
                            // Besides another font-style wrapper, every other type, including
                            // bool, throws here and is reported by the catch below.
                            PropertyAttributeFontStyle tmp = value as PropertyAttributeFontStyle;
                            if (tmp != null)
                            {
                                Value = tmp.Value;
                            }
                            else
                            {
                                throw new Exception();
                            }
                        }
                    }
                    catch (Exception ex) when (!(ex is DocuWorksException))
                    {
                        ThrowExceptionCanNotUse(value);
                    }
                }
            }

            public bool IsDefined()
            {
                // Enum.IsDefined does not accept combinations. A Value holding both BOLD_FLAG and
                // ITALIC_FLAG is reported as undefined unless some member has exactly that
                // combined number.
                return Enum.IsDefined(typeof(XDW_FS), mValue);
            }

            public bool IsDefined(XDW_FS value)
            {
                return Enum.IsDefined(typeof(XDW_FS), value);
            }

            public bool IsDefined(XDW_FS_JA value)
            {
                return Enum.IsDefined(typeof(XDW_FS), (XDW_FS)value);
            }

            public bool IsDefined(int value)
            {
                return Enum.IsDefined(typeof(XDW_FS), value);
            }

            /// <summary>
            /// Only single member names count, so a '|'-joined list that the setters accept is
            /// reported as not defined.
            /// </summary>
            public bool IsDefined(string value)
            {
                if (Enum.IsDefined(typeof(XDW_FS), value)) return true;

                if (Enum.IsDefined(typeof(XDW_FS_JA), value)) return true;

                return false;
            }

            public bool HasFlag(XDW_FS value)
            {
                // True when all bits of the argument are set, so HasFlag(BOLD_FLAG) stays true
                // when italic is also set.
                return Value.HasFlag(value);
            }

            public bool HasFlag(XDW_FS_JA value)
            {
                return Value.HasFlag((XDW_FS)value);
            }

            public bool HasFlag(int value)
            {
                return Value.HasFlag((XDW_FS)value);
            }

            public bool HasFlag(string value)
            {
                try
                {
                    // The string is parsed by a new wrapper's Any setter, so '|' lists and mixed
                    // languages work, and every listed bit must then be present. A parse error
                    // gives false.
                    return Value.HasFlag(new PropertyAttributeFontStyle(value).Value);
                }
                catch { }

                return false;
            }
        }

        /// <summary>
        /// Italic as an on/off view of one bit in the parent annotation's FontStyle; this toggle
        /// has no attribute of its own to read or write.
        /// </summary>
        public class PropertyAttributeFontStyleItalic : PropertyAttributeToggle
        {
            /// <summary>
            /// The value constructors leave mParentAnnotation unset. The overrides below then skip
            /// the parent, so reads and writes only touch mValue.
            /// </summary>
            public PropertyAttributeFontStyleItalic()
            {
            }

            public PropertyAttributeFontStyleItalic(XDW_TOGGLE value)           : base(value)
            {
            }

            public PropertyAttributeFontStyleItalic(XDW_TOGGLE_JA value)        : base(value)
            {
            }

            public PropertyAttributeFontStyleItalic(int value)                  : base(value)
            {
            }

            public PropertyAttributeFontStyleItalic(string value)               : base(value)
            {
            }

            public PropertyAttributeFontStyleItalic(object value)               : base(value)
            {
            }

            /// <summary>
            /// Attaches by storing the parent and attribute name directly instead of calling the
            /// base's attached constructor. No attribute value is loaded for this toggle; its state
            /// comes from the parent's FontStyle bit.
            /// </summary>
            public PropertyAttributeFontStyleItalic(DocuWorksAnnotation annotation, XDW_ATN attributeName)
            {
                mParentAnnotation = annotation;
                mAttributeName = attributeName;
            }

            /// <summary>
            /// With a parent, every read recomputes mValue from the ITALIC_FLAG bit of the parent's
            /// FontStyle, so changes made through FontStyle show at once. It returns true even
            /// without a parent, so the base getter never fetches an attribute for this class.
            /// </summary>
            protected override bool _GetAnnotationAttributeSelf()
            {
                if (mParentAnnotation != null)
                {
                    mValue = ((mParentAnnotation.Attributes.FontStyle.Value & XDW_FS.ITALIC_FLAG) == XDW_FS.ITALIC_FLAG) ?
                        XDW_TOGGLE.ON :
                        XDW_TOGGLE.OFF;
                }

                return true;
            }

            /// <summary>
            /// Runs after the Value setter stored the requested state in mValue. Reading Value here
            /// refreshes mValue from the parent's current bit, so each branch compares the request
            /// with the parent's actual state and edits FontStyle only when they differ. For
            /// example, requesting ON while italic is off ORs ITALIC_FLAG into FontStyle. mValue
            /// then holds the old parent state until the next read recomputes it.
            /// </summary>
            protected override bool _SetAnnotationAttributeSelf()
            {
                if (mParentAnnotation != null)
                {
                    if (mValue == XDW_TOGGLE.ON)
                    {
                        if (Value == XDW_TOGGLE.OFF) mParentAnnotation.Attributes.FontStyle.Value |= XDW_FS.ITALIC_FLAG;
                    }
                    else
                    {
                        if (Value == XDW_TOGGLE.ON) mParentAnnotation.Attributes.FontStyle.Value &= ~XDW_FS.ITALIC_FLAG;
                    }
                }

                // Returns true so the base setter never writes an attribute under this toggle's
                // own name.
                return true;
            }
        }

        /// <summary>
        /// Same scheme as the italic toggle, bound to BOLD_FLAG of the parent's FontStyle.
        /// </summary>
        public class PropertyAttributeFontStyleBold : PropertyAttributeToggle
        {
            public PropertyAttributeFontStyleBold()
            {
            }

            public PropertyAttributeFontStyleBold(XDW_TOGGLE value)                     : base(value)
            {
            }

            public PropertyAttributeFontStyleBold(XDW_TOGGLE_JA value)                  : base(value)
            {
            }

            public PropertyAttributeFontStyleBold(int value)                            : base(value)
            {
            }

            public PropertyAttributeFontStyleBold(string value)                         : base(value)
            {
            }

            public PropertyAttributeFontStyleBold(object value)                         : base(value)
            {
            }

            /// <summary>
            /// Binds without the base's attached constructor, so no attribute of its own is loaded.
            /// </summary>
            public PropertyAttributeFontStyleBold(DocuWorksAnnotation annotation, XDW_ATN attributeName)
            {
                mParentAnnotation = annotation;
                mAttributeName = attributeName;
            }

            /// <summary>
            /// When attached, BOLD_FLAG is read from the parent's FontStyle on every access.
            /// </summary>
            protected override bool _GetAnnotationAttributeSelf()
            {
                if (mParentAnnotation != null)
                {
                    mValue = ((mParentAnnotation.Attributes.FontStyle.Value & XDW_FS.BOLD_FLAG) == XDW_FS.BOLD_FLAG) ?
                        XDW_TOGGLE.ON :
                        XDW_TOGGLE.OFF;
                }

                return true;
            }

            /// <summary>
            /// Sets or clears BOLD_FLAG only when the parent's current bit, read through Value,
            /// differs from the requested mValue.
            /// </summary>
            protected override bool _SetAnnotationAttributeSelf()
            {
                if (mParentAnnotation != null)
                {
                    if (mValue == XDW_TOGGLE.ON)
                    {
                        if (Value == XDW_TOGGLE.OFF) mParentAnnotation.Attributes.FontStyle.Value |= XDW_FS.BOLD_FLAG;
                    }
                    else
                    {
                        if (Value == XDW_TOGGLE.ON) mParentAnnotation.Attributes.FontStyle.Value &= ~XDW_FS.BOLD_FLAG;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Same scheme as the italic toggle, bound to UNDERLINE_FLAG of the parent's FontStyle.
        /// </summary>
        public class PropertyAttributeFontStyleUnderline : PropertyAttributeToggle
        {
            public PropertyAttributeFontStyleUnderline()
            {
            }

            public PropertyAttributeFontStyleUnderline(XDW_TOGGLE value)                : base(value)
            {
            }

            public PropertyAttributeFontStyleUnderline(XDW_TOGGLE_JA value)             : base(value)
            {
            }

            public PropertyAttributeFontStyleUnderline(int value)                       : base(value)
            {
            }

            public PropertyAttributeFontStyleUnderline(string value)                    : base(value)
            {
            }

            public PropertyAttributeFontStyleUnderline(object value)                    : base(value)
            {
            }

            /// <summary>
            /// Binds without the base's attached constructor, so no attribute of its own is loaded.
            /// </summary>
            public PropertyAttributeFontStyleUnderline(DocuWorksAnnotation annotation, XDW_ATN attributeName)
            {
                mParentAnnotation = annotation;
                mAttributeName = attributeName;
            }

            /// <summary>
            /// When attached, UNDERLINE_FLAG is read from the parent's FontStyle on every access.
            /// </summary>
            protected override bool _GetAnnotationAttributeSelf()
            {
                if (mParentAnnotation != null)
                {
                    mValue = ((mParentAnnotation.Attributes.FontStyle.Value & XDW_FS.UNDERLINE_FLAG) == XDW_FS.UNDERLINE_FLAG) ?
                        XDW_TOGGLE.ON :
                        XDW_TOGGLE.OFF;
                }

                return true;
            }

            /// <summary>
            /// Sets or clears UNDERLINE_FLAG only when the parent's current bit, read through
            /// Value, differs from the requested mValue.
            /// </summary>
            protected override bool _SetAnnotationAttributeSelf()
            {
                if (mParentAnnotation != null)
                {
                    if (mValue == XDW_TOGGLE.ON)
                    {
                        if (Value == XDW_TOGGLE.OFF) mParentAnnotation.Attributes.FontStyle.Value |= XDW_FS.UNDERLINE_FLAG;
                    }
                    else
                    {
                        if (Value == XDW_TOGGLE.ON) mParentAnnotation.Attributes.FontStyle.Value &= ~XDW_FS.UNDERLINE_FLAG;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Same scheme as the italic toggle, bound to STRIKEOUT_FLAG of the parent's FontStyle.
        /// </summary>
        public class PropertyAttributeFontStyleStrikeOut : PropertyAttributeToggle
        {
            public PropertyAttributeFontStyleStrikeOut()
            {
            }

            public PropertyAttributeFontStyleStrikeOut(XDW_TOGGLE value)                : base(value)
            {
            }

            public PropertyAttributeFontStyleStrikeOut(XDW_TOGGLE_JA value)             : base(value)
            {
            }

            public PropertyAttributeFontStyleStrikeOut(int value)                       : base(value)
            {
            }

            public PropertyAttributeFontStyleStrikeOut(string value)                    : base(value)
            {
            }

            public PropertyAttributeFontStyleStrikeOut(object value)                    : base(value)
            {
            }

            /// <summary>
            /// Binds without the base's attached constructor, so no attribute of its own is loaded.
            /// </summary>
            public PropertyAttributeFontStyleStrikeOut(DocuWorksAnnotation annotation, XDW_ATN attributeName)
            {
                mParentAnnotation = annotation;
                mAttributeName = attributeName;
            }

            /// <summary>
            /// When attached, STRIKEOUT_FLAG is read from the parent's FontStyle on every access.
            /// </summary>
            protected override bool _GetAnnotationAttributeSelf()
            {
                if (mParentAnnotation != null)
                {
                    mValue = ((mParentAnnotation.Attributes.FontStyle.Value & XDW_FS.STRIKEOUT_FLAG) == XDW_FS.STRIKEOUT_FLAG) ?
                        XDW_TOGGLE.ON :
                        XDW_TOGGLE.OFF;
                }

                return true;
            }

            /// <summary>
            /// Sets or clears STRIKEOUT_FLAG only when the parent's current bit, read through
            /// Value, differs from the requested mValue.
            /// </summary>
            protected override bool _SetAnnotationAttributeSelf()
            {
                if (mParentAnnotation != null)
                {
                    if (mValue == XDW_TOGGLE.ON)
                    {
                        if (Value == XDW_TOGGLE.OFF) mParentAnnotation.Attributes.FontStyle.Value |= XDW_FS.STRIKEOUT_FLAG;
                    }
                    else
                    {
                        if (Value == XDW_TOGGLE.ON) mParentAnnotation.Attributes.FontStyle.Value &= ~XDW_FS.STRIKEOUT_FLAG;
                    }
                }

                return true;
            }
        }

        #endregion

        #region 書式プロパティ　簡易型

        /// <summary>
        /// Font size as an integer attribute with unit 1, bounded by the _ValidateValue override
        /// below.
        /// </summary>
        public class PropertyAttributeFontSize : PropertyAttributeInt
        {
            /// <summary>
            /// This constructor passes the same unit of 1 as the others.
            /// </summary>
            public PropertyAttributeFontSize() : base(1d)
            {
            }

            public PropertyAttributeFontSize(int value)                                 : base(value, 1d)
            {
            }

            public PropertyAttributeFontSize(string value)                              : base(value, 1d)
            {
            }

            public PropertyAttributeFontSize(object value)                              : base(value, 1d)
            {
            }

            public PropertyAttributeFontSize(DocuWorksAnnotation annotation, XDW_ATN attributeName)
                : base(annotation, attributeName, 1d)
            {
            }

            protected override void _ValidateValue(int value)
            {
                // Accepts mUnit through 1000 × mUnit, inclusive. With unit 1, the sizes 0 and 1001
                // throw, while 1 and 1000 pass. The message reports the value divided by mUnit,
                // computed in decimal.
                if (mUnit > value || value > 1000 * mUnit)
                {
                    throw new DocuWorksException(
                                        new DocuWorksException.StackInfo(1),
                                        $"{_AttributeNameAndParticle(AttributeNameParticleType.は)}1～1000ポイントの範囲で指定してください。指定された値 [{(decimal)value / (decimal)mUnit}]"
                                     );
                }
            }
        }

        #endregion

        #region 書式プロパティ　色型

        /// <summary>
        /// Text colour held in memory as an XDW_COLOR; BLACK when constructed without input. Unlike
        /// font style, it also converts to and from System.Drawing.Color.
        /// </summary>
        public class PropertyAttributeColor : PropertyAttributeBase
        {
            private XDW_COLOR mValue;

            public PropertyAttributeColor()                                             { mValue = XDW_COLOR.BLACK; }

            public PropertyAttributeColor(XDW_COLOR value)                              { mValue = value; }

            public PropertyAttributeColor(XDW_COLOR_JA value)                           { mValue = (XDW_COLOR)value; }

            /// <summary>
            /// The int is cast as an in-memory XDW_COLOR code directly, without the conversion
            /// applied to stored attribute values.
            /// </summary>
            public PropertyAttributeColor(int value)                                    { mValue = (XDW_COLOR)value; }

            public PropertyAttributeColor(string value)                                 { Any = value; }

            public PropertyAttributeColor(object value)                                 { Any = value; }

            /// <summary>
            /// Goes through the Color setter, which converts the Color to an XDW_COLOR code and
            /// reports conversion failures as unusable.
            /// </summary>
            public PropertyAttributeColor(Color value)                                  { Color = value; }

            public PropertyAttributeColor(DocuWorksAnnotation annotation, XDW_ATN attributeName)
                : base(annotation, attributeName)
            {
                if (mAttributeValue != null)
                {
                    // Same conversion as the Value getter, applied when the base constructor
                    // already loaded a value.
                    mValue = (XDW_COLOR)ConvertColorCode_BGR_to_RGB(mIntAttributeValue);
                }
            }

            public XDW_COLOR Value
            {
                get
                {
                    if (mAttributeValue == null)
                    {
                        _GetAnnotationAttribute();

                        // The stored colour value is converted from BGR to RGB on read, so
                        // XDW_COLOR is compared in RGB order here. The constructor above applies
                        // the same conversion.
                        mValue = (XDW_COLOR)ConvertColorCode_BGR_to_RGB(mIntAttributeValue);
                    }

                    return mValue;
                }
                set
                {
                    if (Value == value) return;

                    mValue = value;

                    // Inverse of the read path: ConvertColorCode_RGB_to_BGR and
                    // ConvertColorCode_BGR_to_RGB must undo each other for a value read and
                    // written back to store the same number.
                    _SetAnnotationAttribute(ConvertColorCode_RGB_to_BGR((int)mValue).ToString());
                }
            }

            public string En
            {
                get
                {
                    return Value.ToString();
                }
                set
                {
                    if (string.IsNullOrWhiteSpace(value)) return;

                    XDW_COLOR tmp = XDW_COLOR.BLACK;

                    // Only exact XDW_COLOR names or numeric strings parse; unlike the toggle,
                    // there are no fallback patterns.
                    try { tmp = (XDW_COLOR)Enum.Parse(typeof(XDW_COLOR), value); }
                    catch
                    {
                        ThrowExceptionCanNotUse(value);
                    }

                    Value = tmp;
                }
            }

            public string Ja
            {
                get
                {
                    return ((XDW_COLOR_JA)Value).ToString();
                }
                set
                {
                    if (string.IsNullOrWhiteSpace(value)) return;

                    XDW_COLOR tmp = XDW_COLOR.BLACK;

                    // Only XDW_COLOR_JA names or numeric strings parse; the Japanese member is
                    // cast to XDW_COLOR by number.
                    try { tmp = (XDW_COLOR)Enum.Parse(typeof(XDW_COLOR_JA), value); }
                    catch
                    {
                        ThrowExceptionCanNotUse(value);
                    }

                    Value = tmp;
                }
            }

            /// <summary>
            /// Color view of Value. The getter converts the current code with
            /// ConvertColorCode_RGB_to_Color. The setter converts back and assigns through Value,
            /// so the skip-if-equal check and the write path still apply.
            /// </summary>
            public Color Color
            {
                get
                {
                    return ConvertColorCode_RGB_to_Color((int)Value);
                }
                set
                {
                    XDW_COLOR tmp = XDW_COLOR.BLACK;

                    try { tmp = (XDW_COLOR)ConvertColorCode_Color_to_RGB(value); }
                    catch
                    {
                        ThrowExceptionCanNotUse(value);
                    }

                    Value = tmp;
                }
            }

            public object Any
            {
                get
                {
                    return Ja;
                }
                set
                {
                    if (value == null) return;

                    try
                    {
                        if (value is string)
                        {
                            string tmp = value as string;

                            // Strings try Japanese names first and fall back to English only for a
                            // DocuWorksException with ErrorNo -1, as in the toggle.
                            try { Ja = tmp; }
                            catch (DocuWorksException ex) when (ex.ErrorNo == -1)
                            {
                                En = tmp;
                            }
                        }
                        else if (value is int)
                        {
                            int tmp = (int)value;
                            // Integers are taken as in-memory XDW_COLOR codes, without checking
                            // that a member exists.
                            Value = (XDW_COLOR)tmp;
                        }
                        else if (value is XDW_COLOR)
                        {
                            XDW_COLOR tmp = (XDW_COLOR)value;
                            Value = tmp;
                        }
                        else if (value is XDW_COLOR_JA)
                        {
                            XDW_COLOR_JA tmp = (XDW_COLOR_JA)value;
                            Value = (XDW_COLOR)tmp;
                        }
                        else if (value is Color)
                        {
                            Color tmp = (Color)value;
                            // Color values are routed through the Color property's conversion.
                            Color = tmp;
                        }
                        else
                        {
                            // Another colour wrapper is copied by Value; bool and every other type
                            // throw here and are reported by the catch below.
                            PropertyAttributeColor tmp = value as PropertyAttributeColor;
                            if (tmp != null)
                            {
                                Value = tmp.Value;
                            }
                            else
                            {
                                throw new Exception();
                            }
                        }
                    }
                    catch (Exception ex) when (!(ex is DocuWorksException))
                    {
                        ThrowExceptionCanNotUse(value);
                    }
                }
            }

            public bool IsDefined()
            {
                // Checks mValue directly, without loading the attribute, so on an attached wrapper
                // it tests whatever was last cached.
                return Enum.IsDefined(typeof(XDW_COLOR), mValue);
            }

            public bool IsDefined(XDW_COLOR value)
            {
                return Enum.IsDefined(typeof(XDW_COLOR), value);
            }

            public bool IsDefined(XDW_COLOR_JA value)
            {
                return Enum.IsDefined(typeof(XDW_COLOR), (XDW_COLOR)value);
            }

            public bool IsDefined(int value)
            {
                return Enum.IsDefined(typeof(XDW_COLOR), value);
            }

            public bool IsDefined(string value)
            {
                if (Enum.IsDefined(typeof(XDW_COLOR), value)) return true;

                if (Enum.IsDefined(typeof(XDW_COLOR_JA), value)) return true;

                return false;
            }

            public bool IsDefined(Color value)
            {
                // Converts the Color first, then asks whether the resulting code is exactly a
                // declared XDW_COLOR member.
                return Enum.IsDefined(typeof(XDW_COLOR), ConvertColorCode_Color_to_RGB(value));
            }

            public bool HasFlag(XDW_COLOR value)
            {
                // Enum.HasFlag on colour codes tests bit containment, not equality: it is true
                // whenever every bit of the argument's code is also set in Value.
                return Value.HasFlag(value);
            }

            public bool HasFlag(XDW_COLOR_JA value)
            {
                return Value.HasFlag((XDW_COLOR)value);
            }

            public bool HasFlag(int value)
            {
                return Value.HasFlag((XDW_COLOR)value);
            }

            public bool HasFlag(string value)
            {
                try
                {
                    // Parses through a new colour wrapper's Any setter; any failure returns false.
                    return Value.HasFlag(new PropertyAttributeColor(value).Value);
                }
                catch { }

                return false;
            }
        }

        #endregion

        public partial class PropertyAttributeBackColor : PropertyAttributeBase
        {
            /// <summary>
            /// Back colour follows the text-colour pattern with XDW_BACK_COLOR codes; BLACK when
            /// constructed without input.
            /// </summary>
            private XDW_BACK_COLOR mValue;

            public PropertyAttributeBackColor()                                         { mValue = XDW_BACK_COLOR.BLACK; }

            public PropertyAttributeBackColor(XDW_BACK_COLOR value)                     { mValue = value; }

            public PropertyAttributeBackColor(XDW_BACK_COLOR_JA value)                  { mValue = (XDW_BACK_COLOR)value; }

            public PropertyAttributeBackColor(int value)                                { mValue = (XDW_BACK_COLOR)value; }

            /// <summary>
            /// String, object and Color input go through the Any and Color setters, so they share
            /// their parsing and error path.
            /// </summary>
            public PropertyAttributeBackColor(string value)                             { Any = value; }

            public PropertyAttributeBackColor(object value)                             { Any = value; }

            public PropertyAttributeBackColor(Color value)                              { Color = value; }

            public PropertyAttributeBackColor(DocuWorksAnnotation annotation, XDW_ATN attributeName)
                : base(annotation, attributeName)
            {
                if (mAttributeValue != null)
                {
                    // Loaded values go through ConvertColorCode_BGR_to_RGB, as for the text
                    // colour.
                    mValue = (XDW_BACK_COLOR)ConvertColorCode_BGR_to_RGB(mIntAttributeValue);
                }
            }

            public XDW_BACK_COLOR Value
            {
                get
                {
                    // Loaded from the annotation only while mAttributeValue is null; later reads
                    // return the cached mValue.
                    if (mAttributeValue == null)
                    {
                        _GetAnnotationAttribute();

                        mValue = (XDW_BACK_COLOR)ConvertColorCode_BGR_to_RGB(mIntAttributeValue);
                    }

                    return mValue;
                }
                set
                {
                    if (Value == value) return;

                    mValue = value;

                    // The in-memory code is converted with ConvertColorCode_RGB_to_BGR and written
                    // as an integer string, the inverse of the read path.
                    _SetAnnotationAttribute(ConvertColorCode_RGB_to_BGR((int)mValue).ToString());
                }
            }
        }

    }
}
