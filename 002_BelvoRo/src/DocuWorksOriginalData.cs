/*
 * Represents one original-data entry of a document, addressed by its number in the document of the
 * parent collection. Info is read from the DocuWorks API on first use and cached, and ToFile
 * writes the entry out to a given file. Document goes further for a DocuWorks file stored inside a
 * container: it extracts the entry into the container's work folder under a fresh name and opens
 * it as a DocuWorksDocument, which stays cached until Close. Dispose calls Close, so the opened
 * document is closed when this object is disposed.
 */
using System;
using System.IO;

namespace BelvoRo {

#pragma warning disable IDE1006

	// オリジナルデータクラスクラス
	public class DocuWorksOriginalData: DocuWorksBase, IDisposable {

		//
		// 内部変数
		//

		// 親オリジナルデータ
		private DocuWorksOriginalDataCollection mParentOriginalData;

		// オリジナルデータ番号←数字
		private int mOriginalDataNo;

		// オリジナルデータ情報
		private DocuWorksAPI.XDW_ORGDATA_INFO mOriginalDataInfo;

		// オリジナルデータをドキュメントとして開いたもの
		private DocuWorksDocument mDocument;

		// 解放済フラグ
		private bool disposed = false;

		// スレッドセーフのためのロック用オブジェクト
		private readonly object thisForLock = new object();

		//
		// パブリック インスタンス コンストラクタ
		//

		// オリジナルデータ番号指定のコンストラクタ
		public DocuWorksOriginalData(DocuWorksOriginalDataCollection originalData, int originalDataNo) {

			this.mParentOriginalData = originalData;
			this.mOriginalDataNo = originalDataNo;
			// Null means not yet read; Info fills it in on first access.
			this.mOriginalDataInfo = null;
			this.mDocument = null;

		}

		// Dispose 共通処理実装
		public void Dispose() {
			lock (this.thisForLock) {
				if (this.disposed) {
					return;
				}

				// Disposing runs Close once; the lock and the flag stop repeated calls from
				// closing a second time.
				Dispose(true);
				GC.SuppressFinalize(this);

				// 2回以上呼ばれないようにスレッド上で同期
				this.disposed = true;
			}
		}
		// Dispose 固有処理実装 
		protected virtual void Dispose(bool disposing) {

			if (disposing) {

				this.Close();
			}
		}

		//
		// プライベート インスタンス メソッド
		//

		// DocuWorksオリジナルデータの ドキュメントハンドルのチェック処理
		private void ValidateDocumentHandle(int stackCount = 0) {
			ValidateDocumentHandle(this.mParentOriginalData?.ParentDocument, stackCount + 1);
		}

		// DocuWorksドキュメントのアクセスに使用するハンドル用ヘルプ プロパティ
		private DocuWorksAPI.XDW_DOCUMENT_HANDLE _DocumentHandle {
			get {
				// A missing collection or parent document yields a default handle here instead of
				// a null dereference.
				DocuWorksAPI.XDW_DOCUMENT_HANDLE handle = this.mParentOriginalData?.ParentDocument?.Handle ?? new DocuWorksAPI.XDW_DOCUMENT_HANDLE();
				return handle;
			}

		}

		//
		// プロパティ アクセサ
		//

		// 親オリジナルデータのアクセサ
		public DocuWorksOriginalDataCollection ParentOriginalData {
			get {
				return this.mParentOriginalData;
			}
		}

		// オリジナルデータ番号←数字
		public int No {
			get {
				return this.mOriginalDataNo;
			}
			set {
				// Changing No does not clear the cached Info or Document, so they stay those of
				// the old number.
				this.mOriginalDataNo = value;
			}
		}

		// オリジナルデータ情報アクセサ
		public DocuWorksAPI.XDW_ORGDATA_INFO Info {
			get {

				this.ValidateDocumentHandle();

				// オリジナルデータ情報が取得されているか、取得されていなければ、取得する
				if (this.mOriginalDataInfo == null) {
					// Read once through ref straight into the field; later calls return the stored
					// value without calling the API.
					int nRet = 0;

					// バージョンにより使用する関数を切り替える
					if (DocuWorks.CheckVersion(7, 0, 0)) {
						nRet = DocuWorksAPI.XDW_GetOriginalDataInformationW(this._DocumentHandle, this.mOriginalDataNo, ref this.mOriginalDataInfo);
					} else {
						nRet = DocuWorksAPI.XDW_GetOriginalDataInformation(this._DocumentHandle, this.mOriginalDataNo, ref this.mOriginalDataInfo);
					}

					// オリジナルデータ情報情報取得できましたか ?
					if (nRet != 0) {
						throw new DocuWorksException(nRet, "オリジナルデータ情報の取得に失敗しました。");
					}
				}

				// オリジナルデータを返す
				return this.mOriginalDataInfo;
			}
		}

