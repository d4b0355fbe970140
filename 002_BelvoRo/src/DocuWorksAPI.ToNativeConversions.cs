/*
 * Builds the fixed-layout interop structs that native XDW calls take, from the public wrapper
 * objects, plus a few string helpers used for names. Each struct overload of conv creates a fresh
 * struct, sets its size field from Marshal.SizeOf, and copies and casts the wrapper's values only
 * when the wrapper is not null. A null wrapper therefore still yields a usable struct whose fields
 * stay at their zero defaults. Handle overloads wrap a single integer in a struct's dummy field.
 * Overloads with an extra object parameter exist only so that overload resolution can return the
 * wide-character struct instead of the narrow one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace BelvoRo
{
	#region Comment

	/// Object-based API for XDW API

	#endregion Comment
	public static partial class DocuWorksAPI
	{
		#region Comment

		/// It removes'_' directly after top of a string.
		/// Character string 
		/// It deletes'_' directly after top of a character string and comes back. 

		#endregion Comment

		private static string removeStartToUnderScore(string value)
		{
			// Every match of reStartIsUnderScore is replaced with nothing, so how much is removed
			// depends entirely on that pattern. If the pattern matches nothing, the string comes
			// back unchanged.
			return reStartIsUnderScore.Replace(value, "");
		}



		#region Comment

		/// When top of a string is numerical value, it adds'_'.
		/// Character string
		/// It adds'_'in the time when top of a string is numerical value, and it returns. 

		#endregion Comment

		private static string addUnderScoreToStartWhenStartIsNumeric(string value)
		{
			// In a .NET regex replacement, $0 stands for the whole match, so each match is kept
			// and an underscore is put in front of it. For example, if the pattern matched the
			// leading "3" of "3D", the result would be "_3D". Input with no match is returned as
			// is.
			return reStartIsNumeric.Replace(value, "_$0");
		}



		#region Comment

		/// Structure type conversion from public interface (.NET type) into internal definition(_ XDW_DOCUMENT_HANDLE) for interop
		/// Variable to input
		/// interop internal definition

		#endregion Comment

		private static _XDW_DOCUMENT_HANDLE conv(XDW_DOCUMENT_HANDLE documentHandle)
		{
			// An object initializer builds the handle struct directly. A null wrapper becomes
			// (int)IntPtr.Zero, which is 0, so callers can pass null to mean "no handle" without a
			// separate branch.
			return new _XDW_DOCUMENT_HANDLE()
			{
				dummy = documentHandle != null ? (int)documentHandle.Value : (int)IntPtr.Zero
			};
		}

		/// <summary>
		/// This follows the pattern shared by every struct overload below. The size field is filled
		/// before the null check, so even a null wrapper produces a struct that reports its correct
		/// size.
		/// </summary>
		private static _XDW_OPEN_MODE conv(XDW_OPEN_MODE openMode)
		{
			_XDW_OPEN_MODE result = new _XDW_OPEN_MODE();

			// Marshal.SizeOf gives the struct's unmanaged size, which is what a size-prefixed
			// native struct needs. It can differ from the managed size, so a hard-coded number or
			// sizeof would not be equivalent here.
			result.nSize = Marshal.SizeOf(result);

			// With a null wrapper, nOption stays 0, the default for an int field.
			if (openMode != null)
			{
				// The option value is cast to int because the interop struct stores enumerations
				// as plain ints.
				result.nOption = (int)openMode.Option.Value;
			}

			return result;
		}

		private static _XDW_OPEN_MODE_EX conv(XDW_OPEN_MODE_EX openMode)
		{
			_XDW_OPEN_MODE_EX result = new _XDW_OPEN_MODE_EX();

			// The size is taken from the extended struct, so nSize lets the receiver tell it apart
			// from the plain _XDW_OPEN_MODE.
			result.nSize = Marshal.SizeOf(result);

			if (openMode != null)
			{
				result.nOption = (int)openMode.Option.Value;
				// The authentication mode is copied together with the option. Both fields are set
				// only when the wrapper exists, and otherwise both stay 0.
				result.nAuthMode = (int)openMode.AuthMode.Value;
			}

			return result;
		}

		private static _XDW_DOCUMENT_INFO conv(XDW_DOCUMENT_INFO documentInfo)
		{
			_XDW_DOCUMENT_INFO result = new _XDW_DOCUMENT_INFO();

			// The document-info struct is filled field by field. Counts such as pages and
			// documents are copied unchanged, while enumeration-typed values are cast to int.
			result.nSize = Marshal.SizeOf(result);

			if (documentInfo != null)
			{
				result.nPages = documentInfo.Pages.Value;
				result.nVersion = documentInfo.Version.Value;
				result.nOriginalData = documentInfo.OriginalData.Value;
				result.nDocType = (int)documentInfo.DocType.Value;
				result.nPermission = (int)documentInfo.Permission.Value;
				result.nShowAnnotations = (int)documentInfo.ShowAnnotations.Value;
				result.nDocuments = documentInfo.Documents.Value;
				result.nBinderColor = (int)documentInfo.BinderColor.Value;
				result.nBinderSize = (int)documentInfo.BinderSize.Value;
			}

			return result;
		}

		/// <summary>
		/// The V10 struct carries the same fields as _XDW_DOCUMENT_INFO plus a custom binder
		/// colour, and it is sized separately by Marshal.SizeOf.
		/// </summary>
		private static _XDW_DOCUMENT_INFO_V10 conv(XDW_DOCUMENT_INFO_V10 documentInfo)
		{
			_XDW_DOCUMENT_INFO_V10 result = new _XDW_DOCUMENT_INFO_V10();

			result.nSize = Marshal.SizeOf(result);

			if (documentInfo != null)
			{
				result.nPages = documentInfo.Pages.Value;
				result.nVersion = documentInfo.Version.Value;
				result.nOriginalData = documentInfo.OriginalData.Value;
				result.nDocType = (int)documentInfo.DocType.Value;
				result.nPermission = (int)documentInfo.Permission.Value;
				result.nShowAnnotations = (int)documentInfo.ShowAnnotations.Value;
				result.nDocuments = documentInfo.Documents.Value;
				result.nBinderColor = (int)documentInfo.BinderColor.Value;
				result.nBinderSize = (int)documentInfo.BinderSize.Value;
				// Only the custom colour passes through ConvertColorCode_RGB_to_BGR before it is
				// stored. nBinderColor above is cast straight to int.
				result.nBinderColorCustom = ConvertColorCode_RGB_to_BGR(documentInfo.BinderColorCustom.Value);
			}

			return result;
		}

		private static _XDW_PAGE_INFO conv(XDW_PAGE_INFO pageInfo)
		{
			_XDW_PAGE_INFO result = new _XDW_PAGE_INFO();

			// The page-info struct takes width, height, resolutions and the annotation count
			// unchanged. Page type and compression are cast from their enumeration values.
			result.nSize = Marshal.SizeOf(result);

			if (pageInfo != null)
			{
				result.nWidth = pageInfo.Width.Value;
				result.nHeight = pageInfo.Height.Value;
				result.nPageType = (int)pageInfo.PageType.Value;
				result.nHorRes = pageInfo.HorRes.Value;
				result.nVerRes = pageInfo.VerRes.Value;
				result.nCompressType = (int)pageInfo.CompressType.Value;
				result.nAnnotations = pageInfo.Annotations.Value;
			}

			return result;
		}
		#region Comment

		/// Structure type conversion from public interface (.NET type) into internal definition(_XDW_PAGE_INFO_EX) for interop
		/// Variable to input
		/// interop internal definition

		#endregion Comment

		private static _XDW_PAGE_INFO_EX conv(XDW_PAGE_INFO_EX pageInfo)
		{
			// The extended page info repeats the _XDW_PAGE_INFO fields and then adds rotation,
			// original size and resolution, and image size.
			_XDW_PAGE_INFO_EX result = new _XDW_PAGE_INFO_EX();

			result.nSize = Marshal.SizeOf(result);

			if (pageInfo != null)
			{
				result.nWidth = pageInfo.Width.Value;
				result.nHeight = pageInfo.Height.Value;
				result.nPageType = (int)pageInfo.PageType.Value;
				result.nHorRes = pageInfo.HorRes.Value;
				result.nVerRes = pageInfo.VerRes.Value;
				result.nCompressType = (int)pageInfo.CompressType.Value;
				result.nAnnotations = pageInfo.Annotations.Value;
				// Degree is the only newly added field that needs a cast. The Org* and Image*
				// values are copied as plain numbers.
				result.nDegree = (int)pageInfo.Degree.Value;
				result.nOrgWidth = pageInfo.OrgWidth.Value;
				result.nOrgHeight = pageInfo.OrgHeight.Value;
				result.nOrgHorRes = pageInfo.OrgHorRes.Value;
				result.nOrgVerRes = pageInfo.OrgVerRes.Value;
				result.nImageWidth = pageInfo.ImageWidth.Value;
				result.nImageHeight = pageInfo.ImageHeight.Value;
			}
			return result;
		}


		private static _XDW_PAGE_COLOR_INFO conv(XDW_PAGE_COLOR_INFO pageColorInfo)
		{
			_XDW_PAGE_COLOR_INFO result = new _XDW_PAGE_COLOR_INFO();

			result.nSize = Marshal.SizeOf(result);

			if (pageColorInfo != null)
			{
				// Colour is an enumeration and is cast to int. ImageDepth is copied as a number.
				result.nColor = (int)pageColorInfo.Color.Value;
				result.nImageDepth = pageColorInfo.ImageDepth.Value;
			}

			return result;
		}

		private static _XDW_ANNOTATION_HANDLE conv(XDW_ANNOTATION_HANDLE annotationHandle)
		{
			return new _XDW_ANNOTATION_HANDLE()
			{
				dummy = annotationHandle != null ? (int)annotationHandle.Value : (int)IntPtr.Zero
			};
		}

		private static _XDW_ANNOTATION_INFO conv(XDW_ANNOTATION_INFO annotationInfo)
		{
			// The annotation-info struct embeds a handle struct.
			_XDW_ANNOTATION_INFO result = new _XDW_ANNOTATION_INFO();

			result.nSize = Marshal.SizeOf(result);

			if (annotationInfo != null)
			{
				// The handle value goes straight into the embedded struct's dummy field, without
				// going through the handle overload, so no null-to-zero mapping happens for Handle
				// here.
				result.handle.dummy = (int)annotationInfo.Handle.Value;
				result.nHorPos = annotationInfo.HorPos.Value;
				result.nVerPos = annotationInfo.VerPos.Value;
				result.nWidth = annotationInfo.Width.Value;
				result.nHeight = annotationInfo.Height.Value;
				result.nAnnotationType = (int)annotationInfo.AnnotationType.Value;
				result.nChildAnnotations = annotationInfo.ChildAnnotations.Value;
			}

			return result;
		}

		private static _XDW_AA_INITIAL_DATA conv(XDW_AA_INITIAL_DATA initialData)
		{
			// The common initial-data header holds the annotation type plus two reserved values,
			// all taken from the wrapper when it is present.
			_XDW_AA_INITIAL_DATA result = new _XDW_AA_INITIAL_DATA();

			result.nSize = Marshal.SizeOf(result);

			if (initialData != null)
			{
				result.nAnnotationType = (int)initialData.AnnotationType.Value;
				result.nReserved1 = initialData.Reserved1.Value;
				result.nReserved2 = initialData.Reserved2.Value;
			}

			return result;
		}

		private static _XDW_AA_TEXT_INITIAL_DATA conv(XDW_AA_TEXT_INITIAL_DATA initialData)
		{
			// Every *_INITIAL_DATA overload from here on stores its size in the nested common
			// header, yet the size measured is the whole outer struct, not only the header.
			_XDW_AA_TEXT_INITIAL_DATA result = new _XDW_AA_TEXT_INITIAL_DATA();

			// The input is never read, so the text annotation's initial data contains only its
			// size and otherwise keeps default values.
			result.common.nSize = Marshal.SizeOf(result);

			return result;
		}

		private static _XDW_AA_LINK_INITIAL_DATA conv(XDW_AA_LINK_INITIAL_DATA initialData)
		{
			_XDW_AA_LINK_INITIAL_DATA result = new _XDW_AA_LINK_INITIAL_DATA();

			// As with text, the link overload ignores its argument and returns a struct where only
			// the header size is set.
			result.common.nSize = Marshal.SizeOf(result);

			return result;
		}

		private static _XDW_AA_FUSEN_INITIAL_DATA conv(XDW_AA_FUSEN_INITIAL_DATA initialData)
		{
			_XDW_AA_FUSEN_INITIAL_DATA result = new _XDW_AA_FUSEN_INITIAL_DATA();

			// Sticky-note style initial data copies only width and height. The header's annotation
			// type stays 0 because it is never set here.
			result.common.nSize = Marshal.SizeOf(result);

			if (initialData != null)
			{
				result.nWidth = initialData.Width.Value;
				result.nHeight = initialData.Height.Value;
			}

			return result;
		}

		private static _XDW_AA_STRAIGHTLINE_INITIAL_DATA conv(XDW_AA_STRAIGHTLINE_INITIAL_DATA initialData)
		{
			_XDW_AA_STRAIGHTLINE_INITIAL_DATA result = new _XDW_AA_STRAIGHTLINE_INITIAL_DATA();

			// Straight-line data stores horizontal and vertical vectors rather than width and
			// height.
			result.common.nSize = Marshal.SizeOf(result);

			if (initialData != null)
			{
				result.nHorVec = initialData.HorVec.Value;
				result.nVerVec = initialData.VerVec.Value;
			}

			return result;
		}

		private static _XDW_AA_RECT_INITIAL_DATA conv(XDW_AA_RECT_INITIAL_DATA initialData)
		{
			_XDW_AA_RECT_INITIAL_DATA result = new _XDW_AA_RECT_INITIAL_DATA();

			// The rectangle and arc overloads are identical in shape: header size, then width and
			// height when the wrapper exists.
			result.common.nSize = Marshal.SizeOf(result);

			if (initialData != null)
			{
				result.nWidth = initialData.Width.Value;
				result.nHeight = initialData.Height.Value;
			}

			return result;
		}

		private static _XDW_AA_ARC_INITIAL_DATA conv(XDW_AA_ARC_INITIAL_DATA initialData)
		{
			_XDW_AA_ARC_INITIAL_DATA result = new _XDW_AA_ARC_INITIAL_DATA();

			result.common.nSize = Marshal.SizeOf(result);

			if (initialData != null)
			{
				result.nWidth = initialData.Width.Value;
				result.nHeight = initialData.Height.Value;
			}

			return result;
		}

		private static _XDW_AA_STAMP_INITIAL_DATA conv(XDW_AA_STAMP_INITIAL_DATA initialData)
		{
			_XDW_AA_STAMP_INITIAL_DATA result = new _XDW_AA_STAMP_INITIAL_DATA();

			// Only the width is taken for a stamp. No height field is set.
			result.common.nSize = Marshal.SizeOf(result);

			if (initialData != null)
			{
				result.nWidth = initialData.Width.Value;
			}

			return result;
		}
		#region Comment

		/// Structure type conversion from public interface (.NET type) into internal definition(_XDW_AA_MARKER_INITIAL_DATA) for interop
		/// Variable to input
		/// interop internal definition

		#endregion Comment

		private static _XDW_AA_MARKER_INITIAL_DATA conv(XDW_AA_MARKER_INITIAL_DATA initialData)
		{
			_XDW_AA_MARKER_INITIAL_DATA result = new _XDW_AA_MARKER_INITIAL_DATA();

			// The argument is ignored, and the header gets its size and a fixed annotation type
			// code written by this method.
			result.common.nSize = Marshal.SizeOf(result);
			result.common.nAnnotationType = 32795;
			// An empty point list is a count of zero plus a zero pointer, so no unmanaged buffer
			// is allocated or needs freeing for this struct.
			result.nCounts = 0;
			result.pPoints = IntPtr.Zero;

			return result;
		}

		private static _XDW_AA_POLYGON_INITIAL_DATA conv(XDW_AA_POLYGON_INITIAL_DATA initialData)
		{
			_XDW_AA_POLYGON_INITIAL_DATA result = new _XDW_AA_POLYGON_INITIAL_DATA();

			// Polygon data follows the marker overload exactly: a fixed type code in the header
			// and an empty point list, whatever the argument holds.
			result.common.nSize = Marshal.SizeOf(result);
			result.common.nAnnotationType = 32834;
			result.nCounts = 0;
			result.pPoints = IntPtr.Zero;

			return result;
		}

		private static _XDW_AA_OLE_INITIAL_DATA conv(XDW_AA_OLE_INITIAL_DATA initialData)
		{
			_XDW_AA_OLE_INITIAL_DATA result = new _XDW_AA_OLE_INITIAL_DATA();

			// For OLE, only the header size is filled. The input is never examined.
			result.common.nSize = Marshal.SizeOf(result);

			return result;
		}
		#region Comment

		/// Structure type conversion from public interface (.NET type) into internal definition(_XDW_AA_BITMAP_INITIAL_DATA) for interop
		/// Variable to input
		/// interop internal definition

		#endregion Comment

		private static _XDW_AA_BITMAP_INITIAL_DATA conv(XDW_AA_BITMAP_INITIAL_DATA initialData)
		{
			_XDW_AA_BITMAP_INITIAL_DATA result = new _XDW_AA_BITMAP_INITIAL_DATA();

			// The bitmap struct's only payload is the image path string. How it is marshalled, in
			// narrow or wide characters, is decided by the struct's own field definition.
			result.common.nSize = Marshal.SizeOf(result);

			if (initialData != null)
			{
				result.szImagePath = initialData.ImagePath.Value;
			}

			return result;
		}
		#region Comment

		/// Structure type conversion from public interface (.NET type) into internal definition(_XDW_AA_BITMAP_INITIAL_DATAW) for interop
		/// Variable to input
		/// Selects the structure of the Unicode version
		/// interop internal definition

		#endregion Comment

		private static _XDW_AA_BITMAP_INITIAL_DATAW conv(XDW_AA_BITMAP_INITIAL_DATA initialData, object unicode)
		{
			// The unicode parameter is never read. Passing any object, including null, only steers
			// overload resolution to this wide-character result type.
			_XDW_AA_BITMAP_INITIAL_DATAW result = new _XDW_AA_BITMAP_INITIAL_DATAW();

			result.common.nSize = Marshal.SizeOf(result);

			if (initialData != null)
			{
				// The same ImagePath value is copied as for the narrow struct. Only the result
				// type differs.
				result.szImagePath = initialData.ImagePath.Value;
			}

			return result;
		}

		private static _XDW_AA_TITLE_INITIAL_DATA conv(XDW_AA_TITLE_INITIAL_DATA initialData)
		{
			_XDW_AA_TITLE_INITIAL_DATA result = new _XDW_AA_TITLE_INITIAL_DATA();

			// The title overload, like text, link and OLE, ignores its argument and sets only the
			// header size.
			result.common.nSize = Marshal.SizeOf(result);

			return result;
		}

		private static _XDW_AA_CUSTOM_INITIAL_DATA conv(XDW_AA_CUSTOM_INITIAL_DATA initialData)
		{
			_XDW_AA_CUSTOM_INITIAL_DATA result = new _XDW_AA_CUSTOM_INITIAL_DATA();

			// Custom annotations carry a GUID string and an optional byte payload along with their
			// size.
			result.common.nSize = Marshal.SizeOf(result);

			if (initialData != null)
			{
				result.nWidth = initialData.Width.Value;
				result.nHeight = initialData.Height.Value;
				result.lpszGuid = initialData.Guid.Value;
				// The byte count and the array are both derived from CustomData. For example, a
				// 16-byte payload gives nCustomDataSize 16, and a null payload gives 0 and a null
				// pointer field.
				result.nCustomDataSize = (initialData.CustomData != null) ? initialData.CustomData.Length : 0;
				// Building a List from the bytes and calling ToArray yields a separate copy, so
				// later edits to CustomData do not change the struct.
				result.pCustomData = (initialData.CustomData != null) ? (new List<byte>(initialData.CustomData)).ToArray() : null;
			}

			return result;
		}

		private static _XDW_AA_GROUP_INITIAL_DATA conv(XDW_AA_GROUP_INITIAL_DATA initialData)
		{
			_XDW_AA_GROUP_INITIAL_DATA result = new _XDW_AA_GROUP_INITIAL_DATA();

			// A group's initial data contains only the header size, and the argument is not used.
			result.common.nSize = Marshal.SizeOf(result);

			return result;
		}

		private static _XDW_AA_RECEIVEDSTAMP_INITIAL_DATA conv(XDW_AA_RECEIVEDSTAMP_INITIAL_DATA initialData)
		{
			_XDW_AA_RECEIVEDSTAMP_INITIAL_DATA result = new _XDW_AA_RECEIVEDSTAMP_INITIAL_DATA();

			// Received-stamp data, like the plain stamp, takes only a width from the wrapper.
			result.common.nSize = Marshal.SizeOf(result);

			if (initialData != null)
			{
				result.nWidth = initialData.Width.Value;
			}

			return result;
		}

		private static _XDW_FOUND_HANDLE conv(XDW_FOUND_HANDLE foundHandle)
		{
			// Found handles follow the same null-to-zero mapping as document, annotation and
			// create handles.
			return new _XDW_FOUND_HANDLE()
			{
				dummy = foundHandle != null ? (int)foundHandle.Value : (int)IntPtr.Zero
			};
		}

		private static _XDW_FIND_TEXT_OPTION conv(XDW_FIND_TEXT_OPTION findTextOption)
		{
			_XDW_FIND_TEXT_OPTION result = new _XDW_FIND_TEXT_OPTION();

			// Text search options consist only of the ignore mode, cast to int, after the size.
			result.nSize = Marshal.SizeOf(result);

			if (findTextOption != null)
			{
				result.nIgnoreMode = (int)findTextOption.IgnoreMode.Value;
			}

			return result;
		}

		private static _XDW_PROTECTION_INFO conv(XDW_PROTECTION_INFO protectionInfo)
		{
			_XDW_PROTECTION_INFO result = new _XDW_PROTECTION_INFO();

			// Protection info copies a protect type and a permission value, both cast from
			// enumerations.
			result.nSize = Marshal.SizeOf(result);

			if (protectionInfo != null)
			{
				result.nProtectType = (int)protectionInfo.ProtectType.Value;
				result.nPermission = (int)protectionInfo.Permission.Value;
			}

			return result;
		}

		private static _XDW_CREATE_OPTION conv(XDW_CREATE_OPTION createOption)
		{
			_XDW_CREATE_OPTION result = new _XDW_CREATE_OPTION();

			// The first create option uses nZoom. The _EX and _EX2 variants below use nZoomDetail
			// instead and never set nZoom.
			result.nSize = Marshal.SizeOf(result);

			if (createOption != null)
			{
				result.nFitImage = (int)createOption.FitImage.Value;
				result.nCompress = (int)createOption.Compress.Value;
				result.nZoom = createOption.Zoom.Value;
				result.nWidth = createOption.Width.Value;
				result.nHeight = createOption.Height.Value;
				result.nHorPos = (int)createOption.HorPos.Value;
				result.nVerPos = (int)createOption.VerPos.Value;
			}

			return result;
		}

		private static _XDW_CREATE_OPTION_EX conv(XDW_CREATE_OPTION_EX createOption)
		{
			_XDW_CREATE_OPTION_EX result = new _XDW_CREATE_OPTION_EX();

			// The EX struct copies the same placement fields as _XDW_CREATE_OPTION but takes the
			// zoom from ZoomDetail.
			result.nSize = Marshal.SizeOf(result);

			if (createOption != null)
			{
				result.nFitImage = (int)createOption.FitImage.Value;
				result.nCompress = (int)createOption.Compress.Value;
				result.nWidth = createOption.Width.Value;
				result.nHeight = createOption.Height.Value;
				result.nHorPos = (int)createOption.HorPos.Value;
				result.nVerPos = (int)createOption.VerPos.Value;
				result.nZoomDetail = createOption.ZoomDetail.Value;
			}

			return result;
		}

		private static _XDW_CREATE_OPTION_EX2 conv(XDW_CREATE_OPTION_EX2 createOption)
		{
			_XDW_CREATE_OPTION_EX2 result = new _XDW_CREATE_OPTION_EX2();

			// EX2 extends EX with a maximum paper size, which is cast from its enumeration value.
			result.nSize = Marshal.SizeOf(result);

			if (createOption != null)
			{
				result.nFitImage = (int)createOption.FitImage.Value;
				result.nCompress = (int)createOption.Compress.Value;
				result.nWidth = createOption.Width.Value;
				result.nHeight = createOption.Height.Value;
				result.nHorPos = (int)createOption.HorPos.Value;
				result.nVerPos = (int)createOption.VerPos.Value;
				result.nZoomDetail = createOption.ZoomDetail.Value;
				result.nMaxPaperSize = (int)createOption.MaxPaperSize.Value;
			}

			return result;
		}

		private static _XDW_RECT conv(XDW_RECT rect)
		{
			// A rectangle has no size field and no null branch. The four edges are copied as they
			// are into left, top, right and bottom.
			return new _XDW_RECT()
			{
				left = rect.Left.Value,
				top = rect.Top.Value,
				right = rect.Right.Value,
				bottom = rect.Bottom.Value
			};
		}

		private static _XDW_OCRIMAGE_OPTION conv(XDW_OCRIMAGE_OPTION ocrImageOption)
		{
			_XDW_OCRIMAGE_OPTION result = new _XDW_OCRIMAGE_OPTION();

			// The OCR image option copies the DPI as a number and casts noise reduction and
			// priority from their enumerations.
			result.nSize = Marshal.SizeOf(result);

			if (ocrImageOption != null)
			{
				result.nDpi = ocrImageOption.Dpi.Value;
				result.nNoiseReduction = (int)ocrImageOption.NoiseReduction.Value;
				result.nPriority = (int)ocrImageOption.Priority.Value;
			}

			return result;
		}

		private static _XDW_OCR_TEXTINFO conv(XDW_OCR_TEXTINFO ocrTextInfo)
		{
			_XDW_OCR_TEXTINFO result = new _XDW_OCR_TEXTINFO();

			// The OCR text info carries width, height, a character-set code cast to int, and the
			// text string.
			result.nSize = Marshal.SizeOf(result);

			if (ocrTextInfo != null)
			{
				result.nWidth = ocrTextInfo.Width.Value;
				result.nHeight = ocrTextInfo.Height.Value;
				result.charset = (int)ocrTextInfo.Charset.Value;
				result.lpszText = ocrTextInfo.Text.Value;
			}

			return result;
		}

		private static _XDW_CREATE_HANDLE conv(XDW_CREATE_HANDLE createHandle)
		{
			// Create handles use the same initializer pattern, and a null wrapper gives 0.
			return new _XDW_CREATE_HANDLE()
			{
				dummy = createHandle != null ? (int)createHandle.Value : (int)IntPtr.Zero
			};
		}

		private static _XDW_BEGIN_CREATE_OPTION conv(XDW_BEGIN_CREATE_OPTION createOption)
		{
			_XDW_BEGIN_CREATE_OPTION result = new _XDW_BEGIN_CREATE_OPTION();

			// The begin-create option holds a single flag copied from NoUseSpecifiedApp after the
			// size.
			result.nSize = Marshal.SizeOf(result);

			if (createOption != null)
			{
				result.bNoUseSpecifiedApp = createOption.NoUseSpecifiedApp.Value;
			}

			return result;
		}

		private static _XDW_CREATE_STATUS conv(XDW_CREATE_STATUS createStatus)
		{
			// Create status copies the phase, cast to int, together with the total and current
			// page numbers.
			_XDW_CREATE_STATUS result = new _XDW_CREATE_STATUS();

			result.nSize = Marshal.SizeOf(result);

			if (createStatus != null)
			{
				result.phase = (int)createStatus.Phase.Value;
				result.nTotalPage = createStatus.TotalPage.Value;
				result.nPage = createStatus.Page.Value;
			}

			return result;
		}

		private static _XDW_ORGDATA_INFO conv(XDW_ORGDATA_INFO originalDataInfo)
		{
			// For original-data info, the date is stored as the seconds count given by the date
			// wrapper's UtcTotalSeconds property, not as a DateTime.
			_XDW_ORGDATA_INFO result = new _XDW_ORGDATA_INFO();

			result.nSize = Marshal.SizeOf(result);

			if (originalDataInfo != null)
			{
				result.nDataSize = originalDataInfo.DataSize.Value;
				result.nDate = originalDataInfo.Date.UtcTotalSeconds;
				result.szName = originalDataInfo.Name.Value;
			}

			return result;
		}
		#region Comment

		/// Structure type conversion from public interface (.NET type) into internal definition(_XDW_ORGDATA_INFOW) for interop
		/// Variable to input
		/// Selects the structure of the Unicode version
		/// interop internal definition

		#endregion Comment

		private static _XDW_ORGDATA_INFOW conv(XDW_ORGDATA_INFO originalDataInfo, object unicode)
		{
			// The unicode argument is unused. It exists only to select this overload, which
			// returns the wide struct filled from the same wrapper fields.
			_XDW_ORGDATA_INFOW result = new _XDW_ORGDATA_INFOW();

			result.nSize = Marshal.SizeOf(result);

			if (originalDataInfo != null)
			{
				result.nDataSize = originalDataInfo.DataSize.Value;
				result.nDate = originalDataInfo.Date.UtcTotalSeconds;
				result.szName = originalDataInfo.Name.Value;
			}

			return result;
		}
		#region Comment

		/// Structure type conversion from public interface (.NET type) into internal definition(_XDW_BINDER_INITIAL_DATA) for interop
		/// Variable to input
		/// interop internal definition

		#endregion Comment

		private static _XDW_BINDER_INITIAL_DATA conv(XDW_BINDER_INITIAL_DATA binderInitialData)
		{
			// Binder initial data copies colour and size, both cast from enumerations.
			_XDW_BINDER_INITIAL_DATA result = new _XDW_BINDER_INITIAL_DATA();

			result.nSize = Marshal.SizeOf(result);

			if (binderInitialData != null)
			{
				result.nBinderColor = (int)binderInitialData.BinderColor.Value;
				result.nBinderSize = (int)binderInitialData.BinderSize.Value;
			}

			return result;
		}
		#region Comment

		/// Structure type conversion from public interface (.NET type) into internal definition(_XDW_BINDER_INITIAL_DATA_V10) for interop
		/// Variable to input
		/// interop internal definition

		#endregion Comment

		private static _XDW_BINDER_INITIAL_DATA_V10 conv(XDW_BINDER_INITIAL_DATA_V10 binderInitialData)
		{
			// The V10 binder data adds a custom colour that passes through
			// ConvertColorCode_RGB_to_BGR, matching the V10 document-info conversion.
			_XDW_BINDER_INITIAL_DATA_V10 result = new _XDW_BINDER_INITIAL_DATA_V10();

			result.nSize = Marshal.SizeOf(result);

			if (binderInitialData != null)
			{
				result.nBinderColor = (int)binderInitialData.BinderColor.Value;
				result.nBinderSize = (int)binderInitialData.BinderSize.Value;
				result.nBinderColorCustom = ConvertColorCode_RGB_to_BGR(binderInitialData.BinderColorCustom.Value);
			}

			return result;
		}

		private static _XDW_LINKROOTFOLDER_INFO conv(XDW_LINKROOTFOLDER_INFO linkRootFolder)
		{
			// Link-root-folder info carries two strings, the path and the folder name.
			_XDW_LINKROOTFOLDER_INFO result = new _XDW_LINKROOTFOLDER_INFO();

			result.nSize = Marshal.SizeOf(result);

			if (linkRootFolder != null)
			{
				result.szPath = linkRootFolder.Path.Value;
				result.szLinkRootFolderName = linkRootFolder.LinkRootFolderName.Value;
			}

			return result;
		}
		#region Comment

		/// Structure type conversion from public interface (.NET type) into internal definition(_XDW_LINKROOTFOLDER_INFOW) for interop
		/// Variable to input
		/// Selects the structure of the Unicode version
		/// interop internal definition

		#endregion Comment

		private static _XDW_LINKROOTFOLDER_INFOW conv(XDW_LINKROOTFOLDER_INFO linkRootFolder, object unicode)
		{
			// Again, unicode only picks this overload. The two strings are copied into the wide
			// struct unchanged.
			_XDW_LINKROOTFOLDER_INFOW result = new _XDW_LINKROOTFOLDER_INFOW();

			result.nSize = Marshal.SizeOf(result);

			if (linkRootFolder != null)
			{
				result.szPath = linkRootFolder.Path.Value;
				result.szLinkRootFolderName = linkRootFolder.LinkRootFolderName.Value;
			}

			return result;
		}
		#region Comment

		/// Character string conversion for XDW_ATN type
		/// XDW_ATN type
		/// Character string that have corresponded

		#endregion Comment

		private static string convATN(XDW_ATN attributeName)
		{
			// The map is checked before indexing, so an XDW_ATN value with no entry gives an empty
			// string instead of a KeyNotFoundException. For example, any attribute missing from
			// _XDW_ATN_TO_STRING yields "".
			if (_XDW_ATN_TO_STRING.ContainsKey(attributeName))
			{
				return _XDW_ATN_TO_STRING[attributeName];
			}
			return "";
		}
	}
}
