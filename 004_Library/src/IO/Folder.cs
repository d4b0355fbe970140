/*
 * Static Windows file-system helpers: creating a folder only if it does not exist yet (with a
 * numbered fallback), deleting with retries, sending to the recycle bin through the shell, and
 * adding an Allow rule to a whole folder tree. The larger part lists folder contents by calling
 * FindFirstFile/FindNextFile directly, turns each find record into a FileInfo snapshot, and
 * filters names with case-insensitive regexes built from wildcard patterns. The glob layer splits
 * a path with wildcard segments into folder lookups, resolves each segment to matching folders,
 * and runs the plain listing in every folder it reaches. Thin overloads split a "folder\pattern"
 * path, accept several paths, or turn results into path strings. The core listing methods are
 * iterators, so the search runs only while the caller enumerates.
 */
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.AccessControl;
using System.Security.Permissions;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;
using Library.IO;
using Library.Tasks;

namespace Library.IO
{
    /// <summary>
    /// Every member is static; the nested FileInfo and the Win32 declarations below serve the
    /// listing methods.
    /// </summary>
    public class Folder : Base
    {
        #region フィールド

        /// <summary>
        /// Win32 error code compared with the last error after CreateDirectory fails, to tell an
        /// existing folder apart from every other failure.
        /// </summary>
        private static readonly int ERROR_ALREADY_EXISTS = 183;

        #endregion
        #region 定数

        /// <summary>
        /// Flag telling FormatMessage to look the error code up in the system message table; used
        /// when FindFirstFile fails.
        /// </summary>
        private const int FORMAT_MESSAGE_FROM_SYSTEM = 0x00001000;

        #endregion
        #region 使用するWin32 API

        /// <summary>
        /// Win32 CreateDirectory fails instead of succeeding quietly when the target exists, which
        /// CreateFolderExclusive depends on. A zero security-attributes pointer gives the new
        /// folder default security.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool CreateDirectory(string lpPathName, IntPtr lpSecurityAttributes);

        //引数がCharSet.Autoでは大文字小文字を区別してしまったので、直接CharSet.Unicodeで指定
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern SafeFindHandle FindFirstFile(string fileName, [In, Out] ref WIN32_FIND_DATA findData);

        //引数がCharSet.Autoでは大文字小文字を区別してしまったので、直接CharSet.Unicodeで指定
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool FindNextFile(SafeFindHandle hndFindFile, [In, Out] ref WIN32_FIND_DATA findData);

        /// <summary>
        /// Writes the system text for an error code into the StringBuilder, up to nSize characters.
        /// </summary>
        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int FormatMessage(int dwFlags, IntPtr lpSource, int dwMessageId, int dwLanguageId, StringBuilder lpBuffer, int nSize, IntPtr Arguments);

        #endregion
        #region Win32構造体

        /// <summary>
        /// Managed image of the Win32 find record. The field order and the fixed string sizes must
        /// match the native layout, because FindFirstFile and FindNextFile write straight into it
        /// by reference.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto), Serializable(), BestFitMapping(false)]
        internal struct WIN32_FIND_DATA
        {
            public FileAttributes fileAttributes;
            /// <summary>
            /// Each timestamp arrives as two 32-bit halves of a FILETIME; FileInfo joins them
            /// again.
            /// </summary>
            public uint creationTime_lowDateTime;
            public uint creationTime_highDateTime;
            public uint lastAccessTime_lowDateTime;
            public uint lastAccessTime_highDateTime;
            public uint lastWriteTime_lowDateTime;
            public uint lastWriteTime_highDateTime;
            /// <summary>
            /// The size is split the same way, with the high half stored before the low half.
            /// </summary>
            public uint fileSizeHigh;
            public uint fileSizeLow;
            public uint reserved0;
            public uint reserved1;
            /// <summary>
            /// Fixed 260-character buffer. The name is relative to the searched folder, so FileInfo
            /// joins it with that folder.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string fileName; //全パスじゃない
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
            public string alternateFileName;
        }

        /// <summary>
        /// Owns one find handle and closes it with FindClose when disposed or finalized. A value of
        /// 0 or -1 marks a failed FindFirstFile; such a handle counts as invalid and is not closed.
        /// </summary>
        private sealed class SafeFindHandle : SafeHandleZeroOrMinusOneIsInvalid
        {
            #region 使用するWin32 API

            [DllImport("kernel32.dll", SetLastError = true)]
            [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
            private static extern bool FindClose(IntPtr handle);

            #endregion

            /// <summary>
            /// The marshaller creates instances through this constructor when FindFirstFile
            /// returns. base(true) makes this wrapper the owner that releases the handle.
            /// </summary>
            [SecurityPermissionAttribute(SecurityAction.LinkDemand, UnmanagedCode = true)]
            internal SafeFindHandle()
                : base(true)
            {
            }

            /// <summary>
            /// Called by the SafeHandle machinery for a valid handle only; returns whether
            /// FindClose succeeded.
            /// </summary>
            protected override bool ReleaseHandle()
            {
                return FindClose(this.handle);
            }
        }

        #endregion
        #region 共通関数

