namespace BelvoRo.Text
{
	/// <summary>
	/// モジュールが受け付けるエンコーディング名からエンコーディングを取得します。
	/// </summary>
	public static class Encoding
	{
		/// <summary>
		/// "UTF-8", "ShiftJIS" / "SJIS" などの名前からエンコーディングを取得します。<para />
		/// "Auto" / "自動" / 空の場合には null を返します (呼び出し元で自動判別します)。
		/// </summary>
		public static System.Text.Encoding GetEncoding(string name)
		{
			switch ((name ?? string.Empty).Trim().ToLower().Replace("-", string.Empty).Replace("_", string.Empty))
			{
				case ""			:
				case "auto"		:
				case "自動"		: return null;
				case "utf8"		: return new System.Text.UTF8Encoding(true);
				case "shiftjis"	:
				case "sjis"		: return System.Text.Encoding.GetEncoding(932);
				default			: return System.Text.Encoding.GetEncoding(name);
			}
		}
	}
}
