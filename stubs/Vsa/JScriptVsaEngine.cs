// A stand-in for Microsoft.JScript.Vsa.VsaEngine (the JScript .NET script engine): JScript .NET
// has no compiler on these machines, so Compile reports that through the site's OnCompilerError.
using Microsoft.Vsa;

namespace Microsoft.JScript.Vsa
{
	public class VsaEngine : VsaEngineBase
	{
		protected override string DefaultSource(string name)
		{
			return "";
		}

		public override bool Compile()
		{
			image = null;
			assembly = null;
			ReportError(1, "JScript .NET のコンパイラがこのマシンにはありません。JScript のスクリプトはコンパイルも実行もできません。");
			return false;
		}
	}
}
