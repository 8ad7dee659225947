/*
 * Tests the save round trip through a boot: SaveLoad.Save writes the static Model and Sounds
 * flags, and Fixture.Boot(keepData: true) reads them back. A save file that does not parse leaves
 * every flag at its default, and Model.PurchaseComplete sets flags per shop item.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void ProgressAndFlagsSurviveASaveAndANewStart()
    {
        Fixture.Boot();
        Model.haveLevelPack2 = true;
        Model.lastCompleteLevel = 7;
        Sounds.muteMusic = true;
        SaveLoad.Save();
        Fixture.Boot(keepData: true);
        Assert.True(Model.haveLevelPack2 && Sounds.muteMusic);
        Assert.False(Model.haveLevelPack1 || Model.haveAllIn || Sounds.muteSfx);
        Assert.Equal(7, Model.lastCompleteLevel);

        // The boot scene loaded again: its second Sounds goes and leaves the saved mutes as they are.
        var again = new GameObject("Sounds");
        // While the object is inactive, adding the component defers its Awake, so Player.Fill sets
        // its fields before SetActive(true) wakes it.
        again.SetActive(false);
        Player.Fill(again.AddComponent<Sounds>());
        again.SetActive(true);
        Player.Frame();
        Assert.True(Sounds.muteMusic && Sounds.instance.musicSource.mute);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void ASaveThatDoesNotParseLeavesTheDefaults()
    {
        Fixture.Boot();
        // This writes broken text under the save file's name for the current saveVersion, which
        // the next boot then reads.
        File.WriteAllText(Application.persistentDataPath + "/escapeMachineCity" + SaveLoad.saveVersion + ".dat", "{not json");
        Fixture.Boot(keepData: true);
        Assert.False(Model.haveLevelPack1 || Model.haveRemoveAds || Model.haveAllIn || Sounds.muteMusic);
        Assert.Equal(0, Model.lastCompleteLevel);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void APurchaseSetsItsFlagAndAllInGoesWithTheFourSingles()
    {
        Fixture.Boot();
        Model.PurchaseComplete("unknown");
        Model.PurchaseComplete(Payments.SHOP_ITEM_3);
        Assert.True(Model.haveLevelPack3);
        Assert.False(Model.haveLevelPack1 || Model.haveLevelPack2 || Model.haveRemoveAds || Model.haveAllIn);
        Model.PurchaseComplete(Payments.SHOP_ITEM_1);
        Model.PurchaseComplete(Payments.SHOP_ITEM_2);
        Model.PurchaseComplete(Payments.SHOP_ITEM_4);
        Assert.True(Model.haveAllIn);

        // A boot without keepData resets the flags, so the assertion below shows that item 5 alone
        // sets all four.
        Fixture.Boot();
        Model.PurchaseComplete(Payments.SHOP_ITEM_5);
        Assert.True(Model.haveLevelPack1 && Model.haveLevelPack2 && Model.haveLevelPack3 && Model.haveRemoveAds);
    }
}
