/*
 * Declares the shell32 SHFileOperation entry point with its operation codes, flags and argument
 * structure. All of them are protected, so only derived classes use them. A caller fills an
 * SHFILEOPSTRUCT and passes it by ref.
 */
using System;
using System.Runtime.InteropServices;

namespace Library.IO
{
    /// <summary>
    /// db:クラス説明＝ファイル・フォルダー操作の基底
    /// <para>シェルのファイル操作 (SHFileOperation) の宣言を派生クラスに提供します。</para>
    /// </summary>
    public class Base
    {
        /// <summary>SHFileOperation の操作種別</summary>
        protected enum FOFunc : uint
        {
            FO_MOVE = 0x0001,
            FO_COPY = 0x0002,
            FO_DELETE = 0x0003,
            FO_RENAME = 0x0004,
        }

        /// <summary>SHFileOperation のフラグ</summary>
        [Flags]
        protected enum FOFlags : ushort
        {
            FOF_SILENT = 0x0004,
            FOF_NOCONFIRMATION = 0x0010,
            FOF_ALLOWUNDO = 0x0040,
            FOF_NOCONFIRMMKDIR = 0x0200,
            FOF_NOERRORUI = 0x0400,
        }

        /// <summary>SHFileOperation の引数</summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        protected struct SHFILEOPSTRUCT
        {
            public IntPtr hwnd;
            public FOFunc wFunc;
            /// <summary>
            /// The shell reads pFrom and pTo as lists separated by null characters and ending in a
            /// double null, so the string set here must already contain those terminators.
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)] public string pFrom;
            [MarshalAs(UnmanagedType.LPWStr)] public string pTo;
            /// <summary>
            /// The ushort base type matches the 16-bit flags field of the native structure.
            /// </summary>
            public FOFlags fFlags;
            [MarshalAs(UnmanagedType.Bool)] public bool fAnyOperationsAborted;
            public IntPtr hNameMappings;
            [MarshalAs(UnmanagedType.LPWStr)] public string lpszProgressTitle;
        }

        /// <summary>
        /// A return of zero means success; any other value is an error code.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        protected static extern int SHFileOperation(ref SHFILEOPSTRUCT lpFileOp);
    }
}
