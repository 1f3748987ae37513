using UnityEngine;

/// <summary>
/// Drifts left at a random speed in world units per frame, not per second.
/// </summary>
public class Cloud : MonoBehaviour
{
    private float m_speed = 0.01f;

    // Use this for initialization
    void Start()
    {
        Reset();
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 position = transform.position;
        position.x -= m_speed;
        transform.position = position;
    }

    public void Reset()
    {
        // Each reset picks a new speed between 0.001 and 0.01.
        m_speed = Random.Range(0.001f, 0.01f);
    }
}
