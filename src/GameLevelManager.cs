/*
 * Holds game tuning. Initialize loads four prefabs in a fixed order, and DropItem picks which of
 * them, if any, a wall on a given floor carries. GetNinjaPrice maps ninja ids to a choco price.
 * Wall calls DropItem when created or respawned, and BubbleIcon compares GetNinjaPrice against the
 * user's choco.
 */
using System.Collections.Generic;
using PelbeLor.Library;
using PelbeLor.Library.Unity;
using UnityEngine;

public class GameLevelManager : TMonoSingleton<GameLevelManager>
{

    private List<GameObject> m_gameItems;

    public override void Initialize()
    {
        // DropItem depends on this order: indexes 0 to 2 are the jewel prefabs and 3 is NinjaWood.
        m_gameItems = new List<GameObject>();
        m_gameItems.Add(Resources.Load<GameObject>("Prefabs/Jewel1"));
        m_gameItems.Add(Resources.Load<GameObject>("Prefabs/Jewel2"));
        m_gameItems.Add(Resources.Load<GameObject>("Prefabs/Jewel3"));
        m_gameItems.Add(Resources.Load<GameObject>("Prefabs/NinjaWood"));        
    }

    public GameObject DropItem(int floor)
    {
        // Each pair is an item and the integer handed with it to RandomUtil. A null item stands
        // for no drop, and Wall.DropItem turns that into an early return.
        List<KeyValuePair<GameObject, int>> list = new List<KeyValuePair<GameObject, int>>();

        if (3 == floor)
        {
            list.Add(new KeyValuePair<GameObject, int>(m_gameItems[0], 100)); 
        }
        else if(4 == floor)
        {
            list.Add(new KeyValuePair<GameObject, int>(m_gameItems[1], 95));
            list.Add(new KeyValuePair<GameObject, int>(m_gameItems[2], 5));
        }
        else if (4 < floor)
        {
            // Past floor 4, every fifteenth floor gives NinjaWood, but only while the user owns
            // more ninjas than the player plus its followers. With 3 owned and 2 followers, 3 > 3
            // fails and the regular table is used.
            if (0 == floor % 15 && UserManager.Instance.NinjaList.Count > GameObject.Find("Ninja").GetComponent<Ninja>().FollowerCount + 1)  
            {
                list.Add(new KeyValuePair<GameObject, int>(m_gameItems[3], 100));
            }
            else
            {
                list.Add(new KeyValuePair<GameObject, int>(null, 20));
                list.Add(new KeyValuePair<GameObject, int>(m_gameItems[0], 75));
                list.Add(new KeyValuePair<GameObject, int>(m_gameItems[1], 3));
                list.Add(new KeyValuePair<GameObject, int>(m_gameItems[2], 1));
            }
        }
        else
        {
            // Floors below 3 never carry an item.
            list.Add(new KeyValuePair<GameObject, int>(null, 100));
        }

        return RandomUtil<GameObject>.GenerateProbResult(list);
    }


    /// <summary>
    /// This is a fixed table for ids 1 to 40, the range BubbleIcon walks. Id 1 and any id outside
    /// the table cost 0.
    /// </summary>
    public int GetNinjaPrice(int ninjaId)
    {
        switch (ninjaId)
        {
            case 1:
                return 0;
            case 2:
                return 15;
            case 3:
                return 50;
            case 4:
                return 100;
            case 5:
                return 200;
            case 6:
                return 250;
            case 7:
                return 300;
            case 8:
                return 500;
            case 9:
                return 700;
            case 10:
                return 1000;
            case 11:
                return 1300;
            case 12:
                return 1500;
            case 13:
                return 1500;
            case 14:
                return 1500;
            case 15:
                return 2000;
            case 16:
                return 1500;
            case 17:
                return 1500;
            case 18:
                return 1500;
            case 19:
                return 2000;
            case 20:
                return 2000;
            case 21:
                return 1500;
            case 22:
                return 2000;
            case 23:
                return 1500;
            case 24:
                return 2000;
            case 25:
                return 1500;
            case 26:
                return 1000;
            case 27:
                return 1000;
            case 28:
                return 1000;
            case 29:
                return 1000;
            case 30:
                return 1000;
            case 31:
                return 1500;
            case 32:
                return 1000;
            case 33:
                return 1500;
            case 34:
                return 1500;
            case 35:
                return 1500;
            case 36:
                return 2000;
            case 37:
                return 1500;
            case 38:
                return 2000;
            case 39:
                return 2000;
            case 40:
                return 2000;
            default:
                return 0;
        }
    }
}
