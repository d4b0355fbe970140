/*
 * Searches a tree of DocuWorks annotations against a list of conditions and returns the matches as
 * a result collection. Search either flattens an annotation tree depth-first with
 * CreateFlatChildAnnotationsRecursive or takes an earlier result collection as it is. It then
 * checks each annotation against every condition: nesting level, annotation type, and optionally
 * one attribute compared as a stamp date, integer or string, with regular expressions capturing
 * text. Per-condition results are combined so that And binds tighter than any other logical
 * operator, and an annotation is kept when any And-group holds. Captured texts are written onto
 * each kept annotation, and because the result type is also accepted as input, searches can be
 * chained to narrow a previous result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace BelvoRo
{
    /// <summary>
    /// Abstract base that adds annotation flattening and condition search on top of DocuWorksBase;
    /// it declares no fields, so each call works only on its arguments and on the annotation
    /// objects it is given.
    /// </summary>
    public abstract class DocuWorksBaseAnnotationCollectionEtc : DocuWorksBase
    {
        /// <summary>
        /// Returns every annotation in pre-order: each annotation is followed by all of its
        /// descendants before its next sibling. For siblings A and B, where A has child A1 with
        /// grandchild A1a, the result is A, A1, A1a, B. The list is built eagerly, an empty input
        /// gives an empty list, and each node's Annotations collection is read for its Count, so it
        /// must not be null.
        /// </summary>
        protected IEnumerable<DocuWorksAnnotation> CreateFlatChildAnnotationsRecursive(IEnumerable<DocuWorksAnnotation> annotations)
        {
            var analist = new List<DocuWorksAnnotation>();

            foreach (var ant in annotations)
            {
                analist.Add(ant);
                // Only nodes with children trigger a recursive call; leaves are added without one.
                if (0 < ant.Annotations.Count)
                {
                    analist.AddRange(CreateFlatChildAnnotationsRecursive(ant.Annotations));
                }
            }
            return analist;
        }

        /// <summary>
        /// Evaluates the conditions against one of two target sources and returns the kept
        /// annotations in target order. targetSubstanceAnnotations wins when both are given; it is
        /// flattened to include nested annotations and is subject to the Level rules.
        /// targetSearchResultAnnotations is searched as already flat and skips the Level rules
        /// entirely. With neither, the result is empty; with no conditions, every target is
        /// returned unchanged.
        /// </summary>
        protected DocuWorksAnnotationSearchResultCollection Search(IEnumerable<DocuWorks.AnnotationSearchCondition> annotationSearchConditions, DocuWorksAnnotationCollection targetSubstanceAnnotations = null, DocuWorksAnnotationSearchResultCollection targetSearchResultAnnotations = null)
        {
            #region ローカル関数
            //【ローカル関数】
            //階層条件を１階層下（実質は１階層上とも言える）としているのであれば、この関数を呼び出す、について
            //与えられた注釈が１階層下（実質は１階層上とも言える）（親ページ直下であるかどうか）を確認する
            bool annotationJustBelowThePage(DocuWorksAnnotation ant, DocuWorks.AnnotationSearchCondition asc)
            {
                // A null or None Level means the condition places no nesting restriction, so every
                // annotation passes this test.
                if (asc.Level == null || asc.Level.Value == DocuWorks.ANNOTATION_SEARCH_CONDITION_LEVEL.None)
                {
                    return true;
                }
                //パスが１階層（/1）＝ページの直下であるならば、
                if (ant.ParentAnnotations != null && ant.ParentAnnotations.ParentAnnotation == null)
                {
                    // Reached only for an annotation whose parent collection has no owning
                    // annotation, meaning it sits directly on the page; it passes when the Level
                    // includes the Page flag. Nested annotations, and ones with no parent
                    // collection at all, fall through to false.
                    if (asc.Level.HasFlag(DocuWorks.ANNOTATION_SEARCH_CONDITION_LEVEL.Page))
                    {
                        return true;
                    }
                }
                return false;
            }

            //与えられた注釈が、付箋・グループ・カスタム注釈のいずれかの１階層下（実質は１階層上とも言える）で合致するかどうかを返す
            bool parentAnnotationTypeJustBelowThePage(DocuWorksAnnotation ant, DocuWorks.AnnotationSearchCondition asc, DocuWorks.ANNOTATION_SEARCH_CONDITION_LEVEL level)
            {
                // Same no-restriction rule as the page test, so with no Level all four level tests
                // in the caller agree on true.
                if (asc.Level == null || asc.Level.Value == DocuWorks.ANNOTATION_SEARCH_CONDITION_LEVEL.None)
                {
                    return true;
                }
                //パスが２階層以上であって、最上位の親注釈の種類が指定の種類なら
                if (ant.ParentAnnotations != null && ant.ParentAnnotations.ParentAnnotation != null)
                {
                    // Only nested annotations reach this point. The Level must contain the flag
                    // being tested, and the lookup below turns that flag into the annotation type
                    // the outermost ancestor must have.
                    if (asc.Level.HasFlag(level))
                    {
                        var levelToType = new System.Collections.Generic.Dictionary<DocuWorks.ANNOTATION_SEARCH_CONDITION_LEVEL, DocuWorksAPI.XDW_AID>
                        {
                            { DocuWorks.ANNOTATION_SEARCH_CONDITION_LEVEL.Fusen, DocuWorksAPI.XDW_AID.FUSEN },
                            { DocuWorks.ANNOTATION_SEARCH_CONDITION_LEVEL.Group, DocuWorksAPI.XDW_AID.GROUP },
                            { DocuWorks.ANNOTATION_SEARCH_CONDITION_LEVEL.Custom, DocuWorksAPI.XDW_AID.CUSTOM },
                        };
                        DocuWorksAPI.XDW_AID kind = default(DocuWorksAPI.XDW_AID);
                        // Callers pass only Fusen, Group or Custom, so the false branch is reached
                        // only if some other level value is passed in.
                        if (!levelToType.ContainsKey(level))
                        {
                            //非対応の種類だった場合
                            return false;
                        }
                        else
                        {
                            kind = levelToType[level];
                        }
                        // Walks up the parent chain until the ancestor whose own parent collection
                        // has no owning annotation, which is the annotation placed directly on the
                        // page. For a text annotation inside a group inside a sticky note, root
                        // ends at the sticky note, so any depth under a matching outermost
                        // container passes.
                        var root = ant.ParentAnnotations.ParentAnnotation;
                        for (; root.ParentAnnotations.ParentAnnotation != null; root = root.ParentAnnotations.ParentAnnotation)
                        {
                        }
                        // Because the outermost ancestor's type is compared rather than the
                        // immediate parent's, Level Group does not accept an annotation inside a
                        // group that itself lies in a sticky note, while Level Fusen does.
                        if (root.Info.AnnotationType.Value == kind)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }

            #endregion


            // Copying into a list allows indexing by condition position, which regexList and
            // evalList rely on; a null argument becomes an empty list and so takes the
            // return-everything branch.
            var conditions = new List<DocuWorks.AnnotationSearchCondition>();

            if (annotationSearchConditions != null)
            {
                conditions.AddRange(annotationSearchConditions);
            }

            var results = new List<DocuWorksAnnotation>();
            IEnumerable<DocuWorksAnnotation> targets = null;
            // Flattening makes nested annotations candidates too; the Level rules then decide
            // which nesting depths each condition accepts.
            if (targetSubstanceAnnotations != null)
            {
                //targetSubstanceAnnotations を親も含めて再帰的に平坦化
                targets = CreateFlatChildAnnotationsRecursive(targetSubstanceAnnotations);
            }
            else if (targetSearchResultAnnotations != null)
            {
                // A previous result is already flat, so it is searched as given, without
                // descending into children.
                targets = targetSearchResultAnnotations;
            }
            else
            {
                // With no target source the loop below runs zero times and an empty collection is
                // returned.
                targets = new DocuWorksAnnotation[0];
            }

            // With at least one condition, each target is evaluated against every condition and
            // the results are combined; otherwise every target is kept as is.
            if (conditions != null && 0 < conditions.Count)
            {
                //正規表現の場合は特殊
                var regexList = new List<Regex>();
                // Builds one entry per condition so that regexList[i] lines up with conditions[i]:
                // a pattern for string-attribute conditions using Regex or RegexGlobalMatch, and
                // null for all others. Patterns are built once before the target loop, so an
                // invalid pattern throws here, before any annotation is examined.
                foreach (var asc in conditions)
                {
                    if (asc.AttributeName != null && asc.AttributeName.Type == DocuWorksAPI.XDW_ATYPE.STRING)
                    {
                        // Only string attributes get a pattern; an integer condition with a Regex
                        // operator gets null and, having no regex case below, never matches.
                        if (asc.ComparisonOperator.Value == DocuWorks.ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR.Regex || asc.ComparisonOperator.Value == DocuWorks.ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR.RegexGlobalMatch)
                        {
                            // The pattern text is the condition's own value for the named string
                            // attribute.
                            regexList.Add(new Regex(asc.Attributes[asc.AttributeName.Value, DocuWorksAPI.XDW_ATYPE.STRING]));
                        }
                        else
                        {
                            // The null placeholder keeps the index alignment with conditions.
                            regexList.Add(null);
                        }
                    }
                    else
                    {
                        regexList.Add(null);
                    }
                }

                // Each target is evaluated independently; result order follows target order, which
                // for a flattened tree puts a parent before its children.
                foreach (var ant in targets)
                {
                    // Per-annotation accumulators: evalList gets exactly one entry per condition,
                    // while capturedTextsList and capturedTypesList get an entry only for each
                    // regex condition that actually reaches its match step. So CapturedTexts[k]
                    // belongs to the k-th such condition, not to condition k, and
                    // capturedTypesList says which kind each entry is.
                    var capturedTextsList = new List<string[][]>();
                    var capturedTypesList = new List<DocuWorksAnnotation.CAPTURED_TYPE>();
                    var evalList = new List<bool>();
                    for (int condIndex = 0; condIndex < conditions.Count; condIndex++)
                    {
                        var asc = conditions[condIndex];
                        // eval stays false unless a branch below proves the condition, so a failed
                        // level or type test, or an operator with no case, counts as a non-match.
                        var eval = false;

                        //下位エレメントではなく直下であるかどうか、付箋・グループ・カスタム注釈の下位エレメントではないかどうかを調べる
                        if (targetSubstanceAnnotations == null ? true : annotationJustBelowThePage(ant, asc) || parentAnnotationTypeJustBelowThePage(ant, asc, DocuWorks.ANNOTATION_SEARCH_CONDITION_LEVEL.Fusen) || parentAnnotationTypeJustBelowThePage(ant, asc, DocuWorks.ANNOTATION_SEARCH_CONDITION_LEVEL.Group) || parentAnnotationTypeJustBelowThePage(ant, asc, DocuWorks.ANNOTATION_SEARCH_CONDITION_LEVEL.Custom))
                        {
                            // The level test above runs only for a flattened substance target; the
                            // ?: binds looser than ||, so all four checks form its else branch.
                            // With Level Page|Group, an annotation on the page passes, one inside
                            // a group passes, and one inside a sticky note fails. A null
                            // AnnotationType here accepts every type.
                            if (asc.AnnotationType == null || ant.Info.AnnotationType.Value == asc.AnnotationType.Value)
                            {
                                // A condition without an attribute matches on level and type
                                // alone; see the else branch that sets eval.
                                if (asc.AttributeName != null)
                                {
                                    //属性が指定されていたら、属性で調査する
                                    if (asc.AttributeName.Value == DocuWorksAPI.XDW_ATN.StampDate)
                                    {
                                        // A missing annotation StampDate reads as default(DateTime)
                                        // and fails the condition.
                                        DateTime? antValue = ant.Attributes.StampDate.Value;
                                        if (antValue == default(DateTime)) antValue = null;
                                        var ascValue = asc.Attributes.StampDate.Value;
                                        // The regex operators have no case for dates, so they
                                        // leave eval false.
                                        switch (asc.ComparisonOperator.Value)
                                        {
                                            case DocuWorks.ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR.Equal:
                                                if (antValue == ascValue)
                                                {
                                                    eval = true;
                                                }
                                                break;
                                            case DocuWorks.ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR.NotEqual:
                                                // The explicit null test is needed because a lifted
                                                // != with exactly one null operand is true, which
                                                // would let a missing date satisfy NotEqual whenever
                                                // the condition's date is set.
                                                if (antValue != null && antValue != ascValue)
                                                {
                                                    eval = true;
                                                }
                                                break;
                                            case DocuWorks.ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR.GreaterThan:
                                                if (antValue > ascValue)
                                                {
                                                    eval = true;
                                                }
                                                break;
                                            case DocuWorks.ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR.LessThan:
                                                if (antValue < ascValue)
                                                {
                                                    eval = true;
                                                }
                                                break;
                                            case DocuWorks.ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR.GreaterThanOrEqual:
                                                if (antValue >= ascValue)
                                                {
                                                    eval = true;
                                                }
                                                break;
                                            case DocuWorks.ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR.LessThanOrEqual:
                                                if (antValue <= ascValue)
                                                {
                                                    eval = true;
                                                }
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        // Attribute types other than INT and STRING have no case
                                        // here, so such a condition never matches.
                                        switch (asc.AttributeName.Type)
                                        {
                                            // Both sides are read as text through the attribute
                                            // indexer and parsed, so the comparison is numeric: 9
                                            // is less than 10 here, while the string case below
                                            // would sort "9" after "10".
                                            case DocuWorksAPI.XDW_ATYPE.INT:
                                                {
                                                    // A missing or non-numeric annotation value fails
                                                    // only this condition. int.Parse on the condition's
                                                    // own value still throws.
                                                    int antValue;
                                                    if (!int.TryParse(ant.Attributes[asc.AttributeName.Value, DocuWorksAPI.XDW_ATYPE.INT], out antValue))
                                                    {
                                                        break;
                                                    }
                                                    int ascValue = int.Parse(asc.Attributes[asc.AttributeName.Value, DocuWorksAPI.XDW_ATYPE.INT]);
                                                    // The condition's value is parsed again for each
                                                    // annotation; regex operators have no integer case
                                                    // and leave eval false.
                                                    switch (asc.ComparisonOperator.Value)
                                                    {
                                                        case DocuWorks.ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR.Equal:
                                                            if (antValue == ascValue)
                                                            {
                                                                eval = true;
                                                            }
                                                            break;
                                                        case DocuWorks.ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR.NotEqual:
                                                            if (antValue != ascValue)
                                                            {
                                                                eval = true;
                                                            }
                                                            break;
                                                        case DocuWorks.ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR.GreaterThan:
                                                            if (antValue > ascValue)
                                                            {
                                                                eval = true;
                                                            }
                                                            break;
                                                        case DocuWorks.ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR.LessThan:
                                                            if (antValue < ascValue)
                                                            {
                                                                eval = true;
                                                            }
                                                            break;
                                                        case DocuWorks.ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR.GreaterThanOrEqual:
                                                            if (antValue >= ascValue)
                                                            {
                                                                eval = true;
                                                            }
                                                            break;
                                                        case DocuWorks.ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR.LessThanOrEqual:
                                                            if (antValue <= ascValue)
                                                            {
                                                                eval = true;
                                                            }
                                                            break;
                                                    }
                                                }
                                                break;
                                            case DocuWorksAPI.XDW_ATYPE.STRING:
                                                {
                                                    string antValue = ant.Attributes[asc.AttributeName.Value, DocuWorksAPI.XDW_ATYPE.STRING] ?? ""; // an annotation without the attribute compares as ""
                                                    // ascValue may be null; Equal then matches no
                                                    // annotation, because antValue is never null after
                                                    // the ?? above, and NotEqual matches every one.
                                                    string ascValue = asc.Attributes[asc.AttributeName.Value, DocuWorksAPI.XDW_ATYPE.STRING];
                                                    switch (asc.ComparisonOperator.Value)
                                                    {
                                                        case DocuWorks.ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR.Equal:
                                                            if (antValue == ascValue)
                                                            {
                                                                eval = true;
                                                            }
                                                            break;
                                                        case DocuWorks.ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR.NotEqual:
                                                            if (antValue != ascValue)
                                                            {
                                                                eval = true;
                                                            }
                                                            break;
                                                        case DocuWorks.ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR.GreaterThan:
                                                            // Equal and NotEqual use ordinal string equality,
                                                            // while the four ordering operators use
                                                            // string.Compare with the current culture, so
                                                            // ordering results can depend on the culture the
                                                            // process runs under.
                                                            if (string.Compare(antValue, ascValue) > 0)
                                                            {
                                                                eval = true;
                                                            }
                                                            break;
                                                        case DocuWorks.ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR.LessThan:
                                                            if (string.Compare(antValue, ascValue) < 0)
                                                            {
                                                                eval = true;
                                                            }
                                                            break;
                                                        case DocuWorks.ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR.GreaterThanOrEqual:
                                                            if (string.Compare(antValue, ascValue) >= 0)
                                                            {
                                                                eval = true;
                                                            }
                                                            break;
                                                        case DocuWorks.ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR.LessThanOrEqual:
                                                            if (string.Compare(antValue, ascValue) <= 0)
                                                            {
                                                                eval = true;
                                                            }
                                                            break;
                                                        case DocuWorks.ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR.Regex:
                                                            {
                                                                //抜き出しについては、Groupsコレクションから取る。
                                                                var regex = regexList[condIndex];
                                                                if (regex == null)
                                                                {
                                                                    //エラー処理が別途入っていれば、ここには入らないはず
                                                                    break;
                                                                }
                                                                var capturedTexts = new List<string[]>();
                                                                // Only the first match is used: one row holding
                                                                // every group value, with group 0 being the whole
                                                                // match. The pattern (\d+)-(\d+) on "No. 12-34"
                                                                // gives the row ["12-34","12","34"].
                                                                var result = regex.Match(antValue);
                                                                if (result.Success)
                                                                {
                                                                    eval = true;
                                                                    var stringList = new List<string>();
                                                                    for (int resultIndex = 0; resultIndex < result.Groups.Count; resultIndex++)
                                                                    {
                                                                        stringList.Add(result.Groups[resultIndex].Value);
                                                                    }
                                                                    capturedTexts.Add(stringList.ToArray());
                                                                }
                                                                else
                                                                {
                                                                    // On failure the row is padded with one empty string
                                                                    // per group number, group 0 included, so it has the
                                                                    // same width as a success row; the same pattern on
                                                                    // "none" gives ["","",""].
                                                                    var stringList = new List<string>();
                                                                    for (int resultIndex = 0; resultIndex < regex.GetGroupNumbers().Length; resultIndex++)
                                                                    {
                                                                        stringList.Add("");
                                                                    }
                                                                    capturedTexts.Add(stringList.ToArray());
                                                                }
                                                                // The entry is recorded whether or not the pattern
                                                                // matched, so every regex condition that reaches
                                                                // this step contributes exactly one row set.
                                                                capturedTextsList.Add(capturedTexts.ToArray());
                                                                capturedTypesList.Add(DocuWorksAnnotation.CAPTURED_TYPE.Regex);
                                                            }
                                                            break;
                                                        case DocuWorks.ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR.RegexGlobalMatch:
                                                            {
                                                                //抜き出しについては、Groupsコレクションから取る。
                                                                var regex = regexList[condIndex];
                                                                if (regex == null)
                                                                {
                                                                    //エラー処理が別途入っていれば、ここには入らないはず
                                                                    break;
                                                                }
                                                                var capturedTexts = new List<string[]>();
                                                                // Matches collects every non-overlapping match, and
                                                                // each one becomes its own row of group values;
                                                                // "12-34, 56-78" with the pattern above gives two
                                                                // rows.
                                                                var result = regex.Matches(antValue);
                                                                if (0 < result.Count)
                                                                {
                                                                    eval = true;
                                                                    foreach (Match m in result)
                                                                    {
                                                                        var stringList = new List<string>();
                                                                        for (int resultIndex = 0; resultIndex < m.Groups.Count; resultIndex++)
                                                                        {
                                                                            stringList.Add(m.Groups[resultIndex].Value);
                                                                        }
                                                                        capturedTexts.Add(stringList.ToArray());
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Unlike the single-match case, a miss yields one
                                                                    // zero-length row rather than a padded one, so
                                                                    // callers see Length 0 instead of empty strings.
                                                                    var stringList = new List<string>();
                                                                    capturedTexts.Add(stringList.ToArray());
                                                                }
                                                                capturedTextsList.Add(capturedTexts.ToArray());
                                                                capturedTypesList.Add(DocuWorksAnnotation.CAPTURED_TYPE.RegexGlobalMatch);
                                                            }
                                                            break;
                                                        // Other operators on strings leave eval false.
                                                        default:
                                                            break;
                                                    }
                                                }
                                                break;
                                        }
                                    }
                                }
                                else
                                {
                                    // No attribute to compare: the condition holds once the level
                                    // and type tests have passed.
                                    eval = true;
                                }
                            }
                        }
                        // Exactly one entry per condition is appended, including conditions that
                        // failed the level or type test.
                        evalList.Add(eval);
                    }

                    // Combines the results as an OR of And-runs: the first condition opens a
                    // group, each later condition whose LogicalOperator is And folds into the
                    // current group, and any other operator opens a new group. For A, And B, Or C,
                    // And D the groups are [A&&B, C&&D]. The 0 < i short-circuit means the first
                    // condition's LogicalOperator is never read.
                    var groupResults = new List<bool>();
                    for (int i = 0; i < conditions.Count; i++)
                    {
                        var asc = conditions[i];
                        if (0 < i && asc.LogicalOperator.Value == DocuWorks.ANNOTATION_SEARCH_CONDITION_LOGICAL_OPERATOR.And)
                        {
                            groupResults[groupResults.Count - 1] = groupResults[groupResults.Count - 1] && evalList[i];
                        }
                        else
                        {
                            groupResults.Add(evalList[i]);
                        }
                    }

                    // An annotation is kept when any group is entirely true; with a single
                    // condition that is simply its own result.
                    if (groupResults.Contains(true))
                    {
                        // The captures are stored on the annotation object itself, so a later
                        // Search that keeps the same annotation replaces them, and annotations not
                        // kept here retain whatever an earlier search stored.
                        ant.CapturedTexts = capturedTextsList.ToArray();
                        ant.CapturedTypes = capturedTypesList.ToArray();
                        results.Add(ant);
                    }
                }
            }
            else
            {
                //検索条件が指定されていない場合、全てそのまま返却する
                results.AddRange(targets);
            }

            // Wrapping the list in the search-result type lets the caller pass it back as
            // targetSearchResultAnnotations to narrow the result with further conditions, which
            // then skip the Level rules.
            return new DocuWorksAnnotationSearchResultCollection(results);
        }
    }
}