        /// <summary>
        /// 指定したパスにフォルダが存在する場合には、FolderAlreadyExistsExceptionの例外が発生する
        /// </summary>
        /// <param name="path"></param>
        public static void CreateFolderExclusive(string path)
        {
            // GetDirectoryName returns an empty string for a bare name and null for a root; in
            // both cases no parent is created. Directory.CreateDirectory builds every missing
            // parent and leaves existing ones alone, so only the last level is created
            // exclusively.
            string dir = System.IO.Path.GetDirectoryName(path);
            if (!String.IsNullOrEmpty(dir))
            {
                //System.IO.Directory.CreateDirectoryで作成すると...
                //短縮ファイル名が小文字で保存される問題が発生...
                //NTFSでは大文字小文字の区別がまったくつかないのにDBに保存してしまう大馬鹿者..
                System.IO.Directory.CreateDirectory(dir);
            }
            // Only the final folder goes through Win32 CreateDirectory, which returns false if the
            // folder exists. Because of this, two callers racing for one name cannot both succeed.
            if (!CreateDirectory(path, IntPtr.Zero))
            {
                // Reads the error saved from the failing call; SetLastError = true makes it
                // available here.
                int error = Marshal.GetLastWin32Error();

                // The existing-folder case gets its own exception type, so
                // CreateFolderExclusiveAddSerialNumber can catch it and try the next name.
                if (error == ERROR_ALREADY_EXISTS)
                {
                    throw new FolderAlreadyExistsException("フォルダーの作成に失敗しました。指定されたフォルダーは存在します。 " + path);
                }
                else
                {
                    // Every other code, such as missing rights or an invalid path, surfaces as a
                    // Win32Exception that carries the code.
                    throw new Win32Exception(error);
                }
            }
        }

        /// <summary>
        /// Creates a new folder named path plus "~" plus a number and returns that name; for
        /// "C:\out" the attempts look like "C:\out~N". Numbers are tried in the order
        /// Standard.Range(1024 * 1024) yields them, until one name is free.
        /// </summary>
        public static string CreateFolderExclusiveAddSerialNumber(string path)
        {
            string answerFolderName = null;
            bool ok = false;
            // Each attempt is an exclusive create, so the first free number wins even while other
            // processes create folders at the same time.
            foreach (int n in Standard.Range(1024 * 1024))
            {
                // The catch filter matches exactly FolderAlreadyExistsException and no subclass.
                // Any other failure, such as missing rights, leaves the loop at once as an
                // exception.
                try
                {
                    //フォルダー名が重複したか...
                    answerFolderName = String.Format("{0}~{1}", path, n);
                    CreateFolderExclusive(answerFolderName);
                    ok = true;
                    break;
                }
                catch (Exception ex) when (ex.GetType() == typeof(FolderAlreadyExistsException))
                {
                    //次の番号でリトライ
                }
            }
            // ok stays false only when every number produced by the range was already taken.
            if (!ok)
            {
                throw new IOException("連番付きフォルダーの作成に失敗しました。 " + path);
            }
            // On success this holds the last name tried, which is the folder just created.
            return answerFolderName;
        }

        /// <summary>
        /// 指定したフォルダーを削除する
        /// 別スレッドなどでフォルダーが使用されている場合に削除に失敗する可能性があるので
        /// リトライを実施する
        /// </summary>
        /// <param name="sourceFolderName"></param>
        public static void Delete(string sourceFolderName)
        {
            // Keeps the most recent failure so the final message can name it; stays null if no
            // attempt failed.
            Exception exception = null;
            // Standard.Retry calls the lambda, which returns true on success and false on failure.
            // That method decides how often and how long to retry.
            bool isFolderNameSuccess = Standard.Retry(() =>
            {
                try
                {
                    // recursive = true removes every file and subfolder together with the folder.
                    System.IO.Directory.Delete(sourceFolderName, true);
                }
                catch (Exception ex)
                {
                    exception = ex;
                    return false;
                }
                return true;
            });
            // The ?. operators keep the message from throwing when no exception was captured.
            if (!isFolderNameSuccess)
            {
                //リトライに失敗...
                throw new Exception("フォルダーの削除リトライに失敗しました。 " + sourceFolderName + " (" + exception?.GetType().FullName + ": " + exception?.Message + ")");
            }
        }

        /// <summary>
        /// 指定したディレクトリをごみ箱に入れる
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="sourceFolderName"></param>
        public static void Remove(IntPtr handle, string sourceFolderName, bool allowUndo = true)
        {
            // Silent, no confirmation, no mkdir confirmation and no error UI, so the shell never
            // waits for user input. Failures come back only as the return code.
            FOFlags opt = FOFlags.FOF_SILENT | FOFlags.FOF_NOCONFIRMATION | FOFlags.FOF_NOCONFIRMMKDIR | FOFlags.FOF_NOERRORUI;
            // FOF_ALLOWUNDO sends the folder to the recycle bin; without it, the shell deletes the
            // folder permanently.
            if (allowUndo) opt = opt | FOFlags.FOF_ALLOWUNDO;

            // pFrom is a list of paths ended by a double null. The appended "\0" plus the
            // terminator added when the string is marshalled produce that ending.
            SHFILEOPSTRUCT op = new SHFILEOPSTRUCT()
            {
                hwnd = handle,
                wFunc = FOFunc.FO_DELETE,
                pFrom = sourceFolderName + "\0",    //ディレクトリの最後に「\」を付けつているか、付けていない状態で\0を次ぐと.Netの例外が発生するAPIエラー...
                pTo = null,
                fFlags = opt,
                fAnyOperationsAborted = false,
                hNameMappings = IntPtr.Zero,
                lpszProgressTitle = "Remove Folder",
            };
            // SHFileOperation returns 0 on success; any other value becomes a generic exception
            // that names the path.
            int result = SHFileOperation(ref op);
            if (result != 0)
            {
                throw new Exception("Windows API SHFileOperation でエラーが発生しました。指定されたファイルやフォルダーが存在しない。指定されたファイルやフォルダーに対するアクセス権が無い。指定されたフォルダーをカレントフォルダーにしているプロセスが存在する。指定されたファイルをオープンしているプロセスが存在する。などが考えられます。 " + sourceFolderName);
            }
        }

