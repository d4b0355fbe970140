/*
 * Wraps native page operations, page-text reads, annotation attribute reads and annotation
 * creation behind methods that take the public handle and struct types. Most wrappers pass each
 * argument through conv to get the underscore-prefixed native type, call the matching
 * underscore-prefixed native function with IntPtr.Zero as its last argument, and return that
 * function's integer code, where 0 means success and negative values are errors. Results go back
 * into ref or out parameters only after a success. Text and attribute reads call the native
 * function twice: first with no buffer to learn the size, then with a buffer of that size.
 * Annotation creation chooses a typed overload from the runtime type of the initial data, and each
 * overload marshals that data through a ConvAlloc that is disposed once the native call returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

namespace BelvoRo
{
	/// <summary>
	/// DocuWorks API C# Wrapper Class
	/// </summary>
	public static partial class DocuWorksAPI
	{
		/// <summary>
		/// ページ色情報を取得する。
		/// </summary>
		/// <param name="documentHandle">ファイルハンドル</param>
		/// <param name="pageNo">ページ番号</param>
		/// <param name="pageColorInfo">ページカラー情報</param>
		/// <returns>エラーコード</returns>
		/// <remarks>ページカラー情報は、XDW_PAGE_COLOR_INFO構造体で取得できます。</remarks>
		public static int XDW_GetPageColorInformation(XDW_DOCUMENT_HANDLE documentHandle, Int32 pageNo, ref XDW_PAGE_COLOR_INFO pageColorInfo)
		{
			// The handle is converted to its native form here, because the native call accepts
			// only the underscore-prefixed type.
			_XDW_DOCUMENT_HANDLE nDocumentHandle = conv(documentHandle);
			// The caller's struct is converted and passed by ref, so whatever fields it already
			// holds are what the native call starts from.
			_XDW_PAGE_COLOR_INFO PageColorInfo = conv(pageColorInfo);
			// IntPtr.Zero fills the native function's last parameter, as it does in every native
			// call in this file.
			int nRes = _XDW_GetPageColorInformation(nDocumentHandle, pageNo, ref PageColorInfo, IntPtr.Zero);
			// On a nonzero code the ref argument keeps the value the caller passed in; only a 0
			// result copies the filled native struct back.
			if (0 == nRes)
				pageColorInfo = conv(PageColorInfo);
			return nRes;
		}

		/// <summary>
		/// 指定したページを削除する。
		/// </summary>
		/// <param name="documentHandle">ファイルハンドル</param>
		/// <param name="pageNo">削除するページ番号</param>
		/// <returns>エラーコード</returns>
		public static int XDW_DeletePage(XDW_DOCUMENT_HANDLE documentHandle, Int32 pageNo)
		{
			// The page number is passed straight through with no range check here, so an
			// out-of-range page shows up only in the returned code.
			return _XDW_DeletePage(conv(documentHandle), pageNo, IntPtr.Zero);
		}

        /// <summary>
        /// ページのノイズを除去する。
        /// </summary>
        /// <param name="documentHandle">ファイルハンドル</param>
        /// <param name="pageNo">ページ番号</param>
        /// <param name="level">除去レベル</param>
        /// <returns>エラーコード</returns>
		public static int XDW_ReducePageNoise(XDW_DOCUMENT_HANDLE documentHandle, Int32 pageNo, XDW_REDUCE_NOISE level)
		{
			// The XDW_REDUCE_NOISE member is cast to its underlying int, so the native side
			// receives the enum's numeric value unchanged.
			return _XDW_ReducePageNoise(conv(documentHandle), pageNo, (int)level, IntPtr.Zero);
		}

        /// <summary>
        /// ページを回転する。
        /// </summary>
        /// <param name="documentHandle">ファイルハンドル</param>
        /// <param name="pageNo">回転するページ番号</param>
        /// <param name="degree">回転方向と角度</param>
        /// <returns>エラーコード</returns>
        public static int XDW_RotatePage(XDW_DOCUMENT_HANDLE documentHandle, Int32 pageNo, XDW_ROT degree)
		{
			// Same cast as for noise reduction: the integer value of the XDW_ROT member is the
			// argument the native rotation receives.
			return _XDW_RotatePage(conv(documentHandle), pageNo, (int)degree, IntPtr.Zero);
		}

        /// <summary>
        /// ページを自動回転する。
        /// </summary>
        /// <param name="documentHandle">ファイルハンドル</param>
        /// <param name="pageNo">回転するページ番号</param>
        /// <returns>エラーコード</returns>
        public static int XDW_RotatePageAuto(XDW_DOCUMENT_HANDLE documentHandle, Int32 pageNo)
		{
			// Unlike XDW_RotatePage, no angle is passed; the call gets only the handle, the page
			// number and the zero trailing argument.
			return _XDW_RotatePageAuto(conv(documentHandle), pageNo, IntPtr.Zero);
		}

        /// <summary>
        /// ページを挿入する。
        /// </summary>
        /// <param name="documentHandle">ファイルハンドル</param>
        /// <param name="pageNo">挿入位置（ページ番号）</param>
        /// <param name="documentInputFileName">挿入するファイル名</param>
        /// <returns>エラーコード</returns>
        public static int XDW_InsertDocument(XDW_DOCUMENT_HANDLE documentHandle, Int32 pageNo, String documentInputFileName)
		{
			// The file name string is passed as given, and how it is marshaled is set by the
			// native declaration of _XDW_InsertDocument, not here.
			return _XDW_InsertDocument(conv(documentHandle), pageNo, documentInputFileName, IntPtr.Zero);
		}

        /// <summary>
        /// ページを挿入する。
        /// </summary>
        /// <param name="documentHandle">ファイルハンドル</param>
        /// <param name="pageNo">挿入位置（ページ数）。</param>
        /// <param name="documentInputFileName">挿入するファイル（utf16）</param>
        /// <returns>エラーコード</returns>
		public static int XDW_InsertDocumentW(XDW_DOCUMENT_HANDLE documentHandle, Int32 pageNo, String documentInputFileName)
		{
			// Same shape as XDW_InsertDocument; only the native entry point differs, here
			// _XDW_InsertDocumentW.
			return _XDW_InsertDocumentW(conv(documentHandle), pageNo, documentInputFileName, IntPtr.Zero);
		}

        /// <summary>
        /// ページのテキストデータを取得する。
        /// テキストファイルでの取得のみとなります。
        /// </summary>
        /// <param name="documentHandle">文書のハンドル</param>
        /// <param name="pageNo">取得するページ番号</param>
        /// <param name="pageTextOutputFileName">出力するテキストファイル名</param>
        /// <returns>エラーコード</returns>
		public static int XDW_GetPageText(XDW_DOCUMENT_HANDLE documentHandle, Int32 pageNo, String pageTextOutputFileName)
		{
			// The text is written to the named file on the native side; the caller gets back only
			// the code.
			return _XDW_GetPageText(conv(documentHandle), pageNo, pageTextOutputFileName, IntPtr.Zero);
		}

		/// <summary>
		/// 文書のページのテキストデータを取得します。
		/// </summary>
		/// <param name="documentHandle">文書のハンドル</param>
		/// <param name="pageNo">取得するページ番号</param>
		/// <param name="value">取得したテキスト</param>
		/// <returns>エラーコード</returns>
		public static int XDW_GetPageTextToMemory(XDW_DOCUMENT_HANDLE documentHandle, Int32 pageNo, out String value)
		{
			// The handle is converted once and reused by both native calls below.
			_XDW_DOCUMENT_HANDLE dh = conv(documentHandle);
			// Assigned before any call, so every return path, including the early error returns,
			// hands back an empty string rather than partial text.
			value = "";

			StringBuilder sb = new StringBuilder();
			// Sizing call: a null buffer with length 0 asks only for the required size, which
			// comes back as a non-negative result; a negative result is an error code and ends the
			// method.
			int res = _XDW_GetPageTextToMemory(dh, pageNo, null, 0, IntPtr.Zero);
			if (res < 0)
				return res;

			sb.Capacity = res; // Mono marshals a builder back whole only when it is one chunk
			// Setting Length as well as Capacity makes sb.Length equal the size from the sizing
			// call, and that length is what the second call is told the buffer holds; a result of
			// 120 gives a 120-character builder passed with length 120.
			sb.Length = res;
			// The fill call reuses the same handle and page; its non-negative result is not passed
			// on, because the method reports 0 rather than a count.
			res = _XDW_GetPageTextToMemory(dh, pageNo, sb, sb.Length, IntPtr.Zero);
			if (res < 0)
				return res;

			// The builder is read only after the fill call has succeeded, so value holds the text
			// only on the path that returns 0.
			value = sb.ToString();
			return 0;
		}

		/// <summary>
		/// 文書のページのテキストデータを取得します。(UTF16)
		/// </summary>
		/// <param name="documentHandle">文書のハンドル</param>
		/// <param name="pageNo">取得するページ番号</param>
		/// <param name="value">取得したテキスト</param>
		/// <returns>エラーコード</returns>
		public static int XDW_GetPageTextToMemoryW(XDW_DOCUMENT_HANDLE documentHandle, Int32 pageNo, out String value)
		{
			// Same two-call flow as XDW_GetPageTextToMemory, but through the W native entry
			// points.
			_XDW_DOCUMENT_HANDLE dh = conv(documentHandle);
			value = "";

			StringBuilder sb = new StringBuilder();
			// Sizing call with no buffer; a negative result returns at once and value stays empty.
			int res = _XDW_GetPageTextToMemoryW(dh, pageNo, null, 0, IntPtr.Zero);
			if (res < 0)
				return res;

			sb.Capacity = res; // Mono marshals a builder back whole only when it is one chunk
			sb.Length = res;
			// Fill call into the builder sized from the first result; a negative code again leaves
			// value empty.
			res = _XDW_GetPageTextToMemoryW(dh, pageNo, sb, sb.Length, IntPtr.Zero);
			if (res < 0)
				return res;

			value = sb.ToString();
			return 0;
		}

		/// <summary>
		/// アノテーション情報を取得する。
		/// </summary>
		/// <param name="documentHandle">ファイルハンドル</param>
		/// <param name="pageNo">ページ番号</param>
		/// <param name="annotationHandle">アノテーションハンドル</param>
		/// <param name="annotationNo">アノテーション番号</param>
		/// <param name="annotationInfo">アノテーション情報</param>
		/// <returns>エラーコード</returns>
		public static int XDW_GetAnnotationInformation(XDW_DOCUMENT_HANDLE documentHandle, Int32 pageNo, XDW_ANNOTATION_HANDLE annotationHandle, Int32 annotationNo, ref XDW_ANNOTATION_INFO annotationInfo)
		{
			// Both handles are converted up front; the page number and the annotation number go to
			// the native call unchanged.
			_XDW_DOCUMENT_HANDLE nDocumentHandle = conv(documentHandle);
			_XDW_ANNOTATION_HANDLE nAnnotationHandle = conv(annotationHandle);
			// The caller's info struct is converted in and passed by ref, so its current fields
			// reach the native call.
			_XDW_ANNOTATION_INFO ai = conv(annotationInfo);
			int nRes = _XDW_GetAnnotationInformation(nDocumentHandle, pageNo, nAnnotationHandle, annotationNo, ref ai, IntPtr.Zero);
			// Only a 0 result overwrites the caller's annotationInfo; on any other code it keeps
			// the value passed in.
			if (0 == nRes) {
				annotationInfo = conv(ai);
			}
			return nRes;

		}

		/// <summary>
		/// 指定したアノテーション属性を文字列で取得する（ANSI）
		/// </summary>
		/// <param name="annotationHandle">アノテーションハンドル</param>
		/// <param name="attributeName">属性名</param>
		/// <param name="attributeValue">属性値</param>
		/// <returns>エラーコード</returns>
		public static int XDW_GetAnnotationAttribute(XDW_ANNOTATION_HANDLE annotationHandle, XDW_ATN attributeName, ref String attributeValue)
		{
			// The handle is converted once and shared by the sizing call and the fill call.
			_XDW_ANNOTATION_HANDLE anno = conv(annotationHandle);
			// The string from convATN is the attribute argument in both native calls, while
			// getAttributeType decides below how the returned bytes are decoded.
			string attribute = convATN(attributeName);
			XDW_ATYPE attrType = getAttributeType(attributeName);

			// Sizing call: an IntPtr.Zero buffer with size 0 makes the native function return the
			// byte count it needs, or a negative error code, which is returned unchanged.
			int bufferSize = _XDW_GetAnnotationAttribute(anno, attribute, IntPtr.Zero, 0, IntPtr.Zero);
			if(bufferSize < 0)
				return bufferSize;
			
			// The block is sized from the first call and released when the using block exits,
			// including on the error return inside it.
			using(ConvAlloc data = new ConvAlloc(bufferSize, ConvAlloc.OPTION_INTEGER.Length)) {
				// bufferSize is overwritten with the fill call's result, and the decoding below
				// uses that value as the number of valid bytes.
				bufferSize = _XDW_GetAnnotationAttribute(anno, attribute, data.Pointer, bufferSize, IntPtr.Zero);
				if(bufferSize < 0)
					return bufferSize;

				// Decoding follows the attribute's type; an XDW_ATYPE value outside these three
				// cases leaves attributeValue as the caller passed it while the method still
				// returns 0.
				switch(attrType)
				{
					case XDW_ATYPE.STRING:
						// Reads an ANSI string from the block up to its first null byte.
						attributeValue = Marshal.PtrToStringAnsi(data.Pointer);
						break;
					case XDW_ATYPE.INT:
						// An integer attribute is read only when exactly 4 bytes came back; any
						// other size gives an empty string.
						attributeValue = bufferSize == 4 ? Marshal.ReadInt32(data.Pointer).ToString() : "";
						break;
					case XDW_ATYPE.OTHER:
						// Points is the only OTHER attribute that gets decoded; every other
						// attribute of that type becomes an empty string.
						if(XDW_ATN.Points == attributeName) {
							List<string> pointList = new List<string>();
							// Walks the buffer in 4-byte Int32 steps; 16 bytes give four integers,
							// read at offsets 0, 4, 8 and 12.
							for(int i=0; i<bufferSize; i+=4) {
								pointList.Add(Marshal.ReadInt32(data.Pointer + i).ToString());
							}
							// The integers are joined with single spaces, so the values 10, 20, 30
							// and 40 become "10 20 30 40".
							attributeValue = string.Join(" ", pointList.ToArray());
						} else {
							attributeValue = "";
						}
						break;
				}
				// Success is reported as 0, not as the byte count from the fill call.
				return 0;
			}
		}

		/// <summary>
		/// 指定したアノテーション属性を文字列で取得する（UTF16）
		/// </summary>
		/// <param name="annotationHandle">アノテーションハンドル</param>
		/// <param name="attributeName">属性名</param>
		/// <param name="attributeValue">属性値</param>
		/// <returns>エラーコード</returns>
		public static int XDW_GetAnnotationAttributeW(XDW_ANNOTATION_HANDLE annotationHandle, XDW_ATN attributeName, ref String attributeValue)
		{
			// UTF-16 counterpart of XDW_GetAnnotationAttribute; only the native entry point, its
			// extra arguments and the string decoding differ.
			_XDW_ANNOTATION_HANDLE anno = conv(annotationHandle);
			string attribute = convATN(attributeName);
			XDW_ATYPE attrType = getAttributeType(attributeName);

			// outputSize is passed by ref to both native calls; the value they leave in it is
			// never read afterwards.
			int outputSize = 0;
			// Sizing call as in the ANSI version; the 0 before IntPtr.Zero is passed the same way
			// in both calls.
			int bufferSize = _XDW_GetAnnotationAttributeW(anno, attribute, IntPtr.Zero, 0, ref outputSize, 0, IntPtr.Zero);
			if(bufferSize < 0)
				return bufferSize;

			using(ConvAlloc data = new ConvAlloc(bufferSize, ConvAlloc.OPTION_INTEGER.Length)) {
				// Fill call; its result replaces bufferSize as the count of valid bytes used by
				// the decoding below.
				bufferSize = _XDW_GetAnnotationAttributeW(anno, attribute, data.Pointer, bufferSize, ref outputSize, 0, IntPtr.Zero);
				if(bufferSize < 0)
					return bufferSize;

				switch(attrType)
				{
					case XDW_ATYPE.STRING:
						// Reads UTF-16 characters from the block up to the first null character.
						attributeValue = Marshal.PtrToStringUni(data.Pointer);
						break;
					case XDW_ATYPE.INT:
						// Integer decoding matches the ANSI variant: exactly 4 bytes, otherwise an
						// empty string.
						attributeValue = bufferSize == 4 ? Marshal.ReadInt32(data.Pointer).ToString() : "";
						break;
					case XDW_ATYPE.OTHER:
						if(XDW_ATN.Points == attributeName) {
							List<string> pointList = new List<string>();
							// Same 4-byte stepping and space-joined output as the ANSI variant.
							for(int i=0; i<bufferSize; i+=4) {
								pointList.Add(Marshal.ReadInt32(data.Pointer + i).ToString());
							}
							attributeValue = string.Join(" ", pointList.ToArray());
						} else {
							attributeValue = "";
						}
						break;
				}
				return 0;
			}
		}
		/// <summary>
		/// アノテーションを追加する。
		/// </summary>
		/// <param name="documentHandle">ファイルハンドル</param>
		/// <param name="pageNo">アノテーションをつけるページ番号</param>
		/// <param name="initialData">アノテーションデータ</param>
		/// <param name="annotationHandle">アノテーションハンドル</param>
		/// <returns>エラーコード</returns>
		public static int XDW_AddAnnotationW(XDW_DOCUMENT_HANDLE documentHandle, Int32 pageNo, XDW_AA_INITIAL_DATA_ABSTRACT initialData, ref XDW_ANNOTATION_HANDLE annotationHandle)
		{
			// Passes a non-null unicode argument to the dispatcher; only the bitmap branch
			// forwards it, so for every other annotation type this behaves exactly like
			// XDW_AddAnnotation.
			return XDW_AddAnnotation(documentHandle, pageNo, initialData, ref annotationHandle, "unicode");
		}

		/// <summary>
		/// アノテーションを追加する。
		/// </summary>
		/// <param name="documentHandle">ファイルハンドル</param>
		/// <param name="pageNo">アノテーションをつけるページ番号</param>
		/// <param name="initialData">アノテーションデータ</param>
		/// <param name="annotationHandle">アノテーションハンドル</param>
		/// <param name="unicode">(XDW_AA_BMP_INITIAL_DATAの場合)bmpファイル名 "unicode"の場合、
		///   bmpファイル名はUnicode(UTF-16LE)とみなされます。</param>
		/// <returns>エラーコード</returns>
		public static int XDW_AddAnnotation(XDW_DOCUMENT_HANDLE documentHandle, Int32 pageNo, XDW_AA_INITIAL_DATA_ABSTRACT initialData, ref XDW_ANNOTATION_HANDLE annotationHandle, Object unicode = null)
		{
			// Tries each concrete initial-data class in turn with as and forwards to the first
			// match, where compile-time overload resolution picks the typed method that does the
			// marshaling.
			XDW_AA_TEXT_INITIAL_DATA Data_Text = initialData as XDW_AA_TEXT_INITIAL_DATA;
			if (Data_Text != null)
				return XDW_AddAnnotation(documentHandle, pageNo, Data_Text, ref annotationHandle);
			XDW_AA_LINK_INITIAL_DATA Data_Link = initialData as XDW_AA_LINK_INITIAL_DATA;
			if (Data_Link != null)
				return XDW_AddAnnotation(documentHandle, pageNo, Data_Link, ref annotationHandle);
			XDW_AA_FUSEN_INITIAL_DATA Data_Fusen = initialData as XDW_AA_FUSEN_INITIAL_DATA;
			if (Data_Fusen != null)
				return XDW_AddAnnotation(documentHandle, pageNo, Data_Fusen, ref annotationHandle);
			XDW_AA_STRAIGHTLINE_INITIAL_DATA Data_StraightLine = initialData as XDW_AA_STRAIGHTLINE_INITIAL_DATA;
			if (Data_StraightLine != null)
				return XDW_AddAnnotation(documentHandle, pageNo, Data_StraightLine, ref annotationHandle);
			XDW_AA_RECT_INITIAL_DATA Data_Rect = initialData as XDW_AA_RECT_INITIAL_DATA;
			if (Data_Rect != null)
				return XDW_AddAnnotation(documentHandle, pageNo, Data_Rect, ref annotationHandle);
			XDW_AA_ARC_INITIAL_DATA Data_Arc = initialData as XDW_AA_ARC_INITIAL_DATA;
			if (Data_Arc != null)
				return XDW_AddAnnotation(documentHandle, pageNo, Data_Arc, ref annotationHandle);
			XDW_AA_STAMP_INITIAL_DATA Data_Stamp = initialData as XDW_AA_STAMP_INITIAL_DATA;
			if (Data_Stamp != null)
				return XDW_AddAnnotation(documentHandle, pageNo, Data_Stamp, ref annotationHandle);
			XDW_AA_MARKER_INITIAL_DATA Data_Marker = initialData as XDW_AA_MARKER_INITIAL_DATA;
			if (Data_Marker != null)
				return XDW_AddAnnotation(documentHandle, pageNo, Data_Marker, ref annotationHandle);
			XDW_AA_POLYGON_INITIAL_DATA Data_Polygon = initialData as XDW_AA_POLYGON_INITIAL_DATA;
			if (Data_Polygon != null)
				return XDW_AddAnnotation(documentHandle, pageNo, Data_Polygon, ref annotationHandle);
			XDW_AA_OLE_INITIAL_DATA Data_Ole = initialData as XDW_AA_OLE_INITIAL_DATA;
			if (Data_Ole != null)
				return XDW_AddAnnotation(documentHandle, pageNo, Data_Ole, ref annotationHandle);
			XDW_AA_BITMAP_INITIAL_DATA Data_Bitmap = initialData as XDW_AA_BITMAP_INITIAL_DATA;
			// The bitmap branch is the only one that forwards unicode; every other branch drops
			// it.
			if (Data_Bitmap != null)
				return XDW_AddAnnotation(documentHandle, pageNo, Data_Bitmap, ref annotationHandle, unicode);
			XDW_AA_TITLE_INITIAL_DATA Data_Title = initialData as XDW_AA_TITLE_INITIAL_DATA;
			if (Data_Title != null)
				return XDW_AddAnnotation(documentHandle, pageNo, Data_Title, ref annotationHandle);
			XDW_AA_CUSTOM_INITIAL_DATA Data_Custom = initialData as XDW_AA_CUSTOM_INITIAL_DATA;
			if (Data_Custom != null)
				return XDW_AddAnnotation(documentHandle, pageNo, Data_Custom, ref annotationHandle);
			XDW_AA_GROUP_INITIAL_DATA Data_Group = initialData as XDW_AA_GROUP_INITIAL_DATA;
			if (Data_Group != null)
				return XDW_AddAnnotation(documentHandle, pageNo, Data_Group, ref annotationHandle);
			XDW_AA_RECEIVEDSTAMP_INITIAL_DATA Data_ReceivedStamp = initialData as XDW_AA_RECEIVEDSTAMP_INITIAL_DATA;
			if (Data_ReceivedStamp != null)
				return XDW_AddAnnotation(documentHandle, pageNo, Data_ReceivedStamp, ref annotationHandle);
			// -1 is returned when initialData matches none of the listed classes, which also
			// covers a null initialData, since as yields null on every test.
			return -1;
		}

		/// <summary>
		/// 指定したページにテキストアノテーションを追加する。
		/// </summary>
		/// <param name="documentHandle">文書のハンドル</param>
		/// <param name="pageNo">アノテーションをつけるページ番号</param>
		/// <param name="initialData">アノテーションの初期データ</param>
		/// <param name="annotationHandle">アノテーションのハンドル</param>
		/// <returns>エラーコード</returns>
		public static int XDW_AddAnnotation(XDW_DOCUMENT_HANDLE documentHandle, Int32 pageNo, XDW_AA_TEXT_INITIAL_DATA initialData, ref XDW_ANNOTATION_HANDLE annotationHandle)
		{
			// Handles are converted up front; the annotation handle goes to the native call by ref
			// and is copied back to the caller only when the call returns 0.
			_XDW_DOCUMENT_HANDLE nDocumentHandle = conv(documentHandle);
			_XDW_ANNOTATION_HANDLE nAnnotationHandle = conv(annotationHandle);
			
			// The annotation kind is chosen only by this XDW_AID member, which is sent as its int
			// value alongside the page and position.
			XDW_AID dwAnnotationId = XDW_AID.TEXT;
			// Both coordinates are read before initialData may be set to null below, so the native
			// call still gets the position when no struct is sent.
			int nX = initialData.HorPos.Value;
			int nY = initialData.VerPos.Value;
			// Compares the marshaled size of this kind's native struct with that of the common
			// _XDW_AA_INITIAL_DATA; the outcome depends only on the two types, so the branch goes
			// the same way on every call.
			int nLength = Marshal.SizeOf(typeof(_XDW_AA_TEXT_INITIAL_DATA));
			// 引数initialDataの構造体のサイズがXDW_AA_INITIAL_DATAのサイズと等しい時NULLにしてDLLにポインタを渡す
			if(nLength == Marshal.SizeOf(typeof(_XDW_AA_INITIAL_DATA)))
				initialData = null;
			// pInitialDataのメモリを確保し構造体をバイト配列に変換しポインタに代入
			using(ConvAlloc data = new ConvAlloc(initialData)) {
				// data.Pointer is what the native call receives as the initial data; when
				// initialData was set to null above, ConvAlloc is constructed from null.
				int nRes = _XDW_AddAnnotation(nDocumentHandle, (int)dwAnnotationId, pageNo, nX, nY, data.Pointer, ref nAnnotationHandle, IntPtr.Zero);
				// On any nonzero code the caller's annotationHandle keeps whatever it held before
				// the call.
				if (0 == nRes) {
					annotationHandle = conv(nAnnotationHandle);
				}
				return nRes;
			}

		}

		/// <summary>
		/// 指定したページにリンクアノテーションを追加する。
		/// </summary>
		/// <param name="documentHandle">文書のハンドル</param>
		/// <param name="pageNo">アノテーションをつけるページ番号</param>
		/// <param name="initialData">アノテーションの初期データ</param>
		/// <param name="annotationHandle">アノテーションのハンドル</param>
		/// <returns>エラーコード</returns>
		public static int XDW_AddAnnotation(XDW_DOCUMENT_HANDLE documentHandle, Int32 pageNo, XDW_AA_LINK_INITIAL_DATA initialData, ref XDW_ANNOTATION_HANDLE annotationHandle)
		{
			_XDW_DOCUMENT_HANDLE nDocumentHandle = conv(documentHandle);
			_XDW_ANNOTATION_HANDLE nAnnotationHandle = conv(annotationHandle);
			
			// Link annotations follow the same flow as text ones, with XDW_AID.LINK as the kind.
			XDW_AID dwAnnotationId = XDW_AID.LINK;
			// The coordinates are taken while initialData is still set, ahead of the size test
			// that may null it.
			int nX = initialData.HorPos.Value;
			int nY = initialData.VerPos.Value;
			// Size test against _XDW_AA_INITIAL_DATA, decided by the types alone.
			int nLength = Marshal.SizeOf(typeof(_XDW_AA_LINK_INITIAL_DATA));
			// 引数initialDataの構造体のサイズがXDW_AA_INITIAL_DATAのサイズと等しい時NULLにしてDLLにポインタを渡す
			if(nLength == Marshal.SizeOf(typeof(_XDW_AA_INITIAL_DATA)))
				initialData = null;
			// pInitialDataのメモリを確保し構造体をバイト配列に変換しポインタに代入
			using(ConvAlloc data = new ConvAlloc(initialData)) {
				// The native call gets the kind, page, coordinates and the ConvAlloc pointer, and
				// fills nAnnotationHandle.
				int nRes = _XDW_AddAnnotation(nDocumentHandle, (int)dwAnnotationId, pageNo, nX, nY, data.Pointer, ref nAnnotationHandle, IntPtr.Zero);
				if (0 == nRes) {
					annotationHandle = conv(nAnnotationHandle);
				}
				return nRes;
			
			}
		}

		/// <summary>
		/// 指定したページに付箋アノテーションを追加する。
		/// </summary>
		/// <param name="documentHandle">文書のハンドル</param>
		/// <param name="pageNo">アノテーションをつけるページ番号</param>
		/// <param name="initialData">アノテーションの初期データ</param>
		/// <param name="annotationHandle">アノテーションのハンドル</param>
		/// <returns>エラーコード</returns>
		public static int XDW_AddAnnotation(XDW_DOCUMENT_HANDLE documentHandle, Int32 pageNo, XDW_AA_FUSEN_INITIAL_DATA initialData, ref XDW_ANNOTATION_HANDLE annotationHandle)
		{
			_XDW_DOCUMENT_HANDLE nDocumentHandle = conv(documentHandle);
			_XDW_ANNOTATION_HANDLE nAnnotationHandle = conv(annotationHandle);
			
			// Sticky-note kind; everything else matches the text overload.
			XDW_AID dwAnnotationId = XDW_AID.FUSEN;
			// Position read before the possible nulling of initialData.
			int nX = initialData.HorPos.Value;
			int nY = initialData.VerPos.Value;
			// The link overload's size comparison, applied here to _XDW_AA_FUSEN_INITIAL_DATA.
			int nLength = Marshal.SizeOf(typeof(_XDW_AA_FUSEN_INITIAL_DATA));
			// 引数initialDataの構造体のサイズがXDW_AA_INITIAL_DATAのサイズと等しい時NULLにしてDLLにポインタを渡す
			if(nLength == Marshal.SizeOf(typeof(_XDW_AA_INITIAL_DATA)))
				initialData = null;
			// pInitialDataのメモリを確保し構造体をバイト配列に変換しポインタに代入
			using(ConvAlloc data = new ConvAlloc(initialData)) {
				int nRes = _XDW_AddAnnotation(nDocumentHandle, (int)dwAnnotationId, pageNo, nX, nY, data.Pointer, ref nAnnotationHandle, IntPtr.Zero);
				// The handle is copied back only on a 0 result.
				if (0 == nRes) {
					annotationHandle = conv(nAnnotationHandle);
				}
				return nRes;
			}
		}

		/// <summary>
		/// 指定したページに直線アノテーションを追加する。
		/// </summary>
		/// <param name="documentHandle">文書のハンドル</param>
		/// <param name="pageNo">アノテーションをつけるページ番号</param>
		/// <param name="initialData">アノテーションの初期データ</param>
		/// <param name="annotationHandle">アノテーションのハンドル</param>
		/// <returns>エラーコード</returns>
		public static int XDW_AddAnnotation(XDW_DOCUMENT_HANDLE documentHandle, Int32 pageNo, XDW_AA_STRAIGHTLINE_INITIAL_DATA initialData, ref XDW_ANNOTATION_HANDLE annotationHandle)
		{
			_XDW_DOCUMENT_HANDLE nDocumentHandle = conv(documentHandle);
			_XDW_ANNOTATION_HANDLE nAnnotationHandle = conv(annotationHandle);
			
			// Straight-line kind; same conversion, size test and marshaling as the other
			// overloads.
			XDW_AID dwAnnotationId = XDW_AID.STRAIGHTLINE;
			// Coordinates captured before initialData can be set to null.
			int nX = initialData.HorPos.Value;
			int nY = initialData.VerPos.Value;
			int nLength = Marshal.SizeOf(typeof(_XDW_AA_STRAIGHTLINE_INITIAL_DATA));
			// 引数initialDataの構造体のサイズがXDW_AA_INITIAL_DATAのサイズと等しい時NULLにしてDLLにポインタを渡す
			if(nLength == Marshal.SizeOf(typeof(_XDW_AA_INITIAL_DATA)))
				initialData = null;
			// pInitialDataのメモリを確保し構造体をバイト配列に変換しポインタに代入
			using(ConvAlloc data = new ConvAlloc(initialData)) {
				// The ConvAlloc block lives until the using ends, so it is still allocated for the
				// whole native call.
				int nRes = _XDW_AddAnnotation(nDocumentHandle, (int)dwAnnotationId, pageNo, nX, nY, data.Pointer, ref nAnnotationHandle, IntPtr.Zero);
				if (0 == nRes) {
					annotationHandle = conv(nAnnotationHandle);
				}
				return nRes;
			}
		}

		/// <summary>
		/// 指定したページに長方形アノテーションを追加する。
		/// </summary>
		/// <param name="documentHandle">文書のハンドル</param>
		/// <param name="pageNo">アノテーションをつけるページ番号</param>
		/// <param name="initialData">アノテーションの初期データ</param>
		/// <param name="annotationHandle">アノテーションのハンドル</param>
		/// <returns>エラーコード</returns>
		public static int XDW_AddAnnotation(XDW_DOCUMENT_HANDLE documentHandle, Int32 pageNo, XDW_AA_RECT_INITIAL_DATA initialData, ref XDW_ANNOTATION_HANDLE annotationHandle)
		{
			_XDW_DOCUMENT_HANDLE nDocumentHandle = conv(documentHandle);
			_XDW_ANNOTATION_HANDLE nAnnotationHandle = conv(annotationHandle);
			
			// Rectangle kind, sent as the int value of XDW_AID.RECTANGLE.
			XDW_AID dwAnnotationId = XDW_AID.RECTANGLE;
			int nX = initialData.HorPos.Value;
			int nY = initialData.VerPos.Value;
			// Size comparison for _XDW_AA_RECT_INITIAL_DATA against the common struct.
			int nLength = Marshal.SizeOf(typeof(_XDW_AA_RECT_INITIAL_DATA));
			// 引数initialDataの構造体のサイズがXDW_AA_INITIAL_DATAのサイズと等しい時NULLにしてDLLにポインタを渡す
			if(nLength == Marshal.SizeOf(typeof(_XDW_AA_INITIAL_DATA)))
				initialData = null;
			// pInitialDataのメモリを確保し構造体をバイト配列に変換しポインタに代入
			using(ConvAlloc data = new ConvAlloc(initialData)) {
				int nRes = _XDW_AddAnnotation(nDocumentHandle, (int)dwAnnotationId, pageNo, nX, nY, data.Pointer, ref nAnnotationHandle, IntPtr.Zero);
				// Success is the only path that updates the caller's handle.
				if (0 == nRes) {
					annotationHandle = conv(nAnnotationHandle);
				}
				return nRes;
			}
		}

		/// <summary>
		/// 指定したページに円アノテーションを追加する。
		/// </summary>
		/// <param name="documentHandle">文書のハンドル</param>
		/// <param name="pageNo">アノテーションをつけるページ番号</param>
		/// <param name="initialData">アノテーションの初期データ</param>
		/// <param name="annotationHandle">アノテーションのハンドル</param>
		/// <returns>エラーコード</returns>
		public static int XDW_AddAnnotation(XDW_DOCUMENT_HANDLE documentHandle, Int32 pageNo, XDW_AA_ARC_INITIAL_DATA initialData, ref XDW_ANNOTATION_HANDLE annotationHandle)
		{
			_XDW_DOCUMENT_HANDLE nDocumentHandle = conv(documentHandle);
			_XDW_ANNOTATION_HANDLE nAnnotationHandle = conv(annotationHandle);
			
			// Arc kind; the flow is otherwise identical to the text overload.
			XDW_AID dwAnnotationId = XDW_AID.ARC;
			int nX = initialData.HorPos.Value;
			int nY = initialData.VerPos.Value;
			// Size test for _XDW_AA_ARC_INITIAL_DATA.
			int nLength = Marshal.SizeOf(typeof(_XDW_AA_ARC_INITIAL_DATA));
			// 引数initialDataの構造体のサイズがXDW_AA_INITIAL_DATAのサイズと等しい時NULLにしてDLLにポインタを渡す
			if(nLength == Marshal.SizeOf(typeof(_XDW_AA_INITIAL_DATA)))
				initialData = null;
			// pInitialDataのメモリを確保し構造体をバイト配列に変換しポインタに代入
			using(ConvAlloc data = new ConvAlloc(initialData)) {
				int nRes = _XDW_AddAnnotation(nDocumentHandle, (int)dwAnnotationId, pageNo, nX, nY, data.Pointer, ref nAnnotationHandle, IntPtr.Zero);
				if (0 == nRes) {
					annotationHandle = conv(nAnnotationHandle);
				}
				return nRes;
			}
		}

		/// <summary>
		/// 指定したページにスタンプアノテーションを追加する。
		/// </summary>
		/// <param name="documentHandle">文書のハンドル</param>
		/// <param name="pageNo">アノテーションをつけるページ番号</param>
		/// <param name="initialData">アノテーションの初期データ</param>
		/// <param name="annotationHandle">アノテーションのハンドル</param>
		/// <returns>エラーコード</returns>
		public static int XDW_AddAnnotation(XDW_DOCUMENT_HANDLE documentHandle, Int32 pageNo, XDW_AA_STAMP_INITIAL_DATA initialData, ref XDW_ANNOTATION_HANDLE annotationHandle)
		{
			_XDW_DOCUMENT_HANDLE nDocumentHandle = conv(documentHandle);
			_XDW_ANNOTATION_HANDLE nAnnotationHandle = conv(annotationHandle);
			
			// Stamp kind, passed to the native call as an int.
			XDW_AID dwAnnotationId = XDW_AID.STAMP;
			// Position read first so it survives the possible nulling below.
			int nX = initialData.HorPos.Value;
			int nY = initialData.VerPos.Value;
			int nLength = Marshal.SizeOf(typeof(_XDW_AA_STAMP_INITIAL_DATA));
			// 引数initialDataの構造体のサイズがXDW_AA_INITIAL_DATAのサイズと等しい時NULLにしてDLLにポインタを渡す
			if(nLength == Marshal.SizeOf(typeof(_XDW_AA_INITIAL_DATA)))
				initialData = null;
			// pInitialDataのメモリを確保し構造体をバイト配列に変換しポインタに代入
			using(ConvAlloc data = new ConvAlloc(initialData)) {
				int nRes = _XDW_AddAnnotation(nDocumentHandle, (int)dwAnnotationId, pageNo, nX, nY, data.Pointer, ref nAnnotationHandle, IntPtr.Zero);
				// A nonzero code leaves the caller's handle as passed in.
				if (0 == nRes) {
					annotationHandle = conv(nAnnotationHandle);
				}
				return nRes;
			}
		}

		/// <summary>
		/// 指定したページにマーカーアノテーションを追加する。
		/// </summary>
		/// <param name="documentHandle">文書のハンドル</param>
		/// <param name="pageNo">アノテーションをつけるページ番号</param>
		/// <param name="initialData">アノテーションの初期データ</param>
		/// <param name="annotationHandle">アノテーションのハンドル</param>
		/// <returns>エラーコード</returns>
		public static int XDW_AddAnnotation(XDW_DOCUMENT_HANDLE documentHandle, Int32 pageNo, XDW_AA_MARKER_INITIAL_DATA initialData, ref XDW_ANNOTATION_HANDLE annotationHandle)
		{
			_XDW_DOCUMENT_HANDLE nDocumentHandle = conv(documentHandle);
			_XDW_ANNOTATION_HANDLE nAnnotationHandle = conv(annotationHandle);
			
			// Marker kind; same steps as the other overloads.
			XDW_AID dwAnnotationId = XDW_AID.MARKER;
			int nX = initialData.HorPos.Value;
			int nY = initialData.VerPos.Value;
			// Size test for _XDW_AA_MARKER_INITIAL_DATA.
			int nLength = Marshal.SizeOf(typeof(_XDW_AA_MARKER_INITIAL_DATA));
			// 引数initialDataの構造体のサイズがXDW_AA_INITIAL_DATAのサイズと等しい時NULLにしてDLLにポインタを渡す
			if(nLength == Marshal.SizeOf(typeof(_XDW_AA_INITIAL_DATA)))
				initialData = null;
			// pInitialDataのメモリを確保し構造体をバイト配列に変換しポインタに代入
			using(ConvAlloc data = new ConvAlloc(initialData)) {
				int nRes = _XDW_AddAnnotation(nDocumentHandle, (int)dwAnnotationId, pageNo, nX, nY, data.Pointer, ref nAnnotationHandle, IntPtr.Zero);
				if (0 == nRes) {
					annotationHandle = conv(nAnnotationHandle);
				}
				return nRes;
			}
		}

		/// <summary>
		/// 指定したページに多角形アノテーションを追加する。
		/// </summary>
		/// <param name="documentHandle">文書のハンドル</param>
		/// <param name="pageNo">アノテーションをつけるページ番号</param>
		/// <param name="initialData">アノテーションの初期データ</param>
		/// <param name="annotationHandle">アノテーションのハンドル</param>
		/// <returns>エラーコード</returns>
		public static int XDW_AddAnnotation(XDW_DOCUMENT_HANDLE documentHandle, Int32 pageNo, XDW_AA_POLYGON_INITIAL_DATA initialData, ref XDW_ANNOTATION_HANDLE annotationHandle)
		{
			_XDW_DOCUMENT_HANDLE nDocumentHandle = conv(documentHandle);
			_XDW_ANNOTATION_HANDLE nAnnotationHandle = conv(annotationHandle);
			
			// Polygon kind, sent as the int value of XDW_AID.POLYGON.
			XDW_AID dwAnnotationId = XDW_AID.POLYGON;
			int nX = initialData.HorPos.Value;
			int nY = initialData.VerPos.Value;
			// Size test for _XDW_AA_POLYGON_INITIAL_DATA against the common struct.
			int nLength = Marshal.SizeOf(typeof(_XDW_AA_POLYGON_INITIAL_DATA));
			// 引数initialDataの構造体のサイズがXDW_AA_INITIAL_DATAのサイズと等しい時NULLにしてDLLにポインタを渡す
			if(nLength == Marshal.SizeOf(typeof(_XDW_AA_INITIAL_DATA)))
				initialData = null;
			// pInitialDataのメモリを確保し構造体をバイト配列に変換しポインタに代入
			using(ConvAlloc data = new ConvAlloc(initialData)) {
				int nRes = _XDW_AddAnnotation(nDocumentHandle, (int)dwAnnotationId, pageNo, nX, nY, data.Pointer, ref nAnnotationHandle, IntPtr.Zero);
				if (0 == nRes) {
					annotationHandle = conv(nAnnotationHandle);
				}
				return nRes;
			}
		}

		/// <summary>
		/// 指定したページにOLEアノテーションを追加する。
		/// </summary>
		/// <param name="documentHandle">文書のハンドル</param>
		/// <param name="pageNo">アノテーションをつけるページ番号</param>
		/// <param name="initialData">アノテーションの初期データ</param>
		/// <param name="annotationHandle">アノテーションのハンドル</param>
		/// <returns>エラーコード</returns>
		public static int XDW_AddAnnotation(XDW_DOCUMENT_HANDLE documentHandle, Int32 pageNo, XDW_AA_OLE_INITIAL_DATA initialData, ref XDW_ANNOTATION_HANDLE annotationHandle)
		{
			_XDW_DOCUMENT_HANDLE nDocumentHandle = conv(documentHandle);
			_XDW_ANNOTATION_HANDLE nAnnotationHandle = conv(annotationHandle);
			
			// OLE kind; same conversion, size test and marshaling as the other overloads.
			XDW_AID dwAnnotationId = XDW_AID.OLE;
			int nX = initialData.HorPos.Value;
			int nY = initialData.VerPos.Value;
			// Size test for _XDW_AA_OLE_INITIAL_DATA.
			int nLength = Marshal.SizeOf(typeof(_XDW_AA_OLE_INITIAL_DATA));
			// 引数initialDataの構造体のサイズがXDW_AA_INITIAL_DATAのサイズと等しい時NULLにしてDLLにポインタを渡す
			if(nLength == Marshal.SizeOf(typeof(_XDW_AA_INITIAL_DATA)))
				initialData = null;
			// pInitialDataのメモリを確保し構造体をバイト配列に変換しポインタに代入
			using(ConvAlloc data = new ConvAlloc(initialData)) {
				int nRes = _XDW_AddAnnotation(nDocumentHandle, (int)dwAnnotationId, pageNo, nX, nY, data.Pointer, ref nAnnotationHandle, IntPtr.Zero);
				if (0 == nRes) {
					annotationHandle = conv(nAnnotationHandle);
				}
				return nRes;
			}
		}

		/// <summary>
		/// 指定したページにビットマップアノテーションを追加する。
		/// </summary>
		/// <param name="documentHandle">文書のハンドル</param>
		/// <param name="pageNo">アノテーションをつけるページ番号</param>
		/// <param name="initialData">アノテーションの初期データ</param>
		/// <param name="annotationHandle">アノテーションのハンドル</param>
		/// <param name="unicode">(XDW_AA_BMP_INITIAL_DATAの場合)bmpファイル名 "unicode"の場合、
		///   bmpファイル名はUnicode(UTF-16LE)とみなされます。</param>
		/// <returns>エラーコード</returns>
		public static int XDW_AddAnnotation(XDW_DOCUMENT_HANDLE documentHandle, Int32 pageNo, XDW_AA_BITMAP_INITIAL_DATA initialData, ref XDW_ANNOTATION_HANDLE annotationHandle, Object unicode = null)
		{
			_XDW_DOCUMENT_HANDLE nDocumentHandle = conv(documentHandle);
			_XDW_ANNOTATION_HANDLE nAnnotationHandle = conv(annotationHandle);
			
			// Bitmap kind; the only overload whose marshaling depends on an extra argument.
			XDW_AID dwAnnotationId = XDW_AID.BITMAP;
			int nX = initialData.HorPos.Value;
			int nY = initialData.VerPos.Value;
			// Size test for _XDW_AA_BITMAP_INITIAL_DATA, run before the ConvAlloc constructor is
			// chosen.
			int nLength = Marshal.SizeOf(typeof(_XDW_AA_BITMAP_INITIAL_DATA));
			// 引数initialDataの構造体のサイズがXDW_AA_INITIAL_DATAのサイズと等しい時NULLにしてDLLにポインタを渡す
			if(nLength == Marshal.SizeOf(typeof(_XDW_AA_INITIAL_DATA)))
				initialData = null;
			// pInitialDataのメモリを確保し構造体をバイト配列に変換しポインタに代入
			using (ConvAlloc data = null == unicode ? new ConvAlloc(initialData) : new ConvAlloc(initialData, "unicode"))
			{
				// data was built by a constructor chosen only by whether unicode is null:
				// XDW_AddAnnotationW passes "unicode", and any other non-null object would pick
				// the same constructor with the fixed "unicode" string.
				int nRes = _XDW_AddAnnotation(nDocumentHandle, (int)dwAnnotationId, pageNo, nX, nY, data.Pointer, ref nAnnotationHandle, IntPtr.Zero);
				// As in the other overloads, only a 0 result updates the caller's handle.
				if (0 == nRes) {
					annotationHandle = conv(nAnnotationHandle);
				}
				return nRes;
			}
		}

		/// <summary>
		/// 指定したページにタイトルアノテーションを追加する。
		/// </summary>
		/// <param name="documentHandle">文書のハンドル</param>
		/// <param name="pageNo">アノテーションをつけるページ番号</param>
		/// <param name="initialData">アノテーションの初期データ</param>
		/// <param name="annotationHandle">アノテーションのハンドル</param>
		/// <returns>エラーコード</returns>
		public static int XDW_AddAnnotation(XDW_DOCUMENT_HANDLE documentHandle, Int32 pageNo, XDW_AA_TITLE_INITIAL_DATA initialData, ref XDW_ANNOTATION_HANDLE annotationHandle)
		{
			_XDW_DOCUMENT_HANDLE nDocumentHandle = conv(documentHandle);
			_XDW_ANNOTATION_HANDLE nAnnotationHandle = conv(annotationHandle);
			
			// Title kind, the last typed overload the dispatcher reaches before its group, custom
			// and received-stamp branches.
			XDW_AID dwAnnotationId = XDW_AID.TITLE;
			int nX = initialData.HorPos.Value;
			int nY = initialData.VerPos.Value;
			// Size test for _XDW_AA_TITLE_INITIAL_DATA against the common struct.
			int nLength = Marshal.SizeOf(typeof(_XDW_AA_TITLE_INITIAL_DATA));
			// 引数initialDataの構造体のサイズがXDW_AA_INITIAL_DATAのサイズと等しい時NULLにしてDLLにポインタを渡す
			if(nLength == Marshal.SizeOf(typeof(_XDW_AA_INITIAL_DATA)))
				initialData = null;
			// pInitialDataのメモリを確保し構造体をバイト配列に変換しポインタに代入
			using(ConvAlloc data = new ConvAlloc(initialData)) {
				// Same native call as the other overloads, differing only in the kind and the data
				// pointer.
				int nRes = _XDW_AddAnnotation(nDocumentHandle, (int)dwAnnotationId, pageNo, nX, nY, data.Pointer, ref nAnnotationHandle, IntPtr.Zero);
				if (0 == nRes) {
					annotationHandle = conv(nAnnotationHandle);
				}
				return nRes;
			}
		}

	}
}
