/*
 * Wraps System.IO file operations used elsewhere in the program: a lazy line reader, existence and
 * delete shortcuts, copy and move, and adding an allow rule to a file's access control list. Copy
 * and Move both resolve the real destination through GetDestinationFileName and report the name
 * used in a Result. GetDestinationFileName turns a folder into a full path and, in SeqNo mode,
 * picks the first free numbered name. Move either reuses Copy and then deletes the source, or does
 * a file-system move.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;

namespace Library.IO
{
    /// <summary>
    /// db:クラス説明＝ファイル操作
    /// </summary>
    public static class File
    {
        /// <summary>コピー先・移動先にファイルが存在するときの動作</summary>
        public enum BehaviorWhenFileExists
        {
            /// <summary>連番を付けた名前にする</summary>
            SeqNo,
            /// <summary>上書きする</summary>
            Overwrite,
        }

        /// <summary>コピー先・移動先の種類</summary>
        public enum DestinationType
        {
            /// <summary>コピー先はファイル名</summary>
            File,
            /// <summary>コピー先はフォルダー名 (元のファイル名で作成)</summary>
            Folder,
        }

        /// <summary>移動の方法</summary>
        public enum MoveMethod
        {
            /// <summary>ファイルシステムの移動</summary>
            Move,
            /// <summary>コピーしてから元を削除</summary>
            CopyDelete,
        }

        /// <summary>コピー・移動の結果</summary>
        public class Result
        {
            /// <summary>実際のコピー先・移動先のファイル名</summary>
            public string DestinationFileName { get; set; }
        }

        /// <summary>テキストを最後まで 1 行ずつ返す</summary>
        public static IEnumerable<string> Iterate(TextReader reader)
        {
            // Lines are produced lazily, one ReadLine per step of the caller's enumeration, and
            // the sequence ends when ReadLine returns null; the reader is not disposed here.
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                yield return line;
            }
        }

        public static bool Exists(string path) => System.IO.File.Exists(path);

        public static void Delete(string path) => System.IO.File.Delete(path);

        /// <summary>
        /// ファイルをコピーする。SeqNo のときは既存のファイルを避けて「名前 + 連番書式 (既定 "_{0:D4}") + 拡張子」にする。
        /// </summary>
        public static Result Copy(string sourceFileName, string destinationName, BehaviorWhenFileExists behavior, DestinationType destinationType, string seqNoFormat)
        {
            // The destination is resolved before copying, so SeqNo picks a name that does not
            // exist yet; the overwrite flag true is what lets the Overwrite behaviour replace an
            // existing file.
            var destination = GetDestinationFileName(sourceFileName, destinationName, behavior, destinationType, seqNoFormat);
            System.IO.File.Copy(sourceFileName, destination, true);
            return new Result() { DestinationFileName = destination };
        }

        /// <summary>ファイルを移動する。</summary>
        public static Result Move(string sourceFileName, string destinationName, BehaviorWhenFileExists behavior, DestinationType destinationType, MoveMethod moveMethod)
        {
            // Copy first, then delete: if the copy throws, Delete is never reached and the source
            // stays in place. The null format makes the copy use the default "_{0:D4}" suffix.
            if (moveMethod == MoveMethod.CopyDelete)
            {
                var result = Copy(sourceFileName, destinationName, behavior, destinationType, null);
                Delete(sourceFileName);
                return result;
            }
            var destination = GetDestinationFileName(sourceFileName, destinationName, behavior, destinationType, null);
            // System.IO.File.Move does not replace an existing file, so an existing destination is
            // deleted first; with SeqNo the resolved name is already free, so this matters for
            // Overwrite.
            if (Exists(destination)) Delete(destination);
            System.IO.File.Move(sourceFileName, destination);
            return new Result() { DestinationFileName = destination };
        }

        private static string GetDestinationFileName(string sourceFileName, string destinationName, BehaviorWhenFileExists behavior, DestinationType destinationType, string seqNoFormat)
        {
            // For Folder the source's file name is appended: source "C:\in\a.txt" with folder
            // "D:\out" gives "D:\out\a.txt".
            var destination = destinationType == DestinationType.Folder
                ? Path.Combine(destinationName, System.IO.Path.GetFileName(sourceFileName))
                : destinationName;
            // Overwrite mode, or a name not yet taken, returns the name as is; only SeqNo with an
            // existing file goes on to numbering.
            if (behavior != BehaviorWhenFileExists.SeqNo || !Exists(destination)) return destination;

            var baseName = Path.Combine(System.IO.Path.GetDirectoryName(destination), System.IO.Path.GetFileNameWithoutExtension(destination));
            var extension = System.IO.Path.GetExtension(destination);
            // Numbering starts at 1 with no upper bound and returns the first free name: if
            // "D:\out\a.txt" exists, the default format tries "D:\out\a_0001.txt", then
            // "a_0002.txt", and so on.
            for (var no = 1; ; no++)
            {
                var candidate = baseName + string.Format(seqNoFormat ?? "_{0:D4}", no) + extension;
                if (!Exists(candidate)) return candidate;
            }
        }

        /// <summary>ファイルにアクセス権を追加する</summary>
        public static void AddRightsToAccessControl(string userOrGroup, FileSystemRights rights, string fileName)
        {
            // Reads the current ACL, adds an Allow entry for the account and rights, and writes
            // the whole ACL back; nothing changes on disk until SetAccessControl runs.
            var security = System.IO.File.GetAccessControl(fileName);
            security.AddAccessRule(new FileSystemAccessRule(userOrGroup, rights, AccessControlType.Allow));
            System.IO.File.SetAccessControl(fileName, security);
        }
    }
}
