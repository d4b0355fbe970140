/*
 * Provides the root object of the library and static services shared by every document. An
 * instance owns the dictionary of open documents, and Dispose closes them under a lock. The static
 * side writes debug lines to standard error and reads the installed version once, caching it under
 * a shared lock. CheckVersion compares that cached string to a requested version, and other
 * members use the result to choose between paired entry points. One resident STA thread is created
 * on demand and reused. Nested enums and classes describe annotation search conditions.
 */
global using DocuWorksIO = Library.IO;
global using DocuWorksStandard = Library.Standard;

using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Threading;

namespace BelvoRo
{
    /// <summary>
    /// DocuWorks ライブラリのルートクラス。
    /// 開かれたドキュメントを Documents プロパティで管理し、バージョン・デバッグ出力・作業フォルダー・STA スレッドを静的に提供する。
    /// </summary>
    public class DocuWorks : DocuWorksBase, IDisposable
    {
        /// <summary>
        /// デバッグ出力の有無
        /// </summary>
        public static bool Debug { get; set; } = false;

        /// <summary>
        /// 作業フォルダーの基底フォルダー (空のときはテンポラリフォルダー)
        /// </summary>
        public static string WorkFolder { get; set; } = "";

        /// <summary>
        /// 常駐 STA スレッド (InitializeStaThread / InitializeResidentStaThread の実行までは null)
        /// </summary>
        public static DocuWorksLib.ResidentThread ResidentStaThread { get; private set; }

        /// <summary>
        /// Started when the type is first initialized, so ElapsedDebugWriteLine reports
        /// milliseconds since the class was first used, not since the call.
        /// </summary>
        private static readonly Stopwatch mElapsed = Stopwatch.StartNew();
        /// <summary>
        /// Shared by Version and InitializeResidentStaThread, so concurrent first callers neither
        /// query the version twice nor create two STA threads.
        /// </summary>
        private static readonly object mStaticLock = new object();
        /// <summary>
        /// Stays null until a query succeeds. A failed query throws before assignment, so the next
        /// call asks the API again.
        /// </summary>
        private static string mVersion;

        /// <summary>
        /// Guarded by thisForLock. It is set only after Documents.Dispose returns, so if that call
        /// throws, a later Dispose tries again.
        /// </summary>
        private bool disposed = false;
        private readonly object thisForLock = new object();

        /// <summary>
        /// 開かれているドキュメント
        /// </summary>
        public DocuWorksDocumentDictionary Documents { get; private set; }

        /// <summary>
        /// 初期化ルーチン。
        /// </summary>
        public DocuWorks()
        {
            Documents = new DocuWorksDocumentDictionary(this);
        }

        /// <summary>
        /// 開かれている全ドキュメントを閉じる。
        /// </summary>
        public void Dispose()
        {
            lock (thisForLock)
            {
                // A second Dispose call returns here without touching Documents.
                if (disposed) { return; }
                Documents.Dispose();
                disposed = true;
            }
        }

        /// <summary>
        /// デバッグ出力 (Debug が true のときのみ)
        /// </summary>
        public static void DebugWriteLine()
        {
            if (Debug) { Console.Error.WriteLine(); }
        }

        /// <summary>
        /// デバッグ出力 (Debug が true のときのみ)
        /// </summary>
        public static void DebugWriteLine(string format, params object[] args)
        {
            // When no arguments are given, the text is written as is, so braces in it are not read
            // as format placeholders.
            if (Debug) { Console.Error.WriteLine(args.Length == 0 ? format : string.Format(format, args)); }
        }

        /// <summary>
        /// 経過時間 (ミリ秒) 付きのデバッグ出力
        /// </summary>
        public static void ElapsedDebugWriteLine(string format, params object[] args)
        {
            // The message is formatted first and passed as one argument. The time is right-aligned
            // in eight characters, so 153 ms gives "[     153ms] text".
            DebugWriteLine("[{0,8}ms] {1}", mElapsed.ElapsedMilliseconds, args.Length == 0 ? format : string.Format(format, args));
        }

        /// <summary>
        /// インストールされている DocuWorks のバージョン文字列 (XDW_GetInformation の VERSION)
        /// </summary>
        public static string Version()
        {
            lock (mStaticLock)
            {
                if (mVersion == null)
                {
                    // Receives the version text through the ref parameter. It is only kept if the
                    // result is 0.
                    string value = "";
                    int result = DocuWorksAPI.XDW_GetInformation(DocuWorksAPI.XDW_GI.VERSION, ref value);
                    if (result != 0) { throw new DocuWorksException(result, "DocuWorks のバージョン取得に失敗しました。"); }
                    mVersion = value;
                }
                return mVersion;
            }
        }

        /// <summary>
        /// インストールされているバージョンが指定のバージョン以上かを返す
        /// </summary>
        public static bool CheckVersion(int major, int minor = 0, int build = 0)
        {
            // Takes the first three digit runs as major, minor and build. Missing parts stay 0 and
            // extra runs are ignored, so "9" is read as 9.0.0. With "9.0.3" installed,
            // CheckVersion(8) returns true at the major step because 8 < 9. CheckVersion(9, 0, 4)
            // reaches the build step and returns false because 4 > 3.
            var numbers = Regex.Matches(Version(), @"\d+");
            int[] installed = new int[3];
            for (int i = 0; i < installed.Length && i < numbers.Count; i++) { installed[i] = int.Parse(numbers[i].Value); }
            if (installed[0] != major) { return major < installed[0]; }
            if (installed[1] != minor) { return minor < installed[1]; }
            return build <= installed[2];
        }

