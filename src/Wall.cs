/*
 * Manages one wall step. Initialize sets its floor and screen bound, Reposition offsets it from an
 * origin and spaces its clouds, and DropItem attaches a pickup. Once the ninja is more than 8
 * above it, Update removes any leftover item. Respawn then moves the wall above the highest wall
 * and advances its floor by the wall count.
 */
using UnityEngine;

public class Wall : MonoBehaviour
{
    Ninja m_ninja;
    Wall[] m_walls;
    GameObject m_guide;

    private int m_floor;
    private Vector3 m_worldBoundPos;
    private float m_bound;

    private GameObject m_best;

    // Use this for initialization
    void Awake()
    {
        m_ninja = GameObject.Find("Ninja").GetComponent<Ninja>();
        DropItem();
        
        m_best = transform.Find("Best").gameObject;
        m_best.SetActive(false);
    }

    void OnDisable()
    {
        Destroy(gameObject);
    }

    public void Initialize(int floor)
    {
        m_guide = transform.Find("Guide").gameObject;
        m_guide.SetActive(false);
        Vector3 screenBoundPos = new Vector3(Screen.width, 0);
        m_worldBoundPos = Camera.main.ScreenToWorldPoint(screenBoundPos);
        m_bound =  m_worldBoundPos.x * 0.7f;

        SetFloor(floor);
    }

    public void SetFloor(int floor)
    {
        m_floor = floor;
        if (1 == m_floor)
        {
            m_guide.SetActive(true);
        }
        else
        {
            m_guide.SetActive(false);
        }


        // The Best marker shows only on the wall whose floor equals the user's best floor.
        m_best.SetActive(UserManager.Instance.BestFloor == m_floor);
    }

    //이 함수에서 닌자가 새로 나타나는 위치도 지정된다.
    public void Reposition(Vector3 origin)
    {
        Vector3 pos = origin;

        // The wall shifts left of the origin by 0.1 to m_bound and wraps right by 2*m_bound past
        // -m_bound. With bound 2, origin -1.5 shifted by 1 gives -2.5, which becomes 1.5.
        pos.x -= Random.Range(0.1f, m_bound);

        //최대 범위
        if (pos.x < -m_bound)
        {
            pos.x += m_bound * 2;
        }

        if (1 == m_floor)
        {
            pos.x = 1f;
        }

        this.transform.position = pos;

        //구름을 적용.
        float boundingCloud;
        // The cloud gap narrows in bands as floors rise: below 15 it is 4.9, and floor 20 gives
        // 4.8 + 10/15*0.1, about 4.867.
        if (15 > m_floor)
        {
            boundingCloud = 4.9f;
        }
        else if (30 > m_floor)
        {
            boundingCloud = 4.8f + (30f - m_floor) / 15f * 0.1f;
        }
        else if (45 > m_floor)
        {
            boundingCloud = 4.7f + (45f - m_floor) / 30f * 0.1f;
        }
        else if (60 > m_floor)
        {
            boundingCloud = 4.6f + (60f - m_floor) / 45f * 0.1f;
        }
        else
        {
            boundingCloud = 4.5f + (100f - m_floor) / 60f * 0.1f;
        }

        this.transform.Find("Cloud_Left").localPosition = new Vector3(-boundingCloud, 0f);
        this.transform.Find("Cloud_Right").localPosition = new Vector3(boundingCloud, 0f);
    }

    public void ResetWall()
    {
        if (null == m_walls)
        {
            m_walls = FindObjectsOfType<Wall>();
        }

        // Recentres the wall one floor below the ninja's floor and puts its clouds at fixed
        // offsets.
        foreach (Wall wall in m_walls)
        {
            if (wall.m_floor == GameObject.Find("Ninja").GetComponent<Ninja>().Floor - 1)
            {
                wall.transform.localPosition = new Vector3(0f, wall.transform.localPosition.y);
                wall.transform.Find("Cloud_Left").localPosition = new Vector3(-3.5f, 0f);
                wall.transform.Find("Cloud_Right").localPosition = new Vector3(3.26f, 0f);
                
            }
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        //닌자가 벽보다 충분히 높이 올라가면 벽을 재활성화 한다.
        if (m_ninja.transform.position.y - transform.position.y > 8.0f)
        {
            //활성화되기전에 초기에 만들어 놓은 잘못된 아이템을 삭제한다
            Transform itemTransform = transform.Find("Item");
            // An Item child from an earlier drop is removed before Respawn adds a new one.
            if (null != itemTransform)
            {
                Destroy(itemTransform.gameObject);
            }

            Respawn();
        }
    }

    public void Respawn()
    {

        //단순히 가장 높은 곳을 뽑아서 하면 문제가 생기는 경우가있다.
        Vector2 respawnPos = transform.position;

        if (null == m_walls)
        {
            m_walls = FindObjectsOfType<Wall>();
        }

        foreach (Wall wall in m_walls)
        {
            // Finds the highest wall, including this one, and places this wall 2 above it.
            if (respawnPos.y < wall.transform.position.y)
            {
                respawnPos = wall.transform.position;
            }
        }

        // Floors advance by the wall count, so with 10 walls a floor-3 wall becomes floor 13.
        SetFloor(m_floor + m_walls.Length);
        respawnPos.y += 2f;
        transform.position = respawnPos;
        Reposition(respawnPos);

        // Ninja turns the score zone off when scored, so it is switched back on for the new floor.
        transform.Find("ScoreZone").gameObject.SetActive(true);
        DropItem();
    }

    public void DropItem()
    {
        GameObject gameItem = GameLevelManager.Instance.DropItem(m_floor);

        if (null == gameItem)
        {
            return;
        }

        GameObject item = Instantiate(gameItem);
        item.transform.parent = transform;
        item.transform.localPosition = Vector3.zero;
        // The name Item lets Update find and remove it before the next respawn.
        item.name = "Item";
    }

}
