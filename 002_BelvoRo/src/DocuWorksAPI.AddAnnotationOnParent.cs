/*
 * Wraps the native add-annotation calls so a caller can create an annotation either on a document
 * page or under an existing parent annotation, with one overload per annotation kind. Every typed
 * overload follows the same steps: pass the managed handles through conv, read the horizontal and
 * vertical positions from the initial data, hand the data to a ConvAlloc whose Pointer goes to the
 * native call, and pass the returned handle back through conv only when the status is XDW_OK. The
 * overload taking the abstract data type picks a typed overload by runtime type. The W entry point
 * goes through that dispatcher with a non-null unicode marker, which only the bitmap path reads.
 */
using System;
using System.Runtime.InteropServices;


namespace BelvoRo
{
    public static partial class DocuWorksAPI
    {
        /// <summary>
        /// Adds a custom-kind annotation at a position on a page, not under a parent; pageNo goes
        /// to the native call as given, with no range check here. annotationHandle is passed
        /// through conv and then handed over by ref, so the native call receives the converted
        /// handle and may rewrite it.
        /// </summary>
        public static int XDW_AddAnnotation(XDW_DOCUMENT_HANDLE documentHandle, int pageNo, XDW_AA_CUSTOM_INITIAL_DATA initialData, ref XDW_ANNOTATION_HANDLE annotationHandle)
        {
            _XDW_DOCUMENT_HANDLE _documentHandle = conv(documentHandle);
            _XDW_ANNOTATION_HANDLE _annotationHandle = conv(annotationHandle);

            XDW_AID aid = XDW_AID.CUSTOM;
            // The positions must be read before the size check below, because that check may set
            // initialData to null and a later read would then dereference null.
            int horPos = initialData.HorPos.Value;
            int verPos = initialData.VerPos.Value;

            // Compares the marshaled sizes of the custom structure and the shared initial-data
            // structure. This depends only on the two struct types and never on the caller's
            // values, so for a given build it is either always true or always false. When the
            // sizes match, ConvAlloc receives null instead of the object, although the positions
            // have already been taken from it.
            if (Marshal.SizeOf<_XDW_AA_CUSTOM_INITIAL_DATA>() == Marshal.SizeOf<_XDW_AA_INITIAL_DATA>()) { initialData = null; }

            // The using block keeps the allocation alive for the whole native call. It disposes
            // the allocation on every exit, including the return from inside the block and an
            // exception thrown by the call.
            using (var gen_initialData_alloc = new ConvAlloc(initialData))
            {
                // aid is cast to int for the native signature. The last argument is always
                // IntPtr.Zero in these wrappers, and the out handle travels by ref in its
                // converted form.
                var _result = _XDW_AddAnnotation(_documentHandle, (int)aid,  pageNo, horPos, verPos, gen_initialData_alloc.Pointer, ref _annotationHandle, IntPtr.Zero);

                // A result of XDW_OK means success; only then does the native handle hold a new
                // annotation worth converting back.
                if (_result == XDW_OK)
                {
                    annotationHandle = conv(_annotationHandle);
                }

                // The native status goes back to the caller unchanged. A failed call raises no
                // exception here, so the caller must compare the status with XDW_OK itself.
                return _result;
            }
        }

        /// <summary>
        /// Group-kind counterpart of the overload above. Only aid and the struct type named in the
        /// size check differ, so a change to one of these overloads usually has to be repeated in
        /// all of them.
        /// </summary>
        public static int XDW_AddAnnotation(XDW_DOCUMENT_HANDLE documentHandle, int pageNo, XDW_AA_GROUP_INITIAL_DATA initialData, ref XDW_ANNOTATION_HANDLE annotationHandle)
        {
            _XDW_DOCUMENT_HANDLE _documentHandle = conv(documentHandle);
            _XDW_ANNOTATION_HANDLE _annotationHandle = conv(annotationHandle);

            XDW_AID aid = XDW_AID.GROUP;
            int horPos = initialData.HorPos.Value;
            int verPos = initialData.VerPos.Value;

            // Each overload compares its own struct type. One kind can therefore send null to
            // ConvAlloc while another sends the full object.
            if (Marshal.SizeOf<_XDW_AA_GROUP_INITIAL_DATA>() == Marshal.SizeOf<_XDW_AA_INITIAL_DATA>()) { initialData = null; }

            using (var gen_initialData_alloc = new ConvAlloc(initialData))
            {
                var _result = _XDW_AddAnnotation(_documentHandle, (int)aid,  pageNo, horPos, verPos, gen_initialData_alloc.Pointer, ref _annotationHandle, IntPtr.Zero);

                if (_result == XDW_OK)
                {
                    annotationHandle = conv(_annotationHandle);
                }

                return _result;
            }
        }

