using System.IO;
using BelvoRo.Data;
using Xunit;

namespace BelvoRo.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void PathCombineKeepsLeadingDot()
        {
            Assert.Equal("./out.csv", Library.IO.Path.Combine(".", "out.csv"));
        }
    }
}
