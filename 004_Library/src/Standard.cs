using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace Library
{
    /// <summary>
    /// 標準メソッド クラス
    /// </summary>
    public static partial class Standard
    {
        /// <summary>
        /// 要素をインデックスと値の組で列挙します。
        /// </summary>
        /// <typeparam name="T">
        /// 変換する各要素の型を指定します。
        /// </typeparam>
        /// <param name="elements">
        /// 列挙する値。
        /// </param>
        /// <param name="start">
        /// 開始位置 (0 始まり)。
        /// </param>
        /// <returns>
        /// インデックスと値の組の列挙。
        /// </returns>
        public static IEnumerable<IndexValuePair<T>> Enumerate<T>(IEnumerable<T> elements, int start = 0)
        {
            // The index counts from start and goes up by one for each element, so start = 5 gives
            // pairs numbered 5, 6, 7 and so on.
            var index = start;
            foreach (var elem in elements)
            {
                // Nothing runs until the caller enumerates, and each pair is built when its
                // element is reached.
                yield return new IndexValuePair<T>(index, elem);
                index++;
            }
        }
        /// <summary>
        /// 要素をインデックスと値の組で列挙します。
        /// </summary>
        /// <typeparam name="T">
        /// 変換する各要素の型を指定します。
        /// </typeparam>
        /// <param name="elements">
        /// 列挙する値。
        /// </param>
        /// <param name="start">
        /// 開始位置 (0 始まり)。
        /// </param>
        /// <returns>
        /// インデックスと値の組の列挙。
        /// </returns>
        public static IEnumerable<IndexValuePair<T>> Enumerate<T>(IEnumerable elements, int start = 0)
        {
            // Cast<T> throws InvalidCastException when enumeration reaches an element that is not
            // a T, not when this method is called.
            var enum_ = Enumerate(elements.Cast<T>(), start);
            return enum_;
        }
        /// <summary>
        /// コマンドライン引数リストを解析し、パラメータ配列を返します。
        /// </summary>
        /// <param name="args">
        /// 解析する文字列リスト。
        /// </param>
        /// <param name="switchSpecifications">
        /// 受け入れるスイッチ仕様。
        /// </param>
        /// <param name="excludedSwitches">
        /// 除外されたスイッチ。予期しないスイッチを検出する場合に指定します。
        /// </param>
        /// <param name="detectInvalidSwitchesForVarargs">
        /// 値の数が <see cref="int.MaxValue"/> のスイッチに対しても無効なスイッチを <paramref name="excludedSwitches" />
        /// に格納するかどうかを指定します。
        /// </param>
        /// <returns>
        /// スイッチ名 (小文字) をキー、値のリストを値とするパラメータ辞書を返します。
        /// </returns>
        public static Dictionary<string, List<string>> ParseArgs(IEnumerable<string> args, Dictionary<string, int>? switchSpecifications = null, List<string>? excludedSwitches = null, bool detectInvalidSwitchesForVarargs = false)
        {
            // A count of int.MaxValue marks a switch that takes every following argument until the
            // next accepted switch.
            const int VAR_SWITCH = int.MaxValue;
            // Values that belong to no switch are stored under the empty-string key, which is
            // removed at the end if it stays empty.
            const string DUMMY_SWITCH = "";
            const string DOUBBLE_HYPHEN = "--";
            var noMoreSwitches = false;
            const string quote = "'";
            string switchKey;
            // Parsing starts in the bare-argument state, so leading values before any switch go to
            // the empty key.
            switchKey = DUMMY_SWITCH;
            var remainSwitchCount = 0;
            var varIgnor = new Dictionary<string, bool>();
            var paramAttrs = new Dictionary<string, List<string>>();
            var paramAttr = new List<string> { };
            // The empty key must exist before the loop, because the "--" branch and the
            // fixed-count branch add to it without checking.
            paramAttrs.Add(DUMMY_SWITCH, paramAttr);
            foreach (var (index, fullArg) in Enumerate(args))
            {
                // Once "--" has been seen, every later argument is stored as a bare value, even if
                // it starts with "-".
                if (noMoreSwitches)
                {
                    paramAttrs[DUMMY_SWITCH].Add(fullArg);
                    continue;
                }
                else if (0 < remainSwitchCount && (remainSwitchCount < VAR_SWITCH))
                {
                    paramAttrs[switchKey].Add(fullArg);
                    remainSwitchCount--;
                    // When the last expected value is taken, later arguments go back to the
                    // bare-argument key.
                    if (0 >= remainSwitchCount)
                        switchKey = DUMMY_SWITCH;
                    continue;
                }
                else if (switchSpecifications == null)
                {
                    // --
                    // ダッシュ2つ: それ以降のすべて引用符なしの引数を入力ファイル名として扱うように指定します。
                    if (fullArg == DOUBBLE_HYPHEN)
                    {
                        noMoreSwitches = true;
                        continue;
                    }
                }
                // A lone "-" also counts as a switch, and its name is the empty string, the same
                // key used for bare values.
                var isSwitch = fullArg.StartsWith("-");
                if (isSwitch)
                {
                    // Switch names are lower-cased, so "-Out" and "-out" share one key.
                    var switchArg = fullArg.Substring(1).ToLower();
                    if (switchSpecifications == null)
                    {
                        switchKey = switchArg;
                        // With no specification, every switch takes values until the next switch.
                        remainSwitchCount = VAR_SWITCH;
                    }
                    else
                    {
                        if (switchSpecifications.ContainsKey(switchArg) == true)
                        {
                            switchKey = switchArg;
                            // A specified count of 0 makes a flag with no values. The switch still
                            // gets an empty list, so callers can test for it with ContainsKey.
                            remainSwitchCount = switchSpecifications[switchKey];
                        }
                        else
                        {
                            // 受け入れられないスイッチでした。
                            isSwitch = false;
                            // An unknown switch is recorded as excluded unless a variable-count
                            // switch is open. detectInvalidSwitchesForVarargs makes it recorded in
                            // that case too.
                            if ((detectInvalidSwitchesForVarargs == true) || (remainSwitchCount < VAR_SWITCH))
                            {
                                // A dictionary is used so that the same unknown switch repeated is
                                // reported only once.
                                varIgnor[switchArg] = true;
                            }
                        }
                    }
                }
                // This runs for both switches and values, so every accepted switch gets a list
                // even when it receives no values.
                if (paramAttrs.ContainsKey(switchKey) == false)
                    paramAttrs[switchKey] = new List<string> { };
                if (isSwitch)
                {
                    // スイッチだった場合は空文字しか追加されません。
                    if (remainSwitchCount == 0)
                        switchKey = DUMMY_SWITCH;
                }
                else
                {
                    // An unknown switch reaches this branch with isSwitch = false, so its text,
                    // still including the leading "-", is stored as a value of the current key.
                    var fileName = fullArg;
                    // 名前付き(多義)パラメータの値に単純化したダブルクオートを省かないように仕様変更します。
                    if (
                            (switchSpecifications == null) ||
                                (
                                    (switchSpecifications.ContainsKey(switchKey) == true) && (switchSpecifications[switchKey] == VAR_SWITCH)
                                )
                        )
                    {
                        // ・String[]コマンドライン引数を指定して実行する場合は解析済みの引数が Main メソッドに渡された時点で
                        // 　引用符が除去されているため、逆に "'" を付与すると過剰に引用符が付くことになります。
                        if ((1 < fileName.Length) && (fileName.StartsWith(quote)) && (fileName.EndsWith(quote)))
                        {
                            fileName = fileName.Substring(1, fileName.Length - 2);
                        }
                    }
                    // Values are stored with their original case; only switch names are
                    // lower-cased.
                    paramAttrs[switchKey].Add(fileName);
                }
            }
            // 空文字で始まるデフォルトのむき出しの引数はないときは削除する。
            if ((paramAttrs.ContainsKey(DUMMY_SWITCH) == true) && (paramAttrs[DUMMY_SWITCH].Count == 0))
                paramAttrs.Remove(DUMMY_SWITCH);

            if (excludedSwitches != null)
            {
                // The caller's list is cleared first, so after the call it holds only this call's
                // excluded switches.
                excludedSwitches.Clear();
                if (0 < varIgnor.Count)
                    excludedSwitches.AddRange(varIgnor.Keys);
            }
            return paramAttrs;
        }

        /// <summary>
        /// <c>ProcessStartInfo.FileName</c> とプロセスの起動引数パラメータに分離する
        /// </summary>
        /// <remarks>
        /// <para>実際は、<c>" </c>（ダブルクオーテーション、半角スペース）の並びで分離します。</para>
        /// <para>プロセスの起動ファイル名にスペースが含まれている場合は、必ず引用符 <c>"</c> で囲ってください。</para>
        /// </remarks>
        /// <param name="command">
        /// <see cref="ProcessStartInfo.FileName"/> と起動引数parameter文字列
        /// </param>
        /// <returns>
        /// 起動ファイルと起動引数parameterのarray
        /// </returns>
        public static string[] SplitExecuteFileNameAndParametersInCommandString(string command)
        {
            // Only the executable part is collected here; the parameters are taken later as a
            // substring of the trimmed command.
            var fileName = new StringBuilder();
            // 起動引数parameter開始位置
            var parameterStart = 0;
            // ダブルクォートによる引用符開始状態フラグ
            var doubleQuoteEnable = false;
            // Leading spaces are trimmed first so that a space at index 0 is not taken as the end
            // of the file name.
            command = command.Trim();
            foreach (var index in Range(command.Length))
            {
                // parameterStart stays 0 until a separator is found, so a value above 0 ends the
                // scan.
                if (0 < parameterStart)
                    break;
                var chr = command[index];
                if (doubleQuoteEnable)
                {
                    switch (chr)
                    {
                        case '"':
                            // A closing quote ends the file name, and the parameters start at the
                            // next character. For example, "\"C:\\a b\\x.exe\" -v" gives the file
                            // name C:\a b\x.exe and the parameter -v.
                            parameterStart = index + 1;
                            break;

                        default:
                            fileName.Append(chr);
                            break;
                    }
                    continue;
                }
                switch (chr)
                {
                    case '"':
                        // The quote itself is not added to the name. Text before the opening quote
                        // stays part of the name.
                        doubleQuoteEnable = true;
                        break;

                    case ' ':
                        // Without quotes, the first space ends the file name. For example, "cmd /c
                        // dir" gives "cmd" and "/c dir".
                        parameterStart = index + 1;
                        break;

                    default:
                        fileName.Append(chr);
                        break;
                }

            }
            var results = new List<string> { };
            var file = fileName.ToString();
            // A command with an empty file name gives an empty array, even if parameters follow.
            if (0 < file.Length)
            {
                results.Add(file);
                if (0 < parameterStart)
                {
                    // The parameters are trimmed, and an empty result is dropped, so the array has
                    // one or two elements.
                    var parameter = command.Substring(parameterStart).Trim();
                    if (0 < parameter.Length)
                        results.Add(parameter);
                }
            }
            return results.ToArray();
        }
        /// <summary>
        /// コマンドライン（文字列）を引数リスト（文字列配列）に分割します。
        /// </summary>
        /// <remarks>
        /// <para>ダブルクオーテーションを使用した引用文字処理と、
        /// 連続したダブルクオーテーション <c>""</c> を <para>ダブルクオーテーション <c>"</c></para>
        /// の文字列として返す機能が追加されています。
        /// </para>
        /// </remarks>
        /// <param name="command">
        /// 分割するコマンドライン（string）を指定します。
        /// </param>
        /// <returns>
        /// 引数リスト（string[]）
        /// </returns>

        public static string[] SplitCommandString(string command)
        {
            var list = new List<string> { };
            var builder = new System.Text.StringBuilder();
            var status = SplitStringStatus.Raw;
            // Trimming means leading or trailing whitespace does not produce empty first or last
            // elements.
            command = command.Trim();
            for (int index = 0; index < command.Length; index++)
            {
                var chr = command[index];
                // At the end of the string nextChr is '\0', which falls to the default case. A
                // closing quote at the very end therefore returns to Raw, and the final token is
                // added after the loop.
                var nextChr = (index < command.Length - 1) ? command[index + 1] : default(char);
                switch (status)
                {
                    case SplitStringStatus.Raw:
                        switch (chr)
                        {
                            case '"':
                                status = SplitStringStatus.DoubleQuote;
                                break;

                            case '\t':
                            case '\n':
                            case '\r':
                            case ' ':
                                status = SplitStringStatus.Separator;
                                // The token is added even if it is empty. For example, a quoted
                                // empty string followed directly by a space gives "".
                                list.Add(builder.ToString());
                                builder.Clear();
                                break;

                            default:
                                builder.Append(chr);
                                break;
                        }
                        break;

                    case SplitStringStatus.DoubleQuote:
                        switch (chr)
                        {
                            case '"':
                                switch (nextChr)
                                {
                                    case '"':
                                        // A doubled quote inside quotes gives one literal quote,
                                        // and index++ skips the second one.
                                        builder.Append(chr);
                                        index++;
                                        break;

                                    case '\t':
                                    case '\n':
                                    case '\r':
                                    case ' ':
                                        // The token is ended by the closing quote, and the
                                        // following whitespace is then skipped in the Separator
                                        // state.
                                        status = SplitStringStatus.Separator;
                                        list.Add(builder.ToString());
                                        builder.Clear();
                                        break;

                                    default:
                                        // A closing quote followed by other text continues the
                                        // same token. For example, "a"b gives ab.
                                        status = SplitStringStatus.Raw;
                                        break;
                                }
                                break;

                            default:
                                builder.Append(chr);
                                break;
                        }
                        break;

                    case SplitStringStatus.Separator:
                        switch (chr)
                        {
                            case '\t':
                            case '\n':
                            case '\r':
                            case ' ':
                                // Runs of whitespace between tokens produce no empty elements.
                                break;

                            case '"':
                                status = SplitStringStatus.DoubleQuote;
                                break;

                            default:
                                status = SplitStringStatus.Raw;
                                builder.Append(chr);
                                break;
                        }
                        break;
                }
            }
            // The last token is added only if it is non-empty, so an input that ends in an empty
            // quoted string drops it.
            if (0 < builder.Length)
                list.Add(builder.ToString());

            return list.ToArray();
        }
        /// <summary>
        /// <see cref="Dictionary{TKey, TValue}"/> 型の <c>TKey</c> を
        /// <c>Member1</c>、 <c>TValue</c> の <see cref="List{T}"/> 型の値を <c>Member2</c>
        /// に変換する
        /// </summary>
        /// <param name="param">
        /// 変換する <see cref="Dictionary{TKey, TValue}"/> 型の値
        /// </param>
        /// <param name="oneByOne">
        /// 値 <see cref="List{T}"/> 型の <c>Member2</c>
        /// を一つずつ列挙するか、<c>Member1 Member2[0]\Member1 Member2[1]</c>
        /// という風に複数列挙するか
        /// </param>
        /// <returns>
        /// コマンドライン引数
        /// </returns>
        public static string ConvertParameterToArgumentsString(Dictionary<string, List<string>> param, bool oneByOne = false)
        {
            // The pattern matches backslashes at the end of a value. They are doubled so the
            // closing quote added later is not escaped by them.
            var reTrailingYen = new Regex(@"\\+$");
            var results = new List<string> { };
            foreach (var kv in param)
            {
                var key = kv.Key;
                var values = kv.Value;
                // Keys are written with a leading "-", the same form ParseArgs accepts.
                var all = new List<string> { $"-{key}" };
                if (0 < values.Count)
                {
                    if (oneByOne)
                        all.Add(string.Join(" -" + key + " ", values.Select(a => DoublequoteNonAlphanumericalString(a))));
                    else
                        all.AddRange(values.Select(a => DoublequoteNonAlphanumericalString(a)));
                }
                // A switch with no values is written alone as a flag.
                results.Add(string.Join(" ", all));
            }
            return string.Join(" ", results);

            // -----

            string DoublequoteNonAlphanumericalString(string elem_)
            {
                // Every value is quoted whatever it contains. Inner quotes are doubled, and
                // trailing backslashes are doubled. For example, ab\ becomes "ab\\".
                return '"' + reTrailingYen.Replace(elem_.Replace("\"", "\"\""), m =>
                {
                    var yens = m.Groups[0].Value;
                    return yens + yens;
                }) + '"';
            }
        }
        /// <summary>
        /// <see cref="ConvertSimpleArgumetsFormatToParameter(string)" /> の逆
        /// </summary>
        /// <param name="param">
        /// 変換するパラメータ辞書
        /// </param>
        /// <returns>
        /// タブ区切り・改行区切りの単純な引数形式の文字列
        /// </returns>
#pragma warning disable CS0618 // 型またはメンバーが旧型式です
        [SuppressMessage("Usage", "CA1416:プラットフォームの互換性を検証", Justification = "<保留中>")]
#pragma warning restore CS0618 // 型またはメンバーが旧型式です
        public static string ConvertParameterToSimpleArgumetsFormat(Dictionary<string, List<string>> param)
        {
            var results = new List<string> { };
            foreach (var kv in param)
            {
                var key = kv.Key;
                var values = kv.Value;
                var all = new List<string> { key };
                // Backslashes are escaped first so that the backslashes added for tab, CR and LF
                // are not doubled again. For example, a tab becomes \t and a real \t becomes \\t.
                all.AddRange(values.Select(a => a.Replace(@"\", @"\\").Replace("\t", @"\t").Replace("\r", @"\r").Replace("\n", @"\n")));
                // Each key takes one line, and its values are separated by tabs. A key with no
                // values is a line holding only the key.
                results.Add(string.Join("\t", all));
            }
            var str = string.Join("\n", results);
            return str;
        }
        /// <summary>
        /// <see cref="ConvertParameterToSimpleArgumetsFormat(Dictionary{string, List{string}})" /> の逆
        /// </summary>
        /// <param name="simpleArgumets">
        /// 変換する文字列
        /// </param>
        /// <returns>
        /// パラメータ辞書
        /// </returns>
#pragma warning disable CS0618 // 型またはメンバーが旧型式です
        [SuppressMessage("Usage", "CA1416:プラットフォームの互換性を検証", Justification = "<保留中>")]
#pragma warning restore CS0618 // 型またはメンバーが旧型式です
        public static Dictionary<string, List<string>> ConvertSimpleArgumetsFormatToParameter(string simpleArgumets)
        {
            var result = new Dictionary<string, List<string>> { };
            // The text is split as it is, so leading tabs on the first line and trailing
            // whitespace of the last value are kept.
            var lines = simpleArgumets.Split('\n');
            foreach (var line in lines)
            {
                var parameters = line.Split('\t');
                // "\\" is turned into NUL first, so an escaped backslash followed by n is not read
                // as a newline, and the NUL is turned back into "\" last. A later line with the
                // same key replaces the earlier one. A value that itself contains NUL would be
                // changed to "\".
                result[parameters[0]] = new List<string>(parameters.Skip(1).Select(a => a.Replace(@"\\", "\0").Replace(@"\n", "\n").Replace(@"\r", "\r").Replace(@"\t", "\t").Replace("\0", @"\")));
            }
            return result;
        }

        /// <inheritdoc cref="Range(int, int)" />
        public static IEnumerable<int> Range(int stop) => Range(0, stop);
        /// <summary>
        /// <para><c>for</c> 文ループで使用する進捗変数を生成する
        /// </para>
        /// </summary>
        /// <remarks>
        /// <para>本関数は <c>start == stop</c> すなわち「開始 == 終了」のときは何も生成しません。<see cref="Enumerable.Empty{}"/>
        /// オブジェクトを生成する以外の方法として利用してください。
        /// </para>
        /// <para>
        /// <c>for</c> 文宣言では、どうしても「終了値（非包含）」と「条件判定に利用できる変数」の両方を提供する必要がありますが、
        /// 本関数では終了値は <c>stop</c> で加算減算の符号を決める <c>start &lt; stop</c> で返却される <see cref="IEnumerable{int}" /> は
        /// <is>start &lt; stop</is>つまり <c>i &lt; stop</c> が <c>i &lt;= stop</c> になります。
        /// </para>
        /// </remarks>
        /// <param name="start">
        /// 進捗変数の開始値を整数で指定します。
        /// </param>
        /// <param name="stop">
        /// 進捗変数の終了値を整数で指定します。
        /// </param>
        /// <returns>
        /// 進捗変数の <see cref="IEnumerable{int}" /> を返却します。
        /// </returns>
        public static IEnumerable<int> Range(int start, int stop) => Range(start, stop, (start < stop) ? 1 : -1);
        /// <inheritdoc cref="Range(int, int)" />
        /// <param name="step">
        /// <para>
        /// <paramref name="step" /> に整数を指定します。
        /// </para>
        /// <para>
        /// <paramref name="start" /> および <paramref name="stop"/> の大小関係と
        /// <paramref name="step" /> の符号が一致していない場合は反復が行われません。
        /// </para>
        /// </param>
        public static IEnumerable<int> Range(int start, int stop, int step)
        {
            // A step of 0 would never reach stop, so it is refused. The exception is thrown only
            // when enumeration starts, because this is an iterator.
            if (step == 0)
                throw new Exception($"{nameof(step)} は 0 以外の整数を指定してください。");
            // 比較の結果が等しい場合は反復しません。
            if (start == stop)
                yield break;
            // 増分が負で開始が終了未満の場合は反復しません。
            if ((start < stop) && (step < 0))
                yield break;
            // 増分が正で開始が終了を超えている場合は反復しません。
            if ((stop < start) && (0 < step))
                yield break;
            // 条件式をあらかじめ設定する
            var condition = (0 < step) ? (Func<int, bool>)(a => a < stop) : b => stop < b;
            // If i += step overflows past int.MaxValue, the value wraps and the condition may
            // still be true.
            for (int i = start; condition(i); i += step)
            {
                yield return i;
            }
        }
        /// <inheritdoc cref="ReversedRange(int, int, int)" />
        public static IEnumerable<int> ReversedRange(int stop) => ReversedRange(0, stop);
        /// <inheritdoc cref="ReversedRange(int, int, int)" />
        public static IEnumerable<int> ReversedRange(int start, int stop) => ReversedRange(start, stop, (start < stop) ? 1 : -1);
        /// <summary>
        /// Reverse 版 <see cref="Range(int, int, int)"/>
        /// </summary>
        /// <remarks>
        /// 本関数に使用を想定されている <c>step</c> 変数は <c>1 (=-1)</c> もしくは <c>-1 (=1)</c> です。
        /// 逆順変換するために、<c>step</c> は <c>-step</c> に、返される <c>for(int i =)</c> の初期値には
        /// アルゴリズム的に重複する回数を差し引いた <c>stop - (3-1) (= 2)</c> を返します。
        /// 基礎の <c>Range</c> 関数の計算式では 「 <c>(stop - start) % step</c> (剰余) 」 で重複回数を算出しており、
        /// <c>start=0,stop=3,step=2</c> のときの <c>3-0</c> かつ <c>2</c> とした場合、
        /// <c>1 % 2 =  1</c> が算出される。事実は <c>0, 2</c> の 2 回反復される。
        /// <c>start=0,stop=3,step=3</c> 出会った場合は <c>3 % 3 == 0</c> となるが、事実は <c>0</c> の 1 回でる。
        /// このときは例外的に 「 <c>(stop - start) % step == 0</c> 」 の時 <c>step</c> を値変換します。
        /// <para>
        /// 本処理、何が言いたいかと言うと、子供番組の数え歌で <c>3, 2, 1</c> と発声させたときに
        /// くちで発声させられる数字は3回連続ではないと言うことです。
        /// </para>
        /// </remarks>
        /// <param name="start">
        /// 進捗変数の開始値を整数で指定します。
        /// </param>
        /// <param name="stop">
        /// 進捗変数の終了値を整数で指定します。
        /// </param>
        /// <param name="step">
        /// 進捗変数の増分値を整数で指定します。
        ///<para>
        /// <paramref name="start" /> および <paramref name="stop"/> の大小関係と
        /// <paramref name="step" /> の符号が一致していない場合は反復が行われません。
        /// </para>
        /// </param>
        /// <returns>
        /// 進捗変数の <see cref="IEnumerable{int}" /> を返却します。
        /// </returns>
        public static IEnumerable<int> ReversedRange(int start, int stop, int step)
        {
            // 増減の反復 0 != index 回数算出
            var index = (stop - start) % step; // step に対する反復回数の剰余
            if (index == 0)
                index = step; // 反復 0 回をリセットします。
            // The end is start moved one step outward so that start itself is included. For
            // example, (0, 3, 2) becomes Range(2, -1, -2) and gives 2, 0, and (0, 3) gives 2, 1,
            // 0.
            return Range(stop - index, start - ((0 < step) ? 1 : -1), step * -1);
        }

        /// <summary>
        /// <paramref name="iterateMethod"/> の戻り値を、<paramref name="sentinelMethod"/> が <c>true</c> を返すまで列挙します。
        /// </summary>
        public static IEnumerable<T> Iterate<T>(Func<T> iterateMethod, Func<T, bool> sentinelMethod)
        {
            while (true)
            {
                // The value is taken before the test, so the value that stops the loop is not
                // returned.
                var value = iterateMethod();
                if (sentinelMethod(value))
                    break;
                yield return value;
            }
        }
        /// <inheritdoc cref="Iterate{T}(Func{T}, Func{T, bool})" />
        public static IEnumerable<T> Iterate<T>(Func<bool> sentinelMethod, Func<T> iterateMethod)
        {
            // The sentinel is checked before each call, so iterateMethod may never be called.
            while (!sentinelMethod())
                yield return iterateMethod();
        }
        /// <inheritdoc cref="IEnumerable.GetEnumerator" />
        /// <typeparam name="T">
        /// 返す要素のジェネリック型を指定します。
        /// </typeparam>
        /// <param name="elements">
        /// 反復する <see cref="IEnumerable"/> 対象の <see cref="object"/> 型の値を指定します。
        /// </param>
        /// <returns>
        /// <typeparamref name="T"/> 型の <see cref="IEnumerable{T}"/> を返します。
        /// </returns>
        public static IEnumerable<T> Iterate<T>(IEnumerable elements)
        {
            // Enumeration throws InvalidCastException at the first element that is not a T.
            foreach (T elem in elements.Cast<T>())
                yield return elem;
        }
        /// <summary>
        /// 値のヌルを確認します。
        /// </summary>
        /// <param name="value">
        /// 確認する値を指定します。
        /// </param>
        /// <returns>
        /// 値がヌルであれば <c>true</c> 、さもなくば <c>false</c>
        /// </returns>
        public static bool IsNull(object? value) => value == null;
        /// <summary>
        /// 値のヌルおよび空文字 <c>string.Empty</c> を確認します。
        /// </summary>
        /// <remarks>
        /// <para>
        /// <c>value is string a</c> とした場合、<c>null is string</c> は <c>false</c> になるため<c>a.Length == 0</c>
        /// のヌルもの確認を <c>(a == null) || (a.Length == 0)</c>
        /// の順序で記述する必要があり、順序が逆になることが許されない場合が多いです。
        /// </para>
        /// </remarks>
        /// <param name="value">
        /// 確認する値を指定します。
        /// </param>
        /// <returns>
        /// 値のヌルおよび空文字 <c>string.Empty</c> であれば <c>true</c> 、さもなくば <c>false</c>
        /// </returns>
        public static bool IsNullOrEmpty(object? value)
        {
            if (value == null)
            {
                return true;
            }
            // Only strings are checked for emptiness. Other objects, even empty collections, give
            // false.
            if (value is String v1)
            {
                if (String.IsNullOrEmpty(v1))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// 値のヌルおよび空白文字列 <c>" "</c> （NBSP 含む） を確認します。
        /// </summary>
        public static bool IsNullOrWhiteSpace(object? value)
        {
            if (value == null)
            {
                return true;
            }
            if (value is String v1)
            {
                // string.IsNullOrWhiteSpace tests char.IsWhiteSpace, which also covers no-break
                // space and line breaks.
                if (String.IsNullOrWhiteSpace(v1))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// 変数のスワップを行います。
        /// </summary>
        /// <remarks>
        /// <para><c>char</c> や <c>byte</c> 等の <c>int</c> 互換の Interlocked を引数 <paramref name="a"/>
        /// に指定する場合、楽観的な処理をしているので <paramref name="b"/> も同じ型にしてください。
        /// </para>
        /// </remarks>
        /// <typeparam name="T">
        /// Swap する変数の型
        /// </typeparam>
        /// <param name="a">
        /// Swap A 側のオブジェクト
        /// </param>
        /// <param name="b">
        /// Swap B 側のオブジェクト
        /// </param>
        public static void Swap<T>(ref T a, ref T b)
        {
            // This is a plain swap and is not atomic.
            var t = a;
            a = b;
            b = t;
        }

        /// <inheritdoc cref="Swap{T}(ref T, ref T)" />
        public static void Swap(ref int a, ref int b) => b = Interlocked.Exchange(ref a, b);
        /// <inheritdoc cref="Swap{T}(ref T, ref T)" />
        public static void Swap(ref long a, ref long b) => b = Interlocked.Exchange(ref a, b);
        /// <inheritdoc cref="Swap{T}(ref T, ref T)" />
        public static void Swap(ref float a, ref float b) => b = Interlocked.Exchange(ref a, b);
        /// <inheritdoc cref="Swap{T}(ref T, ref T)" />
        public static void Swap(ref double a, ref double b) => b = Interlocked.Exchange(ref a, b);
        /// <inheritdoc cref="Swap{T}(ref T, ref T)" />
        public static void Swap(ref string a, ref string b) => b = Interlocked.Exchange<string>(ref a, b);
        /// <summary>
        /// 合計 <see cref="RETRY_MAX_TIMEOUT"/> ミリ秒の間、
        /// <see cref="RETRY_WAIT_TIME"/> ミリ秒間隔で再試行し続けるため、
        /// 主にユーザー操作に依存する LOCK 状態を監視します。
        /// </summary>
        /// <remarks>
        /// <para>再試行合計時間としての timeout 引数なので、実行された時の条件判定状態によって回数が前後します。
        /// 主な条件分岐は以下のとおりです。
        /// </para>
        /// <list type="number">
        /// <item>
        /// <description>
        /// <c>cancelMethod == null</c> -> 合計時間による再試行
        /// </description>
        /// </item>
        /// <item>
        /// <description>
        /// <c>cancelMethod != null</c> -> <c>cancelMethod</c> が <c>true</c> を返した時点で再試行を中止
        /// </description>
        /// </item>
        /// <item>
        /// <description>
        /// タイムアウトが負の値 -> 成功またはキャンセルまで無期限に再試行
        /// </description>
        /// </item>
        /// </list>
        /// </remarks>
        /// <param name="targetMethod">
        /// <para>処理の試行を追加する。
        /// </para>
        /// <para>戻り値 <c>true</c> で成功として試行を終了する。
        /// </para>
        /// </param>
        /// <returns><c>targetMethod</c> が成功したとき <c>true</c></returns>
        public static bool Retry(System.Func<bool> targetMethod) => Retry(targetMethod, null, RETRY_MAX_TIMEOUT, RETRY_WAIT_TIME);
        /// <inheritdoc cref="Retry(Func{bool}, Func{bool}?, int, int)" />
        /// <remarks>戻り値が既定値 (bool なら false) 以外で成功とします。</remarks>
        public static bool Retry<T>(System.Func<T> targetMethod) => Retry(() => !EqualityComparer<T>.Default.Equals(targetMethod(), default));
        /// <inheritdoc cref="Retry(Func{bool}, Func{bool}?, int, int)" />
        /// <remarks>
        /// 失敗によるキャンセル条件を指定せず、合計経過再試行待機時間 (引数 <paramref name="retryTimeoutMilliSeconds"/>) ミリ秒一定間隔
        /// (引数 <paramref name="retryWaitTimeMilliSeconds"/>) 再試行を繰り返します。
        /// </remarks>
        public static bool Retry(
            System.Func<bool> targetMethod,
            int retryTimeoutMilliSeconds,
            int retryWaitTimeMilliSeconds = 0
        ) => Retry(targetMethod, null, retryTimeoutMilliSeconds, retryWaitTimeMilliSeconds);
        /// <inheritdoc cref="Retry(Func{bool}, Func{bool}?, int, int)" />
        /// <remarks>
        /// 成功するか、キャンセル条件が <c>true</c> を返すまで再試行を繰り返します。
        /// </remarks>
        public static bool Retry(
            System.Func<bool> targetMethod,
            System.Func<bool>? cancelMethod
        ) => Retry(targetMethod, cancelMethod, RETRY_MAX_TIMEOUT, RETRY_WAIT_TIME);
        /// <inheritdoc cref="Retry(Func{bool}, Func{bool}?, int, int)" />
        public static bool Retry(
            System.Func<bool> targetMethod,
            System.Func<bool>? cancelMethod,
            int retryTimeoutMilliSeconds,
            int retryWaitTimeMilliSeconds = 0
        )
        {
            if (cancelMethod == null)
            {
                // A null cancelMethod is replaced with one that never cancels, so the loop can
                // call it without a null check.
                cancelMethod = () => false;
            }
            // 最終的な戻り値
            var result = false;
            // キャンセル結果
            var cancel = false;
            // 正確に再試行合計経過時間を確認するために、試行経過時間はタイムアウト時間からも試行待機時間を差し引きます。
            var timeoutMax = retryTimeoutMilliSeconds;
            if (retryWaitTimeMilliSeconds <= 0)
                retryWaitTimeMilliSeconds = RETRY_WAIT_TIME;
            // The time of the last pause is reserved. For the defaults, 3000 - 200 = 2800 ms, so
            // no attempt begins later than about 2800 ms.
            timeoutMax -= retryWaitTimeMilliSeconds;
            if (timeoutMax < 0)
                timeoutMax = 0;
            var count = 0;
            var watch = Stopwatch.StartNew();
            // The first attempt always runs, even with a timeout of 0. A negative timeout keeps
            // trying until success or cancel.
            while ((count == 0) || (retryTimeoutMilliSeconds < 0) || (watch.ElapsedMilliseconds < timeoutMax))
            {
                if (0 < count)
                {
                    Task.Delay(retryWaitTimeMilliSeconds).Wait();
                }
                result = targetMethod.Invoke();
                if (result == true)
                    break;
                cancel = cancelMethod.Invoke();
                if (cancel == true)
                    break;
                // count only marks that the first attempt has run, so later passes pause first. It
                // never rises above 1 and does not count attempts.
                if (count < 1)
                    count++;
            }
            // After a timeout with no success and no cancel, the rest of the time is waited out. A
            // failed call therefore takes roughly the full timeout. For example, after 2850 ms of
            // a 3000 ms timeout, it waits 149 ms more.
            if (!(result || cancel) && (retryTimeoutMilliSeconds > 0))
            {
                var timeout = (int)(retryTimeoutMilliSeconds - watch.ElapsedMilliseconds);
                timeout--;
                if (0 < timeout)
                {
                    Task.Delay(timeout).Wait();
                }
            }
            watch.Stop();
            return result;
        }
        /// <summary>
        /// 指定されたセマフォオブジェクトの論理ロック<c>Monitor.Enter</c> (<c>Monitor.Exit</c>)
        /// 状態で指定された処理を実行します。
        /// </summary>
        /// <param name="lockObject">
        /// Lock の実体が格納されたオブジェクトを指定します。継承関係で同一の Lock を参照できるように
        /// protected static objectとして宣言することを推奨します。
        /// </param>
        /// <param name="action">
        /// lock 制御
        ///<c>Monitor.Enter</c> (<c>Monitor.Exit</c>) で囲んで置く処理
        /// </param>
        public static T LockExecute<T>(object lockObject, Func<T> action)
        {
            // lock releases the monitor even if action throws.
            lock (lockObject)
            {
                return action();
            }
        }

        /// <inheritdoc cref="LockExecute{T}(object, Func{T})" />
        public static void LockExecute(object lockObject, Action action)
        {
            lock (lockObject)
            {
                action();
            }
        }
        /// <summary>
        /// 再試行の待機間隔 (ミリ秒)
        /// </summary>
        private static readonly int RETRY_WAIT_TIME = 200;
        /// <summary>
        /// 既定の再試行回数
        /// </summary>
        private static readonly int RETRY_MAX_COUNT = 15;
        /// <summary>
        /// 既定の再試行合計時間 (ミリ秒)
        /// </summary>
        private static readonly int RETRY_MAX_TIMEOUT = RETRY_WAIT_TIME * RETRY_MAX_COUNT;
        /// <summary>
        /// <see cref="SplitCommandString(string)"/> の解析状態
        /// </summary>
        private enum SplitStringStatus
        {
            Raw,
            DoubleQuote,
            Separator,
        }
    }
}
