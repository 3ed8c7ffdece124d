/*
 * Chat input for the main chat: ordinary sends use the text after the before-send event, while
 * action sends use the raw box text.
 */
using System;
using System.Windows.Forms;

namespace BRADERA.GUI
{
	public class MainChatInput : AbstractChatInput
	{
		public MainChatInput(System.Windows.Forms.Form parentForm ,App app) : base( parentForm ,app )
		{
		}

		protected override void SendChat(){
			base.SendChat();
			if( inputText.Equals( "" ) ){
				return;
			}
			app.ChatSender.SendChat( inputText );
		}

		protected override void SendActionChat(){

			app.ChatSender.SendChatOption( chatInputBox.Text );
		}
	}
}
