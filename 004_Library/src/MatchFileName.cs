/*
 * Turns wildcard file-name patterns into case-insensitive regular expressions and tests names or
 * paths against them. SetPattern escapes regex metacharacters in each pattern and then maps the
 * wildcards: ** matches anything including separators, * matches within one path segment, and ?
 * matches one non-separator character. Each expression is anchored at the end of the name and at
 * the start of the string or just after a / or \ separator. IsMatch succeeds if any stored
 * expression matches, and IsMatchOrNotSpecifiedPattern also accepts every name when no pattern is
 * stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Library
{
    public static partial class Standard
    {
        /// <summary>
        /// ファイル名のパストトレース
        /// </summary>
        public class MatchFileName
        {
            /// <summary>
            /// パターンマッチ用正規表現を使用して事前に文字列リテラルを加工して置くための
            /// Regex クラスです。エスケープ処理に使用されます。
            /// </summary>
            private static readonly Regex mEscapeMetaCharRegex = new Regex(@"([\.\$\^\{\[\(\|\)\*\+\?\\])");
            /// <summary>
            /// <see cref="SetPattern(IEnumerable{string})"/> で生成した Regex 配列
            /// </summary>
            private Regex[] mFileNamePatternRegexes = new Regex[0];
            /// <summary>
            /// ファイル名のパターン文字列に一致するか確かめるクラス
            /// </summary>
            public MatchFileName() => SetPattern((string?)null);
            /// <summary>
            /// <paramref name="args"/>に設定したファイル名のワイルドカードパターンマッチ用
            /// 正規表現配列コンストラクタ
            /// </summary>
            /// <param name="args">
            /// ファイル名パターン文字列配列
            /// </param>
            public MatchFileName(IEnumerable<string> args) => SetPattern(args);
            /// <inheritdoc cref="MatchFileName(IEnumerable{string})" />
            /// <param name="arg">
            /// ファイル名パターン文字列
            /// </param>
            public MatchFileName(string arg) => SetPattern(arg);
            /// <inheritdoc cref="MatchFileName(IEnumerable{string})" />
            /// <param name="args">
            /// <inheritdoc cref="MatchFileName(IEnumerable{string})" />
            /// </param>
            public void SetPattern(IEnumerable<string>? args)
            {
                // A null sequence leaves no patterns, so Count becomes 0 and
                // IsMatchOrNotSpecifiedPattern accepts everything.
                if (args == null)
                {
                    mFileNamePatternRegexes = new Regex[0];
                    return;
                }
                // Keyed by the generated pattern text, so the same wildcard given twice yields one
                // Regex.
                var patterns = new Dictionary<string, Regex>();
                foreach (string arg in args)
                {
                    // Blank entries add nothing rather than a pattern matching only an empty final
                    // segment.
                    if (string.IsNullOrWhiteSpace(arg))
                        continue;
                    // The double-star replacement must come before the single-star one. Example:
                    // "*.txt" is escaped to \*\.txt and becomes (?i)(?:^|[\\/])[^\\/]*\.txt$,
                    // which matches "dir/A.TXT" but not "a.txt.bak".
                    var pattern = @"(?i)(?:^|[\\/])" + mEscapeMetaCharRegex.Replace(arg, @"\$1").Replace(@"\*\*", ".*").Replace(@"\*", @"[^\\/]*").Replace(@"\?", @"[^\\/]") + "$";
                    if (patterns.ContainsKey(pattern) == false)
                    {
                        try
                        {
                            patterns[pattern] = new Regex(pattern);
                        }
                        catch
                        {
                            // パターンが破綻している場合は登録しないです。
                            // Skip
                        }
                    }
                }
                // Every call replaces the whole previous set instead of appending to it.
                mFileNamePatternRegexes = patterns.Values.ToArray();
            }
            /// <inheritdoc cref="SetPattern(IEnumerable{string})" />
            /// <param name="arg">
            /// <inheritdoc cref="MatchFileName(string)" />
            /// </param>
            public void SetPattern(string? arg)
            {
                if (arg == null)
                {
                    mFileNamePatternRegexes = new Regex[0];
                    return;
                }
                // A single pattern goes through the same escaping and deduplication as a list.
                SetPattern(new string[] { arg });
            }
            /// <summary>
            /// <see cref="SetPattern(IEnumerable{string})" /> で登録されたパターンマッチ用
            /// 正規表現配列の数を返します。
            /// </summary>
            public int Count => mFileNamePatternRegexes.Length;
            /// <summary>
            /// <see cref="IsMatchOrNotSpecifiedPattern(string)"/> の実体
            /// 登録されたいずれかのパターンに <paramref name="fileName"/> が一致すれば <c>true</c> 、さもなくば <c>false</c>
            /// </summary>
            public bool IsMatch(string fileName)
            {
                var result = false;
                // Stops at the first matching expression, so the order of patterns does not affect
                // the result.
                foreach (var fileNamePatternRegex in mFileNamePatternRegexes)
                {
                    // Regex.IsMatch throws on a null name; that exception is caught here, so a
                    // null name gives false instead of an exception.
                    try
                    {
                        if (fileNamePatternRegex.IsMatch(fileName))
                        {
                            result = true;
                            break;
                        }
                    }
                    catch
                    {
                        // Never mind.
                        // Skip
                    }
                }
                return result;
            }
            /// <summary>
            /// <see cref="SetPattern(IEnumerable{string}?)" />
            /// で指定された、または未指定でライブラリ側でアサインされたファイル名パターンマッチ
            /// 正規表現配列に
            /// <paramref name="fileName"/> がマッチ、または派生関係で未設定であれば
            /// 仕分け対象(収容できる) <c>true</c> 、さもなくば <c>false</c>
            /// </summary>
            /// <param name="fileName">
            /// 分類ファイル名（すなわち、仕分け対象のファイル名）
            /// </param>
            public bool IsMatchOrNotSpecifiedPattern(string fileName) => (Count == 0) || IsMatch(fileName);
        }
    }
}
