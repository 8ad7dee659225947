using Store;

/// <summary>
/// The five shop products and the way to the store's billing. Main.Init creates it; Shop asks it to buy
/// or restore, and every request ends in one answer to the Shop, after Model has recorded what was paid.
/// </summary>
public class Payments
{
    public static Payments instance;

    public const string SHOP_ITEM_1 = "levelpack1";
    public const string SHOP_ITEM_2 = "levelpack2";
    public const string SHOP_ITEM_3 = "levelpack3";
    public const string SHOP_ITEM_4 = "removeads";
    public const string SHOP_ITEM_5 = "allin";

    // Indexed by ShopItem.id, in the order of Shop.items.
    public string[] shopItems = { SHOP_ITEM_1, SHOP_ITEM_2, SHOP_ITEM_3, SHOP_ITEM_4, SHOP_ITEM_5 };

    public Payments()
    {
        instance = this;
    }

    public void DoPurchase(int id)
    {
        string productId = shopItems[id];
        Billing.Purchase(productId, (paid) =>
        {
            if (paid)
                Model.PurchaseComplete(productId);
            Shop.instance.PurchaseResult(paid);
        });
    }

    public void DoRestore()
    {
        Billing.Restore((owned) =>
        {
            foreach (string productId in owned)
                Model.PurchaseComplete(productId);
            Shop.instance.RestoreResult(true);
        });
    }
}
