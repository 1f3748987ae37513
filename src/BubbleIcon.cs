using UnityEngine;

/// <summary>
/// Shows a bubble while at least one unowned ninja costs no more than the current choco; the scan
/// reruns only when the choco count changes.
/// </summary>
public class BubbleIcon : MonoBehaviour
{
    private GameObject m_bubble;
    private int m_dirtyChoco;

    // Use this for initialization
    void Start()
    {
        m_bubble = transform.Find("Bubble").gameObject;
        m_bubble.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        int choco = UserManager.Instance.Choco;
        if (choco != m_dirtyChoco)
        {
            m_dirtyChoco = choco;

            // 사용하지 않은 닌자중에서 초코로만 살 수 있는 닌자 중에서 구입 가능한 닌자가 있으면 Bubble UI를 켠다.
            for (int index = 1; index <= 40; ++index)
            {
                // Ids run 1 to 40, matching the price table; the first affordable unowned ninja is
                // enough to show the bubble.
                if (false == UserManager.Instance.IsHaveNinja(index) && UserManager.Instance.Choco >= GameLevelManager.Instance.GetNinjaPrice(index))
                {
                    m_bubble.SetActive(true);
                    return;

                }
            }
            m_bubble.SetActive(false);
        }
    }
}
