using UnityEngine;

/// <summary>
/// Empty behaviour; Ninja finds score zones by their "ScoreZone" tag.
/// </summary>
public class ScoreZone : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
