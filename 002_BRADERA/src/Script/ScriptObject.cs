using BRADERA.DOC;
namespace BRADERA.Script
{
	/// <summary>	/// scripthostからアクセスするオブジェクト
	/// </summary>
	internal class ScriptObject
	{
		/// <summary>
		/// One instance is shared by a ScriptManager's Client, Belremex and script host.
		/// </summary>
		internal Belremex belremex;
		internal Client client;
		internal SettingManager setting=null;

		//インスタンス生成禁止
		internal ScriptObject(Belremex belremex,Client client,SettingManager  setting)
		{
			this.belremex=belremex;
			this.client=client;
			this.setting=setting;
		}
	}
}//BRADERA.Script
