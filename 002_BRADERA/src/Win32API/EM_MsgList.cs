using System;

namespace BRADERA.Win32API
{
	/// <summary>	/// Summary description for EM_MsgList.
	/// </summary>
	public class EM_MsgList
	{
		public EM_MsgList()
		{
		}

		///This message tells a multiline edit control that the text in the control has been modified.
		public const int EM_ETMODIFY = 0x00b9;

		///The EM_SETOPTIONS message sets one or more extended options for an edit control.
		public const int   EM_SETOPTIONS = 1101 ;
		///EM_SETOPTIONSのオプションパラメータ
		///・指定された値にセットするオプションです。
		///無条件に全てのオプションをセットします。
		public static readonly IntPtr  ECOOP_SET = ( IntPtr ) 1 ;
		///・指定された値によって制御されるオプションをセットします。
		public static readonly IntPtr  ECOOP_OR = ( IntPtr ) 2 ;
		///・指定された値によって制御されないオプションをセットします。
		public static readonly IntPtr  ECOOP_AND = ( IntPtr ) 3 ;
		///・指定された値によって、設定が変わるオプションをセットします。現在状態が５で、指定が３の場合、６をセットします。
		public static readonly IntPtr  ECOOP_XOR = ( IntPtr ) 4 ;
		/// <summary>
		/// Keeps the selection highlighted after the control loses focus.
		/// </summary>
		public static readonly IntPtr  ECO_NOHIDESEL = ( IntPtr ) 0x00000100 ;
		/// <summary>
		/// Same value as the ECO_AUTOVSCROLL option of EM_SETOPTIONS.
		/// </summary>
		public static readonly IntPtr  ES_AUTOVSCROLL = ( IntPtr ) 0x00000040 ;

	}
}
