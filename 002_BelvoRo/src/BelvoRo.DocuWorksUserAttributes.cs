/*
 * Exposes a document's or page's user attributes as a string-to-string dictionary, backed by the
 * virtual GetUserAttribute and SetUserAttribute calls, which return 0 on success. A subclass calls
 * Initialize, which loads the stored key list into the mUserAttributeKeys cache; the cache answers
 * Count, Keys and ContainsKey, while each value read or write goes to the document. The key list
 * is itself a tab-joined user attribute, and internal reads and writes happen inside a
 * StartManaging scope, where the indexer and Remove skip name validation and leave the cache
 * alone. With version 1 names and values are stored as Base64 of their UTF-16 bytes; with version
 * 0 they are stored as given.
 */
using System;
using System.Collections;
using System.Collections.Generic;

///////////////////////////////////////////////////////////////////////////////

namespace BelvoRo
{
	abstract public partial class DocuWorksUserAttributeBase:
		DocuWorksBase,
		IEnumerable<KeyValuePair<string, string>>
	{
		// 
		// DocuWorks 9.2 で導入されたユーザーアトリビュートのUnicode対応
		// 使用する場合は、有効にしてください
		// 

		static private readonly bool USE_UNICODE = false;

		/// <summary>
		/// Internal entry names; tab-wrapped ones cannot clash with user names, because
		/// ValidateUserAttributeName rejects any name with a tab, and it rejects "__keys__" by
		/// name.
		/// </summary>
		static private readonly string USER_ATTRIBUTE_VERSION = "\t" + "_ver_" + "\t";
		static private readonly string USER_ATTRIBUTE_KEYS = "\t" + "_keys_" + "\t";
		static private readonly string USER_ATTRIBUTE_KEYS_VERSION_0 = "__keys__";


		/// <summary>
		/// Stays null until Initialize, and then _DocumentHandle yields a default handle.
		/// </summary>
		private DocuWorksDocument mParentDocument = null;
		/// <summary>
		/// Used as a set of attribute names: the values are always "", and the real values stay in
		/// the document.
		/// </summary>
		private Dictionary<string, string> mUserAttributeKeys = new Dictionary<string, string>();
		private ManageVariously mManageUserAttributeKeys = new ManageVariously();

		/// <summary>
		/// Negative after a failed version read, 0 for plain storage, and above 0 for Base64
		/// storage.
		/// </summary>
		private int mUserAttributeVersion;
		/// <summary>
		/// Name of the entry holding the key list, chosen by the version: "__keys__" for 0, and the
		/// tab-wrapped "_keys_" otherwise.
		/// </summary>
		private string mUserAttributeKey;
		private string mUserAttributeObjectName = "";

		public DocuWorksUserAttributeBase()
		{
			// Unless a managing scope is open, the setter writes nothing and only fixes the
			// version and key-list name; with USE_UNICODE false this gives 0 and "__keys__".
			_UserAttributeVersion = (USE_UNICODE ? 1 : 0);
		}

		protected void Initialize(DocuWorksDocument document, string userAttributeObjectName)
		{
			mParentDocument = document;
			mUserAttributeObjectName = userAttributeObjectName;
			if (null != mParentDocument) {
				if (USE_UNICODE) {
					int userAttributeVersion = -1;
					string userAttributeValue = "";
					// 
					// ユーザーアトリビュートバージョンを取得する
					try {
						// Reading the version inside the scope makes the getter query the
						// document; a missing or unparsable entry yields -1.
						using (mManageUserAttributeKeys.StartManaging()) {
							userAttributeVersion = _UserAttributeVersion;
						}
					} catch (Exception e) {
						throw new DocuWorksException
							("{0}ユーザーアトリビュートバージョン取得に失敗しました。 {1}",
							 mUserAttributeObjectName,
							 e.ToString());
					}

					try {
						// Only a document with no readable version entry is converted; one that
						// already has a version keeps it.
						if (0 > userAttributeVersion) {
							if (0 == GetUserAttribute(USER_ATTRIBUTE_KEYS_VERSION_0, ref userAttributeValue)) {
								if (DocuWorks.Debug) {
									DocuWorks.DebugWriteLine("{0}ユーザーアトリビュート格納フォーマット変換を試みる", mUserAttributeObjectName);
									DocuWorks.DebugWriteLine("  古いキーリスト: [{0}]", userAttributeValue);
									DocuWorks.DebugWriteLine("");
								}

								Dictionary<string, string> tempUserAttributes = new Dictionary<string, string>();

								bool tempCanConvert = true;
								foreach (var val in userAttributeValue.Split('\t')) {
									// userAttributeValue is reused for each value, which is
									// harmless because the key list was already split once.
									if (0 == GetUserAttribute(val, ref userAttributeValue)) {
										try {
											// Throws when the Base64 key would exceed 255
											// characters, so one over-long old name stops the
											// whole conversion.
											ToBase64ValidateUserAttributeName(val);
										} catch {
											// 
											// DocuWorks 9.2 バージョンアップ前に格納した
											// 古いユーザーアトリビュートのキー 名が
											// 新しいルールに合致しなかった場合
											// 

											tempCanConvert = false;

											break;
										}

										tempUserAttributes[val] = userAttributeValue;
									}
								}

								if (DocuWorks.Debug) {
									DocuWorks.DebugWriteLine("{0}ユーザーアトリビュート格納フォーマット変換可能: {1}",
															 mUserAttributeObjectName, tempCanConvert);
									DocuWorks.DebugWriteLine("");
								}

								if (tempCanConvert) {
									// 変換前のデータを削除する

									if (0 < tempUserAttributes.Count) {
										foreach (var val in tempUserAttributes) {
											// Old entries must be deleted while the version is
											// still 0, because after the switch the indexer and
											// Remove would address the Base64 names.
											SetUserAttribute(val.Key, null);
										}
									}

									SetUserAttribute(USER_ATTRIBUTE_KEYS_VERSION_0, null);

									// ユーザーアトリビュートバージョンを設定

									using (mManageUserAttributeKeys.StartManaging()) {
										// Written in a managing scope so the version entry is
										// stored in the document.
										_UserAttributeVersion = 1;
									}

									// 新規のフォーマットでデータを格納する

									if (0 < tempUserAttributes.Count) {
										foreach (var val in tempUserAttributes) {
											// The version is now 1, so the indexer stores Base64
											// name and value, adds the name to the cache and
											// rewrites the key list under the new key-list name.
											this[(val.Key)] = val.Value;
										}
									}
								} else {
									// 変換できなかった場合は、
									// 新規のフォーマットでは格納しない

									using (mManageUserAttributeKeys.StartManaging()) {
										// Recording 0 keeps later lookups on the plain names and
										// the "__keys__" list.
										_UserAttributeVersion = 0;
									}
								}
							} else {
								// Unicodeバイトデータを使うフォーマットに設定する

								using (mManageUserAttributeKeys.StartManaging()) {
									// No old key list means nothing to convert, so the document
									// starts directly in Base64 form.
									_UserAttributeVersion = 1;
								}
							}
						}
					} catch (Exception e) {
						throw new DocuWorksException
							("{0}ユーザーアトリビュート格納フォーマット変換に失敗しました。 {1}",
							 mUserAttributeObjectName,
							 e.ToString());
					}
				}

				if (DocuWorks.Debug) {
					DocuWorks.DebugWriteLine("ユーザーアトリビュートバージョン: {0}", mUserAttributeVersion);
					DocuWorks.DebugWriteLine("ユーザーアトリビュートキー: {0}", mUserAttributeKey);
					DocuWorks.DebugWriteLine("");
				}

				{
					// Fills the cache from the stored list; when the list can't be read, _Keys
					// yields nothing and the cache stays empty.
					foreach (var key in _Keys) {
						mUserAttributeKeys[key] = "";
					}
				}
			}
		}

		protected void ValidateDocumentHandle(int stackCount = 0)
		{
			ValidateDocumentHandle(mParentDocument, stackCount);
		}

		protected DocuWorksAPI.XDW_DOCUMENT_HANDLE _DocumentHandle {
			get {
				return (null != mParentDocument
						? mParentDocument.Handle
						: new DocuWorksAPI.XDW_DOCUMENT_HANDLE());
			}
		}


		#region IEnumerable<KeyValuePair<string, string>>

		public int Count
		{
			get {
				return mUserAttributeKeys.Count;
			}
		}

		public void Clear()
		{
			// Copies the names first, since Remove deletes from the dictionary being enumerated.
			foreach (var key in new List<string>(mUserAttributeKeys.Keys)) {
				Remove(key);
			}
		}

		/// <summary>
		/// 指定された attribuiteName を含む場合に true を返す
		/// </summary>
		/// <param name="key">
		/// ユーザーアトリビュート名
		/// </param>
		/// <returns>
		/// 指定された attribuiteName を含む場合に true を返す
		/// </returns>
		public bool ContainsKey(string key)
		{
			return mUserAttributeKeys.ContainsKey(key);
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			foreach (var key in mUserAttributeKeys.Keys) {
				// Each item reads its value from the document through the indexer, so enumeration
				// can throw on a failed read.
				yield return new KeyValuePair<string, string>(key, this[key]);
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion

		#region Dictionary<string, string>

		public Dictionary<string, string>.KeyCollection Keys {
			get {
				return mUserAttributeKeys.Keys;
			}
		}

		public Dictionary<string, string>.ValueCollection Values {
			get {
				// Builds a separate dictionary, so the returned values are a snapshot that later
				// writes do not change.
				Dictionary<string, string> tempDictionary = new Dictionary<string, string>();
				foreach (var item in this) {
					tempDictionary[item.Key] = item.Value;
				}

				return tempDictionary.Values;
			}
		}

		public void Remove(string attributeName)
		{
			ValidateDocumentHandle();
			ValidateAttributeName(attributeName, string.Format("{0}ユーザー", mUserAttributeObjectName));
			string attributeKey = "";
			// With version 1 the stored entry name is the Base64 form, so the length check also
			// runs here.
			if (0 < mUserAttributeVersion) {
				attributeKey = ToBase64ValidateUserAttributeName(attributeName, mUserAttributeObjectName);
			}

			// Outside a managing scope, removing an unknown name is a silent no-op; internal
			// removals skip this so they can delete the tab-wrapped key-list entry.
			if (!mManageUserAttributeKeys.IsManaging) {
				ValidateUserAttributeName(attributeName, mUserAttributeObjectName);
				if (!mUserAttributeKeys.ContainsKey(attributeName)) {
					return;
				}
			}

			if (DocuWorks.Debug && 0 < mUserAttributeVersion) {
				DocuWorks.DebugWriteLine("{0}ユーザーアトリビュート[].remove", mUserAttributeObjectName);
				DocuWorks.DebugWriteLine("  attributeName:  [{0}] => [{1}]", attributeName, attributeKey);
				DocuWorks.DebugWriteLine("");
			}

			// A null value passed to SetUserAttribute deletes the entry.
			int status = (0 < mUserAttributeVersion
						  ? SetUserAttribute(attributeKey, null)
						  : SetUserAttribute(attributeName, null));
			if (0 != status) {
				throw new DocuWorksException
					(status, "{0}ユーザーアトリビュートの削除に失敗しました。指定された値 [{1}]",
					 mUserAttributeObjectName, attributeName);
			}

			if (!mManageUserAttributeKeys.IsManaging) {
				mUserAttributeKeys.Remove(attributeName);
				// Rewrites the stored key list; when it becomes empty the _Keys setter deletes the
				// list entry instead.
				_Keys = mUserAttributeKeys.Keys;

				if (USE_UNICODE && 0 == mUserAttributeKeys.Count) {
					// 全ての要素を削除したら
					// ユーザーアトリビュートバージョンを 1 に設定しなおす
					using (mManageUserAttributeKeys.StartManaging()) {
						// Deletes the key-list entry; validation is skipped inside the scope, so
						// its tab-wrapped name is accepted.
						Remove(mUserAttributeKey);

						if (mUserAttributeVersion < 1) {
							// Once nothing is stored under the old format, the document can switch
							// to Base64 storage with no conversion.
							_UserAttributeVersion = 1;

							if (DocuWorks.Debug) {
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

		public string this[string attributeName] {
			get {
				ValidateDocumentHandle();
				ValidateAttributeName(attributeName, string.Format("{0}ユーザー", mUserAttributeObjectName));
				string attributeKey = "";
				if (0 < mUserAttributeVersion) {
					// ユーザーアトリビュートのキー を UnicodeバイトデータのBase64文字列に変換する
					attributeKey = ToBase64ValidateUserAttributeName(attributeName, mUserAttributeObjectName);
				}

				// Names missing from the cache read as "" without touching the document; internal
				// reads of the key list skip the check and the validation.
				if (!mManageUserAttributeKeys.IsManaging) {
					ValidateUserAttributeName(attributeName, mUserAttributeObjectName);
					if (!mUserAttributeKeys.ContainsKey(attributeName)) {
						return "";
					}
				}

				if (DocuWorks.Debug && 0 < mUserAttributeVersion) {
					DocuWorks.DebugWriteLine("{0}ユーザーアトリビュート[].get", mUserAttributeObjectName);
					DocuWorks.DebugWriteLine("  attributeName:  [{0}] => [{1}]", attributeName, attributeKey);
				}

				string attributeValue = "";
				string tempAttributeValue = "";

				int status = (0 < mUserAttributeVersion
							  ? GetUserAttribute(attributeKey, ref tempAttributeValue)
							  : GetUserAttribute(attributeName, ref attributeValue));
				if (0 != status) {
					throw new DocuWorksException
						(status, "{0}ユーザーアトリビュートの取得に失敗しました。指定されたキー [{1}]",
						 mUserAttributeObjectName, attributeName);
				}

				if (0 < mUserAttributeVersion) {
					// Convert.FromBase64String throws FormatException if the stored text is not
					// valid Base64.
					attributeValue = FromBase64(tempAttributeValue);
					if (DocuWorks.Debug) {
						DocuWorks.DebugWriteLine("  attributeValue: [{0}] => [{1}]", attributeValue, tempAttributeValue);
						DocuWorks.DebugWriteLine("");
					}
				}

				return attributeValue;
			}

			set {
				ValidateDocumentHandle();
				ValidateAttributeName(attributeName, string.Format("{0}ユーザー", mUserAttributeObjectName));
				string attributeValue = value;
				string attributeKey = "";
				string attributeValueTemp = "";
				if (0 < mUserAttributeVersion) {
					// ユーザーアトリビュートのキー を UnicodeバイトデータのBase64文字列に変換する
					attributeKey = ToBase64ValidateUserAttributeName(attributeName, mUserAttributeObjectName);
					// ユーザーアトリビュートの値 を UnicodeバイトデータのBase64文字列に変換する
					attributeValueTemp = ToBase64(attributeValue);
				}

				// Unlike the getter and Remove, a name not yet in the cache is allowed here; it is
				// added after a successful write.
				if (!mManageUserAttributeKeys.IsManaging) {
					ValidateUserAttributeName(attributeName, mUserAttributeObjectName); 
				}

				if (DocuWorks.Debug && 0 < mUserAttributeVersion) {
					DocuWorks.DebugWriteLine("{0}ユーザーアトリビュート[].set", mUserAttributeObjectName);
					DocuWorks.DebugWriteLine("  attributeName:  [{0}] => [{1}]", attributeName, attributeKey);
					DocuWorks.DebugWriteLine("  attributeValue: [{0}] => [{1}]", attributeValue, attributeValueTemp);
					DocuWorks.DebugWriteLine("");
				}

				// Example: with version 1, name "a" is stored under "YQA=", the Base64 of its
				// UTF-16 bytes 61 00.
				int status = (0 < mUserAttributeVersion
							  ? SetUserAttribute(attributeKey, attributeValueTemp)
							  : SetUserAttribute(attributeName, attributeValue));
				if (0 != status) {
					throw new DocuWorksException
						(status, "{0}ユーザーアトリビュートの設定に失敗しました。指定されたキー [{1}]",
						 mUserAttributeObjectName, attributeName);
				}

				if (!mManageUserAttributeKeys.IsManaging) {
					// Only a new name changes the cache and forces a rewrite of the key list;
					// overwriting an existing value does not.
					if (!mUserAttributeKeys.ContainsKey(attributeName)) {
						mUserAttributeKeys[attributeName] = "";
						_Keys = mUserAttributeKeys.Keys;
					}
				}
			}
		}
		#endregion

		private IEnumerable<string> _Keys {
			get {
				// ユーザーアトリビュートキーの読み取り

				string attributeValue = "";
				using (mManageUserAttributeKeys.StartManaging()) {
					try {
						// Any failure, including a missing list, is swallowed and leaves
						// attributeValue as "", which means no keys.
						attributeValue = this[mUserAttributeKey];
					} catch {
					}
				}

				// ユーザーアトリビュートから抽出したキーを列挙する

				var keys = attributeValue.Split('\t');
				// Splitting "" yields one empty element, which this test treats as an empty list.
				if (0 == keys.Length || (1 == keys.Length && string.IsNullOrEmpty(keys[0]))) {
					yield break;
				}

				foreach (var key in keys) {
					// Empty segments are skipped, so "a\t\tb" yields only "a" and "b".
					if (!string.IsNullOrEmpty(key)) {
						yield return key;
					}
				}
			}

			set {
				// Example: names "a" and "b" are stored as "a\tb"; no names give "", which deletes
				// the list rather than storing it.
				string temp = string.Join("\t", value);

				if (string.IsNullOrEmpty(temp)) {
					// クリア時はユーザーアトリビュートの削除
					Clear();

					// With Unicode enabled, Remove deletes the key-list entry itself.
					if (!USE_UNICODE) {
						using (mManageUserAttributeKeys.StartManaging()) {
							Remove(mUserAttributeKey);
						}
					}

				} else {
					// ユーザーアトリビュートキーの保存
					using (mManageUserAttributeKeys.StartManaging()) {
						this[mUserAttributeKey] = temp;
					}
				}
			}
		}

		private int _UserAttributeVersion {
			get {
				if (mManageUserAttributeKeys.IsManaging) {
					// Preset so that a missing entry, a non-numeric value or a negative number all
					// give -1 and leave mUserAttributeKey unchanged.
					mUserAttributeVersion = -1; // 数値取得に失敗したら

					string temp = "";
					int version;
					if (0 == GetUserAttribute(USER_ATTRIBUTE_VERSION, ref temp) &&
						int.TryParse(temp, out version) &&
						0 <= version) {
						// ユーザーアトリビュートバージョンを取得する

						mUserAttributeVersion = version;

						// ユーザーアトリビュートバージョンに基づきキーを設定する
						mUserAttributeKey = (0 < mUserAttributeVersion
											 ? USER_ATTRIBUTE_KEYS
											 : USER_ATTRIBUTE_KEYS_VERSION_0);
					}
				}
				// Outside a managing scope this returns the cached field without reading the
				// document.
				return mUserAttributeVersion;
			}

			set {
				mUserAttributeVersion = value;

				if (mManageUserAttributeKeys.IsManaging) {
					// The version is written to the document only inside a managing scope;
					// otherwise the change lives only in memory.
					SetUserAttribute(USER_ATTRIBUTE_VERSION, mUserAttributeVersion.ToString());
				}

				// ユーザーアトリビュートバージョンに基づきキーを設定する
				mUserAttributeKey = (0 < mUserAttributeVersion
									 ? USER_ATTRIBUTE_KEYS
									 : USER_ATTRIBUTE_KEYS_VERSION_0);
			}
		}

		/// <summary>
		/// 指定された名前が有効なユーザーアトリビュート名か否かを調べる
		/// </summary>
		/// <param name="attributeName">
		/// アトリビュート名
		/// </param>
		/// <param name="userAttributeType">
		/// DocumentのユーザーアトリビュートかPageのユーザーアトリビュートかを示す文字列
		/// </param>
		private void ValidateUserAttributeName(string attributeName, string userAttributeType = "", int stackCount = 0)
		{
			// empty か調べる
			if (string.IsNullOrEmpty(attributeName)) {
				// Empty names are rejected because the key list is tab-joined and an empty segment
				// would be dropped when read back.
				throw new DocuWorksException
					(new DocuWorksException.StackInfo(stackCount + 1),
					 "空文字列を{0}アトリビュートのキーに使用する事はできません。指定されたキー [{1}]",
					 userAttributeType, attributeName);
			}

			// ユーザーアトリビュートのキーに使われる文字列か調べる

			if (0 <= attributeName.IndexOf('\t') || attributeName == USER_ATTRIBUTE_KEYS_VERSION_0) {
				// A tab would split the name when the key list is read back, and "__keys__" is the
				// version-0 key-list entry.
				throw new DocuWorksException
					(new DocuWorksException.StackInfo(stackCount + 1),
					 "{0}ユーザーアトリビュート名に使用できません。指定された値 [{1}]",
					 userAttributeType, attributeName);
			}
		}

		/// <summary>
		/// The base returns success and leaves attributeValue unchanged, so without an override
		/// every read gives "".
		/// </summary>
		virtual protected int GetUserAttribute(string attributeName, ref string attributeValue)
		{
			return 0;
		}

		/// <summary>
		/// The base reports success without storing anything; a null attributeValue is how callers
		/// request deletion.
		/// </summary>
		virtual protected int SetUserAttribute(string attributeName, string attributeValue)
		{
			return 0;
		}

		// 
		// ユーザーアトリビュートのキーと値相互の変換をサポートする
		// 

		static private readonly System.Text.Encoding mUserAttributeEncoding = new System.Text.UnicodeEncoding();

		/// <summary>
		/// 引数による文字に対応する UnicodeバイトデータのBase64文字列 を返す
		/// </summary>
		static private string ToBase64(string value)
		{
			// Unicode文字列からunicodeバイト配列を取得
			return (Convert.ToBase64String(mUserAttributeEncoding.GetBytes(value)));
		}

		/// <summary>
		/// 引数によるアトリビュートが UnicodeバイトデータのBase64文字列 に対応できるかどうか
		/// </summary>
		static private string ToBase64ValidateUserAttributeName(string attributeName, string attributeType = "")
		{
			// UTF-16 takes 2 bytes per ordinary character and Base64 takes 4 characters per 3
			// bytes, so 94 characters give 252 and pass, while 95 give 256 and throw.
			string attributekey = ToBase64(attributeName);
			if (255 < attributekey.Length) {
				throw new DocuWorksException
					(new DocuWorksException.StackInfo(1),
					 "{0}ユーザーアトリビュートのキーが長過ぎます。指定された値 [{1}]",
					 attributeType, attributeName);
			}
			return attributekey;
		}

		/// <summary>
		/// UnicodeバイトデータのBase64文字列をUnicode文字列に戻す
		/// </summary>
		static private string FromBase64(string value)
		{
			// Unicodeバイト配列からUnicode文字列に変換する
			return (mUserAttributeEncoding.GetString(Convert.FromBase64String(value)));
		}
	}
}
