/*
 * Sends plain-text mail through System.Web.Mail's SmtpMail using one reused MailMessage filled
 * from the properties. Callers set the sender, recipients, encoding and server first, then call
 * Send directly or pair BeginSend with EndSend. BeginSend runs Send on a thread-pool thread via
 * the delegate's BeginInvoke.
 */
using System;
using System.Web.Mail;
using System.Text;

namespace BRADERA.Mail{

	public class Mailer
	{
	    /// <summary>
	    /// Matches Send's signature so BeginInvoke and EndInvoke can run Send asynchronously.
	    /// </summary>
	    private delegate void SendAsync( string body, string subject );
		private SendAsync sendAsync;
		private AsyncCallback cb;

		public Mailer()
		{
			cb = new AsyncCallback( CallBack );
			sendAsync = new SendAsync( Send );
		}

		#region プロパティ
		private string  senderName;
		/// <summary>
		/// 送信者名の設定、取得をするプロパティです。
		/// </summary>
		public string SenderName {
			get {
				return senderName;
			}
			set {
				senderName = value;
			}
		}

		string senderAddress = "undefined@undefined.com";
		/// <summary>
		/// 送信者アドレスの設定、取得をするプロパティです。
		/// </summary>
		public string SenderAddress {
			get {
				return senderAddress;
			}
			set {
				// A value with at least one '@' passes: "a@b" splits into 2 parts and is kept,
				// while "ab" gives 1 part and throws.
				if( value.Split( '@' ).Length < 2 ){
					throw new ArgumentException( "有効なメールアドレスではありません" );
				}

				senderAddress = value;
			}
		}

		/// <summary>
		/// 宛先(複数）設定、取得をするプロパティです。
		/// </summary>
		private string mailTo;
		public string MailTo {
			get {
				return mailTo;
			}
			set {
				if( value.Split( '@' ).Length < 2 ){
					throw new ArgumentException( "有効なメールアドレスではありません" );
				}
				mailTo = value;
			}
		}

		/// <summary>
		/// CCの設定、取得をするプロパティです。
		/// </summary>
		private string mailCC;
		public string MailCC {
			get {
				return mailCC;
			}
			set {
				mailCC = value;
			}
		}

		/// <summary>
		/// BCCの設定、取得をするプロパティです。
		/// </summary>
		private string mailBCC;
		public string MailBCC {
			get {
				return mailBCC;
			}
			set {
				mailBCC = value;
			}
		}

		/// <summary>
		/// Passed to Encoding.GetEncoding only inside Send, so an unknown name fails at send time,
		/// not here.
		/// </summary>
		private string bodyEncoding = "iso-2022-jp";

		/// <summary>
		/// 本文エンコーディングの設定、取得をするプロパティです。
		/// </summary>
		public string BodyEncoding {
			get {
				return bodyEncoding;
			}
			set {
				bodyEncoding = value;
			}
		}

		/// <summary>
		/// SMTPサーバの設定、取得をするプロパティです。
		/// </summary>
		private string  smtpServer;
		public string SmtpServer {
			get {
				return smtpServer;
			}
			set {
				smtpServer = value;
			}
		}

		#endregion

		/// <summary>
		/// Shared by every Send call on this instance, which overwrites its fields each time under
		/// the lock.
		/// </summary>
		private MailMessage mailMessage= new MailMessage();

		/// <summary>
		/// BeginSend様式のメール送信を行います
		/// </summary>
		/// <param name="body">本文</param>
		/// <param name="subject">題名</param>
		/// <returns>EndSend に渡す送信の結果</returns>
		public virtual IAsyncResult BeginSend( string body, string subject ){
			// The callback given is CallBack, which does nothing, so any error from Send surfaces
			// only through EndSend.
			return sendAsync.BeginInvoke( body, subject, cb, null );
		}

		/// <summary>
		/// BeginSend で始めた送信が終わるのを待ちます。
		/// </summary>
		/// <param name="ar">BeginSend の戻り値</param>
		/// <exception cref="System.Exception">メールの送信に失敗した時</exception>
		public virtual void EndSend( IAsyncResult ar ){
			// Blocks until Send finishes and rethrows any exception it raised.
			sendAsync.EndInvoke( ar );
		}

		/// <summary>
		/// 単純なメール送信を行います。
		/// </summary>
		/// <param name="body">本文</param>
		/// <param name="subject">題名</param>
		/// <exception cref="System.Exception">メールの送信に失敗した時</exception>
		public virtual void Send( string body, string subject ){
			lock( this ){
			mailMessage.From = "\"" + senderName + "\"" +
				"<" + senderAddress + ">";

			mailMessage.To = mailTo;
			mailMessage.Body = body;
			mailMessage.Subject = subject;
			mailMessage.Cc = mailCC;
			mailMessage.Bcc = mailBCC;

			mailMessage.BodyEncoding =
				System.Text.Encoding.GetEncoding( bodyEncoding );

			mailMessage.BodyFormat = MailFormat.Text;

			try{
				// SmtpMail.SmtpServer is static, so this setting applies process-wide, not just to
				// this instance.
				SmtpMail.SmtpServer = smtpServer;
				lock( this ){
					SmtpMail.Send( mailMessage );
				}
			}catch( Exception e ){
				throw e;
			}
			}
		}

		private void CallBack( IAsyncResult ar ){
		}
	}
}
