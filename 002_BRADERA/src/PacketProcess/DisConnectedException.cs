using System;

namespace BRADERA.PacketProcess
{
	/// <summary>
	/// Summary description for DisConnectedException.
	/// </summary>
	public class DisConnectedException: ApplicationException
	{
		/// <summary>
		/// constructure method
		/// </summary>
		public DisConnectedException()
		{}
		/// <summary>
		/// constructure method
		/// </summary>
		/// <param name="message">exception's information</param>
		public DisConnectedException(string message) : base(message)
		{}
		/// <summary>
		/// constructure method
		/// </summary>
		/// <param name="message">exception's information</param>
		/// <param name="inner">see detail in the related desktop documents</param>
		public DisConnectedException(string message, Exception inner) : base(message, inner)
		{}

		/// <summary>
		/// get the information of the exception which the object declared
		/// </summary>
		/// <returns>the information of the exception which the object declared</returns>
		public override string ToString(){
			// Only the message is returned, so the type name, stack trace and inner exception are
			// dropped from logs or string concatenation; read StackTrace and InnerException
			// directly when those details are needed.
			return Message;
		}

	}
}
