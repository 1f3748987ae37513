/*
 * Wires the BtBack child's click to close the shop through GameManager's scene.
 */
using UnityEngine;

public class ShopUI : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(transform.Find("BtBack").gameObject).onClick += OnButtonCloseClicked;
    }


    public void OnButtonCloseClicked(GameObject go)
    {
        GameManager.Instance.m_scene.OnShopClosed();
    }
}
