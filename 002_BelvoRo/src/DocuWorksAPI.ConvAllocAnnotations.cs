/*
 * Converts managed open-mode, annotation initial-data and image-option objects into unmanaged
 * CoTaskMem blocks laid out as the matching underscore-prefixed structs, and leaves the block's
 * address in mPointer. Each constructor forwards to a convAlloc overload. That overload allocates
 * a block sized by Marshal.SizeOf and records it in mAllocInfo. It then fills the struct's size
 * field, any type code and the values copied from the input, and copies the struct into the block
 * with StructureToPtr. mPointer is the state the overloads share: once it is nonzero, every later
 * convAlloc call on the instance returns at once, so an instance holds one converted struct. The
 * marker, polygon, TIFF and JPEG overloads can allocate a second block, record it as well, and
 * store its address in the outer struct before that struct is copied.
 */
using System;

using System.Drawing;
using System.Runtime.InteropServices;

namespace BelvoRo
{
    public static partial class DocuWorksAPI
    {
        private partial class ConvAlloc : System.IDisposable
        {
            /// <summary>
            /// Builds an _XDW_OPEN_MODE block that carries only the option value. A null openMode
            /// returns before anything is allocated, so on a fresh instance mPointer stays zero.
            /// </summary>
            public void convAlloc(XDW_OPEN_MODE openMode)
            {
                // The mPointer test makes conversion one-shot per instance. Without it, a second
                // call would allocate another block and overwrite mPointer, and the first block
                // would be reachable only through mAllocInfo.
                if (mPointer != System.IntPtr.Zero || openMode == null) { return; }

                _XDW_OPEN_MODE convertData = new _XDW_OPEN_MODE();

                // The size comes from the marshaled layout of the new struct, so the block fits it
                // exactly. AllocCoTaskMem does not clear the memory, but StructureToPtr later
                // writes every field.
                this.mPointer = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(convertData));
                // The block is recorded straight after allocation, so it is already tracked if a
                // later line, such as reading openMode.Option.Value, throws.
                mAllocInfo.Add(this.mPointer);

                // nSize holds the marshaled byte count of the struct itself. It must be set before
                // StructureToPtr, because that call copies the field values as they stand at that
                // moment.
                convertData.nSize = System.Runtime.InteropServices.Marshal.SizeOf(convertData);
                convertData.nOption = (int)openMode.Option.Value;

                // fDeleteOld is false because the target block is fresh and has no earlier
                // marshaled contents to release. With true, StructureToPtr would try to free
                // whatever pointers it read from the uninitialized memory.
                System.Runtime.InteropServices.Marshal.StructureToPtr(convertData, this.mPointer, false);
            }

            /// <summary>
            /// Each constructor in this class only forwards to the convAlloc overload of the same
            /// parameter type. A new instance therefore has mPointer set, unless the argument was
            /// null.
            /// </summary>
            public ConvAlloc(XDW_OPEN_MODE_EX openMode)
            {
                convAlloc(openMode);
            }

            /// <summary>
            /// Same guard, allocation and copy as the plain open-mode overload. The extended struct
            /// also takes the authentication mode, and both enum-like values are cast to int.
            /// </summary>
            public void convAlloc(XDW_OPEN_MODE_EX openMode)
            {
                if (mPointer != System.IntPtr.Zero || openMode == null) { return; }

                _XDW_OPEN_MODE_EX convertData = new _XDW_OPEN_MODE_EX();

                this.mPointer = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(convertData));
                mAllocInfo.Add(this.mPointer);

                convertData.nSize = System.Runtime.InteropServices.Marshal.SizeOf(convertData);
                convertData.nOption = (int)openMode.Option.Value;
                convertData.nAuthMode = (int)openMode.AuthMode.Value;

                System.Runtime.InteropServices.Marshal.StructureToPtr(convertData, this.mPointer, false);
            }

            public ConvAlloc(XDW_AA_TEXT_INITIAL_DATA initialData)
            {
                convAlloc(initialData);
            }

            /// <summary>
            /// Only the common header is filled here: the size and a fixed type code. Every other
            /// field keeps the default of a newly created struct, so the block describes an
            /// annotation with no initial values taken from initialData.
            /// </summary>
            public void convAlloc(XDW_AA_TEXT_INITIAL_DATA initialData)
            {
                if (mPointer != System.IntPtr.Zero || initialData == null) { return; }

                _XDW_AA_TEXT_INITIAL_DATA convertData = new _XDW_AA_TEXT_INITIAL_DATA();

                this.mPointer = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(convertData));
                mAllocInfo.Add(this.mPointer);

