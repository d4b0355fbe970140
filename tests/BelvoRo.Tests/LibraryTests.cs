using System;
using System.IO;
using Library;
using Xunit;

namespace BelvoRo.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void PathCombineKeepsLeadingDot()
        {
            Assert.Equal("./out.csv", Library.IO.Path.Combine(".", "out.csv"));
            Assert.True(Library.IO.Path.FileNameContainsWildcardChar("a/**/b*.txt"));
            Assert.False(Library.IO.Path.FileNameContainsWildcardChar("a/b.txt"));
        }

        [Fact]
        public void FileCopyWithSeqNoAvoidsExistingFiles()
        {
            var dir = Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            try
            {
                var src = System.IO.Path.Combine(dir, "src.csv");
                var dst = System.IO.Path.Combine(dir, "out.csv");
                System.IO.File.WriteAllText(src, "a");
                var copy = Library.IO.File.BehaviorWhenFileExists.SeqNo;
                var type = Library.IO.File.DestinationType.File;
                Assert.Equal(dst, Library.IO.File.Copy(src, dst, copy, type, "_{0:D4}").DestinationFileName);
                Assert.Equal(System.IO.Path.Combine(dir, "out_0001.csv"), Library.IO.File.Copy(src, dst, copy, type, "_{0:D4}").DestinationFileName);
                Assert.Equal(System.IO.Path.Combine(dir, "out_0002.csv"), Library.IO.File.Copy(src, dst, copy, type, "_{0:D4}").DestinationFileName);
                Assert.Equal(dst, Library.IO.File.Copy(src, dst, Library.IO.File.BehaviorWhenFileExists.Overwrite, type, null).DestinationFileName);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ParseArgsGroupsValuesUnderLowerCasedSwitches()
        {
            var parsed = Standard.ParseArgs(new[] { "in.txt", "-Id", "7", "-debug", "--", "-x" });
            Assert.Equal(new[] { "in.txt", "-x" }, parsed[""]);
            Assert.Equal(new[] { "7" }, parsed["id"]);
            Assert.Empty(parsed["debug"]);
        }

        [Fact]
        public void RetryRepeatsUntilSuccessOrTimeout()
        {
            var count = 0;
            Assert.True(Standard.Retry<bool>(() => ++count == 3));
            Assert.Equal(3, count);
            Assert.False(Standard.Retry(() => false, 300, 50));
        }
    }
}
