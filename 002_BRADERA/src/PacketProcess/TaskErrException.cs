using System;

namespace BRADERA.PacketProcess
{
	/// <summary>
	/// Summary description for TaskErrException.
	/// </summary>
	public class TaskErrException: ApplicationException
	{
		/// <summary>
		/// constructure method
		/// </summary>
		public TaskErrException()
		{}
		/// <summary>
		/// constructure method
		/// </summary>
		/// <param name="message">exception's information</param>
		public TaskErrException(string message) : base(message)
		{}
		/// <summary>
		/// constructure method
		/// </summary>
		/// <param name="message">exception's information</param>
		/// <param name="inner">see detail in the related desktop documents</param>
		public TaskErrException(string message, Exception inner) : base(message, inner)
		{}

		/// <summary>
		/// get the information of the exception which the object declared
		/// </summary>
		/// <returns>the information of the exception which the object declared</returns>
		public override string ToString(){
			// This returns the message text alone, leaving out the type name, stack trace and any
			// inner exception; with the parameterless constructor the text is the framework's
			// default message.
			return Message;
		}

	}
}