        /// <summary>
        /// Received-stamp counterpart of the page-level overloads, with the same order: read
        /// positions, optional nulling, allocate, call, convert back on success.
        /// </summary>
        public static int XDW_AddAnnotation(XDW_DOCUMENT_HANDLE documentHandle, int pageNo, XDW_AA_RECEIVEDSTAMP_INITIAL_DATA initialData, ref XDW_ANNOTATION_HANDLE annotationHandle)
        {
            _XDW_DOCUMENT_HANDLE _documentHandle = conv(documentHandle);
            _XDW_ANNOTATION_HANDLE _annotationHandle = conv(annotationHandle);

            XDW_AID aid = XDW_AID.RECEIVEDSTAMP;
            int horPos = initialData.HorPos.Value;
            int verPos = initialData.VerPos.Value;

            if (Marshal.SizeOf<_XDW_AA_RECEIVEDSTAMP_INITIAL_DATA>() == Marshal.SizeOf<_XDW_AA_INITIAL_DATA>()) { initialData = null; }

            using (var gen_initialData_alloc = new ConvAlloc(initialData))
            {
                var _result = _XDW_AddAnnotation(_documentHandle, (int)aid,  pageNo, horPos, verPos, gen_initialData_alloc.Pointer, ref _annotationHandle, IntPtr.Zero);

                if (_result == XDW_OK)
                {
                    annotationHandle = conv(_annotationHandle);
                }

                return _result;
            }
        }

        /// <summary>
        /// Wide-character entry point. It forwards to the dispatcher with the string "unicode" as
        /// the marker. The marker is tested only against null further down, so its text is never
        /// inspected.
        /// </summary>
        public static int XDW_AddAnnotationOnParentAnnotationW(XDW_DOCUMENT_HANDLE documentHandle, XDW_ANNOTATION_HANDLE annotationHandleParent, XDW_AA_INITIAL_DATA_ABSTRACT initialData, ref XDW_ANNOTATION_HANDLE annotationHandle)
        {
            return XDW_AddAnnotationOnParentAnnotation(documentHandle, annotationHandleParent, initialData, ref annotationHandle, "unicode");
        }


