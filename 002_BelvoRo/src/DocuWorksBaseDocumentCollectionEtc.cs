/*
 * Inserts a document file into the parent binder at a given position under a chosen name, using
 * the wide-character or the plain insert call depending on what DocuWorks.CheckVersion reports.
 * Sometimes the source file is first copied into a SafeWorkFolder under DocuWorks.WorkFolder under
 * a new name, and that copy is inserted instead. This happens when the new name differs from the
 * file's base name and is at most one character long, or, on the older branch, when
 * IncludedUnicodeChar finds a character in either name. Otherwise the source is inserted directly
 * and the name is set with a separate call when it differs. Each API result other than
 * RESULT_API_NORMAL_END is raised as a DocuWorksException naming the binder, position and path.
 */
using System.IO;

namespace BelvoRo
{
	/// <summary>
	/// DocuWorks用の要素の集合の抽象クラスです。
	/// </summary>
	public abstract class DocuWorksBaseDocumentCollectionEtc : DocuWorksBase
	{
		#region メンバ

		/// <summary>
		/// 親バインダオブジェクトを取得します。
		/// </summary>
		protected DocuWorksDocument mParentBinder;

		#endregion

		#region メソッド

		/// <summary>
		/// 親バインダオブジェクトのハンドルの有効性を確認します。
		/// </summary>
		/// <param name="stackCount">スタック数</param>
		protected void ValidateDocumentHandle(int stackCount = 0)
		{
			// Passes mParentBinder to the base overload, so the handle checked is that of the
			// binder receiving insertions, not of this collection.
			ValidateDocumentHandle(this.mParentBinder, stackCount);
		}

