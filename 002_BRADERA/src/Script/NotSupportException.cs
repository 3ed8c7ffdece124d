using System;

namespace BRADERA.Script
{
	/// <summary>
	/// その項目に対して使用できない操作が呼び出されたときに発生する例外
	/// </summary>
	public class NotSupportException : ApplicationException
	{
		/// <summary>
		/// 例外を生成する
		/// </summary>
		/// <param name="message">使用できない理由</param>
		public NotSupportException(string message) : base(message)
		{}
	}
}
