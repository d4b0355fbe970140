/*
 * Holds an ordered tree of named entries, each either a string or a child DataClass. mKeys keeps
 * the order and mItems maps each name to its value. Every write goes through Set, which appends a
 * new name at the end, overwrites an existing name in place, and numbers entries that have no
 * name. Lookups of a missing name return null or NOTHING instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelvoRo.Data
{
    /// <summary>
    /// 名前付きの値 (文字列) または子データ (スレッド) を順序付きで持つデータの木
    /// </summary>
    public class DataClass
    {
        /// <summary>データの種類</summary>
        public enum eDataType
        {
            /// <summary>文字列の値</summary>
            DATA,
            /// <summary>子データ (スレッド)</summary>
            THREAD,
            /// <summary>その名前は存在しない</summary>
            NOTHING,
        }

        /// <summary>名前の順序</summary>
        private readonly List<string> mKeys = new List<string>();
        /// <summary>名前ごとの値 (string または DataClass)</summary>
        private readonly Dictionary<string, object> mItems = new Dictionary<string, object>();

        /// <summary>名前の一覧 (順序どおり)</summary>
        public IEnumerable<string> Key => mKeys.ToArray();

        /// <summary>データの個数</summary>
        public int DataCount => mKeys.Count;

        /// <summary>名前が存在するか</summary>
        public bool Exists(string name) => name != null && mItems.ContainsKey(name);

        /// <summary>名前のデータの種類 (存在しなければ NOTHING)</summary>
        public eDataType DataType(string name) => !Exists(name) ? eDataType.NOTHING : mItems[name] is DataClass ? eDataType.THREAD : eDataType.DATA;

        /// <summary>名前の文字列の値 (値でなければ null)</summary>
        public string DataValue(string name) => Exists(name) ? mItems[name] as string : null;

        /// <summary>名前の子データ (子データでなければ null)</summary>
        public DataClass Thread(string name) => Exists(name) ? mItems[name] as DataClass : null;

        /// <summary>
        /// 値を設定する。既存の名前は上書き、空の名前は次の番号 ("1", "2", …) で追加。null の値は設定しない。
        /// </summary>
        public void AddData(string value, string name)
        {
            // A null value is dropped, so an existing entry keeps its old value and no key is
            // added.
            if (value != null) Set(name, value);
        }

        /// <summary>子データを作成して設定し、それを返す。空の名前は次の番号で追加。</summary>
        public DataClass CreateThread(string name)
        {
            // If the name already exists, its string or child is replaced by this new empty child,
            // and its position stays the same.
            var thread = new DataClass();
            Set(name, thread);
            return thread;
        }

        /// <summary>子データを設定する。</summary>
        public void SetThread(string name, DataClass thread) => Set(name, thread ?? new DataClass());

        /// <summary>名前を指定の位置 (1 始まり) へ移動する。</summary>
        public void MoveData(string name, int position)
        {
            if (!Exists(name)) return;
            mKeys.Remove(name);
            // The position counts from 1 and is clamped after the name is removed, so 0 or less
            // moves it to the front and anything past the count moves it to the end. For example,
            // keys a,b,c with MoveData("c", 1) give c,a,b.
            mKeys.Insert(Math.Max(0, Math.Min(position - 1, mKeys.Count)), name);
        }

        /// <summary>すべて削除する。</summary>
        public void Clear()
        {
            mKeys.Clear();
            mItems.Clear();
        }

        private void Set(string name, object item)
        {
            if (string.IsNullOrEmpty(name))
            {
                // The search starts at count + 1 and skips numbers already in use. For example,
                // with keys "1" and "3" the count is 2, so it tries "3", finds it taken, and uses
                // "4".
                var no = mKeys.Count + 1;
                while (Exists(no.ToString())) no++;
                name = no.ToString();
            }
            // An existing name keeps its place in the order; only new names are appended.
            if (!Exists(name)) mKeys.Add(name);
            mItems[name] = item;
        }
    }
}
