using System;

namespace WebServices
{
	// The errors that end the game. Unity logs an exception as "Type: message", so each type's name is the code the login
	// looks for in an error message.
	internal sealed class QuitDueToMaintenanceException : Exception
	{
		public const string CODE_ERROR = nameof(QuitDueToMaintenanceException);

		public QuitDueToMaintenanceException(string message) : base(message) { }
	}

	internal sealed class EacErrorCodes : Exception
	{
		public const string CODE_ERROR = nameof(EacErrorCodes);

		public EacErrorCodes(string message) : base(message) { }
	}

	internal sealed class UnmanagedPhotonErrorException : Exception
	{
		public const string CODE_ERROR = nameof(UnmanagedPhotonErrorException);
	}

	internal sealed class UnrecoverableWebServicesException : Exception
	{
		public const string CODE_ERROR = nameof(UnrecoverableWebServicesException);
	}

	internal sealed class PhotonConnectionException : Exception
	{
		public const string CODE_ERROR = nameof(PhotonConnectionException);
	}

	// The codes the servers put in the error texts of an account they refuse and of a Photon error.
	internal static class AccountErrorCodes
	{
		public const string CODE_ERROR = "#AccountError";
	}

	internal static class PhotonErrorCodes
	{
		public const string CODE_ERROR = "#PhotonError";
	}
}
