/*
 * Picks the direction of a shot. The base direction points at the aim point for a local or remote
 * main player with a valid aim, uses the aim component's direction for other owners, and otherwise
 * uses the weapon's forward. Only local and remote main players then get random spread within
 * their total accuracy, in degrees.
 */
using System;
using UnityEngine;

internal static class AimDirectionHelper
{
    //takes a world origin position, and spreads it out to match a certain accuracy (used to spread out a shot)
    public static Vector3 GetAimDirection(Vector3 startPos, ProgressNode aimInfo)
    {
        Vector3 finalVector = Vector3.zero;

        if (!aimInfo.aimComponent.IsAimOutOfRange()
            && !aimInfo.aimComponent.IsAimBlocked()
            && (aimInfo.ownerComponent.IsLocalPlayer() || aimInfo.ownerComponent.IsRemoteMainPlayer()))
        {
            finalVector = (aimInfo.aimComponent.GetAimPoint() - startPos).normalized;
        }
        else if (!aimInfo.ownerComponent.IsRemoteMainPlayer() && !aimInfo.ownerComponent.IsLocalPlayer())
        {
            // Owners that are neither local nor remote main take the aim component's direction,
            // and no spread is added later.
            finalVector = aimInfo.aimComponent.GetAimDirection();
        }
        else
        {
            // A local or remote main player whose aim is out of range or blocked falls back to the
            // barrel's forward.
            finalVector = aimInfo.transformComponent.GetWeaponTransform().forward;
        }

        if (aimInfo.ownerComponent.IsLocalPlayer() || aimInfo.ownerComponent.IsRemoteMainPlayer())
        {
            finalVector = CalculateDirectionWithTotalAccuracy(finalVector, aimInfo.accuracyComponent.totalAccuracy);
        }

        return finalVector;
    }

    static Vector3 CalculateDirectionWithTotalAccuracy(Vector3 forwardVector, float totalAccuracy)
    {
        float randomLength = ShotSpreadRandom.RandomFraction();
        float randomEverything = ShotSpreadRandom.RandomAngle();

        // The tangent sets how far the offset can push the shot. With a unit forward and total
        // accuracy of 5°, tan is about 0.0875, so a full-length offset turns the shot by 5°.
        float maxTurnAngle = Mathf.Tan(totalAccuracy * Mathf.Deg2Rad);

        Vector3 anyRightVector = CalculatePerpendicularVector(forwardVector);
        // The perpendicular is turned by a random angle about forward, so the offset can point any
        // way across the barrel.
        Vector3 randomFlatVector = Quaternion.AngleAxis(randomEverything, forwardVector) * anyRightVector;

        // The random fraction scales the offset between zero and the full spread.
        Vector3 finalShotOffset = maxTurnAngle * randomLength * randomFlatVector;

        return (forwardVector + finalShotOffset).normalized;
    }

    static Vector3 CalculatePerpendicularVector(Vector3 forwardVector)
    {
        Vector3 anyRightVector = Vector3.Cross(forwardVector, Vector3.up);
        // A forward near vertical makes the cross with up short. For a unit forward, a squared
        // length under 0.1 means within about 18.4° of vertical, so Vector3.forward is used
        // instead.
        if (anyRightVector.sqrMagnitude < 0.1f)
        {
            anyRightVector = Vector3.Cross(forwardVector, Vector3.forward);
        }
        return anyRightVector.normalized;
    }

    public static Vector3 GetMuzzlePosition(IWeaponFireLocators barrelData)
    {
        if (barrelData != null && barrelData.GetFireLocators() != null)
        {
            // Returns the position of the locator at the current fire index.
            return barrelData.GetFireLocators()[barrelData.GetCurrentFireLocator()].position;
        }

        // Logs and returns the zero vector instead of throwing when the hardpoint or its locators
        // are null.
        Utility.Console.LogException(new Exception("Tried to get override point on null hardpoint or hardpoint fire locator"));
        return Vector3.zero;
    }
}
