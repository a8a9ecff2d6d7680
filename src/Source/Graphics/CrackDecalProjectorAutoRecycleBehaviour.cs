using UnityEngine;

// A crack decal on the ground: it turns itself off, and so goes back to its pool, once its duration has passed.
internal sealed class CrackDecalProjectorAutoRecycleBehaviour : MonoBehaviour
{
    float _endTime;

    public void SetBaseDuration(float duration)
    {
        // Uses scaled game time, so a paused or slowed time scale delays the end.
        _endTime = Time.time + duration;
    }

    void Update()
    {
        // Before SetBaseDuration, _endTime is 0, so the first Update turns the object off.
        if (Time.time >= _endTime)
        {
            gameObject.SetActive(false);
        }
    }
}