        /// <summary>
        /// 指定したフォルダをごみ箱に入れる
        /// </summary>
        /// <param name="sourceFileName"></param>
        public static void Remove(string sourceFileName, bool allowUndo = true)
        {
            // A zero window handle means the shell operation has no owner window.
            Remove(System.IntPtr.Zero, sourceFileName, allowUndo);
        }

        /// <summary>
        /// 指定したフォルダーに指定した権限のアクセス権を追加する
        /// </summary>
        /// <param name="userOrGroup">ユーザーまたはグループ名 例「アプリ開発部 ＆ 管理部｜Administrator」「NT AUTHORITY\SYSTEM」</param>
        /// <param name="rights">付与したい権限, 「and」で複数選択可 例「Write and Delete」「FullControl」</param>
        /// <param name="folderName"></param>
        public static void AddRightsToAccessControl(string userOrGroup, FileSystemRights rights, string folderName)
        {
            // One Allow rule with container and object inheritance, so subfolders and files that
            // inherit from this folder also receive it. The same rule object is reused for every
            // folder below.
            FileSystemAccessRule folderAccessRule = new FileSystemAccessRule(
                        userOrGroup,
                        rights,
                        InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, //このフォルダ以下すべてに反映
                        PropagationFlags.None,
                        AccessControlType.Allow
                        );
            // Checks one folder's ACL and writes it back only when the account lacks the requested
            // rights. A folder that no longer exists is skipped.
            Action<string> func = (_folderName) =>
            {
                DirectorySecurity access;
                if (System.IO.Directory.Exists(_folderName))
                {
                    access = System.IO.Directory.GetAccessControl(_folderName);
                }
                else
                {
                    return;
                }
                // hit means an Allow rule for the account exists; ok means one such rule already
                // covers every requested right.
                bool hit = false;
                bool ok = false;
                Console.WriteLine("--------");
                Console.WriteLine(_folderName);
                // Both explicit and inherited rules are read, with identities resolved to account
                // names. Rights already inherited from a parent therefore count as present and
                // cause no write. Each rule is also printed to the console.
                foreach (FileSystemAccessRule rule in access.GetAccessRules(true, true, typeof(NTAccount)))
                {
                    try
                    {
                        Console.WriteLine(
                            string.Format("{0} -- {1} -- {2}",
                            ((NTAccount)rule.IdentityReference).Value,
                            rule.InheritanceFlags,
                            rule.PropagationFlags)
                            );
                        if (((NTAccount)rule.IdentityReference).Value.ToLower() == userOrGroup.ToLower() && rule.AccessControlType == AccessControlType.Allow)
                        {
                            hit = true;
                            // All requested bits must be present. Asking for Write and Delete when
                            // only Write is granted leaves ok false, and the loop keeps looking.
                            if ((rule.FileSystemRights & rights) == rights)
                            {
                                ok = true;
                                break;
                            }
                        }
                    }
                    catch
                    {

                    }
                }
                // Tracks whether the in-memory ACL now differs, so SetAccessControl runs only when
                // needed.
                bool changed = false;
                if (hit)
                {
                    if (!ok)
                    {
                        // SetAccessRule replaces the account's explicit Allow rules on this folder
                        // with the new rule. Afterwards, the explicit grant is exactly the
                        // requested rights.
                        access.SetAccessRule(folderAccessRule);
                        changed = true;
                    }
                }
                else
                {
                    // No Allow rule exists for the account, so the new rule is added beside the
                    // existing ones.
                    access.AddAccessRule(folderAccessRule);
                    changed = true;
                }
                if (changed)
                {
                    System.IO.Directory.SetAccessControl(_folderName, access);
                }
            };
            // Nothing happens when folderName is not an existing folder.
            if (System.IO.Directory.Exists(folderName))
            {
                func(folderName);

                // Every subfolder at any depth is checked and updated on its own, not only through
                // inheritance.
                foreach (string dirName in System.IO.Directory.EnumerateDirectories(folderName, "*", System.IO.SearchOption.AllDirectories))
                {
                    func(dirName);
                }
                foreach (string fileName in System.IO.Directory.EnumerateFiles(folderName, "*", System.IO.SearchOption.AllDirectories))
                {
                    // Every file below is handed to File.AddRightsToAccessControl with the same
                    // account and rights.
                    File.AddRightsToAccessControl(userOrGroup, rights, fileName);
                }
            }
        }

        #endregion

        /// <summary>
        /// Snapshot of one find record; it is not refreshed from disk afterwards.
        /// </summary>
        [Serializable]
        public class FileInfo
        {
            public FileAttributes Attributes { get; private set; }
            /// <summary>
            /// The local times are computed from the stored UTC value on every read.
            /// </summary>
            public DateTime CreationTime { get { return CreationTimeUtc.ToLocalTime(); } }
            public DateTime CreationTimeUtc { get; private set; }
            public DateTime LastAccessTime { get { return LastAccessTimeUtc.ToLocalTime(); } }
            public DateTime LastAccessTimeUtc { get; private set; }
            public DateTime LastWriteTime { get { return LastWriteTimeUtc.ToLocalTime(); } }
            public DateTime LastWriteTimeUtc { get; private set; }
            public long Size { get; private set; }

            /// <summary>
            /// FolderFileName is FolderName joined with FileName. NormalizeFolderName turns both
            /// into full paths.
            /// </summary>
            public string FolderFileName { get; private set; }
            public string FolderName { get; private set; }
            public string FileName { get; private set; }

