/*
 * Contract that handles a button given either as full event data or as a bare button type.
 */
using UnityEngine;

internal interface IButtonHandler
{
    void HandleButtonEvent(ButtonEventData buttonEvent);
	
	void HandleButtonType(ButtonType buttonType);
}
