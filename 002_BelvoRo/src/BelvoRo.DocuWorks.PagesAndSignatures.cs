/*
 * Wraps a document's page forms, pages, page user attributes and signatures as 1-origin
 * collections over DocuWorks API calls, with null slots that are filled with element objects on
 * first index access. The page collection shifts or rebuilds its list after deletes and inserts,
 * renumbers cached pages, and resets the document's signature-number index. A signature collection
 * builds that document-wide index (page number to API signature numbers) the first time any page's
 * signatures are read. Each signature then uses the index to turn its per-page number into the API
 * number. API calls that read or change the document validate the parent handle first, and
 * non-zero results become DocuWorksException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BelvoRo
{
	/// <summary>
	/// Keeps one slot per XDW_PAGE_FORM value, each null until the indexer first reads it and
	/// creates a DocuWorksPageForm bound to this dictionary.
	/// </summary>
	public class DocuWorksPageFormDictionary : DocuWorksBase, IEnumerable<KeyValuePair<DocuWorksAPI.XDW_PAGE_FORM, DocuWorksPageForm>>
	{
		private DocuWorksDocument mParentDocument;
		/// <summary>
		/// ClearCache pre-fills the keys, so a lookup by an enum value finds a key even before any
		/// page form object exists.
		/// </summary>
		private Dictionary<DocuWorksAPI.XDW_PAGE_FORM, DocuWorksPageForm> mPageForms;

		#region constructor/destructor
		// constructor部品
		private DocuWorksPageFormDictionary()
		{
			mParentDocument = null;
			mPageForms = new Dictionary<DocuWorksAPI.XDW_PAGE_FORM, DocuWorksPageForm>();
			// Filling every enum key here lets the indexer treat a missing key as an invalid page
			// form type rather than one not yet loaded.
			ClearCache();
		}

		// 本来のconstructor
		// 呼び出し側でInitialize()実行不要
		public DocuWorksPageFormDictionary(DocuWorksDocument document) : this()
		{
			mParentDocument = document;
		}
		#endregion

		#region validator
		/// <summary>
		/// XDWドキュメントハンドルとバーション情報が正規かどうかをチェック
		/// </summary>
		private void ValidateDocumentHandle(int stackCount = 0)
		{
			ValidateDocumentHandle(mParentDocument, stackCount);
		}
		#endregion

		#region body

		// XDWドキュメントに関するハンドル
		// 親ドキュメントとともに変更可能性あり。キャッシュ不要
		private DocuWorksAPI.XDW_DOCUMENT_HANDLE _DocumentHandle
		{
			get
			{
				// With no parent document an empty default handle is returned; Update and Remove
				// validate the handle before they use it.
				return mParentDocument?.Handle ?? new DocuWorksAPI.XDW_DOCUMENT_HANDLE();
			}
		}

		/// <summary>
		/// 親ドキュメント
		/// </summary>
		public DocuWorksDocument ParentDocument
		{
			get
			{
				return mParentDocument;
			}
		}

		/// <summary>
		/// ドキュメントのページフォーム設定数を返す
		/// </summary>
		public int Count
		{
			get
			{
				// Every enum value is a key after ClearCache, so this equals the number of page
				// form types, whether or not their objects have been created.
				return mPageForms.Count;
			}
		}

		/// <summary>
		/// キャッシュをクリアする
		/// </summary>
		public void ClearCache()
		{
			mPageForms.Clear();
			// Resetting every value to null drops cached DocuWorksPageForm objects; the next
			// indexer read builds a fresh one for that type.
			foreach (DocuWorksAPI.XDW_PAGE_FORM pageFormType in Enum.GetValues(typeof(DocuWorksAPI.XDW_PAGE_FORM)))
			{
				mPageForms[pageFormType] = null;
			}
		}

		/// <summary>
		/// 列挙子を返す
		/// </summary>
		public IEnumerator<KeyValuePair<DocuWorksAPI.XDW_PAGE_FORM, DocuWorksPageForm>> GetEnumerator()
		{
			// Yields the stored pairs as they are, so types not yet read through the indexer come
			// out with null values; enumerating creates no objects.
			foreach (KeyValuePair<DocuWorksAPI.XDW_PAGE_FORM, DocuWorksPageForm> pair in mPageForms)
			{
				yield return pair;
			}
		}

		/// <summary>
		/// 列挙子を返す
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// ページフォーム種別の一覧を返す
		/// </summary>
		public Dictionary<DocuWorksAPI.XDW_PAGE_FORM, DocuWorksPageForm>.KeyCollection Keys
		{
			get
			{
				return mPageForms.Keys;
			}
		}

		/// <summary>
		/// ページフォームの一覧を返す
		/// </summary>
		public Dictionary<DocuWorksAPI.XDW_PAGE_FORM, DocuWorksPageForm>.ValueCollection Values
		{
			get
			{
				// Copies the pairs into a new dictionary and returns its values, so later changes
				// to this dictionary do not show in the result; entries not yet created stay null.
				Dictionary<DocuWorksAPI.XDW_PAGE_FORM, DocuWorksPageForm> pageForms = new Dictionary<DocuWorksAPI.XDW_PAGE_FORM, DocuWorksPageForm>();
				foreach (KeyValuePair<DocuWorksAPI.XDW_PAGE_FORM, DocuWorksPageForm> pair in this)
				{
					pageForms[pair.Key] = pair.Value;
				}
				return pageForms.Values;
			}
		}

		/// <summary>
		/// 指定されたページフォームが存在するかどうかをチェック
		/// </summary>
		public bool ContainsKey(DocuWorksAPI.XDW_PAGE_FORM key)
		{
			return mPageForms.ContainsKey(key);
		}

		/// <summary>
		/// 指定されたページフォームが存在するかどうかをチェック
		/// </summary>
		public bool ContainsKey(string key /* DocuWorksAPI.XDW_PAGE_FORM のDescriptionAttributeの値 */)
		{
			// PropertyPageForm converts the description text to the enum value before the lookup.
			return ContainsKey(new DocuWorksAPI.PropertyPageForm(key).Value);
		}

		/// <summary>
		/// 指定された種別のページフォーム情報を返す
		/// </summary>
		public DocuWorksPageForm this[DocuWorksAPI.XDW_PAGE_FORM pageFormType]
		{
			get
			{
				if (!mPageForms.ContainsKey(pageFormType))
				{
					throw new DocuWorksException(string.Format("指定されたページフォームは存在しません。指定された値 [{0}]", pageFormType));
				}
				if (mPageForms[pageFormType] != null)
				{
					return mPageForms[pageFormType];
				}
				// The first read creates the object and stores it, so later reads return the same
				// instance until ClearCache or the setter replaces it.
				return mPageForms[pageFormType] = new DocuWorksPageForm(this, pageFormType);
			}
			set
			{
				// Stores without checks: a null value makes the next read create a new object, and
				// a key outside the enum becomes present.
				mPageForms[pageFormType] = value;
			}
		}

		/// <summary>
		/// 指定された種別のページフォーム情報を返す
		/// </summary>
		public DocuWorksPageForm this[string pageFormType /* DocuWorksAPI.XDW_PAGE_FORM のDescriptionAttributeの値 */]
		{
			get
			{
				return this[new DocuWorksAPI.PropertyPageForm(pageFormType).Value];
			}
			set
			{
				this[new DocuWorksAPI.PropertyPageForm(pageFormType).Value] = value;
			}
		}

		/// <summary>
		/// ページフォームを適用する
		/// </summary>
		public void Update(DocuWorksAPI.XDW_OTHER_PAGE_FORM otherPageForm)
		{
			ValidateDocumentHandle();
			// Only the document is changed through the API; cached DocuWorksPageForm objects are
			// left as they are.
			int resultApi = DocuWorksAPI.XDW_UpdatePageForm(_DocumentHandle, otherPageForm);
			if (resultApi != 0)
			{
				throw new DocuWorksException(resultApi, "ページフォーム更新に失敗しました。");
			}
		}

		/// <summary>
		/// ページフォームを適用する
		/// </summary>
		public void Update(string otherPageForm /* DocuWorksAPI.XDW_OTHER_PAGE_FORM のDescriptionAttributeの値 */)
		{
			Update(new DocuWorksAPI.PropertyOtherPageForm(otherPageForm).Value);
		}

		/// <summary>
		/// ページフォームを削除する
		/// </summary>
		public void Remove(DocuWorksAPI.XDW_OTHER_PAGE_FORM otherPageForm)
		{
			ValidateDocumentHandle();
			// Removal happens only in the document; the dictionary keeps its keys and cached
			// objects.
			int resultApi = DocuWorksAPI.XDW_RemovePageForm(_DocumentHandle, otherPageForm);
			if (resultApi != 0)
			{
				throw new DocuWorksException(resultApi, "ページフォーム削除に失敗しました。");
			}
		}

		/// <summary>
		/// ページフォームを削除する
		/// </summary>
		public void Remove(string otherPageForm /* DocuWorksAPI.XDW_OTHER_PAGE_FORM のDescriptionAttributeの値 */)
		{
			Remove(new DocuWorksAPI.PropertyOtherPageForm(otherPageForm).Value);
		}
		#endregion
	}

	/// <summary>
	/// Reads and writes the user attributes of one page by passing the document handle and the
	/// parent page's current number to the page-level API calls.
	/// </summary>
	public class DocuWorksPageUserAttribute : DocuWorksBaseUserAttribute
	{
		private DocuWorksPage mParentPage;

		#region constructor/destructor
		// constructor部品
		public DocuWorksPageUserAttribute()
		{
			//::::: 親に関する情報
			mParentPage = null;
		}

		// 本来のconstructor
		// 呼び出し側でInitialize()実行不要
		public DocuWorksPageUserAttribute(DocuWorksPage page) : this()
		{
			//::::: 親に関する情報
			mParentPage = page;

			//::::: 必須初期化
			Initialize(mParentPage?.ParentPages?.ParentDocument, "ページ");
		}
		#endregion

		#region body

		#region user defined property
		// XDWドキュメント内のページNo
		// 1オリジン
		// 親ページとともに変更可能性あり。キャッシュ不要
		private int _PageNo
		{
			get
			{
				// Read on every call, so after the page collection renumbers pages the attribute
				// follows the page's new number; without a parent page it is 0.
				return mParentPage?.No ?? 0;
			}
		}
		#endregion

		#region read only property
		/// <summary>
		/// 親ページ
		/// </summary>
		public DocuWorksPage ParentPage
		{
			get
			{
				return mParentPage;
			}
		}
		#endregion
		#endregion

		/// <summary>
		/// ユーザ属性情報取得
		/// </summary>
		protected override int GetUserAttribute(string attributeName, ref string attributeValue)
		{
			// The API result code is returned unchanged rather than thrown here.
			return DocuWorksAPI.XDW_GetPageUserAttribute(_DocumentHandle, _PageNo, attributeName, ref attributeValue);
		}

		/// <summary>
		/// ユーザ属性情報設定
		/// </summary>
		protected override int SetUserAttribute(string attributeName, string attributeValue)
		{
			return DocuWorksAPI.XDW_SetPageUserAttribute(_DocumentHandle, _PageNo, attributeName, attributeValue);
		}
	}

	/// <summary>
	/// Holds pages in a list whose index equals the 1-origin page number; slot 0 stays null and
	/// other slots are null until a page is first read.
	/// </summary>
	public class DocuWorksPageCollection : DocuWorksBase, IEnumerable<DocuWorksPage>
	{
		private DocuWorksDocument mParentDocument;
		private List<DocuWorksPage> mPages;

		#region constructor/destructor
		// constructor部品
		private DocuWorksPageCollection()
		{
			mParentDocument = null;
			// 1オリジンのためにnullで埋めておく
			mPages = new List<DocuWorksPage>() { null };
		}
		public DocuWorksPageCollection(DocuWorksDocument document) : this()
		{
			// 本来のconstructor
			// 呼び出し側でInitialize()実行不要
			mParentDocument = document;
			// Sizes the list to page count + 1: a 3-page document gives 4 entries, indices 1 to 3.
			// The document must be non-null since its Info is read here.
			int capacity = document.Info.Pages.Value;
			// 1オリジンのためにnullで埋めておく
			while (mPages.Count <= capacity)
			{
				mPages.Add(null);
			}
		}
		#endregion

		#region validator
		/// <summary>
		/// XDWドキュメントハンドルとバーション情報が正規かどうかをチェック
		/// </summary>
		private void ValidateDocumentHandle(int stackCount = 0)
		{
			ValidateDocumentHandle(mParentDocument, stackCount);
		}
		#endregion

		#region body

		// XDWドキュメントに関するハンドル
		// 親ドキュメントとともに変更可能性あり。キャッシュ不要
		private DocuWorksAPI.XDW_DOCUMENT_HANDLE _DocumentHandle
		{
			get
			{
				return mParentDocument?.Handle ?? new DocuWorksAPI.XDW_DOCUMENT_HANDLE();
			}
		}

		/// <summary>
		/// 親ドキュメント
		/// </summary>
		public DocuWorksDocument ParentDocument
		{
			get
			{
				return mParentDocument;
			}
		}

		/// <summary>
		/// ドキュメントの総ページ数を返す
		/// </summary>
		public int Count
		{
			get
			{
				// 1オリジンのためにnullで埋めておくからその分を引く
				return mPages.Count - 1;
			}
		}

		/// <summary>
		/// ページを全て削除する
		/// </summary>
		public void Clear()
		{
			// Deletes from the last page down so each number passed to Remove still exists after
			// the previous deletion shifted the list.
			for (int pageNo = Count; 1 <= pageNo; pageNo--)
			{
				Remove(pageNo);
			}
		}

		/// <summary>
		/// キャッシュをクリアする
		/// </summary>
		public void ClearCache()
		{
			// Starts at 1 to keep the slot 0 placeholder; the list length, and so Count, does not
			// change.
			for (int pageNo = 1; pageNo < mPages.Count; pageNo++)
			{
				mPages[pageNo] = null;
			}
		}

		/// <summary>
		/// 列挙子を返す
		/// </summary>
		public IEnumerator<DocuWorksPage> GetEnumerator()
		{
			for (int pageNo = 1; pageNo <= Count; pageNo++)
			{
				// Goes through the indexer, so enumerating creates and caches every page object.
				yield return this[pageNo];
			}
		}

		/// <summary>
		/// 列挙子を返す
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// 指定されたページを返す
		/// </summary>
		public DocuWorksPage this[int pageNo]
		{
			get
			{
				ValidateDocumentHandle();

				// Valid numbers are 1 to Count; with 3 pages mPages.Count is 4, so 0 and 4 throw.
				if (pageNo < 1 || mPages.Count <= pageNo)
				{
					throw new DocuWorksException(string.Format("指定されたページは存在しません。指定された値 [{0}]", pageNo));
				}
				if (mPages[pageNo] != null)
				{
					return mPages[pageNo];
				}
				// Pages are cached by number; Remove and Renumber keep their numbers in step with
				// the list index.
				return mPages[pageNo] = new DocuWorksPage(this, pageNo);
			}
		}

		/// <summary>
		/// ページを追加する
		/// </summary>
		public void Add(string documentInputFileName /* 追加元XDWドキュメントファイル名（フルパス） */)
		{
			// Count + 1 is the highest number Insert accepts and places the new pages after the
			// last page.
			Insert(Count + 1, documentInputFileName);
		}

		/// <summary>
		/// ページを追加する
		/// </summary>
		public void Insert(
			int pageNo /* 挿入先XDWドキュメント内ページNo（1オリジン、Count + 1で追加） */,
			string documentInputFileName /* 追加元XDWドキュメントファイル名（フルパス） */
			)
		{
			ValidateDocumentHandle();

			// Accepts 1 to Count + 1: with 3 pages mPages.Count is 4, so 4 appends and 5 throws.
			if (pageNo < 1 || mPages.Count + 1 <= pageNo)
			{
				throw new DocuWorksException(string.Format("ドキュメントの総ページ数 + 1を超えるページが指定されています。指定された値 [{0}]", pageNo));
			}

			ValidateFileForRead(documentInputFileName, "ドキュメント");

			int resultApi = 0;
			// The lambda returns false only for the sharing violation, which makes Retry call
			// again; any other result ends the loop and is checked below.
			Retry(() =>
			{
				// From version 8.0.0 the wide-character API variant is used; older versions call
				// the other one.
				resultApi = (DocuWorks.CheckVersion(8, 0, 0)) ?
					DocuWorksAPI.XDW_InsertDocumentW(_DocumentHandle, pageNo, documentInputFileName) :
					DocuWorksAPI.XDW_InsertDocument(_DocumentHandle, pageNo, documentInputFileName);
				if (resultApi == -2147024864) // -2147024864 == (int)0x80070020 == 共有違反
				{
					return false; // リトライ
				}
				return true;
			});
			if (resultApi != 0)
			{
				throw new DocuWorksException(resultApi, "ドキュメントの追加に失敗しました。指定された値 [" + documentInputFileName + "]");
			}

			// The inserted file may add several pages, so ClearInfo forces the page count to be
			// read again rather than adjusted.
			mParentDocument.ClearInfo(); // ドキュメント情報の総ページ数を再取得
			int capacity = mParentDocument.Info.Pages.Value;

			// キャッシュをクリアして配列サイズを変更
			mPages.Clear();
			// Rebuilds an all-null list of page count + 1 entries, so pages shifted by the insert
			// are re-created on next access; the signature index is then dropped so signature
			// collections rebuild it with the new page numbers.
			while (mPages.Count <= capacity)
			{
				mPages.Add(null);
			}

			// 署名情報を再取得
			mParentDocument._SignatureNoIndexes = null;
		}

		/// <summary>
		/// ページを追加する
		/// </summary>
		public void AddImageFile(
			string imageInputFileName /* 追加元イメージファイル名（フルパス） */,
			DocuWorksAPI.XDW_CREATE_OPTION_EX2 createOption = null /* ドキュメント生成オプション */
		)
		{
			InsertImageFile(Count + 1, imageInputFileName, createOption);
		}

		/// <summary>
		/// ページを追加する
		/// </summary>
		public void InsertImageFile(
			int pageNo /* 挿入先XDWドキュメント内ページNo（1オリジン、Count + 1で追加） */,
			string imageInputFileName /* 追加元イメージファイル名（フルパス） */,
			DocuWorksAPI.XDW_CREATE_OPTION_EX2 createOption = null /* ドキュメント生成オプション */
		)
		{
			ValidateDocumentHandle();

			// Same range as Insert: 1 to Count + 1.
			if (pageNo < 1 || mPages.Count + 1 <= pageNo)
			{
				throw new DocuWorksException(string.Format("ドキュメントの総ページ数 + 1を超えるページが指定されています。指定された値 [{0}]", pageNo));
			}

			ValidateFileForRead(imageInputFileName, "イメージ");

			int resultApi = 0;
			// Same retry rule as Insert; a null createOption is passed to the API unchanged.
			Retry(() =>
			{
				resultApi = (DocuWorks.CheckVersion(8, 0, 0)) ?
					DocuWorksAPI.XDW_CreateXdwFromImageFileAndInsertDocumentW(_DocumentHandle, pageNo, imageInputFileName, createOption) :
					DocuWorksAPI.XDW_CreateXdwFromImageFileAndInsertDocument(_DocumentHandle, pageNo, imageInputFileName, createOption);
				if (resultApi == -2147024864) // -2147024864 == (int)0x80070020 == 共有違反
				{
					return false; // リトライ
				}
				return true;
			});
			if (resultApi != 0)
			{
				throw new DocuWorksException(resultApi, "イメージファイルのドキュメント追加に失敗しました。指定された値 [" + imageInputFileName + "]");
			}

			// Same reset as Insert: page count re-read, list rebuilt with nulls, signature index
			// dropped.
			mParentDocument.ClearInfo(); // ドキュメント情報の総ページ数を再取得
			int capacity = mParentDocument.Info.Pages.Value;

			// キャッシュをクリアして配列サイズを変更
			mPages.Clear();
			while (mPages.Count <= capacity)
			{
				mPages.Add(null);
			}

			// 署名情報を再取得
			mParentDocument._SignatureNoIndexes = null;
		}

		/// <summary>
		/// ページを削除する
		/// </summary>
		public void Remove(int pageNo /* ドキュメント内ページNo（1オリジン） */)
		{
			ValidateDocumentHandle();

			// Valid numbers are 1 to Count, as in the indexer.
			if (pageNo < 1 || mPages.Count <= pageNo)
			{
				throw new DocuWorksException(string.Format("指定されたページは存在しません。指定された値 [{0}]", pageNo));
			}
			// The API deletion runs before any cache change, so a failure leaves the list and page
			// count untouched.
			int resultApi = DocuWorksAPI.XDW_DeletePage(_DocumentHandle, pageNo);
			if (resultApi != 0)
			{
				throw new DocuWorksException(resultApi, string.Format("ページの削除に失敗しました。指定された値 [{0}]", pageNo));
			}

			// キャッシュをクリアして配列サイズを変更
			mPages[pageNo]?._Disable(); // 削除したページを無効化
			// Removing the entry shifts later pages down: deleting page 2 of 4 moves the cached
			// page 3 to index 2 and page 4 to index 3.
			mPages.RemoveAt(pageNo);

			// The cached page count is decremented directly instead of re-read, keeping it equal
			// to Count before pages are renumbered.
			mParentDocument.Info.Pages.Value--;

			// ページNoを振りなおす
			Renumber();

			// 署名情報をクリア
			mParentDocument.ClearSignatures();
		}

		/// <summary>
		/// ドキュメント内のページNoを振りなおす
		/// </summary>
		public void Renumber()
		{
			// Only cached pages need their No corrected; null slots get their number when the
			// indexer creates them. After the shift above, the old page 3 gets No 2.
			for (int pageNo = 1 /* 1オリジン */; pageNo < mPages.Count; pageNo++)
			{
				if (mPages[pageNo] != null)
				{
					mPages[pageNo].No = pageNo;
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// One signature of one page: its per-page number is mapped to the document-wide API signature
	/// number, and its three info structures are fetched together on first use and cached.
	/// </summary>
	public class DocuWorksSignature : DocuWorksBase
	{
		private DocuWorksSignatureCollection mParentSignatures;
		private int mSignatureNo; // ページ内署名No（1オリジン）
		private int mSignatureNoApi; // API側署名No
		/// <summary>
		/// The three info fields are set or cleared together; mSignatureInfo being null is the
		/// marker the properties use to trigger a fetch.
		/// </summary>
		private DocuWorksAPI.XDW_SIGNATURE_INFO_V5 mSignatureInfo;
		private DocuWorksAPI.XDW_SIGNATURE_STAMP_INFO_V5 mSignatureStampInfo;
		private DocuWorksAPI.XDW_SIGNATURE_PKI_INFO_V5 mSignaturePkiInfo;

		#region constructor/destructor
		public DocuWorksSignature(DocuWorksSignatureCollection signatures, int signatureNo)
		{
			mParentSignatures = signatures;
			mSignatureNo = signatureNo;

			// 一時変数をクリア
			mSignatureInfo = null;
			mSignatureStampInfo = null;
			mSignaturePkiInfo = null;

			// 親ドキュメントが保持するインデックスから、ページNoとページ内署名Noに対応するAPI側署名Noを取得
			try
			{
				// The index is [page number][per-page number]: if page 2 holds API signatures 1
				// and 3, signature 2 of page 2 resolves to 3. Any failure, such as a null index or
				// an out-of-range number, is wrapped in DocuWorksException.
				mSignatureNoApi = ParentSignatures.ParentPage.ParentPages.ParentDocument._SignatureNoIndexes[ParentSignatures.ParentPage.No][mSignatureNo];
			}
			catch (Exception e)
			{
				throw new DocuWorksException(string.Format("ページNoとページの署名Noに対応するXDWAPIの署名Noの取得に失敗しました。 [{0}] {1}", mSignatureNo, e));
			}
		}
		#endregion

		#region validator
		/// <summary>
		/// XDWドキュメントハンドルとバーション情報が正規かどうかをチェック
		/// </summary>
		private void ValidateDocumentHandle(int stackCount = 0)
		{
			ValidateDocumentHandle(mParentSignatures?.ParentPage?.ParentPages?.ParentDocument, stackCount + 1);
		}
		#endregion

		#region body

		// XDWドキュメントに関するハンドル
		// 親ドキュメントとともに変更可能性あり。キャッシュ不要
		private DocuWorksAPI.XDW_DOCUMENT_HANDLE _DocumentHandle
		{
			get
			{
				// Walks page, page collection and document; a null anywhere gives an empty default
				// handle.
				return mParentSignatures?.ParentPage?.ParentPages?.ParentDocument?.Handle ?? new DocuWorksAPI.XDW_DOCUMENT_HANDLE();
			}
		}

		/// <summary>
		/// 親の署名群
		/// </summary>
		public DocuWorksSignatureCollection ParentSignatures
		{
			get
			{
				return mParentSignatures;
			}
		}

		/// <summary>
		/// 署名Noを返す
		/// </summary>
		public int No
		{
			get
			{
				return mSignatureNo;
			}
		}

		/// <summary>
		/// APIから情報を取得してキャッシュする。
		/// </summary>
		private void _Info()
		{
			ValidateDocumentHandle(1);
			// One API call fills all three structures, so a cached result serves Info, StampInfo
			// and PkiInfo alike.
			if (mSignatureInfo == null)
			{
				mSignatureInfo = new DocuWorksAPI.XDW_SIGNATURE_INFO_V5();
				mSignatureStampInfo = new DocuWorksAPI.XDW_SIGNATURE_STAMP_INFO_V5();
				mSignaturePkiInfo = new DocuWorksAPI.XDW_SIGNATURE_PKI_INFO_V5();
				DocuWorksAPI.XDW_SIGNATURE_MODULE_STATUS mSignatureModuleStatus = new DocuWorksAPI.XDW_SIGNATURE_MODULE_STATUS();
				int resultApi = DocuWorksAPI.XDW_GetSignatureInformation(
					_DocumentHandle, mSignatureNoApi, ref mSignatureInfo, ref mSignatureStampInfo, ref mSignaturePkiInfo, ref mSignatureModuleStatus
				);
				if (resultApi != 0)
				{
					// Clearing all three makes the next access retry the read instead of returning
					// partly filled data.
					mSignatureInfo = null;
					mSignatureStampInfo = null;
					mSignaturePkiInfo = null;
					// For this code the module status filled by the call adds the signature type
					// and its error message to the exception text.
					if (resultApi == -2146566128) // 署名モジュールの処理に失敗 -2146566128 == (int)0x80043010
					{
						throw new DocuWorksException(new DocuWorksException.StackInfo(1), resultApi, "署名情報の取得に失敗しました。 [" + mSignatureModuleStatus.SignatureType.Ja + "] [" + mSignatureModuleStatus.ErrorStatusMessage + "]");
					}
					else
					{
						throw new DocuWorksException(new DocuWorksException.StackInfo(1), resultApi, "署名情報の取得に失敗しました。");
					}
				}
			}
		}

		/// <summary>
		/// 署名情報を返す
		/// </summary>
		public DocuWorksAPI.XDW_SIGNATURE_INFO_V5 Info
		{
			get
			{
				// Only mSignatureInfo is checked, since _Info sets or clears the three fields
				// together.
				if (mSignatureInfo == null) { _Info(); }
				return mSignatureInfo;
			}
		}

		/// <summary>
		/// スタンプ署名情報を返す
		/// </summary>
		public DocuWorksAPI.XDW_SIGNATURE_STAMP_INFO_V5 StampInfo
		{
			get
			{
				if (mSignatureInfo == null) { _Info(); }
				return mSignatureStampInfo;
			}
		}

		/// <summary>
		/// PKI署名情報を返す
		/// </summary>
		public DocuWorksAPI.XDW_SIGNATURE_PKI_INFO_V5 PkiInfo
		{
			get
			{
				if (mSignatureInfo == null) { _Info(); }
				return mSignaturePkiInfo;
			}
		}

		/// <summary>
		/// 署名情報を更新する。
		/// </summary>
		public void Update()
		{
			ValidateDocumentHandle();
			DocuWorksAPI.XDW_SIGNATURE_MODULE_STATUS mSignatureModuleStatus = new DocuWorksAPI.XDW_SIGNATURE_MODULE_STATUS();
			// Uses the API signature number, not the per-page one; on success the cached info is
			// dropped below so the next Info read fetches the updated status.
			int resultApi = DocuWorksAPI.XDW_UpdateSignatureStatus(_DocumentHandle, mSignatureNoApi, ref mSignatureModuleStatus);
			if (resultApi != 0)
			{
				if (resultApi == -2146566128) // 署名モジュールの処理に失敗 -2146566128 == (int)0x80043010
				{
					throw new DocuWorksException(resultApi, "署名ステータスの更新に失敗しました。 [" + mSignatureModuleStatus.SignatureType.Ja + "] [" + mSignatureModuleStatus.ErrorStatusMessage + "]");
				}
				else
				{
					throw new DocuWorksException(resultApi, "署名ステータスの更新に失敗しました。");
				}
			}

			// キャッシュをクリアする
			mSignatureInfo = null;
			mSignatureStampInfo = null;
			mSignaturePkiInfo = null;
		}
		#endregion
	}

	/// <summary>
	/// Signatures of one page as a 1-origin list, sized from the document-wide index that maps each
	/// page number to its API signature numbers.
	/// </summary>
	public class DocuWorksSignatureCollection : DocuWorksBase, IEnumerable<DocuWorksSignature>
	{
		private DocuWorksPage mParentPage;
		private List<DocuWorksSignature> mSignatures;

		#region constructor/destructor
		// constructor部品
		private DocuWorksSignatureCollection()
		{
			mParentPage = null;
			// 1オリジンのためにnullで埋めておく
			mSignatures = new List<DocuWorksSignature>() { null };
		}
		public DocuWorksSignatureCollection(DocuWorksPage page) : this()
		{
			// 本来のconstructor
			// 呼び出し側でInitialize()実行不要
			mParentPage = page;

			// Validation comes first because the index build below calls the API with the document
			// handle.
			ValidateDocumentHandle();

			// Document側に署名Noインデックスキャッシュがない場合はここで生成する
			DocuWorksDocument document = mParentPage.ParentPages.ParentDocument;
			int[] signatureNoIndexes;
			// The index is built once per document and shared by every page's collection; Insert
			// and InsertImageFile set it to null so it is rebuilt here.
			if (document._SignatureNoIndexes == null)
			{
				// 2次元配列（キー：ページNo、値：API側署名No）
				List<List<int>> tmpSignatureNoIndexes = new List<List<int>>() { null }; // 1オリジンのためにnullで埋めておく
				// One list per page, each starting with a 0 placeholder so per-page signature
				// numbers also start at 1; a 2-page document gives [null, [0], [0]].
				while (tmpSignatureNoIndexes.Count <= document.Pages.Count)
				{
					tmpSignatureNoIndexes.Add(new List<int>() { 0 });
				}

				// API側の署名の総数を取得し、署名ごとにページへ振り分ける
				int capacity = DocuWorksAPI.XDW_GetDocumentSignatureNumber(_DocumentHandle);
				// A negative count is treated as an API error code and thrown.
				if (capacity < 0)
				{
					throw new DocuWorksException(capacity, "署名数の取得に失敗しました。");
				}
				else
				{
					// 総署名Noの再配分
					for (int i = capacity, signatureNo = 1; signatureNo <= i; signatureNo++)
					{
						// Each signature's info is read only to learn its page; the other
						// structures are required by the call and then discarded.
						DocuWorksAPI.XDW_SIGNATURE_INFO_V5 signatureInfo = new DocuWorksAPI.XDW_SIGNATURE_INFO_V5();
						DocuWorksAPI.XDW_SIGNATURE_STAMP_INFO_V5 mSignatureStampInfo = new DocuWorksAPI.XDW_SIGNATURE_STAMP_INFO_V5();
						DocuWorksAPI.XDW_SIGNATURE_PKI_INFO_V5 mSignaturePkiInfo = new DocuWorksAPI.XDW_SIGNATURE_PKI_INFO_V5();
						DocuWorksAPI.XDW_SIGNATURE_MODULE_STATUS mSignatureModuleStatus = new DocuWorksAPI.XDW_SIGNATURE_MODULE_STATUS();
						int resultApi = DocuWorksAPI.XDW_GetSignatureInformation(
							_DocumentHandle, signatureNo, ref signatureInfo, ref mSignatureStampInfo, ref mSignaturePkiInfo, ref mSignatureModuleStatus
						);
						if (resultApi != 0)
						{
							if (resultApi == -2146566128) // 署名モジュールの処理に失敗 -2146566128 == (int)0x80043010
							{
								throw new DocuWorksException(new DocuWorksException.StackInfo(1), resultApi, "署名情報の取得に失敗しました。 [" + mSignatureModuleStatus.SignatureType.Ja + "] [" + mSignatureModuleStatus.ErrorStatusMessage + "]");
							}
							else
							{
								throw new DocuWorksException(new DocuWorksException.StackInfo(1), resultApi, "署名情報の取得に失敗しました。");
							}
						}
						// Appends in API order: with signatures 1 and 3 on page 2 and signature 2
						// on page 1, the lists become [0, 2] and [0, 1, 3]. A page number outside
						// the built lists throws ArgumentOutOfRangeException.
						tmpSignatureNoIndexes[signatureInfo.Page.Value].Add(signatureNo);
					}

					// キャッシュ
					document._SignatureNoIndexes = new int[tmpSignatureNoIndexes.Count][];
					// Slot 0 of the jagged array stays null, matching the 1-origin page numbers.
					for (int pageNo = 1; pageNo < tmpSignatureNoIndexes.Count; pageNo++)
					{
						document._SignatureNoIndexes[pageNo] = tmpSignatureNoIndexes[pageNo].ToArray();
					}
				}
			}

			// ページと対応しているAPI側署名Noインデックス
			// キャッシュは親ドキュメントが握っている
			signatureNoIndexes = document._SignatureNoIndexes[mParentPage.No];

			// 一応、カラのハンドル用配列を生成しておく
			while (mSignatures.Count < signatureNoIndexes.Length)
			{
				// The index row is taken by the page's current number; padding to its length makes
				// Count the page's signature total, so [0, 1, 3] gives 3 entries and Count 2.
				mSignatures.Add(null);
			}
		}

		#endregion

		#region validator
		/// <summary>
		/// XDWドキュメントハンドルとバーション情報が正規かどうかをチェック
		/// </summary>
		private void ValidateDocumentHandle(int stackCount = 0)
		{
			ValidateDocumentHandle(mParentPage?.ParentPages?.ParentDocument, stackCount + 1);
		}
		#endregion

		#region body

		// XDWドキュメントに関するハンドル
		// 親ドキュメントとともに変更可能性あり。キャッシュ不要
		private DocuWorksAPI.XDW_DOCUMENT_HANDLE _DocumentHandle
		{
			get
			{
				return mParentPage?.ParentPages?.ParentDocument?.Handle ?? new DocuWorksAPI.XDW_DOCUMENT_HANDLE();
			}
		}

		/// <summary>
		/// 親ページ
		/// </summary>
		public DocuWorksPage ParentPage {
			get {
				return mParentPage;
			}
		}

		/// <summary>
		/// ページの総署名数を返す
		/// </summary>
		public int Count
		{
			get
			{
				// 1オリジンのためにnullで埋めておくからその分を引く
				return mSignatures.Count - 1;
			}
		}

		/// <summary>
		/// ページの署名群の列挙子を返す。
		/// </summary>
		public IEnumerator<DocuWorksSignature> GetEnumerator()
		{
			for (int signatureNo = 1; signatureNo <= Count; signatureNo++)
			{
				yield return this[signatureNo];
			}
		}

		/// <summary>
		/// 列挙子を返す。
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// 指定された署名を返す
		/// </summary>
		public DocuWorksSignature this[int signatureNo]
		{
			get
			{
				ValidateDocumentHandle();

				// Valid numbers are 1 to Count; a signature is created on first read and reused
				// afterwards.
				if (signatureNo < 1 || mSignatures.Count <= signatureNo)
				{
					throw new DocuWorksException(string.Format("指定された署名は存在しません。指定された値 [{0}]", signatureNo));
				}
				if (mSignatures[signatureNo] != null)
				{
					return mSignatures[signatureNo];
				}
				// The new signature resolves its API number from the document index as it stands
				// at this moment.
				return mSignatures[signatureNo] = new DocuWorksSignature(this, signatureNo);
			}
		}
		#endregion
	}
}
