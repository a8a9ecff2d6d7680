/*
 * Read-only contract that returns five separate float values, first through fifth.
 */
using Robocraft.GUI;
using Services.Web.SnapNet;
using UnityEngine;

internal interface IFloatBundle
{
    float GetFirstFloat();

    float GetSecondFloat();

    float GetThirdFloat();
    
    float GetFourthFloat();

    float GetFifthFloat();
}
