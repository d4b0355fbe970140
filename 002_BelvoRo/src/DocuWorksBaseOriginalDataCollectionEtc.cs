/*
 * Inserts an original-data file into the parent document at a given position under a chosen name.
 * When the chosen name differs from the file's name, the file is copied into a SafeWorkFolder
 * under DocuWorks.WorkFolder under that name and the copy is inserted; otherwise the source path
 * is inserted. The wide-character call is used when DocuWorks.CheckVersion(9, 1, 7) is true.
 * Without it, any name in which IncludedUnicodeChar finds a character is refused up front. A
 * result other than RESULT_API_NORMAL_END becomes a DocuWorksException.
 */
namespace BelvoRo
{
	/// <summary>
	/// DocuWorks用の要素の集合の抽象クラスです。
	/// </summary>
	public abstract class DocuWorksBaseOriginalDataCollectionEtc : DocuWorksBase
	{
		#region メンバ

		/// <summary>
		/// 親ドキュメントオブジェクトを取得します。
		/// </summary>
		protected DocuWorksDocument mParentDocument;

		#endregion

		#region メソッド

		/// <summary>
		/// 親ドキュメントオブジェクトのハンドルの有効性を確認します。
		/// </summary>
		/// <param name="stackCount">スタック数</param>
		protected void ValidateDocumentHandle(int stackCount = 0)
		{
			// Checks the handle of mParentDocument, the document that receives the original data.
			ValidateDocumentHandle(this.mParentDocument, stackCount);
		}


		/// <summary>
		/// ローレベルの追加処理メソッドです。
		/// 不正な引数の判定処理を実装しません。
		/// </summary>
		/// <param name="originalDataNo">オリジナルデータ番号</param>
		/// <param name="originalDataFileName">オリジナルデータファイル名</param>
		/// <param name="originalDataName">オリジナルデータ名</param>
		protected void InsertLowLevel(int originalDataNo, string originalDataFileName, string originalDataName = null)
		{

			// Unlike document insertion the extension is kept, so "C:\in\data.xlsx" gives
			// "data.xlsx" and a supplied name counts as unchanged only if it includes the
			// extension.
			string fileName = System.IO.Path.GetFileName(originalDataFileName);
			if (originalDataName == null)
			{
				originalDataName = fileName;
			}


			// オリジナルデータの名前にUnicode文字が含まれる場合はエラー
			if (!DocuWorks.CheckVersion(9, 1, 7))
			{
				if (IncludedUnicodeChar(originalDataName))
				{
					throw new DocuWorksException(new DocuWorksException.StackInfo(1), string.Format("Unicode文字を含むオリジナルデータファイル名は使用できません。指定された値 [{0}] [{1}]", originalDataNo, originalDataFileName));
				}
			}

			int resultApi = 0;

			if (fileName != originalDataName)
			{

				using (DocuWorksIO.SafeWorkFolder slWork = new DocuWorksIO.SafeWorkFolder(DocuWorks.WorkFolder, "insertOriginalData"))
				{
					// No separate name call exists here, so the copy's file name is what carries
					// the chosen name into the document.
					string documentFileNameOriginal = DocuWorksIO.Path.Combine(slWork.Path, originalDataName);
					try
					{
						DocuWorksIO.File.Copy(originalDataFileName, documentFileNameOriginal, DocuWorksIO.File.BehaviorWhenFileExists.Overwrite, DocuWorksIO.File.DestinationType.File, null);
					}
					catch
					{
						throw new DocuWorksException(new DocuWorksException.StackInfo(1), "オリジナルデータファイルのコピーに失敗しました。指定された値 [" + originalDataFileName + "] → [" + documentFileNameOriginal + "]");
					}

					Retry(() =>
					{
						// The version check runs inside the lambda, so it is evaluated again on
						// each call Retry makes; only the result -2147024864 makes the lambda
						// yield false.
						resultApi = DocuWorks.CheckVersion(9, 1, 7) ? DocuWorksAPI.XDW_InsertOriginalDataW(mParentDocument.Handle, originalDataNo, documentFileNameOriginal) : DocuWorksAPI.XDW_InsertOriginalData(mParentDocument.Handle, originalDataNo, documentFileNameOriginal);
						return (resultApi != -2147024864);
					}
					);

					if (resultApi != RESULT_API_NORMAL_END)
					{
						throw new DocuWorksException(new DocuWorksException.StackInfo(1), resultApi, string.Format("オリジナルデータの追加に失敗しました。指定された値 [{0}] [{1}] [{2}]", mParentDocument.FileName, originalDataNo, documentFileNameOriginal));
					}
				}
			}
			else
			{

				Retry(() =>
				{
					resultApi = DocuWorks.CheckVersion(9, 1, 7) ? DocuWorksAPI.XDW_InsertOriginalDataW(mParentDocument.Handle, originalDataNo, originalDataFileName) : DocuWorksAPI.XDW_InsertOriginalData(mParentDocument.Handle, originalDataNo, originalDataFileName);
					return (resultApi != -2147024864);
				}
				);

				if (resultApi != RESULT_API_NORMAL_END)
				{
					throw new DocuWorksException(new DocuWorksException.StackInfo(1), resultApi, string.Format("オリジナルデータの追加に失敗しました。指定された値 [{0}] [{1}] [{2}]", mParentDocument.FileName, originalDataNo, originalDataFileName));
				}

			}
		}

		#endregion
	}
}
