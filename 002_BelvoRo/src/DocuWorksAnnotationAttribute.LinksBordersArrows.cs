/*
 * Wraps individual DocuWorks annotation attributes as typed objects: the link-path permission, the
 * XDW link redisplay method, the page-from source, the arrowhead type and the arrowhead style as
 * enum wrappers, plus border width and border transparency as validating subclasses of the int and
 * toggle wrappers. In every enum wrapper, the Value getter loads the attribute from the parent
 * annotation through _GetAnnotationAttribute while mAttributeValue is still null, then caches the
 * result in mValue. The Value setter writes the integer as text through _SetAnnotationAttribute.
 * The En, Ja and Any setters only parse or convert their input and then assign Value, so every
 * write goes through that one path. Conversion failures are turned into ThrowExceptionCanNotUse
 * calls. The two _ValidateValue overrides read the parent annotation's type and BorderType to
 * reject combinations that are not allowed.
 */
using System;

namespace BelvoRo
{
    public partial class DocuWorksAnnotationAttribute : DocuWorksBase
    {

        #region === 注釈属性関連

        #region PermitPath
        /// <summary>「リンク先のパスの付加の許可」の相対パスベースの値
        /// <para>XDW_PR 列挙体のラッパー</para>
        /// </summary>
        public partial class PropertyAttributePathRelative : PropertyAttributeBase
        {

            /// <summary>「リンク先のパスの付加の許可」の値
            /// <para>XDW_PR 列挙体のラッパー</para>
            /// </summary>
            public DocuWorksAPI.XDW_PR Value
            {
                // The getter loads lazily. Only while mAttributeValue is null does it fetch from
                // the annotation; after that, the cached mValue is returned without another fetch.
                get
                {
                    // A null mAttributeValue marks the state in which nothing has been read yet.
                    // It is the only condition that triggers a fetch.
                    if (mAttributeValue == null)
                    {
                        // This call must come before the next line, because the cast there reads
                        // mIntAttributeValue, which this fetch is expected to fill.
                        _GetAnnotationAttribute();
                        // The integer is cast to XDW_PR without a range check. A stored number
                        // that names no member still comes back as an enum value, and IsDefined()
                        // then reports false for it.
                        mValue = (DocuWorksAPI.XDW_PR)mIntAttributeValue;
                    }
                    return mValue;
                }
                // All other setters (En, Ja, Any) end up here, so this is the single place where
                // the attribute is written.
                set
                {
                    // The comparison goes through the Value getter rather than mValue, which
                    // forces the stored attribute to be read first. The write is skipped only when
                    // the annotation already holds the same value.
                    if (Value == value)
                    {
                        return;
                    }
                    // mValue is updated before the write so the cache matches what is sent to the
                    // annotation.
                    mValue = value;
                    // The attribute is sent as the decimal text of the enum's number. For example,
                    // a member numbered 1 is written as "1".
                    _SetAnnotationAttribute(((int)mValue).ToString());
                }
            }

            /// <summary>「リンク先のパスの付加の許可」の英語名
            /// <para>XDW_PR.MEMBERS の文字列</para>
            /// </summary>
            public string En
            {
                // Enum.ToString gives the member name. A number that matches no member (and no
                // flag combination) is printed as plain digits instead.
                get { return Value.ToString(); }
                set
                {
                    // Null, empty or whitespace-only text is ignored. The setter returns without
                    // changing anything and without raising an error.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }
                    // ABSOLUTE_PATH only gives val the definite assignment C# requires before it
                    // is read after the try/catch. A successful parse always overwrites it.
                    DocuWorksAPI.XDW_PR val = DocuWorksAPI.XDW_PR.ABSOLUTE_PATH;
                    // Enum.Parse matches names case-sensitively and also accepts numeric text or
                    // comma-joined names, so "1" is taken as the member numbered 1. Any parse
                    // failure is handed to ThrowExceptionCanNotUse with the original text.
                    try { val = (DocuWorksAPI.XDW_PR)Enum.Parse(typeof(DocuWorksAPI.XDW_PR), value); }
                    catch
                    { ThrowExceptionCanNotUse(value); }
                    // Assigning through Value means a name that resolves to the current value
                    // causes no write.
                    Value = val;
                }
            }

            /// <summary>「リンク先のパスの付加の許可」の日本語名
            /// <para>XDW_PR_JA.MEMBERS の文字列</para>
            /// </summary>
            public string Ja
            {
                // The Japanese name is found by reinterpreting the same number as XDW_PR_JA. The
                // two enums therefore correspond by number, not by name.
                get { return ((DocuWorksAPI.XDW_PR_JA)Value).ToString(); }
                set
                {
                    // Blank text is ignored here too. Because Any passes strings to this setter
                    // first, a blank string given to Any also changes nothing.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }
                    // This placeholder only satisfies definite assignment. A successful parse
                    // replaces it.
                    DocuWorksAPI.XDW_PR val = DocuWorksAPI.XDW_PR.ABSOLUTE_PATH;
                    // The text is parsed against the Japanese enum, and the boxed XDW_PR_JA result
                    // is unboxed straight to XDW_PR. Any failure in this step is routed to
                    // ThrowExceptionCanNotUse.
                    try { val = (DocuWorksAPI.XDW_PR)Enum.Parse(typeof(DocuWorksAPI.XDW_PR_JA), value); }
                    catch
                    { ThrowExceptionCanNotUse(value); }
                    // The result is stored as XDW_PR, so after this, En returns the English name
                    // of the same number.
                    Value = val;
                }
            }

            /// <summary>「リンク先のパスの付加の許可」の日本語名
            /// <para>Ja.Set の引数に渡された値をそのまま返すが、en.Set / プロパティの引数に渡された値は Ja で返す</para>
            /// </summary>
            public object Any
            {
                // Whatever type was assigned through Any, reading it back returns the Japanese
                // member name as a string.
                get { return Ja; }
                set
                {
                    // A null argument is ignored silently, the same way blank strings are in En
                    // and Ja.
                    if (value == null) { return; }
                    // The outer handler turns any exception that is not a DocuWorksException into
                    // ThrowExceptionCanNotUse(value). This includes the deliberate throw for
                    // unsupported types. DocuWorksException instances pass through the filter
                    // unchanged.
                    try
                    {
                        // Type tests on boxed values compare exact types. A boxed XDW_PR or
                        // XDW_PR_JA therefore does not match the int branch and reaches its own
                        // branch.
                        if (value is string)
                        {
                            // The cast cannot yield null here, because the preceding is-string
                            // test already succeeded.
                            string str = value as string;
                            // A string is tried first as a Japanese name, then as an English name.
                            try
                            {
                                // When the text is a valid Japanese name, or numeric text, the
                                // value is set here and the English attempt never runs.
                                Ja = str;
                            }
                            catch (DocuWorksException dwex) when (dwex.ErrorNo == -1)
                            {
                                // The fallback runs only for a DocuWorksException whose ErrorNo is
                                // -1. Any other error code escapes both this catch and the outer
                                // filter.
                                En = str;
                            }
                        }
                        else if (value is int)
                        {
                            // An int is cast without checking, so a number that matches no member
                            // is still stored and written to the annotation.
                            int val = (int)value;
                            Value = (DocuWorksAPI.XDW_PR)val;
                        }
                        else if (value is DocuWorksAPI.XDW_PR)
                        {
                            // An XDW_PR value is passed on as is.
                            DocuWorksAPI.XDW_PR val = (DocuWorksAPI.XDW_PR)value;
                            Value = (DocuWorksAPI.XDW_PR)val;
                        }
                        else if (value is DocuWorksAPI.XDW_PR_JA)
                        {
                            // A Japanese-enum value is converted by its number into the matching
                            // XDW_PR member.
                            DocuWorksAPI.XDW_PR_JA val = (DocuWorksAPI.XDW_PR_JA)value;
                            Value = (DocuWorksAPI.XDW_PR)val;
                        }
                        else if (value is PropertyAttributePathRelative)
                        {
                            // Copying from another wrapper reads that wrapper's Value. This may
                            // make it load from its own annotation before the number is copied
                            // here.
                            Value = (value as PropertyAttributePathRelative).Value;
                        }
                        else { throw new Exception(); }
                    }
                    catch (Exception ex) when (!(ex is DocuWorksException)) { ThrowExceptionCanNotUse(value); }
                }
            }