        /// <summary>
        /// OCR 機能が有効かを返す (XDW_GetInformation の OCRENABLER_STATE)
        /// </summary>
        public static bool IsEnabledForOcr
        {
            get
            {
                string value = "";
                // Version 7 and up use the W entry point, and older versions use the other one.
                int result = DocuWorks.CheckVersion(7) ? DocuWorksAPI.XDW_GetInformationW(DocuWorksAPI.XDW_GI.OCRENABLER_STATE, ref value) : DocuWorksAPI.XDW_GetInformation(DocuWorksAPI.XDW_GI.OCRENABLER_STATE, ref value);
                // Returns false when the API fails, when the value is not an integer, or when it
                // parses to 0.
                return result == 0 && int.TryParse(value, out int state) && state != 0;
            }
        }

        /// <summary>
        /// STA スレッドを初期化する (ページ自動正立用)
        /// </summary>
        public static void InitializeStaThread()
        {
            // Uses the same resident thread, so calling both initializers still leaves one thread.
            InitializeResidentStaThread();
        }

        /// <summary>
        /// 常駐 STA スレッドを初期化する (OCR・ページ自動正立用)
        /// </summary>
        public static void InitializeResidentStaThread()
        {
            lock (mStaticLock)
            {
                // Created only on the first call. Later calls keep the existing thread.
                if (ResidentStaThread == null) { ResidentStaThread = new DocuWorksLib.ResidentThread(ApartmentState.STA); }
            }
        }

        /// <summary>
        /// アノテーション検索条件の階層
        /// </summary>
        [Flags]
        public enum ANNOTATION_SEARCH_CONDITION_LEVEL
        {
            None = 0,
            Page = 1,
            Fusen = 2,
            Group = 4,
            Custom = 8,
        }

        /// <summary>
        /// アノテーション検索条件の比較演算子
        /// </summary>
        public enum ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR
        {
            Equal,
            NotEqual,
            GreaterThan,
            LessThan,
            GreaterThanOrEqual,
            LessThanOrEqual,
            Regex,
            RegexGlobalMatch,
        }

        /// <summary>
        /// アノテーション検索条件の論理演算子 (前の条件との結合)
        /// </summary>
        public enum ANNOTATION_SEARCH_CONDITION_LOGICAL_OPERATOR
        {
            Or,
            And,
        }

        /// <summary>
        /// 列挙値を保持するプロパティ
        /// </summary>
        public class PropertyCondition<T> where T : struct, Enum
        {
            public T Value { get; set; }

            public PropertyCondition(T value)
            {
                Value = value;
            }

            /// <summary>
            /// Uses Enum.HasFlag, which is true when every bit of flag is set in Value.
            /// </summary>
            public bool HasFlag(T flag)
            {
                return Value.HasFlag(flag);
            }
        }

        /// <summary>
        /// アノテーション検索条件
        /// </summary>
        public class AnnotationSearchCondition
        {
            /// <summary>検索する階層 (null のとき全階層)</summary>
            public PropertyCondition<ANNOTATION_SEARCH_CONDITION_LEVEL> Level { get; set; }
            /// <summary>比較するアトリビュート名 (null のときアトリビュートで比較しない)</summary>
            public DocuWorksAPI.PropertyAttributeName AttributeName { get; set; }
            /// <summary>比較演算子</summary>
            public PropertyCondition<ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR> ComparisonOperator { get; set; }
            /// <summary>論理演算子</summary>
            public PropertyCondition<ANNOTATION_SEARCH_CONDITION_LOGICAL_OPERATOR> LogicalOperator { get; set; }
            /// <summary>アノテーションの種類 (null のとき全種類)</summary>
            public DocuWorksAPI.PropertyAnnotationType AnnotationType { get; set; }
            /// <summary>比較する値 (親のないアトリビュート)</summary>
            public DocuWorksAnnotationAttribute Attributes { get; set; }

            /// <summary>
            /// 検索条件を作成する。
            /// </summary>
            /// <param name="attributeName">比較するアトリビュート名</param>
            /// <param name="value">比較する値 (文字列で指定)</param>
            /// <param name="comparisonOperator">比較演算子</param>
            /// <param name="logicalOperator">前の条件との論理演算子</param>
            /// <param name="level">検索する階層 (None のとき全階層)</param>
            /// <param name="annotationType">アノテーションの種類 (null のとき全種類)</param>
            public AnnotationSearchCondition(
                DocuWorksAPI.XDW_ATN attributeName,
                string value,
                ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR comparisonOperator = ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR.Equal,
                ANNOTATION_SEARCH_CONDITION_LOGICAL_OPERATOR logicalOperator = ANNOTATION_SEARCH_CONDITION_LOGICAL_OPERATOR.Or,
                ANNOTATION_SEARCH_CONDITION_LEVEL level = ANNOTATION_SEARCH_CONDITION_LEVEL.None,
                DocuWorksAPI.XDW_AID? annotationType = null)
            {
                // Both the attribute name and the comparison value are derived from attributeName.
                // The value string is passed with it to the attribute object.
                AttributeName = new DocuWorksAPI.PropertyAttributeName(attributeName);
                Attributes = new DocuWorksAnnotationAttribute(attributeName, value);
                ComparisonOperator = new PropertyCondition<ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR>(comparisonOperator);
                LogicalOperator = new PropertyCondition<ANNOTATION_SEARCH_CONDITION_LOGICAL_OPERATOR>(logicalOperator);
                // The default None is stored as is rather than left null. Per the property doc,
                // None stands for all levels.
                Level = new PropertyCondition<ANNOTATION_SEARCH_CONDITION_LEVEL>(level);
                // A null annotation type leaves the property null, which by the property doc means
                // every type matches.
                AnnotationType = annotationType == null ? null : new DocuWorksAPI.PropertyAnnotationType(annotationType.Value);
            }
        }
    }
}
