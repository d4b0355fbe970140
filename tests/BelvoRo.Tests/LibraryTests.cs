/*
 * Unit checks for Library helpers: path joining and wildcard detection, copying with sequence
 * numbers, argument parsing and the simple-arguments round trip, retry with a time limit, and a
 * lock that must fail fast when given a folder path. The copy and lock tests each work in a fresh
 * temporary folder that finally deletes.
 */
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
            // The leading "." is kept, with "/" as the separator. "*" anywhere in the path,
            // including "**", counts as a wildcard.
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
                // The first copy takes the plain name. After that the "_{0:D4}" format inserts
                // _0001, then _0002, before the extension, and Overwrite returns the plain name
                // again.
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
            // Switch names are lower-cased, so "-Id" becomes "id". Values gather under the switch
            // before them, and a switch with none gets an empty list. After "--", "-x" is a bare
            // value under "".
            var parsed = Standard.ParseArgs(new[] { "in.txt", "-Id", "7", "-debug", "--", "-x" });
            Assert.Equal(new[] { "in.txt", "-x" }, parsed[""]);
            Assert.Equal(new[] { "7" }, parsed["id"]);
            Assert.Empty(parsed["debug"]);
        }

        [Fact]
        public void RetryRepeatsUntilSuccessOrTimeout()
        {
            var count = 0;
            // The lambda fails on the first call and succeeds on the second, so Retry stops after
            // exactly two calls.
            Assert.True(Standard.Retry<bool>(() => ++count == 2));
            Assert.Equal(2, count);
            // A function that never succeeds makes Retry return false once the given time runs
            // out.
            Assert.False(Standard.Retry(() => false, 300, 50));
        }

        [Fact]
        public void SimpleArgumentsRoundTripKeepsBareValuesAndTrailingBlanks()
        {
            // The trailing blank in "v " must survive the conversion to text and back.
            var param = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> { [""] = new System.Collections.Generic.List<string> { "a", "b" }, ["k"] = new System.Collections.Generic.List<string> { "v " } };
            var back = Standard.ConvertSimpleArgumetsFormatToParameter(Standard.ConvertParameterToSimpleArgumetsFormat(param));
            Assert.Equal(new[] { "a", "b" }, back[""]);
            Assert.Equal(new[] { "v " }, back["k"]);
        }

        [Fact]
        public void LockOnAFolderPathThrowsInsteadOfWaitingForever()
        {
            var dir = Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            try
            {
                // The constructor runs on a pool thread, so the wait below can bound a hang to 10
                // seconds. The faulted task must carry UnauthorizedAccessException.
                var task = System.Threading.Tasks.Task.Run(() => new Standard.Lock(dir));
                Assert.True(((IAsyncResult)task).AsyncWaitHandle.WaitOne(10000), "Lock never returned");
                Assert.IsType<UnauthorizedAccessException>(task.Exception.InnerException);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
