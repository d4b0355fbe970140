/*
 * Reads and writes the user attributes of one DocuWorks document. The constructor stores the
 * parent document and passes it, with a label, to the base class's Initialize. The two overrides
 * then send each get or set to the DocuWorks user-attribute API on the inherited document handle
 * and return the API's result code unchanged.
 */
namespace BelvoRo {

#pragma warning disable IDE1006

	// ユーザ属性クラスクラス
	public class DocuWorksDocumentUserAttribute: DocuWorksBaseUserAttribute {

		#region プロパティ

		// 親ドキュメントクラスのアクセサ
		private DocuWorksDocument mParentDocument;
		public DocuWorksDocument ParentDocument {
			get {
				return this.mParentDocument;
			}
		}

		#endregion

		//
		// パブリック インスタンス コンストラクタ
		//

		// デフォルトコンストラクタ初期化のみ
		public DocuWorksDocumentUserAttribute(): base() { }

		// Document引数付きコンストラクタ
		public DocuWorksDocumentUserAttribute(DocuWorksDocument document): this() {

			// 親クラス登録
			this.mParentDocument = document;

			// 基底クラスの初期化
			base.Initialize(this.mParentDocument, "ドキュメント");
		}

		//
		// プロテクト インスタンス メソッド
		//

		// ユーザ属性クラスオーバーライド
		protected override int GetUserAttribute(string attributeName, ref string attributeValue) {
			return DocuWorksAPI.XDW_GetUserAttribute(this._DocumentHandle, attributeName, ref attributeValue);
		}

		// ユーザ属性クラスオーバーライド
		protected override int SetUserAttribute(string attributeName, string attributeValue) {
			return DocuWorksAPI.XDW_SetUserAttribute(this._DocumentHandle, attributeName, attributeValue);
		}
	}

}