            /// <summary>フラグが存在するかを確認します。</summary>
            public bool IsDefined() { return Enum.IsDefined(typeof(DocuWorksAPI.XDW_PR), mValue); }
            /// <summary>指定の値が 注釈属性.<see cref="DocuWorksAPI.XDW_PR"/> 列挙型の中に存在するかを確認します。</summary>
            /// <param name="value">存在しているか確認する値。</param>
            /// <returns>列挙型が指定の値を含んでいれば、<see langword="true"/>。それ以外の場合は、<see langword="false"/>。</returns>
            public bool IsDefined(DocuWorksAPI.XDW_PR value) { return Enum.IsDefined(typeof(DocuWorksAPI.XDW_PR), value); }
            /// <inheritdoc cref="IsDefined(DocuWorksAPI.XDW_PR)"/>
            public bool IsDefined(DocuWorksAPI.XDW_PR_JA value) { return Enum.IsDefined(typeof(DocuWorksAPI.XDW_PR), (DocuWorksAPI.XDW_PR)value); }
            /// <summary>指定の値が 注釈属性.<see cref="DocuWorksAPI.XDW_PR"/>と 注釈属性.<see cref="DocuWorksAPI.XDW_PR_JA"/> 列挙型の中に存在するかを確認します。</summary>
            /// <inheritdoc cref="IsDefined(DocuWorksAPI.XDW_PR)"/>
            public bool IsDefined(int value) { return Enum.IsDefined(typeof(DocuWorksAPI.XDW_PR), value); }
            /// <inheritdoc cref="IsDefined(DocuWorksAPI.XDW_PR)"/>
            public bool IsDefined(string value) { return Enum.IsDefined(typeof(DocuWorksAPI.XDW_PR), value) || Enum.IsDefined(typeof(DocuWorksAPI.XDW_PR_JA), value); }

            /// <summary>指定した値を列挙体の1つ以上の項目と比較します。</summary>
            /// <param name="value">列挙値。</param>
            /// <returns>このインスタンスの値と <paramref name="value"/> で同じビットが設定されている場合は <see langword="true"/>。それ以外の場合は <see langword="false"/>。</returns>
            public bool HasFlag(DocuWorksAPI.XDW_PR value) { return Value.HasFlag(value); }
            /// <inheritdoc cref="HasFlag(DocuWorksAPI.XDW_PR)"/>
            public bool HasFlag(DocuWorksAPI.XDW_PR_JA value) { return Value.HasFlag((DocuWorksAPI.XDW_PR)value); }
            /// <inheritdoc cref="HasFlag(DocuWorksAPI.XDW_PR)"/>
            public bool HasFlag(int value) { return Value.HasFlag((DocuWorksAPI.XDW_PR)value); }
            /// <inheritdoc cref="HasFlag(DocuWorksAPI.XDW_PR)"/>
            public bool HasFlag(string value) { try { return Value.HasFlag(new PropertyAttributePathRelative(value).Value); } catch { } return false; }
        }

        #endregion PermitPath

        #region XdwLink

        /// <summary>「XDW文書の再表示方法」の値
        /// <para>XDW_XL 列挙体のラッパー</para>
        /// </summary>
        public class PropertyAttributeXdwLink : PropertyAttributeBase
        {

            /// <summary>
            /// Holds the cached redisplay method. Constructors without an annotation set it
            /// directly. The annotation constructor copies it from mIntAttributeValue only when the
            /// base has already filled mAttributeValue; otherwise the field keeps its zero value
            /// until Value loads it.
            /// </summary>
            private DocuWorksAPI.XDW_XL mValue;


            /// <summary>XDW 文書の再表示方法
            /// <para>値は <see cref="DocuWorksAPI.XDW_XL"/> で取得できます。</para>
            /// <para>未設定で取得しようとした場合、 <see cref="DocuWorksAPI.XDW_XL.SPECIFIED_PAGE"/> を返します。</para>
            /// </summary>
            /// <seealso cref="En"/>
            /// <seealso cref="Ja"/>
            /// <seealso cref="Any"/>
            public PropertyAttributeXdwLink() { mValue = DocuWorksAPI.XDW_XL.SPECIFIED_PAGE; }
            /// <summary>XDW 文書の再表示方法</summary>
            /// <inheritdoc cref="PropertyAttributeXdwLink()"/>
            public PropertyAttributeXdwLink(DocuWorksAPI.XDW_XL value) { mValue = value; }
            /// <inheritdoc cref="PropertyAttributeXdwLink(DocuWorksAPI.XDW_XL)"/>
            public PropertyAttributeXdwLink(DocuWorksAPI.XDW_XL_JA value) { mValue = (DocuWorksAPI.XDW_XL)value; }
            /// <inheritdoc cref="PropertyAttributeXdwLink(DocuWorksAPI.XDW_XL)"/>
            public PropertyAttributeXdwLink(int value) { mValue = (DocuWorksAPI.XDW_XL)value; }
            /// <inheritdoc cref="PropertyAttributeXdwLink(DocuWorksAPI.XDW_XL)"/>
            public PropertyAttributeXdwLink(string value) { Any = value; }
            /// <inheritdoc cref="PropertyAttributeXdwLink(DocuWorksAPI.XDW_XL)"/>
            public PropertyAttributeXdwLink(object value) { Any = value; }

            /// <summary>XDW 文書の再表示方法</summary>
            /// <inheritdoc cref="PropertyAttributeXdwLink()"/>
            /// <param name="annotation">取得する属性の親注釈。</param>
            /// <param name="attributeName">取得する属性。</param>
            public PropertyAttributeXdwLink(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName) :
                base(annotation, attributeName) { if (mAttributeValue != null) { mValue = (DocuWorksAPI.XDW_XL)mIntAttributeValue; } }


            /// <summary>XDW 文書の再表示方法
            /// <para>値は <see cref="DocuWorksAPI.XDW_XL"/> で取得できます。</para>
            /// <para>未設定で取得しようとした場合、 <see cref="DocuWorksAPI.XDW_XL.SPECIFIED_PAGE"/> を返します。</para>
            /// </summary>
            /// <seealso cref="En"/>
            /// <seealso cref="Ja"/>
            /// <seealso cref="Any"/>
            public DocuWorksAPI.XDW_XL Value
            {
                // Reading this may trigger a fetch from the parent annotation. Even the equality
                // check in the setter below therefore reads the stored attribute first.
                get
                {
                    // While mAttributeValue is null, the value has not yet been taken from the
                    // annotation, so mValue cannot be trusted.
                    if (mAttributeValue == null)
                    {
                        // The fetch must run before mIntAttributeValue is read on the next line.
                        _GetAnnotationAttribute();
                        // The stored number becomes an XDW_XL without validation. IsDefined() is
                        // the way to tell whether it names a member.
                        mValue = (DocuWorksAPI.XDW_XL)mIntAttributeValue;
                    }
                    // Once mAttributeValue is set, later reads return this cached field without
                    // touching the annotation again.
                    return mValue;
                }
                set
                {
                    // Setting the value the annotation already holds is a no-op, so no redundant
                    // write is issued.
                    if (Value == value)
                    {
                        return;
                    }
                    // The cache is updated first so that Value reads the new setting right after
                    // the write.
                    mValue = value;
                    // The enum's number is written as decimal text; for example, a member numbered
                    // 2 is sent as "2".
                    _SetAnnotationAttribute(((int)mValue).ToString());
                }
            }

            /// <summary>XDW 文書の再表示方法
            /// <para>XDW_XL.MEMBERS の文字列</para>
            /// </summary>
            public string En
            {
                // English names come straight from Enum.ToString, so a number with no matching
                // member is printed as digits.
                get { return Value.ToString(); }
                set
                {
                    // Blank input is ignored rather than treated as an error.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }
                    // SPECIFIED_PAGE only gives val a definite value before the try. A successful
                    // parse overwrites it.
                    DocuWorksAPI.XDW_XL val = DocuWorksAPI.XDW_XL.SPECIFIED_PAGE;
                    // The parse is case-sensitive and also accepts numeric text. Failures are
                    // reported through ThrowExceptionCanNotUse with the text that was given.
                    try { val = (DocuWorksAPI.XDW_XL)Enum.Parse(typeof(DocuWorksAPI.XDW_XL), value); }
                    catch
                    { ThrowExceptionCanNotUse(value); }
                    // The parsed member goes through the Value setter, so it gets the same
                    // no-change check and attribute write as a direct assignment.
                    Value = val;
                }
            }

