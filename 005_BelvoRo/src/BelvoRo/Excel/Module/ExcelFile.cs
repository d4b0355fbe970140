/*
 * Opens the target file through SafeFileOperation (creating it if absent) and extracts its content
 * into a temporary file, which every workbook object then reads and writes. At most one of
 * NpoiFile and OpenXmlFile is held at a time, because each switch calls Close on the current
 * object before creating the other. Close records in mWriteBack whether any wrapped object's Close
 * returned true. Dispose then copies the temporary file back only when AutoSave and that flag are
 * both set, disposes the file operation and deletes the temporary file.
 */
using System;
using System.IO;
using Library.IO;

namespace BelvoRo.Excel.Module {
    /// <summary>
    /// zip化または暗号化されたファイルから、透過的に展開および圧縮しながら、Excelファイルを扱います。<para />
    /// xlsファイルについてはNPOIを使用し、それ以外はOpenXMLを使用します。<para />
    /// AutoSaveを有効にして、ファイルを閉じる時に、ファイル自動保存が試行されます。<para />
    /// 自動保存機能の提供を希望しない場合には、呼び出し元で明示的に保存する必要があります。<para />
    /// </summary>
    internal class ExcelFile :IDisposable
    {
        /// <summary>
        /// Wraps the target file; it fills the temporary file in the constructor and receives it
        /// back on dispose.
        /// </summary>
        private readonly SafeFileOperation mSafeFileOperation;
        /// <summary>
        /// Path that every NpoiFile and OpenXmlFile instance is opened on; it is deleted at
        /// dispose.
        /// </summary>
        private string mTemporaryFileName;
        /// <summary>
        /// Once set, this flag stays true, so a true Close result before a later switch still
        /// triggers the final write-back.
        /// </summary>
        private bool mWriteBack = false;

        /// <summary>
        /// 排他制御用のロックオブジェクトを保持します。
        /// </summary>
        private readonly object thisForLock = new object();

        /// <summary>
        /// Dispoase済の場合にはtrueを保持します。
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// 操作対象のファイル名を保持します。
        /// </summary>
        public string FileName { get; private set; } = string.Empty;

        /// <summary>
        /// CloseやDisposeの呼び出し時に、自動で保存を試行するかどうかを指定します。<para />
        /// 初期値は有効です。
        /// </summary>
        public bool AutoSave { get; set; } = true;

        /// <summary>
        /// NpoiFile型の操作用オブジェクトを取得します。
        /// </summary>
        public NpoiFile NpoiFile { get; private set; } = null;

        /// <summary>
        /// OpenXmlFile型の操作用オブジェクトを取得します。
        /// </summary>
        public OpenXmlFile OpenXmlFile { get; private set; } = null;

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        public ExcelFile(string fileName) {
            FileName = fileName;
            mSafeFileOperation = new SafeFileOperation(fileName, string.Empty, SafeFileOperation.OpenMode.OpenOrCreate, null);
            // GetTempFileName creates an empty file and returns its path; the extraction below
            // fills it.
            mTemporaryFileName = System.IO.Path.GetTempFileName();
            mSafeFileOperation.ExtractToFile(mTemporaryFileName);
        }

        /// <summary>
        /// NpoiFile型のオブジェクトを生成し、OpenXmlFileオブジェクトは破棄します。<para />
        /// </summary>
        public void SwitchToNpoi() {
            // When NPOI is already active the call does nothing and keeps the current object.
            if (NpoiFile is null) {
                Close();
                NpoiFile = new NpoiFile(mTemporaryFileName);
            }
        }

        /// <summary>
        /// OpenXmlFile型のオブジェクトを生成し、NpoiFileオブジェクトは破棄します。<para />
        /// </summary>
        public void SwitchToOpenXml() {
            // The check ignores case through ToLower, so "Book.XLS" is routed to NPOI and
            // OpenXmlFile stays null.
            if (FileName.ToLower().EndsWith(".xls")) {
                SwitchToNpoi();
                return;
            }
            if (OpenXmlFile is null) {
                Close();
                OpenXmlFile = new OpenXmlFile(mTemporaryFileName);
            }
        }

        /// <summary>
        /// 生成した操作用オブジェクトの後始末をします。
        /// </summary>
        public void Close() {
            if (!(NpoiFile is null)) {
                // A true result sets mWriteBack, while a false one never clears it.
                if (NpoiFile.Close() && !mWriteBack) {
                    mWriteBack = true;
                }
                NpoiFile.Dispose();
                // Nulling after Dispose makes a repeated Close call skip this block.
                NpoiFile = null;
            }
            if (!(OpenXmlFile is null)) {
                if (OpenXmlFile.Close() && !mWriteBack) { 
                    mWriteBack = true; 
                }
                OpenXmlFile.Dispose();
                OpenXmlFile = null;
            }
        }

        /// <summary>
        /// 内在型後始末機能処理
        /// </summary>
        public void Dispose() {
            lock (thisForLock) {
                // Later calls return at once, so the write-back and temp-file deletion run only
                // once.
                if (disposed) { return; }
                Dispose(true);
                GC.SuppressFinalize(this);
                // The flag is set only after Dispose(true) returns, so if it throws, a later
                // Dispose call runs the cleanup again.
                disposed = true;
            }
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~ExcelFile() {
            Dispose(false);
        }

        /// <summary>
        /// 後始末を実施します。
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing) {
            // Only the finalizer swallows a failure. From Dispose() it reaches the caller (Close,
            // CloseAll), so a failed write-back is not reported as saved.
            try {
                Close();
                // With AutoSave off, or with no Close having returned true, the original file is
                // left unchanged.
                if (AutoSave && mWriteBack) {
                    mSafeFileOperation.WriteBackFromFile(mTemporaryFileName);
                }
                mSafeFileOperation.Dispose();

                // Deletion comes after the write-back because WriteBackFromFile reads this file.
                Library.IO.File.Delete(mTemporaryFileName);
                return;
            } catch when (!disposing) {
                return;
            }
        }
    }
}
