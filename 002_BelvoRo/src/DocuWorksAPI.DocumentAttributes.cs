using System;
using System.Runtime.InteropServices;
using System.Text;

namespace BelvoRo
{
    public static partial class DocuWorksAPI
    {
        /// <summary>
        /// Get document customattribute value by attribute name
        /// </summary>
        /// <param name="documentHandle">Document handle of the document</param>
        /// <returns></returns>
        public static int XDW_GetDocumentAttributeNumber(XDW_DOCUMENT_HANDLE documentHandle)
        {
            // This returns the count of document attributes, or a negative error code.
            return _XDW_GetDocumentAttributeNumber(conv(documentHandle), IntPtr.Zero);
        }

        /// <summary>
        /// Get document customattribute value by attribute name
        /// </summary>
        /// <param name="documentHandle">Document handle of the document</param>
        /// <param name="attributeName">the attribute name</param>
        /// <param name="attributeType">attribute type</param>
        /// <param name="attributeValue">the attribute value.</param>
        /// <returns></returns>
        public static int XDW_GetDocumentAttributeByName(XDW_DOCUMENT_HANDLE documentHandle, string attributeName, ref XDW_ATYPE attributeType, ref string attributeValue)
        {
            // This follows the same two-call pattern: a length query, then a read into a buffer
            // sized by that result.
            _XDW_DOCUMENT_HANDLE documentHandle2 = conv(documentHandle);

            int atyp = 0;

            // Get length of output data.
            int len = _XDW_GetDocumentAttributeByName(documentHandle2, attributeName, ref atyp, IntPtr.Zero, 0, IntPtr.Zero);
            // A negative length is an error code and is returned before any allocation, leaving
            // the outputs unchanged.
            if (len < 0) return len;

            using (ConvAlloc data = new ConvAlloc(len, ConvAlloc.OPTION_INTEGER.Length))
            {
                //Get output data.
                len = _XDW_GetDocumentAttributeByName(documentHandle2, attributeName, ref atyp, data.Pointer, len, IntPtr.Zero);
                if (len < 0) return len;
                attributeType = (XDW_ATYPE)atyp;
                switch (attributeType)
                {
                    case XDW_ATYPE.INT:
                    case XDW_ATYPE.DATE:
                    case XDW_ATYPE.BOOL:
                        // Values of the int kinds are accepted only when they are exactly four
                        // bytes long.
                        attributeValue = (len == 4) ? Marshal.ReadInt32(data.Pointer).ToString() : "";
                        break;
                    case XDW_ATYPE.STRING:
                        // The non-W entry returns ANSI text, so it is decoded with
                        // PtrToStringAnsi.
                        attributeValue = Marshal.PtrToStringAnsi(data.Pointer);
                        break;
                    default:
                        attributeValue = "";
                        break;
                }
                return 0;
            }
        }