        /// <summary>
        /// Tries initialData against each concrete data type in a fixed order using as-casts. The
        /// first cast that succeeds wins, and that overload's status is returned directly. For
        /// example, an XDW_AA_RECT_INITIAL_DATA fails the text, link, fusen and straight-line casts
        /// and reaches the rectangle overload on the fifth test. The unicode parameter defaults to
        /// null, which selects the plain allocation in the bitmap path.
        /// </summary>
        public static int XDW_AddAnnotationOnParentAnnotation(XDW_DOCUMENT_HANDLE documentHandle, XDW_ANNOTATION_HANDLE annotationHandleParent, XDW_AA_INITIAL_DATA_ABSTRACT initialData, ref XDW_ANNOTATION_HANDLE annotationHandle, object unicode = null)
        {
            // If initialData is null, every as-cast yields null. The method then falls through all
            // fifteen tests to the -1 result instead of throwing.
            var initialData1 = initialData as XDW_AA_TEXT_INITIAL_DATA;
            if (initialData1 != null) return XDW_AddAnnotationOnParentAnnotation(documentHandle, annotationHandleParent, initialData1, ref annotationHandle);
            var initialData2 = initialData as XDW_AA_LINK_INITIAL_DATA;
            if (initialData2 != null) return XDW_AddAnnotationOnParentAnnotation(documentHandle, annotationHandleParent, initialData2, ref annotationHandle);
            var initialData3 = initialData as XDW_AA_FUSEN_INITIAL_DATA;
            if (initialData3 != null) return XDW_AddAnnotationOnParentAnnotation(documentHandle, annotationHandleParent, initialData3, ref annotationHandle);
            var initialData4 = initialData as XDW_AA_STRAIGHTLINE_INITIAL_DATA;
            if (initialData4 != null) return XDW_AddAnnotationOnParentAnnotation(documentHandle, annotationHandleParent, initialData4, ref annotationHandle);
            var initialData5 = initialData as XDW_AA_RECT_INITIAL_DATA;
            if (initialData5 != null) return XDW_AddAnnotationOnParentAnnotation(documentHandle, annotationHandleParent, initialData5, ref annotationHandle);
            var initialData6 = initialData as XDW_AA_ARC_INITIAL_DATA;
            if (initialData6 != null) return XDW_AddAnnotationOnParentAnnotation(documentHandle, annotationHandleParent, initialData6, ref annotationHandle);
            var initialData7 = initialData as XDW_AA_STAMP_INITIAL_DATA;
            if (initialData7 != null) return XDW_AddAnnotationOnParentAnnotation(documentHandle, annotationHandleParent, initialData7, ref annotationHandle);
            var initialData8 = initialData as XDW_AA_MARKER_INITIAL_DATA;
            if (initialData8 != null) return XDW_AddAnnotationOnParentAnnotation(documentHandle, annotationHandleParent, initialData8, ref annotationHandle);
            var initialData9 = initialData as XDW_AA_POLYGON_INITIAL_DATA;
            if (initialData9 != null) return XDW_AddAnnotationOnParentAnnotation(documentHandle, annotationHandleParent, initialData9, ref annotationHandle);
            var initialData10 = initialData as XDW_AA_OLE_INITIAL_DATA;
            if (initialData10 != null) return XDW_AddAnnotationOnParentAnnotation(documentHandle, annotationHandleParent, initialData10, ref annotationHandle);
            var initialData11 = initialData as XDW_AA_BITMAP_INITIAL_DATA;
            // Only the bitmap branch forwards unicode. Every other kind drops it, so calling the W
            // entry point with non-bitmap data behaves exactly like the plain call.
            if (initialData11 != null) return XDW_AddAnnotationOnParentAnnotation(documentHandle, annotationHandleParent, initialData11, ref annotationHandle, unicode);
            var initialData12 = initialData as XDW_AA_TITLE_INITIAL_DATA;
            if (initialData12 != null) return XDW_AddAnnotationOnParentAnnotation(documentHandle, annotationHandleParent, initialData12, ref annotationHandle);
            var initialData13 = initialData as XDW_AA_CUSTOM_INITIAL_DATA;
            if (initialData13 != null) return XDW_AddAnnotationOnParentAnnotation(documentHandle, annotationHandleParent, initialData13, ref annotationHandle);
            var initialData14 = initialData as XDW_AA_GROUP_INITIAL_DATA;
            if (initialData14 != null) return XDW_AddAnnotationOnParentAnnotation(documentHandle, annotationHandleParent, initialData14, ref annotationHandle);
            var initialData15 = initialData as XDW_AA_RECEIVEDSTAMP_INITIAL_DATA;
            if (initialData15 != null) return XDW_AddAnnotationOnParentAnnotation(documentHandle, annotationHandleParent, initialData15, ref annotationHandle);
            // -1 is produced by this wrapper, not by the native library. It means initialData
            // matched none of the fifteen listed data types.
            return -1;
        }

