using UnityEngine;

/// <summary>
/// Builds DefaultWallNum walls, one every 0.15 seconds, 2 units apart from y = -2.
/// </summary>
public class Walls : MonoBehaviour
{
    public GameObject Wall;
    public int DefaultWallNum = 10;
    private const float m_kWallDelayTime = 0.15f;
    private float m_updateTime = 0f;
    private int m_wallNum = 0;
    private Wall m_beforeWall = null;

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        // Starting at the delay makes the first wall appear on the first Update.
        m_updateTime = m_kWallDelayTime;
        m_wallNum = 0;
        m_beforeWall = null;
    }

    void OnDisable()
    {
    }

    public Wall GetCurrentWall()
    {
        return m_beforeWall;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_wallNum < DefaultWallNum)
        {
            if (m_updateTime >= m_kWallDelayTime)
            {
                GameObject wall = Instantiate(Wall);

                Vector3 pos = wall.transform.position;
                pos.y = -2 + (2 * m_wallNum);
                wall.transform.position = pos;

                wall.transform.parent = transform;
                Wall currentWall = wall.GetComponent<Wall>();

                // Floors are 1-based, so the wall at index 0 is floor 1.
                currentWall.Initialize(m_wallNum + 1);

                //아직 Wall이 아무것도 없는 경우에는 이전 위치가 없는 상태이므로 포지션을 지정하지 않는다.
                if (null == m_beforeWall)
                {
                    currentWall.Reposition(currentWall.transform.position);
                }
                else
                {

                    //한 스테이지 위의 스테이지의 위치에 따라서 Wall의 위치가 변경된다.
                    //Y포지션을 변경하기 때문에(스테이지 계단마다 Wall의 Y포지션이 달라지기 때문에)
                    //Y포지션도 변경을 해준다
                    currentWall.Reposition(new Vector3(m_beforeWall.transform.position.x, currentWall.transform.position.y));
                }

                m_beforeWall = currentWall;

                ++m_wallNum;
                m_updateTime = 0f;
            }
            else
            {
                m_updateTime += Time.deltaTime;
            }
        }
    }
}
