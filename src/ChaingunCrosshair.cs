/*
 * Drives the chaingun crosshair. The shared crosshair states come from the widget's chaingun info
 * and go to the base class. Each update, a rotating part spins in proportion to the global barrel
 * spin rate. At the same time the display crossfades between a blurred sprite and a base sprite,
 * so faster spin shows more blur.
 */
using Simulation.Hardware.Weapons;
using UnityEngine;

internal sealed class ChaingunCrosshair: CrosshairBase
{
    /// <summary>
    /// Kept after construction because the base class receives only the individual sprites, not the
    /// rotation and sprite settings used every frame.
    /// </summary>
    ChaingunCrosshairInfo chainGunCrosshairInfo;  //local reference to crosshair info for rotation and alpha update

    /// <summary>
    /// The widget supplies the default, damage, shield-hit and no-fire states; the fifth state slot
    /// is passed as null.
    /// </summary>
    internal ChaingunCrosshair(CrosshairWidget aCrosshairWidget, CrosshairState aCrosshairTarget, float attenuatorBuffDuration) : 
        base(aCrosshairWidget.chaingunCrosshairInfo.Default, 
        aCrosshairWidget.chaingunCrosshairInfo.Damage, 
        aCrosshairWidget.chaingunCrosshairInfo.ShieldHit, 
        aCrosshairWidget.chaingunCrosshairInfo.NoFire, 
        null, 
        aCrosshairTarget, 
        aCrosshairWidget, 
        attenuatorBuffDuration)
    {
        chainGunCrosshairInfo = aCrosshairWidget.chaingunCrosshairInfo;
    }

    internal override void Update()
    {
        base.Update();
        // The base update runs first, so the spin and alpha changes are applied on top of the
        // shared crosshair state for that frame.
        SpinBarrelAndUpdateAlpha();
    }
    
    void SpinBarrelAndUpdateAlpha() 
    {
        float spinRate = ChaingunSpin.rate;
        // The rotation is about the local z axis, scaled by deltaTime so it doesn't depend on
        // frame rate. For example, rate 0.5 and speed 720 turn the part 360 degrees per second.
        chainGunCrosshairInfo.rotatingPart.Rotate(new Vector3(0, 0, spinRate * chainGunCrosshairInfo.rotationSpeed * Time.deltaTime));

        Color color = chainGunCrosshairInfo.blurredSprite.color;
        // A zero threshold skips the division and treats the spin as full blur. Example: threshold
        // 10 and rate 4 give blur alpha 0.4, and the base sprite gets 0.6.
        if (chainGunCrosshairInfo.blurMaxThreshold != 0 && spinRate < chainGunCrosshairInfo.blurMaxThreshold)
        {
            color.a = spinRate / chainGunCrosshairInfo.blurMaxThreshold;
        }
        else
        {
            color.a = 1;
        }
        chainGunCrosshairInfo.blurredSprite.color = color;

        Color baseColour = chainGunCrosshairInfo.baseSprite.color;
        // The base sprite's alpha is always the complement of the blurred one, so the two sum to
        // 1.
        baseColour.a = 1 - color.a;
        chainGunCrosshairInfo.baseSprite.color = baseColour;
    }
}