        /// <summary>
        /// Text-kind overload for the parent path. The converted parent handle takes the place that
        /// pageNo has in the page-level overloads, and the positions and data pointer follow it in
        /// the same order.
        /// </summary>
        public static int XDW_AddAnnotationOnParentAnnotation(XDW_DOCUMENT_HANDLE documentHandle, XDW_ANNOTATION_HANDLE annotationHandleParent, XDW_AA_TEXT_INITIAL_DATA initialData, ref XDW_ANNOTATION_HANDLE annotationHandle)
        {
            _XDW_DOCUMENT_HANDLE _documentHandle = conv(documentHandle);
            _XDW_ANNOTATION_HANDLE _annotationHandleParent = conv(annotationHandleParent);
            _XDW_ANNOTATION_HANDLE _annotationHandle = conv(annotationHandle);

            XDW_AID aid = XDW_AID.TEXT;
            int horPos = initialData.HorPos.Value;
            // The position reads come before the possible nulling below, for the same reason as in
            // the page-level overloads.
            int verPos = initialData.VerPos.Value;

            // Whether this condition is true depends only on the text struct's marshaled size.
            // When it is true, the text-specific object does not reach the native call at all.
            if (Marshal.SizeOf<_XDW_AA_TEXT_INITIAL_DATA>() == Marshal.SizeOf<_XDW_AA_INITIAL_DATA>()) { initialData = null; }

            using (var gen_initialData_alloc = new ConvAlloc(initialData))
            {
                var _result = _XDW_AddAnnotationOnParentAnnotation(_documentHandle, _annotationHandleParent, (int)aid,  horPos, verPos, gen_initialData_alloc.Pointer, ref _annotationHandle, IntPtr.Zero);

                // On any status other than XDW_OK, the caller's annotationHandle keeps the value
                // it had on entry.
                if (_result == XDW_OK)
                {
                    annotationHandle = conv(_annotationHandle);
                }

                return _result;
            }
        }

        /// <summary>
        /// Link-kind overload. It is identical to the text overload apart from aid and the struct
        /// type in the size check.
        /// </summary>
        public static int XDW_AddAnnotationOnParentAnnotation(XDW_DOCUMENT_HANDLE documentHandle, XDW_ANNOTATION_HANDLE annotationHandleParent, XDW_AA_LINK_INITIAL_DATA initialData, ref XDW_ANNOTATION_HANDLE annotationHandle)
        {
            _XDW_DOCUMENT_HANDLE _documentHandle = conv(documentHandle);
            _XDW_ANNOTATION_HANDLE _annotationHandleParent = conv(annotationHandleParent);
            _XDW_ANNOTATION_HANDLE _annotationHandle = conv(annotationHandle);

            XDW_AID aid = XDW_AID.LINK;
            int horPos = initialData.HorPos.Value;
            int verPos = initialData.VerPos.Value;

            if (Marshal.SizeOf<_XDW_AA_LINK_INITIAL_DATA>() == Marshal.SizeOf<_XDW_AA_INITIAL_DATA>()) { initialData = null; }

            using (var gen_initialData_alloc = new ConvAlloc(initialData))
            {
                // The parent handle is passed second, between the document handle and the kind, as
                // in every parent-path overload in this file.
                var _result = _XDW_AddAnnotationOnParentAnnotation(_documentHandle, _annotationHandleParent, (int)aid,  horPos, verPos, gen_initialData_alloc.Pointer, ref _annotationHandle, IntPtr.Zero);

                if (_result == XDW_OK)
                {
                    annotationHandle = conv(_annotationHandle);
                }

                return _result;
            }
        }

        /// <summary>
        /// Fusen-kind overload following the same parent-path sequence.
        /// </summary>
        public static int XDW_AddAnnotationOnParentAnnotation(XDW_DOCUMENT_HANDLE documentHandle, XDW_ANNOTATION_HANDLE annotationHandleParent, XDW_AA_FUSEN_INITIAL_DATA initialData, ref XDW_ANNOTATION_HANDLE annotationHandle)
        {
            _XDW_DOCUMENT_HANDLE _documentHandle = conv(documentHandle);
            _XDW_ANNOTATION_HANDLE _annotationHandleParent = conv(annotationHandleParent);
            _XDW_ANNOTATION_HANDLE _annotationHandle = conv(annotationHandle);

            XDW_AID aid = XDW_AID.FUSEN;
            int horPos = initialData.HorPos.Value;
            int verPos = initialData.VerPos.Value;

            if (Marshal.SizeOf<_XDW_AA_FUSEN_INITIAL_DATA>() == Marshal.SizeOf<_XDW_AA_INITIAL_DATA>()) { initialData = null; }

            using (var gen_initialData_alloc = new ConvAlloc(initialData))
            {
                var _result = _XDW_AddAnnotationOnParentAnnotation(_documentHandle, _annotationHandleParent, (int)aid,  horPos, verPos, gen_initialData_alloc.Pointer, ref _annotationHandle, IntPtr.Zero);

                if (_result == XDW_OK)
                {
                    annotationHandle = conv(_annotationHandle);
                }

                return _result;
            }
        }

