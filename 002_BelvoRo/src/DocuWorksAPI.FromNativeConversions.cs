/*
 * Converts the SDK's raw interop structs, the underscore-prefixed types filled by native calls,
 * into the managed wrapper types that callers see. Each conv overload takes one raw struct by
 * value, builds a fresh wrapper object and copies fields one by one through the wrapper's Value
 * properties. Integer codes are cast to the matching enums, pointers are reinterpreted as IntPtr,
 * and strings or byte buffers are read from unmanaged memory where needed. The annotation
 * initial-data overloads reuse the common-header overload and then add their own fields. The
 * string lookups at the end map names to enum values through static dictionaries held elsewhere in
 * this partial class, with fixed fallbacks for unknown keys.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DocuWorksAPIRet = System.Int32;

namespace BelvoRo
{
    /// <summary>
    /// DocuWorks SDK wrapper
    /// </summary>
    public static partial class DocuWorksAPI
    {
        #region 内部用メソッド

        /// <summary>
        /// Maps a property enum to its string name through the _XDW_PROP_TO_STRING table. An enum
        /// value with no entry in the table yields an empty string, not an exception, so callers
        /// must treat "" as "no known name". The lookup is ContainsKey followed by the indexer,
        /// which means two dictionary lookups on a hit.
        /// </summary>
        static string convPROP(XDW_PROP propertyName)
        {
            if (_XDW_PROP_TO_STRING.ContainsKey(propertyName)) return _XDW_PROP_TO_STRING[propertyName];
            return "";
        }

        /// <summary>
        /// Wraps the native document handle's single dummy field as an IntPtr in a new managed
        /// handle object. No ownership changes here: the wrapper only carries the pointer value,
        /// and closing the document is still done through the SDK.
        /// </summary>
        static XDW_DOCUMENT_HANDLE conv(_XDW_DOCUMENT_HANDLE _documentHandle)
        {
            var documentHandle = new XDW_DOCUMENT_HANDLE();
            documentHandle.Value = (IntPtr)_documentHandle.dummy;
            return documentHandle;
        }

        /// <summary>
        /// The constructor argument UPDATE is only a placeholder, because the next line always
        /// overwrites Option with the native nOption. A native code that matches no XDW_OPEN member
        /// is still stored, since the enum cast does not validate.
        /// </summary>
        static XDW_OPEN_MODE conv(_XDW_OPEN_MODE _openMode)
        {
            XDW_OPEN_MODE openMode = new XDW_OPEN_MODE(XDW_OPEN.UPDATE);
            openMode.Option.Value = (XDW_OPEN)_openMode.nOption;
            return openMode;
        }

        /// <summary>
        /// Same pattern as the plain open mode: both constructor arguments are placeholders that
        /// the native nOption and nAuthMode values overwrite.
        /// </summary>
        static XDW_OPEN_MODE_EX conv(_XDW_OPEN_MODE_EX _openMode)
        {
            var openMode = new XDW_OPEN_MODE_EX(XDW_OPEN.UPDATE, XDW_AUTH.NONE);
            openMode.Option.Value = (XDW_OPEN)_openMode.nOption;
            openMode.AuthMode.Value = (XDW_AUTH)_openMode.nAuthMode;
            return openMode;
        }

        /// <summary>
        /// Copies every document-info field from the native struct. The count fields are plain
        /// integers. The type, permission, annotation-display, binder colour and binder size codes
        /// become enums through unchecked casts.
        /// </summary>
        static XDW_DOCUMENT_INFO conv(_XDW_DOCUMENT_INFO _documentInfo)
        {
            XDW_DOCUMENT_INFO documentInfo = new XDW_DOCUMENT_INFO();
            documentInfo.Pages.Value = _documentInfo.nPages;
            documentInfo.Version.Value = _documentInfo.nVersion;
            documentInfo.OriginalData.Value = _documentInfo.nOriginalData;
            documentInfo.DocType.Value = (XDW_DT)_documentInfo.nDocType;
            documentInfo.Permission.Value = (XDW_PERM)_documentInfo.nPermission;
            documentInfo.ShowAnnotations.Value = (XDW_SA)_documentInfo.nShowAnnotations;
            documentInfo.Documents.Value = _documentInfo.nDocuments;
            documentInfo.BinderColor.Value = (XDW_BINDER_COLOR)_documentInfo.nBinderColor;
            documentInfo.BinderSize.Value = (XDW_SIZE)_documentInfo.nBinderSize;
            // DocType must be assigned before these two lines, because they copy DocType.Value
            // into the binder fields. Moving them above the DocType assignment would give the
            // binder fields the default document type instead of the real one.
            documentInfo.BinderColor.DocType = documentInfo.DocType.Value;
            documentInfo.BinderSize.DocType = documentInfo.DocType.Value;
            return documentInfo;
        }

        /// <summary>
        /// Extended document info: the same fields as XDW_DOCUMENT_INFO plus BinderColorCustom,
        /// which also receives the document type at the end.
        /// </summary>
        static XDW_DOCUMENT_INFO_V10 conv(_XDW_DOCUMENT_INFO_V10 _documentInfo)
        {
            XDW_DOCUMENT_INFO_V10 documentInfo = new XDW_DOCUMENT_INFO_V10();
            documentInfo.Pages.Value = _documentInfo.nPages;
            documentInfo.Version.Value = _documentInfo.nVersion;
            documentInfo.OriginalData.Value = _documentInfo.nOriginalData;
            documentInfo.DocType.Value = (XDW_DT)_documentInfo.nDocType;
            documentInfo.Permission.Value = (XDW_PERM)_documentInfo.nPermission;
            documentInfo.ShowAnnotations.Value = (XDW_SA)_documentInfo.nShowAnnotations;
            documentInfo.Documents.Value = _documentInfo.nDocuments;
            documentInfo.BinderColor.Value = (XDW_BINDER_COLOR)_documentInfo.nBinderColor;
            documentInfo.BinderSize.Value = (XDW_SIZE)_documentInfo.nBinderSize;
            // The native custom binder colour goes through ConvertColorCode_BGR_to_RGB before it
            // is stored, so the wrapper does not hold the raw native integer.
            documentInfo.BinderColorCustom.Value = ConvertColorCode_BGR_to_RGB(_documentInfo.nBinderColorCustom);
            documentInfo.BinderColor.DocType = documentInfo.DocType.Value;
            documentInfo.BinderSize.DocType = documentInfo.DocType.Value;
            documentInfo.BinderColorCustom.DocType = documentInfo.DocType.Value;
            return documentInfo;
        }

        /// <summary>
        /// Copies the page size, page type, resolutions, compression type and annotation count.
        /// Numeric fields pass through unscaled, in whatever units the SDK reports.
        /// </summary>
        static XDW_PAGE_INFO conv(_XDW_PAGE_INFO _pageInfo)
        {
            XDW_PAGE_INFO pageInfo = new XDW_PAGE_INFO();
            pageInfo.Width.Value = _pageInfo.nWidth;
            pageInfo.Height.Value = _pageInfo.nHeight;
            pageInfo.PageType.Value = (XDW_PGT)_pageInfo.nPageType;
            pageInfo.HorRes.Value = _pageInfo.nHorRes;
            pageInfo.VerRes.Value = _pageInfo.nVerRes;
            pageInfo.CompressType.Value = (XDW_COMPRESS_PAGE)_pageInfo.nCompressType;
            pageInfo.Annotations.Value = _pageInfo.nAnnotations;
            return pageInfo;
        }

        /// <summary>
        /// Extends the basic page info with rotation, the original size and resolution, and the
        /// image pixel size. Every field is a direct copy or an enum cast, with no derived values.
        /// </summary>
        static XDW_PAGE_INFO_EX conv(_XDW_PAGE_INFO_EX _pageInfo)
        {
            XDW_PAGE_INFO_EX pageInfo = new XDW_PAGE_INFO_EX();
            pageInfo.Width.Value = _pageInfo.nWidth;
            pageInfo.Height.Value = _pageInfo.nHeight;
            pageInfo.PageType.Value = (XDW_PGT)_pageInfo.nPageType;
            pageInfo.HorRes.Value = _pageInfo.nHorRes;
            pageInfo.VerRes.Value = _pageInfo.nVerRes;
            pageInfo.CompressType.Value = (XDW_COMPRESS_PAGE)_pageInfo.nCompressType;
            pageInfo.Annotations.Value = _pageInfo.nAnnotations;
            // The native rotation integer is cast to XDW_ROT without a range check.
            pageInfo.Degree.Value = (XDW_ROT)_pageInfo.nDegree;
            pageInfo.OrgWidth.Value = _pageInfo.nOrgWidth;
            pageInfo.OrgHeight.Value = _pageInfo.nOrgHeight;
            pageInfo.OrgHorRes.Value = _pageInfo.nOrgHorRes;
            pageInfo.OrgVerRes.Value = _pageInfo.nOrgVerRes;
            pageInfo.ImageWidth.Value = _pageInfo.nImageWidth;
            pageInfo.ImageHeight.Value = _pageInfo.nImageHeight;
            return pageInfo;
        }

        /// <summary>
        /// Splits the native colour info into the XDW_PC colour kind and the raw image depth
        /// integer.
        /// </summary>
        static XDW_PAGE_COLOR_INFO conv(_XDW_PAGE_COLOR_INFO _pageColorInfo)
        {
            XDW_PAGE_COLOR_INFO pageColorInfo = new XDW_PAGE_COLOR_INFO();
            pageColorInfo.Color.Value = (XDW_PC)_pageColorInfo.nColor;
            pageColorInfo.ImageDepth.Value = _pageColorInfo.nImageDepth;
            return pageColorInfo;
        }

        /// <summary>
        /// Same reinterpretation as the document handle: the native dummy field becomes the IntPtr
        /// behind an annotation handle.
        /// </summary>
        static XDW_ANNOTATION_HANDLE conv(_XDW_ANNOTATION_HANDLE _annotationHandle)
        {
            var annotationHandle = new XDW_ANNOTATION_HANDLE();
            annotationHandle.Value = (IntPtr)_annotationHandle.dummy;
            return annotationHandle;
        }

        /// <summary>
        /// Builds annotation info. The handle is taken from the nested native handle struct, and
        /// position, size, type and child count are copied directly.
        /// </summary>
        static XDW_ANNOTATION_INFO conv(_XDW_ANNOTATION_INFO _annotationInfo)
        {
            XDW_ANNOTATION_INFO annotationInfo = new XDW_ANNOTATION_INFO();
            // Reads the nested struct's dummy field directly instead of calling the
            // annotation-handle conv, so the result is the same pointer value placed in the Handle
            // property.
            annotationInfo.Handle.Value = (IntPtr)_annotationInfo.handle.dummy;
            annotationInfo.HorPos.Value = _annotationInfo.nHorPos;
            annotationInfo.VerPos.Value = _annotationInfo.nVerPos;
            annotationInfo.Width.Value = _annotationInfo.nWidth;
            annotationInfo.Height.Value = _annotationInfo.nHeight;
            annotationInfo.AnnotationType.Value = (XDW_AID)_annotationInfo.nAnnotationType;
            annotationInfo.ChildAnnotations.Value = _annotationInfo.nChildAnnotations;
            return annotationInfo;
        }

        /// <summary>
        /// Converts the header shared by every annotation initial-data struct: the annotation type
        /// plus two reserved integers, copied unchanged. Each type-specific overload below calls
        /// this for its common member.
        /// </summary>
        private static XDW_AA_INITIAL_DATA conv(_XDW_AA_INITIAL_DATA _initialData)
        {
            var initialData = new XDW_AA_INITIAL_DATA();
            initialData.AnnotationType.Value = (XDW_AID)_initialData.nAnnotationType;
            initialData.Reserved1.Value = _initialData.nReserved1;
            initialData.Reserved2.Value = _initialData.nReserved2;
            return initialData;
        }

        /// <summary>
        /// Text initial data has nothing beyond the common header, so only the header is converted.
        /// The link, marker, polygon, OLE, title and group overloads follow the same pattern.
        /// </summary>
        private static XDW_AA_TEXT_INITIAL_DATA conv(_XDW_AA_TEXT_INITIAL_DATA _initialData)
        {
            var initialData = new XDW_AA_TEXT_INITIAL_DATA();
            initialData.common = conv(_initialData.common);
            return initialData;
        }

        private static XDW_AA_LINK_INITIAL_DATA conv(_XDW_AA_LINK_INITIAL_DATA _initialData)
        {
            var initialData = new XDW_AA_LINK_INITIAL_DATA();
            initialData.common = conv(_initialData.common);
            return initialData;
        }

        /// <summary>
        /// Sticky-note initial data adds width and height after the common header.
        /// </summary>
        private static XDW_AA_FUSEN_INITIAL_DATA conv(_XDW_AA_FUSEN_INITIAL_DATA _initialData)
        {
            var initialData = new XDW_AA_FUSEN_INITIAL_DATA();
            initialData.common = conv(_initialData.common);
            initialData.Width.Value = _initialData.nWidth;
            initialData.Height.Value = _initialData.nHeight;
            return initialData;
        }

        /// <summary>
        /// A straight line is described by a horizontal and a vertical vector rather than a width
        /// and height. Both are copied as signed integers.
        /// </summary>
        private static XDW_AA_STRAIGHTLINE_INITIAL_DATA conv(_XDW_AA_STRAIGHTLINE_INITIAL_DATA _initialData)
        {
            var initialData = new XDW_AA_STRAIGHTLINE_INITIAL_DATA();
            initialData.common = conv(_initialData.common);
            initialData.HorVec.Value = _initialData.nHorVec;
            initialData.VerVec.Value = _initialData.nVerVec;
            return initialData;
        }

        private static XDW_AA_RECT_INITIAL_DATA conv(_XDW_AA_RECT_INITIAL_DATA _initialData)
        {
            var initialData = new XDW_AA_RECT_INITIAL_DATA();
            initialData.common = conv(_initialData.common);
            initialData.Width.Value = _initialData.nWidth;
            initialData.Height.Value = _initialData.nHeight;
            return initialData;
        }

        private static XDW_AA_ARC_INITIAL_DATA conv(_XDW_AA_ARC_INITIAL_DATA _initialData)
        {
            var initialData = new XDW_AA_ARC_INITIAL_DATA();
            initialData.common = conv(_initialData.common);
            initialData.Width.Value = _initialData.nWidth;
            initialData.Height.Value = _initialData.nHeight;
            return initialData;
        }

        /// <summary>
        /// Stamp initial data adds only a width after the common header. No height is read.
        /// </summary>
        private static XDW_AA_STAMP_INITIAL_DATA conv(_XDW_AA_STAMP_INITIAL_DATA _initialData)
        {
            var initialData = new XDW_AA_STAMP_INITIAL_DATA();
            initialData.common = conv(_initialData.common);
            initialData.Width.Value = _initialData.nWidth;
            return initialData;
        }

        private static XDW_AA_MARKER_INITIAL_DATA conv(_XDW_AA_MARKER_INITIAL_DATA _initialData)
        {
            var initialData = new XDW_AA_MARKER_INITIAL_DATA();
            initialData.common = conv(_initialData.common);
            return initialData;
        }

        private static XDW_AA_POLYGON_INITIAL_DATA conv(_XDW_AA_POLYGON_INITIAL_DATA _initialData)
        {
            var initialData = new XDW_AA_POLYGON_INITIAL_DATA();
            initialData.common = conv(_initialData.common);
            return initialData;
        }

        private static XDW_AA_OLE_INITIAL_DATA conv(_XDW_AA_OLE_INITIAL_DATA _initialData)
        {
            var initialData = new XDW_AA_OLE_INITIAL_DATA();
            initialData.common = conv(_initialData.common);
            return initialData;
        }

        /// <summary>
        /// ANSI variant: szImagePath arrives already marshalled as a managed string and is stored
        /// unchanged.
        /// </summary>
        private static XDW_AA_BITMAP_INITIAL_DATA conv(_XDW_AA_BITMAP_INITIAL_DATA _initialData)
        {
            var initialData = new XDW_AA_BITMAP_INITIAL_DATA();
            initialData.common = conv(_initialData.common);
            initialData.ImagePath.Value = _initialData.szImagePath;
            return initialData;
        }

        /// <summary>
        /// Wide-character variant. It returns the same managed type as the ANSI overload, so
        /// callers handle one bitmap initial-data type whichever native struct was filled.
        /// </summary>
        private static XDW_AA_BITMAP_INITIAL_DATA conv(_XDW_AA_BITMAP_INITIAL_DATAW _initialData)
        {
            var initialData = new XDW_AA_BITMAP_INITIAL_DATA();
            initialData.common = conv(_initialData.common);
            initialData.ImagePath.Value = _initialData.szImagePath;
            return initialData;
        }

        private static XDW_AA_TITLE_INITIAL_DATA conv(_XDW_AA_TITLE_INITIAL_DATA _initialData)
        {
            var initialData = new XDW_AA_TITLE_INITIAL_DATA();
            initialData.common = conv(_initialData.common);
            return initialData;
        }

        /// <summary>
        /// Custom annotation initial data carries width, height, a GUID string and an optional byte
        /// payload.
        /// </summary>
        private static XDW_AA_CUSTOM_INITIAL_DATA conv(_XDW_AA_CUSTOM_INITIAL_DATA _initialData)
        {
            var initialData = new XDW_AA_CUSTOM_INITIAL_DATA();
            initialData.common = conv(_initialData.common);
            initialData.Width.Value = _initialData.nWidth;
            initialData.Height.Value = _initialData.nHeight;
            initialData.Guid.Value = _initialData.lpszGuid;
            // Passing the byte array through a List and back produces a separate copy, so later
            // changes to the native-side array do not reach CustomData. A null payload stays null
            // rather than becoming an empty array.
            initialData.CustomData = _initialData.pCustomData != null ? new List<byte>(_initialData.pCustomData).ToArray() : null;
            return initialData;
        }

        private static XDW_AA_GROUP_INITIAL_DATA conv(_XDW_AA_GROUP_INITIAL_DATA _initialData)
        {
            var initialData = new XDW_AA_GROUP_INITIAL_DATA();
            initialData.common = conv(_initialData.common);
            return initialData;
        }

        /// <summary>
        /// Received-stamp initial data mirrors the stamp case: the common header plus a width only.
        /// </summary>
        private static XDW_AA_RECEIVEDSTAMP_INITIAL_DATA conv(_XDW_AA_RECEIVEDSTAMP_INITIAL_DATA _initialData)
        {
            var initialData = new XDW_AA_RECEIVEDSTAMP_INITIAL_DATA();
            initialData.common = conv(_initialData.common);
            initialData.Width.Value = _initialData.nWidth;
            return initialData;
        }

        /// <summary>
        /// Copies the output resolution and casts the colour code to XDW_IMAGE_COLOR.
        /// </summary>
        static XDW_IMAGE_OPTION conv(_XDW_IMAGE_OPTION _imageOption)
        {
            XDW_IMAGE_OPTION imageOption = new XDW_IMAGE_OPTION();
            imageOption.Dpi.Value = _imageOption.nDpi;
            imageOption.Color.Value = (XDW_IMAGE_COLOR)_imageOption.nColor;
            return imageOption;
        }

        static XDW_IMAGE_OPTION_DIB conv(_XDW_IMAGE_OPTION_DIB _imageOption)
        {
            XDW_IMAGE_OPTION_DIB imageOption = new XDW_IMAGE_OPTION_DIB();
            return imageOption;
        }

        /// <summary>
        /// TIFF options: the compression enum plus the raw EndOfMultiPages integer, which is copied
        /// without interpretation.
        /// </summary>
        static XDW_IMAGE_OPTION_TIFF conv(_XDW_IMAGE_OPTION_TIFF _imageOption)
        {
            XDW_IMAGE_OPTION_TIFF imageOption = new XDW_IMAGE_OPTION_TIFF();
            imageOption.Compress.Value = (XDW_COMPRESS_TIFF)_imageOption.nCompress;
            imageOption.EndOfMultiPages.Value = _imageOption.nEndOfMultiPages;
            return imageOption;
        }

        static XDW_IMAGE_OPTION_JPEG conv(_XDW_IMAGE_OPTION_JPEG _imageOption)
        {
            XDW_IMAGE_OPTION_JPEG imageOption = new XDW_IMAGE_OPTION_JPEG();
            imageOption.Compress.Value = (XDW_COMPRESS_JPEG)_imageOption.nCompress;
            return imageOption;
        }

        /// <summary>
        /// PDF options add a conversion-method enum to compression and EndOfMultiPages. All three
        /// are direct copies or casts.
        /// </summary>
        static XDW_IMAGE_OPTION_PDF conv(_XDW_IMAGE_OPTION_PDF _imageOption)
        {
            XDW_IMAGE_OPTION_PDF imageOption = new XDW_IMAGE_OPTION_PDF();
            imageOption.Compress.Value = (XDW_COMPRESS_PDF)_imageOption.nCompress;
            imageOption.ConvertMethod.Value = (XDW_CONVERT)_imageOption.nConvertMethod;
            imageOption.EndOfMultiPages.Value = _imageOption.nEndOfMultiPages;
            return imageOption;
        }

        /// <summary>
        /// Wraps the native text-search result handle as an IntPtr, in the same way as the document
        /// and annotation handles.
        /// </summary>
        static XDW_FOUND_HANDLE conv(_XDW_FOUND_HANDLE _foundHandle)
        {
            var foundHandle = new XDW_FOUND_HANDLE();
            foundHandle.Value = (IntPtr)_foundHandle.dummy;
            return foundHandle;
        }

        /// <summary>
        /// Only the ignore-mode code is carried over, cast to XDW_IGNORE.
        /// </summary>
        static XDW_FIND_TEXT_OPTION conv(_XDW_FIND_TEXT_OPTION _findTextOption)
        {
            XDW_FIND_TEXT_OPTION findTextOption = new XDW_FIND_TEXT_OPTION();
            findTextOption.IgnoreMode.Value = (XDW_IGNORE)_findTextOption.nIgnoreMode;
            return findTextOption;
        }

        /// <summary>
        /// Copies the protection type and the permission flags. The permission integer is cast to
        /// XDW_PERM as a whole, so any combined bits pass through intact.
        /// </summary>
        static XDW_PROTECTION_INFO conv(_XDW_PROTECTION_INFO _protectionInfo)
        {
            XDW_PROTECTION_INFO protectionInfo = new XDW_PROTECTION_INFO();
            protectionInfo.ProtectType.Value = (XDW_PROTECT)_protectionInfo.nProtectType;
            protectionInfo.Permission.Value = (XDW_PERM)_protectionInfo.nPermission;
            return protectionInfo;
        }

        /// <summary>
        /// The protectType argument chooses how the comment pointer is decoded and defaults to
        /// NONE. For example, a caller passing PSWD256 gets the comment decoded as UTF-8, while any
        /// other value, including the default, decodes it as ANSI. The two password strings are
        /// already managed and are copied the same way in both cases.
        /// </summary>
        static XDW_SECURITY_OPTION_PSWD conv(_XDW_SECURITY_OPTION_PSWD _securityOptionPassword, XDW_PROTECT protectType = XDW_PROTECT.NONE)
        {
            XDW_SECURITY_OPTION_PSWD securityOptionPassword = new XDW_SECURITY_OPTION_PSWD();
            securityOptionPassword.Permission.Value = (XDW_PERM)_securityOptionPassword.nPermission;
            securityOptionPassword.OpenPswd.Value = _securityOptionPassword.szOpenPswd;
            securityOptionPassword.FullAccessPswd.Value = _securityOptionPassword.szFullAccessPswd;
            // The 256-bit password variant reads the comment as a null-terminated UTF-8 byte
            // string. All other protection types use the system ANSI code page.
            if (protectType == XDW_PROTECT.PSWD256)
            {
                try
                {
                    // Scans forward byte by byte until the first zero byte, to find the string
                    // length. For the bytes 41 42 00, length ends at 2.
                    var length = 0;
                    while (Marshal.ReadByte(_securityOptionPassword.lpszComment, length) != 0x00) length++;

                    // Copies exactly length bytes. The terminating zero is left out, so the
                    // decoded string has no trailing null character.
                    var bytes = new byte[length];
                    Marshal.Copy(_securityOptionPassword.lpszComment, bytes, 0, length);

                    securityOptionPassword.Comment.Value = System.Text.Encoding.UTF8.GetString(bytes);
                }
                catch
                {
                    // Any exception while reading or decoding the comment leaves Comment as an
                    // empty string instead of propagating to the caller.
                    securityOptionPassword.Comment.Value = "";
                }
            }
            else
            {
                // Marshal.PtrToStringAnsi returns null for a zero pointer, so in this branch
                // Comment can be null rather than empty.
                securityOptionPassword.Comment.Value = Marshal.PtrToStringAnsi(_securityOptionPassword.lpszComment);
            }
            return securityOptionPassword;
        }

        /// <summary>
        /// Copies the PKI security settings: permission flags, the number of full-access
        /// certificates, and the error status with the index of the first failing certificate.
        /// </summary>
        static XDW_SECURITY_OPTION_PKI conv(_XDW_SECURITY_OPTION_PKI _securityOptionPki)
        {
            XDW_SECURITY_OPTION_PKI securityOptionPki = new XDW_SECURITY_OPTION_PKI();
            securityOptionPki.Permission.Value = (XDW_PERM)_securityOptionPki.nPermission;
            securityOptionPki.FullAccessCertsNum.Value = _securityOptionPki.nFullAccessCertsNum;
            securityOptionPki.ErrorStatus.Value = _securityOptionPki.nErrorStatus;
            securityOptionPki.FirstErrorCert.Value = _securityOptionPki.nFirstErrorCert;
            return securityOptionPki;
        }

        /// <summary>
        /// Only the authentication mode is carried over from the native protect option.
        /// </summary>
        static XDW_PROTECT_OPTION conv(_XDW_PROTECT_OPTION _protectOption)
        {
            XDW_PROTECT_OPTION protectOption = new XDW_PROTECT_OPTION();
            protectOption.AuthMode.Value = (XDW_AUTH)_protectOption.nAuthMode;
            return protectOption;
        }

        /// <summary>
        /// Same as the protect option: the single native auth-mode code becomes XDW_AUTH.
        /// </summary>
        static XDW_RELEASE_PROTECTION_OPTION conv(_XDW_RELEASE_PROTECTION_OPTION _releaseProtectionOption)
        {
            XDW_RELEASE_PROTECTION_OPTION releaseProtectionOption = new XDW_RELEASE_PROTECTION_OPTION();
            releaseProtectionOption.AuthMode.Value = (XDW_AUTH)_releaseProtectionOption.nAuthMode;
            return releaseProtectionOption;
        }

        /// <summary>
        /// Copies the signature kind, its page, and its position and size on the page.
        /// </summary>
        static XDW_SIGNATURE_INFO_V5 conv(_XDW_SIGNATURE_INFO_V5 _signatureInfo)
        {
            XDW_SIGNATURE_INFO_V5 signatureInfo = new XDW_SIGNATURE_INFO_V5();
            signatureInfo.SignatureType.Value = (XDW_SIGNATURE)_signatureInfo.nSignatureType;
            signatureInfo.Page.Value = _signatureInfo.nPage;
            signatureInfo.HorPos.Value = _signatureInfo.nHorPos;
            signatureInfo.VerPos.Value = _signatureInfo.nVerPos;
            signatureInfo.Width.Value = _signatureInfo.nWidth;
            signatureInfo.Height.Value = _signatureInfo.nHeight;
            // The native signing time is a count of seconds, stored through UtcTotalSeconds rather
            // than as a Value.
            signatureInfo.SignedTime.UtcTotalSeconds = _signatureInfo.nSignedTime;
            return signatureInfo;
        }

        /// <summary>
        /// Copies the stamp-signature strings and verification results. The validity date uses the
        /// same seconds-based UtcTotalSeconds setter as the signing time.
        /// </summary>
        static XDW_SIGNATURE_STAMP_INFO_V5 conv(_XDW_SIGNATURE_STAMP_INFO_V5 _signatureStampInfo)
        {
            XDW_SIGNATURE_STAMP_INFO_V5 signatureStampInfo = new XDW_SIGNATURE_STAMP_INFO_V5();
            signatureStampInfo.StampName.Value = _signatureStampInfo.lpszStampName;
            signatureStampInfo.OwnerName.Value = _signatureStampInfo.lpszOwnerName;
            signatureStampInfo.ValidDate.UtcTotalSeconds = _signatureStampInfo.nValidDate;
            signatureStampInfo.Remarks.Value = _signatureStampInfo.lpszRemarks;
            signatureStampInfo.DocVerificationStatus.Value = (XDW_SIGNATURE_STAMP_DOC)_signatureStampInfo.nDocVerificationStatus;
            signatureStampInfo.StampVerificationStatus.Value = (XDW_SIGNATURE_STAMP_STAMP)_signatureStampInfo.nStampVerificationStatus;
            return signatureStampInfo;
        }

        /// <summary>
        /// Copies the certificate descriptive strings. The NotBefore and NotAfter dates are kept as
        /// strings, not parsed.
        /// </summary>
        static XDW_SIGNATURE_PKI_INFO_V5 conv(_XDW_SIGNATURE_PKI_INFO_V5 _signaturePkiInfo)
        {
            XDW_SIGNATURE_PKI_INFO_V5 signaturePkiInfo = new XDW_SIGNATURE_PKI_INFO_V5();
            signaturePkiInfo.Module.Value = _signaturePkiInfo.lpszModule;
            signaturePkiInfo.SubjectDN.Value = _signaturePkiInfo.lpszSubjectDN;
            signaturePkiInfo.Subject.Value = _signaturePkiInfo.lpszSubject;
            signaturePkiInfo.IssuerDN.Value = _signaturePkiInfo.lpszIssuerDN;
            signaturePkiInfo.Issuer.Value = _signaturePkiInfo.lpszIssuer;
            signaturePkiInfo.NotBefore.Value = _signaturePkiInfo.lpszNotBefore;
            signaturePkiInfo.NotAfter.Value = _signaturePkiInfo.lpszNotAfter;
            signaturePkiInfo.Serial.Value = _signaturePkiInfo.lpszSerial;
            // A zero certificate pointer gives an empty array, never null, so callers can read
            // SignerCert.Length without a null check.
            if (_signaturePkiInfo.pSignerCert == IntPtr.Zero)
            {
                signaturePkiInfo.SignerCert = new byte[0];
            }
            else
            {
                // Otherwise the array is sized from nSignerCertSize, and that many bytes are
                // copied out of unmanaged memory. The pointer must refer to at least that many
                // readable bytes.
                signaturePkiInfo.SignerCert = new byte[_signaturePkiInfo.nSignerCertSize];
                Marshal.Copy(_signaturePkiInfo.pSignerCert, signaturePkiInfo.SignerCert, 0, _signaturePkiInfo.nSignerCertSize);
            }
            signaturePkiInfo.Remarks.Value = _signaturePkiInfo.lpszRemarks;
            // The signing time arrives as a string and is assigned through the Ja property, unlike
            // the other timestamps in this file, which use seconds.
            signaturePkiInfo.SigningTime.Ja = _signaturePkiInfo.lpszSigningTime;
            signaturePkiInfo.DocVerificationStatus.Value = (XDW_SIGNATURE_PKI_DOC)_signaturePkiInfo.nDocVerificationStatus;
            signaturePkiInfo.CertVerificationType.Value = (XDW_SIGNATURE_PKI_TYPE)_signaturePkiInfo.nCertVerificationType;
            signaturePkiInfo.CertVerificationStatus.Value = (XDW_SIGNATURE_PKI_CERT)_signaturePkiInfo.nCertVerificationStatus;
            return signaturePkiInfo;
        }

        /// <summary>
        /// Pairs the signature kind with the module's raw error status integer.
        /// </summary>
        static XDW_SIGNATURE_MODULE_STATUS conv(_XDW_SIGNATURE_MODULE_STATUS _signatureModuleStatus)
        {
            XDW_SIGNATURE_MODULE_STATUS signatureModuleStatus = new XDW_SIGNATURE_MODULE_STATUS();
            signatureModuleStatus.SignatureType.Value = (XDW_SIGNATURE)_signatureModuleStatus.nSignatureType;
            signatureModuleStatus.ErrorStatus.Value = _signatureModuleStatus.nErrorStatus;
            return signatureModuleStatus;
        }

        /// <summary>
        /// Copies the image-to-document creation settings: fit mode, compression, zoom, target size
        /// and the horizontal and vertical alignment enums.
        /// </summary>
        static XDW_CREATE_OPTION conv(_XDW_CREATE_OPTION _createOption)
        {
            XDW_CREATE_OPTION createOption = new XDW_CREATE_OPTION();
            createOption.FitImage.Value = (XDW_CREATE)_createOption.nFitImage;
            createOption.Compress.Value = (XDW_COMPRESS_CREATE)_createOption.nCompress;
            createOption.Zoom.Value = _createOption.nZoom;
            createOption.Width.Value = _createOption.nWidth;
            createOption.Height.Value = _createOption.nHeight;
            createOption.HorPos.Value = (XDW_CREATE_HOR_POS)_createOption.nHorPos;
            createOption.VerPos.Value = (XDW_CREATE_VER_POS)_createOption.nVerPos;
            return createOption;
        }

        /// <summary>
        /// The extended form replaces Zoom with ZoomDetail. The other fields are copied as in the
        /// basic create option.
        /// </summary>
        static XDW_CREATE_OPTION_EX conv(_XDW_CREATE_OPTION_EX _createOption)
        {
            var createOption = new XDW_CREATE_OPTION_EX();
            createOption.FitImage.Value = (XDW_CREATE)_createOption.nFitImage;
            createOption.Compress.Value = (XDW_COMPRESS_CREATE)_createOption.nCompress;
            createOption.Width.Value = _createOption.nWidth;
            createOption.Height.Value = _createOption.nHeight;
            createOption.HorPos.Value = (XDW_CREATE_HOR_POS)_createOption.nHorPos;
            createOption.VerPos.Value = (XDW_CREATE_VER_POS)_createOption.nVerPos;
            createOption.ZoomDetail.Value = _createOption.nZoomDetail;
            return createOption;
        }

        /// <summary>
        /// Adds the maximum paper-size enum to the extended create option fields.
        /// </summary>
        static XDW_CREATE_OPTION_EX2 conv(_XDW_CREATE_OPTION_EX2 _createOption)
        {
            var createOption = new XDW_CREATE_OPTION_EX2();
            createOption.FitImage.Value = (XDW_CREATE)_createOption.nFitImage;
            createOption.Compress.Value = (XDW_COMPRESS_CREATE)_createOption.nCompress;
            createOption.Width.Value = _createOption.nWidth;
            createOption.Height.Value = _createOption.nHeight;
            createOption.HorPos.Value = (XDW_CREATE_HOR_POS)_createOption.nHorPos;
            createOption.VerPos.Value = (XDW_CREATE_VER_POS)_createOption.nVerPos;
            createOption.ZoomDetail.Value = _createOption.nZoomDetail;
            createOption.MaxPaperSize.Value = (XDW_CREATE_MAX_PAPER_SIZE)_createOption.nMaxPaperSize;
            return createOption;
        }

        /// <summary>
        /// Copies the four edges as given. No check is made that left is not greater than right or
        /// that top is not greater than bottom.
        /// </summary>
        static XDW_RECT conv(_XDW_RECT _rect)
        {
            XDW_RECT rect = new XDW_RECT();
            rect.Left.Value = _rect.left;
            rect.Top.Value = _rect.top;
            rect.Right.Value = _rect.right;
            rect.Bottom.Value = _rect.bottom;
            return rect;
        }

        /// <summary>
        /// Wraps the native creation handle's dummy field as an IntPtr, in the same way as the
        /// other handles.
        /// </summary>
        static XDW_CREATE_HANDLE conv(_XDW_CREATE_HANDLE _createHandle)
        {
            var createHandle = new XDW_CREATE_HANDLE();
            createHandle.Value = (IntPtr)_createHandle.dummy;
            return createHandle;
        }

        /// <summary>
        /// Carries over only the flag that says whether to skip the specified application.
        /// </summary>
        static XDW_BEGIN_CREATE_OPTION conv(_XDW_BEGIN_CREATE_OPTION _createOption)
        {
            XDW_BEGIN_CREATE_OPTION createOption = new XDW_BEGIN_CREATE_OPTION();
            createOption.NoUseSpecifiedApp.Value = _createOption.bNoUseSpecifiedApp;
            return createOption;
        }

        /// <summary>
        /// Reports creation progress: the phase enum, the total page count and the current page.
        /// </summary>
        static XDW_CREATE_STATUS conv(_XDW_CREATE_STATUS _createStatus)
        {
            XDW_CREATE_STATUS createStatus = new XDW_CREATE_STATUS();
            createStatus.Phase.Value = (XDW_CRTP)_createStatus.phase;
            createStatus.TotalPage.Value = _createStatus.nTotalPage;
            createStatus.Page.Value = _createStatus.nPage;
            return createStatus;
        }

        /// <summary>
        /// Original-data info from the ANSI struct: size, a seconds-based date, and the
        /// already-marshalled name.
        /// </summary>
        static XDW_ORGDATA_INFO conv(_XDW_ORGDATA_INFO _originalDataInfo)
        {
            XDW_ORGDATA_INFO originalDataInfo = new XDW_ORGDATA_INFO();
            originalDataInfo.DataSize.Value = _originalDataInfo.nDataSize;
            originalDataInfo.Date.UtcTotalSeconds = _originalDataInfo.nDate;
            originalDataInfo.Name.Value = _originalDataInfo.szName;
            return originalDataInfo;
        }

        /// <summary>
        /// Wide-character variant, mapped to the same managed type as the ANSI overload above.
        /// </summary>
        static XDW_ORGDATA_INFO conv(_XDW_ORGDATA_INFOW _originalDataInfo)
        {
            XDW_ORGDATA_INFO originalDataInfo = new XDW_ORGDATA_INFO();
            originalDataInfo.DataSize.Value = _originalDataInfo.nDataSize;
            originalDataInfo.Date.UtcTotalSeconds = _originalDataInfo.nDate;
            originalDataInfo.Name.Value = _originalDataInfo.szName;
            return originalDataInfo;
        }

        /// <summary>
        /// The constructor colour and size are placeholders that the next two lines overwrite with
        /// the native values.
        /// </summary>
        static XDW_BINDER_INITIAL_DATA conv(_XDW_BINDER_INITIAL_DATA _binderInitialData)
        {
            XDW_BINDER_INITIAL_DATA binderInitialData = new XDW_BINDER_INITIAL_DATA(XDW_BINDER_COLOR.RED, XDW_SIZE.FREE);
            binderInitialData.BinderColor.Value = (XDW_BINDER_COLOR)_binderInitialData.nBinderColor;
            binderInitialData.BinderSize.Value = (XDW_SIZE)_binderInitialData.nBinderSize;
            // DocType is always set to BINDER here, whatever the native struct holds, because
            // binder initial data describe a binder.
            binderInitialData.BinderColor.DocType = XDW_DT.BINDER;
            binderInitialData.BinderSize.DocType = XDW_DT.BINDER;
            return binderInitialData;
        }

        /// <summary>
        /// Copies the folder path and its display name from the ANSI struct.
        /// </summary>
        static XDW_LINKROOTFOLDER_INFO conv(_XDW_LINKROOTFOLDER_INFO _linkRootFolder)
        {
            XDW_LINKROOTFOLDER_INFO linkRootFolderInfo = new XDW_LINKROOTFOLDER_INFO();
            linkRootFolderInfo.Path.Value = _linkRootFolder.szPath;
            linkRootFolderInfo.LinkRootFolderName.Value = _linkRootFolder.szLinkRootFolderName;
            return linkRootFolderInfo;
        }

        /// <summary>
        /// Wide-character variant, producing the same managed type as the ANSI overload.
        /// </summary>
        static XDW_LINKROOTFOLDER_INFO conv(_XDW_LINKROOTFOLDER_INFOW _linkRootFolder)
        {
            XDW_LINKROOTFOLDER_INFO linkRootFolderInfo = new XDW_LINKROOTFOLDER_INFO();
            linkRootFolderInfo.Path.Value = _linkRootFolder.szPath;
            linkRootFolderInfo.LinkRootFolderName.Value = _linkRootFolder.szLinkRootFolderName;
            return linkRootFolderInfo;
        }

        /// <summary>
        /// 属性名の文字列をEnmuに変換
        /// </summary>
        /// <param name="attributeName"></param>
        /// <returns></returns>
        static XDW_ATN convATN(string attributeName)
        {
            // An unknown attribute name falls back to XDW_ATN.Text, so an unrecognised or
            // misspelled name acts as if Text were requested.
            if (_XDW_STRING_TO_ATN.ContainsKey(attributeName)) return _XDW_STRING_TO_ATN[attributeName];
            return XDW_ATN.Text;
        }

        /// <summary>
        /// プロパティ名の文字列をEnmuに変換
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        static XDW_PROP convPROP(string propertyName)
        {
            // An unknown property name falls back to XDW_PROP.TITLE, so a wrong name reads or
            // writes the title rather than failing.
            if (_XDW_STRING_TO_PROP.ContainsKey(propertyName)) return _XDW_STRING_TO_PROP[propertyName];
            return XDW_PROP.TITLE;
        }

        /// <summary>
        /// XdwApp_GetAttributeType 相当
        /// </summary>
        /// <param name="attributeName"></param>
        /// <returns></returns>
        public static XDW_ATYPE getAttributeType(XDW_ATN attributeName)
        {
            // Returns -1 cast to XDW_ATYPE when the attribute has no type entry. Callers must
            // compare against that value, since it may not be a named member of the enum.
            if (_XDW_ATN_TO_ATYPE.ContainsKey(attributeName)) return _XDW_ATN_TO_ATYPE[attributeName];
            return (XDW_ATYPE)(-1);
        }

        /// <summary>
        /// XdwApp_GetAttributeType 相当
        /// </summary>
        /// <param name="attributeName"></param>
        /// <returns></returns>
        public static XDW_ATYPE getAttributeType(string attributeName)
        {
            // The name goes through convATN first, so an unknown string becomes Text. That unknown
            // name therefore gets Text's type when the table lists Text, and -1 only when Text is
            // missing too.
            var attribute = convATN(attributeName);
            if (_XDW_ATN_TO_ATYPE.ContainsKey(attribute)) return _XDW_ATN_TO_ATYPE[attribute];
            return (XDW_ATYPE)(-1);
        }

        #endregion 内部用メソッド
    }
}
