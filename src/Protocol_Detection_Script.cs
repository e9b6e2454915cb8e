using UnityEngine;

/// <summary>
/// Level 11's protocol detection. taskHandler clears shouldLoop before the closing cutscene.
/// </summary>
public class Protocol_Detection_Script : MonoBehaviour
{
    public bool shouldLoop = true;
}
