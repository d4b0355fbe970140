using System;

namespace BelvoRo.Example
{
    internal static partial class Program
    {
        private static int Drawing(string[] args)
        {
            return 0;
        }
    }
}
