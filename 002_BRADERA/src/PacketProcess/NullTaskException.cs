using System;

namespace BRADERA.PacketProcess
{
	/// <summary>
	/// Summary description for NullTaskException.
	/// </summary>
	public class NullTaskException: ApplicationException
	{
		/// <summary>
		/// constructure method
		/// </summary>
		public NullTaskException()
		{}
		/// <summary>
		/// constructure method
		/// </summary>
		/// <param name="message">exception's information</param>
		public NullTaskException(string message) : base(message)
		{}
		/// <summary>
		/// constructure method
		/// </summary>
		/// <param name="message">exception's information</param>
		/// <param name="inner">see detail in the related desktop documents</param>
		public NullTaskException(string message, Exception inner) : base(message, inner)
		{}

		/// <summary>
		/// get the information of the exception which the object declared
		/// </summary>
		/// <returns>the information of the exception which the object declared</returns>
		public override string ToString(){
			// Any caller that formats this exception as a string gets the message only, with no
			// stack trace or inner exception; inspect those properties when diagnosing where the
			// missing task arose.
			return Message;
		}

	}
}
