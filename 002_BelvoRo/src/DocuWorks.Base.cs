/*
 * Shared base for the DocuWorks wrapper classes. It provides static checks on file names, target
 * files, folders, documents and attribute keys, each of which throws DocuWorksException with a
 * message naming the bad value. It also has Retry overloads that forward to DocuWorksStandard and
 * a test for characters outside code page 932. The file checks are layered: ValidateFileForRead,
 * ValidateFileForWrite and ValidateFolder each run ValidateFileName first and pass stackCount + 1,
 * so the reported error location still points at their own caller. Unit-conversion factors and
 * output defaults are exposed as protected constants for derived classes.
 */
using System;
using System.Text;
using System.IO;
using DWORD = System.UInt32;
using int32_t = System.Int32;
using uint32_t = System.UInt32;
using uint8_t = System.Byte;

namespace BelvoRo
{
    /// <summary>
    /// Holds no instance state; ValidateDocumentHandle and ValidateAttributeName are instance
    /// methods, and every other helper is static.
    /// </summary>
    public abstract class DocuWorksBase
    {
        /// <summary>
        /// リトライ時 間隔
        /// </summary>
        protected static readonly int RETRY_API_WAIT_TIME = 200;
        /// <summary>
        /// API の正常終了
        /// </summary>
        protected const int RESULT_API_NORMAL_END = 0;
        /// <summary>
        /// インチ・ミリメートル 変換用
        /// </summary>
        protected static readonly double INCH_TO_MM = 25.4;
        /// <summary>
        /// ミリメートル・インチ 変換用
        /// </summary>
        protected static readonly double MM_TO_INCH = 0.03937;
        
        /// <summary>
        /// JPEG出力時のデフォルトの画質
        /// </summary>
        protected static readonly Int64 DEFAULT_JPEG_QUALITY = 90;

        /// <summary>
        /// TIFF出力時のデフォルトの圧縮形式
        /// </summary>
        protected static readonly Int64 DEFAULT_TIFF_COMPRESS = 5;


        /// <summary>
        /// ファイル名情報をチェックする
        /// </summary>
        /// <param name="fileName">対象のファイルの名前</param>
        /// <param name="fileType">エラー表示用のファイルの種類</param>
        /// <param name="stackCount">スタックトレースのレベルのうち、
        /// 何レベル目をエラー箇所として表示するかを整数値で設定</param>
        private static void ValidateFileName(string fileName, string fileType = "", int stackCount = 0)
        {
            // Null, empty and whitespace-only names all fail here, so the later checks can assume
            // a non-blank string.
            if (string.IsNullOrWhiteSpace(fileName))
            {
                // The StackInfo level adds one for this method's own frame, on top of whatever the
                // caller already added for its frames.
                throw new DocuWorksException(new DocuWorksException.StackInfo(stackCount + 1), fileType + "ファイル名が指定されていません。");
            }

            // Length is counted in Shift_JIS bytes, not characters: 255 ASCII characters pass, but
            // 128 full-width characters take 256 bytes and are rejected.
            if (System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(fileName) > 255)
            {
                throw new DocuWorksException(new DocuWorksException.StackInfo(stackCount + 1), string.Format("指定されたファイル名が長過ぎます。最大{0}バイトです。指定された値 [{1}]", 255, fileName));
            }
        }

        /// <summary>
        /// 読み込み用ファイルの存在チェック
        /// </summary>
        /// <param name="fileName">対象のファイルの名前</param>
        /// <param name="fileType">エラー表示用のファイルの種類</param>
        /// <param name="stackCount">スタックトレースのレベルのうち、
        /// 何レベル目をエラー箇所として表示するかを整数値で設定</param>
        protected static void ValidateFileForRead(string fileName, string fileType = "", int stackCount = 0)
        {
            // Passing stackCount + 1 makes ValidateFileName skip this frame as well as its own
            // when it names the error location.
            ValidateFileName(fileName, fileType, stackCount + 1);

            // File.Exists is false for a directory path, so a folder name fails here as a missing
            // file.
            if (!(File.Exists(fileName)))
            {
                throw new DocuWorksException(new DocuWorksException.StackInfo(stackCount + 1), "指定された" + fileType + "ファイルが見つかりません。指定された値 [" + fileName + "]");
            }
        }

        /// <summary>
        /// 書き込み用ファイルの存在チェック
        /// </summary>
        /// <param name="fileName">対象のファイルの名前</param>
        /// <param name="fileType">エラー表示用のファイルの種類</param>
        /// <param name="stackCount">スタックトレースのレベルのうち、
        /// 何レベル目をエラー箇所として表示するかを整数値で設定</param>
        protected static void ValidateFileForWrite(string fileName, string fileType = "", int stackCount = 0)
        {
            ValidateFileName(fileName, fileType, stackCount + 1);

            // For a bare name such as "out.xdw" the directory part is empty, so the folder test
            // below is skipped and the name is taken relative to the current directory.
            string folder = Path.GetDirectoryName(fileName);
            if(0 < folder.Length)
            {
                // Only the parent folder has to exist; an existing file at the target path is not
                // checked and passes.
                if (!(Directory.Exists(folder)))
                {
                    throw new DocuWorksException(new DocuWorksException.StackInfo(stackCount + 1), "指定された" + fileType + "ファイルのフォルダーが見つかりません。指定された値 [" + fileName + "]");
                }
            }
        }

