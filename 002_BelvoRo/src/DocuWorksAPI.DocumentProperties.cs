/*
 * Converts between six XDW_ enums and the text or objects used to set them. Each nested Property
 * class holds one enum value in mValue and exposes it four ways: as the raw enum (Value), as an
 * English member name (En), as a Japanese member name from the parallel _JA enum (Ja), and as a
 * loosely typed Any. The Any setter is the shared entry point: the string and object constructors
 * call it, and it dispatches on the runtime type of its argument, trying Japanese before English
 * for strings. Setter parse failures surface as a DocuWorksException whose message carries the
 * rejected input. The Japanese forms rely on each _JA enum sharing numbers with its English
 * counterpart, because every conversion between them is a plain cast.
 */
namespace BelvoRo
{
    using System;
    using System.Collections.Generic;

    public static partial class DocuWorksAPI
    {
        public partial class PropertyAuthMode
        {
            /// <summary>
            /// The string and object constructors both route through Any. They therefore accept the
            /// same forms and throw the same DocuWorksException, and a null argument leaves mValue
            /// unassigned.
            /// </summary>
            public PropertyAuthMode(XDW_AUTH value) { this.mValue = value; }
            public PropertyAuthMode(string value) { this.Any = value; }
            public PropertyAuthMode(object value) { this.Any = value; }
            public XDW_AUTH Value { get { return this.mValue; }set { this.mValue = value; } }
            /// <summary>
            /// The getter returns the XDW_AUTH member name. The setter parses the name back with
            /// Enum.Parse.
            /// </summary>
            public string En
            {
                get { return this.mValue.ToString(); }
                set
                {
                    // Enum.Parse is case-sensitive and also accepts numeric text, so "1" yields
                    // (XDW_AUTH)1 even when no member has that value. Any failure, null included,
                    // becomes a DocuWorksException, and mValue keeps its previous value.
                    try {
                        this.mValue = (XDW_AUTH)(Enum.Parse(typeof(XDW_AUTH), value));
                    }
                    catch { throw new DocuWorksException($"認証モードに使用できない値が指定されています。指定された値 [{value}]"); }
                }
            }
            /// <summary>
            /// Ja reads and writes the same number as En, only through XDW_AUTH_JA names.
            /// </summary>
            public string Ja
            {
                // Enum.ToString falls back to flag names or to the number when no single member
                // matches the stored value.
                get { return ((XDW_AUTH_JA)this.mValue).ToString(); }
                set
                {
                    try {
                        this.mValue = (XDW_AUTH)(Enum.Parse(typeof(XDW_AUTH_JA), value));
                    }
                    catch { throw new DocuWorksException($"認証モードに使用できない値が指定されています。指定された値 [{value}]"); }
                }
            }
            /// <summary>
            /// The getter returns the Japanese name as a string rather than an enum, and the setter
            /// tries Japanese first, so a value read from Any can be written straight back.
            /// </summary>
            public object Any 
            {
                get { return this.Ja; }
                set
                {
                    // A null argument is ignored, which leaves the current value in place.
                    if (value == null) return;
                    try {
                        // The string case is tested before the numeric and enum cases, so text
                        // such as "1" goes through the name parsers rather than the int branch.
                        var tempString = value as string;
                        if (tempString != null) {
                            try {
                                // The English parse is tried only when the Japanese attempt throws
                                // a DocuWorksException with ErrorNo -1. Any other
                                // DocuWorksException passes through the rethrow below unchanged.
                                this.Ja = tempString;
                            }
                            catch (DocuWorksException ex) when (ex.ErrorNo == -1) {
                                this.En = tempString;
                            }
                        }
                        else if (value is int) {
                            // A boxed int is cast without a range check. Call IsDefined afterwards
                            // if only named values are acceptable.
                            var tempValue = (int)value;
                            this.mValue = (XDW_AUTH)tempValue;
                        }
                        else if (value is XDW_AUTH) {
                            var tempValue = (XDW_AUTH)value;
                            this.mValue = tempValue;
                        }
                        else if (value is XDW_AUTH_JA) {
                            // A Japanese enum value is converted by its number, not by its name.
                            var tempValue = (XDW_AUTH_JA)value;
                            this.mValue = (XDW_AUTH)tempValue;
                        }
                        else {
                            // Another PropertyAuthMode is copied by value. Any other type reaches
                            // the bare Exception, which the catch below turns into a
                            // DocuWorksException.
                            var tempValue = value as PropertyAuthMode;
                            if (tempValue != null) {
                                this.mValue = tempValue.Value;
                            } else { throw new Exception(); }
                        }
                    }
                    catch (DocuWorksException) { throw; }
                    catch (Exception ex) { 
                        // The message embeds value.ToString(), so a rejected double 1.5 is
                        // reported as [1.5].
                        throw new DocuWorksException($"認証モードに使用できない値が指定されています。指定された値 [{value}]");
                    }
                }
            }
            /// <summary>
            /// Enum.IsDefined matches only one named member, so a combination of flags with no name
            /// of its own returns false.
            /// </summary>
            public bool IsDefined() { return Enum.IsDefined(typeof(XDW_AUTH), this.mValue);}
            public bool IsDefined(XDW_AUTH value) { return Enum.IsDefined(typeof(XDW_AUTH), value); }
            /// <summary>
            /// The Japanese value is tested by its number against XDW_AUTH.
            /// </summary>
            public bool IsDefined(XDW_AUTH_JA value) { return Enum.IsDefined(typeof(XDW_AUTH), (XDW_AUTH)value); }
            public bool IsDefined(int value) { return Enum.IsDefined(typeof(XDW_AUTH), value); }
            /// <summary>
            /// Only a whole member name in either language counts, compared case-sensitively.
            /// Numeric text such as "1" returns false here even though the En setter would accept
            /// it.
            /// </summary>
            public bool IsDefined(string value) { return Enum.IsDefined(typeof(XDW_AUTH), value) || Enum.IsDefined(typeof(XDW_AUTH_JA), value); }
            /// <summary>
            /// HasFlag is a bitwise test: it is true when every bit of the argument is set in
            /// Value. An argument whose value is zero is therefore always true.
            /// </summary>
            public bool HasFlag(XDW_AUTH value) { return this.Value.HasFlag(value); }
            public bool HasFlag(XDW_AUTH_JA value) { return this.Value.HasFlag((XDW_AUTH)value); }
            public bool HasFlag(int value) { return this.Value.HasFlag((XDW_AUTH)value); }
            public bool HasFlag(string value)
            {
                // The text is parsed through a temporary instance, so it accepts whatever Any
                // accepts. An unparsable string returns false instead of throwing.
                try { return this.Value.HasFlag(new PropertyAuthMode(value).Value);} catch { }
                return false;
            }
        }
        /// <summary>
        /// Holds a set of XDW_PERM flags, starting at 0 when built without an argument. Text forms
        /// list the set flags joined by '|', and the setters split on the same character, so text
        /// from a getter parses back.
        /// </summary>
        public class PropertyPermission
        {
            private XDW_PERM mValue;
            public PropertyPermission() { this.mValue = (XDW_PERM)0; }
            public PropertyPermission(XDW_PERM value) { this.mValue = value; }
            public PropertyPermission(string value) { this.Any = value; }
            public PropertyPermission(object value) { this.Any = value; }
            public XDW_PERM Value { get { return this.mValue; } set { this.mValue = value; } }
            public string En
            {
                get
                {
                    // Walks every member in Enum.GetValues order, which is ascending by value, and
                    // keeps each member whose bits are all set. With mValue 3 and members for 1
                    // and 2, the result is their two names joined as "X|Y". Bits that no member
                    // covers are left out of the text.
                    List<string> strList = new List<string>();
                    foreach (XDW_PERM permit in Enum.GetValues(typeof(XDW_PERM))) {
                        if (this.mValue.HasFlag(permit)) {
                            strList.Add(permit.ToString());
                        }
                    }
                    return String.Join("|", strList.ToArray());
                }
                set
                {
                    // Blank or null text is ignored, leaving the current flags unchanged.
                    if (String.IsNullOrWhiteSpace(value)) return;
                    try {
                        // Flags accumulate in a local and are stored only after every piece
                        // parses. For "X|bad", mValue is left untouched and a DocuWorksException
                        // is thrown.
                        var permInt = (XDW_PERM)0;
                        foreach (var perm in value.Split('|')) {
                            permInt |= (XDW_PERM)(Enum.Parse(typeof(XDW_PERM), perm));
                        }
                        this.mValue = permInt;
                    }
                    catch { throw new DocuWorksException($"パーミッションに使用できない値が指定されています。指定された値 [{value}]"); }
                }
            }
            public string Ja
            {
                get {
                    List<string> strList = new List<string>();
                    // The same walk as En, but over XDW_PERM_JA members, each cast to XDW_PERM for
                    // the bit test.
                    foreach (XDW_PERM_JA permit in Enum.GetValues(typeof(XDW_PERM_JA))) {
                        if (this.mValue.HasFlag((XDW_PERM)permit)) {
                            strList.Add(permit.ToString());
                        }
                    }
                    return String.Join("|", strList.ToArray());
                }
                set {
                    if (String.IsNullOrWhiteSpace(value)) return;
                    try {
                        var permInt = (XDW_PERM)0;
                        foreach (var perm in value.Split('|')) {
                            // Only Japanese names are accepted here. A list that mixes languages
                            // has to go through Any.
                            permInt |= (XDW_PERM)(Enum.Parse(typeof(XDW_PERM_JA), perm));
                        }
                        this.mValue = permInt;
                    }
                    catch { throw new DocuWorksException($"パーミッションに使用できない値が指定されています。指定された値 [{value}]"); }
                }
            }
            public object Any
            {
                // Returns the '|'-joined Japanese names.
                get { return this.Ja; }
                set
                {
                    if (value == null) return;
                    try {
                        var tempString = value as string;
                        if (tempString != null) {
                            
                            // Each piece is tried as an English name, then as a Japanese name, so
                            // one list may mix the two languages. Unlike the En and Ja setters, a
                            // blank string is not skipped here: its single empty piece fails both
                            // parses and is reported as a DocuWorksException.
                            var permInt = (XDW_PERM)0;
                            foreach (var perm in tempString.Split('|')) {
                                try {
                                    //英語名で設定
                                    permInt |= (XDW_PERM)(Enum.Parse(typeof(XDW_PERM), perm));
                                } catch {
                                    //日本語名で設定
                                    permInt |= (XDW_PERM)(Enum.Parse(typeof(XDW_PERM_JA), perm));
                                }
                            }
                            this.mValue = permInt;
                        }
                        else if (value is int) {
                            var tempValue = (int)value;
                            // The int is taken as a raw bit set with no check, so bits without a
                            // member are kept.
                            this.mValue = (XDW_PERM)tempValue;
                        }
                        else if (value is XDW_PERM) {
                            var tempValue = (XDW_PERM)value;
                            this.mValue = tempValue;
                        }
                        else if (value is XDW_PERM_JA) {
                            var tempValue = (XDW_PERM_JA)value;
                            this.mValue = (XDW_PERM)tempValue;
                        }
                        else {
                            // Another PropertyPermission is copied. Any other type throws, and the
                            // filtered catch below wraps it while letting a DocuWorksException
                            // through unchanged.
                            var tempValue = value as PropertyPermission;
                            if (tempValue != null) {
                                this.mValue = tempValue.Value;
                            }else { throw new Exception(); }
                        }
                    }
                    catch (Exception ex) when (!(ex is DocuWorksException)) { throw new DocuWorksException($"パーミッションに使用できない値が指定されています。指定された値 [{value}]"); }
                }
            }
            /// <summary>
            /// A combination of two or more flags is normally not a defined member, so this returns
            /// false for it even when every bit is named.
            /// </summary>
            public bool IsDefined() { return Enum.IsDefined(typeof(XDW_PERM), this.mValue); }
            public bool IsDefined(XDW_PERM value) { return Enum.IsDefined(typeof(XDW_PERM), value); }
            public bool IsDefined(XDW_PERM_JA value) { return Enum.IsDefined(typeof(XDW_PERM), (XDW_PERM)value); }
            public bool IsDefined(int value) { return Enum.IsDefined(typeof(XDW_PERM), value); }
            /// <summary>
            /// Tests one whole name, so a '|' list returns false even when each piece is valid.
            /// </summary>
            public bool IsDefined(string value) { return Enum.IsDefined(typeof(XDW_PERM), value) || Enum.IsDefined(typeof(XDW_PERM_JA), value); }
            /// <summary>
            /// True when every bit of the argument is set. A zero argument always gives true.
            /// </summary>
            public bool HasFlag(XDW_PERM value) { return this.Value.HasFlag(value); }
            public bool HasFlag(XDW_PERM_JA value) { return this.Value.HasFlag((XDW_PERM)value); }
            public bool HasFlag(int value) { return this.Value.HasFlag((XDW_PERM)value); }
            public bool HasFlag(string value)
            {
                // The text may be a mixed-language '|' list, and every listed flag must be set.
                // With Value holding X and Y, "X|Y" is true and "X|Z" is false. Unparsable text
                // returns false.
                try { return this.Value.HasFlag(new PropertyPermission(value).Value);} catch { }
                return false;
            }
        }

