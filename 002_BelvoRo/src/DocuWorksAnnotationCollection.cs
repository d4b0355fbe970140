/*
 * Keeps the annotations of one page, or the children of one group annotation, as a 1-based list
 * whose slots hold a null until the int indexer creates a wrapper on first access, plus a key
 * dictionary filled through _InformAnnotationInstance. Add, Remove, Group and UnGroup call
 * DocuWorksAPI first and throw on a nonzero result before touching local state. Only after a
 * successful call do they update the list, the dictionary and the annotation count cached in the
 * parent's Info. When positions shift, every surviving wrapper's No is rewritten to its new index.
 * _AdjustElements re-reads the parent's count and grows or trims the list to match it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelvoRo {

    /// <summary>
    /// Slot 0 of mAnnotations holds a null placeholder, so an annotation number is used directly as
    /// a list index and Count is the list length minus one. The collection is either page-level
    /// (only mParentPage set) or child-level (mParentAnnotation set as well).
    /// </summary>
    public class DocuWorksAnnotationCollection : DocuWorksBaseAnnotationCollectionEtc, IEnumerable<DocuWorksAnnotation> {

        #region おまじない...

        /// <summary>
        /// Page that owns the annotations. Its ParentPages.ParentDocument chain supplies the
        /// document handle. Its Annotations collection is also used for key lookups when this is a
        /// child collection.
        /// </summary>
        private DocuWorksPage mParentPage;
        /// <summary>
        /// When non-null, this collection holds that annotation's children. Counts are then read
        /// from and written to its Info.ChildAnnotations instead of the page's Info.Annotations.
        /// </summary>
        private DocuWorksAnnotation mParentAnnotation;
        /// <summary>
        /// Index i holds the wrapper for annotation number i, or null until the int indexer creates
        /// it. The list length always covers the placeholder plus one slot per annotation, even for
        /// slots not yet created.
        /// </summary>
        private List<DocuWorksAnnotation> mAnnotations;
        /// <summary>
        /// Key to annotation lookup. Entries arrive only through _InformAnnotationInstance. They
        /// are dropped by Remove, Group and UnGroup, or pruned by ContainsKey when the stored
        /// annotation's Key is blank.
        /// </summary>
        private Dictionary<string, DocuWorksAnnotation> mKeyValueAnnotations;

        private DocuWorksAnnotationCollection() {
            this.mParentPage = null;
            this.mParentAnnotation = null;
            // The leading null is the index-0 placeholder, so a freshly built empty collection has
            // Count 0.
            this.mAnnotations = new List<DocuWorksAnnotation>() { null };
            this.mKeyValueAnnotations = new Dictionary<string, DocuWorksAnnotation>();
        }

        /// <summary>
        /// Sizes the slot list from the count cached in the parent's Info, without creating any
        /// wrappers. A parent annotation takes precedence over the page for choosing that count.
        /// </summary>
        public DocuWorksAnnotationCollection(DocuWorksPage page, DocuWorksAnnotation annotation = null)
            : this() {

            this.mParentPage = page;
            this.mParentAnnotation = annotation;

            // With neither a page nor a parent annotation, no count is read and the collection
            // stays empty with only the placeholder slot.
            if (this.mParentPage != null || this.mParentAnnotation != null) {
                // If the parent annotation is null, the null-conditional yields null and the
                // page's annotation count is used instead. For example, a page reporting 3 gives
                // aWantCount 3.
                int aWantCount = this.mParentAnnotation?.Info.ChildAnnotations.Value ?? this.mParentPage.Info.Annotations.Value;

                // The loop uses <= because of the placeholder. With aWantCount 3, the list grows
                // from 1 to 4 entries, giving null slots 1 through 3.
                while (this.mAnnotations.Count <= aWantCount) {
                    this.mAnnotations.Add(null);
                }
            }
        }

        #endregion おまじない...

        #region 集計プロパティ他

        /// <summary>
        /// 親ページの属するドキュメントのハンドルを検証する
        /// </summary>
        /// <param name="stackCount">呼び出し階層の深さ</param>
        private void ValidateDocumentHandle(int stackCount = 0) {
            // Forwards to the overload that takes the document, passing null when any link from
            // page to document is missing. stackCount is incremented to record this extra call
            // level.
            this.ValidateDocumentHandle(this.mParentPage?.ParentPages?.ParentDocument, stackCount + 1);
        }

        private DocuWorksAPI.XDW_DOCUMENT_HANDLE _DocumentHandle {
            // Falls back to a default-constructed handle when the page, its page list or the
            // document is missing, so the property itself never throws for a broken chain.
            get { return this.mParentPage?.ParentPages?.ParentDocument?.Handle ?? new DocuWorksAPI.XDW_DOCUMENT_HANDLE(); }
        }

        private int _PageNo {
            // Yields 0 when no parent page is set.
            get { return this.mParentPage?.No ?? 0; }
        }

        /// <summary>
        /// アノテーションの親となるページへの参照を取得する
        /// </summary>
        /// <remarks>ドキュメント非依存。</remarks>
        public DocuWorksPage ParentPage {
            get { return this.mParentPage; }
        }

        /// <summary>
        /// アノテーションの親となる子アノテーションへの参照を取得する
        /// </summary>
        /// <remarks>ドキュメント非依存。</remarks>
        public DocuWorksAnnotation ParentAnnotation {
            get { return this.mParentAnnotation; }
        }

        #endregion 集計プロパティ他

        #region IEnumerable<DocuWorksAnnotation> 関連の動作

        /// <summary>
        /// 指定されたページに含まれるアノテーションの数を取得する
        /// </summary>
        /// <remarks>ドキュメント非依存。</remarks>
        public int Count
        {
            // Counts slots rather than created wrappers, so annotations never accessed through the
            // indexer are included.
            get { return this.mAnnotations.Count - 1; }
        }

        /// <summary>
        /// アノテーションを全て削除する。
        /// </summary>
        public void Clear() {
            // Removes from the highest number down, so every Remove targets the last slot. Nothing
            // shifts and the renumbering loop in Remove is skipped. With Count 3, the order is 3,
            // 2, 1.
            for (int aNo = this.Count; 1 <= aNo; aNo--) {
                this.Remove(aNo);
            }
        }

        public IEnumerator<DocuWorksAnnotation> GetEnumerator() {
            // Count is re-read on each step, and each item goes through the indexer. Enumerating
            // therefore creates and caches a wrapper for every slot.
            for (int i = 1; i <= this.Count; i++) {
                yield return this[i];
            }
        }

        /// <summary>
        /// The non-generic enumerator simply reuses the generic iterator.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return this.GetEnumerator();
        }

        #endregion IEnumerable<DocuWorksAnnotation> 関連の動作

        #region 処理メソッド

        /// <summary>
        /// 指定された キー を含むアノテーションがこのインスタンス内に含まれている
        /// </summary>
        /// <param name="annotationKey"></param>
        /// <returns>含まれていれば True を戻す</returns>
        public bool ContainsKey(string annotationKey) {

            // A child collection keeps no keys of its own. It answers from the page-level
            // collection, so any key registered there returns true here.
            if (this.mParentAnnotation != null) {
                return this.ParentPage.Annotations.ContainsKey(annotationKey);
            }

            // An entry counts only when its annotation is non-null and has a non-blank Key.
            if (this.mKeyValueAnnotations.ContainsKey(annotationKey)) {
                if (!String.IsNullOrWhiteSpace(this.mKeyValueAnnotations[annotationKey]?.Key)) {
                    return true;
                }
                else {
                    // Stale entries are deleted as a side effect, so a blank-keyed annotation is
                    // not found by later lookups either.
                    this.mKeyValueAnnotations.Remove(annotationKey);
                }
            }
            return false;
        }

        /// <summary>
        /// 指定された アノテーションインデックス のアノテーションを取得する
        /// </summary>
        /// <param name="annotationNo">動作対象の アノテーションインデックス</param>
        /// <returns>取得した アノテーション</returns>
        /// <exception cref="DocuWorksException">指定された アノテーションインデックス のアノテーションが存在しない場合に発生</exception>
        public DocuWorksAnnotation this[int annotationNo]
        {
            get {

                // Valid numbers run from 1 to Count. With Count 3 the list has 4 entries, so 0 and
                // 4 both throw.
                if (annotationNo < 1 || this.mAnnotations.Count <= annotationNo) {
                    throw new DocuWorksException(String.Format("指定されたアノテーションは存在しません。指定された値 [{0}]", annotationNo));
                }

                if (this.mAnnotations[annotationNo] != null) {
                    return this.mAnnotations[annotationNo];
                }

                // Creates the wrapper on first access and stores it in the slot. Later reads of
                // the same number return that same instance until a removal shifts the list.
                return this.mAnnotations[annotationNo] = new DocuWorksAnnotation(this, annotationNo);
            }
        }

        /// <summary>
        /// 指定された アノテーションキー のアノテーションを取得する
        /// </summary>
        /// <param name="annotationKey">動作対象の アノテーションキー</param>
        /// <returns>取得した アノテーション</returns>
        /// <exception cref="DocuWorksException">指定された アノテーションキー のアノテーションが存在しない場合に発生</exception>
        public DocuWorksAnnotation this[string annotationKey]
        {
            get {

                if (this.mParentAnnotation != null) {
                    // Child collections resolve keys through the page's collection, so the result
                    // may belong to another collection. Group and UnGroup by key compare
                    // ParentAnnotations against this collection before using it.
                    return this.ParentPage.Annotations[annotationKey];
                }

                // Going through ContainsKey prunes a stale entry instead of returning it, and
                // leads to the exception below.
                if (this.ContainsKey(annotationKey)) {
                    return this.mKeyValueAnnotations[annotationKey];
                }

                throw new DocuWorksException("指定されたアノテーションは存在しません。指定された値 [" + annotationKey + "]");
            }
        }

        /// <summary>
        /// アノテーション初期データ抽象クラスによるアノテーション追加を行う
        /// </summary>
        /// <param name="initialData">アノテーション初期データ抽象クラス</param>
        /// <param name="parentOrigin">位置を決める際の親要素の基準原点</param>
        /// <param name="origin">位置を決める際の基準原点</param>
        /// <param name="fitOnPage">アノテーションサイズをページに合わせて追加するかどうか</param>
        /// <returns>追加した アノテーション</returns>
        /// <exception cref="DocuWorksException">アノテーションが追加に失敗した場合に発生</exception>
        public DocuWorksAnnotation Add(
            DocuWorksAPI.XDW_AA_INITIAL_DATA_ABSTRACT initialData,
            DocuWorksAnnotation.ORIGIN_TYPE parentOrigin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            DocuWorksAnnotation.ORIGIN_TYPE origin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            bool fitOnPage = false
        ) {
            // When DocuWorks.Debug is set, the count before and after the append is written out,
            // which shows whether the new slot was added.
            if (DocuWorks.Debug) {
                DocuWorks.DebugWriteLine("アノテーション初期データ抽象クラスによるアノテーションリスト追加");
                DocuWorks.DebugWriteLine("  追加前のアノテーション数 : {0}", this.Count);
                DocuWorks.DebugWriteLine("");
            }

            // The wrapper is built from this collection and the initial data. A failure there
            // propagates before the list is changed.
            var aAddAnnotation = new DocuWorksAnnotation(
                this,
                initialData,
                parentOrigin,
                origin,
                fitOnPage
            );

            // The new wrapper takes the slot after the current last one. With Count 4, it lands at
            // index 5 and Count becomes 5.
            this.mAnnotations.Add(aAddAnnotation);

            if (DocuWorks.Debug) {
                DocuWorks.DebugWriteLine("アノテーション初期データ抽象クラスによるアノテーションリスト追加");
                DocuWorks.DebugWriteLine("  追加後のアノテーション数 : {0}", this.Count);
                DocuWorks.DebugWriteLine("");
            }

            return aAddAnnotation;
        }

        /// <summary>
        /// アノテーションツールファイルによるアノテーション追加を行う
        /// </summary>
        /// <param name="initialData">アノテーションツールファイルアノテーション初期データ構造体</param>
        /// <param name="parentOrigin">位置を決める際の親要素の基準原点</param>
        /// <param name="origin">位置を決める際の基準原点</param>
        /// <param name="fitOnPage">アノテーションサイズをページに合わせて追加するかどうか</param>
        /// <returns>追加した アノテーション</returns>
        /// <exception cref="DocuWorksException">アノテーションが追加に失敗した場合に発生</exception>
        public DocuWorksAnnotation Add(
            DocuWorksAPI.XDW_AA_FROM_ATF_INITIAL_DATA initialData,
            DocuWorksAnnotation.ORIGIN_TYPE parentOrigin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            DocuWorksAnnotation.ORIGIN_TYPE origin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            bool fitOnPage = false
        ) {
            // This overload is chosen whenever the argument's static type is
            // XDW_AA_FROM_ATF_INITIAL_DATA. AddFromAnnotationToolFile relies on this.
            if (DocuWorks.Debug) {
                DocuWorks.DebugWriteLine("アノテーションツールファイルによるアノテーション追加");
                DocuWorks.DebugWriteLine("  追加前のアノテーション数 : {0}", this.Count);
                DocuWorks.DebugWriteLine("");
            }

            var aAddAnnotation = new DocuWorksAnnotation(
                this,
                initialData,
                parentOrigin,
                origin,
                fitOnPage
            );

            // As in the abstract-data overload, the new wrapper is appended, so its index equals
            // the new Count.
            this.mAnnotations.Add(aAddAnnotation);

            if (DocuWorks.Debug) {
                DocuWorks.DebugWriteLine("アノテーションツールファイルによるアノテーション追加");
                DocuWorks.DebugWriteLine("  追加後のアノテーション数 : {0}", this.Count);
                DocuWorks.DebugWriteLine("");
            }

            return aAddAnnotation;
        }

        #region アノテーションAdd操作向け内部処理


        /// <summary>
        /// (内部処理) 指定初期値の座標値項目を初期化
        /// </summary>
        private void InitializeInitialDataPosition(DocuWorksAPI.XDW_AA_INITIAL_DATA_ABSTRACT initialData, object horPos, object verPos) {
            // Position values are passed through untyped via Any, so whatever object the caller
            // supplies is stored as is.
            initialData.HorPos.Any = horPos;
            initialData.VerPos.Any = verPos;
        }

        /// <summary>
        /// (内部処理) 指定初期値のサイズ値項目を初期化
        /// </summary>
        private void InitializeInitialDataSize(DocuWorksAPI.XDW_AA_INITIAL_DATA_ABSTRACT initialData, object width, object height) {
            // Width and height are handled separately because the set of data types accepting each
            // one differs.
            this.InitializeInitialDataWidth(initialData, width);
            this.InitializeInitialDataHeight(initialData, height);
        }

        /// <summary>
        /// (内部処理) 指定初期値の幅値項目を初期化
        /// </summary>
        private void InitializeInitialDataWidth(DocuWorksAPI.XDW_AA_INITIAL_DATA_ABSTRACT initialData, object width) {
            // Width is set only for fusen, rectangle, arc, stamp and received-stamp data. Any
            // other data type falls through unchanged, for example text data passed here keeps its
            // default width.
            switch (initialData) {
                case DocuWorksAPI.XDW_AA_FUSEN_INITIAL_DATA aFusen:
                    aFusen.Width.Any = width;
                    return;
                case DocuWorksAPI.XDW_AA_RECT_INITIAL_DATA aRect:
                    aRect.Width.Any = width;
                    return;
                case DocuWorksAPI.XDW_AA_ARC_INITIAL_DATA aArc:
                    aArc.Width.Any = width;
                    return;
                case DocuWorksAPI.XDW_AA_STAMP_INITIAL_DATA aStamp:
                    aStamp.Width.Any = width;
                    return;
                case DocuWorksAPI.XDW_AA_RECEIVEDSTAMP_INITIAL_DATA aReceivedStamp:
                    aReceivedStamp.Width.Any = width;
                    return;
            }
        }

        /// <summary>
        /// (内部処理) 指定初期値の高さ値項目を初期化
        /// </summary>
        private void InitializeInitialDataHeight(DocuWorksAPI.XDW_AA_INITIAL_DATA_ABSTRACT initialData, object height) {
            // Height is set only for fusen, rectangle and arc data. Stamp and received-stamp data
            // are not matched here, which is why their Add methods take only a width.
            switch (initialData) {
                case DocuWorksAPI.XDW_AA_FUSEN_INITIAL_DATA aFusen:
                    aFusen.Height.Any = height;
                    return;
                case DocuWorksAPI.XDW_AA_RECT_INITIAL_DATA aRect:
                    aRect.Height.Any = height;
                    return;
                case DocuWorksAPI.XDW_AA_ARC_INITIAL_DATA aArc:
                    aArc.Height.Any = height;
                    return;
            }
        }

        /// <summary>
        /// (内部処理) 指定初期値の水平方向ベクトルおよび垂直優位方向ベクトル項目を初期化
        /// </summary>
        private void InitializeInitialDataVector(DocuWorksAPI.XDW_AA_INITIAL_DATA_ABSTRACT initialData, object horVec, object verVec) {
            // Vectors are applied only to straight-line data. Other types are left untouched.
            if (initialData is DocuWorksAPI.XDW_AA_STRAIGHTLINE_INITIAL_DATA aStraightLine) {
                aStraightLine.HorVec.Any = horVec;
                aStraightLine.VerVec.Any = verVec;
            }
        }

        /// <summary>
        /// (内部処理) 指定初期値のアノテーションツールファイル内インデックス項目を初期化
        /// </summary>
        private void InitializeInitialDataIndex(DocuWorksAPI.XDW_AA_INITIAL_DATA_ABSTRACT initialData, object index) {
            // The tool-file index is applied only to data built from an annotation tool file.
            if (initialData is DocuWorksAPI.XDW_AA_FROM_ATF_INITIAL_DATA aFromATFInitialData) {
                aFromATFInitialData.Index.Any = index;
            }
        }

        #endregion アノテーションAdd操作向け内部処理


        #region Add Annotation

        /// <summary>
        /// テキストアノテーションを追加する
        /// </summary>
        /// <param name="horPos">"座標の水平方向位置 [doc] に この座標値および基準原点で指定された位置に アノテーションを配置する等。</param>
        /// <param name="verPos">"座標の垂直方向位置 [doc] に この座標値および基準原点で指定された位置に アノテーションを配置する等。</param>
        /// <param name="parentOrigin">位置を決める際の親要素の基準原点</param>
        /// <param name="origin">位置を決める際の基準原点</param>
        /// <param name="fitOnPage">アノテーションサイズをページに合わせて追加するかどうか</param>
        /// <returns>追加した アノテーション</returns>
        /// <exception cref="DocuWorksException">アノテーションが追加に失敗した場合に発生</exception>
        public DocuWorksAnnotation AddText(
            object horPos,
            object verPos,
            DocuWorksAnnotation.ORIGIN_TYPE parentOrigin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            DocuWorksAnnotation.ORIGIN_TYPE origin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            bool fitOnPage = false
        ) {
            // Text data gets only a position. Every other field keeps the initial-data class's
            // defaults.
            var aInitialDataType = new DocuWorksAPI.XDW_AA_TEXT_INITIAL_DATA();

            this.InitializeInitialDataPosition(aInitialDataType, horPos, verPos);

            return this.Add(aInitialDataType, parentOrigin, origin, fitOnPage);
        }

        /// <summary>
        /// ハイパーリンクアノテーションを追加する
        /// </summary>
        /// <param name="horPos">"座標の水平方向位置 [doc] に この座標値および基準原点で指定された位置に アノテーションを配置する等。</param>
        /// <param name="verPos">"座標の垂直方向位置 [doc] に この座標値および基準原点で指定された位置に アノテーションを配置する等。</param>
        /// <param name="parentOrigin">位置を決める際の親要素の基準原点</param>
        /// <param name="origin">位置を決める際の基準原点</param>
        /// <param name="fitOnPage">アノテーションサイズをページに合わせて追加するかどうか</param>
        /// <returns>追加した アノテーション</returns>
        /// <exception cref="DocuWorksException">アノテーションが追加に失敗した場合に発生</exception>
        public DocuWorksAnnotation AddLink(
            object horPos,
            object verPos,
            DocuWorksAnnotation.ORIGIN_TYPE parentOrigin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            DocuWorksAnnotation.ORIGIN_TYPE origin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            bool fitOnPage = false
        ) {
            // Link data, like text, is given only a position before being added.
            var aInitialDataType = new DocuWorksAPI.XDW_AA_LINK_INITIAL_DATA();

            this.InitializeInitialDataPosition(aInitialDataType, horPos, verPos);

            return this.Add(aInitialDataType, parentOrigin, origin, fitOnPage);
        }

        /// <summary>
        /// 付箋アノテーションを追加する
        /// </summary>
        /// <param name="horPos">"座標の水平方向位置 [doc] に この座標値および基準原点で指定された位置に アノテーションを配置する等。</param>
        /// <param name="verPos">"座標の垂直方向位置 [doc] に この座標値および基準原点で指定された位置に アノテーションを配置する等。</param>
        /// <param name="width">幅</param>
        /// <param name="height">高さ</param>
        /// <param name="parentOrigin">位置を決める際の親要素の基準原点</param>
        /// <param name="origin">位置を決める際の基準原点</param>
        /// <param name="fitOnPage">アノテーションサイズをページに合わせて追加するかどうか</param>
        /// <returns>追加した アノテーション</returns>
        /// <exception cref="DocuWorksException">アノテーションが追加に失敗した場合に発生</exception>
        public DocuWorksAnnotation AddFusen(
            object horPos,
            object verPos,
            object width,
            object height,
            DocuWorksAnnotation.ORIGIN_TYPE parentOrigin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            DocuWorksAnnotation.ORIGIN_TYPE origin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            bool fitOnPage = false
        ) {
            // Fusen data takes both size fields, and both helpers match its type.
            var aInitialDataType = new DocuWorksAPI.XDW_AA_FUSEN_INITIAL_DATA();

            this.InitializeInitialDataPosition(aInitialDataType, horPos, verPos);
            this.InitializeInitialDataSize(aInitialDataType, width, height);

            return this.Add(aInitialDataType, parentOrigin, origin, fitOnPage);
        }

        /// <summary>
        /// 直線アノテーションを追加する
        /// </summary>
        /// <param name="horPos">"座標の水平方向位置 [doc] に この座標値および基準原点で指定された位置に アノテーションを配置する等。</param>
        /// <param name="verPos">"座標の垂直方向位置 [doc] に この座標値および基準原点で指定された位置に アノテーションを配置する等。</param>
        /// <param name="horVec">水平方向ベクトル</param>
        /// <param name="verVec">垂直優位方向ベクトル</param>
        /// <param name="parentOrigin">位置を決める際の親要素の基準原点</param>
        /// <param name="origin">位置を決める際の基準原点</param>
        /// <param name="fitOnPage">アノテーションサイズをページに合わせて追加するかどうか</param>
        /// <returns>追加した アノテーション</returns>
        /// <exception cref="DocuWorksException">アノテーションが追加に失敗した場合に発生</exception>
        public DocuWorksAnnotation AddStraightLine(
            object horPos,
            object verPos,
            object horVec,
            object verVec,
            DocuWorksAnnotation.ORIGIN_TYPE parentOrigin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            DocuWorksAnnotation.ORIGIN_TYPE origin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            bool fitOnPage = false
        ) {
            // A straight line is placed by a start position plus horizontal and vertical vectors
            // rather than a width and height.
            var aInitialDataType = new DocuWorksAPI.XDW_AA_STRAIGHTLINE_INITIAL_DATA();

            this.InitializeInitialDataPosition(aInitialDataType, horPos, verPos);
            this.InitializeInitialDataVector(aInitialDataType, horVec, verVec);

            return this.Add(aInitialDataType, parentOrigin, origin, fitOnPage);
        }

        /// <summary>
        /// 四角形アノテーションを追加する
        /// </summary>
        /// <param name="horPos">"座標の水平方向位置 [doc] に この座標値および基準原点で指定された位置に アノテーションを配置する等。</param>
        /// <param name="verPos">"座標の垂直方向位置 [doc] に この座標値および基準原点で指定された位置に アノテーションを配置する等。</param>
        /// <param name="width">幅</param>
        /// <param name="height">高さ</param>
        /// <param name="parentOrigin">位置を決める際の親要素の基準原点</param>
        /// <param name="origin">位置を決める際の基準原点</param>
        /// <param name="fitOnPage">アノテーションサイズをページに合わせて追加するかどうか</param>
        /// <returns>追加した アノテーション</returns>
        /// <exception cref="DocuWorksException">アノテーションが追加に失敗した場合に発生</exception>
        public DocuWorksAnnotation AddRect(
            object horPos,
            object verPos,
            object width,
            object height,
            DocuWorksAnnotation.ORIGIN_TYPE parentOrigin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            DocuWorksAnnotation.ORIGIN_TYPE origin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            bool fitOnPage = false
        ) {
            // Rectangle data takes position and both size fields before being appended.
            var aInitialDataType = new DocuWorksAPI.XDW_AA_RECT_INITIAL_DATA();

            this.InitializeInitialDataPosition(aInitialDataType, horPos, verPos);
            this.InitializeInitialDataSize(aInitialDataType, width, height);

            return this.Add(aInitialDataType, parentOrigin, origin, fitOnPage);
        }

        /// <summary>
        /// 楕円アノテーションを追加する
        /// </summary>
        /// <param name="horPos">"座標の水平方向位置 [doc] に この座標値および基準原点で指定された位置に アノテーションを配置する等。</param>
        /// <param name="verPos">"座標の垂直方向位置 [doc] に この座標値および基準原点で指定された位置に アノテーションを配置する等。</param>
        /// <param name="width">幅</param>
        /// <param name="height">高さ</param>
        /// <param name="parentOrigin">位置を決める際の親要素の基準原点</param>
        /// <param name="origin">位置を決める際の基準原点</param>
        /// <param name="fitOnPage">アノテーションサイズをページに合わせて追加するかどうか</param>
        /// <returns>追加した アノテーション</returns>
        /// <exception cref="DocuWorksException">アノテーションが追加に失敗した場合に発生</exception>
        public DocuWorksAnnotation AddArc(
            object horPos,
            object verPos,
            object width,
            object height,
            DocuWorksAnnotation.ORIGIN_TYPE parentOrigin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            DocuWorksAnnotation.ORIGIN_TYPE origin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            bool fitOnPage = false
        ) {
            // Arc data is sized by width and height, the same way as a rectangle.
            var aInitialDataType = new DocuWorksAPI.XDW_AA_ARC_INITIAL_DATA();

            this.InitializeInitialDataPosition(aInitialDataType, horPos, verPos);
            this.InitializeInitialDataSize(aInitialDataType, width, height);

            return this.Add(aInitialDataType, parentOrigin, origin, fitOnPage);
        }

        /// <summary>
        /// スタンプアノテーションを追加する
        /// </summary>
        /// <param name="horPos">"座標の水平方向位置 [doc] に この座標値および基準原点で指定された位置に アノテーションを配置する等。</param>
        /// <param name="verPos">"座標の垂直方向位置 [doc] に この座標値および基準原点で指定された位置に アノテーションを配置する等。</param>
        /// <param name="width">幅</param>
        /// <param name="parentOrigin">位置を決める際の親要素の基準原点</param>
        /// <param name="origin">位置を決める際の基準原点</param>
        /// <param name="fitOnPage">アノテーションサイズをページに合わせて追加するかどうか</param>
        /// <returns>追加した アノテーション</returns>
        /// <exception cref="DocuWorksException">アノテーションが追加に失敗した場合に発生</exception>
        public DocuWorksAnnotation AddStamp(
            object horPos,
            object verPos,
            object width,
            DocuWorksAnnotation.ORIGIN_TYPE parentOrigin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            DocuWorksAnnotation.ORIGIN_TYPE origin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            bool fitOnPage = false
        ) {
            // Stamp data gets position and width only, through the width helper's stamp case.
            var aInitialDataType = new DocuWorksAPI.XDW_AA_STAMP_INITIAL_DATA();

            this.InitializeInitialDataPosition(aInitialDataType, horPos, verPos);
            this.InitializeInitialDataWidth(aInitialDataType, width);

            return this.Add(aInitialDataType, parentOrigin, origin, fitOnPage);
        }

        /// <summary>
        /// マーカーアノテーションを追加する
        /// </summary>
        /// <param name="horPos">"座標の水平方向位置 [doc] に この座標値および基準原点で指定された位置に アノテーションを配置する等。</param>
        /// <param name="verPos">"座標の垂直方向位置 [doc] に この座標値および基準原点で指定された位置に アノテーションを配置する等。</param>
        /// <param name="points">ポイント配列</param>
        /// <param name="parentOrigin">位置を決める際の親要素の基準原点</param>
        /// <param name="origin">位置を決める際の基準原点</param>
        /// <param name="fitOnPage">アノテーションサイズをページに合わせて追加するかどうか</param>
        /// <returns>追加した アノテーション</returns>
        /// <exception cref="DocuWorksException">アノテーションが追加に失敗した場合に発生</exception>
        public DocuWorksAnnotation AddMarker(
            object horPos,
            object verPos,
            DocuWorksAPI.XDW_POINT[] points,
            DocuWorksAnnotation.ORIGIN_TYPE parentOrigin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            DocuWorksAnnotation.ORIGIN_TYPE origin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            bool fitOnPage = false
        ) {

            // Nested object initializers set Any and Points on the members the data object already
            // holds, instead of going through the helper methods.
            var aInitialDataType = new DocuWorksAPI.XDW_AA_MARKER_INITIAL_DATA {
                HorPos = {
                    Any = horPos
                },
                VerPos = {
                    Any = verPos
                },
                Points = points
            };

            return this.Add(
                aInitialDataType,
                parentOrigin,
                origin,
                fitOnPage
            );
        }

        /// <summary>
        /// ポリゴンアノテーションを追加する
        /// </summary>
        /// <param name="horPos">"座標の水平方向位置 [doc] に この座標値および基準原点で指定された位置に アノテーションを配置する等。</param>
        /// <param name="verPos">"座標の垂直方向位置 [doc] に この座標値および基準原点で指定された位置に アノテーションを配置する等。</param>
        /// <param name="points">ポイント配列</param>
        /// <param name="parentOrigin">位置を決める際の親要素の基準原点</param>
        /// <param name="origin">位置を決める際の基準原点</param>
        /// <param name="fitOnPage">アノテーションサイズをページに合わせて追加するかどうか</param>
        /// <returns>追加した アノテーション</returns>
        /// <exception cref="DocuWorksException">アノテーションが追加に失敗した場合に発生</exception>
        public DocuWorksAnnotation AddPolygon(
            object horPos,
            object verPos,
            DocuWorksAPI.XDW_POINT[] points,
            DocuWorksAnnotation.ORIGIN_TYPE parentOrigin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            DocuWorksAnnotation.ORIGIN_TYPE origin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            bool fitOnPage = false
        ) {

            // Polygon data is filled the same way as marker data: position plus a point array.
            var aInitialDataType = new DocuWorksAPI.XDW_AA_POLYGON_INITIAL_DATA {
                HorPos = {
                    Any = horPos
                },
                VerPos = {
                    Any = verPos
                },
                Points = points
            };

            return this.Add(
                aInitialDataType,
                parentOrigin,
                origin,
                fitOnPage
            );
        }

        /// <summary>
        /// ビットマップアノテーションを追加する
        /// </summary>
        /// <param name="horPos">"座標の水平方向位置 [doc] に この座標値および基準原点で指定された位置に アノテーションを配置する等。</param>
        /// <param name="verPos">"座標の垂直方向位置 [doc] に この座標値および基準原点で指定された位置に アノテーションを配置する等。</param>
        /// <param name="imagePath">画像のファイル名</param>
        /// <param name="parentOrigin">位置を決める際の親要素の基準原点</param>
        /// <param name="origin">位置を決める際の基準原点</param>
        /// <param name="fitOnPage">アノテーションサイズをページに合わせて追加するかどうか</param>
        /// <returns>追加した アノテーション</returns>
        /// <exception cref="DocuWorksException">アノテーションが追加に失敗した場合に発生</exception>
        public DocuWorksAnnotation AddBitmap(
            object horPos,
            object verPos,
            string imagePath,
            object imageDpiHandling = null,
            object imageDpi = null,
            DocuWorksAnnotation.ORIGIN_TYPE parentOrigin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            DocuWorksAnnotation.ORIGIN_TYPE origin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            bool fitOnPage = false
        ) {

            // The optional DPI arguments default to null and are stored as is through Any. The
            // image path is set through Value because it is a string field.
            var aInitialDataType = new DocuWorksAPI.XDW_AA_BITMAP_INITIAL_DATA {
                HorPos = {
                    Any = horPos
                },
                VerPos = {
                    Any = verPos
                },
                ImagePath = {
                    Value = imagePath
                },
                ImageDpiHandling = {
                    Any = imageDpiHandling
                },
                ImageDpi = {
                    Any = imageDpi
                }
            };

            return this.Add(
                aInitialDataType,
                parentOrigin,
                origin,
                fitOnPage
            );
        }

        /// <summary>
        /// タイトルアノテーションを追加する
        /// </summary>
        /// <param name="horPos">"座標の水平方向位置 [doc] に この座標値および基準原点で指定された位置に アノテーションを配置する等。</param>
        /// <param name="verPos">"座標の垂直方向位置 [doc] に この座標値および基準原点で指定された位置に アノテーションを配置する等。</param>
        /// <param name="parentOrigin">位置を決める際の親要素の基準原点</param>
        /// <param name="origin">位置を決める際の基準原点</param>
        /// <param name="fitOnPage">アノテーションサイズをページに合わせて追加するかどうか</param>
        /// <returns>追加した アノテーション</returns>
        /// <exception cref="DocuWorksException">アノテーションが追加に失敗した場合に発生</exception>
        public DocuWorksAnnotation AddTitle(
            object horPos,
            object verPos,
            DocuWorksAnnotation.ORIGIN_TYPE parentOrigin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            DocuWorksAnnotation.ORIGIN_TYPE origin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            bool fitOnPage = false
        ) {
            // Title data receives only a position.
            var aInitialDataType = new DocuWorksAPI.XDW_AA_TITLE_INITIAL_DATA();

            this.InitializeInitialDataPosition(aInitialDataType, horPos, verPos);

            return this.Add(aInitialDataType, parentOrigin, origin, fitOnPage);
        }

        /// <summary>
        /// グループアノテーションを追加する
        /// </summary>
        /// <param name="horPos">"座標の水平方向位置 [doc] に この座標値および基準原点で指定された位置に アノテーションを配置する等。</param>
        /// <param name="verPos">"座標の垂直方向位置 [doc] に この座標値および基準原点で指定された位置に アノテーションを配置する等。</param>
        /// <param name="parentOrigin">位置を決める際の親要素の基準原点</param>
        /// <param name="origin">位置を決める際の基準原点</param>
        /// <param name="fitOnPage">アノテーションサイズをページに合わせて追加するかどうか</param>
        /// <returns>追加した アノテーション</returns>
        /// <exception cref="DocuWorksException">アノテーションが追加に失敗した場合に発生</exception>
        public DocuWorksAnnotation AddGroup(
            object horPos,
            object verPos,
            DocuWorksAnnotation.ORIGIN_TYPE parentOrigin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            DocuWorksAnnotation.ORIGIN_TYPE origin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            bool fitOnPage = false
        ) {
            // Creates a group annotation from initial data with only a position. This differs from
            // Group, which wraps existing annotations.
            var aInitialDataType = new DocuWorksAPI.XDW_AA_GROUP_INITIAL_DATA();

            this.InitializeInitialDataPosition(aInitialDataType, horPos, verPos);

            return this.Add(aInitialDataType, parentOrigin, origin, fitOnPage);
        }

        /// <summary>
        /// 受領印アノテーションを追加する
        /// </summary>
        /// <param name="horPos">"座標の水平方向位置 [doc] に この座標値および基準原点で指定された位置に アノテーションを配置する等。</param>
        /// <param name="verPos">"座標の垂直方向位置 [doc] に この座標値および基準原点で指定された位置に アノテーションを配置する等。</param>
        /// <param name="width">幅</param>
        /// <param name="parentOrigin">位置を決める際の親要素の基準原点</param>
        /// <param name="origin">位置を決める際の基準原点</param>
        /// <param name="fitOnPage">アノテーションサイズをページに合わせて追加するかどうか</param>
        /// <returns>追加した アノテーション</returns>
        /// <exception cref="DocuWorksException">アノテーションが追加に失敗した場合に発生</exception>
        public DocuWorksAnnotation AddReceivedStamp(
            object horPos,
            object verPos,
            object width,
            DocuWorksAnnotation.ORIGIN_TYPE parentOrigin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            DocuWorksAnnotation.ORIGIN_TYPE origin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            bool fitOnPage = false
        ) {
            // Received-stamp data takes a width through the helper's received-stamp case, and no
            // height.
            var aInitialDataType = new DocuWorksAPI.XDW_AA_RECEIVEDSTAMP_INITIAL_DATA();

            this.InitializeInitialDataPosition(aInitialDataType, horPos, verPos);
            this.InitializeInitialDataWidth(aInitialDataType, width);

            return this.Add(aInitialDataType, parentOrigin, origin, fitOnPage);
        }

        /// <summary>
        /// "指定されたアノテーションツールファイル内のインデックス"を元に、
        /// 指定された"座標の水平方向位置" 及び "座標の垂直方向位置" 配置する。
        /// 指定されたアノテーションツールの種類により、以下のアノテーションを追加する：
        /// "各インデックスに対応したアノテーション"
        /// </summary>
        /// <param name="horPos">"座標の水平方向位置 [doc] に この座標値および基準原点で指定された位置に アノテーションを配置する等。</param>
        /// <param name="verPos">"座標の垂直方向位置 [doc] に この座標値および基準原点で指定された位置に アノテーションを配置する等。</param>
        /// <param name="annotationToolFileName">アノテーションツールファイル名 [doc]アノテーションを配置するドキュメントと同フォルダ等。</param>
        /// <param name="index">アノテーションツールファイルのインデックス [doc] 0始まり。</param>
        /// <param name="parentOrigin">位置を決める際の親要素の基準原点</param>
        /// <param name="origin">位置を決める際の基準原点</param>
        /// <param name="fitOnPage">アノテーションサイズをページに合わせて追加するかどうか</param>
        /// <returns>追加した アノテーション</returns>
        /// <exception cref="DocuWorksException">アノテーションが追加に失敗した場合に発生</exception>
        public DocuWorksAnnotation AddFromAnnotationToolFile(
            object horPos,
            object verPos,
            string annotationToolFileName,
            object index,
            DocuWorksAnnotation.ORIGIN_TYPE parentOrigin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            DocuWorksAnnotation.ORIGIN_TYPE origin = DocuWorksAnnotation.ORIGIN_TYPE.LeftTop,
            bool fitOnPage = false
        ) {
            // The file name is set in the initializer, while position and index go through the
            // helpers. Because the variable's static type is the ATF data class, the ATF overload
            // of Add is the one called.
            var aInitialDataType = new DocuWorksAPI.XDW_AA_FROM_ATF_INITIAL_DATA {
                AnnotationToolFileName = {
                    Value = annotationToolFileName
                }
            };

            this.InitializeInitialDataPosition(aInitialDataType, horPos, verPos);
            this.InitializeInitialDataIndex(aInitialDataType, index);

            return this.Add(aInitialDataType, parentOrigin, origin, fitOnPage);
        }

        #endregion Add Annotation

        /// <summary>
        /// 指定された アノテーションインデックス のアノテーションを削除する
        /// </summary>
        /// <remarks>
        /// ドキュメントに保存をしない限り、このメソッドで行った変更は保存されない。
        /// </remarks>
        /// <param name="annotationNo">異動対象の アノテーションインデックス</param>
        /// <exception cref="DocuWorksException">指定された アノテーションインデックス のアノテーションが存在しない場合に発生</exception>
        public void Remove(int annotationNo) {
            // The document handle is checked before any index validation or API call.
            this.ValidateDocumentHandle();

            if (annotationNo < 1 || this.mAnnotations.Count <= annotationNo) {
                throw new DocuWorksException(String.Format("指定されたアノテーションは存在しません。指定された値 [{0}]", annotationNo));
            }

            // Reading the indexer creates the wrapper if the slot is still null, so the next line
            // can read its Info.Handle through mAnnotations.
            var aDummy = this[annotationNo];

            {
                // The document is changed first. On a nonzero result the exception leaves the
                // list, dictionary and cached count as they were.
                var aResult = DocuWorksAPI.XDW_RemoveAnnotation(this._DocumentHandle, this.mAnnotations[annotationNo].Info.Handle);
                if (aResult != 0) {
                    throw new DocuWorksException(aResult, "アノテーション削除に失敗しました。");
                }
            }

            // Key and position are captured before RemoveAt, because afterwards this index refers
            // to the next annotation.
            var aDeleteKey = this.mAnnotations[annotationNo].Key;
            var aIsLast = annotationNo == this.mAnnotations.Count - 1;

            // Later entries shift down by one, so annotation numbers above the removed one become
            // one smaller.
            this.mAnnotations.RemoveAt(annotationNo);
            this.mKeyValueAnnotations.Remove(aDeleteKey);
            // The parent's cached count is decremented to match the shortened list, without
            // re-reading it from the document.
            if (this.mParentAnnotation != null) {
                this.mParentAnnotation.Info.ChildAnnotations.Value--;
            }
            else {
                this.mParentPage.Info.Annotations.Value--;
            }

            // Only needed when entries shifted. Removing number 2 of 4 moves the old 3 and 4 to
            // slots 2 and 3, and their No is rewritten. Null slots have no wrapper to update.
            if (!aIsLast) {
                for (int i = 1; i < this.mAnnotations.Count; i++) {
                    if (this.mAnnotations[i] != null) {
                        this.mAnnotations[i].No = i;
                    }
                }
            }
        }

        /// <summary>
        /// 指定された アノテーションキー のアノテーションを削除する
        /// </summary>
        /// <remarks>
        /// ドキュメントに保存をしない限り、このメソッドで行った変更は保存されない。
        /// </remarks>
        /// <param name="annotationKey">異動対象の アノテーションキー</param>
        /// <exception cref="DocuWorksException">指定された アノテーションキー のアノテーションが存在しない場合に発生</exception>
        public void Remove(string annotationKey) {
            // The handle is validated here as well, before the key lookup.
            this.ValidateDocumentHandle();

            // Resolves the key, which may throw if it is missing, and lets the annotation's own
            // Remove do the work.
            this[annotationKey].Remove();
        }

        /// <summary>
        /// 配列で指定した グループ化対象アノテーションインデックス のアノテーションを、グループ化する
        /// </summary>
        /// <param name="annotationIndexes">グループ化対象アノテーションインデックス一覧</param>
        /// <returns>グループ化した アノテーション</returns>
        /// <remarks>
        /// <para>
        /// ドキュメントに保存をしない限り、このメソッドで行った変更は保存されない。
        /// </para>
        /// <para>
        /// INFO: DocuWorks 8 以降から動作されます。
        /// </para>
        /// </remarks>
        public DocuWorksAnnotation Group(params int[] annotationIndexes) {
            // Validation order is: document handle, then installed version, then each index. An
            // API call happens only after all three pass.
            this.ValidateDocumentHandle();

            // Grouping is refused unless DocuWorks.CheckVersion(8, 0, 0) succeeds. The message
            // includes the installed version.
            if (!DocuWorks.CheckVersion(8, 0, 0)) {
                throw new DocuWorksException("アノテーションのグループ化は、DocuWorks 8以降で動作します。 (インストールされているバージョン [" + DocuWorks.Version() + "])");
            }

            List<int> aNoList = new List<int>();
            // Each number must be within 1 to Count and appear only once. For example, Group(2, 2)
            // throws on the second 2.
            foreach (var aAnnotationIndex in annotationIndexes) {
                if (aAnnotationIndex < 1 || this.mAnnotations.Count <= aAnnotationIndex) {
                    throw new DocuWorksException(String.Format("指定されたアノテーションは存在しません。指定された値 [{0}]", aAnnotationIndex));
                }
                if (aNoList.Contains(aAnnotationIndex)) {
                    throw new DocuWorksException(String.Format("指定されたアノテーションNoは重複しています。指定された値 [{0}]", aAnnotationIndex));
                }

                aNoList.Add(aAnnotationIndex);
            }

            // The parameter is replaced by the validated copy, so later steps do not read the
            // caller's array.
            annotationIndexes = aNoList.ToArray();

            {
                var aGroupInfoHandle = new DocuWorksAPI.XDW_ANNOTATION_HANDLE();

                // Passes the page number and the parent annotation's handle, which is null for a
                // page-level collection, together with the numbers to group.
                var aResult = DocuWorksAPI.XDW_GroupAnnotations(
                    this._DocumentHandle,
                    this.mParentPage.No,
                    this.mParentAnnotation?.Info.Handle,
                    annotationIndexes,
                    ref aGroupInfoHandle
                );
                if (aResult != 0) {
                    throw new DocuWorksException(aResult, "グループ化に失敗しました。");
                }
            }

            // Keys are collected before any slot is removed. Slots that were never created
            // contribute null and are skipped later.
            List<string> aRemoveKeyList = new List<string>();
            foreach (var aAnnotationIndex in annotationIndexes) {
                aRemoveKeyList.Add(this.mAnnotations[aAnnotationIndex]?.Key);
            }

            // aIsLast stays true only when the sorted numbers exactly fill the end of the list.
            // With Count 5, {5,4} is true, while {5,3} fails at 3 versus 4.
            List<int> aIndexes = new List<int>(annotationIndexes);
            aIndexes.Sort();
            aIndexes.Reverse();
            bool aIsLast = true;
            for (int _i = 0, i = this.mAnnotations.Count - 1; (_i < aIndexes.Count && 0 <= i); _i++, i--) {
                if (aIndexes[_i] != i) {
                    aIsLast = false;
                    break;
                }
            }

            // Removing in descending order keeps the remaining indices valid. Removing 2 before 4
            // would shift the entry at 4 down to 3.
            foreach (var aAnnotationIndex in aIndexes) {
                this.mAnnotations.RemoveAt(aAnnotationIndex);
            }
            // One null slot is appended for the new group annotation at the end of the list. The
            // return statement reads that slot.
            this.mAnnotations.Add(null);

            foreach (var aRemoveKey in aRemoveKeyList) {
                if (aRemoveKey != null) {
                    this.mKeyValueAnnotations.Remove(aRemoveKey);
                }
            }

            // n annotations become one group, so the cached count drops by n minus 1. Grouping 3
            // of 5 leaves 3.
            if (this.mParentAnnotation != null) {
                this.mParentAnnotation.Info.ChildAnnotations.Value -= annotationIndexes.Length - 1;
            }
            else {
                this.mParentPage.Info.Annotations.Value -= annotationIndexes.Length - 1;
            }

            // For example, grouping {2,4} of 5 leaves the old 1, 3, 5 and a new slot. The old 3
            // and 5 get No 2 and 3, and the group sits at 4.
            if (!aIsLast) {
                for (int i = 1; i < this.mAnnotations.Count; i++) {
                    if (this.mAnnotations[i] != null) {
                        this.mAnnotations[i].No = i;
                    }
                }
            }

            // Creates the wrapper for the appended group slot through the indexer.
            return this[this.Count];
        }

        /// <summary>
        /// コレクションで指定した グループ化対象アノテーションインデックス のアノテーションを、グループ化する
        /// </summary>
        /// <param name="annotationIndexes">グループ化対象アノテーションインデックス一覧</param>
        /// <returns>グループ化した アノテーション</returns>
        /// <remarks>
        /// <para>
        /// ドキュメントに保存をしない限り、このメソッドで行った変更は保存されない。
        /// </para>
        /// <para>
        /// INFO: DocuWorks 8 以降から動作されます。
        /// </para>
        /// </remarks>
        public DocuWorksAnnotation Group(IEnumerable<int> annotationIndexes) {
            // Converts the sequence to an array so the params int[] overload does all validation.
            return this.Group(annotationIndexes.ToArray());
        }

        /// <summary>
        /// 文字列配列で指定した グループ化対象アノテーションキー のアノテーションを、グループ化する
        /// </summary>
        /// <param name="annotationKeys">グループ化対象アノテーションキー一覧</param>
        /// <returns>グループ化した アノテーション</returns>
        /// <remarks>
        /// <para>
        /// ドキュメントに保存をしない限り、このメソッドで行った変更は保存されない。
        /// </para>
        /// <para>
        /// INFO: DocuWorks 8 以降から動作されます。
        /// </para>
        /// </remarks>
        public DocuWorksAnnotation Group(params string[] annotationKeys) {
            // Keys are translated to annotation numbers, and the number-based Group then does the
            // version check and the API call.
            List<int> aNoList = new List<int>();
            foreach (var annotationKey in annotationKeys) {
                var aAnnotation = this[annotationKey];
                // Rejects annotations from another page or another parent, which the page-level
                // key lookup can return for a child collection.
                if (this != aAnnotation?.ParentAnnotations) {
                    throw new DocuWorksException("アノテーションのグループ化は、異なるページや異なる子アノテーションのアノテーションを指定する事はできません。指定された値 [" + annotationKey + "]");
                }

                var aAnnotationNo = aAnnotation.No;
                // Two keys that resolve to the same annotation number are reported as duplicates
                // here, before any document change.
                if (aNoList.Contains(aAnnotationNo)) {
                    throw new DocuWorksException("指定されたアノテーションキーは重複しています。指定された値 [" + annotationKey + "]");
                }
                aNoList.Add(aAnnotationNo);
            }

            // The cast makes the call bind to the IEnumerable<int> overload, which forwards to the
            // int array version.
            return this.Group((IEnumerable<int>)aNoList);
        }

        /// <summary>
        /// コレクションで指定した グループ化対象アノテーションキー のアノテーションを、グループ化する
        /// </summary>
        /// <param name="annotationKeys">グループ化対象アノテーションキー一覧</param>
        /// <returns>グループ化した アノテーション</returns>
        /// <remarks>
        /// <para>
        /// ドキュメントに保存をしない限り、このメソッドで行った変更は保存されない。
        /// </para>
        /// <para>
        /// INFO: DocuWorks 8 以降から動作されます。
        /// </para>
        /// </remarks>
        public DocuWorksAnnotation Group(IEnumerable<string> annotationKeys) {
            // Converts to an array so the params string[] overload performs the key checks.
            return this.Group(annotationKeys.ToArray());
        }

        /// <summary>
        /// 指定された アノテーションインデックス のアノテーションをグループ解除する
        /// </summary>
        /// <remarks>
        /// <para>
        /// ドキュメントに保存をしない限り、このメソッドで行った変更は保存されない。
        /// </para>
        /// <para>
        /// INFO: DocuWorks 8 以降から動作されます。
        /// </para>
        /// </remarks>
        /// <param name="annotationNo">動作対象の アノテーションインデックス</param>
        /// <exception cref="DocuWorksException">指定された アノテーションインデックス のアノテーションが存在しない場合に発生</exception>
        public void UnGroup(int annotationNo) {
            // Same guard order as Group: handle, then version 8.0.0, then range.
            this.ValidateDocumentHandle();

            if (!DocuWorks.CheckVersion(8, 0, 0)) {
                throw new DocuWorksException("アノテーションのグループ解除は、DocuWorks 8以降で動作します。 (インストールされているバージョン [" + DocuWorks.Version() + "])");
            }

            if (annotationNo < 1 || this.mAnnotations.Count <= annotationNo) {
                throw new DocuWorksException(String.Format("指定されたアノテーションは存在しません。指定された値 [{0}]", annotationNo));
            }

            // Reading through the indexer creates the wrapper if needed, and its Info supplies the
            // type, child count and handle.
            var aGroupAnnotation = this[annotationNo].Info;

            // Only annotations of type GROUP can be ungrouped; any other type throws before the
            // document is touched.
            if (aGroupAnnotation.AnnotationType.Value != DocuWorksAPI.XDW_AID.GROUP) {
                throw new DocuWorksException(String.Format("指定されたアノテーションはグループアノテーションではありません。指定された値 [{0}]", annotationNo));
            }

            // Read before the API call, since the group's own info is no longer usable once it is
            // dissolved.
            var aChildCount = aGroupAnnotation.ChildAnnotations.Value;

            {
                // On failure nothing local has changed, because the list and count updates come
                // after this block.
                var aResult = DocuWorksAPI.XDW_UnGroupAnnotation(this._DocumentHandle, aGroupAnnotation.Handle);
                if (aResult != 0) {
                    throw new DocuWorksException(aResult, "グループ解除に失敗しました。");
                }
            }

            // Key and position are captured before the group's slot is removed.
            var aDeleteKey = this.mAnnotations[annotationNo].Key;
            var aIsLast = annotationNo == this.mAnnotations.Count - 1;

            this.mAnnotations.RemoveAt(annotationNo);
            this.mKeyValueAnnotations.Remove(aDeleteKey);

            // The released children get null slots appended at the end of the list. Wrappers for
            // them are created on demand by the indexer.
            for (int i = 0; i < aChildCount; i++) {
                this.mAnnotations.Add(null);
            }

            // One group becomes aChildCount annotations. Ungrouping a 3-child group on a page of 4
            // gives 4 - 1 + 3 = 6.
            if (this.mParentAnnotation != null) {
                this.mParentAnnotation.Info.ChildAnnotations.Value += aChildCount - 1;
            }
            else {
                this.mParentPage.Info.Annotations.Value += aChildCount - 1;
            }

            // When the group was not the last entry, later annotations shifted down by one and
            // their No values are rewritten.
            if (!aIsLast) {
                for (int i = 1; i < this.mAnnotations.Count; i++) {
                    if (this.mAnnotations[i] != null) {
                        this.mAnnotations[i].No = i;
                    }
                }
            }
        }

        /// <summary>
        /// 指定された アノテーションキー のアノテーションをグループ解除する
        /// </summary>
        /// <remarks>
        /// <para>
        /// ドキュメントに保存をしない限り、このメソッドで行った変更は保存されない。
        /// </para>
        /// <para>
        /// INFO: DocuWorks 8 以降から動作されます。
        /// </para>
        /// </remarks>
        /// <param name="annotationKey">動作対象の アノテーションキー</param>
        /// <exception cref="DocuWorksException">指定された アノテーションキー のアノテーションが存在しない場合に発生</exception>
        public void UnGroup(string annotationKey) {

            // The key lookup may come from the page-level collection, so membership in this
            // collection is checked before ungrouping by number.
            var aAnnotation = this[annotationKey];
            if (this != aAnnotation?.ParentAnnotations) {
                throw new DocuWorksException("アノテーションのグループ解除は、異なるページや異なる子アノテーションのアノテーションを指定する事はできません。指定された値 [" + annotationKey + "]");
            }
            // Ungroups by the annotation's current No, which the renumbering in Remove, Group and
            // UnGroup keeps in step with its slot.
            this.UnGroup(aAnnotation.No);
        }

        #region 検索

        /// <summary>
        /// アノテーションを 検索条件 で検索する。
        /// </summary>
        /// <param name="annotationSearchConditions">アノテーション検索条件</param>
        /// <returns>アノテーション検索結果 コレクションクラスを返す</returns>
        public DocuWorksAnnotationSearchResultCollection Search(params DocuWorks.AnnotationSearchCondition[] annotationSearchConditions) {
            // Hands the conditions to the base class's Search, passing this collection as the one
            // to search and null as the third argument.
            return base.Search(annotationSearchConditions, this, null);
        }

        /// <summary>
        /// アノテーションを 検索条件 で検索する。
        /// </summary>
        /// <param name="annotationSearchConditions">アノテーション検索条件</param>
        /// <returns>アノテーション検索結果 コレクションクラスを返す</returns>
        public DocuWorksAnnotationSearchResultCollection Search(IEnumerable<DocuWorks.AnnotationSearchCondition> annotationSearchConditions) {
            // Converts to an array and forwards to the params overload.
            return this.Search(annotationSearchConditions.ToArray());
        }
        #endregion 検索

        #region 内部操作向け処理
        /// <summary>
        /// キーを指定してアノテーションイけん情報を連想配列型の記憶領域へ記憶を情報提供する
        /// </summary>
        internal void _InformAnnotationInstance(DocuWorksAnnotation annotation) {
            // A null annotation is ignored. A second annotation with the same Key replaces the
            // earlier entry.
            if (annotation != null) {
                // The indexer assignment adds or overwrites, so registering the same key twice
                // does not throw.
                this.mKeyValueAnnotations[annotation.Key] = annotation;
            }
        }

        /// <summary>
        /// 要素を調整する
        /// </summary>
        internal void _AdjustElements() {
            // Resynchronises the slot list with the count stored in the parent's Info, which comes
            // from the page or from the parent annotation.
            var aAnnotations = 0;
            if (this.mParentAnnotation == null) {
                // ClearInfo is called on the parent before its count is read.
                this.ParentPage.ClearInfo();
                aAnnotations = this.ParentPage.Info.Annotations.Value;
            }
            else {
                this.ParentAnnotation.ClearInfo();
                aAnnotations = this.ParentAnnotation.Info.ChildAnnotations.Value;
            }

            // Grows or shrinks the list only at its end. With 3 slots and a reported 5, two nulls
            // are added. With a reported 1, the last two slots are dropped.
            if (this.mAnnotations.Count - 1 != aAnnotations) {
                if (this.mAnnotations.Count <= aAnnotations) {
                    while (this.mAnnotations.Count <= aAnnotations) {
                        this.mAnnotations.Add(null);
                    }
                    return;
                }
                else if (aAnnotations < this.mAnnotations.Count - 1) {
                    while (aAnnotations < this.mAnnotations.Count - 1) {
                        // Trimming removes from the end only, so wrappers in the surviving slots
                        // stay in place with their No unchanged.
                        this.mAnnotations.RemoveAt(this.mAnnotations.Count - 1);
                    }
                }
            }
        }
        #endregion 内部操作向け処理

        #endregion 処理メソッド
    }
}