        /// <summary>
        /// Get document customattribute value by attribute name
        /// </summary>
        /// <param name="documentHandle">Document handle of the document</param>
        /// <param name="attributeName">the attribute name</param>
        /// <param name="attributeType">attribute type</param>
        /// <param name="attributeValue">the attribute value.</param>
        /// <returns></returns>
        public static int XDW_GetDocumentAttributeByNameW(XDW_DOCUMENT_HANDLE documentHandle, string attributeName, ref XDW_ATYPE attributeType, ref string attributeValue)
        {
            _XDW_DOCUMENT_HANDLE documentHandle2 = conv(documentHandle);

            int atyp = 0;
            // The native call writes actualByte, but only len is used afterwards.
            int actualByte = 0;

            // Get length of output data.
            int len = _XDW_GetDocumentAttributeByNameW(documentHandle2, attributeName, ref atyp, IntPtr.Zero, 0, ref actualByte, 0, IntPtr.Zero);
            if (len < 0) return len;

            using (ConvAlloc data = new ConvAlloc(len, ConvAlloc.OPTION_INTEGER.Length))
            {
                //Get output data.
                len = _XDW_GetDocumentAttributeByNameW(documentHandle2, attributeName, ref atyp, data.Pointer, len, ref actualByte, 0, IntPtr.Zero);
                if (len < 0) return len;
                attributeType = (XDW_ATYPE)atyp;
                switch (attributeType)
                {
                    case XDW_ATYPE.INT:
                    case XDW_ATYPE.DATE:
                    case XDW_ATYPE.BOOL:
                        attributeValue = (len == 4) ? Marshal.ReadInt32(data.Pointer).ToString() : "";
                        break;
                    case XDW_ATYPE.STRING:
                        // The W entry returns UTF-16 text.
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
        /// Get document attribute value by attribute name.
        /// </summary>
        /// <param name="documentHandle">Document handle of the document</param>
        /// <param name="attributeName">attribute name</param>
        /// <param name="attributeValue">attribute value</param>
        /// <returns></returns>
        public static int XDW_GetDocumentAttributeByName(XDW_DOCUMENT_HANDLE documentHandle, XDW_PROP attributeName, ref string attributeValue)
        {
            _XDW_DOCUMENT_HANDLE documentHandle2 = conv(documentHandle);
            // The property enum is mapped to its native attribute name, and the reading then
            // matches the string-name overload.
            string attributeName2 = convPROP(attributeName);

            int atyp = 0;

            // Get length of output data.
            int len = _XDW_GetDocumentAttributeByName(documentHandle2, attributeName2, ref atyp, IntPtr.Zero, 0, IntPtr.Zero);
            if (len < 0) return len;

            using (ConvAlloc data = new ConvAlloc(len, ConvAlloc.OPTION_INTEGER.Length))
            {
                //Get output data.
                len = _XDW_GetDocumentAttributeByName(documentHandle2, attributeName2, ref atyp, data.Pointer, len, IntPtr.Zero);
                if (len < 0) return len;
                // The type is decoded here but not returned to the caller.
                switch ((XDW_ATYPE)atyp)
                {
                    case XDW_ATYPE.INT:
                    case XDW_ATYPE.DATE:
                    case XDW_ATYPE.BOOL:
                        attributeValue = (len == 4) ? Marshal.ReadInt32(data.Pointer).ToString() : "";
                        break;
                    case XDW_ATYPE.STRING:
                        // ANSI text comes back from the non-W entry point.
                        attributeValue = Marshal.PtrToStringAnsi(data.Pointer);
                        break;
                    default:
                        attributeValue = "";
                        break;
                }
                return 0;
            }
        }

        /// <summary>
        /// Get document attribute value by attribute name.
        /// </summary>
        /// <param name="documentHandle">Document handle of the document</param>
        /// <param name="attributeName">attribute name</param>
        /// <param name="attributeValue">attribute value</param>
        /// <returns></returns>
        public static int XDW_GetDocumentAttributeByNameW(XDW_DOCUMENT_HANDLE documentHandle, XDW_PROP attributeName, ref string attributeValue)
        {
            _XDW_DOCUMENT_HANDLE documentHandle2 = conv(documentHandle);
            string attributeName2 = convPROP(attributeName);

            int atyp = 0;
            int actualByte = 0;

            // Get length of output data.
            int len = _XDW_GetDocumentAttributeByNameW(documentHandle2, attributeName2, ref atyp, IntPtr.Zero, 0, ref actualByte, 0, IntPtr.Zero);
            if (len < 0) return len;

            using (ConvAlloc data = new ConvAlloc(len, ConvAlloc.OPTION_INTEGER.Length))
            {
                //Get output data.
                len = _XDW_GetDocumentAttributeByNameW(documentHandle2, attributeName2, ref atyp, data.Pointer, len, ref actualByte, 0, IntPtr.Zero);
                if (len < 0) return len;
                switch ((XDW_ATYPE)atyp)
                {
                    case XDW_ATYPE.INT:
                    case XDW_ATYPE.DATE:
                    case XDW_ATYPE.BOOL:
                        attributeValue = (len == 4) ? Marshal.ReadInt32(data.Pointer).ToString() : "";
                        break;
                    case XDW_ATYPE.STRING:
                        // UTF-16 text comes back from the W entry point.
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
        /// Get document customattribute value by order.
        /// </summary>
        /// <param name="documentHandle">Document handle of the document</param>
        /// <param name="order">0 base attribute order</param>
        /// <param name="attributeName">outputs atribute name</param>
        /// <param name="attributeType">outputs atribute type</param>
        /// <param name="attributeValue">outputs atribute value</param>
        /// <returns></returns>
        public static int XDW_GetDocumentAttributeByOrder(XDW_DOCUMENT_HANDLE documentHandle, int order, ref string attributeName, ref XDW_ATYPE attributeType, ref string attributeValue)
        {
            _XDW_DOCUMENT_HANDLE documentHandle2 = conv(documentHandle);
            StringBuilder atrbuteName = new StringBuilder();
            int atyp = 0;
            // The name buffer is sized to 256 characters, smaller than the 512 used for annotation
            // attributes.
            atrbuteName.Capacity = 256; // Mono marshals a builder back whole only when it is one chunk
            atrbuteName.Length = 256;
            // Get length of output data.
            int len = _XDW_GetDocumentAttributeByOrder(documentHandle2, order, atrbuteName, ref atyp, IntPtr.Zero, 0, IntPtr.Zero);
            if (len < 0) return len;

            using (ConvAlloc data = new ConvAlloc(len, ConvAlloc.OPTION_INTEGER.Length))
            {
                //Get output data.
                len = _XDW_GetDocumentAttributeByOrder(documentHandle2, order, atrbuteName, ref atyp, data.Pointer, len, IntPtr.Zero);
                if (len < 0) return len;
                // The name is copied out only after the second call succeeds.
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
                        attributeValue = Marshal.PtrToStringAnsi(data.Pointer);
                        break;
                    default:
                        attributeValue = "";
                        break;
                }
                return 0;
            }
        }

        /// <summary>
        /// Get document customattribute value by order.
        /// </summary>
        /// <param name="documentHandle">Document handle of the document</param>
        /// <param name="order">0 base attribute order</param>
        /// <param name="attributeName">outputs atribute name</param>
        /// <param name="attributeType">outputs atribute type</param>
        /// <param name="attributeValue">outputs atribute value</param>
        /// <returns></returns>
        public static int XDW_GetDocumentAttributeByOrderW(XDW_DOCUMENT_HANDLE documentHandle, int order, ref string attributeName, ref XDW_ATYPE attributeType, ref string attributeValue)
        {
            _XDW_DOCUMENT_HANDLE documentHandle2 = conv(documentHandle);
            StringBuilder atrbuteName = new StringBuilder();
            int atyp = 0;
            int actualByte = 0;
            // The name buffer holds 256 characters for the wide entry point.
            atrbuteName.Capacity = 256; // Mono marshals a builder back whole only when it is one chunk
            atrbuteName.Length = 256;
            // Get length of output data.
            int len = _XDW_GetDocumentAttributeByOrderW(documentHandle2, order, atrbuteName, ref atyp, IntPtr.Zero, 0, ref actualByte, 0, IntPtr.Zero);
            if (len < 0) return len;

            using (ConvAlloc data = new ConvAlloc(len, ConvAlloc.OPTION_INTEGER.Length))
            {
                //Get output data.
                len = _XDW_GetDocumentAttributeByOrderW(documentHandle2, order, atrbuteName, ref atyp, data.Pointer, len, ref actualByte, 0, IntPtr.Zero);
                if (len < 0) return len;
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
                        // The value is decoded as UTF-16 to match the W entry point.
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
        /// Sets document custom attribute. This function cannot set document property.
        /// </summary>
        /// <param name="documentHandle">Document handle that identifies to the document</param>
        /// <param name="attributeName">attribute name</param>
        /// <param name="attributeType">attribute type</param>
        /// <param name="attributeValue">attribute value</param>
        /// <returns></returns>
        public static int XDW_SetDocumentAttribute(XDW_DOCUMENT_HANDLE documentHandle, string attributeName, XDW_ATYPE attributeType, string attributeValue)
        {
            _XDW_DOCUMENT_HANDLE documentHandle2 = conv(documentHandle);

            using (ConvAlloc data = new ConvAlloc())
            {
                // A null value sends a null pointer, whatever the type.
                if (attributeValue != null)
                {
                    switch (attributeType)
                    {
                        case XDW_ATYPE.INT:
                        case XDW_ATYPE.DATE:
                        case XDW_ATYPE.BOOL:
                            // Int, date and bool text must parse as a 32-bit integer, or a
                            // FormatException is thrown before the native call.
                            data.convAlloc(int.Parse(attributeValue), ConvAlloc.OPTION_INTEGER.Value);
                            break;
                        case XDW_ATYPE.STRING:
                            // The string is sent as ANSI to the non-W entry point.
                            data.convAlloc(attributeValue, ConvAlloc.OPTION_STRING.Ansi);
                            break;
                        default:
                            break;
                    }
                }
                return _XDW_SetDocumentAttribute(documentHandle2, attributeName, (int)attributeType, data.Pointer, IntPtr.Zero);
            }
        }
    }
}