            /// <summary>
            /// IsFile and IsFolder are always opposites, both decided by the Directory attribute
            /// bit.
            /// </summary>
            public bool IsFile { get { return !Attributes.HasFlag(FileAttributes.Directory); } }
            public bool IsFolder { get { return Attributes.HasFlag(FileAttributes.Directory); } }

            public override string ToString()
            {
                return this.FolderFileName;
            }

            /// <summary>
            /// Used only by NormalizeFolderName, which fills the private setters through an object
            /// initializer.
            /// </summary>
            private FileInfo()
            {
            }

            /// <summary>
            /// dir is the searched folder exactly as given to EnumerateFileInfos, possibly
            /// relative, and is stored unchanged.
            /// </summary>
            internal FileInfo(string dir, WIN32_FIND_DATA findData)
            {
                this.Attributes = findData.fileAttributes;
                this.CreationTimeUtc = ConvertDateTime(findData.creationTime_highDateTime, findData.creationTime_lowDateTime);
                this.LastAccessTimeUtc = ConvertDateTime(findData.lastAccessTime_highDateTime, findData.lastAccessTime_lowDateTime);
                this.LastWriteTimeUtc = ConvertDateTime(findData.lastWriteTime_highDateTime, findData.lastWriteTime_lowDateTime);
                this.Size = CombineHighLow(findData.fileSizeHigh, findData.fileSizeLow);
                // Joined with the library's Path.Combine over a string array, the same join the
                // listing uses when it recurses.
                this.FolderFileName = Path.Combine(new string[] { dir, findData.fileName });
                this.FolderName = dir;
                this.FileName = findData.fileName;
            }

            /// <summary>
            /// Returns a new copy whose folder and full name went through
            /// System.IO.Path.GetFullPath, so relative parts resolve against the current directory.
            /// The original object is unchanged.
            /// </summary>
            internal FileInfo NormalizeFolderName()
            {
                return new FileInfo()
                {
                    Attributes = this.Attributes,
                    CreationTimeUtc = this.CreationTimeUtc,
                    LastAccessTimeUtc = this.LastAccessTimeUtc,
                    LastWriteTimeUtc = this.LastWriteTimeUtc,
                    Size = this.Size,
                    FolderFileName = System.IO.Path.GetFullPath(this.FolderFileName),
                    FolderName = System.IO.Path.GetFullPath(this.FolderName),
                    FileName = this.FileName,
                };
            }

            private static long CombineHighLow(UInt32 high, UInt32 low)
            {
                // Puts high into the upper 32 bits and ORs in low. For example, high 1 and low 5
                // give 4294967296 + 5 = 4294967301.
                return ((long)high << 32) | low;
            }

            private static System.DateTime ConvertDateTime(UInt32 high, UInt32 low)
            {
                // A FILETIME counts 100-nanosecond intervals. The two halves are rebuilt into one
                // 64-bit count and read as UTC.
                UInt64 fileTime = (((UInt64)high) << 32) + (((UInt64)low) << 0);
                return DateTime.FromFileTimeUtc((long)fileTime);
            }
        }

        #region Glob

        /// <summary>
        /// Matches a single regex metacharacter and captures it, so Replace can put a backslash in
        /// front of it.
        /// </summary>
        private static readonly Regex mReEscape = new Regex(@"([\.\$\^\{\[\(\|\)\*\+\?\\])");
        /// <summary>
        /// A bare drive such as "c:" or "D:", in any case.
        /// </summary>
        private static readonly Regex mReDriveLetter = new Regex(@"^(?i)[A-Z]:$");
        /// <summary>
        /// Exactly "." or "..": the entries a find returns for the folder itself and its parent,
        /// and the same tokens inside glob paths.
        /// </summary>
        private static readonly Regex mReDotToken = new Regex(@"^\.{1,2}$");

        /// <summary>
        /// 検索パターン *.cs → ^(?i).*\.cs$
        /// </summary>
        /// <param name="pattern"></param>
        /// <returns></returns>
        private static Regex searchPatternStringToRegex(string pattern)
        {
            // Escapes every metacharacter, then turns the escaped "*" into ".*" and the escaped
            // "?" into ".". For example, "a?.txt" becomes "a\?\.txt" and then "a.\.txt". The
            // anchors and (?i) make the match cover the whole name and ignore case.
            string re = mReEscape.Replace(pattern, @"\$1").Replace(@"\*", ".*").Replace(@"\?", ".");
            return new System.Text.RegularExpressions.Regex("^(?i)" + re + "$");
        }
    
