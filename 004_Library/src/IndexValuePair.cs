using System;
using System.Collections.Generic;

namespace Library
{
    /// <summary>
    /// Use <i>Index</i> and <i>Value</i> Enumerate
    /// </summary>
    public static partial class Standard
    {
        /// <summary>
        /// <see cref="Enumerate{}(IEnumerable{}, int)"/> 用の <c>readonly</c> ディクショナリ・オブジェクト
        /// </summary>
        /// <remarks>
        /// <see cref="Enumerate{}(IEnumerable{}, int)"/> では列挙 index および値を返す際に Heap 転送され、
        /// 既に値が格納されている領域の <c>readonly</c> 宣言は無視されるため無意味です。
        /// </remarks>
        /// <typeparam name="T">
        /// 格納される値の型
        /// </typeparam>
        public readonly struct IndexValuePair<T>
        {
            public int Index { get; }
            public T Value { get; }
            public IndexValuePair(int index, T value)
            {
                Index = index;
                Value = value;
            }
            public void Deconstruct(out int index, out T value)
            {
                index = Index;
                value = Value;
            }
        }
    }
}