        /// <summary>
        /// Straight-line-kind overload following the same parent-path sequence.
        /// </summary>
        public static int XDW_AddAnnotationOnParentAnnotation(XDW_DOCUMENT_HANDLE documentHandle, XDW_ANNOTATION_HANDLE annotationHandleParent, XDW_AA_STRAIGHTLINE_INITIAL_DATA initialData, ref XDW_ANNOTATION_HANDLE annotationHandle)
        {
            _XDW_DOCUMENT_HANDLE _documentHandle = conv(documentHandle);
            _XDW_ANNOTATION_HANDLE _annotationHandleParent = conv(annotationHandleParent);
            _XDW_ANNOTATION_HANDLE _annotationHandle = conv(annotationHandle);

            XDW_AID aid = XDW_AID.STRAIGHTLINE;
            int horPos = initialData.HorPos.Value;
            int verPos = initialData.VerPos.Value;

            if (Marshal.SizeOf<_XDW_AA_STRAIGHTLINE_INITIAL_DATA>() == Marshal.SizeOf<_XDW_AA_INITIAL_DATA>()) { initialData = null; }

            using (var gen_initialData_alloc = new ConvAlloc(initialData))
            {
                var _result = _XDW_AddAnnotationOnParentAnnotation(_documentHandle, _annotationHandleParent, (int)aid,  horPos, verPos, gen_initialData_alloc.Pointer, ref _annotationHandle, IntPtr.Zero);

                if (_result == XDW_OK)
                {
                    annotationHandle = conv(_annotationHandle);
                }

                return _result;
            }
        }

        /// <summary>
        /// Rectangle overload. The data type is named with RECT, while the kind constant it sends
        /// is XDW_AID.RECTANGLE.
        /// </summary>
        public static int XDW_AddAnnotationOnParentAnnotation(XDW_DOCUMENT_HANDLE documentHandle, XDW_ANNOTATION_HANDLE annotationHandleParent, XDW_AA_RECT_INITIAL_DATA initialData, ref XDW_ANNOTATION_HANDLE annotationHandle)
        {
            _XDW_DOCUMENT_HANDLE _documentHandle = conv(documentHandle);
            _XDW_ANNOTATION_HANDLE _annotationHandleParent = conv(annotationHandleParent);
            _XDW_ANNOTATION_HANDLE _annotationHandle = conv(annotationHandle);

            XDW_AID aid = XDW_AID.RECTANGLE;
            int horPos = initialData.HorPos.Value;
            int verPos = initialData.VerPos.Value;

            if (Marshal.SizeOf<_XDW_AA_RECT_INITIAL_DATA>() == Marshal.SizeOf<_XDW_AA_INITIAL_DATA>()) { initialData = null; }

            using (var gen_initialData_alloc = new ConvAlloc(initialData))
            {
                var _result = _XDW_AddAnnotationOnParentAnnotation(_documentHandle, _annotationHandleParent, (int)aid,  horPos, verPos, gen_initialData_alloc.Pointer, ref _annotationHandle, IntPtr.Zero);

                if (_result == XDW_OK)
                {
                    annotationHandle = conv(_annotationHandle);
                }

                return _result;
            }
        }

