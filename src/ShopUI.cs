using UnityEngine;

/// <summary>
/// The back button closes the application instead of just closing the shop.
/// </summary>
public class ShopUI : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(transform.Find("BtBack").gameObject).onClick += OnButtonCloseClicked;
    }


    public void OnButtonCloseClicked(GameObject go)
    {
        Application.Quit();
    }
}
