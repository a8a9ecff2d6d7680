/*
 * Base for service requests that quit the application during server maintenance. The constructor
 * sets Application.Quit as the fallback action, with a string-table message. Execute sends the
 * request through AuthenticationCleanup wrapped in an OperationSession. OnOperationResponse turns
 * return code 125 into QuitDueToMaintenanceException and 12 into EacErrorCodes, and hands any
 * other code to the base class.
 */
using System.Runtime.CompilerServices;
using ExitGames.Client.Photon;
using UnityEngine;
using WebServices;

internal abstract class MaintenanceAwareRequest<T> : ServiceRequestBase<T>
{
	public MaintenanceAwareRequest(string nameController, string nameMethod, int partnerType) : base(nameController, nameMethod, partnerType)
	{
		serviceBehaviour.SetAlternativeBehaviour(new System.Action(Application.Quit), StringTableBase<StringTable>.Instance.GetString(StringLookup.Get(-1237732987)));
	}

	[SpecialName]
	protected override short GetErrorCode()
	{
		return 9;
	}

	public override void Execute()
	{
		AuthenticationCleanup.GetInstance().Send(new OperationSession(this));
	}

	public override void OnOperationResponse(OperationResponse response)
	{
		if (response.ReturnCode == 125)
		{
			throw new QuitDueToMaintenanceException(response.DebugMessage);
		}
		if (response.ReturnCode == 12)
		{
			throw new EacErrorCodes(response.DebugMessage);
		}
		base.OnOperationResponse(response);
	}

	[SpecialName]
	protected override byte GetOperationCode()
	{
		return 0;
	}
}
