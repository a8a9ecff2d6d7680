using System;

namespace WebServices
{
	internal sealed class QuitDueToMaintenanceException : Exception
	{
		public QuitDueToMaintenanceException(string message) : base(message) { }
	}

	internal sealed class EacErrorCodes : Exception
	{
		public EacErrorCodes(string message) : base(message) { }
	}
}
