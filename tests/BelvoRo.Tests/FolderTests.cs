/*
 * Tests Library.IO.Folder on a temporary tree kept per test instance: the constructor builds
 * root/tree with three files and sub/データ.txt, and Dispose removes root completely. The tests cover
 * exclusive creation with and without serial numbers, pattern listing and missing-folder errors,
 * glob walking from a relative path, and removal with or without the trash.
 */
using System;
using System.IO;
using System.Linq;
using Library.IO;
using Xunit;
using Folder = Library.IO.Folder;
using SearchOption = Library.IO.SearchOption;

namespace BelvoRo.Tests
{
    /// <summary>Library.IO.Folder through the kernel32/shell32 stand-in (stubs/win32)</summary>
    public class FolderTests : IDisposable
    {
        /// <summary>
        /// The field initializer creates root before the constructor body builds the tree inside
        /// it.
        /// </summary>
        private readonly string root = Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "folder-" + Guid.NewGuid())).FullName;

        public FolderTests()
        {
            Directory.CreateDirectory(System.IO.Path.Combine(root, "tree", "sub"));
            System.IO.File.WriteAllText(System.IO.Path.Combine(root, "tree", "a.txt"), "hello");
            System.IO.File.WriteAllText(System.IO.Path.Combine(root, "tree", "b.csv"), "1,2");
            System.IO.File.WriteAllText(System.IO.Path.Combine(root, "tree", "c.log"), "");
            System.IO.File.WriteAllText(System.IO.Path.Combine(root, "tree", "sub", "データ.txt"), "ja");
        }

        public void Dispose() => Directory.Delete(root, true);

        private string Tree => System.IO.Path.Combine(root, "tree");

        [Fact]
        public void CreateFolderExclusiveThrowsTheSecondTime()
        {
            var path = System.IO.Path.Combine(root, "new", "x");
            // The parent "new" does not exist, and creating x brings it into being too.
            Folder.CreateFolderExclusive(path);
            Assert.True(Directory.Exists(path));
            Assert.Throws<FolderAlreadyExistsException>(() => Folder.CreateFolderExclusive(path));
        }

        [Fact]
        public void CreateFolderExclusiveAddSerialNumberTakesTheNextFreeNumber()
        {
            var path = System.IO.Path.Combine(root, "out");
            // Suffixes start at ~0 and increase by one for each folder that already exists on the
            // base path.
            Assert.Equal(path + "~0", Folder.CreateFolderExclusiveAddSerialNumber(path));
            Assert.Equal(path + "~1", Folder.CreateFolderExclusiveAddSerialNumber(path));
        }

        [Fact]
        public void GetFileInfosMatchesEveryPattern()
        {
            // EnableMultiPattern splits on ";", so *.TXT matches the lowercase .txt files,
            // AllFolders reaches sub, and c.log matches neither pattern.
            var infos = Folder.GetFileInfos(Tree, "*.TXT; *.csv", SearchOption.TargetFile | SearchOption.AllFolders | SearchOption.EnableMultiPattern).ToList();
            Assert.Equal(new[] { "a.txt", "b.csv", "データ.txt" }, infos.Select(_ => _.FileName).OrderBy(_ => _));
            var a = infos.Single(_ => _.FileName == "a.txt");
            // "hello" is 5 bytes.
            Assert.Equal(5, a.Size);
            Assert.Equal(System.IO.File.GetLastWriteTimeUtc(a.FolderFileName), a.LastWriteTimeUtc);
            Assert.True(a.IsFile);
        }

        [Fact]
        public void GetFileInfosOfAMissingFolderThrowsUnlessIgnoringErrors()
        {
            var missing = System.IO.Path.Combine(root, "missing");
            // Assert.Throws checks the exact type, so the error must be a plain Exception carrying
            // the system's path-not-found text. IgnoreErrors turns the same case into an empty
            // result.
            var ex = Assert.Throws<Exception>(() => Folder.GetFileInfos(missing, "*").ToList());
            Assert.Equal("The system cannot find the path specified.", ex.Message);
            Assert.Empty(Folder.GetFileInfos(missing, "*", SearchOption.TargetFile | SearchOption.IgnoreErrors));
        }

        [Fact]
        public void GetGlobFilesWalksDoubleStarAndSegmentPatterns()
        {
            // \ 区切り、カレントフォルダーからの相対パス
            var tree = new Uri(Directory.GetCurrentDirectory() + "/").MakeRelativeUri(new Uri(Tree)).ToString().Replace('/', '\\');
            // "**" walks every folder level below tree, and "s*" matches the folder name sub.
            Assert.Equal(new[] { "a.txt", "データ.txt" }, Folder.GetGlobFiles(tree + @"\**", "*.txt").Select(System.IO.Path.GetFileName).OrderBy(_ => _));
            Assert.Equal(new[] { "データ.txt" }, Folder.GetGlobFiles(tree + @"\s*", "*").Select(System.IO.Path.GetFileName));
        }

        [Fact]
        public void RemoveMovesToTheTrashOnlyWithUndo()
        {
            // XDG_DATA_HOME puts the trash under root/data, so Trash/files is checked there and
            // removed with root. The variable stays set for the rest of the process.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", System.IO.Path.Combine(root, "data"));
            var copy = System.IO.Path.Combine(root, "copy");
            Directory.CreateDirectory(copy);
            Folder.Remove(Tree);
            // With false the folder is deleted outright, so nothing of copy appears in the trash.
            Folder.Remove(copy, false);
            Assert.False(Directory.Exists(Tree) || Directory.Exists(copy));
            Assert.True(System.IO.File.Exists(System.IO.Path.Combine(root, "data", "Trash", "files", "tree", "sub", "データ.txt")));
            Assert.False(Directory.Exists(System.IO.Path.Combine(root, "data", "Trash", "files", "copy")));
            // A second Remove of a folder that is already gone throws.
            Assert.Throws<Exception>(() => Folder.Remove(copy));
        }

        [Fact]
        public void DeleteRemovesTheWholeTree()
        {
            // Delete removes tree along with sub and every file in it.
            Folder.Delete(Tree);
            Assert.False(Directory.Exists(Tree));
        }
    }
}
