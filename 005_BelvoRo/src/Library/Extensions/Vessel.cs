using System.Collections.Generic;

namespace Library.Extensions
{
    /// <summary>
    /// db:クラス説明 = 拡張用汎用メソッド
    /// </summary>
    public static class Vessel
    {
        /// <summary>
        /// db:インスタンスメソッド = 汎用Dictionaryクラス項目の展開
        ///  <para>項目を個々の変数へ代入する</para>
        /// </summary>
        /// <typeparam name="TKey">項目キーの型</typeparam>
        /// <typeparam name="TValue">項目の型</typeparam>
        /// <param name="pair">KeyとValueに分解する</param>
        /// <param name="key">項目キー</param>
        /// <param name="value">項目</param>
        public static void Deconstruct<TKey, TValue>(this KeyValuePair<TKey, TValue> pair, out TKey key, out TValue value)
        {
            key = pair.Key;
            value = pair.Value;
        }

        /// <summary>
        /// db:インスタンスメソッド = 汎用Dictionaryクラス項目の追加
        ///  <para>項目を追加する</para>
        /// </summary>
        /// <typeparam name="TKey">項目キーの型</typeparam>
        /// <typeparam name="TValue">項目の型</typeparam>
        /// <param name="dict">追加先のリスト</param>
        /// <param name="dictFrom">Addされるリスト</param>
        public static void AddRange<TKey, TValue>(this Dictionary<TKey, TValue> dict, Dictionary<TKey, TValue> dictFrom)
        {
            // Keys present in both take the value from dictFrom; this is overwrite semantics,
            // unlike AddRangeWithoutSameKey.
            foreach (var (key, value) in dictFrom)
            {
                dict[key] = value;
            }
        }

        /// <summary>
        /// db:インスタンスメソッド = 汎用Dictionaryクラス項目が無いものを追加
        ///  <para>既存の項目もリストもキーが同じものがある場合、</para>
        ///  <para>既存の項目を優先して追加する</para>
        /// </summary>
        /// <typeparam name="TKey">項目キーの型</typeparam>
        /// <typeparam name="TValue">項目の型</typeparam>
        /// <param name="dict">追加先のリスト</param>
        /// <param name="dictFrom">Addされるリスト</param>
        public static void AddRangeWithoutSameKey<TKey, TValue>(this Dictionary<TKey, TValue> dict, Dictionary<TKey, TValue> dictFrom)
        {
            // Existing values win; only keys absent from dict are copied.
            foreach (var (key, value) in dictFrom)
            {
                if (!dict.ContainsKey(key))
                {
                    dict[key] = value;
                }
            }
        }

        /// <summary>
        /// db:インスタンスメソッド = 汎用Dictionaryクラス追加対象にキーがあったら追加
        ///  <para>リストもキーが同じものがあった場合、</para>
        ///  <para>リストのバリューに書き換えて追加する</para>
        ///  <para>追加対象にキーがない場合は無視される</para>
        /// </summary>
        /// <typeparam name="TKey">項目キーの型</typeparam>
        /// <typeparam name="TValue">項目の型</typeparam>
        /// <param name="dict">追加先のリスト</param>
        /// <param name="dictFrom">Addされるリスト</param>
        public static void AddRangeOnlySameKey<TKey, TValue>(this Dictionary<TKey, TValue> dict, Dictionary<TKey, TValue> dictFrom)
        {
            // Only keys already in dict are updated; new keys from dictFrom are ignored.
            foreach (var (key, value) in dictFrom)
            {
                if (dict.ContainsKey(key))
                {
                    dict[key] = value;
                }
            }
        }

        /// <summary>
        /// db:インスタンスメソッド = 汎用Dictionaryクラス
        ///  <para>項目を置き換える</para>
        /// </summary>
        /// <typeparam name="TKey">項目キーの型</typeparam>
        /// <typeparam name="TValue">項目の型</typeparam>
        /// <param name="dict">置き換え先のリスト</param>
        /// <param name="dictFrom">Addされるリスト</param>
        public static void ReplaceAll<TKey, TValue>(this Dictionary<TKey, TValue> dict, Dictionary<TKey, TValue> dictFrom)
        {
            // Passing the same dictionary as both arguments clears it and leaves it empty.
            dict.Clear();
            dict.AddRange(dictFrom);
        }
    }
}