        /// <summary>
        /// Arc-kind overload following the same parent-path sequence.
        /// </summary>
        public static int XDW_AddAnnotationOnParentAnnotation(XDW_DOCUMENT_HANDLE documentHandle, XDW_ANNOTATION_HANDLE annotationHandleParent, XDW_AA_ARC_INITIAL_DATA initialData, ref XDW_ANNOTATION_HANDLE annotationHandle)
        {
            _XDW_DOCUMENT_HANDLE _documentHandle = conv(documentHandle);
            _XDW_ANNOTATION_HANDLE _annotationHandleParent = conv(annotationHandleParent);
            _XDW_ANNOTATION_HANDLE _annotationHandle = conv(annotationHandle);

            XDW_AID aid = XDW_AID.ARC;
            int horPos = initialData.HorPos.Value;
            int verPos = initialData.VerPos.Value;

            if (Marshal.SizeOf<_XDW_AA_ARC_INITIAL_DATA>() == Marshal.SizeOf<_XDW_AA_INITIAL_DATA>()) { initialData = null; }

            using (var gen_initialData_alloc = new ConvAlloc(initialData))
            {
                var _result = _XDW_AddAnnotationOnParentAnnotation(_documentHandle, _annotationHandleParent, (int)aid,  horPos, verPos, gen_initialData_alloc.Pointer, ref _annotationHandle, IntPtr.Zero);

                if (_result == XDW_OK)
                {
                    annotationHandle = conv(_annotationHandle);
                }

                return _result;
            }
        }

        /// <summary>
        /// Stamp-kind overload following the same parent-path sequence. The received-stamp kind has
        /// its own overload further down and is not handled here.
        /// </summary>
        public static int XDW_AddAnnotationOnParentAnnotation(XDW_DOCUMENT_HANDLE documentHandle, XDW_ANNOTATION_HANDLE annotationHandleParent, XDW_AA_STAMP_INITIAL_DATA initialData, ref XDW_ANNOTATION_HANDLE annotationHandle)
        {
            _XDW_DOCUMENT_HANDLE _documentHandle = conv(documentHandle);
            _XDW_ANNOTATION_HANDLE _annotationHandleParent = conv(annotationHandleParent);
            _XDW_ANNOTATION_HANDLE _annotationHandle = conv(annotationHandle);

            XDW_AID aid = XDW_AID.STAMP;
            int horPos = initialData.HorPos.Value;
            int verPos = initialData.VerPos.Value;

            if (Marshal.SizeOf<_XDW_AA_STAMP_INITIAL_DATA>() == Marshal.SizeOf<_XDW_AA_INITIAL_DATA>()) { initialData = null; }

            using (var gen_initialData_alloc = new ConvAlloc(initialData))
            {
                var _result = _XDW_AddAnnotationOnParentAnnotation(_documentHandle, _annotationHandleParent, (int)aid,  horPos, verPos, gen_initialData_alloc.Pointer, ref _annotationHandle, IntPtr.Zero);

                if (_result == XDW_OK)
                {
                    annotationHandle = conv(_annotationHandle);
                }

                return _result;
            }
        }

        /// <summary>
        /// Marker-kind overload following the same parent-path sequence.
        /// </summary>
        public static int XDW_AddAnnotationOnParentAnnotation(XDW_DOCUMENT_HANDLE documentHandle, XDW_ANNOTATION_HANDLE annotationHandleParent, XDW_AA_MARKER_INITIAL_DATA initialData, ref XDW_ANNOTATION_HANDLE annotationHandle)
        {
            _XDW_DOCUMENT_HANDLE _documentHandle = conv(documentHandle);
            _XDW_ANNOTATION_HANDLE _annotationHandleParent = conv(annotationHandleParent);
            _XDW_ANNOTATION_HANDLE _annotationHandle = conv(annotationHandle);

            XDW_AID aid = XDW_AID.MARKER;
            int horPos = initialData.HorPos.Value;
            int verPos = initialData.VerPos.Value;

            if (Marshal.SizeOf<_XDW_AA_MARKER_INITIAL_DATA>() == Marshal.SizeOf<_XDW_AA_INITIAL_DATA>()) { initialData = null; }

            using (var gen_initialData_alloc = new ConvAlloc(initialData))
            {
                var _result = _XDW_AddAnnotationOnParentAnnotation(_documentHandle, _annotationHandleParent, (int)aid,  horPos, verPos, gen_initialData_alloc.Pointer, ref _annotationHandle, IntPtr.Zero);

                if (_result == XDW_OK)
                {
                    annotationHandle = conv(_annotationHandle);
                }

                return _result;
            }
        }

