/*
 * Exposes a document's named string attributes as a dictionary-like object, reading and writing
 * them through the abstract GetUserAttribute and SetUserAttribute pair that derived classes
 * supply. An in-memory dictionary mirrors a tab-separated list of key names that is itself stored
 * as an attribute, so Count, Keys and ContainsKey need no document scan; the indexer and Remove
 * keep the two in step. A stored version number chooses the storage format: version 0 writes names
 * and values as given, and version 1 writes both as Base64 of UTF-16 bytes. Internal reads and
 * writes of the key list and the version run inside a ManageVariously token, which turns off
 * user-name validation and key-list bookkeeping. Derived classes call Initialize after
 * construction to bind a document and load the key list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using static BelvoRo.DocuWorksAPI;
using XDW_DOCUMENT_HANDLE = BelvoRo.DocuWorksAPI.XDW_DOCUMENT_HANDLE;

namespace BelvoRo
{
    #region DocuWorksBaseUserAttribute class.

    /// <summary>
    ///  ＤｏｃｕＷｏｒｋｓドキュメント ユーザーアトリビュートを持つオブジェクトの基底クラス
    /// </summary>
    public abstract class DocuWorksBaseUserAttribute : DocuWorksBase, IEnumerable<KeyValuePair<string, string>>
    {
        #region Private members.

        /// <summary>
        /// Document whose handle each attribute call is checked against; it is null until
        /// Initialize binds one, and then _DocumentHandle yields a default handle.
        /// </summary>
        private DocuWorksDocument mParentDocument = null;

        /// <summary>
        /// Known user keys, in the order they were loaded from or appended to the stored key list;
        /// only the keys matter, every value is an empty string, and real values are always fetched
        /// from the document.
        /// </summary>
        private Dictionary<string, string> mUserAttributeKeys;
        /// <summary>
        /// Shared nesting counter; while any token from it is undisposed, the indexer and Remove
        /// act on internal attributes such as the key list directly and skip validation and
        /// key-list updates.
        /// </summary>
        private ManageVariously mManageUserAttributeKeys;
        /// <summary>
        /// Storage format: -1 after a version read that found no valid stored value, 0 for names
        /// and values stored as given, and 1 or more for Base64 of UTF-16 bytes.
        /// </summary>
        private int mUserAttributeVersion;
        /// <summary>
        /// Name of the attribute that holds the tab-separated key list; it is reset from the
        /// version each time the version is assigned or validly read.
        /// </summary>
        private string mUserAttributeKey;

        /// <summary>
        /// Fixed at false, so the constructor starts at version 0, Initialize skips the format
        /// conversion block, and Remove never upgrades the version.
        /// </summary>
        private static readonly bool USE_UNICODE = false;
        /// <summary>
        /// The version record and the version 1 list name start and end with a tab, which
        /// ValidateUserAttributeName forbids in user keys, so users cannot overwrite them; the
        /// version 0 list name is instead rejected by exact match.
        /// </summary>
        private static readonly string USER_ATTRIBUTE_VERSION = "\t_ver_\t";
        private static readonly string USER_ATTRIBUTE_KEYS = "\t_keys_\t";
        private static readonly string USER_ATTRIBUTE_KEYS_VERSION_0 = "__keys__";

        /// <summary>
        /// UTF-16 little-endian, so each character below U+10000 becomes two bytes before Base64
        /// encoding.
        /// </summary>
        private static readonly Encoding mUserAttributeEncoding = new UnicodeEncoding();

        /// <summary>
        /// Prefix for error and debug messages that says which kind of user attribute this object
        /// holds.
        /// </summary>
        private string mUserAttributeObjectName;

        #endregion

        #region Constructor, public methods, and properties.

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DocuWorksBaseUserAttribute()
            : base()
        {
            mParentDocument = null;
            mUserAttributeKeys = new Dictionary<string, string>();
            mManageUserAttributeKeys = new ManageVariously();
            // This runs outside any token, so the setter only caches the version and picks the
            // list name; nothing is written to a document.
            _UserAttributeVersion = USE_UNICODE ? 1 : 0;
            mUserAttributeObjectName = "";
        }
        
        /// <summary>
        /// 初期化済みコンストラクタ
        /// </summary>
        /// <param name="document">ＤｏｃｕＷｏｒｋｓドキュメント クラスのオブジェクト</param>
        /// <param name="userAttributeObjectName">ユーザーアトリビュート アイテム名</param>
        protected void Initialize(DocuWorksDocument document, string userAttributeObjectName)
        {
            // Must run before the object is used: until it does, the key dictionary is empty and
            // no document is bound. With a null document nothing is loaded.
            mParentDocument = document;
            mUserAttributeObjectName = userAttributeObjectName;

            if (mParentDocument != null)
            {
                // The conversion block below is reachable only when USE_UNICODE is true.
                if (USE_UNICODE)
                {
                    int version   = -1;
                    string values = "";
                    try
                    {
                        // Reading the version inside a token makes the getter query the stored
                        // record; -1 means that no parseable non-negative version exists yet.
                        using (mManageUserAttributeKeys.StartManaging())
                        {
                            version = _UserAttributeVersion;
                        }
                    }
                    catch (Exception e)
                    {
                        throw new DocuWorksException(string.Format("{0}ユーザーアトリビュートバージョン取得に失敗しました。 {1}", mUserAttributeObjectName, e));
                    }
                    try
                    {
                        // A stored version of 0 or more is left alone; only documents with no
                        // version record are examined.
                        if (0 > version)
                        {
                            // A version 0 key list means the document holds attributes in the raw
                            // format, which may need converting.
                            if (GetUserAttribute(USER_ATTRIBUTE_KEYS_VERSION_0, ref values) == 0)
                            {
                                if (DocuWorks.Debug)
                                {
                                    DocuWorks.DebugWriteLine("{0}ユーザーアトリビュート格納フォーマット変換を試みる", mUserAttributeObjectName);
                                    DocuWorks.DebugWriteLine("  古いキーリスト: [{0}]", values);
                                    DocuWorks.DebugWriteLine("");
                                }

                                Dictionary<string, string> oldKeyAndValues = new Dictionary<string, string>();
                                bool compatible = true;
                                // The split array is built once, so reusing values for each
                                // attribute's content does not disturb the loop; keys whose read
                                // fails are left out of the conversion.
                                foreach (string key in values.Split('\t'))
                                {
                                    if (GetUserAttribute(key, ref values) == 0)
                                    {
                                        try
                                        {
                                            // A key can convert only if its Base64 form fits the
                                            // 255-character limit checked by this call.
                                            ToBase64ValidateUserAttributeName(key);
                                        }
                                        catch
                                        {
                                            // One overlong key keeps the whole document at version
                                            // 0, because that key could not be stored under
                                            // version 1.
                                            compatible = false;
                                            break;
                                        }

                                        oldKeyAndValues[key] = values;
                                    }
                                }

                                if (DocuWorks.Debug)
                                {
                                    DocuWorks.DebugWriteLine("{0}ユーザーアトリビュート格納フォーマット変換可能: {1}", mUserAttributeObjectName, compatible);
                                    DocuWorks.DebugWriteLine("");
                                }

                                if (compatible)
                                {
                                    if (0 < oldKeyAndValues.Count)
                                    {
                                        foreach (KeyValuePair<string, string> item in oldKeyAndValues)
                                        {
                                            // Raw names are deleted while the version is still
                                            // unset, because once the version becomes 1 the
                                            // indexer would address Base64 names instead.
                                            SetUserAttribute(item.Key, null);
                                        }
                                    }
                                    SetUserAttribute(USER_ATTRIBUTE_KEYS_VERSION_0, null);

                                    using (mManageUserAttributeKeys.StartManaging())
                                    {
                                        // Stored inside the token, so a later Initialize reads 1
                                        // and skips this block.
                                        _UserAttributeVersion = 1;
                                    }

                                    if (0 < oldKeyAndValues.Count)
                                    {
                                        foreach (KeyValuePair<string, string> item in oldKeyAndValues)
                                        {
                                            // These writes run outside any token, so each value
                                            // goes under its Base64 name and is appended to the
                                            // new version 1 key list.
                                            this[item.Key] = item.Value;
                                        }
                                    }
                                }
                                else
                                {
                                    using (mManageUserAttributeKeys.StartManaging())
                                    {
                                        // Stores 0 so that the next Initialize finds a version and
                                        // does not retry the conversion.
                                        _UserAttributeVersion = 0;
                                    }
                                }
                            }
                            else
                            {
                                using (mManageUserAttributeKeys.StartManaging())
                                {
                                    // With no old data present, a fresh document is marked version
                                    // 1 from the start.
                                    _UserAttributeVersion = 1;
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        throw new DocuWorksException(string.Format("{0}ユーザーアトリビュート格納フォーマット変換に失敗しました。 {1}", mUserAttributeObjectName, e));
                    }
                }

                if (DocuWorks.Debug)
                {
                    DocuWorks.DebugWriteLine("ユーザーアトリビュートバージョン: {0}", mUserAttributeVersion);
                    DocuWorks.DebugWriteLine("ユーザーアトリビュートキー: {0}", mUserAttributeKey);
                    DocuWorks.DebugWriteLine("");
                }

                // Loads the stored key list into the dictionary; the dictionary values are only
                // placeholders.
                foreach (string key in _Keys)
                {
                    mUserAttributeKeys[key] = "";
                }
            }
        }

        /// <summary>
        /// ドキュメントハンドルの状態を確認する。
        /// </summary>
        /// <param name="stackCount">
        /// 呼び出し元メソッドまでのスタック段数。
        ///   初期値は 0。
        /// </param>
        protected void ValidateDocumentHandle(int stackCount = 0)
        {
            // Forwards with the bound document, which may be null before Initialize.
            ValidateDocumentHandle(mParentDocument, stackCount);
        }
        protected XDW_DOCUMENT_HANDLE _DocumentHandle
        {
            get
            {
                // Falls back to a default-constructed handle when no document is bound.
                return mParentDocument?.Handle ?? new XDW_DOCUMENT_HANDLE();
            }
        }

        /// <summary>
        /// キーの総数
        /// </summary>
        public int Count
        {
            get
            {
                // Counts keys in the in-memory list without querying the document.
                return mUserAttributeKeys.Count;
            }
        }

        /// <summary>
        /// ユーザーアトリビュートの値を全て削除する。
        /// </summary>
        public void Clear()
        {
            // ToArray takes a snapshot because Remove deletes from the dictionary being iterated;
            // each Remove also rewrites the stored key list, and the last one deletes the list.
            foreach (string key in mUserAttributeKeys.Keys.ToArray())
            {
                Remove(key);
            }
        }

        /// <summary>
        /// IEnumerable.
        /// </summary>

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            // Each value is read from the document as it is yielded; adding a new key through the
            // indexer during enumeration changes the dictionary and makes the Dictionary
            // enumerator throw.
            foreach (string key in mUserAttributeKeys.Keys)
            {
                yield return new KeyValuePair<string, string>(key, this[key]);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Dictionary.Keys
        /// </summary>
        public Dictionary<string, string>.KeyCollection Keys
        {
            get
            {
                return mUserAttributeKeys.Keys;
            }
        }

        /// <summary>
        /// Dictionary.Values
        /// </summary>
        public Dictionary<string, string>.ValueCollection Values
        {
            get
            {
                // Builds a separate dictionary so the returned collection is a snapshot of current
                // values in key order; every attribute is read once, and later changes do not show
                // in it.
                Dictionary<string, string> values = new Dictionary<string, string>();
                foreach (KeyValuePair<string, string> keyAndValue in this)
                {
                    values[keyAndValue.Key] = keyAndValue.Value;
                }
                return values.Values;
            }
        }
        /// <summary>
        /// Dictionary.ContainsKey()
        /// </summary>
        /// <param name="key">キー</param>
        /// <returns></returns>
        public bool ContainsKey(string key)
        {
            // Checks only the in-memory key list.
            return mUserAttributeKeys.ContainsKey(key);
        }

        /// <summary>
        /// Dictionary.Item[]
        /// </summary>
        /// <param name="attributeName"></param>
        /// <returns></returns>
        public string this[string attributeName]
        {
            get
            {
                ValidateDocumentHandle();
                ValidateAttributeName(attributeName, mUserAttributeObjectName + "ユーザー");

                string key = "";
                if (0 < mUserAttributeVersion)
                {
                    // ユーザーアトリビュート名(キー)をUnicode・Base64文字列に変換して使用する。
                    key = ToBase64ValidateUserAttributeName(attributeName, mUserAttributeObjectName);
                }

                // Outside a token, user names are validated, and a key that is not listed returns
                // an empty string without calling the API; inside a token, internal names such as
                // the key list are read directly.
                if (!mManageUserAttributeKeys.IsManaging)
                {
                    ValidateUserAttributeName(attributeName, mUserAttributeObjectName);

                    if (!mUserAttributeKeys.ContainsKey(attributeName))
                    {
                        return "";
                    }
                }

                if (DocuWorks.Debug && (0 < mUserAttributeVersion))
                {
                    DocuWorks.DebugWriteLine("{0}ユーザーアトリビュート[].get", mUserAttributeObjectName);
                    DocuWorks.DebugWriteLine("  attributeName:  [{0}] => [{1}]", attributeName, key);
                }

                string value = "";
                string base64Value = "";
                // Version 1 reads the Base64 name and gets Base64 text back; version 0 reads the
                // raw name. Any non-zero status becomes a DocuWorksException that names the key as
                // given.
                int ret = (0 < mUserAttributeVersion) ? GetUserAttribute(key, ref base64Value) : GetUserAttribute(attributeName, ref value);
                if (ret != 0)
                {
                    throw new DocuWorksException(ret, mUserAttributeObjectName + "ユーザーアトリビュートの取得に失敗しました。指定されたキー [" + attributeName + "]");
                }

                // Decoding reverses ToBase64: Base64 text becomes bytes, and the bytes become a
                // UTF-16 string.
                if (0 < mUserAttributeVersion)
                {
                    // ユーザーアトリビュート値(値)をUnicode・Base64文字列からUnicode文字列に変換する。
                    value = FromBase64(base64Value);

                    if (DocuWorks.Debug)
                    {
                        DocuWorks.DebugWriteLine("  attributeValue: [{0}] => [{1}]", value, base64Value);
                        DocuWorks.DebugWriteLine("");
                    }
                }

                return value;
            }
            set
            {
                ValidateDocumentHandle();
                ValidateAttributeName(attributeName, mUserAttributeObjectName + "ユーザー");

                // What is encoded and stored is the result of
                // DeletingControlCodesAndAdjustingLineFeedCodes rather than the raw assigned text,
                // so reading it back can differ from what was set.
                string attributeValue = DocuWorksLib.DeletingControlCodesAndAdjustingLineFeedCodes(value);

                string key = "";
                string base64Value = "";
                // Name and value are both encoded in version 1; a name over the 255-character
                // limit throws here, before anything is written.
                if (0 < mUserAttributeVersion)
                {
                    // ユーザーアトリビュート名(キー)をUnicode・Base64文字列に変換して使用する。
                    key = ToBase64ValidateUserAttributeName(attributeName, mUserAttributeObjectName);
                    // ユーザーアトリビュート値(値)をUnicode・Base64文字列に変換して使用する。
                    base64Value = ToBase64(attributeValue);
                }

                if(!mManageUserAttributeKeys.IsManaging)
                {
                    ValidateUserAttributeName(attributeName, mUserAttributeObjectName);
                }

                if (DocuWorks.Debug && (0 < mUserAttributeVersion))
                {
                    DocuWorks.DebugWriteLine("{0}ユーザーアトリビュート[].set", mUserAttributeObjectName);
                    DocuWorks.DebugWriteLine("  attributeName:  [{0}] => [{1}]", attributeName, key);
                    DocuWorks.DebugWriteLine("  attributeValue: [{0}] => [{1}]", attributeValue, base64Value);
                    DocuWorks.DebugWriteLine("");
                }

                // The attribute is written before the key list, so a failed write throws and
                // leaves the list unchanged.
                int ret = (0 < mUserAttributeVersion) ? SetUserAttribute(key, base64Value) : SetUserAttribute(attributeName, attributeValue);
                if (ret != 0)
                {
                    throw new DocuWorksException(ret, mUserAttributeObjectName + "ユーザーアトリビュートの設定に失敗しました。指定されたキー [" + attributeName + "]");
                }

                // Only a new user key changes the stored list: the key is appended and the whole
                // list is rewritten. Inside a token, writes such as the key list itself do not
                // come back here.
                if (!mManageUserAttributeKeys.IsManaging)
                {
                    if (!mUserAttributeKeys.ContainsKey(attributeName))
                    {
                        mUserAttributeKeys[attributeName] = "";
                        _Keys = mUserAttributeKeys.Keys;
                    }
                }
            }
        }
        /// <summary>
        /// Dictionary.Remove()
        /// </summary>
        /// <param name="attributeName">キー</param>
        public void Remove(string attributeName)
        {
            ValidateDocumentHandle();
            ValidateAttributeName(attributeName, mUserAttributeObjectName + "ユーザー");

            string key = "";
            if (0 < mUserAttributeVersion)
            {
                // ユーザーアトリビュート名(キー)をUnicode・Base64文字列に変換して使用する。
                key = ToBase64ValidateUserAttributeName(attributeName, mUserAttributeObjectName);
            }

            // Outside a token, removing a key that is not listed does nothing and makes no API
            // call.
            if (!mManageUserAttributeKeys.IsManaging)
            {
                ValidateUserAttributeName(attributeName, mUserAttributeObjectName);

                if (!mUserAttributeKeys.ContainsKey(attributeName))
                {
                    return;
                }
            }

            if (DocuWorks.Debug && (0 < mUserAttributeVersion))
            {
                DocuWorks.DebugWriteLine("{0}ユーザーアトリビュート[].remove", mUserAttributeObjectName);
                DocuWorks.DebugWriteLine("  attributeName:  [{0}] => [{1}]", attributeName, key);
                DocuWorks.DebugWriteLine("");
            }

            // Writing null is how this class deletes an attribute, both here and for internal
            // records.
            int ret = (0 < mUserAttributeVersion) ? SetUserAttribute(key, null) : SetUserAttribute(attributeName, null);
            if (ret != 0)
            {
                throw new DocuWorksException(ret, mUserAttributeObjectName + "ユーザーアトリビュートの削除に失敗しました。指定された値 [" + attributeName + "]");
            }

            // Once the attribute is gone, the key is dropped and the list rewritten; an empty list
            // is deleted by the _Keys setter.
            if (!mManageUserAttributeKeys.IsManaging)
            {
                mUserAttributeKeys.Remove(attributeName);
                _Keys = mUserAttributeKeys.Keys;

                // With USE_UNICODE, removing the last key also deletes the list through a token,
                // and on a version 0 document it upgrades to version 1 because no raw-format data
                // is left.
                if (USE_UNICODE && (mUserAttributeKeys.Count == 0))
                {
                    using (mManageUserAttributeKeys.StartManaging())
                    {
                        Remove(mUserAttributeKey);

                        if (mUserAttributeVersion < 1)
                        {
                            _UserAttributeVersion = 1;

                            if (DocuWorks.Debug)
                            {
                                DocuWorks.DebugWriteLine("{0}ユーザーアトリビュート.Remove() 要素数 0", mUserAttributeObjectName);
                                DocuWorks.DebugWriteLine("  ユーザーアトリビュートバージョンが 0 だったが、全ての要素を削除したので、ユーザーアトリビュートバージョンを 1 に設定");
                                DocuWorks.DebugWriteLine("  ※ 以降、UnicodeバイトデータのBase64文字列を使用する。");
                                DocuWorks.DebugWriteLine("");
                                DocuWorks.DebugWriteLine("  ユーザーアトリビュートバージョン: {0}", mUserAttributeVersion);
                                DocuWorks.DebugWriteLine("  ユーザーアトリビュートキー: {0}", mUserAttributeKey);
                                DocuWorks.DebugWriteLine("");
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Private properties and methods.

        /// <summary>
        /// キーのリスト
        /// </summary>
        private IEnumerable<string> _Keys
        {
            get
            {
                string value = "";

                // The getter is an iterator, so this token and the read happen only when
                // enumeration starts, not when _Keys is evaluated.
                using (mManageUserAttributeKeys.StartManaging())
                {
                    try
                    {
                        // A failed read is swallowed and leaves value empty, so a missing list
                        // reads as an empty set of keys.
                        value = this[mUserAttributeKey];
                    }
                    catch
                    {
                    }
                }

                string[] keys = value.Split('\t');
                // Split returns at least one element, so an empty stored string shows up as a
                // single empty entry and yields nothing.
                if ((keys.Length == 0) || ((keys.Length == 1) && string.IsNullOrEmpty(keys[0])))
                {
                    yield break;
                }

                foreach (string key in keys)
                {
                    // Empty pieces from doubled or trailing tabs are skipped; for example, a, tab,
                    // tab, b, tab yields just a and b.
                    if (string.IsNullOrEmpty(key))
                    {
                        continue;
                    }

                    yield return key;
                }
            }
            set
            {
                // Joining with tabs round-trips because ValidateUserAttributeName rejects tabs in
                // user keys, so the list splits back into the same names.
                string keys = string.Join("\t", value);
                // Writing an empty key list clears every attribute and deletes the stored list
                // rather than storing an empty string. Remove normally assigns the live Keys
                // collection here, so the caller's set must not change during the join.
                if (string.IsNullOrEmpty(keys))
                {
                    Clear();
                    SetUserAttribute(mUserAttributeKey, null);
                }
                else
                {
                    // Inside a token, the indexer writes the list under its internal name without
                    // validation and without trying to update the list again.
                    using (mManageUserAttributeKeys.StartManaging())
                    {
                        this[mUserAttributeKey] = keys;
                    }
                }
            }
        }

        /// <summary>
        /// バージョン
        /// </summary>
        private int _UserAttributeVersion
        {
            get
            {
                // Outside a token, the cached field is returned with no API call; inside one, the
                // stored record is read again.
                if (mManageUserAttributeKeys.IsManaging)
                {
                    // Reset first, so a missing, unparseable or negative record yields -1 while
                    // mUserAttributeKey keeps its earlier value; a stored "1" gives 1 and the
                    // tab-wrapped list name.
                    mUserAttributeVersion = -1;
                    
                    string version = "";
                    int ver;
                    if ((GetUserAttribute(USER_ATTRIBUTE_VERSION, ref version) == 0) && int.TryParse(version, out ver))
                    {
                        if (0 <= ver)
                        {
                            mUserAttributeVersion = ver;
                            mUserAttributeKey = (0 < mUserAttributeVersion) ? USER_ATTRIBUTE_KEYS : USER_ATTRIBUTE_KEYS_VERSION_0;
                        }
                    }
                }
                return mUserAttributeVersion;
            }
            set
            {
                mUserAttributeVersion = value;

                // Only stored inside a token, so the constructor's assignment stays in memory.
                if (mManageUserAttributeKeys.IsManaging)
                {
                    SetUserAttribute(USER_ATTRIBUTE_VERSION, mUserAttributeVersion.ToString());
                }

                // Any value above 0 selects the tab-wrapped list name, and 0 or a negative value
                // selects the version 0 name.
                mUserAttributeKey = (0 < mUserAttributeVersion) ? USER_ATTRIBUTE_KEYS : USER_ATTRIBUTE_KEYS_VERSION_0;
            }
        }


        /// <summary>
        /// ユーザーアトリビュート名（ユーザーアトリビュート値取得API引数用キー）の妥当性確認
        /// </summary>
        /// <param name="attributeName">指定されたキー</param>
        /// <param name="userAttributeType">ユーザーアトリビュートの種別（エラーメッセージ用）。</param>
        /// <param name="stackCount">
        /// 呼び出し元メソッドまでのスタック段数。
        ///   初期値は 0。
        /// </param>
        private void ValidateUserAttributeName(string attributeName, string userAttributeType = "", int stackCount = 0)
        {
            // Null or empty names are rejected, with the kind prefix in the message.
            if (string.IsNullOrEmpty(attributeName))
            {
                throw new DocuWorksException(new DocuWorksException.StackInfo(stackCount + 1) ,"空文字列を"+ userAttributeType +"アトリビュートのキーに使用する事はできません。指定されたキー [" + attributeName + "]");
            }
            // Tabs would break the tab-separated key list, and the version 0 list name is
            // reserved; the tab-wrapped internal names are already caught by the tab test.
            if (-1 != attributeName.IndexOf('\t') || attributeName == USER_ATTRIBUTE_KEYS_VERSION_0)
            {
                throw new DocuWorksException(new DocuWorksException.StackInfo(stackCount + 1), userAttributeType + "ユーザーアトリビュート名に使用できません。指定された値 [" + attributeName + "]");
            }
        }

        /// <summary>
        /// Derived classes map these to the document API; a return of 0 means success, and this
        /// class passes a null value to SetUserAttribute to delete.
        /// </summary>
        protected abstract int GetUserAttribute(string attributeName, ref string attributeValue);
        protected abstract int SetUserAttribute(string attributeName, string attributeValue);

        /// <summary>
        /// 文字列を Base64 文字列に変換する。
        /// </summary>
        /// <param name="value">変換元の文字列</param>
        /// <returns>変換した Base64 文字列</returns>
        private static string ToBase64(string value)
        {
            // UTF-16 bytes, then Base64; a 3-character string gives 6 bytes and 8 Base64
            // characters.
            return Convert.ToBase64String(mUserAttributeEncoding.GetBytes(value));
        }

        /// <summary>
        /// 文字列を Base64 文字列に変換する。
        ///  「作成アプリケーション固有ユーザーアトリビュート」を変換する場合は、ユーザーアトリビュートの妥当性確認が不要のため、
        ///  文字列を Base64 文字列に変換する ToBase64() を使用すると、アトリビュート名が256文字を超えた場合、エラーは発生しない。
        /// </summary>
        /// <param name="attributeName">ユーザーアトリビュートのアトリビュート名</param>
        /// <param name="attributeType">ユーザーアトリビュートの種別（"" => 一般的なユーザーアトリビュート、"作成アプリケーション固有" => 作成アプリケーション固有ユーザーアトリビュート）。</param>
        /// <returns>変換した Base64 文字列</returns>
        private static string ToBase64ValidateUserAttributeName(string attributeName, string attributeType = "")
        {
            string keyOrValue = ToBase64(attributeName);
            // The limit applies to the encoded text: n characters below U+10000 give 2n bytes and
            // 4 × ceil(2n/3) characters, so 94 characters give 252 and pass, while 95 give 256 and
            // throw.
            if (255 < keyOrValue.Length)
            {
                throw new DocuWorksException(new DocuWorksException.StackInfo(1), attributeType + "ユーザーアトリビュートのキーが長過ぎます。指定された値 [" + attributeName + "]");
            }

            return keyOrValue;
        }

        /// <summary>
        /// Base64 文字列を文字列に変換する。
        /// </summary>
        /// <param name="value">Base64 文字列</param>
        /// <returns>文字列</returns>
        private static string FromBase64(string value)
        {
            // Convert throws FormatException if the stored text is not valid Base64, and the
            // indexer does not catch it.
            return mUserAttributeEncoding.GetString(Convert.FromBase64String(value));
        }

        /// <summary>
        /// 管理 collection の抽象化
        /// </summary>
        protected class ManageVariously
        {
            /// <summary>
            /// A single-element array, so every Token shares the same counter cell with this
            /// instance by reference.
            /// </summary>
            private readonly int[] mCounter;

            public ManageVariously()
            {
                mCounter = new int[1];
            }

            public bool IsManaging
            {
                get
                {
                    // True while at least one token is undisposed; nested tokens raise the count,
                    // and all of them must be disposed before management ends.
                    return (0 < mCounter[0]);
                }
            }

            public Token StartManaging()
            {
                // Each call raises the count; callers wrap it in using so the count drops again
                // even when the body throws.
                return new Token(mCounter);
            }

            public class Token : IDisposable
            {
                readonly int[] mCounter;
                private readonly object thisForLock = new object();

                public Token(int[] counter)
                {
                    mCounter = counter;
                    // The increment is not under a lock; the lock in Dispose belongs to one token
                    // and only stops that token from decrementing twice.
                    mCounter[0]++;
                }

                #region IDisposable Support
                private bool disposed = false; // To detect redundant calls
                // This code added to correctly implement the disposable pattern.
                public void Dispose()
                {
                    lock (thisForLock)
                    {
                        // Repeated Dispose calls return here, so each token decrements at most
                        // once.
                        if (disposed)
                        {
                            return;
                        }
                        Dispose(true);
                        // After an explicit dispose the finalizer is suppressed, so it cannot
                        // decrement again.
                        GC.SuppressFinalize(this);
                        disposed = true;
                    }
                }

                protected virtual void Dispose(bool disposing)
                {
                    // Keeps the count from going below zero.
                    if (0 < mCounter[0])
                    {
                        mCounter[0]--;
                    }
                } 
                #endregion

                /// <summary>
                /// A token that is never disposed still lowers the count when it is finalized, at
                /// an unpredictable later time.
                /// </summary>
                ~Token() { Dispose(false); }
            }
        }
        #endregion
    }
    #endregion
}
