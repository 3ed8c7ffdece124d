using System;

namespace BRADERA.PacketProcess
{
	/// <summary>
	/// Summary description for IllegalPacketException.
	/// </summary>
	public class IllegalPacketException : ApplicationException
	{
		/// <summary>
		/// constructure method
		/// </summary>
		public IllegalPacketException()
		{}
		/// <summary>
		/// constructure method
		/// </summary>
		/// <param name="message">exception's information</param>
		public IllegalPacketException(string message) : base(message)
		{}
		/// <summary>
		/// constructure method
		/// </summary>
		/// <param name="message">exception's information</param>
		/// <param name="inner">see detail in the related desktop documents</param>
		public IllegalPacketException(string message, Exception inner) : base(message, inner)
		{}

		/// <summary>
		/// get the information of the exception which the object declared
		/// </summary>
		/// <returns>the information of the exception which the object declared</returns>
		public override string ToString(){
			// The type name, stack trace and inner exception are omitted here, so a
			// malformed-packet report shows just its message; a parameterless construction yields
			// the framework's default text instead.
			return Message;
		}

	}
}