            /// <summary>XDW 文書の再表示方法
            /// <para>XDW_XL_JA.MEMBERS の文字列</para>
            /// </summary>
            public string Ja
            {
                // The same number is viewed as XDW_XL_JA to obtain the Japanese name. This relies
                // on the two enums pairing their members by number.
                get { return ((DocuWorksAPI.XDW_XL_JA)Value).ToString(); }
                set
                {
                    // Null or whitespace-only text leaves the value untouched.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }
                    // This placeholder exists only for definite assignment.
                    DocuWorksAPI.XDW_XL val = DocuWorksAPI.XDW_XL.SPECIFIED_PAGE;
                    // The text is matched against the Japanese enum names, and the result is
                    // converted to XDW_XL. Any failure goes to ThrowExceptionCanNotUse.
                    try { val = (DocuWorksAPI.XDW_XL)Enum.Parse(typeof(DocuWorksAPI.XDW_XL_JA), value); }
                    catch
                    { ThrowExceptionCanNotUse(value); }
                    // Storing through Value keeps the annotation in step with the parsed name.
                    Value = val;
                }
            }

            /// <summary>XDW 文書の再表示方法
            /// <para>Ja.Set の引数に渡された値をそのまま返すが、en.Set / プロパティの引数に渡された値は Ja で返す</para>
            /// </summary>
            public object Any
            {
                // Reading Any always yields the Japanese name, whatever type was last assigned.
                get { return Ja; }
                set
                {
                    // Null is ignored without error.
                    if (value == null) { return; }
                    // Only DocuWorksException instances leave this block as they are; every other
                    // exception is replaced by ThrowExceptionCanNotUse(value).
                    try
                    {
                        // Strings are tested first. The int test does not match boxed XDW_XL or
                        // XDW_XL_JA values, because type tests on boxed values are exact.
                        if (value is string)
                        {
                            string str = value as string;
                            try
                            {
                                // The Japanese name is tried first. On success, the English
                                // attempt is skipped.
                                Ja = str;
                            }
                            catch (DocuWorksException dwex) when (dwex.ErrorNo == -1)
                            {
                                // This fallback is reached only when the Japanese attempt fails
                                // with ErrorNo -1. The same text is then parsed as an English
                                // name.
                                En = str;
                            }
                        }
                        else if (value is int)
                        {
                            int val = (int)value;
                            // A raw number is stored without a range check.
                            Value = (DocuWorksAPI.XDW_XL)val;
                        }
                        else if (value is DocuWorksAPI.XDW_XL)
                        {
                            DocuWorksAPI.XDW_XL val = (DocuWorksAPI.XDW_XL)value;
                            // An XDW_XL value goes directly to the Value setter.
                            Value = (DocuWorksAPI.XDW_XL)val;
                        }
                        else if (value is DocuWorksAPI.XDW_XL_JA)
                        {
                            DocuWorksAPI.XDW_XL_JA val = (DocuWorksAPI.XDW_XL_JA)value;
                            // A Japanese-enum value is converted to XDW_XL by its number.
                            Value = (DocuWorksAPI.XDW_XL)val;
                        }
                        else if (value is PropertyAttributeXdwLink)
                        {
                            // Copying from another wrapper goes through its Value getter, which
                            // may load that wrapper's attribute first.
                            Value = (value as PropertyAttributeXdwLink).Value;
                        }
                        else { throw new Exception(); }
                    }
                    catch (Exception ex) when (!(ex is DocuWorksException)) { ThrowExceptionCanNotUse(value); }
                }
            }

            /// <summary>フラグが存在するかを確認します。</summary>
            public bool IsDefined() { return Enum.IsDefined(typeof(DocuWorksAPI.XDW_XL), mValue); }
            /// <summary>指定の値が 注釈属性.<see cref="DocuWorksAPI.XDW_XL"/> 列挙型の中に存在するかを確認します。</summary>
            /// <param name="value">存在しているか確認する値。</param>
            /// <returns>列挙型が指定の値を含んでいれば、<see langword="true"/>。それ以外の場合は、<see langword="false"/>。</returns>
            public bool IsDefined(DocuWorksAPI.XDW_XL value) { return Enum.IsDefined(typeof(DocuWorksAPI.XDW_XL), value); }
            /// <inheritdoc cref="IsDefined(DocuWorksAPI.XDW_XL)"/>
            public bool IsDefined(DocuWorksAPI.XDW_XL_JA value) { return Enum.IsDefined(typeof(DocuWorksAPI.XDW_XL), (DocuWorksAPI.XDW_XL)value); }
            /// <summary>指定の値が 注釈属性.<see cref="DocuWorksAPI.XDW_XL"/>と 注釈属性.<see cref="DocuWorksAPI.XDW_XL_JA"/> 列挙型の中に存在するかを確認します。</summary>
            /// <inheritdoc cref="IsDefined(DocuWorksAPI.XDW_XL)"/>
            public bool IsDefined(int value) { return Enum.IsDefined(typeof(DocuWorksAPI.XDW_XL), value); }
            /// <inheritdoc cref="IsDefined(DocuWorksAPI.XDW_XL)"/>
            public bool IsDefined(string value) { return Enum.IsDefined(typeof(DocuWorksAPI.XDW_XL), value) || Enum.IsDefined(typeof(DocuWorksAPI.XDW_XL_JA), value); }

            /// <summary>指定した値を列挙体の1つ以上の項目と比較します。</summary>
            /// <param name="value">列挙値。</param>
            /// <returns>このインスタンスの値と <paramref name="value"/> で同じビットが設定されている場合は <see langword="true"/>。それ以外の場合は <see langword="false"/>。</returns>
            public bool HasFlag(DocuWorksAPI.XDW_XL value) { return Value.HasFlag(value); }
            /// <inheritdoc cref="HasFlag(DocuWorksAPI.XDW_XL)"/>
            public bool HasFlag(DocuWorksAPI.XDW_XL_JA value) { return Value.HasFlag((DocuWorksAPI.XDW_XL)value); }
            /// <inheritdoc cref="HasFlag(DocuWorksAPI.XDW_XL)"/>
            public bool HasFlag(int value) { return Value.HasFlag((DocuWorksAPI.XDW_XL)value); }
            /// <inheritdoc cref="HasFlag(DocuWorksAPI.XDW_XL)"/>
            public bool HasFlag(string value) { try { return Value.HasFlag(new PropertyAttributeXdwLink(value).Value); } catch { } return false; }
        }

        #endregion XdwLink

        #region PageFrom

        /// <summary>「リンク時に開くxdwファイルの見開きフラグの取得元」の値
        /// <para>XDW_PF 列挙体のラッパー</para>
        /// </summary>
        /// <remarks>
        /// 引数なしのコンストラクタは、XDW_PF.MEMBERS で使用できるのは .XDW のみのため
        /// .XDW .ADD のみのとき初期値として使用ができます
        /// .XDW .ADD .MARKER の時は x86 アプリでのみ .XDW を使用可能
        /// .XDW に限った話ではありませんが取得時に取得元の注釈属性を参照しにいくため、属性を設定していない場合取得元のデフォルト値で返すことになります
        /// </remarks>
        public class PropertyAttributePageFrom : PropertyAttributeBase
        {

            /// <summary>
            /// Cached page-from value. The parameterless constructor sets it to XDW; the annotation
            /// constructor fills it only when the base has already read the attribute.
            /// </summary>
            private DocuWorksAPI.XDW_PF mValue;