        /// <summary>
        /// Reads every entry of one folder with FindFirstFile/FindNextFile and tests each name
        /// against the patterns in managed code; with AllFolders it also descends into subfolders.
        /// Flags choose files, folders or both, allow several ";"-separated patterns, and turn a
        /// failed open into an empty result instead of an exception. Nothing runs until enumeration
        /// starts, and the find handle is closed when the enumeration ends.
        /// </summary>
        public static IEnumerable<FileInfo> EnumerateFileInfos(String path, String searchPattern, SearchOption searchOption = SearchOption.TargetFile, Cancel cancel = null)
        {
            // When no Cancel is given, a new one is created so the checks below need no null
            // tests. The same object is passed into recursion, so one request stops every level.
            if (cancel == null) cancel = new Cancel();
            if (cancel.Request) yield break;

            WIN32_FIND_DATA findData = new WIN32_FIND_DATA();
            // The search always asks for "*", so the regex patterns alone decide what matches. The
            // using disposes the handle when the loop ends or when the caller stops early.
            using (SafeFindHandle sff = FindFirstFile(Path.Combine(new string[] { path, @"*" }), ref findData))
            {
                bool targetIsFile = searchOption.HasFlag(SearchOption.TargetFile);
                bool targetIsFolder = searchOption.HasFlag(SearchOption.TargetFolder);
                bool searchAllDirectories = searchOption.HasFlag(SearchOption.AllFolders);
                bool enableMultiPattern = searchOption.HasFlag(SearchOption.EnableMultiPattern);
                bool ignoreErrors = searchOption.HasFlag(SearchOption.IgnoreErrors);
                // With neither target flag set, files are listed.
                if (!targetIsFile && !targetIsFolder) targetIsFile = true;
                var patterns = new List<Regex>();
                if (enableMultiPattern)
                {
                    // "*.cs; *.txt;" splits into "*.cs", "*.txt" and an empty piece, which is
                    // skipped. If only empty pieces remain, the list is empty and nothing matches.
                    foreach (var pattern in Regex.Split(searchPattern, @"\s*;\s*"))
                    {
                        if (String.IsNullOrEmpty(pattern))
                        {
                            continue;
                        }
                        patterns.Add(searchPatternStringToRegex(pattern));
                    }
                }
                else
                {
                    // Without EnableMultiPattern, the whole string is one pattern, so a ";" in it
                    // is matched literally.
                    patterns.Add(searchPatternStringToRegex(searchPattern));
                }

                do
                {
                    // Only the first pass can see an invalid handle; later passes run only after
                    // FindNextFile succeeded on a valid one.
                    if (sff.IsInvalid)
                    {
                        if(ignoreErrors)
                        {
                            // continue jumps to the FindNextFile test, which fails for the invalid
                            // handle, so this folder yields nothing.
                            continue;
                        }
                        else
                        {
                            // The error saved from FindFirstFile, for example for a missing
                            // folder, becomes system text of at most 255 characters. That text is
                            // the exception message.
                            int errorCode = Marshal.GetLastWin32Error();
                            StringBuilder message = new StringBuilder(255);
                            FormatMessage(FORMAT_MESSAGE_FROM_SYSTEM,
                                                IntPtr.Zero,
                                                errorCode,
                                                0,          //Default Language
                                                message,
                                                message.Capacity,
                                                IntPtr.Zero);               
                            throw new System.Exception(message.ToString());
                        }
                    }
                    // Cancellation is checked once per entry. Breaking out leaves the loop and
                    // disposes the handle.
                    if (cancel.Request) break;

                    // Folder entries "." and ".." are skipped; recursing into them would revisit
                    // the same folders endlessly.
                    if (findData.fileAttributes.HasFlag(FileAttributes.Directory))
                    {
                        //めんどくさいので.netFramework側にあるメソッドを使う
                        if (mReDotToken.IsMatch(findData.fileName))
                        {
                        }
                        else
                        {
                            // The break makes a folder yield only once, even when several patterns
                            // match it.
                            if (targetIsFolder)
                            {
                                foreach (var pattern in patterns)
                                {
                                    if (pattern.IsMatch(findData.fileName))
                                    {
                                        yield return new FileInfo(path, findData);
                                        break;
                                    }
                                }
                            }
                            if (searchAllDirectories)
                            {
                                // The child path is this folder joined with the entry name; the
                                // pattern, options and cancel are passed on unchanged.
                                foreach (var childFileInfo in EnumerateFileInfos(Path.Combine(new string[] { path, findData.fileName }), searchPattern, searchOption, cancel))
                                {
                                    // Stops the whole nested enumeration at once after a cancel
                                    // request, not only the current level.
                                    if (cancel.Request) yield break;
                                    yield return childFileInfo;
                                }
                            }
                        }
                    }
                    else if (targetIsFile)
                    {
                        // Files are tested only when files are targeted; the break keeps one yield
                        // per file.
                        foreach (var pattern in patterns)
                        {
                            if (pattern.IsMatch(findData.fileName))
                            {
                                yield return new FileInfo(path, findData);
                                break;
                            }
                        }
                    }
                } while (FindNextFile(sff, ref findData));
            }
        }
        /// <summary>
        /// Accepts a single path that is either a folder or "folder\pattern". An existing folder or
        /// a blank path is listed with "*"; anything else is split, so "C:\src\*.cs" lists "C:\src"
        /// with "*.cs". The Directory.Exists check runs at call time, not during enumeration.
        /// </summary>
        public static IEnumerable<FileInfo> EnumerateFileInfos(String path, SearchOption searchOption = SearchOption.TargetFile, Cancel cancel = null)
        {
            var dir = path;
            var pattern = "*";
            if (System.IO.Directory.Exists(path) || String.IsNullOrWhiteSpace(path))
            {
            }
            else
            {
                dir = System.IO.Path.GetDirectoryName(path);
                pattern = System.IO.Path.GetFileName(path);
            }
            return EnumerateFileInfos(dir, pattern, searchOption, cancel);
        }
        /// <summary>
        /// Concatenates the results of each path in order; duplicates across paths are kept.
        /// </summary>
        public static IEnumerable<FileInfo> EnumerateFileInfos(IEnumerable<String> paths, SearchOption searchOption = SearchOption.TargetFile, Cancel cancel = null)
        {
            foreach (var path in paths)
            {
                foreach (var fi in EnumerateFileInfos(path, searchOption, cancel))
                {
                    yield return fi;
                }
            }
        }
        /// <summary>
        /// Returns the same lazy sequence as EnumerateFileInfos; nothing is collected into a list
        /// here.
        /// </summary>
        public static IEnumerable<FileInfo> GetFileInfos(String path, String searchPattern, SearchOption searchOption = SearchOption.TargetFile, Cancel cancel = null)
        {
            return EnumerateFileInfos(path, searchPattern, searchOption, cancel);
        }
        public static IEnumerable<FileInfo> GetFileInfos(String path, SearchOption searchOption = SearchOption.TargetFile, Cancel cancel = null)
        {
            return EnumerateFileInfos(path, searchOption, cancel);
        }
        public static IEnumerable<FileInfo> GetFileInfos(IEnumerable<String> paths, SearchOption searchOption = SearchOption.TargetFile, Cancel cancel = null)
        {
            foreach (var path in paths)
            {
                foreach (var fi in EnumerateFileInfos(path, searchOption, cancel))
                {
                    yield return fi;
                }
            }
        }

