/*
 * Extension methods for Dictionary. A KeyValuePair deconstructor lets the foreach loops here
 * unpack entries as (key, value) tuples. Three merge helpers copy entries from a source dictionary
 * into the target in place, each with its own key rule: overwrite everything, add only new keys,
 * or update only existing keys. ReplaceAll builds on the overwrite merge.
 */
namespace Library.Extensions
{
    public static class Vessel
    {
        /// <summary>
        /// Key,Valueを取り出す
        /// </summary>
        /// <param name="pair">入力</param>
        /// <param name="key">Key</param>
        /// <param name="value">Value</param>
        public static void Deconstruct<TKey, TValue>(this System.Collections.Generic.KeyValuePair<TKey, TValue> pair, out TKey key, out TValue value)
        {
            // 出力パラメータの初期化が必要
            // Deconstructメソッドから出力パラメータが正しく初期化されていないと怒られるので注意
            key = pair.Key;
            value = pair.Value;
        }

        /// <summary>
        /// コレクションが持つ指定されたディクショナリへディクショナリを追加する
        /// </summary>
        /// <param name="dict">コレクションに追加するディクショナリ</param>
        /// <param name="dictFrom">追加元</param>
        public static void AddRange<TKey, TValue>(this System.Collections.Generic.Dictionary<TKey, TValue> dict, System.Collections.Generic.Dictionary<TKey, TValue> dictFrom)
        {
            // The tuple pattern here relies on the Deconstruct extension above.
            foreach (var (kkey, value) in dictFrom)
            {
                // The indexer overwrites, so on a shared key the source value wins: {a:1} merged
                // with {a:2,b:3} gives {a:2,b:3}.
                dict[kkey] = value;
            }
        }

        /// <summary>
        /// コレクションが持つ指定されたディクショナリへディクショナリを重複を許さず、追加する
        /// </summary>
        /// <param name="dict">コレクションに追加するディクショナリ</param>
        /// <param name="dictFrom">追加元</param>
        public static void AddRangeWithoutSameKey<TKey, TValue>(this System.Collections.Generic.Dictionary<TKey, TValue> dict, System.Collections.Generic.Dictionary<TKey, TValue> dictFrom)
        {
            foreach (var (kkey, value) in dictFrom)
            {
                // Keys already in the target keep their value: {a:1} merged with {a:2,b:3} gives
                // {a:1,b:3}.
                if (!dict.ContainsKey(kkey))
                {
                    dict[kkey] = value;
                }
            }
        }

        /// <summary>
        /// コレクションが持つ指定されたディクショナリへディクショナリを重複した場合のみ、追加する
        /// </summary>
        /// <param name="dict">コレクションに追加するディクショナリ</param>
        /// <param name="dictFrom">追加元</param>
        public static void AddRangeOnlySameKey<TKey, TValue>(this System.Collections.Generic.Dictionary<TKey, TValue> dict, System.Collections.Generic.Dictionary<TKey, TValue> dictFrom)
        {
            foreach (var (kkey, value) in dictFrom)
            {
                // Source keys missing from the target are dropped: {a:1} merged with {a:2,b:3}
                // gives {a:2}.
                if (dict.ContainsKey(kkey))
                {
                    dict[kkey] = value;
                }
            }
        }

        public static void ReplaceAll<TKey, TValue>(this System.Collections.Generic.Dictionary<TKey, TValue> dict, System.Collections.Generic.Dictionary<TKey, TValue> dictFrom)
        {
            // If both arguments are the same instance, this empties it, so nothing is copied back.
            dict.Clear();
            dict.AddRange(dictFrom);
        }
    }
}