            /// <summary>リンク時に開く XDW ファイルの見開きフラグの取得元
            /// <para>値は <see cref="DocuWorksAPI.XDW_PF"/> で取得できます。</para>
            /// <para>未設定で取得しようとした場合、 <see cref="DocuWorksAPI.XDW_PF.XDW"/> を返します。</para>
            /// </summary>
            /// <seealso cref="En"/>
            /// <seealso cref="Ja"/>
            /// <seealso cref="Any"/>
            public PropertyAttributePageFrom() { mValue = DocuWorksAPI.XDW_PF.XDW; }
            /// <summary>リンク時に開く XDW ファイルの見開きフラグの取得元</summary>
            /// <inheritdoc cref="PropertyAttributePageFrom()"/>
            public PropertyAttributePageFrom(DocuWorksAPI.XDW_PF value) { mValue = value; }
            /// <inheritdoc cref="PropertyAttributePageFrom(DocuWorksAPI.XDW_PF)"/>
            public PropertyAttributePageFrom(DocuWorksAPI.XDW_PF_JA value) { mValue = (DocuWorksAPI.XDW_PF)value; }
            /// <inheritdoc cref="PropertyAttributePageFrom(DocuWorksAPI.XDW_PF)"/>
            public PropertyAttributePageFrom(int value) { mValue = (DocuWorksAPI.XDW_PF)value; }
            /// <inheritdoc cref="PropertyAttributePageFrom(DocuWorksAPI.XDW_PF)"/>
            public PropertyAttributePageFrom(string value) { Any = value; }
            /// <inheritdoc cref="PropertyAttributePageFrom(DocuWorksAPI.XDW_PF)"/>
            public PropertyAttributePageFrom(object value) { Any = value; }

            /// <summary>リンク時に開く XDW ファイルの見開きフラグの取得元</summary>
            /// <inheritdoc cref="PropertyAttributePageFrom()"/>
            /// <param name="annotation">取得する属性の親注釈。</param>
            /// <param name="attributeName">取得する属性。</param>
            public PropertyAttributePageFrom(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName) :
                base(annotation, attributeName) { if (mAttributeValue != null) { mValue = (DocuWorksAPI.XDW_PF)mIntAttributeValue; } }


            /// <summary>リンク時に開く XDW ファイルの見開きフラグの取得元
            /// <para>値は <see cref="DocuWorksAPI.XDW_PF"/> で取得できます。</para>
            /// <para>未設定で取得しようとした場合、 <see cref="DocuWorksAPI.XDW_PF.XDW"/> を返します。</para>
            /// </summary>
            /// <seealso cref="En"/>
            /// <seealso cref="Ja"/>
            /// <seealso cref="Any"/>
            public DocuWorksAPI.XDW_PF Value
            {
                // The first read on an annotation-bound wrapper fetches the attribute. Later reads
                // return the cache.
                get
                {
                    // A null mAttributeValue means the attribute has not yet been read from the
                    // annotation.
                    if (mAttributeValue == null)
                    {
                        // This fetch has to come before mIntAttributeValue is cast on the next
                        // line.
                        _GetAnnotationAttribute();
                        // The number is cast to XDW_PF unchecked, so a stored number without a
                        // matching member is kept as is.
                        mValue = (DocuWorksAPI.XDW_PF)mIntAttributeValue;
                    }
                    // The cached value is returned. Until the fetch above has run, this is
                    // whatever a constructor or earlier setter placed here.
                    return mValue;
                }
                set
                {
                    // Comparing through the Value getter loads the stored attribute first, so the
                    // skip decision is based on the annotation's actual value.
                    if (Value == value)
                    {
                        return;
                    }
                    // The cache is set before the write so that both hold the same member.
                    mValue = value;
                    // The attribute is written as the decimal text of the member's number.
                    _SetAnnotationAttribute(((int)mValue).ToString());
                }
            }

            /// <summary>リンク時に開く XDW ファイルの見開きフラグの取得元
            /// <para>XDW_PF.MEMBERS の文字列</para>
            /// </summary>
            public string En
            {
                // Enum.ToString supplies the English name, or digits for a number that names no
                // member.
                get { return Value.ToString(); }
                set
                {
                    // Blank text leaves the value unchanged and raises nothing.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }
                    // XDW is only a placeholder that gives val a definite value before the try.
                    DocuWorksAPI.XDW_PF val = DocuWorksAPI.XDW_PF.XDW;
                    // A case-sensitive parse of the English names, which also accepts numeric
                    // text. On failure, the original string goes to ThrowExceptionCanNotUse.
                    try { val = (DocuWorksAPI.XDW_PF)Enum.Parse(typeof(DocuWorksAPI.XDW_PF), value); }
                    catch
                    { ThrowExceptionCanNotUse(value); }
                    // The result goes through the Value setter, so the attribute write and
                    // no-change check apply.
                    Value = val;
                }
            }

            /// <summary>リンク時に開く XDW ファイルの見開きフラグの取得元
            /// <para>XDW_PF_JA.MEMBERS の文字列</para>
            /// </summary>
            public string Ja
            {
                // The Japanese name comes from viewing the same number as XDW_PF_JA.
                get { return ((DocuWorksAPI.XDW_PF_JA)Value).ToString(); }
                set
                {
                    // Blank Japanese text is ignored. This also covers blank strings passed to
                    // Any.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }
                    // This placeholder only satisfies definite assignment before the try.
                    DocuWorksAPI.XDW_PF val = DocuWorksAPI.XDW_PF.XDW;
                    // The Japanese name is parsed and converted to XDW_PF. Any failure here is
                    // reported through ThrowExceptionCanNotUse.
                    try { val = (DocuWorksAPI.XDW_PF)Enum.Parse(typeof(DocuWorksAPI.XDW_PF_JA), value); }
                    catch
                    { ThrowExceptionCanNotUse(value); }
                    // The value is stored through the Value setter, as in the English path.
                    Value = val;
                }
            }

            /// <summary>リンク時に開く XDW ファイルの見開きフラグの取得元
            /// <para>Ja.Set の引数に渡された値をそのまま返すが、en.Set / プロパティの引数に渡された値は Ja で返す</para>
            /// </summary>
            public object Any
            {
                // The value is read back as the Japanese name regardless of the input type.
                get { return Ja; }
                set
                {
                    // Null input is ignored.
                    if (value == null) { return; }
                    // Non-DocuWorks exceptions thrown inside, including the explicit throw for
                    // unknown types, are converted by the catch below into
                    // ThrowExceptionCanNotUse(value).
                    try
                    {
                        // String input is tested before the numeric and enum types.
                        if (value is string)
                        {
                            string str = value as string;
                            try
                            {
                                // The text is tried as a Japanese name first.
                                Ja = str;
                            }
                            catch (DocuWorksException dwex) when (dwex.ErrorNo == -1)
                            {
                                // This is reached only for a DocuWorksException with ErrorNo -1
                                // from the Japanese attempt. Other errors propagate.
                                En = str;
                            }
                        }
                        else if (value is int)
                        {
                            int val = (int)value;
                            // Any int is accepted and stored without checking it against the enum.
                            Value = (DocuWorksAPI.XDW_PF)val;
                        }
                        else if (value is DocuWorksAPI.XDW_PF)
                        {
                            DocuWorksAPI.XDW_PF val = (DocuWorksAPI.XDW_PF)value;
                            // An XDW_PF value is assigned directly.
                            Value = (DocuWorksAPI.XDW_PF)val;
                        }
                        else if (value is DocuWorksAPI.XDW_PF_JA)
                        {
                            DocuWorksAPI.XDW_PF_JA val = (DocuWorksAPI.XDW_PF_JA)value;
                            // A Japanese-enum value is converted by its number.
                            Value = (DocuWorksAPI.XDW_PF)val;
                        }
                        else if (value is PropertyAttributePageFrom)
                        {
                            // The value is copied from another wrapper through its Value getter,
                            // which may first load that wrapper's attribute.
                            Value = (value as PropertyAttributePageFrom).Value;
                        }
                        else { throw new Exception(); }
                    }
                    catch (Exception ex) when (!(ex is DocuWorksException)) { ThrowExceptionCanNotUse(value); }
                }
            }

