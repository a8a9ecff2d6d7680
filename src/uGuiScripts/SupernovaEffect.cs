using System;
using System.Collections;
using UnityEngine;

// The end-of-match supernova at a team base: it plays for its duration, then the match end goes on.
internal class SupernovaEffect : MonoBehaviour
{
	public Vector3 offsetFromBase;
	public GameObject baseRoot;
	public float duration = 5f;

	public void StartEffect(int dropTeam, Action onFinished)
	{
		Utility.Console.Log("Supernova: team " + dropTeam + " dropped");
		StartCoroutine(Play(onFinished));
	}

	IEnumerator Play(Action onFinished)
	{
		yield return new WaitForSeconds(duration);
		onFinished();
	}
}
