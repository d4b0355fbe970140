/*
 * Builds the exception thrown for DocuWorks failures and records where it was raised by reading
 * the call stack. Every constructor ends in one of two main constructors, which take the caller's
 * method and class from a StackFrame and format the situation text. The one that takes an error
 * number also looks up the API's message for that number. Message joins the hex error number, the
 * API message and the situation text. ToString adds the stack trace and any wrapped original
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace BelvoRo {

#pragma warning disable IDE1006

	// 例外クラス
	public class DocuWorksException: Exception {

		//
		// 内部変数
		//

		// エラー番号
		private int mErrorNo;

		// エラーメッセージ
		private string mErrorMessage;

		// 例外が発生した状況に関するエラーメッセージ
		private string mErrorMessageSituation;

		// クラス名
		private string mClassName;

		// メソッド名
		private string mMethodName;

		// 最初に発生した例外
		private Exception mOriginalException;

		#region コンストラクター

		//
		// コンストラクター
		//

		// スタック情報指定のコンストラクタ
		public DocuWorksException(StackInfo stackInfo, string errorMessageSituation, params object[] args) {

			// スタックからクラス名、メソッド名を取得
			var stackFrame = new StackFrame(stackInfo.Count + 1);
			// StackFrame(0) is this constructor, so Count + 1 skips Count further frames. With
			// StackInfo(0) the frame read is the direct caller; the shorter constructors pass
			// StackInfo(1) to step over themselves and land on the code that wrote new.
			string methodName = stackFrame.GetMethod().Name;
			string className = stackFrame.GetMethod().ReflectedType.FullName;

			// Without an error number the code is -1 and the API message is empty, which keeps
			// Message from printing a number.
			this.mErrorNo = -1;
			this.mErrorMessage = "";
			// The text is passed to string.Format only when args are given, so a message with
			// literal braces and no args is kept as written.
			this.mErrorMessageSituation = ((args.Length == 0 ? errorMessageSituation : string.Format(errorMessageSituation, args))).Trim();
			this.mClassName = className;
			this.mMethodName = methodName;
		}
		/// <summary>
		/// Wraps another exception, which is stored in its own field rather than as InnerException;
		/// ToString prints it after this exception's stack trace.
		/// </summary>
		public DocuWorksException(Exception ex, string errorMessageSituation, params object[] args)
						: this(new StackInfo(1), errorMessageSituation, args) {

			// 最初に発生した例外の保存
			this.mOriginalException = ex;
		}
		public DocuWorksException(string errorMessageSituation, params object[] args)
						: this(new StackInfo(1), errorMessageSituation, args) { }

		public class StackInfo {
			public int Count { get; set; }
			public StackInfo(int count = 0) {
				this.Count = count;
			}
		}

		//
		// コンストラクター
		//

		// スタック情報、エラー番号指定のコンストラクタ
		public DocuWorksException(StackInfo stackInfo, int errorNo, string errorMessageSituation, params object[] args) {

			// スタックからクラス名、メソッド名を取得
			var stackFrame = new StackFrame(stackInfo.Count + 1);
			string methodName = stackFrame.GetMethod().Name;
			string className = stackFrame.GetMethod().ReflectedType.FullName;

			this.mErrorNo = errorNo;
			this.mErrorMessage = DocuWorksAPI.errorMessage(errorNo).Trim();
			this.mErrorMessageSituation = ((args.Length == 0 ? errorMessageSituation : string.Format(errorMessageSituation, args))).Trim();
			this.mClassName = className;
			this.mMethodName = methodName;

		}
		public DocuWorksException(int errorNo, string errorMessageSituation, params object[] args)
						: this(new StackInfo(1), errorNo, errorMessageSituation, args) { }

		#endregion

		//
		// アクセサ
		//

		// エラー番号
		public int ErrorNo {
			get {
				return this.mErrorNo;
			}
		}

		// エラーメッセージ
		public string ErrorMessage {
			get {
				return this.mErrorMessage;
			}
		}

		// 例外が発生した状況に関するエラーメッセージ
		public string ErrorMessageSituation {
			get {
				return this.mErrorMessageSituation;
			}
		}

		// クラス名
		public string ClassName {
			get {
				return this.mClassName;
			}
		}

		// メソッド名
		public string MethodName {
			get {
				return this.mMethodName;
			}
		}

		// 例外メッセージ
		public override string Message {
			get {

				var messages = new List<string>();

				// エラー番号とエラーメッセージ
				if (!string.IsNullOrWhiteSpace(this.mErrorMessage)) {
					// Printed only when the API gave a non-blank message; for example, error 255
					// with text T gives "0x000000FF T" followed by the situation text.
					messages.Add(string.Format("0x{0:X8}", this.mErrorNo));
					messages.Add(this.mErrorMessage);
				}

				// 状況に関するエラーメッセージ
				if (!string.IsNullOrWhiteSpace(this.mErrorMessageSituation)) {
					messages.Add(this.mErrorMessageSituation);
				}

				return String.Join(" ", messages);
			}
		}

		// 例外の文字列表現
		public override string ToString() {
			// Frame 0 is this ToString, so the name is that of the class that declares it.
			var className = new StackFrame(0).GetMethod().ReflectedType.FullName;

			// ２段階デフォルト実装
			var messages = new List<string> { className + ": " + this.Message, this.StackTrace };
			if (this.mOriginalException != null) {
				messages.AddRange(new string[] { "--- 最初に発生した例外 ---", this.mOriginalException.ToString() });
			}
			return String.Join("\n", messages);
		}

	}

}
