using UnityEngine;

/// <summary>
/// One ninja in the ninja shop: its price while not owned, and a mark while it is the current one.
/// A press selects an owned ninja, or offers an affordable one in the buy popup.
/// </summary>
public class ShopItemNinja : MonoBehaviour
{
    public int NinjaId;

    public static void UpdateShopItems()
    {
        foreach (ShopItemNinja item in FindObjectsOfType<ShopItemNinja>())
        {
            item.updateItem();
        }
    }

    void updateItem()
    {
        Transform price = transform.Find("Price");
        price.gameObject.SetActive(false == UserManager.Instance.IsHaveNinja(NinjaId));
        price.GetComponent<UILabel>().text = GameLevelManager.Instance.GetNinjaPrice(NinjaId).ToString();

        transform.Find("Selected").gameObject.SetActive(UserManager.Instance.CurrentNinja == NinjaId);
    }

    void OnClick()
    {
        if (UserManager.Instance.IsHaveNinja(NinjaId))
        {
            UserManager.Instance.ChangeNinja(NinjaId);
            UpdateShopItems();
        }
        else if (UserManager.Instance.Choco >= GameLevelManager.Instance.GetNinjaPrice(NinjaId))
        {
            GameManager.Instance.m_scene.OpenBuyPopup(delegate
            {
                UserManager.Instance.BuyNinja(NinjaId);
                UpdateShopItems();
            });
        }
    }
}
