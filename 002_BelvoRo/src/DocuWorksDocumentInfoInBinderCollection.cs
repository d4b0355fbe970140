/*
 * Gives 1-based, lazily built access to the per-document info entries of a binder. The public
 * constructor checks the parent's handle, rejects anything that is not a binder, and pads a list
 * with nulls so that position n lines up with binder document n, with slot 0 as a placeholder that
 * is never read. The indexer validates the handle on every call and creates an entry the first
 * time its slot is read, caching it for later reads. The enumerator walks slots 1 to Count through
 * that indexer.
 */
using System.Collections.Generic;

namespace BelvoRo {

#pragma warning disable IDE1006

	// バインダー内ドキュメント情報コレクションクラスクラス
	public class DocuWorksDocumentInfoInBinderCollection: DocuWorksBase, IEnumerable<DocuWorksDocumentInfoInBinder> {

		//
		// 内部変数
		//

		// 親ドキュメント
		private DocuWorksDocument mParentDocument;

		// バインダー内ドキュメント情報の配列←要素0は無効、内容はNULLが詰まっており、使用時に実体作成している
		private List<DocuWorksDocumentInfoInBinder> mDocumentInfosInBinder;

		//
		// プライベート インスタンス コンストラクタ
		//

		// デフォルトコンストラクタ（初期化のみ）セキュリティ上の意味で使用できないようにしておく！
		private DocuWorksDocumentInfoInBinderCollection(): base() {
			this.mParentDocument = null;
			// Starts the list with the placeholder at index 0, which is why Count is one less than
			// the list size.
			this.mDocumentInfosInBinder = new List<DocuWorksDocumentInfoInBinder>() { null };
		}

		//
		// パブリック インスタンス コンストラクタ
		//

		// バインダー内ドキュメント一括取得用のコンストラクタ .ctor(パラメータDocuWorksDocument)
		public DocuWorksDocumentInfoInBinderCollection(DocuWorksDocument document): this() {
			this.mParentDocument = document;

			// ドキュメントハンドル取得あり
			this.ValidateDocumentHandle();

			// バインダー以外は使用不可
			if (this.mParentDocument.Info.DocType.Value != DocuWorksAPI.XDW_DT.BINDER) {
				throw new DocuWorksException("バインダー内ドキュメントのドキュメント情報取得はバインダーのみ使用可能です。");
			}

			// バインダー内ドキュメント情報の配列の大きさ調整用
			var lastNumber = this.mParentDocument.Info.Documents.Value;
			// Pads up to index lastNumber: a binder with 3 documents ends with 4 slots, where
			// index 0 is unused and 1 to 3 stay null until read.
			while (this.mDocumentInfosInBinder.Count <= lastNumber) {
				this.mDocumentInfosInBinder.Add(null);
			}
		}

		#region プロパティ

		// ドキュメントハンドルのチェック処理
		private void ValidateDocumentHandle(int stackCount = 0) {
			ValidateDocumentHandle(this.mParentDocument, stackCount);
		}

		//
		// DocuWorksドキュメントのアクセスに使用するハンドル用ヘルプ プロパティ
		//
		private DocuWorksAPI.XDW_DOCUMENT_HANDLE _DocumentHandle {
			get {
				if (this.mParentDocument != null) {
					return this.mParentDocument.Handle;
				}
				return new DocuWorksAPI.XDW_DOCUMENT_HANDLE();

			}

		}

		// 親ドキュメントクラスのアクセサ
		public DocuWorksDocument ParentDocument {
			get {
				return this.mParentDocument;
			}
		}

		// 要素数
		public int Count {
			get {
				return this.mDocumentInfosInBinder.Count - 1;
			}
		}

		#endregion

		//
		// IEnumerator IEnumerable パブリック インスタンス メソッド
		//

		public IEnumerator<DocuWorksDocumentInfoInBinder> GetEnumerator() {
			for (var i = 1; i <= this.Count; i++) {
				// Goes through the indexer, so enumerating also creates any entries not yet built
				// and checks the handle for each one.
				yield return this[i];
			}
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return this.GetEnumerator();
		}

		//
		// パブリック インスタンス アクセサ
		//

		// インデクサ DocuWorksDocumentInfoInBinder documentNo[int documentNo]  // documentNo[[0]:無効, [1～]:有効]
		public DocuWorksDocumentInfoInBinder this[int documentNo] {
			get {

				// ドキュメントハンドル取得あり
				this.ValidateDocumentHandle();

				// 数字チェック
				if (documentNo < 1 || this.mDocumentInfosInBinder.Count <= documentNo) {

					// Valid numbers are 1 to Count, so 0, negatives and anything past the last
					// document end up here.
					throw new DocuWorksException(string.Format("指定されたバインダー内ドキュメント情報は存在しません。指定された値 [{0}]", documentNo));

				}

				// 情報が取得されているか調べて、なければ取得
				if (this.mDocumentInfosInBinder[documentNo] == null) {

					// Built once per slot; later reads of the same number return this cached
					// object.
					this.mDocumentInfosInBinder[documentNo] = new DocuWorksDocumentInfoInBinder(this, documentNo);

				}

				// 取得したデータを返す
				return this.mDocumentInfosInBinder[documentNo];
			}

		}

	}

}