        /// <summary>
        /// Polygon-kind overload following the same parent-path sequence. Only the two positions
        /// are read from the data here; everything else reaches the native side through the
        /// ConvAlloc pointer.
        /// </summary>
        public static int XDW_AddAnnotationOnParentAnnotation(XDW_DOCUMENT_HANDLE documentHandle, XDW_ANNOTATION_HANDLE annotationHandleParent, XDW_AA_POLYGON_INITIAL_DATA initialData, ref XDW_ANNOTATION_HANDLE annotationHandle)
        {
            _XDW_DOCUMENT_HANDLE _documentHandle = conv(documentHandle);
            _XDW_ANNOTATION_HANDLE _annotationHandleParent = conv(annotationHandleParent);
            _XDW_ANNOTATION_HANDLE _annotationHandle = conv(annotationHandle);

            XDW_AID aid = XDW_AID.POLYGON;
            int horPos = initialData.HorPos.Value;
            int verPos = initialData.VerPos.Value;

            if (Marshal.SizeOf<_XDW_AA_POLYGON_INITIAL_DATA>() == Marshal.SizeOf<_XDW_AA_INITIAL_DATA>()) { initialData = null; }

            using (var gen_initialData_alloc = new ConvAlloc(initialData))
            {
                var _result = _XDW_AddAnnotationOnParentAnnotation(_documentHandle, _annotationHandleParent, (int)aid,  horPos, verPos, gen_initialData_alloc.Pointer, ref _annotationHandle, IntPtr.Zero);

                if (_result == XDW_OK)
                {
                    annotationHandle = conv(_annotationHandle);
                }

                return _result;
            }
        }

        /// <summary>
        /// OLE-kind overload following the same parent-path sequence.
        /// </summary>
        public static int XDW_AddAnnotationOnParentAnnotation(XDW_DOCUMENT_HANDLE documentHandle, XDW_ANNOTATION_HANDLE annotationHandleParent, XDW_AA_OLE_INITIAL_DATA initialData, ref XDW_ANNOTATION_HANDLE annotationHandle)
        {
            _XDW_DOCUMENT_HANDLE _documentHandle = conv(documentHandle);
            _XDW_ANNOTATION_HANDLE _annotationHandleParent = conv(annotationHandleParent);
            _XDW_ANNOTATION_HANDLE _annotationHandle = conv(annotationHandle);

            XDW_AID aid = XDW_AID.OLE;
            int horPos = initialData.HorPos.Value;
            int verPos = initialData.VerPos.Value;

            if (Marshal.SizeOf<_XDW_AA_OLE_INITIAL_DATA>() == Marshal.SizeOf<_XDW_AA_INITIAL_DATA>()) { initialData = null; }

            using (var gen_initialData_alloc = new ConvAlloc(initialData))
            {
                var _result = _XDW_AddAnnotationOnParentAnnotation(_documentHandle, _annotationHandleParent, (int)aid,  horPos, verPos, gen_initialData_alloc.Pointer, ref _annotationHandle, IntPtr.Zero);

                if (_result == XDW_OK)
                {
                    annotationHandle = conv(_annotationHandle);
                }

                return _result;
            }
        }

        /// <summary>
        /// Bitmap overload, the only typed overload with a unicode parameter. That parameter
        /// changes only how initialData is allocated; the native function and the other arguments
        /// are the same as in the other kinds.
        /// </summary>
        public static int XDW_AddAnnotationOnParentAnnotation(XDW_DOCUMENT_HANDLE documentHandle, XDW_ANNOTATION_HANDLE annotationHandleParent, XDW_AA_BITMAP_INITIAL_DATA initialData, ref XDW_ANNOTATION_HANDLE annotationHandle, object unicode = null)
        {
            _XDW_DOCUMENT_HANDLE _documentHandle = conv(documentHandle);
            _XDW_ANNOTATION_HANDLE _annotationHandleParent = conv(annotationHandleParent);
            _XDW_ANNOTATION_HANDLE _annotationHandle = conv(annotationHandle);

            XDW_AID aid = XDW_AID.BITMAP;
            int horPos = initialData.HorPos.Value;
            int verPos = initialData.VerPos.Value;

            if (Marshal.SizeOf<_XDW_AA_BITMAP_INITIAL_DATA>() == Marshal.SizeOf<_XDW_AA_INITIAL_DATA>()) { initialData = null; }

            // Any non-null unicode value selects the two-argument ConvAlloc with "unicode", not
            // only the string the W entry point passes. Null, the default, selects the
            // one-argument form used by every other overload. If the size check has already set
            // initialData to null, that null is passed in either form.
            using (var gen_initialData_alloc = unicode == null ? new ConvAlloc(initialData) : new ConvAlloc(initialData, "unicode"))
            {
                var _result = _XDW_AddAnnotationOnParentAnnotation(_documentHandle, _annotationHandleParent, (int)aid,  horPos, verPos, gen_initialData_alloc.Pointer, ref _annotationHandle, IntPtr.Zero);

                if (_result == XDW_OK)
                {
                    annotationHandle = conv(_annotationHandle);
                }

                return _result;
            }
        }

