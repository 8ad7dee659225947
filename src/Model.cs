/// <summary>
/// Static record of purchased unlocks and the highest finished level, copied from the saved data at
/// start. It keeps "all in" and the four single unlocks consistent with each other, and is updated
/// when a purchase completes or a level is finished. Level packs and ad removal are booleans read
/// directly by other code; Main.Init calls Init after the save has loaded.
/// </summary>
public class Model {

    public static int NUMBER_OF_LEVELS = 15;
    
    public static bool haveLevelPack1;
    public static bool haveLevelPack2;
    public static bool haveLevelPack3;
    public static bool haveRemoveAds;
    public static bool haveAllIn;

    public static int lastCompleteLevel;

    public static void Init() {
      GameData data = SaveLoad.data;
      if (data != null) {
        haveLevelPack1 = data.haveLevelPack1;
        haveLevelPack2 = data.haveLevelPack2;
        haveLevelPack3 = data.haveLevelPack3;
        haveRemoveAds = data.haveRemoveAds;
        haveAllIn = data.haveAllIn;
        lastCompleteLevel = data.lastCompleteLevel;
      }
      if (Main.is_amazon)
        haveRemoveAds = true;

      UpdateShopData();
    }
    
    static void UpdateShopData() {
      // Owning all in grants every single unlock, and owning all four single unlocks counts as all
      // in.
      if (haveAllIn) {
        haveLevelPack1 = true;
        haveLevelPack2 = true;
        haveLevelPack3 = true;
        haveRemoveAds = true;
      }
      if (haveLevelPack1 && haveLevelPack2 && haveLevelPack3 && haveRemoveAds)
        haveAllIn = true;
    }
    
    public static void PurchaseComplete(string itemId) {
      // An id matching none of the shop items changes no flag but still saves and re-applies the
      // bundle rule.
      if (itemId == Payments.SHOP_ITEM_1)
        haveLevelPack1 = true;
      if (itemId == Payments.SHOP_ITEM_2)
        haveLevelPack2 = true;
      if (itemId == Payments.SHOP_ITEM_3)
        haveLevelPack3 = true;
      if (itemId == Payments.SHOP_ITEM_4)
        haveRemoveAds = true;
      if (itemId == Payments.SHOP_ITEM_5)
        haveAllIn = true;
      
      SaveLoad.Save();
      UpdateShopData();
    }
    
    
    /// <summary>
    /// Only raises the record and returns true when the level is new: with a record of 3, finishing
    /// 5 returns true and stores 5, while finishing 4 afterwards returns false.
    /// </summary>
    public static bool LevelComplete(int level) {
      if (level > lastCompleteLevel) {
        lastCompleteLevel = level;
        return true;
      } else
        return false;
    }
    
}