                convertData.common.nSize = System.Runtime.InteropServices.Marshal.SizeOf(convertData);
                // Each annotation overload writes its own constant into the header's type field.
                // The block's meaning depends on that pairing of struct layout and code, so a code
                // must change together with the struct it belongs to.
                convertData.common.nAnnotationType = 32785;

                System.Runtime.InteropServices.Marshal.StructureToPtr(convertData, this.mPointer, false);
            }

            public ConvAlloc(XDW_AA_LINK_INITIAL_DATA initialData)
            {
                convAlloc(initialData);
            }

            /// <summary>
            /// Like the text overload, this fills only the size and type code of the common header.
            /// Nothing is read from initialData beyond the null check.
            /// </summary>
            public void convAlloc(XDW_AA_LINK_INITIAL_DATA initialData)
            {
                if (mPointer != System.IntPtr.Zero || initialData == null) { return; }

                _XDW_AA_LINK_INITIAL_DATA convertData = new _XDW_AA_LINK_INITIAL_DATA();

                this.mPointer = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(convertData));
                mAllocInfo.Add(this.mPointer);

                convertData.common.nSize = System.Runtime.InteropServices.Marshal.SizeOf(convertData);
                convertData.common.nAnnotationType = 49199;

                System.Runtime.InteropServices.Marshal.StructureToPtr(convertData, this.mPointer, false);
            }

            public ConvAlloc(XDW_AA_FUSEN_INITIAL_DATA initialData)
            {
                convAlloc(initialData);
            }

            /// <summary>
            /// Besides the header, this copies Width and Height from the input, each cast to int,
            /// into the struct before it is marshaled.
            /// </summary>
            public void convAlloc(XDW_AA_FUSEN_INITIAL_DATA initialData)
            {
                if (mPointer != System.IntPtr.Zero || initialData == null) { return; }

                _XDW_AA_FUSEN_INITIAL_DATA convertData = new _XDW_AA_FUSEN_INITIAL_DATA();

                this.mPointer = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(convertData));
                mAllocInfo.Add(this.mPointer);

                convertData.common.nSize = System.Runtime.InteropServices.Marshal.SizeOf(convertData);
                convertData.common.nAnnotationType = 32794;
                convertData.nWidth = (int)initialData.Width.Value;
                convertData.nHeight = (int)initialData.Height.Value;

                System.Runtime.InteropServices.Marshal.StructureToPtr(convertData, this.mPointer, false);
            }

            public ConvAlloc(XDW_AA_STRAIGHTLINE_INITIAL_DATA initialData)
            {
                convAlloc(initialData);
            }

            /// <summary>
            /// The two vector components come from HorVec and VerVec and are cast to int. The start
            /// position is not part of this struct, so only the extent is set.
            /// </summary>
            public void convAlloc(XDW_AA_STRAIGHTLINE_INITIAL_DATA initialData)
            {
                if (mPointer != System.IntPtr.Zero || initialData == null) { return; }

                _XDW_AA_STRAIGHTLINE_INITIAL_DATA convertData = new _XDW_AA_STRAIGHTLINE_INITIAL_DATA();

                this.mPointer = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(convertData));
                mAllocInfo.Add(this.mPointer);

                convertData.common.nSize = System.Runtime.InteropServices.Marshal.SizeOf(convertData);
                convertData.common.nAnnotationType = 32828;
                convertData.nHorVec = (int)initialData.HorVec.Value;
                convertData.nVerVec = (int)initialData.VerVec.Value;

                System.Runtime.InteropServices.Marshal.StructureToPtr(convertData, this.mPointer, false);
            }

            public ConvAlloc(XDW_AA_RECT_INITIAL_DATA initialData)
            {
                convAlloc(initialData);
            }

            /// <summary>
            /// Same shape as the fusen overload: header plus Width and Height cast to int, with its
            /// own type code.
            /// </summary>
            public void convAlloc(XDW_AA_RECT_INITIAL_DATA initialData)
            {
                if (mPointer != System.IntPtr.Zero || initialData == null) { return; }

                _XDW_AA_RECT_INITIAL_DATA convertData = new _XDW_AA_RECT_INITIAL_DATA();

                this.mPointer = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(convertData));
                mAllocInfo.Add(this.mPointer);

                convertData.common.nSize = System.Runtime.InteropServices.Marshal.SizeOf(convertData);
                convertData.common.nAnnotationType = 32829;
                convertData.nWidth = (int)initialData.Width.Value;
                convertData.nHeight = (int)initialData.Height.Value;

                System.Runtime.InteropServices.Marshal.StructureToPtr(convertData, this.mPointer, false);
            }

            public ConvAlloc(XDW_AA_ARC_INITIAL_DATA initialData)
            {
                convAlloc(initialData);
            }

            /// <summary>
            /// Identical in steps to the rectangle overload. It differs only in the struct type and
            /// the type code written.
            /// </summary>
            public void convAlloc(XDW_AA_ARC_INITIAL_DATA initialData)
            {
                if (mPointer != System.IntPtr.Zero || initialData == null) { return; }

                _XDW_AA_ARC_INITIAL_DATA convertData = new _XDW_AA_ARC_INITIAL_DATA();

                this.mPointer = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(convertData));
                mAllocInfo.Add(this.mPointer);

                convertData.common.nSize = System.Runtime.InteropServices.Marshal.SizeOf(convertData);
                convertData.common.nAnnotationType = 32830;
                convertData.nWidth = (int)initialData.Width.Value;
                convertData.nHeight = (int)initialData.Height.Value;

                System.Runtime.InteropServices.Marshal.StructureToPtr(convertData, this.mPointer, false);
            }

            public ConvAlloc(XDW_AA_STAMP_INITIAL_DATA initialData)
            {
                convAlloc(initialData);
            }

            /// <summary>
            /// Only the width is copied. Width.Value is assigned without a cast, so its type must
            /// already fit the struct field.
            /// </summary>
            public void convAlloc(XDW_AA_STAMP_INITIAL_DATA initialData)
            {
                if (mPointer != System.IntPtr.Zero || initialData == null) { return; }
                _XDW_AA_STAMP_INITIAL_DATA convertData = new _XDW_AA_STAMP_INITIAL_DATA();

                this.mPointer = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(convertData));
                mAllocInfo.Add(this.mPointer);

                convertData.common.nSize = System.Runtime.InteropServices.Marshal.SizeOf(convertData);
                convertData.common.nAnnotationType = 32819;
                convertData.nWidth = initialData.Width.Value;

                System.Runtime.InteropServices.Marshal.StructureToPtr(convertData, this.mPointer, false);
            }

            public ConvAlloc(XDW_AA_MARKER_INITIAL_DATA initialData)
            {
                convAlloc(initialData);
            }

            /// <summary>
            /// The marker struct holds a count and a pointer to a separate array of _XDW_POINT. The
            /// points therefore need a second allocation, laid out contiguously, whose address goes
            /// into the outer struct.
            /// </summary>
            public void convAlloc(XDW_AA_MARKER_INITIAL_DATA initialData)
            {
                if (mPointer != System.IntPtr.Zero || initialData == null) { return; }

                _XDW_AA_MARKER_INITIAL_DATA convertData = new _XDW_AA_MARKER_INITIAL_DATA();

                this.mPointer = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(convertData));
                mAllocInfo.Add(this.mPointer);

                convertData.common.nSize = System.Runtime.InteropServices.Marshal.SizeOf(convertData);
                convertData.common.nAnnotationType = 32795;
                // The defaults are a zero count and a null pointer. A null or empty Points array
                // thus yields a struct with no point block, and only one allocation is recorded.
                convertData.nCounts = 0;
                convertData.pPoints = System.IntPtr.Zero;

                if (initialData.Points != null && initialData.Points.Length > 0)
                {
                    _XDW_POINT convertPoint = new _XDW_POINT();

                    convertData.nCounts = initialData.Points.Length;
                    // The array block is point size times count. For three points it is 3 *
                    // SizeOf(_XDW_POINT) bytes, and point 2 begins at 2 * SizeOf(_XDW_POINT) from
                    // pPoints.
                    convertData.pPoints = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(convertPoint) * convertData.nCounts);
                    // The point block is tracked alongside the outer block, so mAllocInfo holds
                    // two entries when points are present.
                    mAllocInfo.Add(convertData.pPoints);

                    for (int i = 0; i < convertData.nCounts; i++)
                    {
                        convertPoint.x = (int)initialData.Points[i].X.Value;
                        convertPoint.y = (int)initialData.Points[i].Y.Value;
                        // convertPoint is reused for every element. StructureToPtr copies its
                        // current values at each call, so rewriting x and y for the next index
                        // does not disturb points already written.
                        System.Runtime.InteropServices.Marshal.StructureToPtr(convertPoint, IntPtr.Add(convertData.pPoints, System.Runtime.InteropServices.Marshal.SizeOf(convertPoint) * i), false);
                    }
                }
                // The outer struct is copied last, after pPoints and nCounts hold their final
                // values. Copying it earlier would leave a zero pointer and zero count in the
                // unmanaged block.
                System.Runtime.InteropServices.Marshal.StructureToPtr(convertData, this.mPointer, false);
            }

            public ConvAlloc(XDW_AA_POLYGON_INITIAL_DATA initialData)
            {
                convAlloc(initialData);
            }

            /// <summary>
            /// The point conversion matches the marker overload step for step, with the same
            /// zero-count default for a null or empty Points array. Only the type code written to
            /// the header differs.
            /// </summary>
            public void convAlloc(XDW_AA_POLYGON_INITIAL_DATA initialData)
            {
                if (mPointer != System.IntPtr.Zero || initialData == null) { return; }

                _XDW_AA_MARKER_INITIAL_DATA convertData = new _XDW_AA_MARKER_INITIAL_DATA();

                this.mPointer = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(convertData));
                mAllocInfo.Add(this.mPointer);

                convertData.common.nSize = System.Runtime.InteropServices.Marshal.SizeOf(convertData);
                convertData.common.nAnnotationType = 32834;
                convertData.nCounts = 0;
                convertData.pPoints = System.IntPtr.Zero;

                if (initialData.Points != null && initialData.Points.Length > 0)
                {
                    _XDW_POINT convertPoint = new _XDW_POINT();

                    convertData.nCounts = initialData.Points.Length;
                    // Allocated and recorded exactly as in the marker overload. The element count
                    // and the byte size stay consistent because both come from Points.Length.
                    convertData.pPoints = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(convertPoint) * convertData.nCounts);
                    mAllocInfo.Add(convertData.pPoints);

                    for (int i = 0; i < convertData.nCounts; i++)
                    {
                        convertPoint.x = (int)initialData.Points[i].X.Value;
                        convertPoint.y = (int)initialData.Points[i].Y.Value;
                        System.Runtime.InteropServices.Marshal.StructureToPtr(convertPoint, IntPtr.Add(convertData.pPoints, System.Runtime.InteropServices.Marshal.SizeOf(convertPoint) * i), false);
                    }
                }

                System.Runtime.InteropServices.Marshal.StructureToPtr(convertData, this.mPointer, false);
            }

            public ConvAlloc(XDW_AA_OLE_INITIAL_DATA initialData)
            {
                convAlloc(initialData);
            }

            /// <summary>
            /// Only the size and type code are written, so the OLE-specific fields stay at the
            /// struct's defaults.
            /// </summary>
            public void convAlloc(XDW_AA_OLE_INITIAL_DATA initialData)
            {
                if (mPointer != System.IntPtr.Zero || initialData == null) { return; }

                _XDW_AA_OLE_INITIAL_DATA convertData = new _XDW_AA_OLE_INITIAL_DATA();

                this.mPointer = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(convertData));
                mAllocInfo.Add(this.mPointer);

                convertData.common.nSize = System.Runtime.InteropServices.Marshal.SizeOf(convertData);
                convertData.common.nAnnotationType = 32783;

                System.Runtime.InteropServices.Marshal.StructureToPtr(convertData, this.mPointer, false);
            }

            public ConvAlloc(XDW_AA_BITMAP_INITIAL_DATA initialData)
            {
                convAlloc(initialData);
            }

            /// <summary>
            /// The unicode argument is never read. Its presence alone selects the overload that
            /// fills the W struct, so any value, including null, picks that path.
            /// </summary>
            public ConvAlloc(XDW_AA_BITMAP_INITIAL_DATA initialData, object unicode)
            {
                convAlloc(initialData, unicode);
            }

            /// <summary>
            /// Writes the header and the image path into the plain bitmap struct. ImagePath.Value
            /// is assigned directly, and how the string is laid out in memory follows the struct's
            /// field marshaling.
            /// </summary>
            public void convAlloc(XDW_AA_BITMAP_INITIAL_DATA initialData)
            {
                if (mPointer != System.IntPtr.Zero || initialData == null) { return; }

                _XDW_AA_BITMAP_INITIAL_DATA convertData = new _XDW_AA_BITMAP_INITIAL_DATA();

                this.mPointer = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(convertData));
                mAllocInfo.Add(this.mPointer);

                convertData.common.nSize = System.Runtime.InteropServices.Marshal.SizeOf(convertData);
                convertData.common.nAnnotationType = 32831;
                convertData.szImagePath = initialData.ImagePath.Value;

                System.Runtime.InteropServices.Marshal.StructureToPtr(convertData, this.mPointer, false);
            }

            public void convAlloc(XDW_AA_BITMAP_INITIAL_DATA initialData, object unicode)
            {
                if (mPointer != System.IntPtr.Zero || initialData == null) { return; }

                // The W struct takes the same type code and the same path value as the plain
                // bitmap overload. The allocated size differs only when the two structs marshal to
                // different sizes.
                _XDW_AA_BITMAP_INITIAL_DATAW convertData = new _XDW_AA_BITMAP_INITIAL_DATAW();

                this.mPointer = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(convertData));
                mAllocInfo.Add(this.mPointer);

                convertData.common.nSize = System.Runtime.InteropServices.Marshal.SizeOf(convertData);
                convertData.common.nAnnotationType = 32831;
                convertData.szImagePath = initialData.ImagePath.Value;

                System.Runtime.InteropServices.Marshal.StructureToPtr(convertData, this.mPointer, false);
            }

            public ConvAlloc(XDW_AA_TITLE_INITIAL_DATA initialData)
            {
                convAlloc(initialData);
            }

            /// <summary>
            /// Header only: the size and a fixed type code, with nothing copied from initialData.
            /// </summary>
            public void convAlloc(XDW_AA_TITLE_INITIAL_DATA initialData)
            {
                if (mPointer != System.IntPtr.Zero || initialData == null) { return; }

                _XDW_AA_TITLE_INITIAL_DATA convertData = new _XDW_AA_TITLE_INITIAL_DATA();

                this.mPointer = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(convertData));
                mAllocInfo.Add(this.mPointer);

                convertData.common.nSize = System.Runtime.InteropServices.Marshal.SizeOf(convertData);
                convertData.common.nAnnotationType = 32838;

                System.Runtime.InteropServices.Marshal.StructureToPtr(convertData, this.mPointer, false);
            }

            public ConvAlloc(XDW_AA_CUSTOM_INITIAL_DATA initialData)
            {
                convAlloc(initialData);
            }

            /// <summary>
            /// Copies the size, a GUID string and a custom byte array together with its length.
            /// </summary>
            public void convAlloc(XDW_AA_CUSTOM_INITIAL_DATA initialData)
            {
                if (mPointer != System.IntPtr.Zero || initialData == null) { return; }

                _XDW_AA_CUSTOM_INITIAL_DATA convertData = new _XDW_AA_CUSTOM_INITIAL_DATA();

                this.mPointer = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(convertData));
                mAllocInfo.Add(this.mPointer);

                convertData.common.nSize = System.Runtime.InteropServices.Marshal.SizeOf(convertData);
                convertData.common.nAnnotationType = 32837;
                convertData.nWidth = (int)initialData.Width.Value;
                convertData.nHeight = (int)initialData.Height.Value;
                convertData.lpszGuid = initialData.Guid.Value;
                // CustomData must be non-null, because its Length is read here. If it is null, the
                // exception is raised after mPointer has already been allocated and recorded. A
                // 16-byte array gives nCustomDataSize 16.
                convertData.nCustomDataSize = initialData.CustomData.Length;
                // The managed array reference goes into the struct. The bytes reach the block
                // through StructureToPtr, according to how pCustomData is declared for marshaling.
                convertData.pCustomData = initialData.CustomData;

                System.Runtime.InteropServices.Marshal.StructureToPtr(convertData, this.mPointer, false);
            }

            public ConvAlloc(XDW_AA_GROUP_INITIAL_DATA initialData)
            {
                convAlloc(initialData);
            }

            /// <summary>
            /// Header only, as with the text, link and title overloads, with its own type code.
            /// </summary>
            public void convAlloc(XDW_AA_GROUP_INITIAL_DATA initialData)
            {
                if (mPointer != System.IntPtr.Zero || initialData == null) { return; }

                _XDW_AA_GROUP_INITIAL_DATA convertData = new _XDW_AA_GROUP_INITIAL_DATA();

                this.mPointer = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(convertData));
                mAllocInfo.Add(this.mPointer);

                convertData.common.nSize = System.Runtime.InteropServices.Marshal.SizeOf(convertData);
                convertData.common.nAnnotationType = 32839;

                System.Runtime.InteropServices.Marshal.StructureToPtr(convertData, this.mPointer, false);
            }

            public ConvAlloc(XDW_AA_RECEIVEDSTAMP_INITIAL_DATA initialData)
            {
                convAlloc(initialData);
            }

            /// <summary>
            /// Copies only the width, without a cast, in the same way as the stamp overload, but
            /// with a different type code.
            /// </summary>
            public void convAlloc(XDW_AA_RECEIVEDSTAMP_INITIAL_DATA initialData)
            {
                if (mPointer != System.IntPtr.Zero || initialData == null) { return; }

                _XDW_AA_RECEIVEDSTAMP_INITIAL_DATA convertData = new _XDW_AA_RECEIVEDSTAMP_INITIAL_DATA();

                this.mPointer = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(convertData));
                mAllocInfo.Add(this.mPointer);

                convertData.common.nSize = System.Runtime.InteropServices.Marshal.SizeOf(convertData);
                convertData.common.nAnnotationType = 32832;
                convertData.nWidth = initialData.Width.Value;

                System.Runtime.InteropServices.Marshal.StructureToPtr(convertData, this.mPointer, false);
            }

            public ConvAlloc(XDW_IMAGE_OPTION imageOption)
            {
                convAlloc(imageOption);
            }
            /// <summary>
            /// Builds the basic image option: size, DPI copied directly, and the color value cast
            /// to int. No detail block or image type is involved.
            /// </summary>
            public void convAlloc(XDW_IMAGE_OPTION imageOption)
            {
                if (mPointer != System.IntPtr.Zero || imageOption == null) { return; }

                _XDW_IMAGE_OPTION convertData = new _XDW_IMAGE_OPTION();

                this.mPointer = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(convertData));
                mAllocInfo.Add(this.mPointer);

                convertData.nSize = System.Runtime.InteropServices.Marshal.SizeOf(convertData);
                convertData.nDpi = imageOption.Dpi.Value;
                convertData.nColor = (int)imageOption.Color.Value;

                System.Runtime.InteropServices.Marshal.StructureToPtr(convertData, this.mPointer, false);
            }

            public ConvAlloc(XDW_IMAGE_OPTION imageOption, XDW_IMAGE_OPTION_DIB imageOptionDetail)
            {
                convAlloc(imageOption, imageOptionDetail);
            }

            /// <summary>
            /// Uses the extended struct with image type 0. No detail block is allocated, so
            /// pDetailOption stays zero and only one allocation is recorded for this overload.
            /// </summary>
            public void convAlloc(XDW_IMAGE_OPTION imageOption, XDW_IMAGE_OPTION_DIB imageOptionDetail)
            {
                if (mPointer != System.IntPtr.Zero || imageOption == null) { return; }

                _XDW_IMAGE_OPTION_EX convertData = new _XDW_IMAGE_OPTION_EX();

                this.mPointer = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(convertData));
                mAllocInfo.Add(this.mPointer);

                convertData.nSize = System.Runtime.InteropServices.Marshal.SizeOf(convertData);
                convertData.nDpi = imageOption.Dpi.Value;
                convertData.nColor = (int)imageOption.Color.Value;
                convertData.nImageType = 0;
                convertData.pDetailOption = System.IntPtr.Zero;

                System.Runtime.InteropServices.Marshal.StructureToPtr(convertData, this.mPointer, false);
            }

            public ConvAlloc(XDW_IMAGE_OPTION imageOption, XDW_IMAGE_OPTION_TIFF imageOptionDetail)
            {
                convAlloc(imageOption, imageOptionDetail);
            }

            /// <summary>
            /// Writes image type 1 in the extended struct. The TIFF detail struct is marshaled into
            /// its own block only when imageOptionDetail is non-null; otherwise pDetailOption stays
            /// zero.
            /// </summary>
            public void convAlloc(XDW_IMAGE_OPTION imageOption, XDW_IMAGE_OPTION_TIFF imageOptionDetail)
            {
                if (mPointer != System.IntPtr.Zero || imageOption == null) { return; }

                _XDW_IMAGE_OPTION_EX convertData = new _XDW_IMAGE_OPTION_EX();
                // The detail struct is created up front so its marshaled size is known when the
                // detail block is allocated below.
                _XDW_IMAGE_OPTION_TIFF convertTiffData = new _XDW_IMAGE_OPTION_TIFF();

                this.mPointer = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(convertData));
                mAllocInfo.Add(this.mPointer);

                convertData.nSize = System.Runtime.InteropServices.Marshal.SizeOf(convertData);
                convertData.nDpi = imageOption.Dpi.Value;
                convertData.nColor = (int)imageOption.Color.Value;
                convertData.nImageType = 1;
                convertData.pDetailOption = System.IntPtr.Zero;

                if (imageOptionDetail != null)
                {
                    // The detail block is allocated and recorded before the outer struct is
                    // copied, so the address it stores is the one tracked in mAllocInfo.
                    convertData.pDetailOption = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(convertTiffData));
                    mAllocInfo.Add(convertData.pDetailOption);

                    convertTiffData.nSize = System.Runtime.InteropServices.Marshal.SizeOf(convertTiffData);
                    convertTiffData.nCompress = (int)imageOptionDetail.Compress.Value;
                    convertTiffData.nEndOfMultiPages = imageOptionDetail.EndOfMultiPages.Value;
                    // The detail struct is written into its own block first. The outer copy below
                    // then picks up pDetailOption, which already points to filled memory.
                    System.Runtime.InteropServices.Marshal.StructureToPtr(convertTiffData, convertData.pDetailOption, false);
                }

                // The outer struct is written last, when nImageType and pDetailOption hold their
                // final values. The result is one or two recorded blocks, depending on whether a
                // detail was supplied.
                System.Runtime.InteropServices.Marshal.StructureToPtr(convertData, this.mPointer, false);
            }

            public ConvAlloc(XDW_IMAGE_OPTION imageOption, XDW_IMAGE_OPTION_JPEG imageOptionDetail)
            {
                convAlloc(imageOption, imageOptionDetail);
            }

            /// <summary>
            /// Same two-block pattern as the TIFF overload, with image type 2. The JPEG detail
            /// carries only a compression value cast to int.
            /// </summary>
            public void convAlloc(XDW_IMAGE_OPTION imageOption, XDW_IMAGE_OPTION_JPEG imageOptionDetail)
            {
                if (mPointer != System.IntPtr.Zero || imageOption == null) { return; }

                _XDW_IMAGE_OPTION_EX convertData = new _XDW_IMAGE_OPTION_EX();
                _XDW_IMAGE_OPTION_JPEG convertJpegData = new _XDW_IMAGE_OPTION_JPEG();

                this.mPointer = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(convertData));
                mAllocInfo.Add(this.mPointer);

                convertData.nSize = System.Runtime.InteropServices.Marshal.SizeOf(convertData);
                convertData.nDpi = imageOption.Dpi.Value;
                convertData.nColor = (int)imageOption.Color.Value;
                convertData.nImageType = 2;
                convertData.pDetailOption = System.IntPtr.Zero;

                // A null JPEG detail leaves pDetailOption zero and produces one allocation, as in
                // the TIFF case.
                if (imageOptionDetail != null)
                {
                    convertData.pDetailOption = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(convertJpegData));
                    mAllocInfo.Add(convertData.pDetailOption);

                    convertJpegData.nSize = System.Runtime.InteropServices.Marshal.SizeOf(convertJpegData);
                    convertJpegData.nCompress = (int)imageOptionDetail.Compress.Value;
                    System.Runtime.InteropServices.Marshal.StructureToPtr(convertJpegData, convertData.pDetailOption, false);
                }

                System.Runtime.InteropServices.Marshal.StructureToPtr(convertData, this.mPointer, false);
            }

            /// <summary>
            /// Forwards to the convAlloc overload that takes the PDF detail type, so the one-shot
            /// mPointer guard applies to it as well.
            /// </summary>
            public ConvAlloc(XDW_IMAGE_OPTION imageOption, XDW_IMAGE_OPTION_PDF imageOptionDetail)
            {
                convAlloc(imageOption, imageOptionDetail);
            }
        }
    }
}
