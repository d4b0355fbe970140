/*
 * Reduces a bitmap to at most maxColors colors, between 2 and 256, with an octree. Quantize reads
 * every pixel as 24bpp and adds it to the tree, whose level-7 nodes register themselves as leaves
 * with the owning OctreeQuantizerInternal. BuildPalette merges groups of leaves into their parents
 * until the shared leaf count fits, then uses each leaf's average color as a palette entry. The
 * output format follows the palette size, and the palette is stored only for indexed formats. A
 * second pass over the source maps each pixel to a palette index and packs it into the result. All
 * colors must be added before BuildPalette, and lookups use the palette it returned.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace BelvoRo.Drawing.Quantizing
{
    public class OctreeQuantizer
    {
        public static Bitmap Quantize(Bitmap sourceBitmap, int maxColors = 256)
        {
            // Out-of-range counts are rejected before any locking. The internal quantizer repeats
            // the same check.
            if (maxColors < 2 || maxColors > 256)
            {
                throw new ArgumentException("maxColors must be between 2 and 256");
            }

            var quantizer = new OctreeQuantizerInternal(maxColors);
            // Locking as Format24bppRgb lets the readers assume 3 bytes per pixel in B, G, R
            // order, whatever the source's own format.
            var sourceData = sourceBitmap.LockBits(
                new Rectangle(0, 0, sourceBitmap.Width, sourceBitmap.Height),
                ImageLockMode.ReadOnly,
                PixelFormat.Format24bppRgb);

            try
            {
                AddPixelsToQuantizer(sourceData, quantizer);
            }
            finally
            {
                sourceBitmap.UnlockBits(sourceData);
            }

            var palette = quantizer.BuildPalette();
            // The format follows the palette length, not maxColors. For example, 10 leaves with
            // maxColors 256 give a 4bpp bitmap.
            var pixelFormat = GetPixelFormat(palette.Length);
            var result = new Bitmap(sourceBitmap.Width, sourceBitmap.Height, pixelFormat);

            if (IsIndexedFormat(pixelFormat))
            {
                SetColorPalette(result, palette);
            }

            WriteQuantizedPixels(sourceBitmap, result, quantizer, palette, pixelFormat);
            // libgdiplus reports 0 dpi for some images; SetResolution(0, 0) would throw.
            if (sourceBitmap.HorizontalResolution > 0 && sourceBitmap.VerticalResolution > 0)
                result.SetResolution(sourceBitmap.HorizontalResolution, sourceBitmap.VerticalResolution);

            return result;
        }

        private static void AddPixelsToQuantizer(BitmapData sourceData, OctreeQuantizerInternal quantizer)
        {
            int bytesPerPixel = 3;
            int stride = sourceData.Stride;
            IntPtr scan0 = sourceData.Scan0;

            for (int y = 0; y < sourceData.Height; y++)
            {
                // Rows are reached by stride because each row may be padded beyond Width * 3
                // bytes.
                IntPtr row = scan0 + (y * stride);
                for (int x = 0; x < sourceData.Width; x++)
                {
                    int offset = x * bytesPerPixel;
                    byte blue = Marshal.ReadByte(row, offset);
                    byte green = Marshal.ReadByte(row, offset + 1);
                    byte red = Marshal.ReadByte(row, offset + 2);

                    quantizer.AddColor(Color.FromArgb(red, green, blue));
                }
            }
        }

        private static void WriteQuantizedPixels(
            Bitmap source,
            Bitmap result,
            OctreeQuantizerInternal quantizer,
            Color[] palette,
            PixelFormat outputFormat)
        {
            // The source is locked again because the first lock was released after counting.
            var sourceData = source.LockBits(
                new Rectangle(0, 0, source.Width, source.Height),
                ImageLockMode.ReadOnly,
                PixelFormat.Format24bppRgb);

            // The result is locked in its own format, so the writers below must pack pixels to
            // match it. Both locks are released in the finally block.
            var resultData = result.LockBits(
                new Rectangle(0, 0, result.Width, result.Height),
                ImageLockMode.WriteOnly,
                outputFormat);

            try
            {
                if (IsIndexedFormat(outputFormat))
                {
                    WriteIndexedPixels(sourceData, resultData, quantizer, palette);
                }
                else
                {
                    WriteRgbPixels(sourceData, resultData, quantizer, palette);
                }
            }
            finally
            {
                source.UnlockBits(sourceData);
                result.UnlockBits(resultData);
            }
        }

        private static void WriteIndexedPixels(
            BitmapData sourceData,
            BitmapData resultData,
            OctreeQuantizerInternal quantizer,
            Color[] palette)
        {
            int bytesPerPixel = 3;
            int resultBytesPerPixel = GetBytesPerPixel(resultData.PixelFormat);

            for (int y = 0; y < sourceData.Height; y++)
            {
                IntPtr sourceRow = sourceData.Scan0 + (y * sourceData.Stride);
                IntPtr resultRow = resultData.Scan0 + (y * resultData.Stride);

                for (int x = 0; x < sourceData.Width; x++)
                {
                    int sourceOffset = x * bytesPerPixel;
                    byte blue = Marshal.ReadByte(sourceRow, sourceOffset);
                    byte green = Marshal.ReadByte(sourceRow, sourceOffset + 1);
                    byte red = Marshal.ReadByte(sourceRow, sourceOffset + 2);

                    var color = Color.FromArgb(red, green, blue);
                    int paletteIndex = quantizer.GetPaletteIndex(color, palette);

                    if (resultData.PixelFormat == PixelFormat.Format1bppIndexed)
                    {
                        // Pixels are packed one bit each, leftmost pixel in the high bit: x = 10
                        // goes to byte 1 with mask 0x80 >> 2 = 0x20. The first pixel of each byte
                        // starts from zero, and later ones read the byte back and OR in. Only
                        // index 0 leaves the bit clear.
                        int byteOffset = x >> 3;
                        byte current = (x & 7) == 0 ? (byte)0 : Marshal.ReadByte(resultRow, byteOffset);
                        if (paletteIndex != 0) current |= (byte)(0x80 >> (x & 7));
                        Marshal.WriteByte(resultRow, byteOffset, current);
                    }
                    else if (resultData.PixelFormat == PixelFormat.Format4bppIndexed)
                    {
                        // Pixels are packed two per byte. An even x writes the high nibble and
                        // zeroes the low one, and an odd x ORs into the low nibble, so x = 5 fills
                        // the low half of byte 2. The even pixel must therefore be written first.
                        int byteOffset = x >> 1;
                        byte current = (x & 1) == 0
                            ? (byte)((paletteIndex & 0x0F) << 4)
                            : (byte)(Marshal.ReadByte(resultRow, byteOffset) | (paletteIndex & 0x0F));
                        Marshal.WriteByte(resultRow, byteOffset, current);
                    }
                    else if (resultBytesPerPixel == 1)
                    {
                        // At 8bpp each pixel's index is one byte at offset x.
                        Marshal.WriteByte(resultRow, x, (byte)paletteIndex);
                    }
                    else if (resultBytesPerPixel == 2)
                    {
                        Marshal.WriteInt16(resultRow, x * 2, (short)paletteIndex);
                    }
                }
            }
        }

        private static void WriteRgbPixels(
            BitmapData sourceData,
            BitmapData resultData,
            OctreeQuantizerInternal quantizer,
            Color[] palette)
        {
            int bytesPerPixel = 3;

            for (int y = 0; y < sourceData.Height; y++)
            {
                IntPtr sourceRow = sourceData.Scan0 + (y * sourceData.Stride);
                IntPtr resultRow = resultData.Scan0 + (y * resultData.Stride);

                for (int x = 0; x < sourceData.Width; x++)
                {
                    int offset = x * bytesPerPixel;
                    byte blue = Marshal.ReadByte(sourceRow, offset);
                    byte green = Marshal.ReadByte(sourceRow, offset + 1);
                    byte red = Marshal.ReadByte(sourceRow, offset + 2);

                    var color = Color.FromArgb(red, green, blue);
                    int paletteIndex = quantizer.GetPaletteIndex(color, palette);
                    // The chosen palette color is written back in B, G, R order at the source
                    // offset, so the output is treated as 3 bytes per pixel.
                    var quantizedColor = palette[paletteIndex];

                    Marshal.WriteByte(resultRow, offset, quantizedColor.B);
                    Marshal.WriteByte(resultRow, offset + 1, quantizedColor.G);
                    Marshal.WriteByte(resultRow, offset + 2, quantizedColor.R);
                }
            }
        }

        private static PixelFormat GetPixelFormat(int colorCount)
        {
            // Picks the smallest indexed format that fits: 2 colors give 1bpp, 3 to 16 give 4bpp,
            // and 17 to 256 give 8bpp. An empty palette also gives 1bpp.
            if (colorCount <= 2) return PixelFormat.Format1bppIndexed;
            if (colorCount <= 16) return PixelFormat.Format4bppIndexed;
            if (colorCount <= 256) return PixelFormat.Format8bppIndexed;
            return PixelFormat.Format24bppRgb;
        }

        private static bool IsIndexedFormat(PixelFormat format)
        {
            return format == PixelFormat.Format1bppIndexed ||
                   format == PixelFormat.Format4bppIndexed ||
                   format == PixelFormat.Format8bppIndexed;
        }

        /// <summary>
        /// Packed 1bpp and 4bpp formats report 1 byte here, so callers must test for them first, as
        /// WriteIndexedPixels does. Unknown formats fall back to 3.
        /// </summary>
        private static int GetBytesPerPixel(PixelFormat format)
        {
            switch (format)
            {
                case PixelFormat.Format1bppIndexed:
                case PixelFormat.Format4bppIndexed:
                case PixelFormat.Format8bppIndexed:
                    return 1;
                case PixelFormat.Format16bppRgb555:
                case PixelFormat.Format16bppRgb565:
                    return 2;
                case PixelFormat.Format24bppRgb:
                    return 3;
                case PixelFormat.Format32bppRgb:
                case PixelFormat.Format32bppArgb:
                    return 4;
                default:
                    return 3;
            }
        }

        /// <summary>
        /// Copies as many colors as both arrays allow, and unfilled entries keep their defaults.
        /// The edited palette takes effect only once it is assigned back.
        /// </summary>
        private static void SetColorPalette(Bitmap bitmap, Color[] colors)
        {
            var palette = bitmap.Palette;
            for (int i = 0; i < Math.Min(colors.Length, palette.Entries.Length); i++)
            {
                palette.Entries[i] = colors[i];
            }
            bitmap.Palette = palette;
        }

        private class OctreeQuantizerInternal
        {
            private OctreeNode root;
            private readonly int maxColors;
            /// <summary>
            /// Holds the current leaves in the order they became leaves, with leafCount tracking
            /// its size. Both change only through AddLeaf and RemoveLeaves, which OctreeNode calls.
            /// </summary>
            private readonly List<OctreeNode> leaves;
            private int leafCount;

            public OctreeQuantizerInternal(int maxColors = 256)
            {
                if (maxColors < 2 || maxColors > 256)
                {
                    throw new ArgumentException("maxColors must be between 2 and 256");
                }

                this.maxColors = maxColors;
                // The root is at level 0, so it is not counted as a leaf. Leaves appear only as
                // colors are added.
                root = new OctreeNode(0, this);
                leaves = new List<OctreeNode>();
                leafCount = 0;
            }

            public void AddColor(Color color)
            {
                root.AddColor(color, 0);
            }

            public Color[] BuildPalette()
            {
                // Merging repeats until the leaf count fits maxColors. Palette order follows the
                // leaves list, so early-seen leaves come first and merged parents follow them.
                while (leafCount > maxColors)
                {
                    ReduceTree();
                }

                var colors = new Color[Math.Min(leafCount, maxColors)];
                int index = 0;
                foreach (var leaf in leaves)
                {
                    if (index >= colors.Length) break;
                    colors[index++] = leaf.GetColor();
                }

                return colors;
            }

            /// <summary>
            /// The walk follows the color's bits, but both a leaf and a missing child end in the
            /// same full palette search. The result is therefore the nearest palette color by
            /// squared RGB distance, with ties going to the lower index.
            /// </summary>
            public int GetPaletteIndex(Color color, Color[] palette)
            {
                return root.GetPaletteIndex(color, 0, palette);
            }

            private void ReduceTree()
            {
                // Every node at level 7 is a leaf, so the first candidates are at level 6. One
                // level's candidates are merged before a shallower level is tried.
                for (int level = 7; level >= 0; level--)
                {
                    var nodesToReduce = new List<OctreeNode>();
                    FindNodesToReduce(root, level, nodesToReduce);

                    foreach (var node in nodesToReduce)
                    {
                        // Checking before each merge stops at the first point where the count
                        // fits, leaving the remaining candidates unmerged.
                        if (leafCount <= maxColors) return;
                        node.Reduce();
                    }

                    if (leafCount <= maxColors) return;
                }
            }

            private void FindNodesToReduce(OctreeNode node, int targetLevel, List<OctreeNode> result)
            {
                // A matching node is collected without descending further. Nodes above the target
                // level only pass the search down.
                if (node.Level == targetLevel && !node.IsLeaf && node.HasChildren())
                {
                    result.Add(node);
                    return;
                }

                if (node.Level < targetLevel)
                {
                    foreach (var child in node.Children)
                    {
                        if (child != null)
                        {
                            FindNodesToReduce(child, targetLevel, result);
                        }
                    }
                }
            }

            internal void AddLeaf(OctreeNode leaf)
            {
                leaves.Add(leaf);
                leafCount++;
            }

            internal void RemoveLeaves(List<OctreeNode> leavesToRemove)
            {
                foreach (var leaf in leavesToRemove)
                {
                    leaves.Remove(leaf);
                    leafCount--;
                }
            }

            internal class OctreeNode
            {
                private readonly OctreeQuantizerInternal quantizer;

                public int Level { get; private set; }
                public bool IsLeaf { get; private set; }
                public OctreeNode[] Children { get; private set; }
                public long Red { get; private set; }
                public long Green { get; private set; }
                public long Blue { get; private set; }
                public long PixelCount { get; private set; }

                public OctreeNode(int level, OctreeQuantizerInternal quantizer)
                {
                    Level = level;
                    this.quantizer = quantizer;
                    Children = new OctreeNode[8];
                    // Only nodes created at level 7 start as leaves, and they register themselves
                    // here, so leafCount grows by one for each new leaf path.
                    IsLeaf = level == 7;

                    if (IsLeaf)
                    {
                        quantizer.AddLeaf(this);
                    }
                }

                public void AddColor(Color color, int level)
                {
                    // Leaves keep running channel sums and a pixel count. GetColor turns them into
                    // an average.
                    if (IsLeaf)
                    {
                        Red += color.R;
                        Green += color.G;
                        Blue += color.B;
                        PixelCount++;
                        return;
                    }

                    // For example, (200, 100, 50) goes to child 4 at level 0 and child 6 at level
                    // 1. A level-7 leaf thus groups colors that agree in the top seven bits of
                    // each channel.
                    int index = GetChildIndex(color, level);
                    if (Children[index] == null)
                    {
                        Children[index] = new OctreeNode(level + 1, quantizer);
                    }
                    Children[index].AddColor(color, level + 1);
                }

                public Color GetColor()
                {
                    // A node with no pixels returns black instead of dividing by zero.
                    if (PixelCount == 0)
                        return Color.Black;

                    // Integer division truncates, so a sum of 301 over 2 pixels gives 150.
                    int r = (int)(Red / PixelCount);
                    int g = (int)(Green / PixelCount);
                    int b = (int)(Blue / PixelCount);

                    return Color.FromArgb(
                        Math.Min(255, Math.Max(0, r)),
                        Math.Min(255, Math.Max(0, g)),
                        Math.Min(255, Math.Max(0, b)));
                }

                public int GetPaletteIndex(Color color, int level, Color[] palette)
                {
                    if (IsLeaf)
                    {
                        return FindClosestColorIndex(color, palette);
                    }

                    int index = GetChildIndex(color, level);
                    if (Children[index] != null)
                    {
                        return Children[index].GetPaletteIndex(color, level + 1, palette);
                    }

                    return FindClosestColorIndex(color, palette);
                }

                private int FindClosestColorIndex(Color color, Color[] palette)
                {
                    int bestIndex = 0;
                    int bestDistance = int.MaxValue;

                    for (int i = 0; i < palette.Length; i++)
                    {
                        int distance = GetColorDistance(color, palette[i]);
                        if (distance < bestDistance)
                        {
                            bestDistance = distance;
                            bestIndex = i;
                        }
                    }

                    return bestIndex;
                }

                private int GetColorDistance(Color c1, Color c2)
                {
                    int dr = c1.R - c2.R;
                    int dg = c1.G - c2.G;
                    int db = c1.B - c2.B;
                    // The distance is unweighted and at most 3 * 255 * 255 = 195075, well within
                    // int.
                    return dr * dr + dg * dg + db * db;
                }

                /// <summary>
                /// Adds only the leaf children's sums to this node and turns it into a leaf.
                /// leafCount falls by the number of leaf children minus one: three children give a
                /// net drop of 2.
                /// </summary>
                public void Reduce()
                {
                    var childLeaves = new List<OctreeNode>();

                    foreach (var child in Children)
                    {
                        if (child != null && child.IsLeaf)
                        {
                            Red += child.Red;
                            Green += child.Green;
                            Blue += child.Blue;
                            PixelCount += child.PixelCount;
                            childLeaves.Add(child);
                        }
                    }

                    // Without children and with IsLeaf set, later walks stop here and
                    // FindNodesToReduce does not pick this node again.
                    Children = new OctreeNode[8];
                    IsLeaf = true;

                    quantizer.RemoveLeaves(childLeaves);
                    quantizer.AddLeaf(this);
                }

                public bool HasChildren()
                {
                    foreach (var child in Children)
                    {
                        if (child != null) return true;
                    }
                    return false;
                }

                /// <summary>
                /// Takes one bit from each channel, from bit 7 at level 0 down to bit 1 at level 6.
                /// The bits are packed as R=4, G=2, B=1 into an index from 0 to 7.
                /// </summary>
                private int GetChildIndex(Color color, int level)
                {
                    int index = 0;
                    int shift = 128 >> level;

                    if ((color.R & shift) != 0) index |= 4;
                    if ((color.G & shift) != 0) index |= 2;
                    if ((color.B & shift) != 0) index |= 1;

                    return index;
                }
            }
        }
    }
}
