/*
 * Contract that hands out a Unity Animator to callers that need one.
 */
using UnityEngine;

internal interface IAnimatorProvider
{
    Animator GetAnimator();
}