        /// <summary>
        /// フォルダーの存在チェック
        /// </summary>
        /// <param name="folderName">対象のフォルダーの名前</param>
        /// <param name="stackCount">スタックトレースのレベルのうち、
        /// 何レベル目をエラー箇所として表示するかを整数値で設定</param>
        protected static void ValidateFolder(string folderName, int stackCount = 0)
        {
            // A folder name gets the same non-blank and 255-byte Shift_JIS rules as a file name,
            // with no type label in the message.
            ValidateFileName(folderName, "", stackCount + 1);

            if(0 < folderName.Length)
            {
                // A path naming an existing file rather than a folder fails here, because
                // Directory.Exists is false for files.
                if (!(Directory.Exists(folderName)))
                {
                    throw new DocuWorksException(new DocuWorksException.StackInfo(stackCount + 1), "指定されたフォルダーが見つかりません。指定された値 [" + folderName + "]");
                }
            }
        }

        /// <summary>
        /// メソッドの実行リトライを行なう
        /// </summary>
        /// <param name="targetMethod">呼び出すメソッド。boolを戻す</param>
        /// <returns>true: 処理を実行した,  false: 指定時間をオーバーしたので処理を実行しなかった</returns>
        protected static bool Retry(Func<bool> targetMethod)
        {
            // All three overloads forward unchanged to DocuWorksStandard.Retry, so timing,
            // cancellation and the meaning of the result all come from there.
            return DocuWorksStandard.Retry(targetMethod);
        }

        /// <summary>
        /// メソッドの実行リトライを行なう
        /// </summary>
        /// <param name="targetMethod">呼び出すメソッド。boolを戻す</param>
        /// <param name="retryTimeoutMilliSeconds">リトライ時間（ミリ秒）</param>
        /// <returns>true: 処理を実行した,  false: 指定時間をオーバーしたので処理を実行しなかった</returns>
        protected static bool Retry(Func<bool> targetMethod, int retryTimeoutMilliSeconds)
        {
            return DocuWorksStandard.Retry(targetMethod, retryTimeoutMilliSeconds);
        }

        /// <summary>
        /// メソッドの実行リトライを行なう
        /// </summary>
        /// <param name="targetMethod">呼び出すメソッド。boolを戻す</param>
        /// <param name="cancelMethod">呼び出すメソッド。boolを戻す</param>
        /// <param name="retryTimeoutMilliSeconds">リトライ時間（ミリ秒）</param>
        /// <returns>true: 処理を実行した,  false: 指定時間をオーバーしたので処理を実行しなかった</returns>
        protected static bool Retry(Func<bool> targetMethod, Func<bool> cancelMethod, int retryTimeoutMilliSeconds)
        {
            return DocuWorksStandard.Retry(targetMethod, cancelMethod, retryTimeoutMilliSeconds);
        }

        /// <summary>
        /// 文字列にUnicode文字が含まれているかを返す
        /// </summary>
        protected static bool IncludedUnicodeChar(string value)
        {
            Encoding enc = Encoding.GetEncoding(932);
            // Characters that code page 932 cannot hold are replaced during encoding, so the round
            // trip changes the string: "abc" gives false, while a string containing an emoji gives
            // true.
            return value != enc.GetString(enc.GetBytes(value));
        }

        /// <summary>
        /// ドキュメントの状態をチェックする
        /// </summary>
        /// <param name="parentDocument">対象のドキュメント</param>
        /// <param name="stackCount">スタックトレースのレベルのうち、
        /// 何レベル目をエラー箇所として表示するかを整数値で設定</param>
        protected void ValidateDocumentHandle(DocuWorksDocument parentDocument, int stackCount = 0)
        {
            // ドキュメントをセットされていない
            if (parentDocument == null)
            {
                throw new DocuWorksException(new DocuWorksException.StackInfo(stackCount + 1), "ドキュメントが指定されていません。");
            }
            
            // The handle is read once and tested for both null and a zero pointer; either case is
            // reported as a closed document.
            var handle = parentDocument.Handle;
            // ドキュメントをクローズされた
            if (handle == null || handle.Value == IntPtr.Zero)
            {
                throw new DocuWorksException(new DocuWorksException.StackInfo(stackCount + 1), "ドキュメントはクローズされています。");
            }
        }

        /// <summary>
        /// アトリビュートの key 情報をチェックする
        /// </summary>
        /// <param name="attributeName">対象のアトリビュートの名前</param>
        /// <param name="attributeType">エラー表示用のアトリビュートの種類</param>
        /// <param name="stackCount">スタックトレースのレベルのうち、
        /// 何レベル目をエラー箇所として表示するかを整数値で設定</param>
        protected void ValidateAttributeName(string attributeName, string attributeType = "", int stackCount = 0)
        {
            // Only null and "" are rejected; a whitespace-only key such as " " passes, unlike file
            // names, which must not be blank.
            if(string.IsNullOrEmpty(attributeName))
            {
                throw new DocuWorksException(new DocuWorksException.StackInfo(stackCount + 1), "空文字列を" + attributeType + "アトリビュートのキーに使用する事はできません。指定されたキー [" + attributeName + "]");
            }
        }
    }
}
