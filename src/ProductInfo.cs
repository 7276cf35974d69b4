/*
 * Fills a shop product's name and description labels once, in Awake, from shop data found under
 * "ItemInfo/" plus the product type's name. Korean fields are used when the language is Korea and
 * English fields otherwise. The name Text must be on the first child and the description Text on
 * the second.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProductInfo : MonoBehaviour
{
    private enum ProductType
    {
        Ticket,
        Shield,
        Sherlock,
        GodHand
    }

    [SerializeField]
    private ProductType type;

    private Text productName_text;
    private Text productInfo_text;

    private void Awake()
    {
        productName_text = transform.GetChild(0).GetComponent<Text>();
        productInfo_text = transform.GetChild(1).GetComponent<Text>();

        if (UserData.language == Language.Korea)
        {
            productName_text.text = XmlManager.instance.LoadShopData("ItemInfo/" + type.ToString(), "Product_Korea");
            productInfo_text.text = XmlManager.instance.LoadShopData("ItemInfo/" + type.ToString(), "Info_Korea");
        }
        else
        {
            productName_text.text = XmlManager.instance.LoadShopData("ItemInfo/" + type.ToString(), "Product_English");
            productInfo_text.text = XmlManager.instance.LoadShopData("ItemInfo/" + type.ToString(), "Info_English");
        }
    }
}
