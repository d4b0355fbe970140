using System;
using System.Collections.Generic;
using System.Linq;

namespace Library.Tasks
{
    /// <summary>
    /// キャンセル用クラス
    /// </summary>
    /// <remarks>
    /// コントロールの他のオブジェクトのキャンセルの依存リンクを設定することで、階層型
    /// OR 論理キャンセルを実現します。
    /// </remarks>
    public class Cancel
    {
        /// <summary>
        /// キャンセル リクエスト フラグ
        /// </summary>
        /// <remarks>
        /// 本プロパティの設定により <see cref="AddLink(Cancel)" /> されたキャンセル オブジェクトにも
        /// 同じキャンセル状態を強制的に設定します。
        /// </remarks>
        public bool Request {
            get => mRequest;
            set {
                // The linked list is copied under the lock and walked outside it, so links can
                // change during the walk without a collection error.
                var cancels = default(List<Cancel>);
                #pragma warning disable CS8631
                lock (mLock) {
                    mRequest = value;
                    cancels = new List<Cancel>(mCancels);
                }
                #pragma warning restore CS8631
                foreach (var cancel in cancels) {
                    // Links that already have the value are skipped, which stops the walk at
                    // cycles. For example, A and B linked to each other stop after one step.
                    if (cancel.Request == value)
                        continue;
                    // The value goes only outward along links. Setting a linked object does not
                    // change the object that links to it.
                    cancel.Request = value;
                }
            }
        }
        /// <summary>
        /// キャンセルオブジェクトに設定された <see cref="AddLink(Cancel)" />
        /// を初期化します。
        /// </summary>
        public void Clear() {
            // Clear resets the flag without passing it on to linked objects, and removes every
            // link.
            lock (mLock) {
                mRequest = false;
                mCancels.Clear();
            }
        }
        /// <summary>
        /// キャンセルオブジェクトに依存キャンセルオブジェクトを OR 条件に追加します。
        /// </summary>
        /// <param name="cancel">
        /// OR 条件の依存キャンセルオブジェクト
        /// </param>
        public void AddLink(Cancel cancel) {
            lock (mLock) {
                // Contains uses reference equality, so the same object is linked only once.
                if (mCancels.Contains(cancel) == false)
                    mCancels.Add(cancel);
            }
        }
        /// <summary>
        /// キャンセルオブジェクトに設定された <see cref="AddLink(Cancel)" />
        /// を消去します。
        /// </summary>
        /// <param name="cancel">
        /// OR 条件の依存キャンセルオブジェクト
        /// </param>
        /// <returns>
        /// 依存キャンセルオブジェクトを削除した場合は <c>true</c> 、登録されていなかった場合は <c>false</c>
        /// </returns>
        public bool RemoveLink(Cancel cancel) {
            lock (mLock) {
                // Removing a link does not reset the flag that was already passed on.
                return mCancels.Remove(cancel);
            }
        }
        /// <summary>
        /// キャンセル要求 フラグ
        /// </summary>
        private bool mRequest = false;
        /// <summary>
        /// キャンセル OR 条件 オブジェクト
        /// </summary>
        private List<Cancel> mCancels = new List<Cancel>() {};
        /// <summary>
        /// ビジー状態にさせないためのオブジェクト
        /// </summary>
        private readonly object mLock = new Object();
    }
}
