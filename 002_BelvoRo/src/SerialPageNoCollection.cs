/*
 * Maps page numbers within one binder document, counted from 1, to serial page numbers across the
 * whole binder. The mapping is computed once from a page count and a starting number and cannot be
 * changed afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BelvoRo
{
    public partial class DocuWorksDocumentInfoInBinder
    {
        /// <summary>
        /// SerialPageNoを管理するクラス。
        /// バインダーの各ドキュメントのページに通し番号(連番)を振り管理する。
        /// </summary>
        public class SerialPageNoCollection : DocuWorksBase, IEnumerable<int>
        {
            private List<int> mSerialPageNos; //ページ通し番号

            /// <summary>
            /// 初期化ルーチン
            /// </summary>
            /// <param name="pageCount">ページ数を設定する。</param>
            /// <param name="startSerialPageNo">開始ページNoを指定する。</param>
            public SerialPageNoCollection(int pageCount, int startSerialPageNo)
            {
                // Slot 0 is padding so page numbers can index the list directly. A page count of 3
                // with start 9 gives [0, 9, 10, 11] and Count 3. A count of zero or less adds no
                // pages.
                mSerialPageNos = new List<int>() { 0 };
                for (int i = 0; i < pageCount; i++)
                {
                    mSerialPageNos.Add(startSerialPageNo + i);
                }
            }

            /// <summary>
            /// ページ通し番号数取得のみプロパティ。
            /// </summary>
            public int Count
            {
                get { return mSerialPageNos.Count - 1; }
            }

            /// <summary>
            /// IEnumerable継承GetEnumeratorメソッド
            /// ページ通し番号のNoを列挙する。
            /// </summary>
            /// <returns>列挙子を返す</returns>
            public IEnumerator<int> GetEnumerator()
            {
                // Yields the serial numbers in page order, starting from page 1.
                for (int i = 1; i <= Count; i++) { yield return this[i]; } //[0]は存在しない key[i]はDictionaryのキーではない。
            }

            /// <summary>
            /// IEnumerable継承IEnumerator.GetEnumeratorメソッド
            /// ページ通し番号のNoを列挙する。
            /// </summary>
            /// <returns></returns>
            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            /// <summary>
            /// 数値添字のインデクサ。
            /// </summary>
            /// <param name="pageNo">ページNoを指定する。1 OriginBase</param>
            /// <returns>ページNoに対する対象バインダー内ドキュメントのページ通し番号を返す。</returns>
            public int this[int pageNo]
            {
                get
                {
                    // Valid page numbers are 1 to Count; anything else throws DocuWorksException.
                    if (pageNo < 1 || mSerialPageNos.Count <= pageNo) { throw new DocuWorksException(string.Format("指定されたページNoは存在しません。指定された値 [{0}]", pageNo)); }
                    return mSerialPageNos[pageNo];
                }
            }
        }
    }
}
