/*
 * Unpacks each document of a binder into a work folder as an .xdw file, lets callers edit, delete
 * or add files there, and then writes the changes back into the binder. The constructor extracts
 * the documents in binder order and records each one's number, name, extracted path and write
 * time. PostProcess runs once and makes three passes: newer files replace their document, missing
 * files remove theirs, and files that still match a document are deleted from the folder, so only
 * the files left over are inserted as new documents. The binder is saved only if something
 * changed, and Dispose releases the work folder.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace BelvoRo {

#pragma warning disable IDE1006

	// バインダー内ドキュメント ファイル管理クラスクラス
	public class DocuWorksManageExtractDocumentFile: DocuWorksBaseDocumentCollectionEtc, IDisposable {

		//
		// 内部変数
		//

		// 展開ファイル情報リスト
		private List<RawFileInfo> mRawFileInfos;

		// 展開ファイル名から保存ファイル名を引くためのリスト
		private Dictionary<string, string> mReverseLookupDocumentFileNames;

		// 格納ファイル位置 指定オプション
		private DocuWorksDocument.FILE_ADD_POSITION mAddPosition;

		// ワークフォルダ
		private DocuWorksIO.SafeWorkFolder mSafeWorkFolder;

		// 保存フラグ
		private bool mSaveFlg;

		// 終了処理済みフラグ
		private bool mPostProcessed;

		// 破棄済フラグ
		private bool disposed = false;

		// スレッドセーフのためのロック用オブジェクト
		private readonly object thisForLock = new object();

		//
		// プライベート インスタンス コンストラクタ
		//

		// デフォルトコンストラクタ（初期化のみ）セキュリティ上の意味で使用できないようにしておく！
		private DocuWorksManageExtractDocumentFile(): base() {

			this.mParentBinder = null;

			this.mRawFileInfos = new List<RawFileInfo>();

			this.mReverseLookupDocumentFileNames = new Dictionary<string, string>();

			this.mAddPosition = DocuWorksDocument.FILE_ADD_POSITION.Tail;

			this.mSaveFlg = false;

			this.mPostProcessed = false;

		}

		//
		// パブリック インスタンス コンストラクタ
		//

		// バインダーファイル名指定アクセス用のコンストラクタ .ctor(パラメータDocuWorksDocument)
		public DocuWorksManageExtractDocumentFile(DocuWorksDocument binder): this() {

			// 親バインダー登録
			mParentBinder = binder;

			// ドキュメントハンドル取得あり
			this.ValidateDocumentHandle();

			// バインダーでなければ 例外発生させる
			if (binder.Info.DocType.Value != DocuWorksAPI.XDW_DT.BINDER) {
				throw new DocuWorksException("バインダーではない為、ドキュメントファイルを展開できません。");
			}

			// 展開ファイルの入出力先を作る
			string originalBaseFileName = System.IO.Path.GetFileNameWithoutExtension(this.mParentBinder.FileName);
			this.mSafeWorkFolder = new DocuWorksIO.SafeWorkFolder(DocuWorks.WorkFolder, "documentsInBinder");

			// バインダー内ファイルを全部取り出し、ファイル情報作成
			try {
			var lastNumber = binder.Info.Documents.Value;
			// Case-insensitive set of the paths handed out so far, which gives documents with the
			// same name distinct files.
			var fileNameExistAlready = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase) { };
			for (int i = 1; i <= lastNumber; i++) {

				// バージョンにより使用する関数を切り替える
				int retVal = 0;
				string documentName = "";
				// Uses the W-suffixed API when CheckVersion(7, 0, 0) holds and the older one
				// otherwise.
				if (DocuWorks.CheckVersion(7, 0, 0)) {
					retVal = DocuWorksAPI.XDW_GetDocumentNameInBinderW(this.mParentBinder.Handle, i, ref documentName);
				} else {
					retVal = DocuWorksAPI.XDW_GetDocumentNameInBinder(this.mParentBinder.Handle, i, ref documentName);
				}
				if (retVal != 0) {
					throw new DocuWorksException(retVal, string.Format("ドキュメント名の取得に失敗しました。指定された値 [{0}] [{1}]", this.mParentBinder.FileName, i));
				}

				// バインダー内ファイルを取り出す場合。名称と重複しないように 絶対パスで作成
				string extractFileName = "";
				// The first try is name.xdw and later tries add a four-digit suffix, so two
				// documents named A become A.xdw and A_0001.xdw. Only names handed out in this
				// loop are checked, not files already on disk.
				for (int n1 = 0; n1 < int.MaxValue; n1++) {
					extractFileName = DocuWorksIO.Path.Combine(this.mSafeWorkFolder.Path, string.Format(((0 < n1) ? "{0}_{1:D4}.xdw" : "{0}.xdw"), documentName, n1));
					if (!fileNameExistAlready.ContainsKey(extractFileName)) {
						fileNameExistAlready[extractFileName] = true;
						break;
					}
				}

				// レガシー(DocuWorks7以下)で使用されていた関数（制限付き）
				if (DocuWorks.CheckVersion(8, 0, 0)) {
					retVal = DocuWorksAPI.XDW_GetDocumentFromBinderW(this.mParentBinder.Handle, i, extractFileName);
				} else {
					retVal = DocuWorksAPI.XDW_GetDocumentFromBinder(this.mParentBinder.Handle, i, extractFileName);
				}
				if (retVal != 0) {
					throw new DocuWorksException(retVal, string.Format("ドキュメントの取得に失敗しました。指定された値 [{0}] [{1}] [{2}]", this.mParentBinder.FileName, i, extractFileName));
				}

				// 展開ファイル情報を登録
				this.mRawFileInfos.Add(new RawFileInfo {
					No = i,
					Name = documentName,
					FileName = extractFileName,
					UpdateDateTime = File.GetLastWriteTime(extractFileName)
				});

				// 取り出したファイルから、名前がどのファイルに対応するかのリスト作成しておく
				this.mReverseLookupDocumentFileNames[System.IO.Path.GetFileName(extractFileName)] = (documentName + ".xdw");

			}
			} catch {
				// A throwing constructor hands back no object to dispose, so the work folder is
				// released here before the error is passed on.
				this.mSafeWorkFolder.Dispose();
				throw;
			}
		}

		// Dispose 共通処理実装
		public void Dispose() {
			// The lock and the flag make repeated or concurrent calls do the cleanup only once.
			lock (this.thisForLock) {
				if (this.disposed) {
					return;
				}

				Dispose(true);
				GC.SuppressFinalize(this);

				// 2回以上呼ばれないようにスレッド上で同期
				this.disposed = true;
			}
		}
		// Dispose 固有処理実装
		protected virtual void Dispose(bool disposing) {

			if (disposing) {

				if (this.mSafeWorkFolder != null) {

					this.mSafeWorkFolder.Dispose();
				}
			}
		}

		//
		// プライベート インスタンス メソッド
		//

		// ドキュメントファイルを挿入
		private void Insert(int documentNo, string documentInputFileName, string documentName = null) {

			// ドキュメントハンドル取得あり
			this.ValidateDocumentHandle();

			// ファイル検査
			ValidateFileForRead(documentInputFileName, "ドキュメント");

			// ファイル挿入
			this.InsertLowLevel(documentNo, documentInputFileName, documentName);

			// 保存フラグON
			this.mSaveFlg = true;
		}

		// ドキュメントファイルを削除した上で挿入
		private void Update(RawFileInfo documentInfo) {

			// ドキュメントハンドル取得あり
			this.ValidateDocumentHandle();

			// 最終的に格納先に格納されるファイルなので、挿入 + 削除でアップデートを行う
			this.InsertLowLevel(documentInfo.No, documentInfo.FileName, documentInfo.Name);
			// Inserting the edited file at No moves the old document to No + 1, which is then
			// deleted, so the document keeps its number and the others do not shift.
			var delIndex = documentInfo.No + 1;
			int retVal = DocuWorksAPI.XDW_DeleteDocumentInBinder(this.mParentBinder.Handle, delIndex);
			if (retVal != 0) {
				throw new DocuWorksException(retVal, string.Format("ドキュメントの削除に失敗しました。指定された値 [{0}] [{1}]", this.mParentBinder.FileName, delIndex));
			}

			// 保存フラグON
			this.mSaveFlg = true;
		}

		// ドキュメントファイルを削除
		private void Remove(RawFileInfo documentInfo) {

			// ドキュメントハンドル取得あり
			this.ValidateDocumentHandle();

			// ファイル削除（バインダー内でのもの）
			int retVal = DocuWorksAPI.XDW_DeleteDocumentInBinder(this.mParentBinder.Handle, documentInfo.No);
			if (retVal != 0) {
				throw new DocuWorksException(retVal, string.Format("ドキュメントの削除に失敗しました。指定された値 [{0}] [{1}]", this.mParentBinder.FileName, documentInfo.No));
			}

			// 保存フラグON
			this.mSaveFlg = true;
		}

		//
		// パブリック インスタンス メソッド
		//

		// 終了処理
		public void PostProcess() {

			// Only the flag is set under the lock; the write-back runs outside it, and a second
			// call returns at once.
			lock (this.thisForLock) {
				if (this.mPostProcessed) {
					return;
				}
				this.mPostProcessed = true;
			}

			if (this.mParentBinder == null) {
				return;
			}

			// 現状の数
			var currentCount = this.mRawFileInfos.Count;

			//
			// アップデート
			//
			foreach (RawFileInfo documentInfo in this.mRawFileInfos) {
				// A file counts as edited only if its write time is later than the one taken right
				// after extraction; a deleted file is left for the next pass.
				if (File.Exists(documentInfo.FileName)) {
					if (documentInfo.UpdateDateTime < File.GetLastWriteTime(documentInfo.FileName)) {
						this.Update(documentInfo);
					}
				}
			}

			//
			// 削除
			//

			// ドキュメント番号指定時に、大きいほうから並んでいる前提にして、数字を減らさないようにする processedRawFileInfos
			var processedRawFileInfos = new List<RawFileInfo>(this.mRawFileInfos);
			// Deleting from the highest number down keeps lower numbers valid. With documents 1 to
			// 3 and files 1 and 3 gone, 3 is removed first and then 1; in the other order the old
			// 3 would already have become 2.
			processedRawFileInfos.Reverse();

			// 削除開始
			foreach (RawFileInfo documentInfo in processedRawFileInfos) {

				// 削除チェック
				if (File.Exists(documentInfo.FileName)) {
					try {
						// A file that is still present matches a document already in the binder,
						// so it is taken out of the folder to keep the insert pass from adding it
						// again.
						DocuWorksIO.File.Delete(documentInfo.FileName);
					} catch {
						throw new DocuWorksException("ドキュメントファイルの削除に失敗しました。指定された値 [" + documentInfo.FileName + "]");
					}
				} else {
					this.Remove(documentInfo);
					// After this pass currentCount is the number of documents still in the binder,
					// which the tail position builds on.
					currentCount--;
				}
			}

			//
			// 挿入
			//

			// 格納場所指定オプションで格納先の開始場所を指定する
			var startIndex = ((this.mAddPosition == DocuWorksDocument.FILE_ADD_POSITION.Head ? 0 : currentCount) + 1);

			// 当該フォルダのファイル一式を指定された場所に 添付する
			foreach (string fileName in Directory.EnumerateFiles(this.mSafeWorkFolder.Path, "*.xdw", SearchOption.TopDirectoryOnly)) {
				// Only .xdw files directly in the folder are inserted. Head starts at 1 and Tail
				// starts right after the remaining documents: 5 extracted with 2 removed gives
				// currentCount 3 and a first insert at 4, and each further file takes the next
				// number.
				this.Insert(startIndex, fileName);
				startIndex++;
			}

			// 保存
			if (this.mSaveFlg) {
				// Insert, Update and Remove set mSaveFlg, so the binder is saved only after one of
				// them made a change.
				if (this.mParentBinder != null) {
					this.mParentBinder.Save();
				}
				this.mSaveFlg = false;
			}
		}

		#region プロパティ

		// 格納場所指定オプション。既定値は最後尾[Tail]
		public DocuWorksDocument.FILE_ADD_POSITION AddPosition {
			get {
				return this.mAddPosition;
			}
			set {
				this.mAddPosition = value;
			}
		}

		// ドキュメントのパス。既定は、“C:\Users\user\Documents\DocuWorks\work\バインダー指定で取り出した一時ファイルを保存するパス
		public string Path {
			get {
				return this.mSafeWorkFolder.Path;
			}
		}

		// 展開ファイル名に対応するドキュメントファイル名
		public string OriginalFileNameOfExtractFileName(string extractFileName) {
			var fileName = System.IO.Path.GetFileName(extractFileName);  // フルパスを渡されてくることを想定して、ファイル名だけを取り出している

			// ファイル名の指定チェック
			if (!this.mReverseLookupDocumentFileNames.ContainsKey(fileName)) {
				// The key is the bare file name, compared case-sensitively by the dictionary's
				// default comparer, so a path from another folder with the same file name still
				// matches.
				throw new DocuWorksException("指定された展開ファイル名に対応するドキュメントファイル名は存在しません。指定された値 [" + extractFileName + "]");
			}

			// ファイル
			return this.mReverseLookupDocumentFileNames[fileName];
		}

		// ファイル名リスト
		public FileName FileNames(int documentNo) {

			// 数字チェック
			if (documentNo < 1 || this.mRawFileInfos.Count < documentNo) {

				// documentNo runs from 1 to the number of extracted documents and maps to list
				// index documentNo - 1; the original name is the binder name plus .xdw.
				throw new DocuWorksException(string.Format("指定されたファイル名情報は存在しません。指定された値 [{0}]", documentNo));

			}

			// ファイルの取得
			var rawFileInfo = this.mRawFileInfos[documentNo - 1];

			// ファイル情報
			return new FileName {
				OriginalFileName = (rawFileInfo.Name + ".xdw"),
				ExtractFileName = rawFileInfo.FileName
			};
		}

		// プロパティクラス
		public class FileName {

			// オリジナルドキュメントファイル名
			public string OriginalFileName { get; set; }

			// 展開ドキュメントファイル名
			public string ExtractFileName { get; set; }

		}

		#endregion

		// ドキュメント情報クラス
		private class RawFileInfo {

			// バインダー内ドキュメント番号
			public int No { get; set; }

			// バインダー内ドキュメントファイル名
			public string Name { get; set; }

			// 展開ドキュメントファイル名（パス付き）
			public string FileName { get; set; }

			// 展開ドキュメント更新日時
			public DateTime UpdateDateTime { get; set; }

		}

	}

}
