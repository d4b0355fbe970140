using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace BelvoRo
{
    public static partial class DocuWorksAPI
    {
        /// <summary>
        /// Add annotation to the document handled by the specified document handle.
        /// </summary>
        /// <param name="documentHandle">Document handle specifies the document to which the annotation is added/removed</param>
        /// <param name="annotationHandleParent">Specify the handle of annotation which adds a new annotation to its lower level.</param>
        /// <param name="initialData">The data used when an annotation is initially added. It depends on the annotation type (See structure  XDW_AA_*_INITIAL_DATA)</param>
        /// <param name="annotationHandle">Annotation handle created by adding an annotation.</param>
        /// <returns></returns>
        public static int XDW_AddAnnotationOnParentAnnotation(XDW_DOCUMENT_HANDLE documentHandle,
                                                        XDW_ANNOTATION_HANDLE annotationHandleParent,
                                                        XDW_AA_GROUP_INITIAL_DATA initialData,
                                                        ref XDW_ANNOTATION_HANDLE annotationHandle)
        {
            // The public handle is converted to the native form before the call; the native call
            // fills annotationHandle2, and the caller's handle is only replaced when the call
            // succeeds.
            _XDW_DOCUMENT_HANDLE documentHandle2 = conv(documentHandle);
            _XDW_ANNOTATION_HANDLE annotationHandleParent2 = conv(annotationHandleParent);
            _XDW_ANNOTATION_HANDLE annotationHandle2 = conv(annotationHandle);
            XDW_AID annType = XDW_AID.GROUP;
            // The position is read here, before initialData may be set to null below, so it must
            // stay ahead of that check. The .Value access throws when HorPos or VerPos has no
            // value.
            int HorPos = initialData.HorPos.Value;
            int VerPos = initialData.VerPos.Value;
            // When the group structure marshals to the same size as the common initial-data
            // structure, it carries nothing extra, so no data block is passed and the native side
            // gets only the position arguments.
            if (Marshal.SizeOf(typeof(_XDW_AA_GROUP_INITIAL_DATA)) == Marshal.SizeOf(typeof(_XDW_AA_INITIAL_DATA)))
            {
                initialData = null;
            }
            // ConvAlloc holds the unmanaged copy of initialData, if any, for the length of the
            // call and is released when the using block ends, so data.Pointer must not be kept
            // after it.
            using (ConvAlloc data = new ConvAlloc(initialData))
            {
                // The last argument is always IntPtr.Zero, so no reserved parameter is ever passed
                // to the native function.
                int ret = _XDW_AddAnnotationOnParentAnnotation(documentHandle2, annotationHandleParent2, (int)annType, HorPos, VerPos, data.Pointer, ref annotationHandle2, IntPtr.Zero);
                if (ret == XDW_OK) //if success renturn 0
                {
                    // On failure the caller's handle is left as it was passed in, so a nonzero
                    // return must be checked before the handle is used.
                    annotationHandle = conv(annotationHandle2);
                }
                return ret;
            }
        }

        /// <summary>
        /// Add annotation to the document handled by the specified document handle.
        /// </summary>
        /// <param name="documentHandle">Document handle specifies the document to which the annotation is added/removed</param>
        /// <param name="annotationHandleParent">Specify the handle of annotation which adds a new annotation to its lower level.</param>
        /// <param name="initialData">The data used when an annotation is initially added. It depends on the annotation type (See structure  XDW_AA_*_INITIAL_DATA)</param>
        /// <param name="annotationHandle">Annotation handle created by adding an annotation.</param>
        /// <returns></returns>
        public static int XDW_AddAnnotationOnParentAnnotation(XDW_DOCUMENT_HANDLE documentHandle,
                                                        XDW_ANNOTATION_HANDLE annotationHandleParent,
                                                        XDW_AA_RECEIVEDSTAMP_INITIAL_DATA initialData,
                                                        ref XDW_ANNOTATION_HANDLE annotationHandle)
        {
            _XDW_DOCUMENT_HANDLE documentHandle2 = conv(documentHandle);
            _XDW_ANNOTATION_HANDLE annotationHandleParent2 = conv(annotationHandleParent);
            _XDW_ANNOTATION_HANDLE annotationHandle2 = conv(annotationHandle);
            XDW_AID annType = XDW_AID.RECEIVEDSTAMP;
            // As in the group overload, the position is taken before initialData may become null.
            int HorPos = initialData.HorPos.Value;
            int VerPos = initialData.VerPos.Value;
            // When the received-stamp structure adds nothing beyond the common layout, no extra
            // data is sent.
            if (Marshal.SizeOf(typeof(_XDW_AA_RECEIVEDSTAMP_INITIAL_DATA)) == Marshal.SizeOf(typeof(_XDW_AA_INITIAL_DATA)))
            {
                initialData = null;
            }
            using (ConvAlloc data = new ConvAlloc(initialData))
            {
                // A zero return means success, and only then is the new handle copied back.
                int ret = _XDW_AddAnnotationOnParentAnnotation(documentHandle2, annotationHandleParent2, (int)annType, HorPos, VerPos, data.Pointer, ref annotationHandle2, IntPtr.Zero);
                if (ret == XDW_OK) //if success renturn 0
                {
                    annotationHandle = conv(annotationHandle2);
                }
                return ret;
            }
        }

        /// <summary>
        /// Add annotation to the document handled by the specified document handle.
        /// </summary>
        /// <param name="documentHandle">Document handle specifies the document to which the annotation is added/removed</param>
        /// <param name="annotationToolInputFileName">the annotation file previously created by exporting a annotation from read together</param>
        /// <param name="index">Index is the index in one annotation file. When the read together version is 7.0, it can be only 0</param>
        /// <param name="pageNo">Page number to which the annotation is added..</param>
        /// <param name="annotationHandleParent">Specify the handle of annotation which adds a new annotation to its lower level.</param>
        /// <param name="horPos">Annotation position , X Coordinate of upper left point, micrometer</param>
        /// <param name="verPos">Annotation position , Y Coordinate of upper right point, micrometer</param>
        /// <param name="annotationHandle">Annotation handle created by adding an annotation.</param>
        /// <returns></returns>
        public static int XDW_AddAnnotationFromAnnFile(XDW_DOCUMENT_HANDLE documentHandle, string annotationToolInputFileName, int index, int pageNo,
            XDW_ANNOTATION_HANDLE annotationHandleParent, int horPos, int verPos, ref XDW_ANNOTATION_HANDLE annotationHandle)
        {
            _XDW_DOCUMENT_HANDLE documentHandle2 = conv(documentHandle);
            _XDW_ANNOTATION_HANDLE annotationHandleParent2 = conv(annotationHandleParent);
            _XDW_ANNOTATION_HANDLE annotationHandle2 = conv(annotationHandle);

            // The file name goes to the non-W native entry, while the W method below passes the
            // same string to the wide entry. index and pageNo go through unchanged, so their
            // ranges are checked only by the native side.
            int ret = _XDW_AddAnnotationFromAnnFile(documentHandle2, annotationToolInputFileName, index, pageNo, annotationHandleParent2, horPos, verPos, ref annotationHandle2, IntPtr.Zero);

            if (ret == XDW_OK)
            {
                // The output handle is written only on success, so a failed call leaves the
                // caller's value as it was.
                annotationHandle = conv(annotationHandle2);
            }

            return ret;
        }

        /// <summary>
        /// Add annotation to the document handled by the specified document handle.
        /// </summary>
        /// <param name="documentHandle">Document handle specifies the document to which the annotation is added/removed</param>
        /// <param name="annotationToolInputFileName">the annotation file previously created by exporting a annotation from read together</param>
        /// <param name="index">Index is the index in one annotation file. When the read together version is 7.0, it can be only 0</param>
        /// <param name="pageNo">Page number to which the annotation is added..</param>
        /// <param name="annotationHandleParent">Specify the handle of annotation which adds a new annotation to its lower level.</param>
        /// <param name="horPos">Annotation position , X Coordinate of upper left point, micrometer</param>
        /// <param name="verPos">Annotation position , Y Coordinate of upper right point, micrometer</param>
        /// <param name="annotationHandle">Annotation handle created by adding an annotation.</param>
        /// <returns></returns>
        public static int XDW_AddAnnotationFromAnnFileW(XDW_DOCUMENT_HANDLE documentHandle, string annotationToolInputFileName, int index, int pageNo,
            XDW_ANNOTATION_HANDLE annotationHandleParent, int horPos, int verPos, ref XDW_ANNOTATION_HANDLE annotationHandle)
        {
            _XDW_DOCUMENT_HANDLE documentHandle2 = conv(documentHandle);
            _XDW_ANNOTATION_HANDLE annotationHandleParent2 = conv(annotationHandleParent);
            _XDW_ANNOTATION_HANDLE annotationHandle2 = conv(annotationHandle);

            // This is the same as XDW_AddAnnotationFromAnnFile apart from the native entry point.
            int ret = _XDW_AddAnnotationFromAnnFileW(documentHandle2, annotationToolInputFileName, index, pageNo, annotationHandleParent2, horPos, verPos, ref annotationHandle2, IntPtr.Zero);

            if (ret == XDW_OK)
            {
                annotationHandle = conv(annotationHandle2);
            }

            return ret;
        }

        /// <summary>
        /// Set the annotation position of the specified annotation
        /// </summary>
        /// <param name="documentHandle">Annotation handle that identifies the annotation</param>
        /// <param name="annotationHandle">Annotation handle that identifies the annotation</param>
        /// <param name="horPos">X Coordinate of upper left point, micrometer</param>
        /// <param name="verPos">Y Coordinate of upper right point, micrometer</param>
        /// <returns></returns>
        public static int XDW_SetAnnotationPosition(XDW_DOCUMENT_HANDLE documentHandle, XDW_ANNOTATION_HANDLE annotationHandle, int horPos, int verPos)
        {
            _XDW_DOCUMENT_HANDLE documentHandle2 = conv(documentHandle);
            _XDW_ANNOTATION_HANDLE annotationHandle2 = conv(annotationHandle);

            // Positions are in micrometres and go through unchanged, for example 10000 for 10 mm.
            return _XDW_SetAnnotationPosition(documentHandle2, annotationHandle2, horPos, verPos, IntPtr.Zero);
        }

        /// <summary>
        ///  Set annotation size of the specified annotation which acquired by annotation handle.
        /// </summary>
        /// <param name="documentHandle">Document handle specifies the document to which the annotation is added/removed</param>
        /// <param name="annotationHandle">Annotation handle that identifies the annotation</param>
        /// <param name="width">New width of the annotation, micrometer</param>
        /// <param name="height">New height of the annotation, micrometer</param>
        /// <returns></returns>
        public static int XDW_SetAnnotationSize(XDW_DOCUMENT_HANDLE documentHandle, XDW_ANNOTATION_HANDLE annotationHandle, int width, int height)
        {
            _XDW_DOCUMENT_HANDLE documentHandle2 = conv(documentHandle);
            _XDW_ANNOTATION_HANDLE annotationHandle2 = conv(annotationHandle);

            // Width and height are in micrometres and are passed without any check on range or
            // sign.
            return _XDW_SetAnnotationSize(documentHandle2, annotationHandle2, width, height, IntPtr.Zero);
        }

        /// <summary>
        /// Set annotation attribute value.
        /// </summary>
        /// <param name="documentHandle">Document handle specifies the document to which the annotation is added/removed</param>
        /// <param name="annotationHandle">Annotation handle that identifies the annotation</param>
        /// <param name="attributeName">the annotation attribute name</param>
        /// <param name="attributeValue">the annotation attribute value.</param>
        /// <returns></returns>
        public static int XDW_SetAnnotationAttribute(XDW_DOCUMENT_HANDLE documentHandle, XDW_ANNOTATION_HANDLE annotationHandle, XDW_ATN attributeName, string attributeValue)
        {
            _XDW_DOCUMENT_HANDLE documentHandle2 = conv(documentHandle);
            _XDW_ANNOTATION_HANDLE annotationHandle2 = conv(annotationHandle);
            // The enum is turned into the native attribute name, and its type comes from the same
            // enum, so both always agree for a given attribute.
            string attributeNameText = convATN(attributeName);
            XDW_ATYPE attributeType = getAttributeType(attributeName);
            int ret = 0;
            // For types not handled below, data stays empty and its pointer goes to the native
            // call as it is.
            using (ConvAlloc data = new ConvAlloc())
            {
                switch (attributeType)
                {
                    case XDW_ATYPE.STRING:
                        // String values are marshalled as ANSI for this non-W entry point.
                        data.convAlloc(attributeValue, ConvAlloc.OPTION_STRING.Ansi);
                        break;
                    case XDW_ATYPE.INT:
                        // int.Parse throws FormatException or OverflowException on bad input
                        // before any native call is made.
                        data.convAlloc(int.Parse(attributeValue), ConvAlloc.OPTION_INTEGER.Value);
                        break;
                    case XDW_ATYPE.OTHER:
                        if (attributeName == XDW_ATN.Points)
                        {
                            var lstPoint = new List<XDW_POINT>();
                            var lstInt = new List<int>();
                            // The Points value is a whitespace-separated list of integers read in
                            // pairs. For example "0 0 100 50" gives the points (0,0) and (100,50).
                            // With an odd count the last number has no partner and is dropped.
                            var lstPointStr = Regex.Split(attributeValue.Trim(), @"\s+");
                            foreach (string PointStr in lstPointStr)
                            {
                                lstInt.Add(int.Parse(PointStr));
                                if (lstInt.Count == 2)
                                {
                                    lstPoint.Add(new XDW_POINT(lstInt[0], lstInt[1]));
                                    lstInt.Clear();
                                }
                            }
                            // The point array is handed over as a packed XDW_POINT block.
                            data.convAlloc(lstPoint.ToArray());
                        }
                        break;
                    default:
                        break;
                }
                // The 0 argument after the pointer is passed unchanged on every call, whatever the
                // attribute type.
                ret = _XDW_SetAnnotationAttribute(documentHandle2, annotationHandle2, attributeNameText, (int)attributeType, data.Pointer, 0, IntPtr.Zero);
            }
            return ret;
        }

        /// <summary>
        /// Set annotation attribute value.
        /// </summary>
        /// <param name="documentHandle">Document handle specifies the document to which the annotation is added/removed</param>
        /// <param name="annotationHandle">Annotation handle that identifies the annotation</param>
        /// <param name="attributeName">the annotation attribute name</param>
        /// <param name="attributeValue">the annotation attribute value.</param>
        /// <returns></returns>
        public static int XDW_SetAnnotationAttributeW(XDW_DOCUMENT_HANDLE documentHandle, XDW_ANNOTATION_HANDLE annotationHandle, XDW_ATN attributeName,
            string attributeValue, XDW_TEXT textType = XDW_TEXT.UNICODE_IFNECESSARY, XDW_CODEPAGE codePage = XDW_CODEPAGE.DEFAULT)
        {
            _XDW_DOCUMENT_HANDLE documentHandle2 = conv(documentHandle);
            _XDW_ANNOTATION_HANDLE annotationHandle2 = conv(annotationHandle);
            string attributeNameText = convATN(attributeName);
            XDW_ATYPE attributeType = getAttributeType(attributeName);
            int ret = 0;
            using (ConvAlloc data = new ConvAlloc())
            {
                switch (attributeType)
                {
                    case XDW_ATYPE.STRING:
                        // Strings are sent as Unicode here, and textType and codePage tell the
                        // native side how to store them.
                        data.convAlloc(attributeValue, ConvAlloc.OPTION_STRING.Unicode);
                        break;
                    case XDW_ATYPE.INT:
                        data.convAlloc(int.Parse(attributeValue), ConvAlloc.OPTION_INTEGER.Value);
                        break;
                    case XDW_ATYPE.OTHER:
                        if (attributeName == XDW_ATN.Points)
                        {
                            var lstPoint = new List<XDW_POINT>();
                            var lstInt = new List<int>();
                            // Leading or trailing whitespace gives empty items, and int.Parse
                            // throws on them, so the value must be trimmed.
                            var lstPointStr = Regex.Split(attributeValue.Trim(), @"\s+");
                            foreach (string PointStr in lstPointStr)
                            {
                                lstInt.Add(int.Parse(PointStr));
                                if (lstInt.Count == 2)
                                {
                                    lstPoint.Add(new XDW_POINT(lstInt[0], lstInt[1]));
                                    lstInt.Clear();
                                }
                            }
                            data.convAlloc(lstPoint.ToArray());
                        }
                        break;
                    default:
                        break;
                }
                // Enum values are cast to the native integer types, so codePage goes through as an
                // unsigned value.
                ret = _XDW_SetAnnotationAttributeW(documentHandle2, annotationHandle2, attributeNameText, (int)attributeType, data.Pointer, (int)textType, (uint)codePage, 0, IntPtr.Zero);
            }
            return ret;
        }

        /// <summary>
        /// Remove one annotation from a document page.
        /// </summary>
        /// <param name="documentHandle">Document handle specifies the document to which the annotation is added/removed</param>
        /// <param name="annotationHandle">Annotation handle that identifies the annotation</param>
        /// <returns></returns>
        public static int XDW_RemoveAnnotation(XDW_DOCUMENT_HANDLE documentHandle, XDW_ANNOTATION_HANDLE annotationHandle)
        {
            _XDW_DOCUMENT_HANDLE documentHandle2 = conv(documentHandle);
            _XDW_ANNOTATION_HANDLE annotationHandle2 = conv(annotationHandle);

            return _XDW_RemoveAnnotation(documentHandle2, annotationHandle2, IntPtr.Zero);
        }

        /// <summary>
        /// It switches to show or hide of all annotations of the document handled as the specified document handle.
        /// </summary>
        /// <param name="documentHandle">Document handle</param>
        /// <param name="showAnnotation">False for "not show annotation", True for "show annotation"</param>
        /// <returns></returns>
        public static int XDW_ShowOrHideAnnotations(XDW_DOCUMENT_HANDLE documentHandle, XDW_SA showAnnotation)
        {
            _XDW_DOCUMENT_HANDLE documentHandle2 = conv(documentHandle);
            // XDW_SA goes through as its integer value.
            return _XDW_ShowOrHideAnnotations(documentHandle2, (int)showAnnotation, IntPtr.Zero);
        }

        /// <summary>
        /// It changes the star level of annotation to the one specified.
        /// </summary>
        /// <param name="documentHandle">Document handle</param>
        /// <param name="annotationHandle">Annotation handle that identifies the annotation</param>
        /// <param name="starch">Star indications</param>
        /// <returns></returns>
        public static int XDW_StarchAnnotation(XDW_DOCUMENT_HANDLE documentHandle, XDW_ANNOTATION_HANDLE annotationHandle, XDW_STARCH starch)
        {
            _XDW_DOCUMENT_HANDLE documentHandle2 = conv(documentHandle);
            _XDW_ANNOTATION_HANDLE annotationHandle2 = conv(annotationHandle);

            return _XDW_StarchAnnotation(documentHandle2, annotationHandle2, (int)starch, IntPtr.Zero);
        }

        /// <summary>
        /// It groups the specified multiple annotations. If some annotations are in the group, these also will be grouped together at a time.
        /// All annotations that target for grouping exist in the page that is specified(including annotations to be grouped within a group).
        /// (It is necessary to group the group using XDW_GroupAnnotations again and set a higher-level group that targeted for annotation only.)
        /// </summary>
        /// <param name="documentHandle">Document handle</param>
        /// <param name="pageNo">Page number to which the annotations, to be grouped, belongs.</param>
        /// <param name="annotationHandleParent">Specify the handle of group annotation which adds a new group annotation to its lower level.</param>
        /// <param name="anntationIndexes">Annotation indexes for specified page</param>
        /// <param name="annotationHandle">Annotation handle created by grouping the annotation.</param>
        /// <returns></returns>
        public static int XDW_GroupAnnotations(XDW_DOCUMENT_HANDLE documentHandle, int pageNo, XDW_ANNOTATION_HANDLE annotationHandleParent, int[] anntationIndexes, ref XDW_ANNOTATION_HANDLE annotationHandle)
        {
            _XDW_DOCUMENT_HANDLE documentHandle2 = conv(documentHandle);
            _XDW_ANNOTATION_HANDLE annotationHandleParent2 = conv(annotationHandleParent);
            _XDW_ANNOTATION_HANDLE annotationHandle2 = conv(annotationHandle);

            // The count comes from the array itself, so a null array throws here before the native
            // call.
            int ret = _XDW_GroupAnnotations(documentHandle2, pageNo, annotationHandleParent2, anntationIndexes, anntationIndexes.Length, ref annotationHandle2, IntPtr.Zero);
            if (ret == XDW_OK)
            {
                annotationHandle = conv(annotationHandle2);
            }
            return ret;
        }

        /// <summary>
        /// Ungroup the annotation which acquired by annotation handle. (One level lower annotation)
        /// </summary>
        /// <param name="documentHandle">Document handle</param>
        /// <param name="annotationHandle">Annotation handle that identifies the annotation</param>
        /// <returns></returns>
        public static int XDW_UnGroupAnnotation(XDW_DOCUMENT_HANDLE documentHandle, XDW_ANNOTATION_HANDLE annotationHandle)
        {
            _XDW_DOCUMENT_HANDLE documentHandle2 = conv(documentHandle);
            _XDW_ANNOTATION_HANDLE annotationHandle2 = conv(annotationHandle);


            return _XDW_UnGroupAnnotation(documentHandle2, annotationHandle2, IntPtr.Zero);
        }

        /// <summary>
        /// Get annotation custom attribute number.
        /// </summary>
        /// <param name="annotationHandle">Annotation handle that identifies the annotation</param>
        /// <returns></returns>
        public static int XDW_GetAnnotationCustomAttributeNumber(XDW_ANNOTATION_HANDLE annotationHandle)
        {
            return _XDW_GetAnnotationCustomAttributeNumber(conv(annotationHandle), IntPtr.Zero);
        }

        /// <summary>
        /// Get annotation custom attribute value by attribute name.
        /// </summary>
        /// <param name="annotationHandle">Annotation handle that identifies the annotation</param>
        /// <param name="attributeName">Annotation custom attribute name</param>
        /// <param name="attributeType">Output annotation custom attribute type, it depends on the implementations of each annotation</param>
        /// <param name="attributeValue">Output annotation custom attribute value.</param>
        /// <returns></returns>
        public static int XDW_GetAnnotationCustomAttributeByName(XDW_ANNOTATION_HANDLE annotationHandle, string attributeName, ref XDW_ATYPE attributeType, ref string attributeValue)
        {
            _XDW_ANNOTATION_HANDLE annotationHandle2 = conv(annotationHandle);
            // Custom attributes are read in two passes: first a call with no buffer that returns
            // the required byte length, then a second call into a buffer of that size.
            int atyp = 0;

            // Get length of output data.
            int len = _XDW_GetAnnotationCustomAttributeByNameW(annotationHandle2, attributeName, ref atyp, IntPtr.Zero, 0, IntPtr.Zero);
            // A negative value is a native error code and is returned unchanged, so the ref
            // outputs are left as they were.
            if (len < 0) return len;

            using (ConvAlloc data = new ConvAlloc(len, ConvAlloc.OPTION_INTEGER.Length))
            {
                //Get output data.
                len = _XDW_GetAnnotationCustomAttributeByNameW(annotationHandle2, attributeName, ref atyp, data.Pointer, len, IntPtr.Zero);
                if (len < 0) return len;
                attributeType = (XDW_ATYPE)atyp;
                switch (attributeType)
                {
                    case XDW_ATYPE.INT:
                    case XDW_ATYPE.DATE:
                    case XDW_ATYPE.BOOL:
                        // Numeric, date and bool values are read as one 32-bit int only when
                        // exactly four bytes come back; any other length gives an empty string.
                        attributeValue = (len == 4) ? Marshal.ReadInt32(data.Pointer).ToString() : "";
                        break;
                    case XDW_ATYPE.STRING:
                        // The W entry returns UTF-16 text, which is read up to its null
                        // terminator.
                        attributeValue = Marshal.PtrToStringUni(data.Pointer);
                        break;
                    default:
                        attributeValue = "";
                        break;
                }
                // On success 0 is returned, not the length.
                return 0;
            }
        }

        /// <summary>
        /// Get annotation custom attribute value by attribute order.
        /// </summary>
        /// <param name="annotationHandle">Annotation handle that identifies the annotation.</param>
        /// <param name="order">attribute order(0 base)</param>
        /// <param name="attributeName">Output annotation custom attribute name</param>
        /// <param name="attributeType">Output annotation custom attribute type, it depends on the implementations of each annotation</param>
        /// <param name="attributeValue">Output annotation custom attribute value.</param>
        /// <returns></returns>
        public static int XDW_GetAnnotationCustomAttributeByOrder(XDW_ANNOTATION_HANDLE annotationHandle, int order, ref string attributeName, ref XDW_ATYPE attributeType, ref string attributeValue)
        {
            _XDW_ANNOTATION_HANDLE annotationHandle2 = conv(annotationHandle);
            StringBuilder atrbuteName = new StringBuilder();
            int atyp = 0;
            // The name buffer is pre-sized to 512 characters, which is the most the native side
            // can write. Longer names would not fit.
            atrbuteName.Capacity = 512; // Mono marshals a builder back whole only when it is one chunk
            atrbuteName.Length = 512;
            // Get length of output data.
            int len = _XDW_GetAnnotationCustomAttributeByOrderW(annotationHandle2, order, atrbuteName, ref atyp, IntPtr.Zero, 0, IntPtr.Zero);
            if (len < 0) return len;

            using (ConvAlloc data = new ConvAlloc(len, ConvAlloc.OPTION_INTEGER.Length))
            {
                //Get output data.
                len = _XDW_GetAnnotationCustomAttributeByOrderW(annotationHandle2, order, atrbuteName, ref atyp, data.Pointer, len, IntPtr.Zero);
                if (len < 0) return len;
                // The name is read only after the second call has filled the buffer.
                attributeName = atrbuteName.ToString();
                attributeType = (XDW_ATYPE)atyp;
                switch (attributeType)
                {
                    case XDW_ATYPE.INT:
                    case XDW_ATYPE.DATE:
                    case XDW_ATYPE.BOOL:
                        attributeValue = (len == 4) ? Marshal.ReadInt32(data.Pointer).ToString() : "";
                        break;
                    case XDW_ATYPE.STRING:
                        attributeValue = Marshal.PtrToStringUni(data.Pointer);
                        break;
                    default:
                        attributeValue = "";
                        break;
                }
                return 0;
            }
        }

        /// <summary>
        /// Set annotation custom attribute.
        /// </summary>
        /// <param name="documentHandle">Document handle that identifies the document.</param>
        /// <param name="annotationHandle">Annotation handle that identifies the annotation.</param>
        /// <param name="attributeName">Annotation attribute name.</param>
        /// <param name="attributeType">Annotation attribute type.</param>
        /// <param name="attributeValue">Annotation attribute value.</param>
        /// <returns></returns>
        public static int XDW_SetAnnotationCustomAttribute(XDW_DOCUMENT_HANDLE documentHandle, XDW_ANNOTATION_HANDLE annotationHandle, string attributeName, XDW_ATYPE attributeType, string attributeValue)
        {
            _XDW_DOCUMENT_HANDLE documentHandle2 = conv(documentHandle);
            _XDW_ANNOTATION_HANDLE annotationHandle2 = conv(annotationHandle);
            using (ConvAlloc data = new ConvAlloc())
            {
                // With a null value no data is allocated and a null pointer is sent for every
                // type.
                if (attributeValue != null)
                {
                    switch (attributeType)
                    {
                        case XDW_ATYPE.INT:
                        case XDW_ATYPE.DATE:
                        case XDW_ATYPE.BOOL:
                            // Date and bool are stored as 32-bit ints too, so the text must parse
                            // as an integer, for example "1" for true.
                            data.convAlloc(int.Parse(attributeValue), ConvAlloc.OPTION_INTEGER.Value);
                            break;
                        case XDW_ATYPE.STRING:
                            data.convAlloc(attributeValue, ConvAlloc.OPTION_STRING.Unicode);
                            break;
                        default:
                            break;
                    }
                }
                return _XDW_SetAnnotationCustomAttributeW(documentHandle2, annotationHandle2, attributeName, (int)attributeType, data.Pointer, IntPtr.Zero);

            }
        }

        /// <summary>
        /// Gets annotation user attribute. Max length of user attribute value is about 500M.
        /// </summary>
        /// <param name="annotationHandle">Annotation handle that identifies the annotation.</param>
        /// <param name="attributeName">User attribute name</param>
        /// <param name="attributeValue">User attribute value.</param>
        /// <returns></returns>
        public static int XDW_GetAnnotationUserAttribute(XDW_ANNOTATION_HANDLE annotationHandle, string attributeName, ref string attributeValue)
        {
            _XDW_ANNOTATION_HANDLE annotationHandle2 = conv(annotationHandle);
            StringBuilder atrbuteValue = new StringBuilder();
            // The first call passes a null buffer to get the required length, which is then used
            // to size the StringBuilder.
            int len = _XDW_GetAnnotationUserAttribute(annotationHandle2, attributeName, null, 0, IntPtr.Zero);
            if (len < 0) return len;

            // Setting Length fills the builder with null characters so the native side has room
            // for len characters.
            atrbuteValue.Capacity = len; // Mono marshals a builder back whole only when it is one chunk
            atrbuteValue.Length = len;
            len = _XDW_GetAnnotationUserAttribute(annotationHandle2, attributeName, atrbuteValue, atrbuteValue.Length, IntPtr.Zero);
            if (len < 0) return len;

            attributeValue = atrbuteValue.ToString();
            return 0;
        }

        /// <summary>
        /// Sets annotation user attribute. Max attribute value is about 500M.
        /// </summary>
        /// <param name="documentHandle">Document handle that identifies the document.</param>
        /// <param name="annotationHandle">Annotation handle that identifies the annotation.</param>
        /// <param name="attributeName">User attribute name</param>
        /// <param name="attributeValue">User attribute value. (Maximum length is 500MByte)</param>
        /// <returns></returns>
        public static int XDW_SetAnnotationUserAttribute(XDW_DOCUMENT_HANDLE documentHandle, XDW_ANNOTATION_HANDLE annotationHandle, string attributeName, string attributeValue)
        {
            _XDW_DOCUMENT_HANDLE documentHandle2 = conv(documentHandle);
            _XDW_ANNOTATION_HANDLE annotationHandle2 = conv(annotationHandle);
            // The length is counted in Shift_JIS bytes plus one for the terminator. For example
            // "ab" gives 3. A null value gives 0.
            var encode = Encoding.GetEncoding("Shift_JIS");
            int len = (attributeValue != null) ? encode.GetByteCount(attributeValue) + 1 : 0;
            int ret = _XDW_SetAnnotationUserAttribute(documentHandle2, annotationHandle2, attributeName, attributeValue, len, IntPtr.Zero);
            // Errors are negative; any other return is normalised to 0.
            if (ret < 0) return ret;

            return 0;
        }
    }
}