        /// <summary>
        /// glob形式を含んでいる場合にだけ有効な列挙情報を取得する
        /// </summary>
        /// <param name="path"></param>
        /// <param name="searchPattern"></param>
        /// <param name="searchOption"></param>
        /// <param name="cancel"></param>
        /// <returns></returns>
        public static IEnumerable<FileInfo> EnumerateGlobFileInfos(String path, String searchPattern, SearchOption searchOption = SearchOption.TargetFile, Cancel cancel = null)
        {
            var segments = new List<string>();

            // When the folder part has no wildcard, as judged by
            // Path.FileNameContainsWildcardChar, the segment walk is skipped and the folder is
            // listed directly.
            if (string.IsNullOrEmpty(path) || !Path.FileNameContainsWildcardChar(path))
            {
                //セグメント指定がない場合なので通常の列挙で処理
                foreach (var fi in EnumerateFileInfos(path, searchPattern, searchOption, cancel))
                {
                    yield return fi;
                }
                yield break;
            }

            //Win32のメソッドにセグメント指定情報を送っても無意味なので分解して
            bool unc = path.StartsWith(@"\\");
            // Splitting on "\" and dropping empty pieces also removes the leading "\\" of a UNC
            // path, which is why unc was read just before. For example, "src\*\bin" becomes "src",
            // "*", "bin".
            segments = path.Split('\\').Where(_ => !String.IsNullOrEmpty(_)).ToList();
            //
            //文字列的に末尾が「**」なので、末尾の「**」をやめて、すべての指定を「**」にする
            //このとき「**」はサブディレクトリすべてを見るという動きになるが、末尾が「**」は自分自身のフォルダを「**」で再帰する
            //であれば「-r」オプションを付与したのと同じことになるのでかまわないだろう。
            //指定パターンに「**」が含まれていない場合でも同じですべてのフォルダーを列挙するので、注意が必要。
            //
            if (segments[segments.Count - 1] == "**" && !searchOption.HasFlag(SearchOption.AllFolders))
            {
                // A trailing "**" means every folder below the last fixed one. The final listing
                // covers that by recursing on its own.
                searchOption = searchOption | SearchOption.AllFolders;
            }

            //先頭が.とか、ドライブ名とか（はた）「\\」から始まっている場合は、先頭指定をホルダセグメントを組み合わせ補正する。
            string rootFolder = "";
            // segmentOffset counts the leading segments folded into rootFolder, which the walk
            // then skips.
            int segmentOffset = 0;
            if (0 < segments.Count)
            {
                // ".", ".." or a drive letter becomes the starting folder. For other relative
                // paths, rootFolder stays empty.
                if (mReDotToken.IsMatch(segments[0]) || mReDriveLetter.IsMatch(segments[0]))
                {
                    rootFolder = segments[0];
                    segmentOffset = 1;
                }
                else if (unc)
                {
                    // For a UNC path, the server name and, when present, the share name are joined
                    // together as the starting folder.
                    rootFolder = @"\\" + segments[0];
                    segmentOffset = 1;
                    if (1 < segments.Count)
                    {
                        rootFolder = Path.Combine(new string[] { rootFolder, segments[1] });
                        segmentOffset++;
                    }
                }
            }

            // Local recursive iterator that yields every folder path matching the segments from
            // segmentIndex onward, starting in the folder named by segment. Literal "." and ".."
            // are appended to the path, "**" makes the next lookup search every depth, and any
            // other segment is a folder-name pattern. Each matching folder is followed with the
            // next segment until none remain. Lookups list folders only and ignore errors, so a
            // missing folder simply yields no matches.
            IEnumerable<string> SkipGlobEnumeratePath(string segment, int segmentIndex)
            {
                //末尾までついたらそのまま列挙する
                if (segments.Count <= segmentIndex)
                {
                    yield return segment;
                    yield break;
                }

                //「.」「..」は直接「Combin」すると「.\.」文字列が作成されて、具合が悪い
                //まあこれは文字列を後で補正すればいいんだけれど、Win32APIにバグなのか、直接「.\.」を処理させると
                //エラー２(ファイルが異常)発生、Skipで「.」を使った場合はエラー 2170575489 (ファイル名、ディレクトリ名、またはボリュームラベルの構文が間違っています。)とか吐く
                //やってらんねーわ...
                SearchOption innerSearchOption = SearchOption.TargetFolder | SearchOption.IgnoreErrors;
                // Consumes leading ".", ".." and "**" segments before the next real pattern.
                // segmentIndex advances together with index so the two stay aligned.
                foreach (int index in Standard.Range(segmentIndex, segments.Count))
                {
                    if (mReDotToken.IsMatch(segments[index]))
                    {
                        segment = Path.Combine(new string[] { segment, segments[index] });
                        segmentIndex++;
                    }
                    else if (segments[index] == "**")
                    {
                        // Several "**" in a row act the same as one.
                        if (!innerSearchOption.HasFlag(SearchOption.AllFolders))
                        {
                            innerSearchOption |= SearchOption.AllFolders;
                        }
                        segmentIndex++;
                    }
                    else
                    {
                        // The first ordinary segment ends this loop; it is searched for below.
                        break;
                    }

                    //セグメント指定の末尾まで達した場合はそのまま列挙する
                    if (segments.Count <= segmentIndex)
                    {
                        yield return segment;
                        yield break;
                    }
                }

                // For "C:\src\*\bin", the lookup for "*" under src returns every subfolder of src,
                // and each one continues with "bin". After "**", AllFolders finds matching folders
                // at any depth. No Cancel is passed here, so cancellation stops only the outer
                // listing.
                foreach (var fi in EnumerateFileInfos(segment, segments[segmentIndex], innerSearchOption))
                {
                    foreach (var childFolderName in SkipGlobEnumeratePath(fi.FolderFileName, segmentIndex + 1))
                    {
                        yield return childFolderName;
                    }
                }
            }

            // Each folder the walk yields is listed with the caller's pattern, options and cancel.
            foreach (var s in SkipGlobEnumeratePath(rootFolder, segmentOffset))
            {
                foreach (var fi in EnumerateFileInfos(s, searchPattern, searchOption, cancel))
                {
                    yield return fi;
                }
            }
        }

