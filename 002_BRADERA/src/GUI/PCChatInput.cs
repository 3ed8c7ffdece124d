/*
 * Chat input for a private chat window that addresses every send to the parent form's PCID.
 */
using System;
using System.Windows.Forms;

namespace BRADERA.GUI
{
	/// <summary>
	/// PCChatInput の概要の説明です。
	/// </summary>
	public class PCChatInput : AbstractChatInput
	{
		private IPrivateChatForm privateChatForm;

		public PCChatInput(System.Windows.Forms.Form parentForm ,App app) : base( parentForm ,app )
		{
			// The parent form must implement IPrivateChatForm; the cast throws otherwise.
			this.privateChatForm = (IPrivateChatForm)parentForm;
		}

		/// <summary>
		/// Any member text send chat.
		/// </summary>
		protected override void SendChat(){
			base.SendChat();
			// Emptiness is checked on the before-send event's result, but the box text is what
			// gets sent.
			if( inputText.Equals( "" ) ){
				return;
			}

			this.app.ChatSender.SendPrivateChat( privateChatForm.PCID ,this.chatInputBox.Text );
		}

		protected override void SendActionChat(){
			this.app.ChatSender.SendPrivateChatAction( privateChatForm.PCID ,this.chatInputBox.Text );
		}
	}
}
