/*
 * Checks annotations and page forms through the DocuWorks object layer. Each test builds a
 * one-page document from a blank 960 x 480 bitmap in its own temporary folder. Most tests edit
 * page 1's annotations, then call `SaveAndReopen` and assert on what reads back, so each check
 * covers both the live objects and the stored file. `Annotations` always reads page 1 of the
 * current `mDocument`, which `SaveAndReopen` replaces. Annotation numbers are 1-based and follow
 * insertion order.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Xunit;
using static BelvoRo.DocuWorksAPI;

namespace BelvoRo.Tests
{
    /// <summary>DocuWorks annotations and page forms through the wrapper's object layer, on the stand-in stubs/xdwapi.</summary>
    [Collection("DocuWorks stand-in")] // the stand-in keeps one model for the process: no two DocuWorks test classes at once
    public class DocuWorksAnnotationTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID-named folder per instance keeps the files of one test apart from every
        /// other test.
        /// </summary>
        private readonly string mFolder = Path.Combine(Path.GetTempPath(), "dwannot-" + Guid.NewGuid().ToString("N"));
        private readonly DocuWorks mDocuWorks = new DocuWorks();
        private readonly string mImage;
        /// <summary>
        /// Not readonly because `SaveAndReopen` swaps in the reopened document.
        /// </summary>
        private DocuWorksDocument mDocument;

        /// <summary>a document of one page from a 960 x 480 image (96 dpi)</summary>
        public DocuWorksAnnotationTests()
        {
            Directory.CreateDirectory(mFolder);
            mImage = Path.Combine(mFolder, "image.bmp");
            using (var bitmap = new Bitmap(960, 480)) { bitmap.Save(mImage, ImageFormat.Bmp); }
            var file = Path.Combine(mFolder, "doc.xdw");
            // The bitmap at 96 dpi makes a page of 25400 x 12700 in hundredths of a millimetre:
            // 960 px is 10 inches, which is 254 mm.
            Assert.Equal(0, XDW_CreateXdwFromImageFileW(mImage, file, new XDW_CREATE_OPTION_EX2()));
            mDocument = mDocuWorks.Documents.Open(file);
        }

        public void Dispose()
        {
            // The wrapper is disposed before the folder holding its files is deleted.
            mDocuWorks.Dispose();
            Directory.Delete(mFolder, true);
        }

        /// <summary>
        /// Re-evaluated on every use, so after a reopen it refers to the new document and not to
        /// the closed one.
        /// </summary>
        private DocuWorksAnnotationCollection Annotations => mDocument.Pages[1].Annotations;

        private DocuWorksAnnotationCollection SaveAndReopen()
        {
            mDocument.Save();
            mDocument.Close();
            // `FileName` is read after `Close`, so the closed document still has to report its
            // path.
            mDocument = mDocuWorks.Documents.Open(mDocument.FileName);
            return Annotations;
        }

        [Fact]
        public void AddedAnnotationsStayAfterSave()
        {
            // The text annotation is placed at horizontal 1000, vertical 2000. That vertical
            // position is asserted after the reopen.
            Annotations.AddText(1000, 2000).Attributes.Text.Value = "請求書";
            Annotations.AddFusen(0, 0, 6000, 4000);
            Annotations.AddStraightLine(0, 0, -3000, 1000);
            Annotations.AddPolygon(0, 0, new[] { new XDW_POINT(0, 0), new XDW_POINT(2000, 3000), new XDW_POINT(4000, 0) });
            Annotations.AddStamp(0, 0, 2500);
            Annotations.AddBitmap(500, 500, mImage);
            var group = Annotations.AddGroup(3000, 3000);
            group.Annotations.AddRect(1000, 0, 2000, 1000);
            // Hiding annotations is a document-level setting, and it is checked to survive the
            // save below.
            Assert.Equal(0, XDW_ShowOrHideAnnotations(mDocument.Handle, XDW_SA.HIDE));
            var annotations = SaveAndReopen();
            Assert.Equal(XDW_SA.HIDE, mDocument.Info.ShowAnnotations.Value);
            Assert.Equal(new[] { XDW_AID.TEXT, XDW_AID.FUSEN, XDW_AID.STRAIGHTLINE, XDW_AID.POLYGON, XDW_AID.STAMP, XDW_AID.BITMAP, XDW_AID.GROUP },
                annotations.Select(a => a.Info.AnnotationType.Value).ToArray());
            Assert.Equal("請求書", annotations[1].Attributes.Text.Value);
            Assert.Equal(2000, annotations[1].Info.VerPos.Value);
            // A straight line with vector (-3000, 1000) keeps those vector values and reports a
            // width of 4000.
            Assert.Equal(new[] { -3000, 1000, 4000 }, new[] { annotations[3].Attributes.HorVec.Value, annotations[3].Attributes.VerVec.Value, annotations[3].Info.Width.Value });
            Assert.Equal(new[] { 4000, 3000 }, new[] { annotations[4].Info.Width.Value, annotations[4].Info.Height.Value });
            // The points read back in `En` form are the stored coordinates divided by 100: (2000,
            // 3000) appears as "20 30".
            Assert.Equal("0 0 20 30 40 0", annotations[4].Attributes.Points.En);
            // The bitmap annotation takes the image's full size at 96 dpi: 960 x 480 px gives
            // 25400 x 12700.
            Assert.Equal(new[] { 25400, 12700 }, new[] { annotations[6].Info.Width.Value, annotations[6].Info.Height.Value });
            var child = annotations[7].Annotations.Single();
            Assert.Equal(XDW_AID.RECTANGLE, child.Info.AnnotationType.Value);
            // A child's page-based position adds the group's offset: group at 3000 plus rectangle
            // at 1000 gives 4000.
            Assert.Equal(4000, child.Attributes.HorPosPageBased.Value);
            // The group's size grows to enclose its child: the rectangle at (1000, 0) sized 2000 x
            // 1000 reaches 3000 x 1000.
            Assert.Equal(new[] { 3000, 1000 }, new[] { annotations[7].Info.Width.Value, annotations[7].Info.Height.Value });
        }

        [Fact]
        public void AddFromAnnotationToolFile()
        {
            var annFile = Path.Combine(mFolder, "tool.ann");
            // The tool file holds two entries addressed by 0-based index. The test reads index 0
            // as a sticky note carrying text and index 1 as a rectangle.
            File.WriteAllText(annFile, "XDWSTUB 1\nN 1\nN 3\nF 0 type =32794\nF 0 width =5000\nF 0 height =3000\nA 1 %25Text memo%00\nE\nN 3\nF 0 type =32829\nF 0 width =800\nF 0 height =800\nE\nE\n");
            // The added annotation is placed at the given position (1000, 1500), which is asserted
            // after the reopen.
            var rect = Annotations.AddFromAnnotationToolFile(1000, 1500, annFile, 1);
            Assert.Equal(XDW_AID.RECTANGLE, rect.Info.AnnotationType.Value);
            var fusen = Annotations.AddFromAnnotationToolFile(0, 0, annFile, 0);
            Assert.Equal("memo", SaveAndReopen()[2].Attributes.Text.Value);
            Assert.Equal(1500, Annotations[1].Info.VerPos.Value);
            // Index 2 is past the two entries in the file and fails with INVALIDARG.
            var e = Assert.Throws<DocuWorksException>(() => Annotations.AddFromAnnotationToolFile(0, 0, annFile, 2));
            Assert.Equal((int)XDW_ERROR.INVALIDARG, e.ErrorNo);
        }

        [Fact]
        public void AttributesPositionAndSize()
        {
            var fusen = Annotations.AddFusen(1000, 1000, 5000, 5000);
            fusen.Attributes.FontSize.Value = 140;
            fusen.Attributes.FillColor.Value = XDW_COLOR.MAROON;
            fusen.Attributes.Text.Value = "日本語の付箋";
            fusen.Attributes.HorPos.Value = 2500;
            fusen.Attributes.Height.Value = 8000;
            // Starch is applied on the live annotation before the save, together with the
            // attribute changes above.
            fusen.Starch(XDW_STARCH.ON);
            fusen = SaveAndReopen()[1];
            Assert.Equal(140, fusen.Attributes.FontSize.Value);
            Assert.Equal(XDW_COLOR.MAROON, fusen.Attributes.FillColor.Value);
            // The indexer by attribute name returns the same text as the typed `Text` property.
            Assert.Equal("日本語の付箋", fusen.Attributes[XDW_ATN.Text]);
            Assert.Equal(2500, fusen.Info.HorPos.Value);
            Assert.Equal(8000, fusen.Info.Height.Value);
            // A numeric attribute refuses a non-numeric string, and a sticky note of 100 x 100 is
            // refused as well.
            Assert.Throws<DocuWorksException>(() => fusen.Attributes.FontSize.En = "large");
            Assert.Throws<DocuWorksException>(() => Annotations.AddFusen(0, 0, 100, 100));
        }

        [Fact]
        public void RemoveRenumbersTheRest()
        {
            Annotations.AddText(0, 0).Attributes.Text.Value = "1";
            Annotations.AddText(0, 0).Attributes.Text.Value = "2";
            var third = Annotations.AddText(0, 0);
            third.Attributes.Text.Value = "3";
            // Removing annotation 1 renumbers the live objects after it: `third` goes from No 3 to
            // No 2 without a reload.
            Annotations.Remove(1);
            Assert.Equal(2, third.No);
            var annotations = SaveAndReopen();
            Assert.Equal(new[] { "2", "3" }, annotations.Select(a => a.Attributes.Text.Value));
            // Only two annotations remain, so number 3 is refused.
            Assert.Throws<DocuWorksException>(() => annotations.Remove(3));
        }

        [Fact]
        public void GroupAndUnGroup()
        {
            Annotations.AddRect(1000, 1000, 1000, 1000);
            Annotations.AddText(0, 0).Attributes.Text.Value = "stays";
            Annotations.AddArc(3000, 2000, 1000, 1000);
            // `Group(1, 3)` takes annotations 1 and 3 only: the text in between stays outside. The
            // group is numbered after the remaining text, so Count is 2 and the group is No 2.
            var group = Annotations.Group(1, 3);
            Assert.Equal(2, Annotations.Count);
            Assert.Equal(2, group.No);
            // The group's box encloses both members. The rectangle spans 1000..2000 and the arc
            // spans 3000..4000 across and 2000..3000 down, so the box is at (1000, 1000) with size
            // 3000 x 2000.
            Assert.Equal(new[] { 1000, 1000, 3000, 2000 }, new[] { group.Info.HorPos.Value, group.Info.VerPos.Value, group.Info.Width.Value, group.Info.Height.Value });
            var annotations = SaveAndReopen();
            Assert.Equal(new[] { XDW_AID.RECTANGLE, XDW_AID.ARC }, annotations[2].Annotations.Select(a => a.Info.AnnotationType.Value).ToArray());
            // Annotation 1 is the text, which is not a group, so ungrouping it throws.
            Assert.Throws<DocuWorksException>(() => annotations.UnGroup(1));
            annotations.UnGroup(2);
            // Ungrouping appends the members after the text in their old order and keeps their
            // positions, such as the arc at 3000.
            Assert.Equal(new[] { XDW_AID.TEXT, XDW_AID.RECTANGLE, XDW_AID.ARC }, SaveAndReopen().Select(a => a.Info.AnnotationType.Value).ToArray());
            Assert.Equal(3000, Annotations[3].Info.HorPos.Value);
            // Grouping an annotation with itself is refused.
            Assert.Throws<DocuWorksException>(() => Annotations.Group(1, 1));
        }

        [Fact]
        public void SearchByAttribute()
        {
            Annotations.AddRect(0, 0, 1000, 1000);
            Annotations.AddText(0, 0).Attributes.Text.Value = "請求書 No.1";
            var group = Annotations.AddGroup(0, 0);
            group.Annotations.AddText(0, 0).Attributes.Text.Value = "見積書 No.2";
            var annotations = SaveAndReopen();
            // The regex search also reaches the text inside the group, so both matches come back
            // in document order.
            var found = annotations.Search(new DocuWorks.AnnotationSearchCondition(XDW_ATN.Text, @"No\.(\d)", DocuWorks.ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR.Regex));
            Assert.Equal(new[] { "請求書 No.1", "見積書 No.2" }, found.Select(a => a.Attributes.Text.Value));
            // The last match is "見積書 No.2", and its capture group 1 holds the digit "2".
            Assert.Equal("2", found.Last().CapturedTexts[0][0][1]);
            // `Page` level restricts the search to top-level annotations, leaving out the grouped
            // text. NotEqual "" excludes the rectangle, whose text was never set.
            var onPage = annotations.Search(new DocuWorks.AnnotationSearchCondition(XDW_ATN.Text, "", DocuWorks.ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR.NotEqual, level: DocuWorks.ANNOTATION_SEARCH_CONDITION_LEVEL.Page));
            Assert.Equal(new[] { "請求書 No.1" }, onPage.Select(a => a.Attributes.Text.Value));
            // With the comparison left out, the search finds the single annotation whose text is
            // exactly this value. The And operator given here is kept on the condition.
            var first = new DocuWorks.AnnotationSearchCondition(XDW_ATN.Text, "請求書 No.1", logicalOperator: DocuWorks.ANNOTATION_SEARCH_CONDITION_LOGICAL_OPERATOR.And);
            Assert.Single(annotations.Search(first));
            Assert.Equal(DocuWorks.ANNOTATION_SEARCH_CONDITION_LOGICAL_OPERATOR.And, first.LogicalOperator.Value);
        }

        [Fact]
        public void SearchByStampDateSkipsAnnotationsWithoutADate()
        {
            Annotations.AddStamp(0, 0, 2500).Attributes.StampDate.Value = new DateTime(2020, 5, 6);
            Annotations.AddText(0, 0).Attributes.Text.Value = "t";
            var annotations = SaveAndReopen();
            foreach (var comparison in new[] { DocuWorks.ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR.LessThan, DocuWorks.ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR.NotEqual })
            {
                // The text annotation has no stamp date. It is skipped for both LessThan and
                // NotEqual, so only the stamp dated 2020-05-06 is found.
                var found = annotations.Search(new DocuWorks.AnnotationSearchCondition(XDW_ATN.StampDate, "2021/01/01", comparison));
                Assert.Equal(new[] { XDW_AID.STAMP }, found.Select(a => a.Info.AnnotationType.Value).ToArray());
            }
        }

        [Fact]
        public void PointsAreWritten()
        {
            Annotations.AddStraightLine(0, 0, -3000, 1000);
            // Changing the vector on a reopened annotation must itself survive another save and
            // reopen.
            SaveAndReopen()[1].Attributes.HorVec.Value = 2000;
            Assert.Equal(2000, SaveAndReopen()[1].Attributes.HorVec.Value);
            var polygon = Annotations.AddPolygon(0, 0, new[] { new XDW_POINT(0, 0), new XDW_POINT(2000, 3000) });
            // The wide-character and the narrow setter both accept a points string with leading
            // and trailing spaces.
            Assert.Equal(0, XDW_SetAnnotationAttributeW(mDocument.Handle, polygon.Info.Handle, XDW_ATN.Points, " 0 0 4000 1000 "));
            Assert.Equal(0, XDW_SetAnnotationAttribute(mDocument.Handle, polygon.Info.Handle, XDW_ATN.Points, " 0 0 4000 1000 "));
        }

        [Fact]
        public void CustomAndUserAttributesStayAfterSave()
        {
            var rect = Annotations.AddRect(0, 0, 1000, 1000);
            rect.CustomAttributes["承認者"] = new DocuWorksAnnotationCustomAttribute.Element("承認者", "山田", XDW_ATYPE.STRING);
            rect.CustomAttributes["count"] = new DocuWorksAnnotationCustomAttribute.Element("count", "3", XDW_ATYPE.INT);
            rect.UserAttributes["メモ"] = "確認済み";
            rect = SaveAndReopen()[1];
            // Custom attribute keys come back in the order they were added.
            Assert.Equal(new[] { "承認者", "count" }, rect.CustomAttributes.Keys);
            Assert.Equal("山田", rect.CustomAttributes["承認者"].Value);
            // Custom attributes can also be indexed by a 1-based position: 2 is "count", stored
            // with the INT type.
            Assert.Equal(XDW_ATYPE.INT, rect.CustomAttributes[2].Type.Value);
            Assert.Equal("確認済み", rect.UserAttributes["メモ"]);
            rect.CustomAttributes.Remove("count");
            Assert.False(rect.CustomAttributes.ContainsKey("count"));
        }

        [Fact]
        public void PageFormsAreStoredPerDocument()
        {
            var header = mDocument.PageForms[XDW_PAGE_FORM.HEADER].Attributes;
            header.Text.Value = "社外秘";
            header.FontSize.Value = 120;
            // Header text and font size are kept only after `Update` writes the page forms into
            // the document.
            mDocument.PageForms.Update(XDW_OTHER_PAGE_FORM.STAY);
            SaveAndReopen();
            header = mDocument.PageForms[XDW_PAGE_FORM.HEADER].Attributes;
            Assert.Equal("社外秘", header.Text.Value);
            Assert.Equal(120, header.FontSize.Value);
            // The footer, never set, reads as an empty string and not as null.
            Assert.Equal("", mDocument.PageForms[XDW_PAGE_FORM.FOOTER].Attributes.Text.Value);
            // Removing the page forms empties the header as well once the document is saved and
            // reopened.
            mDocument.PageForms.Remove(XDW_OTHER_PAGE_FORM.STAY);
            SaveAndReopen();
            Assert.Equal("", mDocument.PageForms[XDW_PAGE_FORM.HEADER].Attributes.Text.Value);
        }
    }
}
