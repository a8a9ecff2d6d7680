/*
 * Contract for any object that is switched active or inactive by a single boolean.
 */
using Robocraft.GUI;
using Svelto.ES.Legacy;

internal interface IActivatable
{
    void SetActive(bool active);
}