        /// <summary>
        /// Holds an XDW_SA value, starting at HIDE when built without an argument.
        /// </summary>
        public class PropertyShowAnnotation
        {
            private XDW_SA mValue;
            /// <summary>
            /// Keys are lowercase, and the setters lower-case their input before the lookup, so
            /// "Show", "HIDE" and "hide" all resolve. No other words are recognised.
            /// </summary>
            private static readonly Dictionary<string, XDW_SA> mShowAnnotationDictionaries = new Dictionary<string, XDW_SA>(){
                    { "show", XDW_SA.SHOW },
                    { "hide", XDW_SA.HIDE }
                };
            public PropertyShowAnnotation() { this.mValue = XDW_SA.HIDE; }
            public PropertyShowAnnotation(XDW_SA value) { this.mValue = value; }
            public PropertyShowAnnotation(string value) { this.Any = value; }
            public PropertyShowAnnotation(object value) { this.Any = value; }
            public XDW_SA Value { get { return this.mValue; } set { this.mValue = value; } }
            public string En
            {
                get { return this.mValue.ToString(); }
                set
                {
                    // Blank or null text is ignored, leaving the current value.
                    if (String.IsNullOrWhiteSpace(value)) return;
                    try {
                        // An exact, case-sensitive member name is tried first. Only when that
                        // fails does the lower-cased text go to the dictionary, whose missing-key
                        // exception becomes a DocuWorksException.
                        this.mValue = (XDW_SA)(Enum.Parse(typeof(XDW_SA), value));
                    }
                    catch {
                        try { this.mValue = mShowAnnotationDictionaries[value.ToLower()]; }catch{
                        throw new DocuWorksException($"アノテーション表示に使用できない値が指定されています。指定された値 [{value}]"); }
                    }
                }
            }
            public string Ja
            {
                get { return ((XDW_SA_JA)this.mValue).ToString(); }
                set
                {
                    if (String.IsNullOrWhiteSpace(value)) return;
                    try {
                        // The Japanese name is tried first, then the same English-word dictionary.
                        // The Ja setter therefore also accepts "show" and "hide" in any case.
                        this.mValue = (XDW_SA)(Enum.Parse(typeof(XDW_SA_JA), value));
                    }
                    catch {
                        try { this.mValue = mShowAnnotationDictionaries[value.ToLower()]; }catch{
                        throw new DocuWorksException($"アノテーション表示に使用できない値が指定されています。指定された値 [{value}]"); }
                    }
                }
            }
            public object Any
            {
                get { return this.Ja; }
                set
                {
                    if (value == null) return;
                    try {
                        var tempString = value as string;
                        if (tempString != null) {
                            try {
                                // Because Ja already falls back to the dictionary, English
                                // show/hide words succeed on this first attempt, and only other
                                // text reaches En.
                                this.Ja = tempString;
                            }
                            catch (DocuWorksException ex) when (ex.ErrorNo == -1) {
                                this.En = tempString;
                            }
                        }
                        else if (value is int) {
                            var tempValue = (int)value;
                            // The int is cast with no check that it names a member.
                            this.mValue = (XDW_SA)tempValue;
                        }
                        else if (value is XDW_SA) {
                            var tempValue = (XDW_SA)value;
                            this.mValue = tempValue;
                        }
                        else if (value is XDW_SA_JA) {
                            var tempValue = (XDW_SA_JA)value;
                            this.mValue = (XDW_SA)tempValue;
                        }
                        else {
                            var tempValue = value as PropertyShowAnnotation;
                            if (tempValue != null) {
                                // Copies another PropertyShowAnnotation. Any other type ends in a
                                // wrapped DocuWorksException.
                                this.mValue = tempValue.Value;
                            }else { throw new Exception(); }
                        }
                    }
                    catch (DocuWorksException) { throw; }
                    catch (Exception ex) { 
                        throw new DocuWorksException($"アノテーション表示に使用できない値が指定されています。指定された値 [{value}]");
                    }
                }
            }
            /// <summary>
            /// True only if the stored number matches a named XDW_SA member.
            /// </summary>
            public bool IsDefined() { return Enum.IsDefined(typeof(XDW_SA), this.mValue);}
            public bool IsDefined(XDW_SA value) { return Enum.IsDefined(typeof(XDW_SA), value); }
            public bool IsDefined(XDW_SA_JA value) { return Enum.IsDefined(typeof(XDW_SA), (XDW_SA)value); }
            public bool IsDefined(int value) { return Enum.IsDefined(typeof(XDW_SA), value); }
            /// <summary>
            /// Accepts a whole member name in either language. The lowercase dictionary words are
            /// not consulted, so "show" is accepted only if it is itself a member name.
            /// </summary>
            public bool IsDefined(string value) { return Enum.IsDefined(typeof(XDW_SA), value) || Enum.IsDefined(typeof(XDW_SA_JA), value); }
            /// <summary>
            /// A bitwise test: true when every bit of the argument is set in Value, and always true
            /// for an argument whose value is zero.
            /// </summary>
            public bool HasFlag(XDW_SA value) { return this.Value.HasFlag(value); }
            public bool HasFlag(XDW_SA_JA value) { return this.Value.HasFlag((XDW_SA)value); }
            public bool HasFlag(int value) { return this.Value.HasFlag((XDW_SA)value); }
            public bool HasFlag(string value)
            {
                // Parses through a temporary instance, so the dictionary words work here too.
                // Unparsable text returns false.
                try { return this.Value.HasFlag(new PropertyShowAnnotation(value).Value);} catch { }
                return false;
            }
        }
        /// <summary>
        /// Holds an XDW_DT value, starting at DOCUMENT when built without an argument.
        /// </summary>
        public class PropertyDocumentType
        {
            private XDW_DT mValue;
            public PropertyDocumentType() { this.mValue = XDW_DT.DOCUMENT; }
            public PropertyDocumentType(XDW_DT value) { this.mValue = value; }
            public PropertyDocumentType(string value) { this.Any = value; }
            public PropertyDocumentType(object value) { this.Any = value; }
            public XDW_DT Value { get { return this.mValue; } set { this.mValue = value; } }
            public string En
            {
                get { return this.mValue.ToString(); }
                set
                {
                    // There is no blank check in this class: null raises ArgumentNullException and
                    // "" raises ArgumentException inside Enum.Parse, and both are reported as a
                    // DocuWorksException. Only Any skips null.
                    try {
                        this.mValue = (XDW_DT)(Enum.Parse(typeof(XDW_DT), value));
                    }
                    catch { throw new DocuWorksException($"ドキュメントタイプに使用できない値が指定されています。指定された値 [{value}]"); }
                }
            }
            public string Ja
            {
                get { return ((XDW_DT_JA)this.mValue).ToString(); }
                set
                {
                    try {
                        // The Japanese name is parsed and its number reused as XDW_DT.
                        this.mValue = (XDW_DT)(Enum.Parse(typeof(XDW_DT_JA), value));
                    }
                    catch { throw new DocuWorksException($"ドキュメントタイプに使用できない値が指定されています。指定された値 [{value}]"); }
                }
            }
            public object Any
            {
                get { return this.Ja; }
                set
                {
                    if (value == null) return;
                    try {
                        var tempString = value as string;
                        if (tempString != null) {
                            try {
                                // Japanese first. The English parse runs only for a
                                // DocuWorksException with ErrorNo -1.
                                this.Ja = tempString;
                            }
                            catch (DocuWorksException ex) when (ex.ErrorNo == -1) {
                                this.En = tempString;
                            }
                        }
                        else if (value is int) {
                            var tempValue = (int)value;
                            // The int is cast without a range check.
                            this.mValue = (XDW_DT)tempValue;
                        }
                        else if (value is XDW_DT) {
                            var tempValue = (XDW_DT)value;
                            this.mValue = tempValue;
                        }
                        else if (value is XDW_DT_JA) {
                            var tempValue = (XDW_DT_JA)value;
                            this.mValue = (XDW_DT)tempValue;
                        }
                        else {
                            var tempValue = value as PropertyDocumentType;
                            if (tempValue != null) {
                                // Copies another PropertyDocumentType. Other types become a
                                // DocuWorksException.
                                this.mValue = tempValue.Value;
                            }else { throw new Exception(); }
                        }
                    }
                    catch (DocuWorksException) { throw; }
                    catch (Exception ex) { 
                        throw new DocuWorksException($"ドキュメントタイプに使用できない値が指定されています。指定された値 [{value}]");
                    }
                }
            }
            /// <summary>
            /// True only if the stored number matches a named XDW_DT member.
            /// </summary>
            public bool IsDefined() { return Enum.IsDefined(typeof(XDW_DT), this.mValue);}
            public bool IsDefined(XDW_DT value) { return Enum.IsDefined(typeof(XDW_DT), value); }
            public bool IsDefined(XDW_DT_JA value) { return Enum.IsDefined(typeof(XDW_DT), (XDW_DT)value); }
            public bool IsDefined(int value) { return Enum.IsDefined(typeof(XDW_DT), value); }
            /// <summary>
            /// Whole, case-sensitive names in either language. Numeric text returns false.
            /// </summary>
            public bool IsDefined(string value) { return Enum.IsDefined(typeof(XDW_DT), value) || Enum.IsDefined(typeof(XDW_DT_JA), value); }
            /// <summary>
            /// A bitwise test: true when every bit of the argument is set, and always true for an
            /// argument whose value is zero.
            /// </summary>
            public bool HasFlag(XDW_DT value) { return this.Value.HasFlag(value); }
            public bool HasFlag(XDW_DT_JA value) { return this.Value.HasFlag((XDW_DT)value); }
            public bool HasFlag(int value) { return this.Value.HasFlag((XDW_DT)value); }
            public bool HasFlag(string value)
            {
                // Parses through a temporary instance. Unparsable text returns false rather than
                // throwing.
                try { return this.Value.HasFlag(new PropertyDocumentType(value).Value);} catch { }
                return false;
            }
        }
        /// <summary>
        /// Holds an XDW_ROT value, starting at _0. Members carry a leading underscore because a C#
        /// identifier cannot begin with a digit.
        /// </summary>
        public class PropertyRotation
        {
            private XDW_ROT mValue;
            public PropertyRotation() { this.mValue = XDW_ROT._0; }
            public PropertyRotation(XDW_ROT value) { this.mValue = value; }
            public PropertyRotation(string value) { this.Any = value; }
            public PropertyRotation(object value) { this.Any = value; }
            public XDW_ROT Value { get { return this.mValue; } set { this.mValue = value; } }
            public string En
            {
                // The member name is passed through removeStartToUnderScore before it is returned.
                get { return removeStartToUnderScore(this.mValue.ToString()); }
                set
                {
                    try {
                        // The input passes through addUnderScoreToStartWhenStartIsNumeric before
                        // Enum.Parse, so the text given is not matched against the member names
                        // directly.
                        this.mValue = (XDW_ROT)(Enum.Parse(typeof(XDW_ROT), addUnderScoreToStartWhenStartIsNumeric(value)));
                    }
                    catch { throw new DocuWorksException($"回転角度に使用できない値が指定されています。指定された値 [{value}]"); }
                }
            }
            public string Ja
            {
                // The Japanese name goes through the same removeStartToUnderScore step as En.
                get { return removeStartToUnderScore(((XDW_ROT_JA)this.mValue).ToString()); }
                set
                {
                    try {
                        // The Japanese parse uses the same helper on its input as En.
                        this.mValue = (XDW_ROT)(Enum.Parse(typeof(XDW_ROT_JA), addUnderScoreToStartWhenStartIsNumeric(value)));
                    }
                    catch { throw new DocuWorksException($"回転角度に使用できない値が指定されています。指定された値 [{value}]"); }
                }
            }
            public object Any
            {
                get { return this.Ja; }
                set
                {
                    if (value == null) return;
                    try {
                        var tempString = value as string;
                        if (tempString != null) {
                            try {
                                // Japanese first. The English parse runs only for a
                                // DocuWorksException with ErrorNo -1.
                                this.Ja = tempString;
                            }
                            catch (DocuWorksException ex) when (ex.ErrorNo == -1) {
                                this.En = tempString;
                            }
                        }
                        else if (value is int) {
                            var tempValue = (int)value;
                            // An int is taken as the enum's underlying number and does not pass
                            // through the underscore helpers.
                            this.mValue = (XDW_ROT)tempValue;
                        }
                        else if (value is XDW_ROT) {
                            var tempValue = (XDW_ROT)value;
                            this.mValue = tempValue;
                        }
                        else if (value is XDW_ROT_JA) {
                            var tempValue = (XDW_ROT_JA)value;
                            this.mValue = (XDW_ROT)tempValue;
                        }
                        else {
                            var tempValue = value as PropertyRotation;
                            if (tempValue != null) {
                                // Copies another PropertyRotation. Other types become a
                                // DocuWorksException.
                                this.mValue = tempValue.Value;
                            }else { throw new Exception(); }
                        }
                    }
                    catch (DocuWorksException) { throw; }
                    catch (Exception ex) { 
                        throw new DocuWorksException($"回転角度に使用できない値が指定されています。指定された値 [{value}]");
                    }
                }
            }
            /// <summary>
            /// True only if the stored number matches a named XDW_ROT member.
            /// </summary>
            public bool IsDefined() { return Enum.IsDefined(typeof(XDW_ROT), this.mValue);}
            public bool IsDefined(XDW_ROT value) { return Enum.IsDefined(typeof(XDW_ROT), value); }
            public bool IsDefined(XDW_ROT_JA value) { return Enum.IsDefined(typeof(XDW_ROT), (XDW_ROT)value); }
            public bool IsDefined(int value) { return Enum.IsDefined(typeof(XDW_ROT), value); }
            /// <summary>
            /// Checks the text as given, without the underscore helper, so it must match a member
            /// name exactly.
            /// </summary>
            public bool IsDefined(string value) { return Enum.IsDefined(typeof(XDW_ROT), value) || Enum.IsDefined(typeof(XDW_ROT_JA), value); }
            /// <summary>
            /// A bitwise test: true when every bit of the argument is set, and always true for an
            /// argument whose value is zero.
            /// </summary>
            public bool HasFlag(XDW_ROT value) { return this.Value.HasFlag(value); }
            public bool HasFlag(XDW_ROT_JA value) { return this.Value.HasFlag((XDW_ROT)value); }
            public bool HasFlag(int value) { return this.Value.HasFlag((XDW_ROT)value); }
            public bool HasFlag(string value)
            {
                // Parses through a temporary instance, so the underscore helper does apply here.
                // Unparsable text returns false.
                try { return this.Value.HasFlag(new PropertyRotation(value).Value);} catch { }
                return false;
            }
        }
        public partial class PropertyCompressPage
        {
            /// <summary>
            /// Holds an XDW_COMPRESS_PAGE value, starting at NORMAL when built without an argument.
            /// </summary>
            private XDW_COMPRESS_PAGE mValue;
            public PropertyCompressPage() { this.mValue = XDW_COMPRESS_PAGE.NORMAL; }
            public PropertyCompressPage(XDW_COMPRESS_PAGE value) { this.mValue = value; }
            public PropertyCompressPage(string value) { this.Any = value; }
            public PropertyCompressPage(object value) { this.Any = value; }
            public XDW_COMPRESS_PAGE Value { get { return this.mValue; } set { this.mValue = value; } }
            public string En
            {
                get { return this.mValue.ToString(); }
                set
                {
                    // Blank or null text is ignored, leaving the current value.
                    if (String.IsNullOrWhiteSpace(value)) return;
                    try {
                        // An exact, case-sensitive member name is tried first. On failure the
                        // lower-cased text is looked up in mCompressPageDictionaries, and a miss
                        // becomes a DocuWorksException.
                        this.mValue = (XDW_COMPRESS_PAGE)(Enum.Parse(typeof(XDW_COMPRESS_PAGE), value));
                    }
                    catch {
                        try { this.mValue = mCompressPageDictionaries[value.ToLower()]; }catch{
                        throw new DocuWorksException($"圧縮方式に使用できない値が指定されています。指定された値 [{value}]"); }
                    }
                }
            }
            public string Ja
            {
                get { return ((XDW_COMPRESS_PAGE_JA)this.mValue).ToString(); }
                set
                {
                    if (String.IsNullOrWhiteSpace(value)) return;
                    try {
                        // The Japanese name is tried first, then the same lowercase dictionary as
                        // En.
                        this.mValue = (XDW_COMPRESS_PAGE)(Enum.Parse(typeof(XDW_COMPRESS_PAGE_JA), value));
                    }
                    catch {
                        try { this.mValue = mCompressPageDictionaries[value.ToLower()]; }catch{
                        throw new DocuWorksException($"圧縮方式に使用できない値が指定されています。指定された値 [{value}]"); }
                    }
                }
            }
            public object Any
            {
                get { return this.Ja; }
                set
                {
                    if (value == null) return;
                    try {
                        var tempString = value as string;
                        if (tempString != null) {
                            try {
                                // Japanese first, where the dictionary fallback also runs. The
                                // English parse runs only for a DocuWorksException with ErrorNo
                                // -1.
                                this.Ja = tempString;
                            }
                            catch (DocuWorksException ex) when (ex.ErrorNo == -1) {
                                this.En = tempString;
                            }
                        }
                        else if (value is int) {
                            var tempValue = (int)value;
                            // The int is cast with no check that it names a member.
                            this.mValue = (XDW_COMPRESS_PAGE)tempValue;
                        }
                        else if (value is XDW_COMPRESS_PAGE) {
                            var tempValue = (XDW_COMPRESS_PAGE)value;
                            this.mValue = tempValue;
                        }
                        else if (value is XDW_COMPRESS_PAGE_JA) {
                            var tempValue = (XDW_COMPRESS_PAGE_JA)value;
                            this.mValue = (XDW_COMPRESS_PAGE)tempValue;
                        }
                        else {
                            var tempValue = value as PropertyCompressPage;
                            if (tempValue != null) {
                                // Copies another PropertyCompressPage. Other types become a
                                // DocuWorksException.
                                this.mValue = tempValue.Value;
                            }else { throw new Exception(); }
                        }
                    }
                    catch (DocuWorksException) { throw; }
                    catch (Exception ex) { 
                        throw new DocuWorksException($"圧縮方式に使用できない値が指定されています。指定された値 [{value}]");
                    }
                }
            }
            /// <summary>
            /// True only if the stored number matches a named XDW_COMPRESS_PAGE member.
            /// </summary>
            public bool IsDefined() { return Enum.IsDefined(typeof(XDW_COMPRESS_PAGE), this.mValue);}
            public bool IsDefined(XDW_COMPRESS_PAGE value) { return Enum.IsDefined(typeof(XDW_COMPRESS_PAGE), value); }
            public bool IsDefined(XDW_COMPRESS_PAGE_JA value) { return Enum.IsDefined(typeof(XDW_COMPRESS_PAGE), (XDW_COMPRESS_PAGE)value); }
            public bool IsDefined(int value) { return Enum.IsDefined(typeof(XDW_COMPRESS_PAGE), value); }
            /// <summary>
            /// Whole, case-sensitive names in either language. The dictionary keys are not
            /// consulted.
            /// </summary>
            public bool IsDefined(string value) { return Enum.IsDefined(typeof(XDW_COMPRESS_PAGE), value) || Enum.IsDefined(typeof(XDW_COMPRESS_PAGE_JA), value); }
            /// <summary>
            /// A bitwise test: true when every bit of the argument is set, and always true for an
            /// argument whose value is zero.
            /// </summary>
            public bool HasFlag(XDW_COMPRESS_PAGE value) { return this.Value.HasFlag(value); }
            public bool HasFlag(XDW_COMPRESS_PAGE_JA value) { return this.Value.HasFlag((XDW_COMPRESS_PAGE)value); }
            public bool HasFlag(int value) { return this.Value.HasFlag((XDW_COMPRESS_PAGE)value); }
            public bool HasFlag(string value)
            {
                // Parses through a temporary instance, so the dictionary words work here.
                // Unparsable text returns false.
                try { return this.Value.HasFlag(new PropertyCompressPage(value).Value);} catch { }
                return false;
            }
        }
    }
}
