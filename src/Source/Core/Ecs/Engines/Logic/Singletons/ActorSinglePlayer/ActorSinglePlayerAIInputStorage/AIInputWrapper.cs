using UnityEngine;

// On an AI bot's machine: where the AI's input to the machine goes.
internal sealed class AIInputWrapper : MonoBehaviour
{
}
