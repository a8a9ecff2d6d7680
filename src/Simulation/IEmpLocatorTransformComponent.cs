/*
 * Exposes the Transform of an EMP locator as a read-only property.
 */
using UnityEngine;

namespace Simulation
{
	internal interface IEmpLocatorTransformComponent
	{
		Transform empLocatorTransform { get; }
	}
}
