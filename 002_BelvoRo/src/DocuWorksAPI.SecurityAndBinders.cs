using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace BelvoRo
{
    public static partial class DocuWorksAPI
    {
        #region wrapper API

        /// <summary>
        /// The native library returns HRESULT-style codes as 32-bit ints. This high-bit value is
        /// above Int32.MaxValue, so it needs an unchecked cast to become the negative int that the
        /// calls below compare against. Without `unchecked` the constant would not compile.
        /// </summary>
        private const int SIGNATURE_MODULE_ERROR = unchecked((int)0x800E0010);

        /// <summary>
        /// [Overview]
        ///   Return the number of rectangle of the search hit position.
        /// [Argument]
        ///   foundHandle  : The handle of search result.
        /// [Return Value]
        ///   Under 0 (negative values) : Error code
        ///   0 (zero)                  : Currently, since all search patterns are
        ///                               character string search, the return value is 0.
        ///                               In next version, 0 (zero) will be returned in
        ///                               other than character string search.
        ///   1 (one) or more           : The number of rectangle of the search hit position.
        /// [Remarks]
        ///   This API opens DocuWorks document instance file in work directory and
        ///   check whether the document and target page image can be read.
        /// </summary>
        public static int
        XDW_GetNumberOfRectsInFoundObject(XDW_FOUND_HANDLE foundHandle)
        {
            // The trailing IntPtr.Zero fills the native reserved parameter. The native return
            // value is passed through unchanged: negative is an error, zero or more is a rectangle
            // count.
            return _XDW_GetNumberOfRectsInFoundObject(conv(foundHandle), IntPtr.Zero);
        }

        /// <summary>
        /// [Overview]
        ///   Return rectangle information of each search hit position.
        /// [Arguments]
        ///   foundHandle  : The handle of search result.
        ///   rectNo       : The order of the specified rectangle.
        ///   rect         : The rectangle information.
        ///   status       : Search hit status.
        /// [Return Value]
        ///   0                       : Success
        ///   XDW_E_INVALID_ARGUMENT  : Invalid argument
        ///   XDW_E_FILE_OPEN         : Can not open the file
        ///   XDW_E_INVALID_HANDLE    : Invalid found handle
        /// </summary>
        public static int
        XDW_GetRectInFoundObject(
            XDW_FOUND_HANDLE        foundHandle,
            Int32                  rectNo,
            ref XDW_RECT        rect,
            ref XDW_FOUND_RECT_STATUS   status
        )
        {
            // Both outputs are converted into native copies before the call. The caller's `rect`
            // and `status` stay exactly as passed in unless the call succeeds.
            _XDW_FOUND_HANDLE  _foundHandle = conv(foundHandle);
            _XDW_RECT  _rect = conv(rect);
            Int32 _status = (Int32)status;
            // The status enum travels as a plain Int32 by reference, so a native value with no
            // named enum member still comes back as a cast enum value.
            int ret = _XDW_GetRectInFoundObject(_foundHandle, rectNo, ref _rect, ref _status, IntPtr.Zero);
            // Only a SUCCESS return copies results back. On any error, `rect` and `status` keep
            // the values the caller supplied.
            if (ret == (int)XDW_ERROR_CODE.SUCCESS)
            {
                rect = conv(_rect);
                status = (XDW_FOUND_RECT_STATUS)_status;
            }
            return ret;
        }

        /// <summary>
        /// [Overview]
        ///   Close the handle which was opened with the search.
        /// [Argument]
        ///   foundHandle  : The handle of search result.
        /// [Return Value]
        ///   XDW_CLOSED  : Already closed
        ///   0           : Success
        /// </summary>
        public static int
        XDW_CloseFoundHandle(XDW_FOUND_HANDLE foundHandle)
        {
            // Closing an already closed handle is reported through the return code, so calling
            // this twice does not throw.
            return _XDW_CloseFoundHandle(conv(foundHandle));
        }

        /// <summary>
        /// [Overview]
        ///   Get the attribute value specified from page form.
        /// [Arguments]
        ///   documentHandle    : The handle of document.
        ///   pageFormType      : Page form type.
        ///   attributeName     : Attribute name of page form.
        ///   attributeValue    : Attribute value.
        /// [Return Value]
        ///   0                     : Success
        ///   XDW_E_INVALID_ARGUMENT: Invalid argument
        ///   XDW_E_INVALID_HANDLE  : Invalid document handle
        ///   XDW_E_MEMORY_TO_SMALL : Buffer size must be at least XDW_E_MEMORY_TO_SMALL
        /// </summary>
        public static int
        XDW_GetPageFormAttribute(
            XDW_DOCUMENT_HANDLE  documentHandle,
            XDW_PAGE_FORM        pageFormType,
            XDW_ATN              attributeName,
            ref string           attributeValue
        )
        {
            // Gets a page-form attribute with two native calls. The first, with a null buffer and
            // size 0, returns the byte count needed. The second fills a buffer of exactly that
            // size.
            _XDW_DOCUMENT_HANDLE _documentHandle = conv(documentHandle);
            string _attributeName = convATN(attributeName);
            // The attribute type is looked up from the managed attribute name, not read from the
            // document. It decides how the returned bytes are read.
            XDW_ATYPE attributeType = getAttributeType(attributeName);

            // A non-negative result here is a buffer size in bytes, not a success code. For
            // example, 4 for an integer attribute.
            int ret = _XDW_GetPageFormAttribute(_documentHandle, (int)pageFormType, _attributeName,
                                  IntPtr.Zero, 0, IntPtr.Zero);

            // A negative value means the native call failed. It is returned as is, and
            // `attributeValue` is left untouched.
            if (ret < 0)
            {
                return ret;
            }

            // The buffer is sized from the first call's result and freed when the using block
            // ends. The pointer must not be used after this block.
            using (ConvAlloc attributeValuePtr = new ConvAlloc(ret, ConvAlloc.OPTION_INTEGER.Length))
            {
                // The second call gets the same handle, form and name plus the buffer and its
                // size. The attribute is read again here, so a size change between the two calls
                // would show up as a new result.
                ret = _XDW_GetPageFormAttribute(_documentHandle, (int)pageFormType, _attributeName,
                                                  attributeValuePtr.Pointer, ret, IntPtr.Zero);
                // Errors from the second call also leave `attributeValue` unchanged.
                if (ret < 0)
                {
                    return ret;
                }

                // Type 0 is read as an integer. Compared through its int value, it matches
                // whatever enum member has value 0.
                if ((int)attributeType == 0)
                {
                    // The buffer is read as an Int32 only when the native size equals the size of
                    // int, which is 4 bytes. Any other size gives an empty string rather than
                    // reading past the data.
                    attributeValue = ( ret == Marshal.SizeOf( typeof( int ) ) ) ? Marshal.ReadInt32(attributeValuePtr.Pointer).ToString() : "";
                }
                else if (attributeType == XDW_ATYPE.STRING)
                {
                    // A string attribute is read as a null-terminated ANSI string from the start
                    // of the buffer.
                    attributeValue = Marshal.PtrToStringAnsi(attributeValuePtr.Pointer);
                }
                else
                {
                    // Any other attribute type gives an empty string, so the caller cannot tell it
                    // from an empty string value.
                    attributeValue = "";
                }

                // On success the method returns SUCCESS, not the byte count from the native call.
                // Callers never see the size.
                return (int)XDW_ERROR_CODE.SUCCESS;
            }
        }

        /// <summary>
        /// [Overview]
        ///   Set the attribute value in page form.
        /// [Arguments]
        ///   documentHandle    : The handle of document.
        ///   pageFormType      : Page form type.
        ///   attributeName     : Attribute name.
        ///   attributeValue    : Attribute value.
        /// [Return Value]
        ///   0                       : Success
        ///   XDW_E_INVALID_ARGUMENT  : Invalid argument
        ///   XDW_E_INVALID_HANDLE    : Invalid document handle
        ///   XDW_E_INVALID_CODE      : Invalid code of tag
        /// </summary>
        public static int
        XDW_SetPageFormAttribute(
            XDW_DOCUMENT_HANDLE  documentHandle,
            XDW_PAGE_FORM        pageFormType,
            XDW_ATN              attributeName,
            string               attributeValue
        )
        {
            // Sets a page-form attribute. The value is always supplied as a string and converted
            // according to the attribute's type.
            _XDW_DOCUMENT_HANDLE _documentHandle = conv(documentHandle);
            string _attributeName = convATN(attributeName);
            XDW_ATYPE attributeType = getAttributeType(attributeName);

            // The empty ConvAlloc owns whatever native memory `convAlloc` allocates below, and
            // releases it when the using block ends, after the native call returns.
            using (ConvAlloc attributeValuePtr = new ConvAlloc())
            {
                if ((int)attributeType == 0)
                {
                    // For integer attributes the string must parse as an Int32. A null, empty or
                    // non-numeric value, or one outside -2147483648 to 2147483647, throws before
                    // any native call.
                    attributeValuePtr.convAlloc(Int32.Parse(attributeValue), ConvAlloc.OPTION_INTEGER.Value);
                }
                else
                {
                    // Every non-integer type is marshalled as an ANSI string. Characters that the
                    // current code page cannot represent do not survive the conversion.
                    attributeValuePtr.convAlloc(attributeValue, ConvAlloc.OPTION_STRING.Ansi);
                }

                // The attribute type is passed as an Int32 next to the raw pointer. The trailing 0
                // and IntPtr.Zero are passed as fixed values.
                return _XDW_SetPageFormAttribute(_documentHandle, (int)pageFormType, _attributeName,
                                                (Int32)attributeType, attributeValuePtr.Pointer, 0, IntPtr.Zero);
            }
        }

        /// <summary>
        /// [Overview]
        ///   Update the page form.
        /// [Arguments]
        ///   documentHandle   : The handle of document.
        ///   otherPageForm    : Page form except before and backside feed forms.
        /// [Return Value]
        ///   0                         : Success
        ///   XDW_E_INVALID_ARGUMENT    : Invalid argument
        ///   XDW_E_INVALID_HANDLE      : Invalid document handle
        ///   XDW_E_CANT_UPDATE_PAGEFORM: Can not update page form
        /// </summary>
        public static int
        XDW_UpdatePageForm(
            XDW_DOCUMENT_HANDLE  documentHandle,
            XDW_OTHER_PAGE_FORM  otherPageForm
        )
        {
            // The page-form selector is cast to Int32 for the native call. The native return code
            // is passed through unchanged.
            return _XDW_UpdatePageForm(conv(documentHandle), (Int32)otherPageForm, IntPtr.Zero);
        }

        /// <summary>
        /// [Overview]
        ///   Remove the page form.
        /// [Arguments]
        ///   documentHandle   : The handle of document.
        ///   otherPageForm    : Page form except before and backside feed forms.
        /// [Return Value]
        ///   0                         : Success
        ///   XDW_E_INVALID_ARGUMENT    : Invalid argument
        ///   XDW_E_INVALID_HANDLE      : Invalid document handle
        ///   XDW_E_CANT_UPDATE_PAGEFORM: Can not remove page form
        /// </summary>
        public static int
        XDW_RemovePageForm(
            XDW_DOCUMENT_HANDLE  documentHandle,
            XDW_OTHER_PAGE_FORM  otherPageForm
        )
        {
            // Same argument shape as XDW_UpdatePageForm. The native return code is passed through
            // unchanged.
            return _XDW_RemovePageForm(conv(documentHandle), (Int32)otherPageForm, IntPtr.Zero);
        }

        /// <summary>
        /// [Overview]
        ///   Create SFX document.
        /// [Arguments]
        ///   documentInputFileName     : The file name of input document.
        ///   sfxDocumentOutputFileName : The file name of output SFX document.
        /// [Return Value]
        ///   0                           : Success
        ///   XDW_E_INVALID_ARGUMENT      : Invalid argument
        ///   XDW_E_FILE_OPEN             : Can not open the file
        ///   XDW_E_NOT_ENOUGH_SPACE      : Not enough a disk space
        ///   XDW_E_APP_CANT_USE          : Can not use DocuWorks Viewer Light
        ///   XDW_E_INVALID_DOCUMENT_TYPE : Invalid document
        /// </summary>
        public static int
        XDW_CreateSfxDocument(string documentInputFileName, string sfxDocumentOutputFileName)
        {
            // Both file names are marshalled by the ANSI entry point. Names that the current code
            // page cannot encode are covered by the W variant.
            return _XDW_CreateSfxDocument(documentInputFileName, sfxDocumentOutputFileName, IntPtr.Zero);
        }

        /// <summary>
        /// [Overview]
        ///   Create SFX document.
        /// [Arguments]
        ///   documentInputFileName     : The file name of input document.
        ///   sfxDocumentOutputFileName : The file name of output SFX document.
        /// [Return Value]
        ///   0                           : Success
        ///   XDW_E_INVALID_ARGUMENT      : Invalid argument
        ///   XDW_E_FILE_OPEN             : Can not open the file
        ///   XDW_E_NOT_ENOUGH_SPACE      : Not enough a disk space
        ///   XDW_E_APP_CANT_USE          : Can not use DocuWorks Viewer Light
        ///   XDW_E_INVALID_DOCUMENT_TYPE : Invalid document
        ///   XDW_E_INVALID_CHAR_FILENAME : Contains Unicode character
        /// </summary>
        public static int
        XDW_CreateSfxDocumentW(string documentInputFileName, string sfxDocumentOutputFileName)
        {
            // W variant: both paths are passed to the wide-character entry point.
            return _XDW_CreateSfxDocumentW(documentInputFileName, sfxDocumentOutputFileName, IntPtr.Zero);
        }

        /// <summary>
        /// [Overview]
        ///   Extract document from SFX document.
        /// [Arguments]
        ///   sfxDocumentInputFileName : The file name of input SFX document.
        ///   documentOutputFileName   : The file name of output document.
        /// [Return Value]
        ///   0                       : Success
        ///   XDW_E_INVALID_ARGUMENT  : Invalid argument
        ///   XDW_E_FILE_OPEN         : Can not open the file
        ///   XDW_E_NOT_ENOUGH_SPACE  : Not enough a disk space
        /// </summary>
        public static int
        XDW_ExtractFromSfxDocument(string sfxDocumentInputFileName, string documentOutputFileName)
        {
            // ANSI entry point. The output file name is handed to the native library as given,
            // without resolving it to a full path.
            return _XDW_ExtractFromSfxDocument(sfxDocumentInputFileName, documentOutputFileName, IntPtr.Zero);
        }

        /// <summary>
        /// [Overview]
        ///   Extract document from SFX document.
        /// [Arguments]
        ///   sfxDocumentInputFileName : The file name of input SFX document.
        ///   documentOutputFileName   : The file name of output document.
        /// [Return Value]
        ///   0                       : Success
        ///   XDW_E_INVALID_ARGUMENT  : Invalid argument
        ///   XDW_E_FILE_OPEN         : Can not open the file
        ///   XDW_E_NOT_ENOUGH_SPACE  : Not enough a disk space
        ///   XDW_E_INVALID_CHAR_FILENAME : Contains Unicode character
        /// </summary>
        public static int
        XDW_ExtractFromSfxDocumentW(string sfxDocumentInputFileName, string documentOutputFileName)
        {
            // W variant of the SFX extraction.
            return _XDW_ExtractFromSfxDocumentW(sfxDocumentInputFileName, documentOutputFileName, IntPtr.Zero);
        }

        /// <summary>
        /// [Overview]
        ///   Get the document protection information.
        /// [Arguments]
        ///   documentInputFileName : The file name of document.
        ///   protectionInfo        : The document protection information.
        /// [Return Value]
        ///   0                               : Success
        ///   XDW_E_INVALID_ARGUMENT          : Invalid argument
        ///   XDW_E_FILE_OPEN                 : Can not open the file
        ///   XDW_E_INVALID_FORMAT            : Invalid file format
        ///   XDW_E_INVALID_DOCUMENT          : Document has been corrupted
        ///   XDW_E_INVALID_SIGNATURE         : Invalid signature
        ///   XDW_E_UNSUPPORTED_SECURITY      : Unsupported module or security method
        ///   XDW_E_EMBEDDED_NEWER_VERSION    : Can not open  , because created by new version
        /// </summary>
        public static int
        XDW_GetProtectionInformation(
            string                   documentInputFileName,
            ref XDW_PROTECTION_INFO  protectionInfo
        )
        {
            // Reads protection information. The managed object is converted to its native layout
            // and passed by reference so the native side can fill it in.
            _XDW_PROTECTION_INFO _protectionInfo = conv(protectionInfo);
            // The converted result is copied back whatever the return code is, so on failure the
            // caller may receive fields left as they were or partly written.
            int ret =  _XDW_GetProtectionInformation(
                            documentInputFileName, ref _protectionInfo, IntPtr.Zero);
            // A caller passing null gets null back. The native result is then discarded rather
            // than creating a new object.
            if (protectionInfo != null)
            {
                protectionInfo = conv(_protectionInfo);
            }
            return ret;
        }

        /// <summary>
        /// [Overview]
        ///   Get the document protection information.
        /// [Arguments]
        ///   documentInputFileName : The file name of document.
        ///   protectionInfo        : The document protection information.
        /// [Return Value]
        ///   0                               : Success
        ///   XDW_E_INVALID_ARGUMENT          : Invalid argument
        ///   XDW_E_FILE_OPEN                 : Can not open the file
        ///   XDW_E_INVALID_FORMAT            : Invalid file format
        ///   XDW_E_INVALID_DOCUMENT          : Document has been corrupted
        ///   XDW_E_INVALID_SIGNATURE         : Invalid signature
        ///   XDW_E_UNSUPPORTED_SECURITY      : Unsupported module or security method
        ///   XDW_E_EMBEDDED_NEWER_VERSION    : Can not open  , because created by new version
        ///   XDW_E_INVALID_CHAR_FILENAME     : Contains Unicode character
        /// </summary>
        public static int
        XDW_GetProtectionInformationW(
            string                   documentInputFileName,
            ref XDW_PROTECTION_INFO  protectionInfo
        )
        {
            // W variant with the same copy-back rules: results are copied whatever the return
            // code, and never into a null reference.
            _XDW_PROTECTION_INFO _protectionInfo = conv(protectionInfo);
            int ret =  _XDW_GetProtectionInformationW(
                            documentInputFileName, ref _protectionInfo, IntPtr.Zero);
            // As in the ANSI variant, a null `protectionInfo` is never replaced.
            if (protectionInfo != null)
            {
                protectionInfo = conv(_protectionInfo);
            }
            return ret;
        }

        /// <summary>
        /// [Overview]
        ///   Protect the document with password-based method.
        /// [Arguments]
        ///   documentInputFileName   : The file name of input document.
        ///   documentOutputFileName  : The file name of output document.
        ///   protectType             : Protect type of document.
        ///   moduleOption            : Protect information of XDW_SECURITY_OPTION_PSWD for password-based method.
        ///   protectOption           : Protect information of other protect options.
        /// [Return Value]
        ///   TRUE  : Success
        ///   FALSE : Error
        /// </summary>
        public static int
        XDW_ProtectDocument(
            string                       documentInputFileName,
            string                       documentOutputFileName,
            XDW_PROTECT                  protectType,
            XDW_SECURITY_OPTION_PSWD     moduleOption,
            XDW_PROTECT_OPTION           protectOption
        )
        {
            // The password overload passes `protectType` into the ConvAlloc constructor as well as
            // to the native call, so the native layout of the password option can depend on the
            // protect type. The PKI overload does not do this.
            using (var moduleOptionPtr = new ConvAlloc(moduleOption, protectType))
            using (var protectOptionPtr = new ConvAlloc(protectOption))
            {
                // The protect type goes to the native function as a plain int next to the two
                // option pointers.
                return _XDW_ProtectDocument(documentInputFileName, documentOutputFileName, (int)protectType, moduleOptionPtr.Pointer, protectOptionPtr.Pointer);
            }
        }

        /// <summary>
        /// [Overview]
        ///   Protect the document with password-based method.
        /// [Arguments]
        ///   documentInputFileName   : The file name of input document.
        ///   documentOutputFileName  : The file name of output document.
        ///   protectType             : Protect type of document.
        ///   moduleOption            : Protect information of XDW_SECURITY_OPTION_PSWD for password-based method.
        ///   protectOption           : Protect information of other protect options.
        /// [Return Value]
        ///   TRUE  : Success
        ///   FALSE : Error
        /// </summary>
        public static int
        XDW_ProtectDocumentW(
            string                       documentInputFileName,
            string                       documentOutputFileName,
            XDW_PROTECT                  protectType,
            XDW_SECURITY_OPTION_PSWD     moduleOption,
            XDW_PROTECT_OPTION           protectOption
        )
        {
            // W variant of the password-based protection, with the same allocation and lifetime
            // rules.
            using (var moduleOptionPtr = new ConvAlloc(moduleOption, protectType))
            using (var protectOptionPtr = new ConvAlloc(protectOption))
            {
                return _XDW_ProtectDocumentW(documentInputFileName, documentOutputFileName, (int)protectType, moduleOptionPtr.Pointer, protectOptionPtr.Pointer);
            }
        }

        /// <summary>
        /// [Overview]
        ///   Protect the document with PKI-based method.
        /// [Arguments]
        ///   documentInputFileName   : The file name of input document.
        ///   documentOutputFileName  : The file name of output document.
        ///   protectType             : Protect type of document.
        ///   moduleOption            : Protect information of XDW_SECURITY_OPTION_PKI for PKI-based method.
        ///   protectOption           : Protect information of other protect options.
        /// [Return Value]
        ///   TRUE  : Success
        ///   FALSE : Error
        /// </summary>
        public static int
        XDW_ProtectDocument(
            string                       documentInputFileName,
            string                       documentOutputFileName,
            XDW_PROTECT                  protectType,
            XDW_SECURITY_OPTION_PKI      moduleOption,
            XDW_PROTECT_OPTION           protectOption
        )
        {
            // The PKI option is marshalled without the protect type. Only the password option's
            // layout takes it into account.
            using (var moduleOptionPtr = new ConvAlloc(moduleOption))
            using (var protectOptionPtr = new ConvAlloc(protectOption))
            {
                return _XDW_ProtectDocument(documentInputFileName, documentOutputFileName, (int)protectType, moduleOptionPtr.Pointer, protectOptionPtr.Pointer);
            }
        }

        /// <summary>
        /// [Overview]
        ///   Protect the document with PKI-based method.
        /// [Arguments]
        ///   documentInputFileName   : The file name of input document.
        ///   documentOutputFileName  : The file name of output document.
        ///   protectType             : Protect type of document.
        ///   moduleOption            : Protect information of XDW_SECURITY_OPTION_PKI for PKI-based method.
        ///   protectOption           : Protect information of other protect options.
        /// [Return Value]
        ///   TRUE  : Success
        ///   FALSE : Error
        /// </summary>
        public static int
        XDW_ProtectDocumentW(
            string                       documentInputFileName,
            string                       documentOutputFileName,
            XDW_PROTECT                  protectType,
            XDW_SECURITY_OPTION_PKI      moduleOption,
            XDW_PROTECT_OPTION           protectOption
        )
        {
            // W variant of the PKI-based protection.
            using (var moduleOptionPtr = new ConvAlloc(moduleOption))
            using (var protectOptionPtr = new ConvAlloc(protectOption))
            {
                return _XDW_ProtectDocumentW(documentInputFileName, documentOutputFileName, (int)protectType, moduleOptionPtr.Pointer, protectOptionPtr.Pointer);
            }
        }

        /// <summary>
        /// [Overview]
        ///   Release password-based security method and PKI-based security method at the same time,
        ///   without using security setting information.
        /// [Arguments]
        ///   documentInputFileName  : The file name of input document.
        ///   documentOutputFileName : The file name of output document.
        ///   releaseProtectionOption: Detail information for release protection.
        /// [Return Value]
        ///   TRUE  : Success
        ///   FALSE : Error
        /// </summary>
        public static int
        XDW_ReleaseProtectionOfDocument(
            string                          documentInputFileName,
            string                          documentOutputFileName,
            XDW_RELEASE_PROTECTION_OPTION   releaseProtectionOption
        )
        {
            // The release options are copied into native memory that lives only for the duration
            // of the call.
            using (var protectOptionPtr = new ConvAlloc(releaseProtectionOption))
            {
                return _XDW_ReleaseProtectionOfDocument(documentInputFileName, documentOutputFileName, protectOptionPtr.Pointer);
            }
        }

        /// <summary>
        /// [Overview]
        ///   Release password-based security method and PKI-based security method at the same time,
        ///   without using security setting information.
        /// [Arguments]
        ///   documentInputFileName  : The file name of input document.
        ///   documentOutputFileName : The file name of output document.
        ///   releaseProtectionOption: Detail information for release protection.
        /// [Return Value]
        ///   TRUE  : Success
        ///   FALSE : Error
        /// </summary>
        public static int
        XDW_ReleaseProtectionOfDocumentW(
            string                          documentInputFileName,
            string                          documentOutputFileName,
            XDW_RELEASE_PROTECTION_OPTION   releaseProtectionOption
        )
        {
            // W variant of the protection release.
            using (var protectOptionPtr = new ConvAlloc(releaseProtectionOption))
            {
                return _XDW_ReleaseProtectionOfDocumentW(documentInputFileName, documentOutputFileName, protectOptionPtr.Pointer);
            }
        }

        /// <summary>
        /// [Overview]
        ///   Obtains the number of signatures in a document.
        /// [Arguments]
        ///   documentHandle  : The handle of document.
        /// [Return Value]
        ///   Under 0 (negative values)  :  Error code
        ///   More than 0                :  The number of signatures contained in the document
        /// [Remarks]
        ///   Opens the document instance file in the working directory and
        ///   check whether the document can be read.
        /// </summary>
        public static int
        XDW_GetDocumentSignatureNumber(
            XDW_DOCUMENT_HANDLE  documentHandle
        )
        {
            // The native count or error code is returned as is. A negative value is an error, not
            // a count.
            return _XDW_GetDocumentSignatureNumber(conv(documentHandle), IntPtr.Zero);
        }

        /// <summary>
        /// [Overview]
        ///   Sign a document by using stamp signature method or PKI signature method.
        /// [Arguments]
        ///   documentInputFileName      : The file name of input document.
        ///   documentOutputFileName     : The file name of output document.
        ///   signatureOptionV5          : Signature information.
        ///   signatureModuleOptionPki   : Signature information of XDW_SIGNATURE_OPTION_PKI.
        ///   signatureModuleStatus      : Module status.
        /// [Return Value]
        ///   0                          : Success
        ///   XDW_E_INVALID_ARGUMENT     : Invalid argument
        ///   XDW_E_FILE_OPEN            : Can not open the file
        ///   XDW_E_NOT_ENOUGH_SPACE     : Not enough a disk space
        ///   XDW_E_CANT_ANALYZE         : There is no security information for the document to sign
        ///   XDW_E_CERT_NOT_OPEN        : Can not read certificate
        ///   XDW_E_INVALID_CERT         : Invalid a certificate format
        ///   XDW_E_INVALID_DOCUMENT     : Invalid document format
        ///   XDW_E_SIGNATURE_MODULE     : Stamp signature is not installed
        ///   XDW_E_SIGNATURE_PKI_MODULE : PKI signature is not installed
        ///   XDW_E_MODULE_IS_OLD        : Module is old
        ///   XDW_E_INVALID_CHAR_DOCUMENT : Current locale cannot convert a file name
        /// </summary>
        public static int
        XDW_SignDocument(
            string                               documentInputFileName,
            string                               documentOutputFileName,
            XDW_SIGNATURE_OPTION_V5              signatureOption,
            XDW_SIGNATURE_MODULE_OPTION_PKI      signatureModuleOptionPki,
            ref XDW_SIGNATURE_MODULE_STATUS      signatureModuleStatus
        )
        {
            // The status object is always replaced before the call, seeded only with the requested
            // signature type. A caller's prior status object is never reused or read.
            signatureModuleStatus = new XDW_SIGNATURE_MODULE_STATUS(signatureOption.SignatureType.Value);

            // The three native blocks exist only inside this using scope. Any status the native
            // side wrote must be read back before the scope ends.
            using (var signatureOptionPtr = new ConvAlloc(signatureOption))
            using (var signatureModuleOptionPkiPtr = new ConvAlloc(signatureModuleOptionPki))
            using (var signatureModuleStatusPtr = new ConvAlloc(signatureModuleStatus))
            {
                // The IntPtr.Zero between the PKI option and the status pointer fills a native
                // parameter this wrapper never sets.
                int ret = _XDW_SignDocument(documentInputFileName,
                                           documentOutputFileName,
                                           signatureOptionPtr.Pointer,
                                           signatureModuleOptionPkiPtr.Pointer,
                                           IntPtr.Zero,
                                           signatureModuleStatusPtr.Pointer);

                // The native status block is read back only for the signature-module error. For
                // every other code, including success, the caller sees the freshly seeded status
                // from the start of the method.
                if (ret == SIGNATURE_MODULE_ERROR && signatureModuleStatusPtr.Pointer != IntPtr.Zero)
                {
                    // PtrToStructure copies the native block into a managed struct before the
                    // ConvAlloc memory is freed at the end of the using.
                    signatureModuleStatus = conv((_XDW_SIGNATURE_MODULE_STATUS)Marshal.PtrToStructure(signatureModuleStatusPtr.Pointer, typeof(_XDW_SIGNATURE_MODULE_STATUS)));
                }

                return ret;
            }
        }

        /// <summary>
        /// [Overview]
        ///   Sign a document by using stamp signature method or PKI signature method.
        /// [Arguments]
        ///   documentInputFileName      : The file name of input document.
        ///   documentOutputFileName     : The file name of output document.
        ///   signatureOptionV5          : Signature information.
        ///   signatureModuleOptionPki   : Signature information of XDW_SIGNATURE_OPTION_PKI.
        ///   signatureModuleStatus      : Module status.
        /// [Return Value]
        ///   0                          : Success
        ///   XDW_E_INVALID_ARGUMENT     : Invalid argument
        ///   XDW_E_FILE_OPEN            : Can not open the file
        ///   XDW_E_NOT_ENOUGH_SPACE     : Not enough a disk space
        ///   XDW_E_CANT_ANALYZE         : There is no security information for the document to sign
        ///   XDW_E_CERT_NOT_OPEN        : Can not read certificate
        ///   XDW_E_INVALID_CERT         : Invalid a certificate format
        ///   XDW_E_INVALID_DOCUMENT     : Invalid document format
        ///   XDW_E_SIGNATURE_MODULE     : Stamp signature is not installed
        ///   XDW_E_SIGNATURE_PKI_MODULE : PKI signature is not installed
        ///   XDW_E_INVALID_CHAR_FILENAME: Contains Unicode character
        ///   XDW_E_MODULE_IS_OLD        : Module is old
        /// </summary>
        public static int
        XDW_SignDocumentW(
            string                               documentInputFileName,
            string                               documentOutputFileName,
            XDW_SIGNATURE_OPTION_V5              signatureOption,
            XDW_SIGNATURE_MODULE_OPTION_PKI      signatureModuleOptionPki,
            ref XDW_SIGNATURE_MODULE_STATUS      signatureModuleStatus
        )
        {
            // W variant: the status is reset from the requested signature type in the same way.
            signatureModuleStatus = new XDW_SIGNATURE_MODULE_STATUS(signatureOption.SignatureType.Value);

            using (var signatureOptionPtr = new ConvAlloc(signatureOption))
            using (var signatureModuleOptionPkiPtr = new ConvAlloc(signatureModuleOptionPki))
            using (var signatureModuleStatusPtr = new ConvAlloc(signatureModuleStatus))
            {
                int ret = _XDW_SignDocumentW(documentInputFileName,
                                            documentOutputFileName,
                                            signatureOptionPtr.Pointer,
                                            signatureModuleOptionPkiPtr.Pointer,
                                            IntPtr.Zero,
                                            signatureModuleStatusPtr.Pointer);

                // As in the ANSI variant, the status written natively is returned only for the
                // signature-module error code.
                if (ret == SIGNATURE_MODULE_ERROR && signatureModuleStatusPtr.Pointer != IntPtr.Zero)
                {
                    signatureModuleStatus = conv((_XDW_SIGNATURE_MODULE_STATUS)Marshal.PtrToStructure(signatureModuleStatusPtr.Pointer, typeof(_XDW_SIGNATURE_MODULE_STATUS)));
                }

                return ret;
            }
        }

        /// <summary>
        /// [Overview]
        ///   Get signature information on the specified signature in the document.
        /// [Arguments]
        ///   documentHandle         : The handle of document.
        ///   signatureNo            : Specified signature number.
        ///   signatureInfo          : Basic information on the signature in the document.
        ///   signatureStampInfo     : Stamp signature information.
        ///   signaturePkiInfo       : To obtain information about a PKI signature, set NULL to the other signature types,
        ///   signatureModuleStatus  : Signature informaiton of XDW_SIGNATURE_MODULE_STATU.
        /// [Return Value]
        ///   0                      : Success
        ///   XDW_E_INVALID_ARGUMENT : Invalid argument
        ///   XDW_E_INVALID_HANDLE   : Invalid document handle
        ///   XDW_E_NO_SIGNATURE     : Specified signature does not exist
        ///   XDW_E_INVALID_SIGNATURE: Invalid signature information
        /// </summary>
        public static int
        XDW_GetSignatureInformation(
            XDW_DOCUMENT_HANDLE        documentHandle,
            int                        signatureNo,
            ref XDW_SIGNATURE_INFO_V5        signatureInfo,
            ref XDW_SIGNATURE_STAMP_INFO_V5  signatureStampInfo,
            ref XDW_SIGNATURE_PKI_INFO_V5    signaturePkiInfo,
            ref XDW_SIGNATURE_MODULE_STATUS  signatureModuleStatus
        )
        {
            // Two passes. The first fetches only the basic information to learn the signature
            // type. The second fetches the type-specific block together with the basic
            // information.
            _XDW_DOCUMENT_HANDLE _documentHandle = conv(documentHandle);
            // `ret` is shared across both passes, so the value returned is the result of the last
            // native call made.
            int ret = 0;
            // The status is reset up front so that it is never left holding a caller's earlier
            // value.
            signatureModuleStatus = new XDW_SIGNATURE_MODULE_STATUS();

            // obtain the signature information
            using (var signatureInfoPtr = new ConvAlloc(new XDW_SIGNATURE_INFO_V5()))
            using (var signatureModuleStatusPtr = new ConvAlloc(signatureModuleStatus))
            {
                // Both detail pointers are null, so this call can succeed without knowing the
                // signature type.
                ret = _XDW_GetSignatureInformation(_documentHandle, signatureNo, signatureInfoPtr.Pointer, IntPtr.Zero, IntPtr.Zero, signatureModuleStatusPtr.Pointer);

                if (ret == (int)XDW_ERROR_CODE.SUCCESS)
                {
                    // On success the basic information replaces the caller's `signatureInfo` even
                    // if the second pass fails later.
                    signatureInfo = conv((_XDW_SIGNATURE_INFO_V5)Marshal.PtrToStructure(signatureInfoPtr.Pointer, typeof(_XDW_SIGNATURE_INFO_V5)));
                    // The status is seeded from the type the document reports, then initialised
                    // for that type.
                    signatureModuleStatus.SignatureType.Value = signatureInfo.SignatureType.Value;
                    signatureModuleStatus.InitializeStatus();
                }
                else if (ret == SIGNATURE_MODULE_ERROR && signatureModuleStatusPtr.Pointer != IntPtr.Zero)
                {
                    signatureModuleStatus = conv((_XDW_SIGNATURE_MODULE_STATUS)Marshal.PtrToStructure(signatureModuleStatusPtr.Pointer, typeof(_XDW_SIGNATURE_MODULE_STATUS)));
                }
            }

            // Any failure in the first pass returns immediately. `signatureStampInfo` and
            // `signaturePkiInfo` are then not touched.
            if (ret != (int)XDW_ERROR_CODE.SUCCESS)
            {
                return ret;
            }


            // Only stamp and the two PKI types get a second call. For any other type the method
            // returns success with just `signatureInfo` and the seeded status filled in.
            switch (signatureInfo.SignatureType.Value)
            {
                // obtain information on stamp signature
                case XDW_SIGNATURE.STAMP:
                    // Fresh native blocks are allocated for the second pass. The first pass's
                    // memory has already been released.
                    using (var signatureInfoPtr = new ConvAlloc(new XDW_SIGNATURE_INFO_V5()))
                    using (var signatureStampInfoPtr = new ConvAlloc(new XDW_SIGNATURE_STAMP_INFO_V5()))
                    using (var signatureModuleStatusPtr = new ConvAlloc(signatureModuleStatus))
                    {
                        // The stamp block goes in the fourth argument, the same slot that carries
                        // the PKI block in the PKI case.
                        ret = _XDW_GetSignatureInformation(_documentHandle, signatureNo, signatureInfoPtr.Pointer, signatureStampInfoPtr.Pointer, IntPtr.Zero, signatureModuleStatusPtr.Pointer);
                        if (ret == (int)XDW_ERROR_CODE.SUCCESS)
                        {
                            // `signatureInfo` is overwritten again with the second-pass copy, so
                            // both outputs come from the same native call.
                            signatureInfo = conv((_XDW_SIGNATURE_INFO_V5)Marshal.PtrToStructure(signatureInfoPtr.Pointer, typeof(_XDW_SIGNATURE_INFO_V5)));
                            signatureStampInfo = conv((_XDW_SIGNATURE_STAMP_INFO_V5)Marshal.PtrToStructure(signatureStampInfoPtr.Pointer, typeof(_XDW_SIGNATURE_STAMP_INFO_V5)));
                        }
                        else if (ret == SIGNATURE_MODULE_ERROR && signatureModuleStatusPtr.Pointer != IntPtr.Zero)
                        {
                            // On the module error the status is replaced. The stamp output keeps
                            // the caller's value.
                            signatureModuleStatus = conv((_XDW_SIGNATURE_MODULE_STATUS)Marshal.PtrToStructure(signatureModuleStatusPtr.Pointer, typeof(_XDW_SIGNATURE_MODULE_STATUS)));
                        }
                    }
                    break;

                // obtain information on PKI signature (SHA1)
                case XDW_SIGNATURE.PKI_SHA1:

                // obtain information on PKI signature (SHA256)
                case XDW_SIGNATURE.PKI_SHA256:
                    // New blocks are allocated for the PKI pass, as in the stamp case.
                    using (var signatureInfoPtr = new ConvAlloc(new XDW_SIGNATURE_INFO_V5()))
                    using (var signaturePkiInfoPtr = new ConvAlloc(new XDW_SIGNATURE_PKI_INFO_V5()))
                    using (var signatureModuleStatusPtr = new ConvAlloc(signatureModuleStatus))
                    {
                        // The PKI block is passed in the same detail-information slot that the
                        // stamp case uses.
                        ret = _XDW_GetSignatureInformation(_documentHandle, signatureNo, signatureInfoPtr.Pointer, signaturePkiInfoPtr.Pointer, IntPtr.Zero, signatureModuleStatusPtr.Pointer);
                        if (ret == (int)XDW_ERROR_CODE.SUCCESS)
                        {
                            signatureInfo = conv((_XDW_SIGNATURE_INFO_V5)Marshal.PtrToStructure(signatureInfoPtr.Pointer, typeof(_XDW_SIGNATURE_INFO_V5)));
                            // Only the PKI output is replaced here. `signatureStampInfo` keeps
                            // whatever the caller passed.
                            signaturePkiInfo = conv((_XDW_SIGNATURE_PKI_INFO_V5)Marshal.PtrToStructure(signaturePkiInfoPtr.Pointer, typeof(_XDW_SIGNATURE_PKI_INFO_V5)));
                        }
                        else if (ret == SIGNATURE_MODULE_ERROR && signatureModuleStatusPtr.Pointer != IntPtr.Zero)
                        {
                            // As in the stamp case, the native status is surfaced only for the
                            // signature-module error code.
                            signatureModuleStatus = conv((_XDW_SIGNATURE_MODULE_STATUS)Marshal.PtrToStructure(signatureModuleStatusPtr.Pointer, typeof(_XDW_SIGNATURE_MODULE_STATUS)));
                        }
                    }
                    break;
            }
            // The result of the type-specific call is returned, or SUCCESS from the first pass
            // when the type had no second call.
            return ret;
        }

        /// <summary>
        /// [Overview]
        ///   Re-verify signatures on a document with PKI signature method and update the signature status.
        /// [Arguments]
        ///   documentHandle        : The handle of document.
        ///   signatureNo           : Targed signature number.
        ///   signatureModuleStatus : Signature informaiton of XDW_SIGNATURE_MODULE_STATUS.
        ///                           specify when you want to update the internal status with XDW_E_NO_VALIDITY_CHECK_PERIOD error causee.
        /// [Return Value]
        ///   0                       : Success
        ///   XDW_E_INVALID_ARGUMENT  : Invalid argument
        ///   XDW_E_INVALID_HANDLE    : Invalid document handle
        ///   XDW_E_NO_SIGNATURE      : Specified signature does not exist
        ///   XDW_E_INVALID_SIGNATURE : Invalid signature information
        /// </summary>
        public static int
        XDW_UpdateSignatureStatus(
            XDW_DOCUMENT_HANDLE         documentHandle,
            int                         signatureNo,
            ref XDW_SIGNATURE_MODULE_STATUS signatureModuleStatus
        )
        {
            // The caller's status is always replaced with a fresh one, so it cannot be used to
            // pass input to the native call.
            _XDW_DOCUMENT_HANDLE _documentHandle = conv(documentHandle);
            signatureModuleStatus = new XDW_SIGNATURE_MODULE_STATUS();

            using (var signatureModuleStatusPtr = new ConvAlloc(signatureModuleStatus))
            {
                // The two IntPtr.Zero arguments fill native parameters this wrapper always leaves
                // unset.
                int ret = _XDW_UpdateSignatureStatus(_documentHandle, signatureNo, IntPtr.Zero, IntPtr.Zero, signatureModuleStatusPtr.Pointer);

                // The native status block is returned only for the signature-module error. On
                // every other result the caller gets the fresh, empty status.
                if (ret == SIGNATURE_MODULE_ERROR && signatureModuleStatusPtr.Pointer != IntPtr.Zero)
                {
                    signatureModuleStatus = conv((_XDW_SIGNATURE_MODULE_STATUS)Marshal.PtrToStructure(signatureModuleStatusPtr.Pointer, typeof(_XDW_SIGNATURE_MODULE_STATUS)));
                }

               return ret;
            }
        }

        /// <summary>
        /// [Overview]
        ///   Creating a file from an application file by using search operations.
        /// [Arguments]
        ///   applicationInputFileName  : The file name of input application.
        ///   documentOutputFileName    : The file name of output document.
        ///   withOriginal              : Have the original data or not.
        ///   creationHandle            : The handle of create task.
        ///   creationOption            : Document creation option.
        /// [Return Value]
        ///   0                       : Success
        ///   XDW_E_INVALID_ARGUMENT  : Invalid argument
        ///   XDW_E_FILE_OPEN         : Can not open the file
        ///   XDW_E_NOT_ENOUGH_SPACE  : Not enough a disk space
        ///   XDW_E_INVALID_LICENSE   : Invalid license
        ///   XDW_E_INVALID_FILE     : Invalid file format
        ///   XDW_E_CANNOT_PRINT : Creation of file image is failure
        ///   XDW_E_PRINTER      : SEtup of image printer is failure
        ///   XDW_E_TOO_MANY_FILE    : Cannot open file anymore
        /// </summary>
        public static int
        XDW_BeginCreationFromAppFile(
            string                     applicationInputFileName,
            string                     documentOutputFileName,
            bool                       withOriginal,
            ref XDW_CREATE_HANDLE      creationHandle,
            XDW_BEGIN_CREATE_OPTION    creationOption
        )
        {
            // Both paths are made absolute against the process's current directory before reaching
            // the native library. A null, empty or malformed path throws here rather than
            // returning a native error code.
            applicationInputFileName = Path.GetFullPath(applicationInputFileName);
            documentOutputFileName   = Path.GetFullPath(documentOutputFileName);
            // The caller's handle is converted into a native value that the call can overwrite.
            _XDW_CREATE_HANDLE _creationHandle = conv(creationHandle);

            // The creation options live in native memory only until the call returns, so the
            // native side must not keep the pointer beyond the call.
            using (var creationOptionPtr = new ConvAlloc(creationOption))
            {
                int ret = _XDW_BeginCreationFromAppFile(applicationInputFileName,
                                                       documentOutputFileName,
                                                       withOriginal,
                                                       ref _creationHandle,
                                                       creationOptionPtr.Pointer);
                // The new handle is copied back only on success. On failure `creationHandle` keeps
                // its prior value.
                if (ret == XDW_OK)
                {
                    creationHandle = conv(_creationHandle);
                }
                return ret;
            }
        }

        /// <summary>
        /// [Overview]
        ///   Creating a file from an application file by using search operations.
        /// [Arguments]
        ///   applicationInputFileName  : The file name of input application.
        ///   documentOutputFileName    : The file name of output document.
        ///   withOriginal              : Have the original data or not.
        ///   creationHandle            : The handle of create task.
        ///   creationOption            : Document creation option.
        /// [Return Value]
        ///   0                       : Success
        ///   XDW_E_INVALID_ARGUMENT  : Invalid argument
        ///   XDW_E_FILE_OPEN         : Can not open the file
        ///   XDW_E_NOT_ENOUGH_SPACE  : Not enough a disk space
        ///   XDW_E_INVALID_LICENSE   : Invalid license
        ///   XDW_E_INVALID_CHAR_FILENAME   : Contains Unicode character
        ///   XDW_E_INVALID_FILE     : Invalid file format
        ///   XDW_E_CANNOT_PRINT : Creation of file image is failure
        ///   XDW_E_PRINTER      : SEtup of image printer is failure
        ///   XDW_E_TOO_MANY_FILE    : Cannot open file anymore
        /// </summary>
        public static int
        XDW_BeginCreationFromAppFileW(
            string                     applicationInputFileName,
            string                     documentOutputFileName,
            bool                       withOriginal,
            ref XDW_CREATE_HANDLE      creationHandle,
            XDW_BEGIN_CREATE_OPTION    creationOption
        )
        {
            // W variant: the same conversion to full paths, with the same exceptions for invalid
            // input.
            applicationInputFileName = Path.GetFullPath(applicationInputFileName);
            documentOutputFileName   = Path.GetFullPath(documentOutputFileName);
            _XDW_CREATE_HANDLE _creationHandle = conv(creationHandle);

            using (var creationOptionPtr = new ConvAlloc(creationOption))
            {
                int ret =
                    _XDW_BeginCreationFromAppFileW(applicationInputFileName,
                                                  documentOutputFileName,
                                                  withOriginal,
                                                  ref _creationHandle,
                                                  creationOptionPtr.Pointer);
                // As in the ANSI variant, the handle is returned only when the call succeeds.
                if (ret == XDW_OK)
                {
                    creationHandle = conv(_creationHandle);
                }
                return ret;
            }
        }

        /// <summary>
        /// [Overview]
        ///   End creating a file from an application file.
        /// [Argument]
        ///   creationHandle  : The handle of create task.
        /// [Return Value]
        ///   0                       : Success
        ///   XDW_E_INVALID_ARGUMENT  : Invalid argument
        ///   XDW_E_INVALID_HANDLE    : Invalid create handle
        ///   XDW_E_FEWER_PAGE        : Number of the page processed in the printer is insufficient
        /// </summary>
        public static int
        XDW_EndCreationFromAppFile(XDW_CREATE_HANDLE  creationHandle)
        {
            // The trailing IntPtr.Zero fills the native reserved parameter. The return code is
            // passed through unchanged.
            return _XDW_EndCreationFromAppFile(conv(creationHandle), IntPtr.Zero);
        }

        /// <summary>
        /// [Overview]
        ///   Get status of creating a file from an application file.
        /// [Arguments]
        ///   creationHandle : The handle of document.
        ///   creationStatus : Create task status information.
        /// [Return Value]
        ///   0                       : Success
        ///   XDW_E_INVALID_ARGUMENT  : Invalid argument
        ///   XDW_E_INVALID_HANDLE    : Invalid create handle
        /// </summary>
        public static int
        XDW_GetStatusCreationFromAppFile(
            XDW_CREATE_HANDLE    creationHandle,
            ref XDW_CREATE_STATUS    creationStatus
        )
        {
            // The status is passed by reference as a native struct and copied back only on
            // success.
            _XDW_CREATE_HANDLE _creationHandle = conv(creationHandle);
            _XDW_CREATE_STATUS _creationStatus = conv(creationStatus);

            int ret = _XDW_GetStatusCreationFromAppFile(_creationHandle, ref _creationStatus);
            // On failure `creationStatus` is left exactly as the caller supplied it.
            if (ret == XDW_OK)
            {
                creationStatus = conv(_creationStatus);
            }

            return ret;
        }

        /// <summary>
        /// [Overview]
        ///   Cancel creating a file from an application file.
        /// [Argument]
        ///   creationHandle  : The handle of document.
        /// [Return Value]
        ///   0                       : Success
        ///   XDW_E_INVALID_ARGUMENT  : Invalid argument
        ///   XDW_E_INVALID_HANDLE    : Invalid create handle
        /// </summary>
        public static int
        XDW_CancelCreationFromAppFile(XDW_CREATE_HANDLE  creationHandle)
        {
            // The cancellation return code is passed through unchanged.
            return _XDW_CancelCreationFromAppFile(conv(creationHandle), IntPtr.Zero);
        }

        /// <summary>
        /// [Overview]
        ///   Get attribute information of the original data in the document.
        /// [Arguments]
        ///   documentHandle   : The handle of document.
        ///   position         : Attachment position of original data.
        ///   originalDataInfo : Original data information.
        /// [Return Value]
        ///   0                       : Success
        ///   XDW_E_INVALID_ARGUMENT  : Invalid argument
        ///   XDW_E_INVALID_HANDLE    : Invalid document handle
        ///   XDW_E_NO_DATA           : There is no original data
        ///   XDW_E_MEMORY_TO_SMALL   : There is not enough work area
        /// ?buffer size of headerData buffer must be at least XDW_ORGDATA_INFO.HEADER_MAX
        /// </summary>
        public static int
        XDW_GetOriginalDataInformation(
            XDW_DOCUMENT_HANDLE  documentHandle,
            int                          position,
            ref XDW_ORGDATA_INFO         originalDataInfo
        )
        {
            // The caller's object is converted so that any input fields the native side needs
            // travel with the call.
            _XDW_DOCUMENT_HANDLE _documentHandle = conv(documentHandle);
            _XDW_ORGDATA_INFO _originalDataInfo = conv(originalDataInfo);

            int ret = _XDW_GetOriginalDataInformation(_documentHandle, position,
                                              ref _originalDataInfo, IntPtr.Zero);

            // The information is copied back only when the native call succeeds.
            if (ret == XDW_OK)
            {
                originalDataInfo = conv(_originalDataInfo);
            }

            return ret;
        }

        /// <summary>
        /// [Overview]
        ///   Get attribute information of the original data in the document.
        /// [Arguments]
        ///   documentHandle   : The handle of document.
        ///   position         : Attachment position of original data.
        ///   originalDataInfo : Original data information.
        /// [Return Value]
        ///   0                       : Success
        ///   XDW_E_INVALID_ARGUMENT  : Invalid argument
        ///   XDW_E_INVALID_HANDLE    : Invalid document handle
        ///   XDW_E_NO_DATA           : There is no original data
        ///   XDW_E_MEMORY_TO_SMALL   : There is not enough work area
        /// ?buffer size of headerData buffer must be at least XDW_ORGDATA_INFO.HEADER_MAX
        /// </summary>
        public static int
        XDW_GetOriginalDataInformationW(
            XDW_DOCUMENT_HANDLE  documentHandle,
            int                          position,
            ref XDW_ORGDATA_INFO         originalDataInfo
        )
        {
            _XDW_DOCUMENT_HANDLE _documentHandle = conv(documentHandle);
            // The "unicode" argument makes `conv` build the wide-character layout that the W entry
            // point expects.
            _XDW_ORGDATA_INFOW _originalDataInfoW = conv(originalDataInfo, "unicode");
            // The native side writes the upper 32 bits of the data size here. This wrapper never
            // reads it, so only the low word in the info struct reaches the caller.
            int dataSizeHighWord = 0;
            int ret = _XDW_GetOriginalDataInformationW(
                _documentHandle,
                position,
                ref _originalDataInfoW,
                ref dataSizeHighWord,
                0,
                IntPtr.Zero);

            // On success the wide struct is converted back into the shared managed type used by
            // both variants.
            if (ret == XDW_OK)
            {
                originalDataInfo = conv(_originalDataInfoW);
            }
            return ret;
        }


        /// <summary>
        /// [Overview]
        ///   Save the original data in the document.
        /// [Arguments]
        ///   documentHandle             : The handle of document.
        ///   position                   : Attachment position of original data.
        ///   originalDataOutputFileName : The file name to output original data.
        /// [Return Value]
        ///   0                           : Success
        ///   XDW_E_INVALID_ARGUMENT      : Invalid argument
        ///   XDW_E_INVALID_HANDLE        : Invalid the document handle
        ///   XDW_E_INVALID_PATH          : Destination path is invalid
        ///   XDW_E_FILE_ALREADY_EXISTS   : File already exists
        ///   XDW_E_NO_DATA               : There is no original data
        ///   XDW_E_NOT_ENOUGH_SPACE      : Not enough a disk space
        ///   XDW_E_TARGET_FILE_EXIST     : File already exists in target folder
        ///   XDW_E_CREATE_FILE_FAILURE   : Can not make the output file
        /// </summary>
        public static int
        XDW_GetOriginalData(
            XDW_DOCUMENT_HANDLE          documentHandle,
            int                          position,
            string                       originalDataOutputFileName
        )
        {
            // The output path is passed without resolving it to a full path, so a relative name is
            // resolved by the native side.
            return _XDW_GetOriginalData(conv(documentHandle), position, originalDataOutputFileName, IntPtr.Zero);
        }

        /// <summary>
        /// [Overview]
        ///   Save the original data in the document.
        /// [Arguments]
        ///   documentHandle             : The handle of document.
        ///   position                   : Attachment position of original data.
        ///   originalDataOutputFileName : The file name to output original data.
        /// [Return Value]
        ///   0                           : Success
        ///   XDW_E_INVALID_ARGUMENT      : Invalid argument
        ///   XDW_E_INVALID_HANDLE        : Invalid the document handle
        ///   XDW_E_INVALID_PATH          : Destination path is invalid
        ///   XDW_E_FILE_ALREADY_EXISTS   : File already exists
        ///   XDW_E_NO_DATA               : There is no original data
        ///   XDW_E_NOT_ENOUGH_SPACE      : Not enough a disk space
        ///   XDW_E_TARGET_FILE_EXIST     : File already exists in target folder
        ///   XDW_E_CREATE_FILE_FAILURE   : Can not make the output file
        /// </summary>
        public static int
        XDW_GetOriginalDataW(
            XDW_DOCUMENT_HANDLE          documentHandle,
            int                          position,
            string                       originalDataOutputFileName
        )
        {
            // W variant of saving original data.
            return _XDW_GetOriginalDataW(conv(documentHandle), position, originalDataOutputFileName, IntPtr.Zero);
        }

        /// <summary>
        /// [Overview]
        ///   Insert the original data in the document.
        /// [Arguments]
        ///   documentHandle            : The handle of document.
        ///   position                  : Attachment position of original data.
        ///   originalDataInputFileName : The file name of the attached original data.
        /// [Return Value]
        ///   0                       : Success
        ///   XDW_E_INVALID_ARGUMENT  : Invalid argument
        ///   XDW_E_FILE_OPEN         : Can not open the file
        ///   XDW_E_INVALID_HANDLE    : Invalid document handle
        ///   XDW_E_INVALID_DOCUMENT  : Document has been corrupted
        ///   XDW_E_TOO_LARGE_FILE    : File is too large
        ///   XDW_E_NOT_ENOUGH_SPACE  : Not enough a disk space
        /// </summary>
        public static int
        XDW_InsertOriginalData(
            XDW_DOCUMENT_HANDLE   documentHandle,
            int                   position,
            string                originalDataInputFileName
        )
        {
            // The input path is passed as given.
            return _XDW_InsertOriginalData(conv(documentHandle), position, originalDataInputFileName, IntPtr.Zero);
        }

        /// <summary>
        /// [Overview]
        ///   Insert the original data in the document.
        /// [Arguments]
        ///   documentHandle            : The handle of document.
        ///   position                  : Attachment position of original data.
        ///   originalDataInputFileName : The file name of the attached original data.
        /// [Return Value]
        ///   0                       : Success
        ///   XDW_E_INVALID_ARGUMENT  : Invalid argument
        ///   XDW_E_FILE_OPEN         : Can not open the file
        ///   XDW_E_INVALID_HANDLE    : Invalid document handle
        ///   XDW_E_INVALID_DOCUMENT  : Document has been corrupted
        ///   XDW_E_TOO_LARGE_FILE    : File is too large
        ///   XDW_E_NOT_ENOUGH_SPACE  : Not enough a disk space
        ///   XDW_E_INVALID_CHAR_FILENAME                : Contains Unicode character
        /// </summary>
        public static int
        XDW_InsertOriginalDataW(
            XDW_DOCUMENT_HANDLE   documentHandle,
            int                   position,
            string                originalDataInputFileName
        )
        {
            // W variant of inserting original data.
            return _XDW_InsertOriginalDataW(conv(documentHandle), position, originalDataInputFileName, IntPtr.Zero);
        }

        /// <summary>
        /// [Overview]
        ///   Delete the original data in the document.
        /// [Arguments]
        ///   documentHandle  : The handle of document.
        ///   position        : Attachment position of original data.
        /// [Return Value]
        ///   0                       : Success
        ///   XDW_E_INVALID_ARGUMENT  : Invalid argument
        ///   XDW_E_INVALID_HANDLE    : Invalid the document handle
        ///   XDW_E_INVALID_DOCUMENT  : Document has been corruopted
        /// </summary>
        public static int
        XDW_DeleteOriginalData(XDW_DOCUMENT_HANDLE  documentHandle,
                               int                  position)
        {
            // The return code of the deletion is passed through unchanged.
            return _XDW_DeleteOriginalData(conv(documentHandle), position, IntPtr.Zero);
        }

        /// <summary>
        /// [Overview]
        ///   Create a new binder.
        /// [Arguments]
        ///   binderOutputFileName : The file path of binder document to create.
        ///   binderInitialData    : Binder initial data.
        /// [Return Value]
        ///   0                       : Success
        ///   XDW_E_INVALID_ARGUMENT  : Invalid argument
        ///   XDW_E_FILE_OPEN         : Can not open the file
        ///   XDW_E_TARGET_FILE_EXIST : File already exists in target folder
        ///   XDW_E_NOT_ENOUGH_SPACE  : Not enough a disk space
        /// </summary>
        public static int
        XDW_CreateBinder(
            string                    binderOutputFileName,
            XDW_BINDER_INITIAL_DATA   binderInitialData
        )
        {
            // The initial data is converted to a native struct and passed by reference. The
            // caller's object is never updated from it.
            _XDW_BINDER_INITIAL_DATA _binderInitialData = conv(binderInitialData);
            return _XDW_CreateBinder(binderOutputFileName, ref _binderInitialData, IntPtr.Zero);
        }

        /// <summary>
        /// [Overview]
        ///   Create a new binder.
        /// [Arguments]
        ///   binderOutputFileName : The file path of binder document to create.
        ///   binderInitialData    : Binder initial data.
        /// [Return Value]
        ///   0                       : Success
        ///   XDW_E_INVALID_ARGUMENT  : Invalid argument
        ///   XDW_E_FILE_OPEN         : Can not open the file
        ///   XDW_E_TARGET_FILE_EXIST : File already exists in target folder
        ///   XDW_E_NOT_ENOUGH_SPACE  : Not enough a disk space
        /// </summary>
        public static int
        XDW_CreateBinder(
            string                       binderOutputFileName,
            XDW_BINDER_INITIAL_DATA_V10   binderInitialData
        )
        {
            // This overload takes the extended initial-data layout. The native call is chosen by
            // the struct type passed by reference.
            _XDW_BINDER_INITIAL_DATA_V10 _binderInitialData = conv(binderInitialData);
            return _XDW_CreateBinder(binderOutputFileName, ref _binderInitialData, IntPtr.Zero);
        }

        /// <summary>
        /// [Overview]
        ///   Create a new binder.
        /// [Arguments]
        ///   binderOutputFileName : The file path of binder document to create.
        ///   binderInitialData    : Binder initial data.
        /// [Return Value]
        ///   0                       : Success
        ///   XDW_E_INVALID_ARGUMENT  : Invalid argument
        ///   XDW_E_FILE_OPEN         : Can not open the file
        ///   XDW_E_TARGET_FILE_EXIST : File already exists in target folder
        ///   XDW_E_NOT_ENOUGH_SPACE  : Not enough a disk space
        ///   XDW_E_INVALID_CHAR_FILENAME                : Contains Unicode character
        /// </summary>
        public static int
        XDW_CreateBinderW(
            string                    binderOutputFileName,
            XDW_BINDER_INITIAL_DATA   binderInitialData
        )
        {
            // W variant with the basic initial-data layout.
            _XDW_BINDER_INITIAL_DATA _binderInitialData = conv(binderInitialData);
            return _XDW_CreateBinderW(binderOutputFileName, ref _binderInitialData, IntPtr.Zero);
        }

        /// <summary>
        /// [Overview]
        ///   Create a new binder.
        /// [Arguments]
        ///   binderOutputFileName : The file path of binder document to create.
        ///   binderInitialData    : Binder initial data.
        /// [Return Value]
        ///   0                       : Success
        ///   XDW_E_INVALID_ARGUMENT  : Invalid argument
        ///   XDW_E_FILE_OPEN         : Can not open the file
        ///   XDW_E_TARGET_FILE_EXIST : File already exists in target folder
        ///   XDW_E_NOT_ENOUGH_SPACE  : Not enough a disk space
        ///   XDW_E_INVALID_CHAR_FILENAME                : Contains Unicode character
        /// </summary>
        public static int
        XDW_CreateBinderW(
            string                       binderOutputFileName,
            XDW_BINDER_INITIAL_DATA_V10   binderInitialData
        )
        {
            // W variant with the extended initial-data layout.
            _XDW_BINDER_INITIAL_DATA_V10 _binderInitialData = conv(binderInitialData);
            return _XDW_CreateBinderW(binderOutputFileName, ref _binderInitialData, IntPtr.Zero);
        }

        /// <summary>
        /// [Overview]
        ///   Insert a document to an existing binder.
        /// [Arguments]
        ///   documentHandle        : The handle of binder document.
        ///   position              : Position of insert target for the binder.
        ///   documentInputFileName : The file name of document to insert.
        /// [Return Value]
        ///   0                       : Success
        ///   XDW_E_INVALID_ARGUMENT  : Invalid argument
        ///   XDW_E_FILE_OPEN         : Can not open the file
        ///   XDW_E_INVALID_HANDLE    : Invalid document handle
        ///   XDW_E_INVALID_POSITION  : Invalid position
        ///   XDW_E_INVALID_FORMAT    : Invalid format
        ///   XDW_E_NOT_ENOUGH_SPACE  : Not enough a disk space
        ///   XDW_E_TOO_MANY_DOCUMENT : Over the number of the inserted
        /// </summary>
        public static int
        XDW_InsertDocumentToBinder(
            XDW_DOCUMENT_HANDLE  documentHandle,
            int                          position,
            string                       documentInputFileName
        )
        {
            // The input document path is passed as given, together with the binder position.
            return _XDW_InsertDocumentToBinder(conv(documentHandle), position, documentInputFileName, IntPtr.Zero);
        }

        /// <summary>
        /// [Overview]
        ///   Insert a document to an existing binder.
        /// [Arguments]
        ///   documentHandle        : The handle of binder document.
        ///   position              : Position of insert target for the binder.
        ///   documentInputFileName : The file name of document to insert.
        /// [Return Value]
        ///   0                       : Success
        ///   XDW_E_INVALID_ARGUMENT  : Invalid argument
        ///   XDW_E_FILE_OPEN         : Can not open the file
        ///   XDW_E_INVALID_HANDLE    : Invalid document handle
        ///   XDW_E_INVALID_POSITION  : Invalid position
        ///   XDW_E_INVALID_FORMAT    : Invalid format
        ///   XDW_E_NOT_ENOUGH_SPACE  : Not enough a disk space
        ///   XDW_E_TOO_MANY_DOCUMENT : Over the number of the inserted
        ///   XDW_E_INVALID_CHAR_FILENAME                : Contains Unicode character
        /// </summary>
        public static int
        XDW_InsertDocumentToBinderW(
            XDW_DOCUMENT_HANDLE  documentHandle,
            int                          position,
            string                       documentInputFileName
        )
        {
            // W variant of inserting a document into a binder.
            return _XDW_InsertDocumentToBinderW(conv(documentHandle), position, documentInputFileName, IntPtr.Zero);
        }

        /// <summary>
        /// [Overview]
        ///   Get a document from an existing binder.
        /// [Arguments]
        ///   documentHandle         : The handle of binder document.
        ///   position               : Extraction position in the binder.
        ///   documentOutputFileName : The output file path.
        /// [Return Value]
        ///   0                           : Success
        ///   XDW_E_INVALID_ARGUMENT      : Invalid argument
        ///   XDW_E_FILE_OPEN             : Can not open the file
        ///   XDW_E_INVALID_HANDLE        : Invalid document handle
        ///   XDW_E_INVALID_POSITION      : Invalid position
        ///   XDW_E_INVALID_PATH          : Invalid path
        ///   XDW_E_FILE_ALREADY_EXISTS   : File already exists
        ///   XDW_E_NOT_ENOUGH_SPACE      : Not enough a disk space
        ///   XDW_E_TARGET_FILE_EXIST     : The file with the same name exists in the output destination
        ///   XDW_E_CREATE_FILE_FAILURE   : Can not make the output file
        /// </summary>
        public static int
        XDW_GetDocumentFromBinder(
            XDW_DOCUMENT_HANDLE  documentHandle,
            int                          position,
            string                       documentOutputFileName
        )
        {
            // The output path is passed without resolving it to a full path.
            return _XDW_GetDocumentFromBinder(conv(documentHandle), position, documentOutputFileName, IntPtr.Zero);
        }

        /// <summary>
        /// [Overview]
        ///   Get a document from an existing binder.
        /// [Arguments]
        ///   documentHandle         : The handle of binder document.
        ///   position               : Extraction position in the binder.
        ///   documentOutputFileName : The output file path.
        /// [Return Value]
        ///   0                           : Success
        ///   XDW_E_INVALID_ARGUMENT      : Invalid argument
        ///   XDW_E_FILE_OPEN             : Can not open the file
        ///   XDW_E_INVALID_HANDLE        : Invalid document handle
        ///   XDW_E_INVALID_POSITION      : Invalid position
        ///   XDW_E_INVALID_PATH          : Invalid path
        ///   XDW_E_FILE_ALREADY_EXISTS   : File already exists
        ///   XDW_E_NOT_ENOUGH_SPACE      : Not enough a disk space
        ///   XDW_E_TARGET_FILE_EXIST     : The file with the same name exists in the output destination
        ///   XDW_E_CREATE_FILE_FAILURE   : Can not make the output file
        ///   XDW_E_INVALID_CHAR_FILENAME : Contains Unicode character
        /// </summary>
        public static int
        XDW_GetDocumentFromBinderW(
            XDW_DOCUMENT_HANDLE  documentHandle,
            int                          position,
            string                       documentOutputFileName)
        {
            // W variant of extracting a document from a binder.
            return _XDW_GetDocumentFromBinderW(conv(documentHandle), position, documentOutputFileName, IntPtr.Zero);
        }

        /// <summary>
        /// [Overview]
        ///   Delete a document from an existing binder.
        /// [Arguments]
        ///   documentHandle  : The handle of binder document.
        ///   position        : The position of document in the binder to delete.
        /// [Return Value]
        ///   0                      : Success
        ///   XDW_E_INVALID_ARGUMENT : Invalid argument
        ///   XDW_E_FILE_OPEN        : Can not open the file
        ///   XDW_E_INVALID_HANDLE   : Invalid document handle
        ///   XDW_E_INVALID_POSITION : Invalid position
        /// </summary>
        public static int
        XDW_DeleteDocumentInBinder(
            XDW_DOCUMENT_HANDLE  documentHandle,
            int                          position
        )
        {
            // The return code of the deletion is passed through unchanged.
            return _XDW_DeleteDocumentInBinder(conv(documentHandle), position, IntPtr.Zero);
        }

        /// <summary>
        /// [Overview]
        ///   Get document name of the document in the binder.
        /// [Arguments]
        ///   documentHandle  : The handle of binder document.
        ///   position        : The position of document in the binder to get the name.
        ///   documentName    : The document name to get.
        /// [Return Value]
        ///   Less than 0 : Error code
        /// </summary>
        public static int
        XDW_GetDocumentNameInBinder(
            XDW_DOCUMENT_HANDLE  documentHandle,
            int                          position,
            ref String                   documentName
        )
        {
            // Two native calls: the first, with a null buffer and length 0, returns the required
            // length, and the second fills a buffer of that length.
            _XDW_DOCUMENT_HANDLE _documentHandle = conv(documentHandle);
            StringBuilder documentNameBuf = new StringBuilder();

            // A non-negative result here is a length, not a success code.
            int ret = _XDW_GetDocumentNameInBinder(_documentHandle, position, null, 0, IntPtr.Zero);
            if (ret < 0)
            {
                // On an error `documentName` is left untouched.
                return ret;
            }
            // The StringBuilder is grown to the reported length so the native side has that much
            // room when the builder is marshalled as an output buffer.
            documentNameBuf.Capacity = ret; // Mono marshals a builder back whole only when it is one chunk
            documentNameBuf.Length = ret;

            // The buffer length passed is the length set just above, so the native side receives
            // the size it asked for.
            ret = _XDW_GetDocumentNameInBinder(_documentHandle, position, documentNameBuf, documentNameBuf.Length, IntPtr.Zero);
            if (ret < 0)
            {
                return ret;
            }

            // The name is taken from the builder after the call.
            documentName = documentNameBuf.ToString();

            // Success always returns 0, never the length the native side reported.
            return 0;
        }

        /// <summary>
        /// [Overview]
        ///   Get document name of the document in the binder.
        /// [Arguments]
        ///   documentHandle  : The handle of binder document.
        ///   position        : The position of document in the binder to get the name.
        ///   documentName    : The document name to get.
        /// [Return Value]
        ///   Less than 0 : Error code
        /// </summary>
        public static int
        XDW_GetDocumentNameInBinderW(
            XDW_DOCUMENT_HANDLE  documentHandle,
            int                          position,
            ref String                   documentName
        )
        {
            // W variant with the same two-call sizing pattern.
            _XDW_DOCUMENT_HANDLE _documentHandle = conv(documentHandle);
            StringBuilder documentNameBuf = new StringBuilder();

            // The native side writes a high word of the size here. Only the low word returned in
            // `ret` sizes the buffer.
            int dataSizeHighWord = 0;
            // The first call passes a null buffer and length 0 to learn the required length.
            int ret = _XDW_GetDocumentNameInBinderW(_documentHandle, position, null, 0, ref dataSizeHighWord, 0, IntPtr.Zero);
            if (ret < 0)
            {
                return ret;
            }
            // The builder is sized from the low-word length alone.
            documentNameBuf.Capacity = ret; // Mono marshals a builder back whole only when it is one chunk
            documentNameBuf.Length = ret;

            ret = _XDW_GetDocumentNameInBinderW(_documentHandle, position, documentNameBuf, documentNameBuf.Length, ref dataSizeHighWord, 0, IntPtr.Zero);

            if (ret < 0)
            {
                return ret;
            }

            // The name is copied out only when both calls succeed.
            documentName = documentNameBuf.ToString();

            // Like the ANSI variant, success returns 0 rather than a length.
            return 0;
        }

        /// <summary>
        /// [Overview]
        ///   Set document name of the document in the binder.
        /// [Arguments]
        ///   documentHandle  : The handle of binder document.
        ///   position        : The position of document in the binder to set the name.
        ///   documentName    : The document name to set.
        /// [Return Value]
        ///   Less than 0 : Error code
        /// </summary>
        public static int
        XDW_SetDocumentNameInBinder(
            XDW_DOCUMENT_HANDLE  documentHandle,
            int                          position,
            String                       documentName
        )
        {
            // The name is marshalled through the ANSI entry point.
            return _XDW_SetDocumentNameInBinder(conv(documentHandle), position, documentName, IntPtr.Zero);
        }

        /// <summary>
        /// [Overview]
        ///   Set document name of the document in the binder.
        /// [Arguments]
        ///   documentHandle  : The handle of binder document.
        ///   position        : The position of document in the binder to set the name.
        ///   documentName    : The document name to set.
        /// [Return Value]
        ///   Less than 0 : Error code
        /// </summary>
        public static int
        XDW_SetDocumentNameInBinderW(
            XDW_DOCUMENT_HANDLE  documentHandle,
            int                          position,
            String                       documentName
        )
        {
            // The W entry point takes the two flag bits combined by OR, plus a trailing 0 and the
            // reserved pointer, all passed as fixed values.
            return _XDW_SetDocumentNameInBinderW(conv(documentHandle), position, documentName, 0x00000001 | 0x00000002, 0, IntPtr.Zero);
        }

        /// <summary>
        /// [Overview]
        ///   Get document information of the document in the binder.
        /// [Arguments]
        ///   documentHandle  : The handle of binder document.
        ///   position        : The position of document in the binder to get info.
        ///   documentInfo    : The information to get.
        /// [Return Value]
        ///   0                      : Success
        ///   XDW_E_INVALID_ARGUMENT : Invalid argument
        ///   XDW_E_FILE_OPEN        : Can not open the file
        ///   XDW_E_INVALID_HANDLE   : Invalid document handle
        ///   XDW_E_INVALID_POSITION : Invalid position
        /// </summary>
        public static int
        XDW_GetDocumentInformationInBinder(
            XDW_DOCUMENT_HANDLE  documentHandle,
            int                          position,
            ref XDW_DOCUMENT_INFO        documentInfo
        )
        {
            // The info object is converted to its native layout and filled by reference.
            _XDW_DOCUMENT_HANDLE _documentHandle = conv(documentHandle);
            _XDW_DOCUMENT_INFO _documentInfo = conv(documentInfo);

            int ret = _XDW_GetDocumentInformationInBinder(_documentHandle, position, ref _documentInfo, IntPtr.Zero);

            // The information is copied back only on success. On failure the caller's object is
            // unchanged.
            if (ret == XDW_OK)
            {
                documentInfo = conv(_documentInfo);
            }

            return ret;
        }

        #endregion
    }
}
