/*
 * Mutable .NET-side classes that hold the inputs and outputs of the DocuWorks API calls named in
 * their summaries: page and colour info, annotation handles and info, the initial data for each
 * kind of annotation, image-conversion and text-search options, and protection and signature
 * settings. Each value sits in its own Property* wrapper object rather than a bare field, so most
 * classes pair a parameterless constructor that sets defaults with a copy constructor. The copy
 * constructor builds new wrappers from the source's Value, so editing the copy never changes the
 * source's wrappers. The annotation initial-data classes share an abstract base that holds the
 * common part and the top-left position, and every derived copy constructor chains to base(src) so
 * those parts are copied first.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BelvoRo {
	public static partial class DocuWorksAPI {

		/// <summary>
		/// ページの拡張情報を表す構造体であり、<see cref="XdwDLL.XDW_GetPageInfoEx">XDW_GetPageInfoEx</see>で使用されます。
		/// </summary>
		public partial class XDW_PAGE_INFO_EX {
			/// <summary>
			/// Copy constructor for the page-info class; it reads the Value of each source wrapper
			/// and wraps it again, so a null src throws NullReferenceException at the first access
			/// of src.Width.
			/// </summary>
			public XDW_PAGE_INFO_EX(XDW_PAGE_INFO_EX src) {
				// The second argument follows one pattern across this class: 2.0 for the size
				// fields (Width, Height, OrgWidth, OrgHeight) and 0.0 for resolutions, counts and
				// pixel dimensions. A new field must reuse whichever number its peers use.
				this.Width = new PropertyInt(src.Width.Value, 2.0);
				this.Height = new PropertyInt(src.Height.Value, 2.0);
				this.PageType = new PropertyPageType(src.PageType.Value);
				// Resolution fields take 0.0, the same number used elsewhere in this file for
				// plain counts such as Annotations and ChildAnnotations.
				this.HorRes = new PropertyInt(src.HorRes.Value, 0.0);
				this.VerRes = new PropertyInt(src.VerRes.Value, 0.0);
				this.CompressType = new PropertyCompressPage(src.CompressType.Value);
				this.Annotations = new PropertyInt(src.Annotations.Value, 0.0);
				// Enum-like members such as Degree and CompressType use their own typed wrappers,
				// which take only the source Value and no second number.
				this.Degree = new PropertyRotation(src.Degree.Value);
				this.OrgWidth = new PropertyInt(src.OrgWidth.Value, 2.0);
				this.OrgHeight = new PropertyInt(src.OrgHeight.Value, 2.0);
				this.OrgHorRes = new PropertyInt(src.OrgHorRes.Value, 0.0);
				this.OrgVerRes = new PropertyInt(src.OrgVerRes.Value, 0.0);
				this.ImageWidth = new PropertyInt(src.ImageWidth.Value, 0.0);
				this.ImageHeight = new PropertyInt(src.ImageHeight.Value, 0.0);
			}
		}
		/// <summary>
		/// ページの色情報を表す構造体であり、<see cref="XdwDLL.XDW_GetPageColorInfo">XDW_GetPageColorInfo</see>で使用されます。
		/// </summary>
		public class XDW_PAGE_COLOR_INFO {

			/// <summary>
			/// ページの色種別
			/// </summary>
			public PropertyPageColor Color { get; }

			/// <summary>
			/// ページの色情報
			/// </summary>
			public PropertyInt ImageDepth { get; }
			/// <summary>
			/// Defaults: Color starts from PropertyPageColor's own parameterless default, and
			/// ImageDepth is a PropertyInt built with 0.0, the same number the copy constructor
			/// passes for it.
			/// </summary>
			public XDW_PAGE_COLOR_INFO() {
				this.Color = new PropertyPageColor();
				this.ImageDepth = new PropertyInt(0.0);
			}
			/// <summary>
			/// Copies both wrappers by value, so changing the copy's Color or ImageDepth leaves src
			/// unchanged.
			/// </summary>
			public XDW_PAGE_COLOR_INFO(XDW_PAGE_COLOR_INFO src) {
				this.Color = new PropertyPageColor(src.Color.Value);
				this.ImageDepth = new PropertyInt(src.ImageDepth.Value, 0.0);
			}
		}

		/// <summary>
		/// 注釈ハンドルを表す構造体であり、<see cref="XdwDLL.XDW_AAEnum">XDW_AAEnum</see>、
		/// <see cref="XdwDLL.XDW_AAAdd">XDW_AAAdd</see>、
		/// <see cref="XdwDLL.XDW_AAGetInfo">XDW_AAGetInfo</see>、
		/// <see cref="XdwDLL.XDW_AADelete">XDW_AADelete</see>で使用されます。
		/// </summary>
		public class XDW_ANNOTATION_HANDLE {

			/// <summary>
			/// 注釈ハンドル
			/// </summary>
			public IntPtr Value { get; set; }
			/// <summary>
			/// A new handle holds IntPtr.Zero until a native call fills Value. The setter is public
			/// so that call can write it.
			/// </summary>
			public XDW_ANNOTATION_HANDLE() {
				this.Value = IntPtr.Zero;
			}
			/// <summary>
			/// Copies the raw pointer value only, so both handles refer to the same native
			/// annotation. Nothing here allocates or frees native memory.
			/// </summary>
			public XDW_ANNOTATION_HANDLE(XDW_ANNOTATION_HANDLE src) {
				this.Value = src.Value;
			}
			/// <summary>
			/// 整数型への変換
			/// </summary>
			/// <returns>整数値</returns>
			public int ToInt32() {
				// IntPtr.ToInt32 throws OverflowException when the pointer value does not fit in
				// 32 bits, which can happen in a 64-bit process. An IntPtr.Zero handle converts to
				// 0.
				return ((IntPtr)this.Value).ToInt32();
			}
		}

		/// <summary>
		/// 注釈情報を表す構造体であり、<see cref="XdwDLL.XDW_AAGetInfo">XDW_AAGetInfo</see>で使用されます。
		/// </summary>
		public class XDW_ANNOTATION_INFO {
		
			/// <summary>
			/// 注釈ハンドル
			/// </summary>
			public XDW_ANNOTATION_HANDLE Handle { get; }

			/// <summary>
			/// 注釈情報を取得したい注釈の左上の座標（横座標 mm単位。円記号以下、すべてのプロパティは、mm単位のサイズ値は円記号省略）
			/// </summary>
			public PropertyInt HorPos { get; }

			/// <summary>
			/// 注釈情報を取得したい注釈の左上の座標（縦座標）
			/// </summary>
			public PropertyInt VerPos { get; }

			/// <summary>
			/// 注釈のサイズ（横幅）
			/// </summary>
			public PropertyInt Width { get; }

			/// <summary>
			/// 注釈のサイズ（高さ）
			/// </summary>
			public PropertyInt Height { get; }

			/// <summary>
			/// 注釈の種別
			/// </summary>
			public PropertyAnnotationType AnnotationType { get; }

			/// <summary>
			/// グループ注釈における、その子注釈の個数
			/// </summary>
			public PropertyInt ChildAnnotations { get; }
			/// <summary>
			/// Builds a nested default handle so Handle is never null on a fresh instance. The
			/// position and size wrappers use 2.0, and the child count uses 0.0.
			/// </summary>
			public XDW_ANNOTATION_INFO() {
				this.Handle = new XDW_ANNOTATION_HANDLE();
				this.HorPos = new PropertyInt(2.0);
				this.VerPos = new PropertyInt(2.0);
				this.Width = new PropertyInt(2.0);
				this.Height = new PropertyInt(2.0);
				this.AnnotationType = new PropertyAnnotationType();
				this.ChildAnnotations = new PropertyInt(0.0);
			}
			/// <summary>
			/// Handle is copied through its own copy constructor, giving a separate wrapper object
			/// that holds the same pointer value.
			/// </summary>
			public XDW_ANNOTATION_INFO(XDW_ANNOTATION_INFO src) {
				this.Handle = new XDW_ANNOTATION_HANDLE(src.Handle);
				this.HorPos = new PropertyInt(src.HorPos.Value, 2.0);
				this.VerPos = new PropertyInt(src.VerPos.Value, 2.0);
				this.Width = new PropertyInt(src.Width.Value, 2.0);
				this.Height = new PropertyInt(src.Height.Value, 2.0);
				this.AnnotationType = new PropertyAnnotationType(src.AnnotationType.Value);
				this.ChildAnnotations = new PropertyInt(src.ChildAnnotations.Value, 0.0);
			}
		}

		/// <summary>
		/// 頂点にあたる座標の情報を表す構造体であり、<see cref="XDW_AA_MARKER_INITIAL_DATA">XDW_AA_MARKER_INITIAL_DATA</see>で使用されます。
		/// </summary>
		public class XDW_POINT {

			/// <summary>
			/// 頂点の横座標（mm単位。円記号以下、すべてのプロパティは、mm単位のサイズ値は円記号省略）
			/// </summary>
			public PropertyInt X { get; }

			/// <summary>
			/// 頂点の縦座標（mm単位）
			/// </summary>
			public PropertyInt Y { get; }
			/// <summary>
			/// The coordinate wrappers use 2.0, like every millimetre-based size in this file.
			/// </summary>
			public XDW_POINT() {
				this.X = new PropertyInt(2.0);
				this.Y = new PropertyInt(2.0);
			}
			/// <summary>
			/// An overload taking integer coordinates. For example, new XDW_POINT(10, 20) gives
			/// X.Value built from 10 and Y.Value built from 20, both with 2.0.
			/// </summary>
			public XDW_POINT(int x, int y) {
				this.X = new PropertyInt(x, 2.0);
				this.Y = new PropertyInt(y, 2.0);
			}
			/// <summary>
			/// An overload taking string coordinates. It hands the strings to PropertyInt's string
			/// overload, whose conversion happens there and not in this class.
			/// </summary>
			public XDW_POINT(string x, string y) {
				this.X = new PropertyInt(x, 2.0);
				this.Y = new PropertyInt(y, 2.0);
			}
			/// <summary>
			/// Copies both coordinates through their Value. The marker and polygon classes below
			/// share XDW_POINT references rather than calling this constructor.
			/// </summary>
			public XDW_POINT(XDW_POINT src) {
				this.X = new PropertyInt(src.X.Value, 2.0);
				this.Y = new PropertyInt(src.Y.Value, 2.0);
			}
		}

		/// <summary>
		/// 注釈初期化情報の共通部分を表す構造体であり、<see cref="XdwDLL.XDW_AAAdd">XDW_AAAdd</see>で使用されます。
		/// </summary>
		public class XDW_AA_INITIAL_DATA {

			/// <summary>
			/// 注釈の種別
			/// </summary>
			public PropertyAnnotationType AnnotationType { get; }

			/// <summary>
			/// 予約
			/// </summary>
			public PropertyInt Reserved1 { get; }

			/// <summary>
			/// 予約
			/// </summary>
			public PropertyInt Reserved2 { get; }
			/// <summary>
			/// The common part of every annotation's initial data. AnnotationType starts at its
			/// wrapper's default, and both reserved fields start as 0.0 wrappers.
			/// </summary>
			public XDW_AA_INITIAL_DATA() {
				this.AnnotationType = new PropertyAnnotationType();
				this.Reserved1 = new PropertyInt(0.0);
				this.Reserved2 = new PropertyInt(0.0);
			}
			/// <summary>
			/// Copies all three wrappers by value. The abstract base relies on this constructor to
			/// give each copy its own common block.
			/// </summary>
			public XDW_AA_INITIAL_DATA(XDW_AA_INITIAL_DATA src) {
				this.AnnotationType = new PropertyAnnotationType(src.AnnotationType.Value);
				this.Reserved1 = new PropertyInt(src.Reserved1.Value, 0.0);
				this.Reserved2 = new PropertyInt(src.Reserved2.Value, 0.0);
			}
		}
		/// <summary>
		/// 注釈初期化情報の抽象クラスであり、<see cref="XdwDLL.XDW_AAAdd">XDW_AAAdd</see>で使用されます。
		/// </summary>
		public abstract class XDW_AA_INITIAL_DATA_ABSTRACT {

			/// <summary>
			/// 注釈初期化情報の共通部分
			/// </summary>
			public XDW_AA_INITIAL_DATA common { get; set; }

			/// <summary>
			/// 注釈の左上の座標（横座標 mm単位。円記号以下、すべてのプロパティは、mm単位のサイズ値は円記号省略）
			/// </summary>
			public PropertyInt HorPos { get; }

			/// <summary>
			/// 注釈の左上の座標（縦座標 mm単位。円記号以下、すべてのプロパティは、mm単位のサイズ値は円記号省略）
			/// </summary>
			public PropertyInt VerPos { get; }
			/// <summary>
			/// Every derived initial-data class runs this constructor before its own body, so
			/// common, HorPos and VerPos are set before any type-specific field.
			/// </summary>
			public XDW_AA_INITIAL_DATA_ABSTRACT() {
				this.common = new XDW_AA_INITIAL_DATA();
				this.HorPos = new PropertyInt(2.0);
				this.VerPos = new PropertyInt(2.0);
			}
			/// <summary>
			/// Base copy logic shared by all derived copy constructors. It calls the
			/// XDW_AA_INITIAL_DATA copy constructor, so src.common must not be null.
			/// </summary>
			public XDW_AA_INITIAL_DATA_ABSTRACT(XDW_AA_INITIAL_DATA_ABSTRACT src) {
				// The common block has a public setter, so a caller may have replaced it. This
				// line still copies whatever src holds at the time of the call.
				this.common = new XDW_AA_INITIAL_DATA(src.common);
				this.HorPos = new PropertyInt(src.HorPos.Value, 2.0);
				this.VerPos = new PropertyInt(src.VerPos.Value, 2.0);
			}
		}

		/// <summary>
		/// 注釈初期化情報（テキスト注釈）を表す構造体であり、<see cref="XdwDLL.XDW_AAAdd">XDW_AAAdd</see>で使用されます。
		/// </summary>
		public class XDW_AA_TEXT_INITIAL_DATA : XDW_AA_INITIAL_DATA_ABSTRACT {
		}

		/// <summary>
		/// 注釈初期化情報（リンク注釈）を表す構造体であり、<see cref="XdwDLL.XDW_AAAdd">XDW_AAAdd</see>で使用されます。
		/// </summary>
		public class XDW_AA_LINK_INITIAL_DATA : XDW_AA_INITIAL_DATA_ABSTRACT {
		}

		/// <summary>
		/// 注釈初期化情報（付箋）を表す構造体であり、<see cref="XdwDLL.XDW_AAAdd">XDW_AAAdd</see>で使用されます。
		/// </summary>
		public class XDW_AA_FUSEN_INITIAL_DATA : XDW_AA_INITIAL_DATA_ABSTRACT {

			/// <summary>
			/// 注釈の幅（mm単位）
			/// </summary>
			public PropertyInt Width { get; }

			/// <summary>
			/// 注釈の高さ（mm単位）
			/// </summary>
			public PropertyInt Height { get; }
			/// <summary>
			/// The base constructor has already set common and the position. This body adds only
			/// the sticky-note size, built from the string "5" for both Width and Height.
			/// </summary>
			public XDW_AA_FUSEN_INITIAL_DATA() {
				// The default is passed as a string, so it goes through PropertyInt's string
				// overload and not the integer one.
				this.Width = new PropertyInt("5", 2.0);
				this.Height = new PropertyInt("5", 2.0);
			}
			/// <summary>
			/// base(src) copies the common part and the position first, then this body copies Width
			/// and Height. Classes without their own copy constructor (text, link, object, title,
			/// group) cannot be copied this way.
			/// </summary>
			public XDW_AA_FUSEN_INITIAL_DATA(XDW_AA_FUSEN_INITIAL_DATA src) : base(src) {
				this.Width = new PropertyInt(src.Width.Value, 2.0);
				this.Height = new PropertyInt(src.Height.Value, 2.0);
			}
		}

		/// <summary>
		/// 注釈初期化情報（直線注釈）を表す構造体であり、<see cref="XdwDLL.XDW_AAAdd">XDW_AAAdd</see>で使用されます。
		/// </summary>
		public class XDW_AA_STRAIGHTLINE_INITIAL_DATA : XDW_AA_INITIAL_DATA_ABSTRACT {
			/// <summary>
			/// 注釈の横複線ベクトル
			/// </summary>
			public PropertyInt HorVec { get; }

			/// <summary>
			/// 注釈の縦複線ベクトル
			/// </summary>
			public PropertyInt VerVec { get; }
			/// <summary>
			/// Both vector components start as 2.0 wrappers with no explicit value, unlike the
			/// sticky-note and rectangle sizes, which get string defaults.
			/// </summary>
			public XDW_AA_STRAIGHTLINE_INITIAL_DATA() {
				this.HorVec = new PropertyInt(2.0);
				this.VerVec = new PropertyInt(2.0);
			}
			/// <summary>
			/// Copies the base part through base(src), then the two vector components by value.
			/// </summary>
			public XDW_AA_STRAIGHTLINE_INITIAL_DATA(XDW_AA_STRAIGHTLINE_INITIAL_DATA src) : base(src) {
				this.HorVec = new PropertyInt(src.HorVec.Value, 2.0);
				this.VerVec = new PropertyInt(src.VerVec.Value, 2.0);
			}
		}

		/// <summary>
		/// 注釈初期化情報（長方形注釈）を表す構造体であり、<see cref="XdwDLL.XDW_AAAdd">XDW_AAAdd</see>で使用されます。
		/// </summary>
		public class XDW_AA_RECT_INITIAL_DATA : XDW_AA_INITIAL_DATA_ABSTRACT {
			/// <summary>
			/// 注釈の幅（mm単位）
			/// </summary>
			public PropertyInt Width { get; }

			/// <summary>
			/// 注釈の高さ（mm単位）
			/// </summary>
			public PropertyInt Height { get; }
			/// <summary>
			/// The rectangle's default Width and Height are both built from the string "3". The
			/// ellipse class below uses the same defaults.
			/// </summary>
			public XDW_AA_RECT_INITIAL_DATA() {
				this.Width = new PropertyInt("3", 2.0);
				this.Height = new PropertyInt("3", 2.0);
			}
			public XDW_AA_RECT_INITIAL_DATA(XDW_AA_RECT_INITIAL_DATA src) : base(src) {
				this.Width = new PropertyInt(src.Width.Value, 2.0);
				this.Height = new PropertyInt(src.Height.Value, 2.0);
			}
		}

		/// <summary>
		/// 注釈初期化情報（楕円注釈）を表す構造体であり、<see cref="XdwDLL.XDW_AAAdd">XDW_AAAdd</see>で使用されます。
		/// </summary>
		public class XDW_AA_ARC_INITIAL_DATA : XDW_AA_INITIAL_DATA_ABSTRACT {
			/// <summary>
			/// 注釈の幅（mm単位）
			/// </summary>
			public PropertyInt Width { get; }

			/// <summary>
			/// 注釈の高さ（mm単位）
			/// </summary>
			public PropertyInt Height { get; }
			/// <summary>
			/// Same default size as the rectangle class, "3" for both sides, built with 2.0.
			/// </summary>
			public XDW_AA_ARC_INITIAL_DATA() {
				this.Width = new PropertyInt("3", 2.0);
				this.Height = new PropertyInt("3", 2.0);
			}
			public XDW_AA_ARC_INITIAL_DATA(XDW_AA_ARC_INITIAL_DATA src) : base(src) {
				this.Width = new PropertyInt(src.Width.Value, 2.0);
				this.Height = new PropertyInt(src.Height.Value, 2.0);
			}
		}

		/// <summary>
		/// 注釈初期化情報（スタンプ）を表す構造体であり、<see cref="XdwDLL.XDW_AAAdd">XDW_AAAdd</see>で使用されます。
		/// </summary>
		public class XDW_AA_STAMP_INITIAL_DATA : XDW_AA_INITIAL_DATA_ABSTRACT {
			/// <summary>
			/// 注釈の幅
			/// </summary>
			public PropertyInt Width { get; }
			/// <summary>
			/// The stamp has only a width, with default "10". Its height is not held in this class.
			/// </summary>
			public XDW_AA_STAMP_INITIAL_DATA() {
				this.Width = new PropertyInt("10", 2.0);
			}
			public XDW_AA_STAMP_INITIAL_DATA(XDW_AA_STAMP_INITIAL_DATA src) : base(src) {
				this.Width = new PropertyInt(src.Width.Value, 2.0);
			}
		}

		/// <summary>
		/// 注釈初期化情報（マーカー）を表す構造体であり、<see cref="XdwDLL.XDW_AAAdd">XDW_AAAdd</see>で使用されます。
		/// </summary>
		public class XDW_AA_MARKER_INITIAL_DATA : XDW_AA_INITIAL_DATA_ABSTRACT {

			/// <summary>
			/// 注釈の塗りつぶし座標情報
			/// </summary>
			public XDW_POINT[] Points { get; set; }

			/// <summary>
			/// Starts with an empty, non-null array, so code that loops over Points works on a
			/// fresh instance without a null check.
			/// </summary>
			public XDW_AA_MARKER_INITIAL_DATA() {
				this.Points = new XDW_POINT[0];
			}
			public XDW_AA_MARKER_INITIAL_DATA(XDW_AA_MARKER_INITIAL_DATA src) : base(src) {
				// A null Points stays null in the copy. Otherwise the List round-trip makes a new
				// array, but its elements are the same XDW_POINT objects, so editing a point's X
				// or Y shows through both instances.
				this.Points = src.Points != null ? new List<XDW_POINT>(src.Points).ToArray() : null;
			}
		}

		/// <summary>
		/// 注釈初期化情報（ポリゴン）を表す構造体であり、<see cref="XdwDLL.XDW_AAAdd">XDW_AAAdd</see>で使用されます。
		/// </summary>
		public class XDW_AA_POLYGON_INITIAL_DATA : XDW_AA_INITIAL_DATA_ABSTRACT {

			/// <summary>
			/// ポリゴンの頂点
			/// </summary>
			public XDW_POINT[] Points { get; set; }

			/// <summary>
			/// Like the marker class, it starts with a zero-length vertex array rather than null.
			/// </summary>
			public XDW_AA_POLYGON_INITIAL_DATA() {
				this.Points = new XDW_POINT[0];
			}
			public XDW_AA_POLYGON_INITIAL_DATA(XDW_AA_POLYGON_INITIAL_DATA src) : base(src) {
				// Gives the copy a new array of shared XDW_POINT references, and keeps null when
				// src.Points is null.
				this.Points = src.Points != null ? new List<XDW_POINT>(src.Points).ToArray() : null;
			}
		}

		/// <summary>
		/// 注釈初期化情報（オブジェクト挿入）を表す構造体であり、<see cref="XdwDLL.XDW_AAAdd">XDW_AAAdd</see>で使用されます。
		/// </summary>
		public class XDW_AA_OLE_INITIAL_DATA : XDW_AA_INITIAL_DATA_ABSTRACT {
		}

		/// <summary>
		/// 注釈初期化情報（イメージ挿入）を表す構造体であり、<see cref="XdwDLL.XDW_AAAdd">XDW_AAAdd</see>で使用されます。
		/// </summary>
		public class XDW_AA_BITMAP_INITIAL_DATA : XDW_AA_INITIAL_DATA_ABSTRACT {
			/// <summary>
			/// 挿入するイメージの絶対パス（円記号終端のフルパス。相対指定不可）
			/// </summary>
			public PropertyString ImagePath { get; }

			/// <summary>
			/// 挿入イメージの解像度反映
			/// </summary>
			public PropertyBitmapAnnotationImageDpiHandling ImageDpiHandling { get; }

			/// <summary>
			/// 挿入イメージの解像度
			/// </summary>
			public PropertyDpi ImageDpi { get; }
			/// <summary>
			/// The image path wrapper is built with 256, and the copy constructor passes the same
			/// number. The DPI handling and DPI wrappers start from their own defaults.
			/// </summary>
			public XDW_AA_BITMAP_INITIAL_DATA() {
				this.ImagePath = new PropertyString(256);
				this.ImageDpiHandling = new PropertyBitmapAnnotationImageDpiHandling();
				this.ImageDpi = new PropertyDpi();
			}
			/// <summary>
			/// After base(src), copies the path with the same 256 argument and copies the two typed
			/// DPI wrappers by Value.
			/// </summary>
			public XDW_AA_BITMAP_INITIAL_DATA(XDW_AA_BITMAP_INITIAL_DATA src) : base(src) {
				this.ImagePath = new PropertyString(src.ImagePath.Value, 256);
				this.ImageDpiHandling = new PropertyBitmapAnnotationImageDpiHandling(src.ImageDpiHandling.Value);
				this.ImageDpi = new PropertyDpi(src.ImageDpi.Value);
			}
		}

		/// <summary>
		/// 注釈初期化情報（表題）を表す構造体であり、<see cref="XdwDLL.XDW_AAAdd">XDW_AAAdd</see>で使用されます。
		/// </summary>
		public class XDW_AA_TITLE_INITIAL_DATA : XDW_AA_INITIAL_DATA_ABSTRACT {
		}

		/// <summary>
		/// 注釈初期化情報（拡張アノテーション）を表す構造体であり、<see cref="XdwDLL.XDW_AAAdd">XDW_AAAdd</see>で使用されます。
		/// </summary>
		public class XDW_AA_CUSTOM_INITIAL_DATA : XDW_AA_INITIAL_DATA_ABSTRACT {

			/// <summary>
			/// 注釈の幅（mm単位）
			/// </summary>
			public PropertyInt Width { get; }

			/// <summary>
			/// 注釈の高さ（mm単位）
			/// </summary>
			public PropertyInt Height { get; }

			/// <summary>
			/// 挿入する拡張アノテーションのGUID
			/// </summary>
			public PropertyString Guid { get; }

			/// <summary>
			/// 挿入する拡張アノテーションの任意データ
			/// </summary>
			public byte[] CustomData { get; set; }

			/// <summary>
			/// The GUID wrapper takes the _XDW_SIZEOF_GUID constant, and CustomData starts as an
			/// empty byte array rather than null.
			/// </summary>
			public XDW_AA_CUSTOM_INITIAL_DATA() { 
				this.Width = new PropertyInt(2.0);
				this.Height = new PropertyInt(2.0);
				// The copy constructor passes the same constant, so copies are built with the same
				// setting as fresh instances.
				this.Guid = new PropertyString(_XDW_SIZEOF_GUID);
				this.CustomData = new byte[0];
			}
			/// <summary>
			/// Copies the base part, size, GUID and data. A null CustomData on src stays null.
			/// </summary>
			public XDW_AA_CUSTOM_INITIAL_DATA(XDW_AA_CUSTOM_INITIAL_DATA src) : base(src) {
				this.Width = new PropertyInt(src.Width.Value, 2.0);
				this.Height = new PropertyInt(src.Height.Value, 2.0);
				this.Guid = new PropertyString(src.Guid.Value, _XDW_SIZEOF_GUID);
				// Bytes are values, so the List round-trip gives the copy its own independent byte
				// array.
				this.CustomData = src.CustomData != null ? new List<byte>(src.CustomData).ToArray() : null;
			}
		}

		/// <summary>
		/// 注釈初期化情報（グループ注釈）を表す構造体であり、<see cref="XdwDLL.XDW_AAAdd">XDW_AAAdd</see>で使用されます。
		/// </summary>
		public class XDW_AA_GROUP_INITIAL_DATA : XDW_AA_INITIAL_DATA_ABSTRACT {
		}

		/// <summary>
		/// 注釈初期化情報（受領印）を表す構造体であり、<see cref="XdwDLL.XDW_AAAdd">XDW_AAAdd</see>で使用されます。
		/// </summary>
		public class XDW_AA_RECEIVEDSTAMP_INITIAL_DATA : XDW_AA_INITIAL_DATA_ABSTRACT {
			/// <summary>
			/// 注釈の幅
			/// </summary>
			public PropertyInt Width { get; }
			/// <summary>
			/// The received-stamp width is a 2.0 wrapper with no explicit default, unlike the stamp
			/// class's "10".
			/// </summary>
			public XDW_AA_RECEIVEDSTAMP_INITIAL_DATA() {
				this.Width = new PropertyInt(2.0);
			}
			public XDW_AA_RECEIVEDSTAMP_INITIAL_DATA(XDW_AA_RECEIVEDSTAMP_INITIAL_DATA src) : base(src) {
				this.Width = new PropertyInt(src.Width.Value, 2.0);
			}
		}

		/// <summary>
		/// 注釈初期化情報（注釈ツールファイルから生成）を表す構造体であり、<see cref="XdwDLL.XDW_AAAdd">XDW_AAAdd</see>で使用されます。
		/// </summary>
		public class XDW_AA_FROM_ATF_INITIAL_DATA : XDW_AA_INITIAL_DATA_ABSTRACT {

			/// <summary>
			/// 注釈ツールファイルのパス
			/// </summary>
			public PropertyString AnnotationToolFileName { get; }

			/// <summary>
			/// 使用する注釈ツールの識別子
			/// </summary>
			public PropertyInt Index { get; }
			/// <summary>
			/// The file-name wrapper is built with 255 rather than the 256 used for the image path,
			/// and the copy constructor keeps 255. Index starts as a 0.0 wrapper.
			/// </summary>
			public XDW_AA_FROM_ATF_INITIAL_DATA() {
				this.AnnotationToolFileName = new PropertyString(255);
				this.Index = new PropertyInt(0.0);
			}
			public XDW_AA_FROM_ATF_INITIAL_DATA(XDW_AA_FROM_ATF_INITIAL_DATA src) : base(src) {
				this.AnnotationToolFileName = new PropertyString(src.AnnotationToolFileName.Value, 255);
				this.Index = new PropertyInt(src.Index.Value, 0.0);
			}
		}

		/// <summary>
		/// 出力オプションを表す構造体であり、<see cref="XdwDLL.XDW_ConvToImage">XDW_ConvToImage</see>で使用されます。
		/// </summary>
		public class XDW_IMAGE_OPTION {

			/// <summary>
			/// 解像度[dpi]
			/// </summary>
			public PropertyInt Dpi { get; }

			/// <summary>
			/// 色
			/// </summary>
			public PropertyImageColor Color { get; }
			/// <summary>
			/// Dpi is a plain PropertyInt with 0.0, unlike the annotation size fields. Color uses
			/// the image colour wrapper's default.
			/// </summary>
			public XDW_IMAGE_OPTION() {
				this.Dpi = new PropertyInt(0.0);
				this.Color = new PropertyImageColor();
			}
			public XDW_IMAGE_OPTION(XDW_IMAGE_OPTION src) {
				this.Dpi = new PropertyInt(src.Dpi.Value, 0.0);
				this.Color = new PropertyImageColor(src.Color.Value);
			}
		}

		/// <summary>
		/// DIB出力オプションを表す構造体であり、<see cref="XdwDLL.XDW_ConvToImage">XDW_ConvToImage</see>で使用されます。
		/// </summary>
		public class XDW_IMAGE_OPTION_DIB {
		}

		/// <summary>
		/// TIFF出力オプションを表す構造体であり、<see cref="XdwDLL.XDW_ConvToImage">XDW_ConvToImage</see>で使用されます。
		/// </summary>
		public class XDW_IMAGE_OPTION_TIFF {

			/// <summary>
			/// 圧縮種別
			/// </summary>
			public PropertyCompressTiff Compress { get; }

			/// <summary>
			/// 多頁に設定したか
			/// </summary>
			public PropertyInt EndOfMultiPages { get; }
			/// <summary>
			/// The compression starts at its wrapper's default. EndOfMultiPages is a plain integer
			/// wrapper, so its meaning is set only by the Value the caller assigns.
			/// </summary>
			public XDW_IMAGE_OPTION_TIFF() {
				this.Compress = new PropertyCompressTiff();
				this.EndOfMultiPages = new PropertyInt(0.0);
			}
			public XDW_IMAGE_OPTION_TIFF(XDW_IMAGE_OPTION_TIFF src) {
				this.Compress = new PropertyCompressTiff(src.Compress.Value);
				this.EndOfMultiPages = new PropertyInt(src.EndOfMultiPages.Value, 0.0);
			}
		}

		/// <summary>
		/// JPEG出力オプションを表す構造体であり、<see cref="XdwDLL.XDW_ConvToImage">XDW_ConvToImage</see>で使用されます。
		/// </summary>
		public class XDW_IMAGE_OPTION_JPEG {

			/// <summary>
			/// 圧縮種別
			/// </summary>
			public PropertyCompressJpeg Compress { get; }
			/// <summary>
			/// Holds only the JPEG compression wrapper, and its copy constructor copies that one
			/// Value.
			/// </summary>
			public XDW_IMAGE_OPTION_JPEG() {
				this.Compress = new PropertyCompressJpeg();
			}
			public XDW_IMAGE_OPTION_JPEG(XDW_IMAGE_OPTION_JPEG src) {
				this.Compress = new PropertyCompressJpeg(src.Compress.Value);
			}
		}

		/// <summary>
		/// PDF出力オプションを表す構造体であり、<see cref="XdwDLL.XDW_ConvToImage">XDW_ConvToImage</see>で使用されます。
		/// </summary>
		public class XDW_IMAGE_OPTION_PDF {
			/// <summary>
			/// 圧縮種別
			/// </summary>
			public PropertyCompressPdf Compress { get; }

			/// <summary>
			/// 変換種別
			/// </summary>
			public PropertyConvertMethod ConvertMethod { get; }

			/// <summary>
			/// 多頁に設定したか
			/// </summary>
			public PropertyInt EndOfMultiPages { get; }
			/// <summary>
			/// The PDF options add a conversion method to the compression and multi-page fields
			/// that the TIFF options also have, and all three are copied by Value below.
			/// </summary>
			public XDW_IMAGE_OPTION_PDF() {
				this.Compress = new PropertyCompressPdf();
				this.ConvertMethod = new PropertyConvertMethod();
				this.EndOfMultiPages = new PropertyInt(0.0);
			}
			public XDW_IMAGE_OPTION_PDF(XDW_IMAGE_OPTION_PDF src) {
				this.Compress = new PropertyCompressPdf(src.Compress.Value);
				this.ConvertMethod = new PropertyConvertMethod(src.ConvertMethod.Value);
				this.EndOfMultiPages = new PropertyInt(src.EndOfMultiPages.Value, 0.0);
			}
		}

		/// <summary>
		/// 検索結果ハンドルを表す構造体であり、<see cref="XdwDLL.XDW_FindText">XDW_FindText</see>、
		/// <see cref="XdwDLL.XDW_FindTextNext">XDW_FindTextNext</see>で使用されます。
		/// </summary>
		public class XDW_FOUND_HANDLE {

			/// <summary>
			/// 検索結果ハンドル
			/// </summary>
			public IntPtr Value { get; set; }
			/// <summary>
			/// Works like the annotation handle: a search-result handle starts at IntPtr.Zero, and
			/// its copy shares the same pointer value.
			/// </summary>
			public XDW_FOUND_HANDLE() {
				this.Value = IntPtr.Zero;
			}
			public XDW_FOUND_HANDLE(XDW_FOUND_HANDLE src) {
				this.Value = src.Value;
			}
			/// <summary>
			/// 整数型への変換
			/// </summary>
			/// <returns>整数値</returns>
			public int ToInt32() {
				// Throws OverflowException when the pointer value exceeds the 32-bit range, and
				// returns 0 for a default handle.
				return ((IntPtr)this.Value).ToInt32();
			}
		}

		/// <summary>
		/// 文書内テキスト検索オプションを表す構造体であり、<see cref="XdwDLL.XDW_FindText">XDW_FindText</see>で使用されます。
		/// </summary>
		public class XDW_FIND_TEXT_OPTION {

			/// <summary>
			/// 無視オプション
			/// </summary>
			public PropertyIgnore IgnoreMode { get; }

			/// <summary>
			/// 予約
			/// </summary>
			public PropertyInt Reserved { get; }

			/// <summary>
			/// 予約
			/// </summary>
			public PropertyInt Reserved2 { get; }
			/// <summary>
			/// IgnoreMode starts at its typed default, and both reserved fields start as 0.0
			/// wrappers, the same as in XDW_AA_INITIAL_DATA.
			/// </summary>
			public XDW_FIND_TEXT_OPTION() {
				this.IgnoreMode = new PropertyIgnore();
				this.Reserved = new PropertyInt(0.0);
				this.Reserved2 = new PropertyInt(0.0);
			}
			public XDW_FIND_TEXT_OPTION(XDW_FIND_TEXT_OPTION src) {
				this.IgnoreMode = new PropertyIgnore(src.IgnoreMode.Value);
				this.Reserved = new PropertyInt(src.Reserved.Value, 0.0);
				this.Reserved2 = new PropertyInt(src.Reserved2.Value, 0.0);
			}
		}

		/// <summary>
		/// 保護状態情報を表す構造体であり、<see cref="XdwDLL.XDW_GetProtectionInfo">XDW_GetProtectionInfo</see>で使用されます。
		/// </summary>
		public class XDW_PROTECTION_INFO {

			/// <summary>
			/// 文書の保護状態
			/// </summary>
			public PropertyProtectType ProtectType { get; }

			/// <summary>
			/// アクセス権限
			/// </summary>
			public PropertyPermission Permission { get; }
			/// <summary>
			/// Both members start from their typed wrappers' defaults, and the copy constructor
			/// copies each Value.
			/// </summary>
			public XDW_PROTECTION_INFO() {
				this.ProtectType = new PropertyProtectType();
				this.Permission = new PropertyPermission();
			}
			public XDW_PROTECTION_INFO(XDW_PROTECTION_INFO src) {
				this.ProtectType = new PropertyProtectType(src.ProtectType.Value);
				this.Permission = new PropertyPermission(src.Permission.Value);
			}
		}

		/// <summary>
		/// パスワード保護オプションを表す構造体であり、<see cref="XdwDLL.XDW_Protect">XDW_Protect</see>で使用されます。
		/// </summary>
		public class XDW_SECURITY_OPTION_PSWD {
			/// <summary>
			/// アクセス権限
			/// </summary>
			public PropertyPermission Permission { get; }

			/// <summary>
			/// 文書閲覧用パスワードの左端の8ビット符号なしASCIIコードの文字列（パスワードは、最大8文字まで指定できます）
			/// </summary>
			public PropertyString OpenPswd { get; }

			/// <summary>
			/// 文書全権限付加用パスワードの左端の8ビット符号なしASCIIコードの文字列（パスワードは、最大8文字まで指定できます）
			/// </summary>
			public PropertyString FullAccessPswd { get; }

			/// <summary>
			/// 管理者情報を含んだ利用者への通知メッセージ
			/// </summary>
			public PropertyString Comment { get; }
			/// <summary>
			/// Both passwords are built with 256 and the comment with int.MaxValue. The copy
			/// constructor repeats these numbers, so a copy is constructed the same way as the
			/// original.
			/// </summary>
			public XDW_SECURITY_OPTION_PSWD() {
				this.Permission = new PropertyPermission();
				this.OpenPswd = new PropertyString(256);
				this.FullAccessPswd = new PropertyString(256);
				// The comment field uses int.MaxValue where the password fields use 256. Keep the
				// two constructors in step if either number changes.
				this.Comment = new PropertyString(int.MaxValue);
			}
			/// <summary>
			/// All four wrappers are rebuilt from src's values, so a copy holds the same passwords
			/// as src in separate wrapper objects.
			/// </summary>
			public XDW_SECURITY_OPTION_PSWD(XDW_SECURITY_OPTION_PSWD src) {
				this.Permission = new PropertyPermission(src.Permission.Value);
				this.OpenPswd = new PropertyString(src.OpenPswd.Value, 256);
				this.FullAccessPswd = new PropertyString(src.FullAccessPswd.Value, 256);
				this.Comment = new PropertyString(src.Comment.Value, int.MaxValue);
			}
		}

		/// <summary>
		/// 証明書情報を表す構造体であり、<see cref="XdwDLL.XDW_Protect">XDW_Protect</see>で使用されます。
		/// </summary>
		public class XDW_DER_CERTIFICATE {

			/// <summary>
			/// X.509形式の証明書（DER符号化バイナリ形式）
			/// </summary>
			public byte[] Cert { get; set; }
			/// <summary>
			/// The certificate bytes start as an empty array. The public setter lets callers assign
			/// the DER data directly.
			/// </summary>
			public XDW_DER_CERTIFICATE() {
				this.Cert = new byte[0];
			}
			public XDW_DER_CERTIFICATE(XDW_DER_CERTIFICATE src) {
				// Copies the bytes into a new array so the copy owns its data, and keeps null when
				// src.Cert is null.
				this.Cert = src.Cert != null ? new List<byte>(src.Cert).ToArray() : null;
			}
		}

		/// <summary>
		/// 公開鍵形式オプションを表す構造体であり、<see cref="XdwDLL.XDW_Protect">XDW_Protect</see>で使用されます。
		/// </summary>
		public class XDW_SECURITY_OPTION_PKI {

			/// <summary>
			/// アクセス権限
			/// </summary>
			public PropertyPermission Permission { get; }

			/// <summary>
			/// 証明書情報
			/// </summary>
			public XDW_DER_CERTIFICATE[] Certs { get; set; }

			/// <summary>
			/// 文書全権限付加用証明書数
			/// </summary>
			public PropertyInt FullAccessCertsNum { get; }

			/// <summary>
			/// 証明書エラー時に認証できなかった理由
			/// </summary>
			public PropertyInt ErrorStatus { get; }

			/// <summary>
			/// 証明書エラー時の最初のエラー発生証明書の配列番号
			/// </summary>
			public PropertyInt FirstErrorCert { get; }
			/// <summary>
			/// Starts with an empty certificate array and 0.0 wrappers for the count and the two
			/// error fields.
			/// </summary>
			public XDW_SECURITY_OPTION_PKI() {
				this.Permission = new PropertyPermission();
				this.Certs = new XDW_DER_CERTIFICATE[0];
				this.FullAccessCertsNum = new PropertyInt(0.0);
				this.ErrorStatus = new PropertyInt(0.0);
				this.FirstErrorCert = new PropertyInt(0.0);
			}
			public XDW_SECURITY_OPTION_PKI(XDW_SECURITY_OPTION_PKI src) {
				this.Permission = new PropertyPermission(src.Permission.Value);
				// Makes a new array whose entries are the same XDW_DER_CERTIFICATE objects as src,
				// so replacing an element's Cert array shows through both instances. Use the
				// XDW_DER_CERTIFICATE copy constructor per element where independence is needed.
				this.Certs = src.Certs != null ? new List<XDW_DER_CERTIFICATE>(src.Certs).ToArray() : null;
				this.FullAccessCertsNum = new PropertyInt(src.FullAccessCertsNum.Value, 0.0);
				this.ErrorStatus = new PropertyInt(src.ErrorStatus.Value, 0.0);
				this.FirstErrorCert = new PropertyInt(src.FirstErrorCert.Value, 0.0);
			}
		}

		/// <summary>
		/// 認証オプションを表す構造体であり、<see cref="XdwDLL.XDW_Protect">XDW_Protect</see>で使用されます。
		/// </summary>
		public class XDW_PROTECT_OPTION {

			/// <summary>
			/// 認証種別
			/// </summary>
			public PropertyAuthMode AuthMode { get; }
			/// <summary>
			/// Holds only the authentication mode, and the copy constructor copies its Value.
			/// </summary>
			public XDW_PROTECT_OPTION() {
				this.AuthMode = new PropertyAuthMode();
			}
			public XDW_PROTECT_OPTION(XDW_PROTECT_OPTION src) {
				this.AuthMode = new PropertyAuthMode(src.AuthMode.Value);
			}
		}

		/// <summary>
		/// 解錠オプションを表す構造体であり、<see cref="XdwDLL.XDW_ReleaseProtection">XDW_ReleaseProtection</see>で使用されます。
		/// </summary>
		public class XDW_RELEASE_PROTECTION_OPTION {

			/// <summary>
			/// 解錠時の認証種別
			/// </summary>
			public PropertyAuthMode AuthMode { get; }
			/// <summary>
			/// Same shape as XDW_PROTECT_OPTION, but used for releasing protection. It is a
			/// separate class, so the two are not interchangeable in signatures.
			/// </summary>
			public XDW_RELEASE_PROTECTION_OPTION() {
				this.AuthMode = new PropertyAuthMode();
			}
			public XDW_RELEASE_PROTECTION_OPTION(XDW_RELEASE_PROTECTION_OPTION src) {
				this.AuthMode = new PropertyAuthMode(src.AuthMode.Value);
			}
		}

		/// <summary>
		/// 署名オプションを表す構造体であり、<see cref="XdwDLL.XDW_Signature">XDW_Signature</see>で使用されます。
		/// </summary>
		public class XDW_SIGNATURE_OPTION_V5 {

			/// <summary>
			/// 署名タグを貼付するページ番号（指定可能範囲は、1～文書のページ数。なお、XDWファイルのページ１を指定する場合、他の文書管理アプリケーションが表示する文書のページ数と異なることがあります。）
			/// </summary>
			public PropertyInt Page { get; }

			/// <summary>
			/// 署名タグを貼付する座標（左上基準、横座標 mm単位。円記号以下、すべてのプロパティは、mm単位のサイズ値は円記号省略）
			/// </summary>
			public PropertyInt HorPos { get; }

			/// <summary>
			/// 署名タグを貼付する座標（左上基準、縦座標）
			/// </summary>
			public PropertyInt VerPos { get; }

			/// <summary>
			/// 署名タグの種別
			/// </summary>
			public PropertySignatureType SignatureType { get; }
			/// <summary>
			/// Page defaults to 1, the lowest value in the 1 to page-count range its summary gives,
			/// and it uses 0.0 like other counts. The position wrappers use 2.0.
			/// </summary>
			public XDW_SIGNATURE_OPTION_V5() { 
				// Uses the integer overload with an explicit value, whereas HorPos and VerPos
				// below use the overload that takes only the number.
				this.Page = new PropertyInt(1, 0.0);
				this.HorPos = new PropertyInt(2.0);
				this.VerPos = new PropertyInt(2.0);
				this.SignatureType = new PropertySignatureType();
			}
			public XDW_SIGNATURE_OPTION_V5(XDW_SIGNATURE_OPTION_V5 src) {
				this.Page = new PropertyInt(src.Page.Value, 0.0);
				this.HorPos = new PropertyInt(src.HorPos.Value, 2.0);
				this.VerPos = new PropertyInt(src.VerPos.Value, 2.0);
				this.SignatureType = new PropertySignatureType(src.SignatureType.Value);
			}
		}

		/// <summary>
		/// 署名方式（PKI）オプションを表す構造体であり、<see cref="XdwDLL.XDW_MakeCMS">XDW_MakeCMS</see>で使用されます。
		/// </summary>
		public class XDW_SIGNATURE_MODULE_OPTION_PKI {

			/// <summary>
			/// 署名に使用した証明書
			/// </summary>
			public byte[] SignerCert { get; set; }
			/// <summary>
			/// The signer certificate starts as an empty byte array.
			/// </summary>
			public XDW_SIGNATURE_MODULE_OPTION_PKI() {
				this.SignerCert = new byte[0];
			}
			public XDW_SIGNATURE_MODULE_OPTION_PKI(XDW_SIGNATURE_MODULE_OPTION_PKI src) {
				// Gives the copy its own byte array, or null when src.SignerCert is null.
				this.SignerCert = src.SignerCert != null ? new List<byte>(src.SignerCert).ToArray() : null;
			}
		}

		/// <summary>
		/// 署名情報を表す構造体であり、<see cref="XdwDLL.XDW_GetSignatureInfo">XDW_GetSignatureInfo</see>で使用されます。
		/// </summary>
		public partial class XDW_SIGNATURE_INFO_V5 {

			/// <summary>
			/// 署名タグの種別
			/// </summary>
			public PropertySignatureType SignatureType { get; }

			/// <summary>
			/// 署名タグが貼付されたページ番号
			/// </summary>
			public PropertyInt Page { get; }

			/// <summary>
			/// 署名タグが貼付された場所（左上基準、横座標 mm単位。円記号以下、すべてのプロパティは、mm単位のサイズ値は円記号省略）
			/// </summary>
			public PropertyInt HorPos { get; }

			/// <summary>
			/// 署名タグが貼付された場所（左上基準、縦座標）
			/// </summary>
			public PropertyInt VerPos { get; }

			/// <summary>
			/// 署名タグのサイズ（横幅）
			/// </summary>
			public PropertyInt Width { get; }

			/// <summary>
			/// 署名タグのサイズ（高さ）
			/// </summary>
			public PropertyInt Height { get; }

			/// <summary>
			/// 署名日時
			/// </summary>
			public PropertyDateTime SignedTime { get; }
		}
	}
}