            /// <summary>フラグが存在するかを確認します。</summary>
            public bool IsDefined() { return Enum.IsDefined(typeof(DocuWorksAPI.XDW_PF), mValue); }
            /// <summary>指定の値が 注釈属性.<see cref="DocuWorksAPI.XDW_PF"/> 列挙型の中に存在するかを確認します。</summary>
            /// <param name="value">存在しているか確認する値。</param>
            /// <returns>列挙型が指定の値を含んでいれば、<see langword="true"/>。それ以外の場合は、<see langword="false"/>。</returns>
            public bool IsDefined(DocuWorksAPI.XDW_PF value) { return Enum.IsDefined(typeof(DocuWorksAPI.XDW_PF), value); }
            /// <inheritdoc cref="IsDefined(DocuWorksAPI.XDW_PF)"/>
            public bool IsDefined(DocuWorksAPI.XDW_PF_JA value) { return Enum.IsDefined(typeof(DocuWorksAPI.XDW_PF), (DocuWorksAPI.XDW_PF)value); }
            /// <summary>指定の値が 注釈属性.<see cref="DocuWorksAPI.XDW_PF"/>と 注釈属性.<see cref="DocuWorksAPI.XDW_PF_JA"/> 列挙型の中に存在するかを確認します。</summary>
            /// <inheritdoc cref="IsDefined(DocuWorksAPI.XDW_PF)"/>
            public bool IsDefined(int value) { return Enum.IsDefined(typeof(DocuWorksAPI.XDW_PF), value); }
            /// <inheritdoc cref="IsDefined(DocuWorksAPI.XDW_PF)"/>
            public bool IsDefined(string value) { return Enum.IsDefined(typeof(DocuWorksAPI.XDW_PF), value) || Enum.IsDefined(typeof(DocuWorksAPI.XDW_PF_JA), value); }

            /// <summary>指定した値を列挙体の1つ以上の項目と比較します。</summary>
            /// <param name="value">列挙値。</param>
            /// <returns>このインスタンスの値と <paramref name="value"/> で同じビットが設定されている場合は <see langword="true"/>。それ以外の場合は <see langword="false"/>。</returns>
            public bool HasFlag(DocuWorksAPI.XDW_PF value) { return Value.HasFlag(value); }
            /// <inheritdoc cref="HasFlag(DocuWorksAPI.XDW_PF)"/>
            public bool HasFlag(DocuWorksAPI.XDW_PF_JA value) { return Value.HasFlag((DocuWorksAPI.XDW_PF)value); }
            /// <inheritdoc cref="HasFlag(DocuWorksAPI.XDW_PF)"/>
            public bool HasFlag(int value) { return Value.HasFlag((DocuWorksAPI.XDW_PF)value); }
            /// <inheritdoc cref="HasFlag(DocuWorksAPI.XDW_PF)"/>
            public bool HasFlag(string value) { try { return Value.HasFlag(new PropertyAttributePageFrom(value).Value); } catch { } return false; }
        }

        #endregion PageFrom

        #region BorderWidth
        /// <summary>「線の太さ」の値
        /// <para>Int 属性 のラッパー</para>
        /// </summary>
        /// <remarks>
        /// プロパティの引数と返り値は mm 固定です
        /// </remarks>
        public class PropertyAttributeBorderWidth : PropertyAttributeInt
        {

            /// <summary>線の太さ
            /// <para>値は int (mm)、mmを指定単位とした XDW 内での値(0.1mm単位)、または任意の文字列(double)</para>
            /// </summary>
            public PropertyAttributeBorderWidth()
                : base(0d)
            { }
            /// <summary>線の太さ</summary>
            /// <inheritdoc cref="PropertyAttributeBorderWidth()"/>
            public PropertyAttributeBorderWidth(int value)
                : base(value, 0d)
            { }
            /// <inheritdoc cref="PropertyAttributeBorderWidth(int)"/>
            public PropertyAttributeBorderWidth(string value)
                : base(value, 0d)
            { }
            /// <inheritdoc cref="PropertyAttributeBorderWidth(int)"/>
            public PropertyAttributeBorderWidth(object value)
                : base(value, 0d)
            { }

            /// <summary>線の太さ</summary>
            /// <inheritdoc cref="PropertyAttributeBorderWidth()"/>
            /// <param name="annotation">取得する属性の親注釈。</param>
            /// <param name="attributeName">取得する属性。</param>
            public PropertyAttributeBorderWidth(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName) : base(annotation, attributeName, 0d) { }


            /// <summary>属性値の値が有効かを確認して、<see cref="Exception"/> を投げる</summary>
            /// <param name="value">確認する値</param>
            /// <exception cref="Exception">値が無効の場合</exception>
            protected override void _ValidateValue(int value)
            {
                // The raw value must lie between mUnit and 30 × mUnit inclusive. The error message
                // shows value / mUnit as a decimal, so a raw value of 2 × mUnit is reported as 2.
                if (mUnit > value || value > (30 * mUnit)) { throw new DocuWorksException(new DocuWorksException.StackInfo(1), $"{_AttributeNameAndParticle(AttributeNameParticleType.は)}1～30ポイントの範囲で指定してください。指定された値 [{((decimal)value) / mUnit}]"); }
                // Without a parent annotation, only the range check above applies, because the
                // line-type rule below needs the parent's attributes.
                if (mParentAnnotation == null) { return; }
                // The stricter minimum applies only to straight-line annotations and only when the
                // raw value is below 3 × mUnit; thicker values skip the border-type lookup.
                if (mParentAnnotation.Info.AnnotationType.Value == DocuWorksAPI.XDW_AID.STRAIGHTLINE && value < (3 * mUnit))
                {
                    // Reading BorderType.Value may fetch the parent's stored border type, so the
                    // check uses whatever type the annotation holds at the moment of setting.
                    DocuWorksAPI.XDW_BORDER_TYPE borderType = mParentAnnotation.Attributes.BorderType.Value;
                    // For dotted or double lines, widths below 3 units are rejected. For example,
                    // a raw value of 2 × mUnit passes the range check above but fails here.
                    if (borderType == DocuWorksAPI.XDW_BORDER_TYPE.DOT || borderType == DocuWorksAPI.XDW_BORDER_TYPE.DOUBLE)
                    { throw new DocuWorksException(new DocuWorksException.StackInfo(1), $"線の種類が点線または二重線の時の線の太さは、3～30ポイントの範囲で指定してください。指定された値 [{((decimal)value) / mUnit}]"); }
                }
            }

        }

        #endregion BorderWidth

        #region BorderTransparent

        /// <summary>「線の透過」の値 取得時に「線の種類」を参照する
        /// <para>Toggle 属性 のラッパー</para>
        /// </summary>

        public class PropertyAttributeBorderTransparent : PropertyAttributeToggle
        {
            /// <summary>線の透過を設定する</summary>
            /// <inheritdoc cref="PropertyAttributeToggle()"/>
            public PropertyAttributeBorderTransparent() { }
            /// <inheritdoc cref="PropertyAttributeToggle(DocuWorksAPI.XDW_TOGGLE)"/>
            public PropertyAttributeBorderTransparent(DocuWorksAPI.XDW_TOGGLE value) : base(value) { }
            /// <inheritdoc cref="PropertyAttributeToggle(DocuWorksAPI.XDW_TOGGLE)"/>
            public PropertyAttributeBorderTransparent(DocuWorksAPI.XDW_TOGGLE_JA value) : base(value) { }
            /// <inheritdoc cref="PropertyAttributeToggle(DocuWorksAPI.XDW_TOGGLE)"/>
            public PropertyAttributeBorderTransparent(int value) : base(value) { }
            /// <inheritdoc cref="PropertyAttributeToggle(DocuWorksAPI.XDW_TOGGLE)"/>
            public PropertyAttributeBorderTransparent(string value) : base(value) { }
            /// <inheritdoc cref="PropertyAttributeToggle(DocuWorksAPI.XDW_TOGGLE)"/>
            public PropertyAttributeBorderTransparent(object value) : base(value) { }

            /// <summary>線の透過を設定する</summary>
            /// <inheritdoc cref="PropertyAttributeBorderTransparent()"/>
            /// <param name="annotation">取得する属性の親注釈。</param>
            /// <param name="attributeName">取得する属性。</param>
            public PropertyAttributeBorderTransparent(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName) : base(annotation, attributeName) { if (mAttributeValue != null) { mValue = (DocuWorksAPI.XDW_TOGGLE)mIntAttributeValue; } }


