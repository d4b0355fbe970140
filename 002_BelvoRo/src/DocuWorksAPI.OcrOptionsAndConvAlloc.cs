#if PROJECT_XDW4NET2013R9
#define IS_XDW4NET
#elif PROJECT_XDWAPI
#define IS_XDWAPI
#endif

using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;

namespace BelvoRo
{
	/// <summary>
	/// DocuWorks Runtime kit class.<br/>
	/// クラス。
	/// </summary>
	public static partial class DocuWorksAPI
	{
		/// <summary>
		/// OCR oprion class.<br/>
		/// OCRオプション管理クラス。
		/// </summary>
		public partial class XDW_OCR_OPTION_V5 : XDW_OCR_OPTION_ABSTRACT
		{
			/// <summary>
			/// CTOR
			/// コンストラクタ
			/// </summary>
			public XDW_OCR_OPTION_V5(XDW_OCR_OPTION_V5 src)
			{
				this.NoiseReduction = new PropertyReduceNoise(src.NoiseReduction.Value);
				this.Language = new PropertyOcrLanguage(src.Language.Value);
				this.InsertSpaceCharacter = new PropertyToggle(src.InsertSpaceCharacter.Value);
				this.JapaneseKnowledgeProcessing = new PropertyInt(src.JapaneseKnowledgeProcessing.Value);
				this.Form = new PropertyOcrForm(src.Form.Value);
				this.Column = new PropertyOcrColumn(src.Column.Value);
				this.DisplayProcess = new PropertyToggle(src.DisplayProcess.Value);
				this.AutoDeskew = new PropertyToggle(src.AutoDeskew.Value);
				this.AreaRects = src.AreaRects != null ? new List<XDW_RECT>(src.AreaRects).ToArray() : null;
			}
		}

