/*
 * Contract that returns a list of floats and reports whether that list is empty.
 */
using Svelto.ES.Legacy;
using System.Collections.Generic;
using UnityEngine;

internal interface IFloatListProvider
{
    List<float> GetFloatList();
	
	bool IsListEmpty();
}
