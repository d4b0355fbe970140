/*
 * Wraps native calls that read information and attributes of documents held in a binder, and turns
 * numeric result codes into Japanese message text. Each attribute getter makes two native calls.
 * The first passes a null buffer and zero size, and its non-negative result becomes the size of a
 * buffer that a using block allocates and frees. The second call fills that buffer, which is then
 * decoded by the attribute type the native side reports. Any negative native result is returned
 * unchanged, and each message lookup reads one static dictionary and falls back to a shared text
 * for codes it lacks.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace BelvoRo
{
    public static partial class DocuWorksAPI
    {
        /// <summary>
        /// Converts the handle and the caller's struct to their native forms, then converts the
        /// filled struct back only when the native result is zero. On a non-zero result the
        /// caller's documentInfo is left exactly as it was passed in. The native result is returned
        /// in both cases.
        /// </summary>
        public static int XDW_GetDocumentInformationInBinder(XDW_DOCUMENT_HANDLE documentHandle, int position, ref XDW_DOCUMENT_INFO_V10 documentInfo)
        {
            var hdoc = conv(documentHandle);
            var info = conv(documentInfo);
            var res = _XDW_GetDocumentInformationInBinder(hdoc, position, ref info, IntPtr.Zero);
            if (res == 0)
            {
                documentInfo = conv(info);
            }
            return res;
        }

        public static int XDW_GetDocumentAttributeNumberInBinder(XDW_DOCUMENT_HANDLE documentHandle, int position)
        {
            // Passes the native return value straight through, so the caller must tell a count
            // apart from a negative error code.
            return _XDW_GetDocumentAttributeNumberInBinder(conv(documentHandle), position, IntPtr.Zero);
        }

        public static int XDW_GetDocumentAttributeByNameInBinder(XDW_DOCUMENT_HANDLE documentHandle, int position, string attributeName, ref XDW_ATYPE attributeType, ref string attributeValue)
        {
            var hdoc = conv(documentHandle);
            var atype = 0;
            // Sizing call: with a null buffer and zero length, a non-negative result is taken as
            // the byte count for the buffer allocated below.
            var size = _XDW_GetDocumentAttributeByNameInBinder(hdoc, position, attributeName, ref atype, IntPtr.Zero, 0, IntPtr.Zero);
            if (size < 0) return size;
            using (var buff = new ConvAlloc(size, ConvAlloc.OPTION_INTEGER.Length))
            {
                size = _XDW_GetDocumentAttributeByNameInBinder(hdoc, position, attributeName, ref atype, buff.Pointer, size, IntPtr.Zero);
                // The first call's size can differ from the second's, so this result is checked
                // again. The later type switch compares this second size, not the first one.
                if (size < 0) return size;
                // The type is assigned only after both calls succeed, so on an error the caller's
                // attributeType and attributeValue are left untouched.
                attributeType = (XDW_ATYPE)atype;
                switch (attributeType)
                {
                    case XDW_ATYPE.INT:
                    case XDW_ATYPE.DATE:
                    case XDW_ATYPE.BOOL:
                        // Numeric, date and boolean values are read as one 32-bit integer only
                        // when exactly four bytes came back. For example, size 4 holding 7 gives
                        // "7", while size 8 gives "".
                        attributeValue = (size == sizeof(int)) ? Marshal.ReadInt32(buff.Pointer).ToString() : "";
                        break;
                    case XDW_ATYPE.STRING:
                        // The ANSI entry point returns bytes in the system code page, so the
                        // buffer is read as a null-terminated ANSI string.
                        attributeValue = Marshal.PtrToStringAnsi(buff.Pointer);
                        break;
                    default:
                        // Types with no case here yield an empty string, but the method still
                        // returns 0 (success).
                        attributeValue = "";
                        break;
                }
                // Returns 0 rather than the byte count, so a successful call never reports the
                // size to the caller.
                return 0;
            }
        }

        /// <summary>
        /// Wide-character form of the name-based getter. It calls the W entry point, which also
        /// takes a text-type argument by reference and a zero value, and reads strings as UTF-16.
        /// </summary>
        public static int XDW_GetDocumentAttributeByNameInBinderW(XDW_DOCUMENT_HANDLE documentHandle, int position, string attributeName, ref XDW_ATYPE attributeType, ref string attributeValue)
        {
            var hdoc = conv(documentHandle);
            var atype = 0;
            var textType = 0;
            var size = _XDW_GetDocumentAttributeByNameInBinderW(hdoc, position, attributeName, ref atype, IntPtr.Zero, 0, ref textType, 0, IntPtr.Zero);
            if (size < 0) return size;
            using (var buff = new ConvAlloc(size, ConvAlloc.OPTION_INTEGER.Length))
            {
                size = _XDW_GetDocumentAttributeByNameInBinderW(hdoc, position, attributeName, ref atype, buff.Pointer, size, ref textType, 0, IntPtr.Zero);
                if (size < 0) return size;
                attributeType = (XDW_ATYPE)atype;
                switch(attributeType)
                {
                    case XDW_ATYPE.INT:
                    case XDW_ATYPE.DATE:
                    case XDW_ATYPE.BOOL:
                        attributeValue = (size == sizeof(int)) ? Marshal.ReadInt32(buff.Pointer).ToString() : "";
                        break;
                    case XDW_ATYPE.STRING:
                        // Strings from the W entry point are decoded as null-terminated UTF-16
                        // rather than ANSI.
                        attributeValue = Marshal.PtrToStringUni(buff.Pointer);
                        break;
                    default:
                        attributeValue = "";
                        break;
                }
                return 0;
            }
        }

        /// <summary>
        /// Overload that takes a predefined property instead of a free-form name. convPROP turns it
        /// into the name string passed to both native calls. It returns no attribute type, so the
        /// caller cannot tell an empty string value apart from an unsupported type.
        /// </summary>
        public static int XDW_GetDocumentAttributeByNameInBinder(XDW_DOCUMENT_HANDLE documentHandle, int position, XDW_PROP attributeName, ref string attributeValue)
        {
            var hdoc = conv(documentHandle);
            var name = convPROP(attributeName);
            var atype = 0;
            var size = _XDW_GetDocumentAttributeByNameInBinder(hdoc, position, name, ref atype, IntPtr.Zero, 0, IntPtr.Zero);
            if (size < 0) return size;
            using (var buff = new ConvAlloc(size, ConvAlloc.OPTION_INTEGER.Length))
            {
                size = _XDW_GetDocumentAttributeByNameInBinder(hdoc, position, name, ref atype, buff.Pointer, size, IntPtr.Zero);
                if (size < 0) return size;
                // The type is used only to pick a decoding and is not passed back, unlike the
                // overload that takes a name string.
                switch ((XDW_ATYPE)atype)
                {
                    case XDW_ATYPE.INT:
                    case XDW_ATYPE.DATE:
                    case XDW_ATYPE.BOOL:
                        attributeValue = (size == sizeof(int)) ? Marshal.ReadInt32(buff.Pointer).ToString() : "";
                        break;
                    case XDW_ATYPE.STRING:
                        attributeValue = Marshal.PtrToStringAnsi(buff.Pointer);
                        break;
                    default:
                        attributeValue = "";
                        break;
                }
                return 0;
            }
        }

        /// <summary>
        /// Wide-character counterpart of the property overload: the same two-call sizing, with
        /// strings decoded as UTF-16.
        /// </summary>
        public static int XDW_GetDocumentAttributeByNameInBinderW(XDW_DOCUMENT_HANDLE documentHandle, int position, XDW_PROP attributeName, ref string attributeValue)
        {
            var hdoc = conv(documentHandle);
            var name = convPROP(attributeName);
            var atype = 0;
            var textType = 0;
            var size = _XDW_GetDocumentAttributeByNameInBinderW(hdoc, position, name, ref atype, IntPtr.Zero, 0, ref textType, 0, IntPtr.Zero);
            if (size < 0) return size;
            using (var buff = new ConvAlloc(size, ConvAlloc.OPTION_INTEGER.Length))
            {
                size = _XDW_GetDocumentAttributeByNameInBinderW(hdoc, position, name, ref atype, buff.Pointer, size, ref textType, 0, IntPtr.Zero);
                if (size < 0) return size;
                switch ((XDW_ATYPE)atype)
                {
                    case XDW_ATYPE.INT:
                    case XDW_ATYPE.DATE:
                    case XDW_ATYPE.BOOL:
                        attributeValue = (size == sizeof(int)) ? Marshal.ReadInt32(buff.Pointer).ToString() : "";
                        break;
                    case XDW_ATYPE.STRING:
                        attributeValue = Marshal.PtrToStringUni(buff.Pointer);
                        break;
                    default:
                        attributeValue = "";
                        break;
                }
                return 0;
            }
        }

        /// <summary>
        /// Looks up an attribute by its index in the document's attribute list. It fills in the
        /// attribute's name, type and value, which lets a caller list every attribute using the
        /// count from XDW_GetDocumentAttributeNumberInBinder.
        /// </summary>
        public static int XDW_GetDocumentAttributeByOrderInBinder(XDW_DOCUMENT_HANDLE documentHandle, int position, int order, ref string attributeName, ref XDW_ATYPE attributeType, ref string attributeValue)
        {
            var hdoc = conv(documentHandle);
            var name = new StringBuilder();
            var atype = 0;
            name.Capacity = 0x100; // Mono marshals a builder back whole only when it is one chunk
            // Setting Length as well as Capacity gives the builder 256 characters of real content
            // for the native side to write the name into. Both native calls reuse this same
            // builder.
            name.Length = 0x100;
            var size = _XDW_GetDocumentAttributeByOrderInBinder(hdoc, position, order, name, ref atype, IntPtr.Zero, 0, IntPtr.Zero);
            if (size < 0) return size;
            using (var buff = new ConvAlloc(size, ConvAlloc.OPTION_INTEGER.Length))
            {
                size = _XDW_GetDocumentAttributeByOrderInBinder(hdoc, position, order, name, ref atype, buff.Pointer, size, IntPtr.Zero);
                if (size < 0) return size;
                // The name is read only after the second call succeeds, so on an error
                // attributeName keeps the caller's value.
                attributeName = name.ToString();
                attributeType = (XDW_ATYPE)atype;
                switch (attributeType)
                {
                    case XDW_ATYPE.INT:
                    case XDW_ATYPE.DATE:
                    case XDW_ATYPE.BOOL:
                        attributeValue = (size == sizeof(int)) ? Marshal.ReadInt32(buff.Pointer).ToString() : "";
                        break;
                    case XDW_ATYPE.STRING:
                        attributeValue = Marshal.PtrToStringAnsi(buff.Pointer);
                        break;
                    default:
                        attributeValue = "";
                        break;
                }
                return 0;
            }
        }

        /// <summary>
        /// Wide-character form of the index-based getter. The name comes back through the same
        /// 256-character builder, and the value is decoded as UTF-16 when it is a string.
        /// </summary>
        public static int XDW_GetDocumentAttributeByOrderInBinderW(XDW_DOCUMENT_HANDLE documentHandle, int position, int order, ref string attributeName, ref XDW_ATYPE attributeType, ref string attributeValue)
        {
            var hdoc = conv(documentHandle);
            var name = new StringBuilder();
            var atype = 0;
            var textType = 0;
            name.Capacity = 0x100; // Mono marshals a builder back whole only when it is one chunk
            name.Length = 0x100;
            var size = _XDW_GetDocumentAttributeByOrderInBinderW(hdoc, position, order, name, ref atype, IntPtr.Zero, 0, ref textType, 0, IntPtr.Zero);
            if (size < 0) return size;
            using (var buff = new ConvAlloc(size, ConvAlloc.OPTION_INTEGER.Length))
            {
                size = _XDW_GetDocumentAttributeByOrderInBinderW(hdoc, position, order, name, ref atype, buff.Pointer, size, ref textType, 0, IntPtr.Zero);
                if (size < 0) return size;
                // The name is copied only after both calls succeed, as in the ANSI form.
                attributeName = name.ToString();
                attributeType = (XDW_ATYPE)atype;
                switch (attributeType)
                {
                    case XDW_ATYPE.INT:
                    case XDW_ATYPE.DATE:
                    case XDW_ATYPE.BOOL:
                        attributeValue = (size == sizeof(int)) ? Marshal.ReadInt32(buff.Pointer).ToString() : "";
                        break;
                    case XDW_ATYPE.STRING:
                        attributeValue = Marshal.PtrToStringUni(buff.Pointer);
                        break;
                    default:
                        attributeValue = "";
                        break;
                }
                return 0;
            }
        }

        /// <summary>
        /// The OK code is answered before the dictionary is read, so success gets a fixed message
        /// even if the table has no entry for it. Any other code missing from _XDW_ERROR_MESSAGE
        /// gets the shared fallback text.
        /// </summary>
        public static string errorMessage(XDW_ERROR errorNo)
        {
            if (errorNo == XDW_ERROR.OK) return "処理は正常に終了しました。";
            if (_XDW_ERROR_MESSAGE.ContainsKey(errorNo))
            {
                return _XDW_ERROR_MESSAGE[errorNo];
            }
            return "未定義のエラーが発生しました。";
        }

        public static string errorMessage(int errorNo)
        {
            // The cast does no range check, so any integer is accepted and unknown values reach
            // the fallback text.
            return errorMessage((XDW_ERROR)errorNo);
        }

        /// <summary>
        /// Unlike errorMessage, this has no separate success case, so every code, zero included, is
        /// answered from the dictionary or the fallback.
        /// </summary>
        public static string securityPkiErrorMessage(XDW_SECURITY_PKI_ERROR errorNo)
        {
            if (_XDW_SECURITY_PKI_ERROR_MESSAGE.ContainsKey(errorNo))
            {
                return _XDW_SECURITY_PKI_ERROR_MESSAGE[errorNo];
            }
            return "未定義のエラーが発生しました。";
        }

        public static string securityPkiErrorMessage(int errorNo)
        {
            // Casts the raw integer without validation, so values outside the enum reach the
            // fallback text.
            return securityPkiErrorMessage((XDW_SECURITY_PKI_ERROR)errorNo);
        }

        /// <summary>
        /// Same dictionary lookup with fallback, for signature stamp error codes.
        /// </summary>
        public static string signatureStampErrorMessage(XDW_SIGNATURE_STAMP_ERROR errorNo)
        {
            if (_XDW_SIGNATURE_STAMP_ERROR_MESSAGE.ContainsKey(errorNo))
            {
                return _XDW_SIGNATURE_STAMP_ERROR_MESSAGE[errorNo];
            }
            return "未定義のエラーが発生しました。";
        }

        public static string signatureStampErrorMessage(int errorNo)
        {
            // Integer overload that casts and delegates, with the same fallback for unknown
            // values.
            return signatureStampErrorMessage((XDW_SIGNATURE_STAMP_ERROR)errorNo);
        }

        /// <summary>
        /// Looks up stamp status codes in their own table, and unknown codes also get the shared
        /// fallback text.
        /// </summary>
        public static string signatureStampStampMessage(XDW_SIGNATURE_STAMP_STAMP errorNo)
        {
            if (_XDW_SIGNATURE_STAMP_STAMP_MESSAGE.ContainsKey(errorNo))
            {
                return _XDW_SIGNATURE_STAMP_STAMP_MESSAGE[errorNo];
            }
            return "未定義のエラーが発生しました。";
        }

        public static string signatureStampStampMessage(int errorNo)
        {
            return signatureStampStampMessage((XDW_SIGNATURE_STAMP_STAMP)errorNo);
        }

        /// <summary>
        /// Looks up signature stamp document status codes, with the same fallback for codes not in
        /// the table.
        /// </summary>
        public static string signatureStampDocumentMessage(XDW_SIGNATURE_STAMP_DOC errorNo)
        {
            if (_XDW_SIGNATURE_STAMP_DOC_MESSAGE.ContainsKey(errorNo))
            {
                return _XDW_SIGNATURE_STAMP_DOC_MESSAGE[errorNo];
            }
            return "未定義のエラーが発生しました。";
        }

        public static string signatureStampDocumentMessage(int errorNo)
        {
            return signatureStampDocumentMessage((XDW_SIGNATURE_STAMP_DOC)errorNo);
        }

        /// <summary>
        /// Looks up PKI signature type codes, which share the error fallback text when missing.
        /// </summary>
        public static string signaturePkiTypeMessage(XDW_SIGNATURE_PKI_TYPE errorNo)
        {
            if (_XDW_SIGNATURE_PKI_TYPE_MESSAGE.ContainsKey(errorNo))
            {
                return _XDW_SIGNATURE_PKI_TYPE_MESSAGE[errorNo];
            }
            return "未定義のエラーが発生しました。";
        }

        public static string signaturePkiTypeMessage(int errorNo)
        {
            return signaturePkiTypeMessage((XDW_SIGNATURE_PKI_TYPE)errorNo);
        }

        /// <summary>
        /// Looks up PKI signature error codes in their own table, separate from the security PKI
        /// table used by securityPkiErrorMessage.
        /// </summary>
        public static string signaturePkiErrorMessage(XDW_SIGNATURE_PKI_ERROR errorNo)
        {
            if (_XDW_SIGNATURE_PKI_ERROR_MESSAGE.ContainsKey(errorNo))
            {
                return _XDW_SIGNATURE_PKI_ERROR_MESSAGE[errorNo];
            }
            return "未定義のエラーが発生しました。";
        }

        public static string signaturePkiErrorMessage(int errorNo)
        {
            return signaturePkiErrorMessage((XDW_SIGNATURE_PKI_ERROR)errorNo);
        }

        /// <summary>
        /// Looks up PKI certificate status codes, with the shared fallback for unknown values.
        /// </summary>
        public static string signaturePkiCertMessage(XDW_SIGNATURE_PKI_CERT errorNo)
        {
            if (_XDW_SIGNATURE_PKI_CERT_MESSAGE.ContainsKey(errorNo))
            {
                return _XDW_SIGNATURE_PKI_CERT_MESSAGE[errorNo];
            }
            return "未定義のエラーが発生しました。";
        }

        public static string signaturePkiCertMessage(int errorNo)
        {
            return signaturePkiCertMessage((XDW_SIGNATURE_PKI_CERT)errorNo);
        }

        /// <summary>
        /// Looks up PKI signature document status codes, with the shared fallback for unknown
        /// values.
        /// </summary>
        public static string signaturePkiDocumentMessage(XDW_SIGNATURE_PKI_DOC errorNo)
        {
            if (_XDW_SIGNATURE_PKI_DOC_MESSAGE.ContainsKey(errorNo))
            {
                return _XDW_SIGNATURE_PKI_DOC_MESSAGE[errorNo];
            }
            return "未定義のエラーが発生しました。";
        }

        public static string signaturePkiDocumentMessage(int errorNo)
        {
            // Casts and delegates like the other integer overloads, so every code path ends in a
            // dictionary hit or the fallback text.
            return signaturePkiDocumentMessage((XDW_SIGNATURE_PKI_DOC)errorNo);
        }
    }
}