		/// <summary>
		/// OCR oprion class.<br/>
		/// OCRオプション管理クラス。
		/// </summary>
		public class XDW_OCR_OPTION_V5_EX : XDW_OCR_OPTION_ABSTRACT
		{
			/// <summary>
			/// [ACCESS: Read-Only]
			/// </summary>
			public override PropertyReduceNoise NoiseReduction { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyOcrLanguage Language { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyToggle InsertSpaceCharacter { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyInt JapaneseKnowledgeProcessing { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyOcrForm Form { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyOcrColumn Column { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyToggle DisplayProcess { get; }

			/// <summary>
			/// [ACCESS: Read-Only]
			/// </summary>
			public override PropertyToggle AutoDeskew { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public XDW_RECT[] AreaRects { get; set; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyOcrPriority Priority { get; }

			/// <summary>
			/// CTOR
			/// </summary>
			public XDW_OCR_OPTION_V5_EX()
			{
				NoiseReduction = new PropertyReduceNoise();
				Language = new PropertyOcrLanguage();
				InsertSpaceCharacter = new PropertyToggle();
				JapaneseKnowledgeProcessing = new PropertyInt(0d);
				Form = new PropertyOcrForm();
				Column = new PropertyOcrColumn();
				DisplayProcess = new PropertyToggle();
				AutoDeskew = new PropertyToggle();
				AreaRects = new XDW_RECT[0];
				Priority = new PropertyOcrPriority();
			}

			/// <summary>
			/// CTOR
			/// </summary>
			public XDW_OCR_OPTION_V5_EX(XDW_OCR_OPTION_V5_EX src)
			{
				this.NoiseReduction = new PropertyReduceNoise(src.NoiseReduction.Value);
				this.Language = new PropertyOcrLanguage(src.Language.Value);
				this.InsertSpaceCharacter = new PropertyToggle(src.InsertSpaceCharacter.Value);
				this.JapaneseKnowledgeProcessing = new PropertyInt(src.JapaneseKnowledgeProcessing.Value);
				this.Form = new PropertyOcrForm(src.Form.Value);
				this.Column = new PropertyOcrColumn(src.Column.Value);
				this.DisplayProcess = new PropertyToggle(src.DisplayProcess.Value);
				this.AutoDeskew = new PropertyToggle(src.AutoDeskew.Value);
				this.AreaRects = src.AreaRects != null ? new List<XDW_RECT>(src.AreaRects).ToArray() : null;
				this.Priority = new PropertyOcrPriority(src.Priority.Value);
			}
		}

		/// <summary>
		/// OCR oprion class.<br/>
		/// OCRオプション管理クラス。
		/// </summary>
		public class XDW_OCR_OPTION_WRP : XDW_OCR_OPTION_ABSTRACT
		{

			/// <summary>
			/// [ACCESS: Read-Only]
			/// </summary>
			public override PropertyReduceNoise NoiseReduction { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyOcrLanguage Language { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyToggle InsertSpaceCharacter { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyOcrForm Form { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyOcrColumn Column { get; }

			/// <summary>
			/// [ACCESS: Read-Only]
			/// </summary>
			public override PropertyToggle AutoDeskew { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
            public PropertyOcrPriority Priority { get; }

            /// <summary>
            /// CTOR
			/// コンストラクタ
			/// </summary>
			public XDW_OCR_OPTION_WRP()
			{
				NoiseReduction = new PropertyReduceNoise();
				Language = new PropertyOcrLanguage();
				InsertSpaceCharacter = new PropertyToggle();
				Form = new PropertyOcrForm();
				Column = new PropertyOcrColumn();
				AutoDeskew = new PropertyToggle();
				Priority = new PropertyOcrPriority();
			}

			/// <summary>
			/// CTOR
			/// コンストラクタ
			/// </summary>
			public XDW_OCR_OPTION_WRP(XDW_OCR_OPTION_WRP src)
			{
				this.NoiseReduction = new PropertyReduceNoise(src.NoiseReduction.Value);
				this.Language = new PropertyOcrLanguage(src.Language.Value);
				this.InsertSpaceCharacter = new PropertyToggle(src.InsertSpaceCharacter.Value);
				this.Form = new PropertyOcrForm(src.Form.Value);
				this.Column = new PropertyOcrColumn(src.Column.Value);
				this.AutoDeskew = new PropertyToggle(src.AutoDeskew.Value);
				this.Priority = new PropertyOcrPriority(src.Priority.Value);
			}
		}

		/// <summary>
		/// OCR oprion class.<br/>
		/// OCRオプション管理クラス。
		/// </summary>
		public class XDW_OCR_OPTION_FRE : XDW_OCR_OPTION_ABSTRACT
		{

			/// <summary>
			/// [ACCESS: Read-Only]
			/// </summary>
			public override PropertyReduceNoise NoiseReduction { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyOcrLanguage Language { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyOcrDocType DocumentType { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyToggle DisplayProcess { get; }

			/// <summary>
			/// [ACCESS: Read-Only]
			/// </summary>
			public override PropertyToggle AutoDeskew { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public XDW_RECT[] AreaRects { get; set; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyOcrPriority Priority { get; }

			/// <summary>
			/// CTOR
			/// コンストラクタ
			/// </summary>
			public XDW_OCR_OPTION_FRE()
			{
				NoiseReduction = new PropertyReduceNoise();
				Language = new PropertyOcrLanguage();
				DocumentType = new PropertyOcrDocType();
				DisplayProcess = new PropertyToggle();
				AutoDeskew = new PropertyToggle();
				AreaRects = new XDW_RECT[0];
				Priority = new PropertyOcrPriority();
			}

			/// <summary>
			/// CTOR
			/// コンストラクタ
			/// </summary>
			public XDW_OCR_OPTION_FRE(XDW_OCR_OPTION_FRE src)
			{
				this.NoiseReduction = new PropertyReduceNoise(src.NoiseReduction.Value);
				this.Language = new PropertyOcrLanguage(src.Language.Value);
				this.DocumentType = new PropertyOcrDocType(src.DocumentType.Value);
				this.DisplayProcess = new PropertyToggle(src.DisplayProcess.Value);
				this.AutoDeskew = new PropertyToggle(src.AutoDeskew.Value);
				this.AreaRects = src.AreaRects != null ? new List<XDW_RECT>(src.AreaRects).ToArray() : null;
				this.Priority = new PropertyOcrPriority(src.Priority.Value);
			}
		}

		/// <summary>
		/// OCR oprion class.<br/>
		/// OCRオプション管理クラス。
		/// </summary>
		public class XDW_OCR_OPTION_V7 : XDW_OCR_OPTION_ABSTRACT
		{

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public override PropertyReduceNoise NoiseReduction { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyOcrLanguage Language { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyToggle InsertSpaceCharacter { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyOcrForm Form { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyOcrColumn Column { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyToggle DisplayProcess { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public override PropertyToggle AutoDeskew { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public XDW_RECT[] AreaRects { get; set; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyOcrPriority Priority { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyOcrEngineLevel EngineLevel { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyOcrMixedRate LanguageMixedRate { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyToggle HalfSizeChar { get; }

			/// <summary>
			/// CTOR
			/// コンストラクタ
			/// </summary>
			public XDW_OCR_OPTION_V7()
			{
				NoiseReduction = new PropertyReduceNoise(XDW_REDUCE_NOISE.NONE);
				Language = new PropertyOcrLanguage(XDW_OCR_LANGUAGE.AUTO);
				InsertSpaceCharacter = new PropertyToggle(XDW_TOGGLE.OFF);
				Form = new PropertyOcrForm(XDW_OCR_FORM.AUTO);
				Column = new PropertyOcrColumn(XDW_OCR_COLUMN.AUTO);
				DisplayProcess = new PropertyToggle(XDW_TOGGLE.ON);
				AutoDeskew = new PropertyToggle(XDW_TOGGLE.ON);
				AreaRects = new XDW_RECT[0];
				Priority = new PropertyOcrPriority(XDW_OCR_PRIORITY.SPEED);
				EngineLevel = new PropertyOcrEngineLevel(XDW_OCR_ENGINE_LEVEL.STANDARD);
				LanguageMixedRate = new PropertyOcrMixedRate(XDW_OCR_MIXED_RATE.BALANCED);
				HalfSizeChar = new PropertyToggle(XDW_TOGGLE.ON);
			}

			/// <summary>
			/// CTOR
			/// コンストラクタ
			/// </summary>
			public XDW_OCR_OPTION_V7(XDW_OCR_OPTION_V7 src)
			{
				this.NoiseReduction = new PropertyReduceNoise(src.NoiseReduction.Value);
				this.Language = new PropertyOcrLanguage(src.Language.Value);
				this.InsertSpaceCharacter = new PropertyToggle(src.InsertSpaceCharacter.Value);
				this.Form = new PropertyOcrForm(src.Form.Value);
				this.Column = new PropertyOcrColumn(src.Column.Value);
				this.DisplayProcess = new PropertyToggle(src.DisplayProcess.Value);
				this.AutoDeskew = new PropertyToggle(src.AutoDeskew.Value);
				this.AreaRects = src.AreaRects != null ? new List<XDW_RECT>(src.AreaRects).ToArray() : null;
				this.Priority = new PropertyOcrPriority(src.Priority.Value);
				this.EngineLevel = new PropertyOcrEngineLevel(src.EngineLevel.Value);
				this.LanguageMixedRate = new PropertyOcrMixedRate(src.LanguageMixedRate.Value);
				this.HalfSizeChar = new PropertyToggle(src.HalfSizeChar.Value);
			}
		}

		/// <summary>
		/// OCR oprion class.<br/>
		/// OCRオプション管理クラス。
		/// </summary>
		public class XDW_OCR_OPTION_FRE_V7 : XDW_OCR_OPTION_ABSTRACT
		{

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public override PropertyReduceNoise NoiseReduction { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyOcrMultipleLanguages Language { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyOcrDocType DocumentType { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyToggle DisplayProcess { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public override PropertyToggle AutoDeskew { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public XDW_RECT[] AreaRects { get; set; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyOcrPriority Priority { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyOcrEngineLevel EngineLevel { get; }

			/// <summary>
			/// CTOR
			/// コンストラクタ
			/// </summary>
			public XDW_OCR_OPTION_FRE_V7()
			{
				NoiseReduction = new PropertyReduceNoise();
				Language = new PropertyOcrMultipleLanguages();
				DocumentType = new PropertyOcrDocType();
				DisplayProcess = new PropertyToggle();
				AutoDeskew = new PropertyToggle();
				AreaRects = new XDW_RECT[0];
				Priority = new PropertyOcrPriority();
				EngineLevel = new PropertyOcrEngineLevel();
			}

			/// <summary>
			/// CTOR
			/// コンストラクタ
			/// </summary>
			public XDW_OCR_OPTION_FRE_V7(XDW_OCR_OPTION_FRE_V7 src)
			{
				this.NoiseReduction = new PropertyReduceNoise(src.NoiseReduction.Value);
				this.Language = new PropertyOcrMultipleLanguages(src.Language.Value);
				this.DocumentType = new PropertyOcrDocType(src.DocumentType.Value);
				this.DisplayProcess = new PropertyToggle(src.DisplayProcess.Value);
				this.AutoDeskew = new PropertyToggle(src.AutoDeskew.Value);
				this.AreaRects = src.AreaRects != null ? new List<XDW_RECT>(src.AreaRects).ToArray() : null;
				this.Priority = new PropertyOcrPriority(src.Priority.Value);
				this.EngineLevel = new PropertyOcrEngineLevel(src.EngineLevel.Value);
			}
		}

		/// <summary>
		/// OCR oprion class.<br/>
		/// OCRオプション管理クラス。
		/// </summary>
		public class XDW_OCR_OPTION_V9 : XDW_OCR_OPTION_ABSTRACT
		{

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public override PropertyReduceNoise NoiseReduction { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyOcrMultipleLanguagesV9 Language { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyToggle InsertSpaceCharacter { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyOcrForm Form { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyOcrColumn Column { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyToggle DisplayProcess { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public override PropertyToggle AutoDeskew { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public XDW_RECT[] AreaRects { get; set; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyOcrPriorityV9 Priority { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyOcrEngineLevel EngineLevel { get; }

			/// <summary>
			/// [ACCESS: Read/Write]
			/// </summary>
			public PropertyToggle HalfSizeChar { get; }

			/// <summary>
			/// CTOR
			/// コンストラクタ
			/// </summary>
			public XDW_OCR_OPTION_V9()
			{
				NoiseReduction = new PropertyReduceNoise(XDW_REDUCE_NOISE.NONE);
				Language = new PropertyOcrMultipleLanguagesV9(XDW_OCR_MULTIPLE_LANGUAGES_V9.JAPANESE | XDW_OCR_MULTIPLE_LANGUAGES_V9.ENGLISH);
				InsertSpaceCharacter = new PropertyToggle(XDW_TOGGLE.OFF);
				Form = new PropertyOcrForm(XDW_OCR_FORM.AUTO);
				Column = new PropertyOcrColumn(XDW_OCR_COLUMN.AUTO);
				DisplayProcess = new PropertyToggle(XDW_TOGGLE.ON);
				AutoDeskew = new PropertyToggle(XDW_TOGGLE.ON);
				AreaRects = new XDW_RECT[0];
				Priority = new PropertyOcrPriorityV9(XDW_OCR_PRIORITY_V9.SPEED);
				EngineLevel = new PropertyOcrEngineLevel(XDW_OCR_ENGINE_LEVEL.STANDARD);
				HalfSizeChar = new PropertyToggle(XDW_TOGGLE.ON);
			}

			/// <summary>
			/// CTOR
			/// コンストラクタ
			/// </summary>
			public XDW_OCR_OPTION_V9(XDW_OCR_OPTION_V9 src)
			{
				this.NoiseReduction = new PropertyReduceNoise(src.NoiseReduction.Value);
				this.Language = new PropertyOcrMultipleLanguagesV9(src.Language.Value);
				this.InsertSpaceCharacter = new PropertyToggle(src.InsertSpaceCharacter.Value);
				this.Form = new PropertyOcrForm(src.Form.Value);
				this.Column = new PropertyOcrColumn(src.Column.Value);
				this.DisplayProcess = new PropertyToggle(src.DisplayProcess.Value);
				this.AutoDeskew = new PropertyToggle(src.AutoDeskew.Value);
				this.AreaRects = src.AreaRects != null ? new List<XDW_RECT>(src.AreaRects).ToArray() : null;
				this.Priority = new PropertyOcrPriorityV9(src.Priority.Value);
				this.EngineLevel = new PropertyOcrEngineLevel(src.EngineLevel.Value);
				this.HalfSizeChar = new PropertyToggle(src.HalfSizeChar.Value);
			}
		}

		/// <summary>
		/// Document creation final function handle.<br/>
		/// 書類生成用ファイナルハンドル。
		/// </summary>
		public class XDW_CREATE_HANDLE
		{
			/// <summary>
			/// 
			/// </summary>
			public IntPtr Value { get; set; }

			/// <summary>
			/// CTOR
			/// </summary>
			public XDW_CREATE_HANDLE()
			{
				Value = IntPtr.Zero;
			}

			/// <summary>
			/// CTOR
			/// </summary>
			/// <param name="src"></param>
			public XDW_CREATE_HANDLE(XDW_CREATE_HANDLE src)
			{
				this.Value = src.Value;
			}

			/// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
			public int ToInt32() { return Value.ToInt32(); }
		}

		/// <summary>
		/// Document creation start option.<br/>
		/// 書類生成開始オプション。
		/// </summary>
		public class XDW_BEGIN_CREATE_OPTION
		{
			/// <summary>
			/// [ACCESS: Read-Only]
			/// </summary>
			public PropertyBool NoUseSpecifiedApp { get; }

			/// <summary>
			/// CTOR
			/// </summary>
			public XDW_BEGIN_CREATE_OPTION()
			{
				NoUseSpecifiedApp = new PropertyBool();
			}

			/// <summary>
			/// CTOR
			/// </summary>
			/// <param name="src"></param>
			public XDW_BEGIN_CREATE_OPTION(XDW_BEGIN_CREATE_OPTION src)
			{
				NoUseSpecifiedApp = new PropertyBool(src.NoUseSpecifiedApp.Value);
			}
		}

		/// <summary>
		/// Processing progress of document generation.<br/>
		/// 書類生成の処理進捗度。
		/// </summary>
		public class XDW_CREATE_STATUS
		{
			/// <summary>
			/// [ACCESS: Read-Only]
			/// </summary>
			public PropertyCreationPhase Phase { get; }

			/// <summary>
			/// [ACCESS: Read-Only]
			/// </summary>
			public PropertyInt TotalPage { get; }

			/// <summary>
			/// [ACCESS: Read-Only]
			/// </summary>
			public PropertyInt Page { get; }

			/// <summary>
			/// CTOR
			/// </summary>
			public XDW_CREATE_STATUS()
			{
				Phase = new PropertyCreationPhase();
				TotalPage = new PropertyInt(0d);
				Page = new PropertyInt(0d);
			}

			/// <summary>
			/// CTOR
			/// </summary>
			/// <param name="src"></param>
			public XDW_CREATE_STATUS(XDW_CREATE_STATUS src)
			{
				Phase = new PropertyCreationPhase(src.Phase.Value);
				TotalPage = new PropertyInt(src.TotalPage.Value);
				Page = new PropertyInt(src.Page.Value);
			}
		}

		/// <summary>
		/// Original data information.<br/>
		/// オリジナルデータ情報。
		/// </summary>
		public class XDW_ORGDATA_INFO
		{
			/// <summary>
			/// [ACCESS: Read-Only]
			/// </summary>
			public PropertyInt DataSize { get; }

			/// <summary>
			/// [ACCESS: Read-Only]
			/// </summary>
			public PropertyDateTime Date { get; }

			/// <summary>
			/// [ACCESS: Read-Only]
			/// </summary>
			public PropertyString Name { get; }

			/// <summary>
			/// CTOR
			/// </summary>
			public XDW_ORGDATA_INFO()
			{
				DataSize = new PropertyInt(0d);
				Date = new PropertyDateTime("");
				Name = new PropertyString(256);
			}

			/// <summary>
			/// CTOR
			/// </summary>
			/// <param name="src"></param>
			public XDW_ORGDATA_INFO(XDW_ORGDATA_INFO src)
			{
				DataSize = new PropertyInt(src.DataSize.Value);
				Date = new PropertyDateTime(src.Date.Value);
				Name = new PropertyString(src.Name.Value, 256);
			}
		}

		/// <summary>
		/// Data informaion initial value about binder item.
		/// バインダアイテムの初期値情報。
		/// </summary>
		public class XDW_BINDER_INITIAL_DATA
		{
			/// <summary>
			/// バインダの色
			/// [ACCESS: Read-Only]
			/// </summary>
			public PropertyBinderColor BinderColor { get; }

			/// <summary>
			/// バインダの大きさ
			/// [ACCESS: Read-Only]
			/// </summary>
			public PropertyBinderSize BinderSize { get; }

			/// <summary>
			/// CTOR
			/// </summary>
			public XDW_BINDER_INITIAL_DATA(
				XDW_BINDER_COLOR binderColor = XDW_BINDER_COLOR.RED,
				XDW_SIZE binderSize = XDW_SIZE.FREE)
			{
				BinderColor = new PropertyBinderColor(XDW_DT.BINDER, binderColor);
				BinderSize = new PropertyBinderSize(XDW_DT.BINDER, binderSize);
			}

			/// <summary>
			/// CTOR
			/// </summary>
			/// <param name="src"></param>
			public XDW_BINDER_INITIAL_DATA(XDW_BINDER_INITIAL_DATA src)
			{
				BinderColor = new PropertyBinderColor(XDW_DT.BINDER, src.BinderColor.Value);
				BinderSize = new PropertyBinderSize(XDW_DT.BINDER, src.BinderSize.Value);
			}

			/// <summary>
			/// CTOR
			/// </summary>
			/// <param name="src"></param>
			public XDW_BINDER_INITIAL_DATA(XDW_BINDER_INITIAL_DATA_V10 src)
			{
				BinderColor = new PropertyBinderColor(XDW_DT.BINDER, src.BinderColor.Value);
				BinderSize = new PropertyBinderSize(XDW_DT.BINDER, src.BinderSize.Value);
			}
		}

		/// <summary>
		/// バインダアイテムの初期値情報 バージョン10。
		/// </summary>
		public class XDW_BINDER_INITIAL_DATA_V10
		{
			/// <summary>
			/// バインダの色
			/// [ACCESS: Read-Only]
			/// </summary>
			public PropertyBinderColor BinderColor { get; }

			/// <summary>
			/// バインダの大きさ
			/// [ACCESS: Read-Only]
			/// </summary>
			public PropertyBinderSize BinderSize { get; }

			/// <summary>
			/// バインダの色[カスタム]
			/// [ACCESS: Read-Only]
			/// </summary>
			public PropertyBinderColorCustom BinderColorCustom { get; }

			/// <summary>
			/// カスタムカラーの既定値。
			/// </summary>
			public const int BinderColorCustomDefault = 0xE7922A;

			/// <summary>
			/// CTOR
			/// </summary>
			public XDW_BINDER_INITIAL_DATA_V10(
				XDW_BINDER_COLOR binderColor = XDW_BINDER_COLOR.BLUE,
				XDW_SIZE binderSize = XDW_SIZE.FREE,
				int binderColorCustom = BinderColorCustomDefault)
			{
				BinderColor = new PropertyBinderColor(XDW_DT.BINDER, binderColor);
				BinderSize = new PropertyBinderSize(XDW_DT.BINDER, binderSize);
				BinderColorCustom = new PropertyBinderColorCustom(XDW_DT.BINDER, binderColorCustom);
			}

			/// <summary>
			/// CTOR
			/// </summary>
			/// <param name="src"></param>
			public XDW_BINDER_INITIAL_DATA_V10(XDW_BINDER_INITIAL_DATA_V10 src)
			{
				BinderColor = new PropertyBinderColor(XDW_DT.BINDER, src.BinderColor.Value);
				BinderSize = new PropertyBinderSize(XDW_DT.BINDER, src.BinderSize.Value);
				BinderColorCustom = new PropertyBinderColorCustom(XDW_DT.BINDER, src.BinderColorCustom);
			}

			/// <summary>
			/// CTOR
			/// </summary>
			/// <param name="src"></param>
			public XDW_BINDER_INITIAL_DATA_V10(XDW_BINDER_INITIAL_DATA src)
			{
				BinderColor = new PropertyBinderColor(XDW_DT.BINDER, src.BinderColor.Value);
				BinderSize = new PropertyBinderSize(XDW_DT.BINDER, src.BinderSize.Value);
				// コンバート時は、カスタムカラーがコンストラクタにきちんと与えられていないので、既定値に
				// しておきます。
				BinderColorCustom = new PropertyBinderColorCustom(XDW_DT.BINDER, BinderColorCustomDefault);
			}
		}

		/// <summary>
		/// Config value 'LinkRootFolder' in binder job by ‘DWS’.<br/>
		/// '自動/半自動ドキュメント作成'リンクルートフォルダ情報。
		/// </summary>
		public class XDW_LINKROOTFOLDER_INFO
		{
			/// <summary>
			/// 
			/// </summary>
			public PropertyString Path { get; }

			/// <summary>
			/// 
			/// </summary>
			public PropertyString LinkRootFolderName { get; }

			/// <summary>
			/// CTOR
			/// </summary>
			public XDW_LINKROOTFOLDER_INFO()
			{
				Path = new PropertyString(256);
				LinkRootFolderName = new PropertyString(256);
			}

			/// <summary>
			/// CTOR
			/// </summary>
			public XDW_LINKROOTFOLDER_INFO(XDW_LINKROOTFOLDER_INFO src)
			{
				Path = new PropertyString(src.Path.Value, 256);
				LinkRootFolderName = new PropertyString(src.LinkRootFolderName.Value, 256);
			}
		}

		/// <summary>
		/// Conversion internal memory control class (conversion destination as assignment).<br/>
		/// 変換用内部メモリ管理クラス（代入先として）。
		/// </summary>
		private partial class ConvAlloc : IDisposable
		{
			private List<IntPtr> mAllocInfo = new List<IntPtr>();
			private IntPtr mPointer = IntPtr.Zero;

			/// <summary>
			/// CTOR
			/// </summary>
			public ConvAlloc() { }

			/// <summary>
			/// CTOR
			/// </summary>
			/// <param name="value"></param>
			/// <param name="option"></param>
			public ConvAlloc(int value, OPTION_INTEGER option = OPTION_INTEGER.Length) { convAlloc(value, option); }

			/// <summary>
			/// 変換用内部メモリ確保。
			/// </summary>
			/// <param name="value">値</param>
			/// <param name="option">確保オプション</param>
			public void convAlloc(int value, OPTION_INTEGER option = OPTION_INTEGER.Length)
			{
				// 別の値を使用する場合の対応
				if (mPointer != IntPtr.Zero)
				{
					return;
				}

				// 通常処理
				if (option == OPTION_INTEGER.Value)
				{
					mPointer = Marshal.AllocCoTaskMem(sizeof(int));
					Marshal.WriteInt32(mPointer, value);
				}
				else
				{
					mPointer = Marshal.AllocCoTaskMem(value);
				}
				mAllocInfo.Add(mPointer);
			}

			/// <summary>
			/// CTOR
			/// </summary>
			/// <param name="value"></param>
			/// <param name="option"></param>
			public ConvAlloc(string value, OPTION_STRING option = OPTION_STRING.Ansi) { convAlloc(value, option); }

			/// <summary>
			/// 変換用内部メモリ確保。
			/// </summary>
			/// <param name="value">値</param>
			/// <param name="option">確保オプション</param>
			public void convAlloc(string value, OPTION_STRING option = OPTION_STRING.Ansi)
			{
				// 別の値を使用する場合の対応
				if (mPointer != IntPtr.Zero || value == null)
				{
					return;
				}

				// 通常処理
				mPointer = option == OPTION_STRING.Unicode
					? Marshal.StringToCoTaskMemUni(value)
					: Marshal.StringToCoTaskMemAnsi(value);
				mAllocInfo.Add(mPointer);
			}

			/// <summary>
			/// CTOR
			/// </summary>
			/// <param name="value"></param>
			/// <param name="option"></param>
			public ConvAlloc(string[] value, OPTION_STRING option = OPTION_STRING.Ansi) { convAlloc(value, option); }

			/// <summary>
			/// 変換用内部メモリ確保。配列の場合に対応。
			/// </summary>
			/// <param name="value">値</param>
			/// <param name="option">確保オプション</param>
			public void convAlloc(string[] value, OPTION_STRING option = OPTION_STRING.Ansi)
			{
				// 別の値を使用する場合の対応
				if (mPointer != IntPtr.Zero || value == null)
				{
					return;
				}

				// 配列を置く領域確保
				mPointer = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(IntPtr)) * value.Length);
				mAllocInfo.Add(mPointer);

				for (int i = 0; i < value.Length; i++)
				{
					// 各要素の文字列の領域確保
					IntPtr p = option == OPTION_STRING.Unicode
						? Marshal.StringToCoTaskMemUni(value[i])
						: Marshal.StringToCoTaskMemAnsi(value[i]);

					// 配列を置く領域に確保した領域を入れる
					Marshal.WriteIntPtr(mPointer, Marshal.SizeOf(typeof(IntPtr)) * i, p);

					// 解放リストに登録
					mAllocInfo.Add(p);
				}
			}

			/// <summary>
			/// CTOR
			/// </summary>
			/// <param name="openMode"></param>
			public ConvAlloc(XDW_OPEN_MODE openMode)
			{
				convAlloc(openMode);
			}

			private readonly object thisForLock = new object();

			#region IDisposable Support
			/// <summary>
			/// Hold the value if dispose operation called or not.<br/>
			/// Disposeの呼び出し済みフラグ。
			/// </summary>
			private bool disposed = false;

			/// <summary>
			/// Free internal memory.<br/>
			/// A null reference or internal memory MUST be unused after this method called.<br />
			/// 変換用内部メモリを解放します。<br />
			/// この処理後のnull参照・内部メモリ使用は禁止です。
			/// </summary>
			public void Dispose()
			{
				lock (thisForLock)
				{
					if (disposed)
					{
						return;
					}
					Dispose(true);
					GC.SuppressFinalize(this);
					disposed = true;
				}
			}

			/// <summary>
			/// Free internal memory.<br/>
			/// </summary>
			/// <param name="disposing">The mode of dispose.</param>
			protected virtual void Dispose(bool disposing)
			{
				// 逆順に解放
				mAllocInfo.Reverse();
				foreach (var p in mAllocInfo)
				{
					Marshal.FreeCoTaskMem(p);
				}
				mAllocInfo.Clear();
			}
			/// <summary>
			/// Free internal memory.<br/>
			/// A null reference or internal memory MUST be unused after this method called.<br />
			/// 変換用内部メモリを解放します。<br />
			/// この処理後のnull参照・内部メモリ使用は禁止です。
			/// </summary>
			~ConvAlloc()
			{
				// Do not change this code. Put cleanup code in Dispose(bool disposing) above.
				Dispose(false);
			}
			#endregion
		}
	}
}
