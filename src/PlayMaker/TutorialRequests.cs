// What the tutorial FSM's custom actions are named by, the inputs they hand over and the results they get back.
namespace PlayMaker
{
	/// <summary>
	/// Dialog command classes without fields.
	/// </summary>
	internal sealed class ShowTutorialDialogCommandParameters { }
	internal sealed class HideTutorialDialogCommandParameters { }

	/// <summary>
	/// Tutorial request classes without fields; two of them take their input through the classes
	/// below.
	/// </summary>
	internal sealed class GetTutorialStagePlaymakerRequest { }
	internal sealed class SaveTutorialStagePlaymakerRequest { }
	internal sealed class ReloadTutorialRobotPlaymakerRequest { }
	internal sealed class ResetTutorialRobotPlaymakerRequest { }
	internal sealed class ResetTutorialInventoryPlaymakerRequest { }

	/// <summary>
	/// Both input classes carry a mutable stage number that the caller sets.
	/// </summary>
	internal sealed class SaveTutorialStagePlaymakerRequestInputParameters { public int stage; }
	internal sealed class ResetTutorialRobotRequestInputParameters { public int stage; }

	/// <summary>
	/// Only the stage query returns a value; the other returns are empty.
	/// </summary>
	internal sealed class GetTutorialStagePlaymakerRequestResult { public readonly int stage; public GetTutorialStagePlaymakerRequestResult(int stage) { this.stage = stage; } }
	internal sealed class SaveTutorialStagePlaymakerRequestReturn { }
	internal sealed class ReloadTutorialRobotPlaymakerRequestReturn { }
	internal sealed class ResetTutorialRobotPlaymakerRequestReturn { }
	internal sealed class ResetTutorialInventoryPlaymakerRequestReturn { }
}

namespace PlayMaker.Tutorial
{
	/// <summary>
	/// The members are numbered from zero in declaration order, so inserting one renumbers every
	/// member after it.
	/// </summary>
	internal enum ToggleFunctionalityNodeType
	{
		RejectKeyboardInputByDefault,
		CanUseMirrorModeWithKeyboard,
		CanShiftRobotPositionWithKeyboard,
		CanShowAdvancedBuildInfo,
		CanDeleteCubesWithRMB,
		CanPlaceCubesWithLMB,
		CanAccessForgeAndRecyclerWithKeyboard,
		CanOpenInventoryWithKeyboard,
		CanCloseAnythingWithTheEscapeKey,
		CanGoToTestZoneWithKeyboard,
		CanGoToPracticeModeWithKeyboard,
		CanGoToAnyMultiplayerGameWithKeyboard,
		CanUseTheGarageSocialOrRobotShopGUIShortcutKeys,
		FiringDisabledInTestMode
	}

	/// <summary>
	/// Node input classes and the proceed request, all without fields.
	/// </summary>
	internal sealed class ToggleFunctionalityNodeInputParameters { }
	internal sealed class SendAnalyticEventNodeInputParameters { }
	internal sealed class CompleteTutorialNodeInputParameters { }
	internal sealed class CanProceedTutorialRequest { }
}