            /// <summary>属性値の値が有効かを確認して、<see cref="Exception"/> を投げる</summary>
            /// <param name="value">確認する値</param>
            /// <exception cref="Exception">値が無効の場合</exception>
            protected override void _ValidateValue(DocuWorksAPI.XDW_TOGGLE value)
            {
                // A standalone wrapper with no parent annotation accepts any toggle value.
                if (mParentAnnotation == null) { return; }
                // ON is rejected only when all three conditions hold: the parent is a straight
                // line, transparency is being turned on, and the parent's current border type is
                // DASHDOT. OFF is always accepted. The border type is read at the moment
                // transparency is set.
                if (mParentAnnotation.Info.AnnotationType.Value == DocuWorksAPI.XDW_AID.STRAIGHTLINE && value == DocuWorksAPI.XDW_TOGGLE.ON
                    && mParentAnnotation.Attributes.BorderType.Value == DocuWorksAPI.XDW_BORDER_TYPE.DASHDOT)
                { throw new DocuWorksException(new DocuWorksException.StackInfo(1), $"線の種類が一点鎖線の時は、線の透過を有効にする事はできません。指定された値 [{(DocuWorksAPI.XDW_TOGGLE_JA)value}]"); }
            }
        }

        #endregion BorderTransparent

        #region ArrowheadType
        /// <summary>「線の両端の形状」の値
        /// <para>XDW_LINE_AH_TYPE 列挙体のラッパー</para>
        /// </summary>
        public class PropertyAttributeArrowheadType : PropertyAttributeBase
        {

            /// <summary>
            /// Cached arrowhead type. The parameterless constructor sets NONE; the annotation
            /// constructor copies the stored number only when the base has read it.
            /// </summary>
            private DocuWorksAPI.XDW_LINE_AH_TYPE mValue;


            /// <summary>線の両端の形状
            /// <para>値は <see cref="DocuWorksAPI.XDW_LINE_AH_TYPE"/> で取得できます。</para>
            /// <para>未設定で取得しようとした場合、 <see cref="DocuWorksAPI.XDW_LINE_AH_TYPE.NONE"/> を返します。</para>
            /// </summary>
            /// <seealso cref="En"/>
            /// <seealso cref="Ja"/>
            /// <seealso cref="Any"/>
            public PropertyAttributeArrowheadType() { mValue = DocuWorksAPI.XDW_LINE_AH_TYPE.NONE; }
            /// <summary>線の両端の形状</summary>
            /// <inheritdoc cref="PropertyAttributeArrowheadType()"/>
            public PropertyAttributeArrowheadType(DocuWorksAPI.XDW_LINE_AH_TYPE value) { mValue = value; }
            /// <inheritdoc cref="PropertyAttributeArrowheadType(DocuWorksAPI.XDW_LINE_AH_TYPE)"/>
            public PropertyAttributeArrowheadType(string value) { Any = value; }
            /// <inheritdoc cref="PropertyAttributeArrowheadType(DocuWorksAPI.XDW_LINE_AH_TYPE)"/>
            public PropertyAttributeArrowheadType(object value) { Any = value; }

            /// <summary>線の両端の形状</summary>
            /// <inheritdoc cref="PropertyAttributeArrowheadType()"/>
            /// <param name="annotation">取得する属性の親注釈。</param>
            /// <param name="attributeName">取得する属性。</param>
            public PropertyAttributeArrowheadType(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName) :
                base(annotation, attributeName) { if (mAttributeValue != null) { mValue = (DocuWorksAPI.XDW_LINE_AH_TYPE)mIntAttributeValue; } }


            /// <summary>線の両端の形状
            /// <para>値は <see cref="DocuWorksAPI.XDW_LINE_AH_TYPE"/> で取得できます。</para>
            /// <para>未設定で取得しようとした場合、 <see cref="DocuWorksAPI.XDW_LINE_AH_TYPE.NONE"/> を返します。</para>
            /// </summary>
            /// <seealso cref="En"/>
            /// <seealso cref="Ja"/>
            /// <seealso cref="Any"/>
            public DocuWorksAPI.XDW_LINE_AH_TYPE Value
            {
                // The attribute is fetched from the annotation on the first read, while
                // mAttributeValue is null. After that, the cache is returned.
                get
                {
                    // A null mAttributeValue is the signal that the attribute has not been loaded
                    // yet.
                    if (mAttributeValue == null)
                    {
                        // The fetch must precede the cast below, which reads mIntAttributeValue.
                        _GetAnnotationAttribute();
                        // The number is cast without validation. IsDefined() tells whether it
                        // names a member.
                        mValue = (DocuWorksAPI.XDW_LINE_AH_TYPE)mIntAttributeValue;
                    }
                    // The cached value is returned without another fetch.
                    return mValue;
                }
                set
                {
                    // The getter here makes the comparison use the stored attribute, so no write
                    // happens when the value would not change.
                    if (Value == value)
                    {
                        return;
                    }
                    // The cache and the annotation are updated together, cache first.
                    mValue = value;
                    // The attribute is written as the decimal text of the member's number.
                    _SetAnnotationAttribute(((int)mValue).ToString());
                }
            }

            /// <summary>線の両端の形状
            /// <para>XDW_LINE_AH_TYPE.MEMBERS の文字列</para>
            /// </summary>
            public string En
            {
                // English names come from Enum.ToString; a number with no member name is printed
                // as digits.
                get { return Value.ToString(); }
                set
                {
                    // Blank input is ignored without an error.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }
                    // NONE is a placeholder required by definite assignment; a successful parse
                    // replaces it.
                    DocuWorksAPI.XDW_LINE_AH_TYPE val = DocuWorksAPI.XDW_LINE_AH_TYPE.NONE;
                    // The parse is case-sensitive and also accepts numeric text. Failures go to
                    // ThrowExceptionCanNotUse with the given string.
                    try { val = (DocuWorksAPI.XDW_LINE_AH_TYPE)Enum.Parse(typeof(DocuWorksAPI.XDW_LINE_AH_TYPE), value); }
                    catch
                    { ThrowExceptionCanNotUse(value); }
                    // The value is applied through the Value setter.
                    Value = val;
                }
            }

            /// <summary>線の両端の形状
            /// <para>XDW_LINE_AH_TYPE_JA.MEMBERS の文字列</para>
            /// </summary>
            public string Ja
            {
                // The number is viewed as XDW_LINE_AH_TYPE_JA to produce the Japanese name.
                get { return ((DocuWorksAPI.XDW_LINE_AH_TYPE_JA)Value).ToString(); }
                set
                {
                    // Blank Japanese text is ignored, so a blank string passed to Any also has no
                    // effect.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }
                    // This placeholder only satisfies definite assignment before the try.
                    DocuWorksAPI.XDW_LINE_AH_TYPE val = DocuWorksAPI.XDW_LINE_AH_TYPE.NONE;
                    // The Japanese name is parsed and converted to XDW_LINE_AH_TYPE by number. Any
                    // failure is routed to ThrowExceptionCanNotUse.
                    try { val = (DocuWorksAPI.XDW_LINE_AH_TYPE)Enum.Parse(typeof(DocuWorksAPI.XDW_LINE_AH_TYPE_JA), value); }
                    catch
                    { ThrowExceptionCanNotUse(value); }
                    // The result is stored through Value, which writes it to the annotation when
                    // it differs.
                    Value = val;
                }
            }

            /// <summary>線の両端の形状
            /// <para>Ja.Set の引数に渡された値をそのまま返すが、en.Set / プロパティの引数に渡された値は Ja で返す</para>
            /// </summary>
            public object Any
            {
                // Any is read back as the Japanese name string.
                get { return Ja; }
                set
                {
                    // Null is ignored silently.
                    if (value == null) { return; }
                    // DocuWorksException instances pass through unchanged; any other exception
                    // from the branches becomes ThrowExceptionCanNotUse(value).
                    try
                    {
                        // Strings first. Boxed enum values of either arrowhead-type enum do not
                        // match the int test and reach their own branches.
                        if (value is string)
                        {
                            string str = value as string;
                            try
                            {
                                // The Japanese name is tried first.
                                Ja = str;
                            }
                            catch (DocuWorksException dwex) when (dwex.ErrorNo == -1)
                            {
                                // On ErrorNo -1 from the Japanese attempt, the same text is
                                // retried as an English name.
                                En = str;
                            }
                        }
                        else if (value is int)
                        {
                            int val = (int)value;
                            // An int is cast without a range check.
                            Value = (DocuWorksAPI.XDW_LINE_AH_TYPE)val;
                        }
                        else if (value is DocuWorksAPI.XDW_LINE_AH_TYPE)
                        {
                            DocuWorksAPI.XDW_LINE_AH_TYPE val = (DocuWorksAPI.XDW_LINE_AH_TYPE)value;
                            // An XDW_LINE_AH_TYPE value is assigned directly.
                            Value = (DocuWorksAPI.XDW_LINE_AH_TYPE)val;
                        }
                        else if (value is DocuWorksAPI.XDW_LINE_AH_TYPE_JA)
                        {
                            DocuWorksAPI.XDW_LINE_AH_TYPE_JA val = (DocuWorksAPI.XDW_LINE_AH_TYPE_JA)value;
                            // A Japanese-enum value is converted by its number.
                            Value = (DocuWorksAPI.XDW_LINE_AH_TYPE)val;
                        }
                        else if (value is PropertyAttributeArrowheadType)
                        {
                            // The value is copied from another wrapper's Value, which may load
                            // that wrapper's attribute first.
                            Value = (value as PropertyAttributeArrowheadType).Value;
                        }
                        else { throw new Exception(); }
                    }
                    catch (Exception ex) when (!(ex is DocuWorksException)) { ThrowExceptionCanNotUse(value); }
                }
            }

