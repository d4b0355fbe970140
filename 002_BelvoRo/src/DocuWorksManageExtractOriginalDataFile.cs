/*
 * Unpacks each original-data attachment of a document into a work folder under its stored name,
 * lets callers edit, delete or add files there, and then writes the changes back into the
 * document. The constructor extracts the attachments in order and records each one's number,
 * stored name, extracted path and write time. PostProcess runs once: it updates attachments whose
 * file is newer, removes those whose file is gone, deletes still-matching files from the folder
 * and attaches every file left over. The document is saved only if something changed, and Dispose
 * releases the work folder.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace BelvoRo {

#pragma warning disable IDE1006

	// ファイル管理クラス
	public class DocuWorksManageExtractOriginalDataFile: DocuWorksBaseOriginalDataCollectionEtc, IDisposable {

		//
		// 内部変数
		//

		// 展開ファイル情報リスト
		private List<RawFileInfo> mRawFileInfos;

		// 展開ファイル名から保存ファイル名を引くためのリスト
		private Dictionary<string, string> mReverseLookupOriginalDataFileNames;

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
		private DocuWorksManageExtractOriginalDataFile(): base() {

			this.mParentDocument = null;

			this.mRawFileInfos = new List<RawFileInfo>();

			this.mReverseLookupOriginalDataFileNames = new Dictionary<string, string>();

			this.mAddPosition = DocuWorksDocument.FILE_ADD_POSITION.Tail;

			this.mSaveFlg = false;

			this.mPostProcessed = false;

		}

		//
		// パブリック インスタンス コンストラクタ
		//

		// ドキュメント指定アクセス用のコンストラクタ .ctor(パラメータDocuWorksDocument)
		public DocuWorksManageExtractOriginalDataFile(DocuWorksDocument document): this() {

			this.mParentDocument = document;

			// ドキュメントハンドル取得あり
			this.ValidateDocumentHandle();

			// 展開ファイルの入出力先を作る
			string originalBaseFileName = System.IO.Path.GetFileNameWithoutExtension(this.mParentDocument.FileName);
			this.mSafeWorkFolder = new DocuWorksIO.SafeWorkFolder(DocuWorks.WorkFolder, "originalData");

			try {
			// 本文ファイル内からオリジナルデータを全部取り出し、ファイル情報作成
			var lastNumber = document.Info.OriginalData.Value;
			// Case-insensitive set of the extracted paths handed out so far, which gives
			// attachments with the same name distinct files.
			var fileNameExistAlready = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase) { };
			for (int i = 1; i <= lastNumber; i++) {

				int retVal = 0;
				var originalDataInfo = new DocuWorksAPI.XDW_ORGDATA_INFO();
				// Uses the W-suffixed API when CheckVersion(7, 0, 0) holds and the older one
				// otherwise.
				if (DocuWorks.CheckVersion(7, 0, 0)) {
					retVal = DocuWorksAPI.XDW_GetOriginalDataInformationW(this.mParentDocument.Handle, i, ref originalDataInfo);
				} else {
					retVal = DocuWorksAPI.XDW_GetOriginalDataInformation(this.mParentDocument.Handle, i, ref originalDataInfo);
				}
				if (retVal != 0) {
					throw new DocuWorksException(retVal, string.Format("オリジナルデータ情報の取得に失敗しました。指定された値 [{0}] [{1}]", this.mParentDocument.FileName, i));
				}

				// ファイル展開時は名称と重複しないように絶対パスで作成
				string extractFileName = "";
				for (int n1 = 0; n1 < int.MaxValue; n1++) {
					var baseFileName = System.IO.Path.GetFileNameWithoutExtension(originalDataInfo.Name.Value);
					var fileExt = System.IO.Path.GetExtension(originalDataInfo.Name.Value);
					// Keeps the stored extension and adds a four-digit suffix on repeats, so two
					// attachments named a.pdf become a.pdf and a_0001.pdf. Only names handed out
					// in this loop are checked, not files on disk.
					extractFileName = DocuWorksIO.Path.Combine(this.mSafeWorkFolder.Path, ((0 < n1) ? string.Format("{0}_{1:D4}{2}", baseFileName, n1, fileExt) : baseFileName + fileExt));
					if (!fileNameExistAlready.ContainsKey(extractFileName)) {
						fileNameExistAlready[extractFileName] = true;
						break;
					}
				}

				// レガシー(DocuWorks7以下)で使用されていた関数（制限付き）
				if (DocuWorks.CheckVersion(8, 0, 0)) {
					// Extraction switches at CheckVersion(8, 0, 0), not at the 7.0.0 threshold
					// used for the information call above.
					retVal = DocuWorksAPI.XDW_GetOriginalDataW(this.mParentDocument.Handle, i, extractFileName);
				} else {
					retVal = DocuWorksAPI.XDW_GetOriginalData(this.mParentDocument.Handle, i, extractFileName);
				}
				if (retVal != 0) {
					throw new DocuWorksException(retVal, string.Format("オリジナルデータファイルの取り出しに失敗しました。指定された値 [{0}] [{1}] [{2}]", this.mParentDocument.FileName, i, extractFileName));
				}

				// 展開ファイル情報を登録
				this.mRawFileInfos.Add(new RawFileInfo {
					No = i,
					Name = originalDataInfo.Name.Value,
					FileName = extractFileName,
					UpdateDateTime = File.GetLastWriteTime(extractFileName)
				});

				// 取り出したファイルから、名前がどのファイルに対応するかのリスト作成しておく
				this.mReverseLookupOriginalDataFileNames[System.IO.Path.GetFileName(extractFileName)] = originalDataInfo.Name.Value;
			}
			} catch {
				// A throwing constructor returns no object to dispose, so the work folder is
				// released here before the error is rethrown.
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

		// オリジナルデータファイルを挿入
		private void Insert(int originalDataNo, string originalDataInputFileName, string originalDataName = null) {

			// ドキュメントハンドル取得あり
			this.ValidateDocumentHandle();

			// ドキュメントがバインダーであれば、使用不可
			if (this.mParentDocument.Info.DocType.Value == DocuWorksAPI.XDW_DT.BINDER) {
				// A binder is rejected only when a file is to be added or updated; the constructor
				// and Remove do not check the document type.
				throw new DocuWorksException("バインダーにはオリジナルデータを追加できません。");
			}

			// ファイル検査
			ValidateFileForRead(originalDataInputFileName, "オリジナルデータ");

			// ファイル挿入
			this.InsertLowLevel(originalDataNo, originalDataInputFileName, originalDataName);

			// 保存フラグON
			this.mSaveFlg = true;
		}

		// オリジナルデータファイルを削除した上で挿入
		private void Update(RawFileInfo originalDataInfo) {

			// ドキュメントハンドル取得あり
			this.ValidateDocumentHandle();

			// ドキュメントがバインダーの場合、オリジナルデータの更新はできない
			if (this.mParentDocument.Info.DocType.Value == DocuWorksAPI.XDW_DT.BINDER) {
				throw new DocuWorksException("バインダーのオリジナルデータは更新できません。");
			}

			// 最終的に格納先に格納されるファイルなので、挿入 + 削除でアップデートを行う
			this.InsertLowLevel(originalDataInfo.No, originalDataInfo.FileName, originalDataInfo.Name);
			// Inserting the edited file at No moves the old attachment to No + 1, which is then
			// deleted, so the attachment keeps its number and the others do not shift.
			var delIndex = originalDataInfo.No + 1;
			int retVal = DocuWorksAPI.XDW_DeleteOriginalData(this.mParentDocument.Handle, delIndex);
			if (retVal != 0) {
				throw new DocuWorksException(retVal, string.Format("オリジナルデータの削除に失敗しました。指定された値 [{0}] [{1}]", this.mParentDocument.FileName, delIndex));
			}

			// 保存フラグON
			this.mSaveFlg = true;
		}

		// オリジナルデータファイルを削除
		private void Remove(RawFileInfo originalDataInfo) {

			// ドキュメントハンドル取得あり
			this.ValidateDocumentHandle();

			int retVal = DocuWorksAPI.XDW_DeleteOriginalData(this.mParentDocument.Handle, originalDataInfo.No);
			if (retVal != 0) {
				throw new DocuWorksException(retVal, string.Format("オリジナルデータの削除に失敗しました。指定された値 [{0}] [{1}]", this.mParentDocument.FileName, originalDataInfo.No));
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

			if (this.mParentDocument == null) {
				return;
			}

			// 現状の数
			var currentCount = this.mRawFileInfos.Count;

			//
			// アップデート
			//
			foreach (RawFileInfo originalDataInfo in this.mRawFileInfos) {
				if (File.Exists(originalDataInfo.FileName)) {
					// Only a write time later than the one recorded right after extraction counts
					// as an edit; missing files are handled by the next pass.
					if (originalDataInfo.UpdateDateTime < File.GetLastWriteTime(originalDataInfo.FileName)) {
						this.Update(originalDataInfo);
					}
				}
			}

			//
			// 削除
			//

			// オリジナルデータ番号指定時に、大きいほうから並んでいる前提にして、数字を減らさないようにする processedRawFileInfos
			var processedRawFileInfos = new List<RawFileInfo>(this.mRawFileInfos);
			// Removing from the highest number down keeps lower numbers valid. With attachments 1
			// to 4 and files 2 and 4 gone, 4 is removed before 2; removing 2 first would turn the
			// old 4 into 3.
			processedRawFileInfos.Reverse();

			// 削除開始
			foreach (RawFileInfo originalDataInfo in processedRawFileInfos) {

				// 削除チェック
				if (File.Exists(originalDataInfo.FileName)) {
					try {
						// A file that is still present matches an attachment already in the
						// document, so it leaves the folder and is not attached again.
						DocuWorksIO.File.Delete(originalDataInfo.FileName);
					} catch {
						throw new DocuWorksException("オリジナルデータファイルの削除に失敗しました。指定された値 [" + originalDataInfo.FileName + "]");
					}
				} else {
					this.Remove(originalDataInfo);
					// After this pass currentCount is the number of attachments still in the
					// document, which the tail position builds on.
					currentCount--;
				}
			}

			//
			// 挿入
			//

			// 格納場所指定オプションで格納先の開始場所を指定する
			var startIndex = ((this.mAddPosition == DocuWorksDocument.FILE_ADD_POSITION.Head ? 0 : currentCount) + 1);

			// 当該フォルダのファイル一式を指定された場所に 添付する
			foreach (string fileName in Directory.EnumerateFiles(this.mSafeWorkFolder.Path, "*", SearchOption.TopDirectoryOnly)) {
				// Every file directly in the folder is attached, whatever its extension. Head
				// starts at 1 and Tail starts after the remaining attachments: 4 extracted with 1
				// removed gives a first insert at 4, and each further file takes the next number.
				this.Insert(startIndex, fileName);
				startIndex++;
			}

			// 保存
			if (this.mSaveFlg) {
				// Insert, Update and Remove set mSaveFlg, so the document is saved only after one
				// of them made a change.
				if (this.mParentDocument != null) {
					this.mParentDocument.Save();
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

		// ファイルのパス。既定は、“C:\Users\user\Documents\DocuWorks\work\オリジナルデータ情報指定で取得した一時ファイルを保存するパス
		public string Path {
			get {
				return this.mSafeWorkFolder.Path;
			}
		}

		// 展開ファイル名に対応するオリジナルデータファイル名
		public string OriginalFileNameOfExtractFileName(string extractFileName) {
			var fileName = System.IO.Path.GetFileName(extractFileName);  // フルパスを渡されてくることを想定して、ファイル名だけを取り出している

			// ファイル名の指定チェック
			if (!this.mReverseLookupOriginalDataFileNames.ContainsKey(fileName)) {
				// Keyed by bare file name with the dictionary's default, case-sensitive
				// comparison; the value returned is the stored name, extension included.
				throw new DocuWorksException("指定された展開ファイル名に対応するオリジナルデータファイル名は存在しません。指定された値 [" + extractFileName + "]");
			}

			// オリジナルデータファイル名
			return this.mReverseLookupOriginalDataFileNames[fileName];
		}

		// ファイル名リスト
		public FileName FileNames(int originalDataNo) {

			// 数字チェック
			if (originalDataNo < 1 || this.mRawFileInfos.Count < originalDataNo) {

				// originalDataNo runs from 1 to the number of extracted attachments and maps to
				// list index originalDataNo - 1; OriginalFileName is the stored name as it is,
				// since it already carries its extension.
				throw new DocuWorksException(string.Format("指定されたファイル名情報は存在しません。指定された値 [{0}]", originalDataNo));

			}

			// ファイルの取得
			var rawFileInfo = this.mRawFileInfos[originalDataNo - 1];

			// ファイル情報
			return new FileName {
				OriginalFileName = (rawFileInfo.Name),
				ExtractFileName = rawFileInfo.FileName
			};
		}

		// プロパティクラス
		public class FileName {

			// オリジナルデータファイル名
			public string OriginalFileName { get; set; }

			// 展開オリジナルデータファイル名
			public string ExtractFileName { get; set; }

		}

		#endregion

		// オリジナルデータファイル情報クラス
		private class RawFileInfo {

			// オリジナルデータ番号
			public int No { get; set; }

			// オリジナルデータファイル名
			public string Name { get; set; }

			// 展開オリジナルデータファイル名（パス付き）
			public string FileName { get; set; }

			// 展開オリジナルデータファイル更新日時
			public DateTime UpdateDateTime { get; set; }
		}

	}

}