        /// <summary>
        /// Splits path into folder and pattern the same way as the plain overload, then runs the
        /// glob walk.
        /// </summary>
        public static IEnumerable<FileInfo> EnumerateGlobFileInfos(String path, SearchOption searchOption = SearchOption.TargetFile, Cancel cancel = null)
        {
            var dir = path;
            var pattern = "*";
            if (System.IO.Directory.Exists(path) || String.IsNullOrWhiteSpace(path))
            {
            }
            else
            {
                dir = System.IO.Path.GetDirectoryName(path);
                pattern = System.IO.Path.GetFileName(path);
            }
            return EnumerateGlobFileInfos(dir, pattern, searchOption, cancel);
        }
        /// <summary>
        /// Concatenates glob results for each path in order, without removing duplicates.
        /// </summary>
        public static IEnumerable<FileInfo> EnumerateGlobFileInfos(IEnumerable<String> paths, SearchOption searchOption = SearchOption.TargetFile, Cancel cancel = null)
        {
            foreach (var path in paths)
            {
                foreach (var fi in EnumerateGlobFileInfos(path, searchOption, cancel))
                {
                    yield return fi;
                }
            }
        }
        /// <summary>
        /// Returns the same lazy sequence as the Enumerate form; the Get names collect nothing.
        /// </summary>
        public static IEnumerable<FileInfo> GetGlobFileInfos(String path, String searchPattern, SearchOption searchOption = SearchOption.TargetFile, Cancel cancel = null)
        {
            return EnumerateGlobFileInfos(path, searchPattern, searchOption, cancel);
        }
        public static IEnumerable<FileInfo> GetGlobFileInfos(String path, SearchOption searchOption = SearchOption.TargetFile, Cancel cancel = null)
        {
            return EnumerateGlobFileInfos(path, searchOption, cancel);
        }
        public static IEnumerable<FileInfo> GetGlobFileInfos(IEnumerable<String> paths, SearchOption searchOption = SearchOption.TargetFile, Cancel cancel = null)
        {
            foreach (var path in paths)
            {
                foreach (var fi in EnumerateGlobFileInfos(path, searchOption, cancel))
                {
                    yield return fi;
                }
            }
        }

        /// <summary>
        /// Reduces each result to its FolderFileName, which stays relative when the starting folder
        /// was relative.
        /// </summary>
        public static IEnumerable<string> EnumerateGlobFiles(String path, String searchPattern, SearchOption searchOption = SearchOption.TargetFile, Cancel cancel = null)
        {
            return EnumerateGlobFileInfos(path, searchPattern, searchOption, cancel).Select(_ => _.FolderFileName);
        }
        public static IEnumerable<string> EnumerateGlobFiles(String path, SearchOption searchOption = SearchOption.TargetFile, Cancel cancel = null)
        {
            return EnumerateGlobFileInfos(path, searchOption, cancel).Select(_ => _.FolderFileName);
        }
        public static IEnumerable<string> EnumerateGlobFiles(IEnumerable<String> paths, SearchOption searchOption = SearchOption.TargetFile, Cancel cancel = null)
        {
            return EnumerateGlobFileInfos(paths, searchOption, cancel).Select(_ => _.FolderFileName);
        }
        public static IEnumerable<string> GetGlobFiles(String path, String searchPattern, SearchOption searchOption = SearchOption.TargetFile, Cancel cancel = null)
        {
            return EnumerateGlobFiles(path, searchPattern, searchOption, cancel);
        }
        public static IEnumerable<string> GetGlobFiles(String path, SearchOption searchOption = SearchOption.TargetFile, Cancel cancel = null)
        {
            return EnumerateGlobFiles(path, searchOption, cancel);
        }
        public static IEnumerable<string> GetGlobFiles(IEnumerable<String> paths, SearchOption searchOption = SearchOption.TargetFile, Cancel cancel = null)
        {
            return EnumerateGlobFiles(paths, searchOption, cancel);
        }

        #endregion
        #region 置き換え

