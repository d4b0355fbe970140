/*
 * Runs the "docuworks-annot" example command. It builds an XDW from an image and adds text,
 * sticky-note, rectangle, line, marker, bitmap and group annotations to page 1, plus a header page
 * form. It then saves the document and closes it, and each later step reopens the file, so every
 * printout reflects the stored state. After reopening, the command lists the annotations
 * recursively and runs a regex search. It then removes annotation 1, saves and reopens again, and
 * tries a deliberately tiny sticky note whose DocuWorksException is printed rather than ending the
 * command.
 */
using System;
using System.IO;

namespace BelvoRo.Example
{
    internal static partial class Program
    {
        /// <summary>
        /// docuworks-annot IMAGE OUT.xdw: 画像から作成したドキュメントにアノテーション (グループ内を含む) とページフォームを追加・保存し、
        /// 開き直して表示・検索・削除する
        /// </summary>
        private static int DocuWorksAnnot(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: BelvoRo.Example.exe docuworks-annot IMAGE OUT.xdw");
                return 2;
            }
            try
            {
                using (var docuWorks = new BelvoRo.DocuWorks())
                {
                    string image = args[0], fileName = args[1];
                    // Deletes an existing output first, so the command starts from an image-only
                    // document.
                    if (File.Exists(fileName)) { File.Delete(fileName); }
                    int result = DocuWorksAPI.XDW_CreateXdwFromImageFileW(image, fileName, new DocuWorksAPI.XDW_CREATE_OPTION_EX2());
                    if (result != 0) { throw new DocuWorksException(result, "画像からドキュメントを作成できませんでした。 [" + image + "]"); }

                    var document = docuWorks.Documents.Open(fileName);
                    var annotations = document.Pages[1].Annotations;
                    // Positions are in hundredths of a millimetre, as PrintAnnotations shows by
                    // dividing by 100; 1000, 1000 lands at 10.0, 10.0 mm.
                    var text = annotations.AddText(1000, 1000);
                    text.Attributes.Text.Value = "請求書 No.123";
                    text.Attributes.FontSize.Value = 140;
                    var fusen = annotations.AddFusen(2000, 3000, 6000, 4000);
                    fusen.Attributes.Text.Value = "確認してください";
                    fusen.UserAttributes["担当"] = "山田";
                    // The custom attribute is declared with type INT while its value is passed as
                    // the string "1".
                    fusen.CustomAttributes["checked"] = new DocuWorksAnnotationCustomAttribute.Element("checked", "1", DocuWorksAPI.XDW_ATYPE.INT);
                    // AddRect returns the new annotation, so its fill colour is set in the same
                    // statement.
                    annotations.AddRect(500, 500, 3000, 2000).Attributes.FillColor.Value = DocuWorksAPI.XDW_COLOR.MAROON;
                    annotations.AddStraightLine(500, 8000, 5000, 0);
                    annotations.AddMarker(500, 9000, new[] { new DocuWorksAPI.XDW_POINT(0, 0), new DocuWorksAPI.XDW_POINT(4000, 500) });
                    annotations.AddBitmap(6000, 500, image);
                    // Children are added through the group's own Annotations collection, so they
                    // are nested under the group rather than placed directly on the page.
                    var group = annotations.AddGroup(1000, 5000);
                    group.Annotations.AddText(0, 0).Attributes.Text.Value = "グループ内のテキスト";
                    group.Annotations.AddArc(0, 1000, 2000, 2000);
                    document.PageForms[DocuWorksAPI.XDW_PAGE_FORM.HEADER].Attributes.Text.Value = "社外秘";
                    // The header text is set first; Update is then called with STAY to apply the
                    // page forms.
                    document.PageForms.Update(DocuWorksAPI.XDW_OTHER_PAGE_FORM.STAY);
                    document.Save();
                    document.Close();

                    // Reassigning document and annotations to the reopened file means the output
                    // reads back what Save wrote.
                    document = docuWorks.Documents.Open(fileName);
                    annotations = document.Pages[1].Annotations;
                    Console.WriteLine("{0}: {1} annotation(s) on page 1 after reopening", fileName, annotations.Count);
                    PrintAnnotations(annotations, "  ");
                    Console.WriteLine("  header page form: {0}", document.PageForms[DocuWorksAPI.XDW_PAGE_FORM.HEADER].Attributes.Text.Value);

                    // The pattern is anchored with $, so only Text attributes ending in テキスト
                    // match, such as the grouped "グループ内のテキスト".
                    var found = annotations.Search(new BelvoRo.DocuWorks.AnnotationSearchCondition(DocuWorksAPI.XDW_ATN.Text, "テキスト$", BelvoRo.DocuWorks.ANNOTATION_SEARCH_CONDITION_COMPARISON_OPERATOR.Regex));
                    foreach (var annotation in found)
                    {
                        Console.WriteLine("  search %Text =~ /テキスト$/: {0} \"{1}\"", annotation.Info.AnnotationType.Value, annotation.Attributes.Text.Value);
                    }

                    // Annotations are numbered from 1; after the save and reopen, the former
                    // second annotation is reported as annotations[1].
                    annotations.Remove(1);
                    document.Save();
                    document.Close();
                    document = docuWorks.Documents.Open(fileName);
                    annotations = document.Pages[1].Annotations;
                    Console.WriteLine("  removed annotation 1, saved and reopened: {0} annotation(s), the first is {1}", annotations.Count, annotations[1].Info.AnnotationType.Value);

                    // The inner catch keeps this expected failure from reaching the outer catch,
                    // so the command still returns 0.
                    try
                    {
                        // 100 × 100 is 1 mm square in hundredths of a millimetre.
                        annotations.AddFusen(0, 0, 100, 100);
                    }
                    catch (DocuWorksException e)
                    {
                        Console.WriteLine("  a 1 mm sticky note: {0}", e.Message);
                    }
                }
                return 0;
            }
            catch (DocuWorksException e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
        }

        /// <summary>
        /// Prints each annotation with its position and size in millimetres, its user attributes
        /// and its custom attributes. It then calls itself on the annotation's children with two
        /// more spaces of indent, so group members appear nested beneath their group. The recursion
        /// ends at an annotation whose child collection is empty.
        /// </summary>
        private static void PrintAnnotations(DocuWorksAnnotationCollection annotations, string indent)
        {
            foreach (var annotation in annotations)
            {
                var info = annotation.Info;
                Console.WriteLine("{0}{1} {2} at {3:0.0},{4:0.0} mm, {5:0.0} x {6:0.0} mm \"{7}\"", indent, annotation.No, info.AnnotationType.Value,
                    info.HorPos.Value / 100.0, info.VerPos.Value / 100.0, info.Width.Value / 100.0, info.Height.Value / 100.0, annotation.Attributes.Text.Value);
                foreach (var attribute in annotation.UserAttributes)
                {
                    Console.WriteLine("{0}  user attribute {1} = {2}", indent, attribute.Key, attribute.Value);
                }
                foreach (var attribute in annotation.CustomAttributes)
                {
                    Console.WriteLine("{0}  custom attribute {1} = {2}", indent, attribute.Key, attribute.Value.Value);
                }
                PrintAnnotations(annotation.Annotations, indent + "  ");
            }
        }
    }
}
