using UtfUnknown;

namespace BelvoRo.Text
{
	/// <summary>
	/// ファイルの内容から文字エンコーディングを判別します (UTF.Unknown を使用)。
	/// </summary>
	public static class Ude
	{
		/// <summary>
		/// ファイルのエンコーディングを判別します。判別できない場合には null を返します。
		/// </summary>
		public static System.Text.Encoding DetectEncoding(string fileName)
		{
			return CharsetDetector.DetectFromFile(fileName).Detected?.Encoding;
		}
	}
}