		//
		// パブリック インスタンス メソッド
		//

		// ファイルに保存
		public void ToFile(string originalDataOutputFileName) {

			// ドキュメントハンドル取得あり
			this.ValidateDocumentHandle();

			// ファイルOutput引数妥当性チェック
			ValidateFileForWrite(originalDataOutputFileName, "オリジナルデータ");

			// オリジナルデータの取り出し処理実行
			int retVal = DocuWorks.CheckVersion(8, 0, 0)
			? DocuWorksAPI.XDW_GetOriginalDataW(this._DocumentHandle, this.mOriginalDataNo, originalDataOutputFileName)
					: DocuWorksAPI.XDW_GetOriginalData(this._DocumentHandle, this.mOriginalDataNo, originalDataOutputFileName);
			if (retVal != 0) {
				throw new DocuWorksException(retVal, "オリジナルデータファイルの取り出しに失敗しました。指定された値 [" + originalDataOutputFileName + "]");
			}
		}

		//************************************************************************ ドキュメント操作コマンド

		// ドキュメントデータ情報のアクセサ、オリジナルデータがドキュメントの場合、中身もドキュメントであるとみなせるため、う回して取り扱う
		public DocuWorksDocument Document {
			get {

				// ドキュメントハンドル取得あり
				this.ValidateDocumentHandle();


				// 未取得であれば、オリジナルデータを作業フォルダに取り出してドキュメントとして開く
				if (this.mDocument == null) {

					// 親ドキュメントが入れ物であるかのチェック
					var parentDocument = this.mParentOriginalData.ParentDocument;
					// Only a container's entries can be opened as documents; any other parent type
					// is rejected, and its type name is put in the message.
					if (parentDocument.Info.DocType.Value != DocuWorksAPI.XDW_DT.CONTAINER) {
						throw new DocuWorksException("親ドキュメントが入れ物ではないので、オリジナルデータのドキュメント操作はできません。指定された値 [" + parentDocument.Info.DocType.Ja + "]");
					}

					// 拡張子のチェック
					var fileName = this.Info.Name.Value;
					var fileExt = Path.GetExtension(fileName).ToLower();
					// The extension is lowered before the check, so a name such as A.XDW also
					// passes.
					if (fileExt != ".xdw" && fileExt != ".xbd" && fileExt != ".xct") {
						throw new DocuWorksException("オリジナルデータが、DocuWorksドキュメント(xdw, xbd, xct)ではありません。指定された値 [" + this.Info.Name.Value + "]");
					}

					// ドキュメント用作業フォルダ 
					if (parentDocument.SafeWorkFolder == null) {
						// Created on first need and kept on the parent, so later entries of the
						// same container reuse it.
						parentDocument.SafeWorkFolder = new DocuWorksIO.SafeWorkFolder(DocuWorks.WorkFolder, "container");
					}

					// ドキュメント作成用の新規作成ファイル名を求める
					var newFileName = "";
					var count = 1;
					while (true) {
						// Names are the counter in lowercase hex plus the entry's extension: with
						// 1.xdw and 2.xdw already on disk the next name is 3.xdw, and the
						// sixteenth try is 10.xdw. The disk check keeps earlier extractions from
						// being overwritten.
						newFileName = DocuWorksIO.Path.Combine(parentDocument.SafeWorkFolder.Path, string.Format("{0:x}{1}", count, fileExt));
						if (!File.Exists(newFileName)) {
							break;
						}
						count++;
					}

					// オリジナルデータの取り出し
					this.ToFile(newFileName);

					// ドキュメントのインスタンス生成
					this.mDocument = new DocuWorksDocument(this, newFileName);
					this.mDocument.No = this.mOriginalDataNo;
					this.mDocument.Name = this.Info.Name.Value;
				}

				// ドキュメントを返す
				return this.mDocument;
			}
		}

		// 閉じる 開いていたドキュメントも閉じる
		public void Close() {
			if (this.mDocument != null) {
				// Closes the opened document and drops it, so a later read of Document extracts
				// and opens a fresh copy.
				this.mDocument.Close();
				this.mDocument = null;
			}
		}

	}

}
