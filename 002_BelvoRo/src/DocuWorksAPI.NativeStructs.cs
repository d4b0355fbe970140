/*
 * Declares private structs that the DocuWorksAPI partial class can pass to and from unmanaged code
 * through interop. Field order and types fix the native memory layout, so reordering, adding or
 * retyping a member changes every offset after it. Structs without a StructLayout attribute still
 * get sequential layout, the C# default, but their ByValTStr strings use the default ANSI
 * character set; only _XDW_ORGDATA_INFOW asks for Unicode.
 */
using System.Runtime.InteropServices;

namespace BelvoRo
{
    public static partial class DocuWorksAPI
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct _XDW_ORGDATA_INFOW
        {
            /// <summary>
            /// With Unicode marshalling the struct takes 12 bytes of ints plus 256 UTF-16
            /// characters, 12 + 512 = 524 bytes.
            /// </summary>
            public int nSize;

            public int nDataSize;

            public int nDate;

            /// <summary>
            /// Inline fixed buffer of 256 UTF-16 characters. On marshalling, a longer string is cut
            /// so the terminating null still fits, which leaves at most 255 characters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string szName;
        }

        /// <summary>
        /// There is no explicit StructLayout, yet the fields stay in declared order: three ints, 12
        /// bytes.
        /// </summary>
        private struct _XDW_PAGE_COLOR_INFO
        {
            public int nSize;

            public int nColor;

            public int nImageDepth;
        }

        /// <summary>
        /// Eight ints in a row with no padding, 32 bytes.
        /// </summary>
        private struct _XDW_PAGE_INFO
        {
            public int nSize;

            public int nWidth;

            public int nHeight;

            public int nPageType;

            public int nHorRes;

            public int nVerRes;

            public int nCompressType;

            public int nAnnotations;
        }

        /// <summary>
        /// The first eight fields repeat _XDW_PAGE_INFO in the same order, then seven more ints
        /// follow, 15 × 4 = 60 bytes.
        /// </summary>
        private struct _XDW_PAGE_INFO_EX
        {
            public int nSize;

            public int nWidth;

            public int nHeight;

            public int nPageType;

            public int nHorRes;

            public int nVerRes;

            public int nCompressType;

            public int nAnnotations;

            public int nDegree;

            public int nOrgWidth;

            public int nOrgHeight;

            public int nOrgHorRes;

            public int nOrgVerRes;

            public int nImageWidth;

            public int nImageHeight;
        }

        private struct _XDW_POINT
        {
            public int x;

            public int y;
        }

        private struct _XDW_PROTECTION_INFO
        {
            public int nSize;

            public int nProtectType;

            public int nPermission;
        }

        private struct _XDW_PROTECT_OPTION
        {
            public int nSize;

            public int nAuthMode;
        }

        /// <summary>
        /// Four ints in left, top, right, bottom order, 16 bytes.
        /// </summary>
        private struct _XDW_RECT
        {
            public int left;

            public int top;

            public int right;

            public int bottom;
        }

        private struct _XDW_RELEASE_PROTECTION_OPTION
        {
            public int nSize;

            public int nAuthMode;
        }

        private struct _XDW_SECURITY_OPTION_PKI
        {
            public int nSize;

            public int nPermission;

            /// <summary>
            /// A pointer-sized field, so padding depends on process bitness. On 64-bit it sits at
            /// offset 8 and the struct is 32 bytes; on 32-bit it is 28 bytes.
            /// </summary>
            public nint lpxdcCerts;

            public int nCertsNum;

            public int nFullAccessCertsNum;

            public int nErrorStatus;

            public int nFirstErrorCert;
        }

        private struct _XDW_SECURITY_OPTION_PSWD
        {
            public int nSize;

            public int nPermission;

            /// <summary>
            /// With no CharSet given, the 256 counts ANSI bytes rather than UTF-16 characters, so
            /// each password buffer is 256 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string szOpenPswd;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string szFullAccessPswd;

            /// <summary>
            /// The pointer follows 4 + 4 + 256 + 256 = 520 bytes, already 8-aligned, for 528 bytes
            /// on 64-bit and 524 on 32-bit.
            /// </summary>
            public nint lpszComment;
        }

        private struct _XDW_SIGNATURE_INFO_V5
        {
            public int nSize;

            public int nSignatureType;

            public int nPage;

            public int nHorPos;

            public int nVerPos;

            public int nWidth;

            public int nHeight;

            public int nSignedTime;
        }

        private struct _XDW_SIGNATURE_MODULE_OPTION_PKI
        {
            public int nSize;

            /// <summary>
            /// On 64-bit, four padding bytes after nSize move the pointer to offset 8, and the
            /// trailing int is padded to a 24-byte struct; on 32-bit the struct is 12 bytes.
            /// </summary>
            public nint pSignerCert;

            public int nSignerCertSize;
        }

        private struct _XDW_SIGNATURE_MODULE_STATUS
        {
            public int nSize;

            public int nSignatureType;

            public int nErrorStatus;
        }

        private struct _XDW_SIGNATURE_OPTION_V5
        {
            public int nSize;

            public int nPage;

            public int nHorPos;

            public int nVerPos;

            public int nSignatureType;
        }

        private struct _XDW_SIGNATURE_PKI_INFO_V5
        {
            public int nSize;

            /// <summary>
            /// The eight ANSI buffers before pSignerCert total 16 + 512 + 256 + 512 + 256 + 32 + 32
            /// + 64 = 1680 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string lpszModule;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public string lpszSubjectDN;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string lpszSubject;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public string lpszIssuerDN;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string lpszIssuer;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string lpszNotBefore;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string lpszNotAfter;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string lpszSerial;

            /// <summary>
            /// Starts after 4 + 1680 = 1684 bytes, so on 64-bit four padding bytes move it to 1688.
            /// </summary>
            public nint pSignerCert;

            public int nSignerCertSize;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string lpszRemarks;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string lpszSigningTime;

            public int nDocVerificationStatus;

            public int nCertVerificationType;

            public int nCertVerificationStatus;
        }

        private struct _XDW_SIGNATURE_STAMP_INFO_V5
        {
            public int nSize;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string lpszStampName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string lpszOwnerName;

            public int nValidDate;

            /// <summary>
            /// Largest inline buffer here, 1024 ANSI bytes, which puts the two trailing ints at
            /// offsets 1352 and 1356.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string lpszRemarks;

            public int nDocVerificationStatus;

            public int nStampVerificationStatus;
        }
    }
}
