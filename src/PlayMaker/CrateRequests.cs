/*
 * The types here are data shapes only. The command and request classes are empty markers, and the
 * input parameter classes carry the cube index that a query is about. Each result class holds
 * readonly values that its constructor sets. No type here has a method other than a constructor.
 */
using System;
using Loot;

// What the salvage crate FSM's custom actions are named by, the inputs they hand over and the results they get back.
namespace PlayMaker
{
	/// <summary>
	/// Command parameter classes without fields, so only the class itself tells them apart.
	/// </summary>
	internal sealed class GenerateNextSetOfGameObjectsCommandParameters { }
	internal sealed class AdvanceToNextCrateNodeCommandParameters { }
	internal sealed class ToggleSidePanelNodeCommandParameters { }
	internal sealed class ToggleAwardPanelNodeCommandParameters { }
	internal sealed class UpdateNumCratesRemainingLabelNodeInputParameters { }
	internal sealed class ReceiveSingleCubeNodeInputParameters { }
	internal sealed class ShowPopupNodeCommandParameters { }
	internal sealed class CreateGameObjectWithInjectCommandParameters { }
	internal sealed class ToggleLoadingUICommandInputParameters { }
	internal sealed class PlayAudioEventNodeCommandParameters { }
	internal sealed class FinishedReachedStateNodeInputParameters { }

	/// <summary>
	/// Request classes without fields; the four cube queries have input classes of matching names
	/// below.
	/// </summary>
	internal sealed class GetCubeQuantityRequest { }
	internal sealed class GetCubeGameObjectsRequest { }
	internal sealed class GetCrateTypeRequest { }
	internal sealed class GetCubeIsPremiumRequest { }
	internal sealed class GetCubeRarityRequest { }
	internal sealed class GetCubeNameRequest { }
	internal sealed class HasMoreCratesLeftRequest { }
	internal sealed class GetNumCratesRemainingRequest { }
	internal sealed class GetPlayerIsPremiumRequest { }
	internal sealed class CanProceedToNextCrateRequest { }
	internal sealed class FlushLastCrateAndInventoryRequest { }

	/// <summary>
	/// CubeIndex is a public mutable field that the caller sets before the query is made, unlike
	/// the readonly result values.
	/// </summary>
	internal sealed class GetCubeQuantityRequestInputParameters { public int CubeIndex; }
	internal sealed class GetCubeIsPremiumRequestInputParameters { public int CubeIndex; }
	internal sealed class GetCubeRarityRequestInputParameters { public int CubeIndex; }
	internal sealed class GetCubeNameRequestInputParameters { public int CubeIndex; }

	/// <summary>
	/// Each result is fixed when it is constructed and cannot change after that.
	/// </summary>
	internal sealed class GetCubeQuantityRequestResult { public readonly uint quantity; public GetCubeQuantityRequestResult(uint quantity) { this.quantity = quantity; } }
	internal sealed class GetCrateTypeRequestResult { public readonly CrateCategory crateType; public GetCrateTypeRequestResult(CrateCategory crateType) { this.crateType = crateType; } }
	internal sealed class GetCubeIsPremiumRequestResult { public readonly bool isPremium; public GetCubeIsPremiumRequestResult(bool isPremium) { this.isPremium = isPremium; } }
	internal sealed class GetCubeRarityRequestResult { public readonly CubeRarity rarity; public GetCubeRarityRequestResult(CubeRarity rarity) { this.rarity = rarity; } }
	internal sealed class GetCubeNameRequestResult { public readonly string name; public GetCubeNameRequestResult(string name) { this.name = name; } }
	internal sealed class GetNumCratesRemainingRequestResult { public readonly int crates; public GetNumCratesRemainingRequestResult(int crates) { this.crates = crates; } }
	internal sealed class GetPlayerIsPremiumRequestResult { public readonly bool isPremium; public GetPlayerIsPremiumRequestResult(bool isPremium) { this.isPremium = isPremium; } }
	/// <summary>
	/// These two answer with Return classes. The crate-count answer carries the count alongside the
	/// flag, so the caller gets both in one object.
	/// </summary>
	internal sealed class CanProceedToNextCrateRequestReturn { public readonly bool canProceed; public CanProceedToNextCrateRequestReturn(bool canProceed) { this.canProceed = canProceed; } }
	internal sealed class HasMoreCratesLeftRequestReturn { public readonly bool hasMore; public readonly int crates; public HasMoreCratesLeftRequestReturn(bool hasMore, int crates) { this.hasMore = hasMore; this.crates = crates; } }
	/// <summary>
	/// An empty return that has no fields.
	/// </summary>
	internal sealed class FlushLastCrateAndInventoryRequestReturn { }
	/// <summary>
	/// Unlike the other results, these fields are mutable and start unset. The array stays null and
	/// both counts stay zero until they are assigned.
	/// </summary>
	internal sealed class GetCubeGameObjectsRequestReturnResult { public Array cubeGameObjects; public int numberOfRegularCubesInCrate, numberOfPremiumCubesInCrate; }
}