        /// <summary>
        /// [.\][..\]を反映して格納されている値がフルパスでないので、呼び出し元で「Path.GetFullPath(fileName)」すること
        /// </summary>
        /// <param name="path"></param>
        /// <param name="searchPattern"></param>
        /// <param name="searchOption"></param>
        /// <param name="cancel"></param>
        /// <returns></returns>
        public static IEnumerable<string> EnumerateFiles(String path, String searchPattern, System.IO.SearchOption searchOption = System.IO.SearchOption.TopDirectoryOnly, Cancel cancel = null)
        {
            if (cancel == null) cancel = new Cancel();

            //文字列を加工するのは処理時間がかかるので、最小限処理になるように
            Func<string, string> rawFileNameMethod = fileName => fileName;
            // Removes the first two characters, the ".\" that Directory.EnumerateFiles puts in
            // front of each result when searching "."; for example, ".\sub\a.txt" becomes
            // "sub\a.txt".
            Func<string, string> removeLeadingDotMethod = fileName => fileName.Substring(2);
            var returnFileNameMethod = rawFileNameMethod;
            // Only a blank path is rewritten; an explicit "." keeps its ".\" prefix.
            if(string.IsNullOrWhiteSpace(path))
            {
                path = ".";
                returnFileNameMethod = removeLeadingDotMethod;
            }

            // Directory.EnumerateFiles applies the standard wildcard matching and throws for a
            // missing folder. cancel is checked before each result.
            foreach (var fileName in System.IO.Directory.EnumerateFiles(path, searchPattern, searchOption))
            {
                if (cancel.Request) break;
                yield return returnFileNameMethod(fileName);
            }
        }
        /// <summary>
        /// Uses the same folder-or-pattern split as the other single-path overloads, then lists
        /// with System.IO.
        /// </summary>
        public static IEnumerable<string> EnumerateFiles(String path, System.IO.SearchOption searchOption = System.IO.SearchOption.TopDirectoryOnly, Cancel cancel = null)
        {
            var dir = path;
            var pattern = "*";
            if (System.IO.Directory.Exists(path) || String.IsNullOrWhiteSpace(path))
            {
            }
            else
            {
                dir = System.IO.Path.GetDirectoryName(path);
                pattern = System.IO.Path.GetFileName(path);
            }
            return EnumerateFiles(dir, pattern, searchOption, cancel);
        }
        /// <summary>
        /// Concatenates results of each path in order, with no duplicate removal.
        /// </summary>
        public static IEnumerable<string> EnumerateFiles(IEnumerable<String> paths, System.IO.SearchOption searchOption = System.IO.SearchOption.TopDirectoryOnly, Cancel cancel = null)
        {
            foreach (var path in paths)
            {
                foreach (var fi in EnumerateFiles(path, searchOption, cancel))
                {
                    yield return fi;
                }
            }
        }
        public static IEnumerable<string> GetFiles(String path, String searchPattern, System.IO.SearchOption searchOption = System.IO.SearchOption.TopDirectoryOnly, Cancel cancel = null)
        {
            return EnumerateFiles(path, searchPattern, searchOption, cancel);
        }
        public static IEnumerable<string> GetFiles(String path, System.IO.SearchOption searchOption = System.IO.SearchOption.TopDirectoryOnly, Cancel cancel = null)
        {
            return EnumerateFiles(path, searchOption, cancel);
        }
        public static IEnumerable<string> GetFiles(IEnumerable<String> paths, System.IO.SearchOption searchOption = System.IO.SearchOption.TopDirectoryOnly, Cancel cancel = null)
        {
            return EnumerateFiles(paths, searchOption, cancel);
        }

        #endregion

        /// <summary>
        /// 列挙されるファイル情報を重複を除去し、絶対パスのみにして返す
        /// パス名は大文字小文字を区別して除去する
        /// </summary>
        public static IEnumerable<FileInfo> EnumerateNormalizeUniqueFullPath(IEnumerable<FileInfo> fileInfos)
        {
            //NTFSでは大文字小文字が区別されていないので、フォルダ名やファイル名の大文字小文字を区別して、重複指定しても存在する実態が一つなので
            //重複と判断して除去の対象にする。combine形式で文字列の正規化と絶対パスへの変換を実施する。
            System.Collections.Generic.Dictionary<string, bool> uniqueFolderFileNames = new Dictionary<string, bool>(Environment.OSVersion.Platform == PlatformID.Win32NT ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal);
            foreach (var fri in fileInfos)
            {
                // Duplicates are judged on the full path after normalizing. On Windows the dictionary
                // ignores case, so two paths that differ only in case count as one entry.
                var fi = fri.NormalizeFolderName();
                //重複判定
                if (uniqueFolderFileNames.ContainsKey(fi.FolderFileName))
                {
                    continue;
                }
                // The first occurrence is kept and later duplicates are skipped; otherwise the
                // input order is preserved.
                uniqueFolderFileNames[fi.FolderFileName] = true;
                //重複なし -> 列挙
                yield return fi;
            }
        }

        /// <summary>
        /// 指定した列挙のパス名を重複を除去し、絶対パスのみ返す
        /// パス名は大文字小文字を区別して除去する
        /// </summary>
        public static IEnumerable<string> EnumerateNormalizeUniqueFullPath(IEnumerable<string> paths)
        {
            //NTFSでは大文字小文字が区別されていないので、フォルダ名やファイル名の大文字小文字を区別して、重複指定しても存在する実態が一つなので
            //重複と判断して除去の対象にする。combine形式で文字列の正規化と絶対パスへの変換を実施する。
            System.Collections.Generic.Dictionary<string, bool> uniquePaths = new Dictionary<string, bool>(Environment.OSVersion.Platform == PlatformID.Win32NT ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal);
            foreach (var pri in paths)
            {
                // GetFullPath resolves against the current directory and collapses "." and "..".
                // On Windows, "a\..\B.TXT" and "b.txt" give the same key, so the second is
                // dropped. A null entry throws.
                var path = System.IO.Path.GetFullPath(pri);
                //重複判定
                if (uniquePaths.ContainsKey(path))
                {
                    continue;
                }
                // Only the first spelling of each path is recorded and returned.
                uniquePaths[path] = true;
                //重複なし -> 列挙
                yield return path;
            }
        }
    }
}
