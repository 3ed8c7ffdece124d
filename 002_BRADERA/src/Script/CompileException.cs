using System;
using Microsoft.Vsa;

namespace BRADERA.Script
{
	/// <summary>
	/// スクリプトのコンパイルに失敗したときに発生する例外
	/// </summary>
	public class CompileException : ApplicationException
	{
		/// <summary>
		/// 例外を生成する
		/// </summary>
		/// <param name="message">行番号とエラーの内容</param>
		public CompileException(string message) : base(message)
		{}

		/// <summary>
		/// エンジンが報告したコンパイルエラー（行番号と内容）
		/// </summary>
		public IVsaError ErrorMsg;

		/// <summary>
		/// Gives the message only, as the other exceptions of this client do; the script console
		/// shows it in its error dialog.
		/// </summary>
		public override string ToString(){
			return Message;
		}
	}
}