            /// <summary>フラグが存在するかを確認します。</summary>
            public bool IsDefined() { return Enum.IsDefined(typeof(DocuWorksAPI.XDW_LINE_AH_TYPE), mValue); }
            /// <summary>指定の値が 注釈属性.<see cref="DocuWorksAPI.XDW_LINE_AH_TYPE"/> 列挙型の中に存在するかを確認します。</summary>
            /// <param name="value">存在しているか確認する値。</param>
            /// <returns>列挙型が指定の値を含んでいれば、<see langword="true"/>。それ以外の場合は、<see langword="false"/>。</returns>
            public bool IsDefined(DocuWorksAPI.XDW_LINE_AH_TYPE value) { return Enum.IsDefined(typeof(DocuWorksAPI.XDW_LINE_AH_TYPE), value); }
            /// <inheritdoc cref="IsDefined(DocuWorksAPI.XDW_LINE_AH_TYPE)"/>
            public bool IsDefined(DocuWorksAPI.XDW_LINE_AH_TYPE_JA value) { return Enum.IsDefined(typeof(DocuWorksAPI.XDW_LINE_AH_TYPE), (DocuWorksAPI.XDW_LINE_AH_TYPE)value); }
            /// <summary>指定の値が 注釈属性.<see cref="DocuWorksAPI.XDW_LINE_AH_TYPE"/>と 注釈属性.<see cref="DocuWorksAPI.XDW_LINE_AH_TYPE_JA"/> 列挙型の中に存在するかを確認します。</summary>
            /// <inheritdoc cref="IsDefined(DocuWorksAPI.XDW_LINE_AH_TYPE)"/>
            public bool IsDefined(int value) { return Enum.IsDefined(typeof(DocuWorksAPI.XDW_LINE_AH_TYPE), value); }
            /// <inheritdoc cref="IsDefined(DocuWorksAPI.XDW_LINE_AH_TYPE)"/>
            public bool IsDefined(string value) { return Enum.IsDefined(typeof(DocuWorksAPI.XDW_LINE_AH_TYPE), value) || Enum.IsDefined(typeof(DocuWorksAPI.XDW_LINE_AH_TYPE_JA), value); }

            /// <summary>指定した値を列挙体の1つ以上の項目と比較します。</summary>
            /// <param name="value">列挙値。</param>
            /// <returns>このインスタンスの値と <paramref name="value"/> で同じビットが設定されている場合は <see langword="true"/>。それ以外の場合は <see langword="false"/>。</returns>
            public bool HasFlag(DocuWorksAPI.XDW_LINE_AH_TYPE value) { return Value.HasFlag(value); }
            /// <inheritdoc cref="HasFlag(DocuWorksAPI.XDW_LINE_AH_TYPE)"/>
            public bool HasFlag(DocuWorksAPI.XDW_LINE_AH_TYPE_JA value) { return Value.HasFlag((DocuWorksAPI.XDW_LINE_AH_TYPE)value); }
            /// <inheritdoc cref="HasFlag(DocuWorksAPI.XDW_LINE_AH_TYPE)"/>
            public bool HasFlag(int value) { return Value.HasFlag((DocuWorksAPI.XDW_LINE_AH_TYPE)value); }
            /// <inheritdoc cref="HasFlag(DocuWorksAPI.XDW_LINE_AH_TYPE)"/>
            public bool HasFlag(string value) { try { return Value.HasFlag(new PropertyAttributeArrowheadType(value).Value); } catch { } return false; }
        }

        #endregion ArrowheadType

        #region ArrowheadStyle

        /// <summary>「線の矢印種類」の値
        /// <para>XDW_LINE_AH_STYLE 列挙体のラッパー</para>
        /// </summary>
        public partial class PropertyAttributeArrowheadStyle : PropertyAttributeBase
        {

            /// <summary>
            /// Cached arrowhead style. It defaults to WIDE_POLYLINE without an annotation, and is
            /// copied from the stored number only when the base has already read it.
            /// </summary>
            private DocuWorksAPI.XDW_LINE_AH_STYLE mValue;


            /// <summary>線の矢印種類
            /// <para>値は <see cref="DocuWorksAPI.XDW_LINE_AH_STYLE"/> で取得できます。</para>
            /// <para>未設定で取得しようとした場合、 <see cref="DocuWorksAPI.XDW_LINE_AH_STYLE.WIDE_POLYLINE"/> を返します。</para>
            /// </summary>
            /// <seealso cref="En"/>
            /// <seealso cref="Ja"/>
            /// <seealso cref="Any"/>
            public PropertyAttributeArrowheadStyle() { mValue = DocuWorksAPI.XDW_LINE_AH_STYLE.WIDE_POLYLINE; }
            /// <summary>線の矢印種類</summary>
            /// <inheritdoc cref="PropertyAttributeArrowheadStyle()"/>
            public PropertyAttributeArrowheadStyle(DocuWorksAPI.XDW_LINE_AH_STYLE value) { mValue = value; }
            /// <inheritdoc cref="PropertyAttributeArrowheadStyle(DocuWorksAPI.XDW_LINE_AH_STYLE)"/>
            public PropertyAttributeArrowheadStyle(DocuWorksAPI.XDW_LINE_AH_STYLE_JA value) { mValue = (DocuWorksAPI.XDW_LINE_AH_STYLE)value; }
            /// <inheritdoc cref="PropertyAttributeArrowheadStyle(DocuWorksAPI.XDW_LINE_AH_STYLE)"/>
            public PropertyAttributeArrowheadStyle(int value) { mValue = (DocuWorksAPI.XDW_LINE_AH_STYLE)value; }
            /// <inheritdoc cref="PropertyAttributeArrowheadStyle(DocuWorksAPI.XDW_LINE_AH_STYLE)"/>
            public PropertyAttributeArrowheadStyle(string value) { Any = value; }
            /// <inheritdoc cref="PropertyAttributeArrowheadStyle(DocuWorksAPI.XDW_LINE_AH_STYLE)"/>
            public PropertyAttributeArrowheadStyle(object value) { Any = value; }

            /// <summary>線の矢印種類</summary>
            /// <inheritdoc cref="PropertyAttributeArrowheadStyle()"/>
            /// <param name="annotation">取得する属性の親注釈。</param>
            /// <param name="attributeName">取得する属性。</param>
            public PropertyAttributeArrowheadStyle(DocuWorksAnnotation annotation, DocuWorksAPI.XDW_ATN attributeName) :
                base(annotation, attributeName) { if (mAttributeValue != null) { mValue = (DocuWorksAPI.XDW_LINE_AH_STYLE)mIntAttributeValue; } }


            /// <summary>線の矢印種類
            /// <para>値は <see cref="DocuWorksAPI.XDW_LINE_AH_STYLE"/> で取得できます。</para>
            /// <para>未設定で取得しようとした場合、 <see cref="DocuWorksAPI.XDW_LINE_AH_STYLE.WIDE_POLYLINE"/> を返します。</para>
            /// </summary>
            /// <seealso cref="En"/>
            /// <seealso cref="Ja"/>
            /// <seealso cref="Any"/>
            public DocuWorksAPI.XDW_LINE_AH_STYLE Value
            {
                // Same lazy load as the other wrappers: fetch on the first read, then return the
                // cache.
                get
                {
                    // Null mAttributeValue means the annotation has not been read yet.
                    if (mAttributeValue == null)
                    {
                        // The fetch runs first so that mIntAttributeValue is available to the cast
                        // below.
                        _GetAnnotationAttribute();
                        // An unchecked cast; a stored number outside the enum is kept as it is.
                        mValue = (DocuWorksAPI.XDW_LINE_AH_STYLE)mIntAttributeValue;
                    }
                    // The cached style is returned.
                    return mValue;
                }
                set
                {
                    // Because this goes through the getter, the stored attribute is compared, and
                    // an unchanged style causes no write.
                    if (Value == value)
                    {
                        return;
                    }
                    // The cache is updated before the attribute is written.
                    mValue = value;
                    // The member's number is written as decimal text.
                    _SetAnnotationAttribute(((int)mValue).ToString());
                }
            }

