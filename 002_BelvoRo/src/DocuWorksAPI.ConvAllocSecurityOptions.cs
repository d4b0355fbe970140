/*
 * Converts managed DocuWorks option and information objects into native structure layouts held in
 * COM task memory, so they can be passed by pointer to native API calls. Each convAlloc overload
 * follows the same path: return if this instance already holds a block or the input is null,
 * allocate the top-level block and store its address in mPointer, fill an underscore-prefixed
 * mirror structure from the input's values, allocate extra blocks for any strings, byte arrays or
 * arrays the structure points to, then marshal the mirror into mPointer. Every block allocated
 * here is appended to mAllocInfo, the list the instance shares across all overloads. Each
 * constructor just runs the matching overload.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

namespace BelvoRo
{
    /// <summary>
    /// DocuWorks API.
    /// </summary>
    public static partial class DocuWorksAPI
    {
        /// <summary>
        /// Functions that converts memory.
        /// The memory allocated in the process is collectively discarded before the function of converting memory.
        /// You need not release it.
        /// </summary>
        private partial class ConvAlloc : IDisposable
        {
            /// <summary>
            /// Convert image option information structure.
            /// </summary>
            /// <param name="imageOption">Image option information.</param>
            /// <param name="imageOptionDetail">Image option details.</param>
            public void convAlloc(XDW_IMAGE_OPTION imageOption, XDW_IMAGE_OPTION_PDF imageOptionDetail)
            {
                // An instance converts one object at most: once mPointer is set, later calls
                // return without touching it. A null input also returns early and leaves mPointer
                // unchanged, so callers must be ready for that value rather than a filled block.
                if (mPointer != IntPtr.Zero || imageOption == null) return;

                // The mirror structures are value types built on the managed stack; nothing
                // reaches native memory until Marshal.StructureToPtr copies them, so all fields,
                // pointers included, must be set before that copy.
                _XDW_IMAGE_OPTION_EX _imageOption = new _XDW_IMAGE_OPTION_EX();
                _XDW_IMAGE_OPTION_PDF imageOptionPdf = new _XDW_IMAGE_OPTION_PDF();
                // The top-level block is sized from the mirror's marshaled layout, not its managed
                // size, and is recorded in mAllocInfo right away so it is tracked even if a later
                // step throws.
                mPointer = Marshal.AllocCoTaskMem(Marshal.SizeOf(_imageOption));
                mAllocInfo.Add(mPointer);
                // nSize records the marshaled size of the structure itself, the same value used
                // for the allocation above.
                _imageOption.nSize = Marshal.SizeOf(_imageOption);
                _imageOption.nDpi = imageOption.Dpi.Value;
                _imageOption.nColor = (int)imageOption.Color.Value;
                // The image type is a fixed value here and is not taken from imageOption; the only
                // detail block this method can attach is the PDF form.
                _imageOption.nImageType = 3;
                _imageOption.pDetailOption = IntPtr.Zero;
                // Without detail options pDetailOption stays IntPtr.Zero, so the outer structure
                // carries no detail pointer at all.
                if (imageOptionDetail != null)
                {
                    // The detail structure gets its own block, separate from mPointer; the outer
                    // structure only stores its address.
                    _imageOption.pDetailOption = Marshal.AllocCoTaskMem(Marshal.SizeOf(imageOptionPdf));
                    mAllocInfo.Add(_imageOption.pDetailOption);
                    imageOptionPdf.nSize = Marshal.SizeOf(imageOptionPdf);
                    imageOptionPdf.nCompress = (int)imageOptionDetail.Compress.Value;
                    imageOptionPdf.nConvertMethod = (int)imageOptionDetail.ConvertMethod.Value;
                    imageOptionPdf.nEndOfMultiPages = imageOptionDetail.EndOfMultiPages.Value;
                    // The detail block is written before the outer structure, and the outer
                    // structure's pDetailOption already holds its address, so the final copy below
                    // carries a valid pointer.
                    Marshal.StructureToPtr(imageOptionPdf, _imageOption.pDetailOption, false);
                }
                // fDeleteOld is false because the block is freshly allocated and uninitialized;
                // asking StructureToPtr to free old contents would try to release garbage
                // pointers.
                Marshal.StructureToPtr(_imageOption, mPointer, false);
            }

            /// <summary>
            /// Convert security option information structure. (Password security)
            /// </summary>
            /// <param name="securityOption">Security option information. (Password security)</param>
            /// <param name="protectType">Protect type.</param>
            public ConvAlloc(XDW_SECURITY_OPTION_PSWD securityOption, XDW_PROTECT protectType = XDW_PROTECT.NONE)
            {
                // Building with an option is the same as calling the overload; the protect type is
                // passed through because it decides how the comment string is encoded.
                convAlloc(securityOption, protectType);
            }
            /// <summary>
            /// Convert security option information structure. (Password security)
            /// </summary>
            /// <param name="securityOption">Security option information. (Password security)</param>
            /// <param name="protectType">Protect type.</param>
            public void convAlloc(XDW_SECURITY_OPTION_PSWD securityOption, XDW_PROTECT protectType = XDW_PROTECT.NONE)
            {
                // Same one-conversion guard as the other overloads; protectType is read only for
                // the comment encoding below.
                if (mPointer != IntPtr.Zero || securityOption == null) return;

                _XDW_SECURITY_OPTION_PSWD _securityOption = new _XDW_SECURITY_OPTION_PSWD();
                mPointer = Marshal.AllocCoTaskMem(Marshal.SizeOf(_securityOption));
                mAllocInfo.Add(mPointer);
                _securityOption.nSize = Marshal.SizeOf(_securityOption);
                _securityOption.nPermission = (int)securityOption.Permission.Value;
                // The two password strings are assigned straight into the mirror; how they are
                // laid out in native memory depends on the marshaling attributes of the mirror's
                // fields.
                _securityOption.szOpenPswd = securityOption.OpenPswd.Value;
                _securityOption.szFullAccessPswd = securityOption.FullAccessPswd.Value;
                // Only PSWD256 takes the UTF-8 path; every other protect type, including the
                // default NONE, uses the ANSI conversion in the else branch.
                if (protectType == XDW_PROTECT.PSWD256)
                {
                    // Encoding in case of protect type PSWD256.
                    byte[] bytes = Encoding.UTF8.GetBytes(securityOption.Comment.Value);
                    // One extra byte is allocated for the terminating zero, since GetBytes adds
                    // none. For example "abc" gives 3 bytes and a 4-byte block, while "é" gives 2
                    // UTF-8 bytes and a 3-byte block.
                    _securityOption.lpszComment = Marshal.AllocCoTaskMem((bytes.Length + 1));
                    mAllocInfo.Add(_securityOption.lpszComment);
                    Marshal.Copy(bytes, 0, _securityOption.lpszComment, bytes.Length);
                    // COM task memory is not zeroed, so the terminator must be written explicitly
                    // at offset bytes.Length, the first byte after the copied text.
                    Marshal.WriteByte(_securityOption.lpszComment, bytes.Length, 0x00);
                }
                else
                {
                    // StringToCoTaskMemAnsi converts with the system ANSI code page and appends
                    // the terminator itself, so no extra byte handling is needed on this path.
                    _securityOption.lpszComment = Marshal.StringToCoTaskMemAnsi(securityOption.Comment.Value);
                    mAllocInfo.Add(_securityOption.lpszComment);
                }
                // The comment pointer set in either branch is now part of the mirror, and this
                // copy places it in the block at mPointer.
                Marshal.StructureToPtr(_securityOption, mPointer, false);
            }

            /// <summary>
            /// Convert security option information structure.
            /// </summary>
            /// <param name="securityOption">Security option information.</param>
            public ConvAlloc(XDW_SECURITY_OPTION_PKI securityOption)
            {
                // Converts immediately through the PKI security overload.
                convAlloc(securityOption);
            }
            /// <summary>
            /// Convert security option information structure.
            /// </summary>
            /// <param name="securityOption">Security option information.</param>
            public void convAlloc(XDW_SECURITY_OPTION_PKI securityOption)
            {
                // The certificate list is laid out as one contiguous array of certificate
                // descriptors, each pointing at its own block of DER bytes.
                if (mPointer != IntPtr.Zero || securityOption == null) return;

                _XDW_SECURITY_OPTION_PKI _securityOption = new _XDW_SECURITY_OPTION_PKI();
                mPointer = Marshal.AllocCoTaskMem(Marshal.SizeOf(_securityOption));
                mAllocInfo.Add(mPointer);
                _securityOption.nSize = Marshal.SizeOf(_securityOption);
                _securityOption.nPermission = (int)securityOption.Permission.Value;
                // Count and pointer start as zero and null so a missing or empty Certs array
                // yields a structure with no certificate list.
                _securityOption.nCertsNum = 0;
                _securityOption.lpxdcCerts = IntPtr.Zero;
                // Both null and zero-length arrays are treated alike and skip all certificate
                // allocation.
                if (securityOption.Certs != null && securityOption.Certs.Length > 0)
                {
                    _XDW_DER_CERTIFICATE _derCertificate = new _XDW_DER_CERTIFICATE();
                    _securityOption.nCertsNum = securityOption.Certs.Length;
                    // One block holds all descriptors back to back: element size times nCertsNum
                    // bytes.
                    _securityOption.lpxdcCerts = Marshal.AllocCoTaskMem(Marshal.SizeOf(_derCertificate) * _securityOption.nCertsNum);
                    mAllocInfo.Add(_securityOption.lpxdcCerts);
                    // The single _derCertificate mirror is reused for every element; both of its
                    // fields are overwritten on each pass before it is copied, so no value leaks
                    // from the previous certificate.
                    for (int i = 0; i < _securityOption.nCertsNum; i++)
                    {
                        _derCertificate.nCertSize = securityOption.Certs[i].Cert.Length;
                        // Each certificate's bytes get their own block of exactly Cert.Length
                        // bytes, and the descriptor stores that length beside the pointer.
                        _derCertificate.pCert = Marshal.AllocCoTaskMem(_derCertificate.nCertSize);
                        Marshal.Copy(securityOption.Certs[i].Cert, 0, _derCertificate.pCert, _derCertificate.nCertSize);
                        mAllocInfo.Add(_derCertificate.pCert);
                        // Element i lands at the array base plus i times the descriptor size; if a
                        // descriptor were 16 bytes, the third certificate (i = 2) would be written
                        // at offset 32.
                        Marshal.StructureToPtr(_derCertificate, (IntPtr)(_securityOption.lpxdcCerts + (Marshal.SizeOf(_derCertificate) * i)), false);
                    }
                }
                // The full-access count and the error fields are copied from the input as given
                // and are not derived from the Certs array.
                _securityOption.nFullAccessCertsNum = securityOption.FullAccessCertsNum.Value;
                _securityOption.nErrorStatus = securityOption.ErrorStatus.Value;
                _securityOption.nFirstErrorCert = securityOption.FirstErrorCert.Value;
                // The outer structure is written last, after lpxdcCerts and nCertsNum are final,
                // so the native copy points at the filled descriptor array.
                Marshal.StructureToPtr(_securityOption, mPointer, false);
            }

            /// <summary>
            /// Convert protect option information structure.
            /// </summary>
            /// <param name="protectOption">Protection option information.</param>
            public ConvAlloc(XDW_PROTECT_OPTION protectOption)
            {
                // Converts immediately through the protect option overload.
                convAlloc(protectOption);
            }
            /// <summary>
            /// Convert protect option information structure.
            /// </summary>
            /// <param name="protectOption">Protection option information.</param>
            public void convAlloc(XDW_PROTECT_OPTION protectOption)
            {
                // The protect option carries only its size and an authentication mode, so one
                // block is all it needs.
                if (mPointer != IntPtr.Zero || protectOption == null) return;

                _XDW_PROTECT_OPTION _protectOption = new _XDW_PROTECT_OPTION();
                mPointer = Marshal.AllocCoTaskMem(Marshal.SizeOf(_protectOption));
                mAllocInfo.Add(mPointer);
                _protectOption.nSize = Marshal.SizeOf(_protectOption);
                // The enum is stored as its underlying int value.
                _protectOption.nAuthMode = (int)protectOption.AuthMode.Value;
                Marshal.StructureToPtr(_protectOption, mPointer, false);
            }

            /// <summary>
            /// Convert release protection option information structure.
            /// </summary>
            /// <param name="releaseProtectionOption">Release protection option information.</param>
            public ConvAlloc(XDW_RELEASE_PROTECTION_OPTION releaseProtectionOption)
            {
                // Converts immediately through the release protection overload.
                convAlloc(releaseProtectionOption);
            }
            /// <summary>
            /// Convert release protection option information structure.
            /// </summary>
            /// <param name="releaseProtectionOption">Release protection option information.</param>
            public void convAlloc(XDW_RELEASE_PROTECTION_OPTION releaseProtectionOption)
            {
                // Mirrors the protect option conversion: a single block holding size and
                // authentication mode.
                if (mPointer != IntPtr.Zero || releaseProtectionOption == null) return;

                _XDW_RELEASE_PROTECTION_OPTION _releaseProtectionOption = new _XDW_RELEASE_PROTECTION_OPTION();
                mPointer = Marshal.AllocCoTaskMem(Marshal.SizeOf(_releaseProtectionOption));
                mAllocInfo.Add(mPointer);
                _releaseProtectionOption.nSize = Marshal.SizeOf(_releaseProtectionOption);
                _releaseProtectionOption.nAuthMode = (int)releaseProtectionOption.AuthMode.Value;
                Marshal.StructureToPtr(_releaseProtectionOption, mPointer, false);
            }

            /// <summary>
            /// Convert signature option information structure.
            /// </summary>
            /// <param name="signatureOption">Signature option information.</param>
            public ConvAlloc(XDW_SIGNATURE_OPTION_V5 signatureOption)
            {
                // Converts immediately through the signature option overload.
                convAlloc(signatureOption);
            }
            /// <summary>
            /// Convert signature option information structure.
            /// </summary>
            /// <param name="signatureOption">Signature option information.</param>
            public void convAlloc(XDW_SIGNATURE_OPTION_V5 signatureOption)
            {
                // The signature option is flat: page, position and signature type, with no nested
                // pointers.
                if (mPointer != IntPtr.Zero || signatureOption == null) return;

                _XDW_SIGNATURE_OPTION_V5 _signatureOption = new _XDW_SIGNATURE_OPTION_V5();
                mPointer = Marshal.AllocCoTaskMem(Marshal.SizeOf(_signatureOption));
                mAllocInfo.Add(mPointer);
                _signatureOption.nSize = Marshal.SizeOf(_signatureOption);
                // Page and positions are copied unchanged; no range checking happens here.
                _signatureOption.nPage = signatureOption.Page.Value;
                _signatureOption.nHorPos = signatureOption.HorPos.Value;
                _signatureOption.nVerPos = signatureOption.VerPos.Value;
                // The signature type enum is stored as its int value, like the other enum fields
                // in this class.
                _signatureOption.nSignatureType = (int)signatureOption.SignatureType.Value;
                Marshal.StructureToPtr(_signatureOption, mPointer, false);
            }

            /// <summary>
            /// Convert signature module option information structure. (PKI)
            /// </summary>
            /// <param name="signatureModuleOptionPki">Signature module option information. (PKI)</param>
            public ConvAlloc(XDW_SIGNATURE_MODULE_OPTION_PKI signatureModuleOptionPki)
            {
                // Converts immediately through the PKI signature module overload.
                convAlloc(signatureModuleOptionPki);
            }
            /// <summary>
            /// Convert signature module option information structure. (PKI)
            /// </summary>
            /// <param name="signatureModuleOptionPki">Signature module option information. (PKI)</param>
            public void convAlloc(XDW_SIGNATURE_MODULE_OPTION_PKI signatureModuleOptionPki)
            {
                // The signer certificate, when present, is copied into a separate block that this
                // structure points at.
                if (mPointer != IntPtr.Zero || signatureModuleOptionPki == null) return;

                _XDW_SIGNATURE_MODULE_OPTION_PKI _signatureModuleOptionPki = new _XDW_SIGNATURE_MODULE_OPTION_PKI();
                mPointer = Marshal.AllocCoTaskMem(Marshal.SizeOf(_signatureModuleOptionPki));
                mAllocInfo.Add(mPointer);
                _signatureModuleOptionPki.nSize = Marshal.SizeOf(_signatureModuleOptionPki);
                // Pointer and size default to zero so that a null SignerCert yields an empty
                // certificate reference rather than stale memory.
                _signatureModuleOptionPki.pSignerCert = IntPtr.Zero;
                _signatureModuleOptionPki.nSignerCertSize = 0;
                // Only null is tested here; an empty array still goes through allocation and copy
                // with length zero.
                if (signatureModuleOptionPki.SignerCert != null)
                {
                    IntPtr ptr = Marshal.AllocCoTaskMem(signatureModuleOptionPki.SignerCert.Length);
                    mAllocInfo.Add(ptr);
                    // The bytes are copied before pointer and size are set in the mirror, and both
                    // fields come from the same array length, so they always agree.
                    Marshal.Copy(signatureModuleOptionPki.SignerCert, 0, ptr, signatureModuleOptionPki.SignerCert.Length);
                    _signatureModuleOptionPki.pSignerCert = ptr;
                    _signatureModuleOptionPki.nSignerCertSize = signatureModuleOptionPki.SignerCert.Length;
                }
                // The mirror is written after the certificate pointer is in place.
                Marshal.StructureToPtr(_signatureModuleOptionPki, mPointer, false);
            }

            /// <summary>
            /// Convert signature module status information structure.
            /// </summary>
            /// <param name="signatureModuleStatus">Signature module status information.</param>
            public ConvAlloc(XDW_SIGNATURE_MODULE_STATUS signatureModuleStatus)
            {
                // Converts immediately through the signature module status overload.
                convAlloc(signatureModuleStatus);
            }
            /// <summary>
            /// Convert signature module status information structure.
            /// </summary>
            /// <param name="signatureModuleStatus">Signature module status information.</param>
            public void convAlloc(XDW_SIGNATURE_MODULE_STATUS signatureModuleStatus)
            {
                // Flat structure: signature type and error status only, no nested blocks.
                if (mPointer != IntPtr.Zero || signatureModuleStatus == null) return;

                _XDW_SIGNATURE_MODULE_STATUS _signatureModuleStatus = new _XDW_SIGNATURE_MODULE_STATUS();
                mPointer = Marshal.AllocCoTaskMem(Marshal.SizeOf(_signatureModuleStatus));
                mAllocInfo.Add(mPointer);
                _signatureModuleStatus.nSize = Marshal.SizeOf(_signatureModuleStatus);
                // Type is cast from its enum, while the error status is copied as a plain value.
                _signatureModuleStatus.nSignatureType = (int)signatureModuleStatus.SignatureType.Value;
                _signatureModuleStatus.nErrorStatus = signatureModuleStatus.ErrorStatus.Value;
                Marshal.StructureToPtr(_signatureModuleStatus, mPointer, false);
            }

            /// <summary>
            /// Convert signature information structure.
            /// </summary>
            /// <param name="signatureInfo">Signature information.</param>
            public ConvAlloc(XDW_SIGNATURE_INFO_V5 signatureInfo)
            {
                // Converts immediately through the signature information overload.
                convAlloc(signatureInfo);
            }
            /// <summary>
            /// Convert signature information structure.
            /// </summary>
            /// <param name="signatureInfo">Signature information.</param>
            public void convAlloc(XDW_SIGNATURE_INFO_V5 signatureInfo)
            {
                // Flat structure holding type, placement, size and signing time.
                if (mPointer != IntPtr.Zero || signatureInfo == null) return;

                _XDW_SIGNATURE_INFO_V5 _signatureInfo = new _XDW_SIGNATURE_INFO_V5();
                mPointer = Marshal.AllocCoTaskMem(Marshal.SizeOf(_signatureInfo));
                mAllocInfo.Add(mPointer);
                _signatureInfo.nSize = Marshal.SizeOf(_signatureInfo);
                _signatureInfo.nSignatureType = (int)signatureInfo.SignatureType.Value;
                _signatureInfo.nPage = signatureInfo.Page.Value;
                _signatureInfo.nHorPos = signatureInfo.HorPos.Value;
                _signatureInfo.nVerPos = signatureInfo.VerPos.Value;
                _signatureInfo.nWidth = signatureInfo.Width.Value;
                _signatureInfo.nHeight = signatureInfo.Height.Value;
                // The signing time is stored as the value of the input's UtcTotalSeconds property
                // rather than as a date object.
                _signatureInfo.nSignedTime = signatureInfo.SignedTime.UtcTotalSeconds;
                Marshal.StructureToPtr(_signatureInfo, mPointer, false);
            }

            /// <summary>
            /// Convert signature stamp information structure.
            /// </summary>
            /// <param name="signatureStampInfo">Signature stamp information.</param>
            public ConvAlloc(XDW_SIGNATURE_STAMP_INFO_V5 signatureStampInfo)
            {
                // Converts immediately through the signature stamp information overload.
                convAlloc(signatureStampInfo);
            }
            /// <summary>
            /// Convert signature stamp information structure.
            /// </summary>
            /// <param name="signatureStampInfo">Signature stamp information.</param>
            public void convAlloc(XDW_SIGNATURE_STAMP_INFO_V5 signatureStampInfo)
            {
                // The stamp structure mixes strings, a time value and verification statuses, with
                // no block allocated beyond mPointer.
                if (mPointer != IntPtr.Zero || signatureStampInfo == null) return;

                _XDW_SIGNATURE_STAMP_INFO_V5 _signatureStampInfo = new _XDW_SIGNATURE_STAMP_INFO_V5();
                mPointer = Marshal.AllocCoTaskMem(Marshal.SizeOf(_signatureStampInfo));
                mAllocInfo.Add(mPointer);
                _signatureStampInfo.nSize = Marshal.SizeOf(_signatureStampInfo);
                // The string fields are assigned directly, like the password strings above; unlike
                // the comment strings they get no explicit allocation here and are not added to
                // mAllocInfo.
                _signatureStampInfo.lpszStampName = signatureStampInfo.StampName.Value;
                _signatureStampInfo.lpszOwnerName = signatureStampInfo.OwnerName.Value;
                // The valid date uses the same UtcTotalSeconds form as the signed time in the
                // signature information overload.
                _signatureStampInfo.nValidDate = signatureStampInfo.ValidDate.UtcTotalSeconds;
                _signatureStampInfo.lpszRemarks = signatureStampInfo.Remarks.Value;
                _signatureStampInfo.nDocVerificationStatus = (int)signatureStampInfo.DocVerificationStatus.Value;
                _signatureStampInfo.nStampVerificationStatus = (int)signatureStampInfo.StampVerificationStatus.Value;
                Marshal.StructureToPtr(_signatureStampInfo, mPointer, false);
            }

            /// <summary>
            /// Convert signature PKI information structure.
            /// </summary>
            /// <param name="signaturePkiInfo">Signature PKI information.</param>
            public ConvAlloc(XDW_SIGNATURE_PKI_INFO_V5 signaturePkiInfo)
            {
                // Converts immediately through the PKI signature information overload.
                convAlloc(signaturePkiInfo);
            }
            /// <summary>
            /// Convert signature PKI information structure.
            /// </summary>
            /// <param name="signaturePkiInfo">Signature PKI information.</param>
            public void convAlloc(XDW_SIGNATURE_PKI_INFO_V5 signaturePkiInfo)
            {
                // Combines directly assigned strings with an optional signer certificate that, as
                // in the signature module overload, gets its own block.
                if (mPointer != IntPtr.Zero || signaturePkiInfo == null) return;

                _XDW_SIGNATURE_PKI_INFO_V5 _signaturePkiInfo = new _XDW_SIGNATURE_PKI_INFO_V5();
                mPointer = Marshal.AllocCoTaskMem(Marshal.SizeOf(_signaturePkiInfo));
                mAllocInfo.Add(mPointer);
                _signaturePkiInfo.nSize = Marshal.SizeOf(_signaturePkiInfo);
                // Module, subject, issuer, validity and serial values are assigned straight from
                // the input's Value properties.
                _signaturePkiInfo.lpszModule = signaturePkiInfo.Module.Value;
                _signaturePkiInfo.lpszSubjectDN = signaturePkiInfo.SubjectDN.Value;
                _signaturePkiInfo.lpszSubject = signaturePkiInfo.Subject.Value;
                _signaturePkiInfo.lpszIssuerDN = signaturePkiInfo.IssuerDN.Value;
                _signaturePkiInfo.lpszIssuer = signaturePkiInfo.Issuer.Value;
                _signaturePkiInfo.lpszNotBefore = signaturePkiInfo.NotBefore.Value;
                _signaturePkiInfo.lpszNotAfter = signaturePkiInfo.NotAfter.Value;
                _signaturePkiInfo.lpszSerial = signaturePkiInfo.Serial.Value;
                // Pointer and size start empty; they are filled only in the branch below when
                // SignerCert is present.
                _signaturePkiInfo.pSignerCert = IntPtr.Zero;
                _signaturePkiInfo.nSignerCertSize = 0;
                _signaturePkiInfo.lpszRemarks = signaturePkiInfo.Remarks.Value;
                // The signing time is taken from the Ja property as it stands, not from
                // UtcTotalSeconds as in the other signature structures.
                _signaturePkiInfo.lpszSigningTime = signaturePkiInfo.SigningTime.Ja;
                _signaturePkiInfo.nDocVerificationStatus = (int)signaturePkiInfo.DocVerificationStatus.Value;
                _signaturePkiInfo.nCertVerificationType = (int)signaturePkiInfo.CertVerificationType.Value;
                _signaturePkiInfo.nCertVerificationStatus = (int)signaturePkiInfo.CertVerificationStatus.Value;
                // Same copy pattern as the signature module option: one block sized to the
                // certificate, with pointer and size set together.
                if (signaturePkiInfo.SignerCert != null)
                {
                    IntPtr ptr = Marshal.AllocCoTaskMem(signaturePkiInfo.SignerCert.Length);
                    mAllocInfo.Add(ptr);
                    Marshal.Copy(signaturePkiInfo.SignerCert, 0, ptr, signaturePkiInfo.SignerCert.Length);
                    _signaturePkiInfo.pSignerCert = ptr;
                    _signaturePkiInfo.nSignerCertSize = signaturePkiInfo.SignerCert.Length;
                }
                // The outer structure is written after the certificate pointer is final.
                Marshal.StructureToPtr(_signaturePkiInfo, mPointer, false);
            }

            /// <summary>
            /// Convert image conversion option information structure.
            /// </summary>
            /// <param name="createOption">Image conversion option information.</param>
            public ConvAlloc(XDW_CREATE_OPTION createOption)
            {
                // Converts immediately through the basic create option overload.
                convAlloc(createOption);
            }
            /// <summary>
            /// Convert image conversion option information structure.
            /// </summary>
            /// <param name="createOption">Image conversion option information.</param>
            public void convAlloc(XDW_CREATE_OPTION createOption)
            {
                // Flat structure of fit, compression, zoom, size and alignment settings.
                if (mPointer != IntPtr.Zero || createOption == null) return;

                _XDW_CREATE_OPTION _createOption = new _XDW_CREATE_OPTION();
                mPointer = Marshal.AllocCoTaskMem(Marshal.SizeOf(_createOption));
                mAllocInfo.Add(mPointer);
                _createOption.nSize = Marshal.SizeOf(_createOption);
                _createOption.nFitImage = (int)createOption.FitImage.Value;
                _createOption.nCompress = (int)createOption.Compress.Value;
                // This version carries a plain Zoom value; the EX and EX2 versions below carry
                // ZoomDetail instead.
                _createOption.nZoom = createOption.Zoom.Value;
                _createOption.nWidth = createOption.Width.Value;
                _createOption.nHeight = createOption.Height.Value;
                _createOption.nHorPos = (int)createOption.HorPos.Value;
                _createOption.nVerPos = (int)createOption.VerPos.Value;
                Marshal.StructureToPtr(_createOption, mPointer, false);
            }
            /// <summary>
            /// Convert image conversion option information structure.
            /// </summary>
            /// <param name="createOption">Image conversion option information.</param>
            public ConvAlloc(XDW_CREATE_OPTION_EX createOption)
            {
                // Converts immediately through the EX create option overload.
                convAlloc(createOption);
            }
            /// <summary>
            /// Convert image conversion option information structure.
            /// </summary>
            /// <param name="createOption">Image conversion option information.</param>
            public void convAlloc(XDW_CREATE_OPTION_EX createOption)
            {
                // Same fields as the basic create option, apart from the zoom value.
                if (mPointer != IntPtr.Zero || createOption == null) return;

                _XDW_CREATE_OPTION_EX _createOption = new _XDW_CREATE_OPTION_EX();
                mPointer = Marshal.AllocCoTaskMem(Marshal.SizeOf(_createOption));
                mAllocInfo.Add(mPointer);
                _createOption.nSize = Marshal.SizeOf(_createOption);
                _createOption.nFitImage = (int)createOption.FitImage.Value;
                _createOption.nCompress = (int)createOption.Compress.Value;
                _createOption.nWidth = createOption.Width.Value;
                _createOption.nHeight = createOption.Height.Value;
                _createOption.nHorPos = (int)createOption.HorPos.Value;
                _createOption.nVerPos = (int)createOption.VerPos.Value;
                // ZoomDetail takes the place of the basic version's Zoom field.
                _createOption.nZoomDetail = createOption.ZoomDetail.Value;
                Marshal.StructureToPtr(_createOption, mPointer, false);
            }
            /// <summary>
            /// Convert image conversion option information structure.
            /// </summary>
            /// <param name="createOption">Image conversion option information.</param>
            public ConvAlloc(XDW_CREATE_OPTION_EX2 createOption)
            {
                // Converts immediately through the EX2 create option overload.
                convAlloc(createOption);
            }
            /// <summary>
            /// Convert image conversion option information structure.
            /// </summary>
            /// <param name="createOption">Image conversion option information.</param>
            public void convAlloc(XDW_CREATE_OPTION_EX2 createOption)
            {
                // Extends the EX conversion with a maximum paper size field; the rest is copied
                // the same way.
                if (mPointer != IntPtr.Zero || createOption == null) return;

                _XDW_CREATE_OPTION_EX2 _createOption = new _XDW_CREATE_OPTION_EX2();
                mPointer = Marshal.AllocCoTaskMem(Marshal.SizeOf(_createOption));
                mAllocInfo.Add(mPointer);
                _createOption.nSize = Marshal.SizeOf(_createOption);
                _createOption.nFitImage = (int)createOption.FitImage.Value;
                _createOption.nCompress = (int)createOption.Compress.Value;
                _createOption.nWidth = createOption.Width.Value;
                _createOption.nHeight = createOption.Height.Value;
                _createOption.nHorPos = (int)createOption.HorPos.Value;
                _createOption.nVerPos = (int)createOption.VerPos.Value;
                _createOption.nZoomDetail = createOption.ZoomDetail.Value;
                // The paper size enum is stored as its int value.
                _createOption.nMaxPaperSize = (int)createOption.MaxPaperSize.Value;
                Marshal.StructureToPtr(_createOption, mPointer, false);
            }

            /// <summary>
            /// Text recognition conversion option information structure.
            /// </summary>
            /// <param name="ocrOption">Text recognition conversion option information.</param>
            public ConvAlloc(XDW_OCR_OPTION_V4 ocrOption)
            {
                // Converts immediately through the V4 OCR option overload.
                convAlloc(ocrOption);
            }
            /// <summary>
            /// Text recognition conversion option information structure.
            /// </summary>
            /// <param name="ocrOption">Text recognition conversion option information.</param>
            public void convAlloc(XDW_OCR_OPTION_V4 ocrOption)
            {
                // Flat OCR settings; the V5 overload below adds recognition areas on top of these
                // same fields.
                if (mPointer != IntPtr.Zero || ocrOption == null) return;

                _XDW_OCR_OPTION_V4 _ocrOption = new _XDW_OCR_OPTION_V4();
                mPointer = Marshal.AllocCoTaskMem(Marshal.SizeOf(_ocrOption));
                mAllocInfo.Add(mPointer);
                _ocrOption.nSize = Marshal.SizeOf(_ocrOption);
                // Each setting is copied from its Value; only the Japanese knowledge processing
                // value is stored without an int cast.
                _ocrOption.nNoiseReduction = (int)ocrOption.NoiseReduction.Value;
                _ocrOption.nLanguage = (int)ocrOption.Language.Value;
                _ocrOption.nInsertSpaceCharacter = (int)ocrOption.InsertSpaceCharacter.Value;
                _ocrOption.nJapaneseKnowledgeProcessing = ocrOption.JapaneseKnowledgeProcessing.Value;
                _ocrOption.nForm = (int)ocrOption.Form.Value;
                _ocrOption.nColumn = (int)ocrOption.Column.Value;
                _ocrOption.nDisplayProcess = (int)ocrOption.DisplayProcess.Value;
                _ocrOption.nAutoDeskew = (int)ocrOption.AutoDeskew.Value;
                Marshal.StructureToPtr(_ocrOption, mPointer, false);
            }
            /// <summary>
            /// Text recognition conversion option information structure.
            /// </summary>
            /// <param name="ocrOption">Text recognition conversion option information.</param>
            public ConvAlloc(XDW_OCR_OPTION_V5 ocrOption)
            {
                // Converts immediately through the V5 OCR option overload.
                convAlloc(ocrOption);
            }
            /// <summary>
            /// Text recognition conversion option information structure.
            /// </summary>
            /// <param name="ocrOption">Text recognition conversion option information.</param>
            public void convAlloc(XDW_OCR_OPTION_V5 ocrOption)
            {
                // Copies the same settings as V4, then optionally builds a list of recognition
                // rectangles reached through two levels of pointers.
                if (mPointer != IntPtr.Zero || ocrOption == null) return;

                _XDW_OCR_OPTION_V5 _ocrOption = new _XDW_OCR_OPTION_V5();
                mPointer = Marshal.AllocCoTaskMem(Marshal.SizeOf(_ocrOption));
                mAllocInfo.Add(mPointer);
                _ocrOption.nSize = Marshal.SizeOf(_ocrOption);
                _ocrOption.nNoiseReduction = (int)ocrOption.NoiseReduction.Value;
                _ocrOption.nLanguage = (int)ocrOption.Language.Value;
                _ocrOption.nInsertSpaceCharacter = (int)ocrOption.InsertSpaceCharacter.Value;
                _ocrOption.nJapaneseKnowledgeProcessing = ocrOption.JapaneseKnowledgeProcessing.Value;
                _ocrOption.nForm = (int)ocrOption.Form.Value;
                _ocrOption.nColumn = (int)ocrOption.Column.Value;
                _ocrOption.nDisplayProcess = (int)ocrOption.DisplayProcess.Value;
                _ocrOption.nAutoDeskew = (int)ocrOption.AutoDeskew.Value;
                // With no areas the count is zero and the pointer null, so a missing or empty
                // AreaRects array adds no blocks.
                _ocrOption.nAreaNum = 0;
                _ocrOption.pAreaRects = IntPtr.Zero;
                // Null and zero-length arrays are handled alike and skip all rectangle allocation.
                if (ocrOption.AreaRects != null && ocrOption.AreaRects.Length > 0)
                {
                    _XDW_RECT _rect = new _XDW_RECT();
                    _ocrOption.nAreaNum = ocrOption.AreaRects.Length;

                    // Allocate memory for the pointer to the rectangle array
                    _ocrOption.pAreaRects = Marshal.AllocCoTaskMem(Marshal.SizeOf(mPointer));
                    mAllocInfo.Add(_ocrOption.pAreaRects);

                    // Allocate memory for _XDW_RECT structures
                    IntPtr pArray = Marshal.AllocCoTaskMem(Marshal.SizeOf(_rect) * _ocrOption.nAreaNum);
                    // The array's address is written into the pointer-sized slot, completing the
                    // chain pAreaRects to slot to rectangles.
                    Marshal.WriteIntPtr(_ocrOption.pAreaRects, pArray);
                    mAllocInfo.Add(pArray);

                    // One _rect mirror is reused; all four sides are overwritten on each pass
                    // before it is copied.
                    for (int i = 0; i < _ocrOption.nAreaNum; i++)
                    {
                        _rect.left = ocrOption.AreaRects[i].Left.Value;
                        _rect.top = ocrOption.AreaRects[i].Top.Value;
                        _rect.right = ocrOption.AreaRects[i].Right.Value;
                        _rect.bottom = ocrOption.AreaRects[i].Bottom.Value;
                        // The offset is added to the base address as a 64-bit integer so the sum
                        // is not truncated on 64-bit processes. With two areas, the second
                        // rectangle (i = 1) is written one rectangle size past pArray.
                        Marshal.StructureToPtr(_rect, (IntPtr)(pArray.ToInt64() + (Marshal.SizeOf(_rect) * i)), false);
                    }
                }
                // The outer OCR structure is written last, once nAreaNum and pAreaRects are final.
                Marshal.StructureToPtr(_ocrOption, mPointer, false);
            }
            /// <summary>
            /// Text recognition conversion option information structure.
            /// </summary>
            /// <param name="ocrOption">Text recognition conversion option information.</param>
            public ConvAlloc(XDW_OCR_OPTION_V5_EX ocrOption)
            {
                // Like the other constructors, converts immediately by calling the convAlloc
                // overload that matches the extended V5 OCR option type.
                convAlloc(ocrOption);
            }
        }
    }
}