		/// <summary>
		/// ローレベルの追加処理メソッドです。
		/// 不正な引数の判定処理を実装しません。
		/// </summary>
		/// <param name="documentNo">ドキュメント番号</param>
		/// <param name="documentFileName">ドキュメントファイル名</param>
		/// <param name="documentName">ドキュメント名</param>
		protected void InsertLowLevel(int documentNo, string documentFileName, string documentName = null)
		{

			// The extension is dropped, so "C:\in\report.xdw" gives "report"; a requested name
			// equal to this needs no renaming step.
			string fileName = System.IO.Path.GetFileNameWithoutExtension(documentFileName);
			if (documentName == null)
			{
				// With no name given the base file name is used, so every later fileName !=
				// documentName test is false and no rename or renamed copy happens.
				documentName = fileName;
			}

			int resultApi = 0;

			// When this check is true only the wide-character calls are used and no Unicode
			// screening is done; the else branch below handles the plain calls.
			if (DocuWorks.CheckVersion(10, 0, 0) == true)
			{

				// This branch makes no separate name call afterwards, so the name comes only from
				// the copy's file name; documentName "A" gives the work file "A.xdw".
				if (fileName != documentName && documentName.Length <= 1)
				{
					// ドキュメント名変更＋ドキュメント名が1文字以下の場合

					using (DocuWorksIO.SafeWorkFolder slWork = new DocuWorksIO.SafeWorkFolder(DocuWorks.WorkFolder, "insertDocument"))
					{
						string documentFileNameSpecified = DocuWorksIO.Path.Combine(slWork.Path, (documentName + ".xdw"));
						try
						{
							// Any failure of the copy is reported as a DocuWorksException naming
							// both the source and the target path.
							DocuWorksIO.File.Copy(documentFileName, documentFileNameSpecified, DocuWorksIO.File.BehaviorWhenFileExists.Overwrite, DocuWorksIO.File.DestinationType.File, null);
						}
						catch
						{
							throw new DocuWorksException(new DocuWorksException.StackInfo(1), "ドキュメントファイルのコピーに失敗しました。指定された値 [" + documentFileName + "] → [" + documentFileNameSpecified + "]");
						}

						// The lambda yields false only for the result -2147024864; whatever result
						// is left in resultApi when Retry returns is checked below.
						Retry(() =>
						{
							resultApi = DocuWorksAPI.XDW_InsertDocumentToBinderW(mParentBinder.Handle, documentNo, documentFileNameSpecified);
							return (resultApi != -2147024864);
						}
						);

						if (resultApi != RESULT_API_NORMAL_END)
						{
							throw new DocuWorksException(new DocuWorksException.StackInfo(1), resultApi, string.Format("ドキュメントの追加に失敗しました。指定された値 [{0}] [{1}] [{2}]", mParentBinder.FileName, documentNo, documentFileNameSpecified));
						}
					}
				}
				else
				{
					// ドキュメント名変更なし、またはドキュメント名が2文字以上の場合
					Retry(() =>
					{
						resultApi = DocuWorksAPI.XDW_InsertDocumentToBinderW(mParentBinder.Handle, documentNo, documentFileName);
						return (resultApi != -2147024864);
					}
					);

					if (resultApi != RESULT_API_NORMAL_END)
					{
						throw new DocuWorksException(new DocuWorksException.StackInfo(1), resultApi, string.Format("ドキュメントの追加に失敗しました。指定された値 [{0}] [{1}] [{2}]", mParentBinder.FileName, documentNo, documentFileName));
					}

					// Runs only after a successful insert, and documentNo then addresses the
					// document just added, so the name is applied to it.
					if (fileName != documentName)
					{
						resultApi = DocuWorksAPI.XDW_SetDocumentNameInBinderW(mParentBinder.Handle, documentNo, documentName);
						if (resultApi != RESULT_API_NORMAL_END)
						{
							throw new DocuWorksException(new DocuWorksException.StackInfo(1), resultApi, string.Format("ドキュメント名の設定に失敗しました。指定された値 [{0}] [{1}] [{2}]", mParentBinder.FileName, documentNo, documentName));
						}

					}

				}

			}
			else
			{
				// Both the file's base name and the requested name are screened, since either one
				// would reach the plain calls below.
				bool isIncDoc = IncludedUnicodeChar(fileName);
				bool isIncSpe = IncludedUnicodeChar(documentName);
				if (isIncDoc || isIncSpe)
				{
					// Unicode文字を含む
					if (documentName.Length <= 1 && isIncSpe == true)
					{
						// A one-character requested name containing such a character is refused
						// before any file is copied.
						throw new DocuWorksException(new DocuWorksException.StackInfo(1), string.Format("サロゲートペアを除くUnicode文字1文字のドキュメント名は使用できません。指定された値 [{0}] [{1}]", documentNo, documentName));
					}

					using (DocuWorksIO.SafeWorkFolder slWork = new DocuWorksIO.SafeWorkFolder(DocuWorks.WorkFolder, "insertDocument"))
					{
						// The copy is named by position, so documentNo 3 gives "3.xdw" and the
						// inserted file name holds only digits.
						string documentFileNameNo = DocuWorksIO.Path.Combine(slWork.Path, string.Format("{0}.xdw", documentNo));
						try
						{
							DocuWorksIO.File.Copy(documentFileName, documentFileNameNo, DocuWorksIO.File.BehaviorWhenFileExists.Overwrite, DocuWorksIO.File.DestinationType.File, null);
						}
						catch
						{
							throw new DocuWorksException(new DocuWorksException.StackInfo(1), "ドキュメントファイルのコピーに失敗しました。指定された値 [" + documentFileName + "] → [" + documentFileNameNo + "]");
						}

						Retry(() =>
						{
							resultApi = DocuWorksAPI.XDW_InsertDocumentToBinder(mParentBinder.Handle, documentNo, documentFileNameNo);
							return (resultApi != -2147024864);
						}
						);


						if (resultApi != RESULT_API_NORMAL_END)
						{
							throw new DocuWorksException(new DocuWorksException.StackInfo(1), resultApi, string.Format("ドキュメントの追加に失敗しました。指定された値 [{0}] [{1}] [{2}]", mParentBinder.FileName, documentNo, documentFileNameNo));
						}

						// Always needed here, since the copy's name is a number; the
						// wide-character call is chosen when CheckVersion(7, 0, 0) is true.
						resultApi = DocuWorks.CheckVersion(7, 0, 0) ? DocuWorksAPI.XDW_SetDocumentNameInBinderW(mParentBinder.Handle, documentNo, documentName) : DocuWorksAPI.XDW_SetDocumentNameInBinder(mParentBinder.Handle, documentNo, documentName);
						if (resultApi != RESULT_API_NORMAL_END)
						{
							throw new DocuWorksException(new DocuWorksException.StackInfo(1), resultApi, string.Format("ドキュメント名の設定に失敗しました。指定された値 [{0}] [{1}] [{2}]", mParentBinder.FileName, documentNo, documentName));
						}
					}
				}
				else
				{
					// Same renamed-copy case as the wide-character branch, but inserted with the
					// plain call.
					if (fileName != documentName && documentName.Length <= 1)
					{
						// ドキュメント名変更＋ドキュメント名が1文字以下の場合

						using (DocuWorksIO.SafeWorkFolder slWork = new DocuWorksIO.SafeWorkFolder(DocuWorks.WorkFolder, "insertDocument"))
						{
							string documentFileNameSpecified = DocuWorksIO.Path.Combine(slWork.Path, (documentName + ".xdw"));
							try
							{
								DocuWorksIO.File.Copy(documentFileName, documentFileNameSpecified, DocuWorksIO.File.BehaviorWhenFileExists.Overwrite, DocuWorksIO.File.DestinationType.File, null);
							}
							catch
							{
								throw new DocuWorksException(new DocuWorksException.StackInfo(1), "ドキュメントファイルのコピーに失敗しました。指定された値 [" + documentFileName + "] → [" + documentFileNameSpecified + "]");
							}

							Retry(() =>
							{
								resultApi = DocuWorksAPI.XDW_InsertDocumentToBinder(mParentBinder.Handle, documentNo, documentFileNameSpecified);
								return (resultApi != -2147024864);
							}
							);

							if (resultApi != RESULT_API_NORMAL_END)
							{
								throw new DocuWorksException(new DocuWorksException.StackInfo(1), resultApi, string.Format("ドキュメントの追加に失敗しました。指定された値 [{0}] [{1}] [{2}]", mParentBinder.FileName, documentNo, documentFileNameSpecified));
							}

						}
					}
					else
					{
						// ドキュメント名変更なし、またはドキュメント名が2文字以上の場合
						Retry(() =>
						{
							resultApi = DocuWorksAPI.XDW_InsertDocumentToBinder(mParentBinder.Handle, documentNo, documentFileName);
							return (resultApi != -2147024864);
						}
						);

						if (resultApi != RESULT_API_NORMAL_END)
						{
							throw new DocuWorksException(new DocuWorksException.StackInfo(1), resultApi, string.Format("ドキュメントの追加に失敗しました。指定された値 [{0}] [{1}] [{2}]", mParentBinder.FileName, documentNo, documentFileName));
						}

						if (fileName != documentName)
						{
							// Sets the name only when it differs from the base file name, again
							// choosing the wide-character call by CheckVersion(7, 0, 0).
							resultApi = DocuWorks.CheckVersion(7, 0, 0) ? DocuWorksAPI.XDW_SetDocumentNameInBinderW(mParentBinder.Handle, documentNo, documentName) : DocuWorksAPI.XDW_SetDocumentNameInBinder(mParentBinder.Handle, documentNo, documentName);
							if (resultApi != RESULT_API_NORMAL_END)
							{
								throw new DocuWorksException(new DocuWorksException.StackInfo(1), resultApi, string.Format("ドキュメント名の設定に失敗しました。指定された値 [{0}] [{1}] [{2}]", mParentBinder.FileName, documentNo, documentName));
							}

						}

					}

				}

			}


		}

		#endregion
	}
}