        /// <summary>
        /// Title-kind overload following the same parent-path sequence.
        /// </summary>
        public static int XDW_AddAnnotationOnParentAnnotation(XDW_DOCUMENT_HANDLE documentHandle, XDW_ANNOTATION_HANDLE annotationHandleParent, XDW_AA_TITLE_INITIAL_DATA initialData, ref XDW_ANNOTATION_HANDLE annotationHandle)
        {
            _XDW_DOCUMENT_HANDLE _documentHandle = conv(documentHandle);
            _XDW_ANNOTATION_HANDLE _annotationHandleParent = conv(annotationHandleParent);
            _XDW_ANNOTATION_HANDLE _annotationHandle = conv(annotationHandle);

            XDW_AID aid = XDW_AID.TITLE;
            int horPos = initialData.HorPos.Value;
            int verPos = initialData.VerPos.Value;

            if (Marshal.SizeOf<_XDW_AA_TITLE_INITIAL_DATA>() == Marshal.SizeOf<_XDW_AA_INITIAL_DATA>()) { initialData = null; }

            using (var gen_initialData_alloc = new ConvAlloc(initialData))
            {
                var _result = _XDW_AddAnnotationOnParentAnnotation(_documentHandle, _annotationHandleParent, (int)aid,  horPos, verPos, gen_initialData_alloc.Pointer, ref _annotationHandle, IntPtr.Zero);

                if (_result == XDW_OK)
                {
                    annotationHandle = conv(_annotationHandle);
                }

                return _result;
            }
        }

        /// <summary>
        /// Parent-path counterpart of the first custom overload. Apart from the parent handle
        /// replacing pageNo and the different native function, it is the same step for step.
        /// </summary>
        public static int XDW_AddAnnotationOnParentAnnotation(XDW_DOCUMENT_HANDLE documentHandle, XDW_ANNOTATION_HANDLE annotationHandleParent, XDW_AA_CUSTOM_INITIAL_DATA initialData, ref XDW_ANNOTATION_HANDLE annotationHandle)
        {
            _XDW_DOCUMENT_HANDLE _documentHandle = conv(documentHandle);
            _XDW_ANNOTATION_HANDLE _annotationHandleParent = conv(annotationHandleParent);
            _XDW_ANNOTATION_HANDLE _annotationHandle = conv(annotationHandle);

            XDW_AID aid = XDW_AID.CUSTOM;
            int horPos = initialData.HorPos.Value;
            int verPos = initialData.VerPos.Value;

            if (Marshal.SizeOf<_XDW_AA_CUSTOM_INITIAL_DATA>() == Marshal.SizeOf<_XDW_AA_INITIAL_DATA>()) { initialData = null; }

            // As everywhere else, the allocation is disposed after the native call returns, so the
            // pointer must not be kept beyond this block.
            using (var gen_initialData_alloc = new ConvAlloc(initialData))
            {
                var _result = _XDW_AddAnnotationOnParentAnnotation(_documentHandle, _annotationHandleParent, (int)aid,  horPos, verPos, gen_initialData_alloc.Pointer, ref _annotationHandle, IntPtr.Zero);

                if (_result == XDW_OK)
                {
                    annotationHandle = conv(_annotationHandle);
                }

                // The status is returned unchanged. A caller that needs the new handle must first
                // check that the status is XDW_OK, because otherwise annotationHandle still holds
                // its input value.
                return _result;
            }
        }

    }

}