            /// <summary>線の矢印種類
            /// <para>XDW_LINE_AH_STYLE.MEMBERS の文字列</para>
            /// </summary>
            public string En
            {
                // Enum.ToString gives the English name, or digits if the number names no member.
                get { return Value.ToString(); }
                set
                {
                    // Blank text is ignored.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }
                    // WIDE_POLYLINE is only a placeholder that lets val be read after the
                    // try/catch.
                    DocuWorksAPI.XDW_LINE_AH_STYLE val = DocuWorksAPI.XDW_LINE_AH_STYLE.WIDE_POLYLINE;
                    // The English parse is case-sensitive and accepts numeric text. Failures go to
                    // ThrowExceptionCanNotUse.
                    try { val = (DocuWorksAPI.XDW_LINE_AH_STYLE)Enum.Parse(typeof(DocuWorksAPI.XDW_LINE_AH_STYLE), value); }
                    catch
                    { ThrowExceptionCanNotUse(value); }
                    // The parsed value is applied through the Value setter.
                    Value = val;
                }
            }

            /// <summary>線の矢印種類
            /// <para>XDW_LINE_AH_STYLE_JA.MEMBERS の文字列</para>
            /// </summary>
            public string Ja
            {
                // The Japanese name comes from the same number viewed as XDW_LINE_AH_STYLE_JA.
                get { return ((DocuWorksAPI.XDW_LINE_AH_STYLE_JA)Value).ToString(); }
                set
                {
                    // Blank Japanese text leaves the style unchanged.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return;
                    }
                    // This placeholder only satisfies definite assignment.
                    DocuWorksAPI.XDW_LINE_AH_STYLE val = DocuWorksAPI.XDW_LINE_AH_STYLE.WIDE_POLYLINE;
                    // The Japanese name is parsed and converted by number. Failures go to
                    // ThrowExceptionCanNotUse.
                    try { val = (DocuWorksAPI.XDW_LINE_AH_STYLE)Enum.Parse(typeof(DocuWorksAPI.XDW_LINE_AH_STYLE_JA), value); }
                    catch
                    { ThrowExceptionCanNotUse(value); }
                    // The style is written through Value when it differs from the stored one.
                    Value = val;
                }
            }

            /// <summary>線の矢印種類
            /// <para>Ja.Set の引数に渡された値をそのまま返すが、en.Set / プロパティの引数に渡された値は Ja で返す</para>
            /// </summary>
            public object Any
            {
                // Reading Any returns the Japanese name.
                get { return Ja; }
                set
                {
                    // Null is ignored.
                    if (value == null) { return; }
                    // Non-DocuWorks exceptions from the branches below are converted into
                    // ThrowExceptionCanNotUse(value).
                    try
                    {
                        // String input is handled first. Exact type tests keep boxed enums out of
                        // the int branch.
                        if (value is string)
                        {
                            string str = value as string;
                            try
                            {
                                // The Japanese name is attempted first.
                                Ja = str;
                            }
                            catch (DocuWorksException dwex) when (dwex.ErrorNo == -1)
                            {
                                // When the Japanese attempt fails with ErrorNo -1, the text is
                                // retried as an English name.
                                En = str;
                            }
                        }
                        else if (value is int)
                        {
                            int val = (int)value;
                            // Raw numbers are stored without a range check.
                            Value = (DocuWorksAPI.XDW_LINE_AH_STYLE)val;
                        }
                        else if (value is DocuWorksAPI.XDW_LINE_AH_STYLE)
                        {
                            DocuWorksAPI.XDW_LINE_AH_STYLE val = (DocuWorksAPI.XDW_LINE_AH_STYLE)value;
                            // An XDW_LINE_AH_STYLE value is assigned directly.
                            Value = (DocuWorksAPI.XDW_LINE_AH_STYLE)val;
                        }
                        else if (value is DocuWorksAPI.XDW_LINE_AH_STYLE_JA)
                        {
                            DocuWorksAPI.XDW_LINE_AH_STYLE_JA val = (DocuWorksAPI.XDW_LINE_AH_STYLE_JA)value;
                            // A Japanese-enum value is mapped by number.
                            Value = (DocuWorksAPI.XDW_LINE_AH_STYLE)val;
                        }
                        else if (value is PropertyAttributeArrowheadStyle)
                        {
                            // The style is copied through the other wrapper's Value getter.
                            Value = (value as PropertyAttributeArrowheadStyle).Value;
                        }
                        else { throw new Exception(); }
                    }
                    catch (Exception ex) when (!(ex is DocuWorksException)) { ThrowExceptionCanNotUse(value); }
                }
            }

            /// <summary>フラグが存在するかを確認します。</summary>
            public bool IsDefined() { return Enum.IsDefined(typeof(DocuWorksAPI.XDW_LINE_AH_STYLE), mValue); }
            /// <summary>指定の値が 注釈属性.<see cref="DocuWorksAPI.XDW_LINE_AH_STYLE"/> 列挙型の中に存在するかを確認します。</summary>
            /// <param name="value">存在しているか確認する値。</param>
            /// <returns>列挙型が指定の値を含んでいれば、<see langword="true"/>。それ以外の場合は、<see langword="false"/>。</returns>
            public bool IsDefined(DocuWorksAPI.XDW_LINE_AH_STYLE value) { return Enum.IsDefined(typeof(DocuWorksAPI.XDW_LINE_AH_STYLE), value); }
            /// <inheritdoc cref="IsDefined(DocuWorksAPI.XDW_LINE_AH_STYLE)"/>
            public bool IsDefined(DocuWorksAPI.XDW_LINE_AH_STYLE_JA value) { return Enum.IsDefined(typeof(DocuWorksAPI.XDW_LINE_AH_STYLE), (DocuWorksAPI.XDW_LINE_AH_STYLE)value); }
            /// <summary>指定の値が 注釈属性.<see cref="DocuWorksAPI.XDW_LINE_AH_STYLE"/>と 注釈属性.<see cref="DocuWorksAPI.XDW_LINE_AH_STYLE_JA"/> 列挙型の中に存在するかを確認します。</summary>
            /// <inheritdoc cref="IsDefined(DocuWorksAPI.XDW_LINE_AH_STYLE)"/>
            public bool IsDefined(int value) { return Enum.IsDefined(typeof(DocuWorksAPI.XDW_LINE_AH_STYLE), value); }
            /// <inheritdoc cref="IsDefined(DocuWorksAPI.XDW_LINE_AH_STYLE)"/>
            public bool IsDefined(string value) { return Enum.IsDefined(typeof(DocuWorksAPI.XDW_LINE_AH_STYLE), value) || Enum.IsDefined(typeof(DocuWorksAPI.XDW_LINE_AH_STYLE_JA), value); }

            /// <summary>指定した値を列挙体の1つ以上の項目と比較します。</summary>
            /// <param name="value">列挙値。</param>
            /// <returns>このインスタンスの値と <paramref name="value"/> で同じビットが設定されている場合は <see langword="true"/>。それ以外の場合は <see langword="false"/>。</returns>
            public bool HasFlag(DocuWorksAPI.XDW_LINE_AH_STYLE value) { return Value.HasFlag(value); }
            /// <inheritdoc cref="HasFlag(DocuWorksAPI.XDW_LINE_AH_STYLE)"/>
            public bool HasFlag(DocuWorksAPI.XDW_LINE_AH_STYLE_JA value) { return Value.HasFlag((DocuWorksAPI.XDW_LINE_AH_STYLE)value); }
        }

        #endregion ArrowheadStyle

        #endregion === 注釈属性関連

    }
}
