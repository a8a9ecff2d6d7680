// The key of the messages that tell the GUI of a changed platoon.
internal interface GUIMessages { }
