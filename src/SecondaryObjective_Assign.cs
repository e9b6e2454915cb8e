using UnityEngine;

/// <summary>
/// A level's secondary objectives; indexNum is the next one to show.
/// </summary>
public class SecondaryObjective_Assign : MonoBehaviour
{
    public string[] objectives;
    public int indexNum;
}
