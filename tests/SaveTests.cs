using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests
{
    // A fresh start: no objects, no loaded save, no flags, and a new empty data folder.
    static void Fresh(bool newFolder = true)
    {
        Player.Reset();
        if (newFolder)
            Player.dataPath = Directory.CreateTempSubdirectory().FullName;
        SaveLoad.data = null;
        Payments.instance = null;
        Model.haveLevelPack1 = Model.haveLevelPack2 = Model.haveLevelPack3 = Model.haveRemoveAds = Model.haveAllIn = false;
        Model.lastCompleteLevel = 0;
        Sounds.muteMusic = Sounds.muteSfx = false;
    }

    static void Boot()
    {
        BootScene.Build();
        Player.Frame();
        Assert.NotNull(Payments.instance);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void ProgressAndFlagsSurviveASaveAndANewStart()
    {
        Fresh();
        Model.haveLevelPack2 = true;
        Model.lastCompleteLevel = 7;
        Sounds.muteMusic = true;
        SaveLoad.Save();
        Fresh(false);
        Boot();
        Assert.True(Model.haveLevelPack2 && Sounds.muteMusic);
        Assert.False(Model.haveLevelPack1 || Model.haveAllIn || Sounds.muteSfx);
        Assert.Equal(7, Model.lastCompleteLevel);
    }

    [Fact]
    public void ASaveThatDoesNotParseLeavesTheDefaults()
    {
        Fresh();
        File.WriteAllText(Application.persistentDataPath + "/escapeMachineCity" + SaveLoad.saveVersion + ".dat", "{not json");
        Boot();
        Assert.False(Model.haveLevelPack1 || Model.haveRemoveAds || Model.haveAllIn || Sounds.muteMusic);
        Assert.Equal(0, Model.lastCompleteLevel);
    }

    [Fact]
    public void APurchaseSetsItsFlagAndAllInGoesWithTheFourSingles()
    {
        Fresh();
        Model.PurchaseComplete("unknown");
        Model.PurchaseComplete(Payments.SHOP_ITEM_3);
        Assert.True(Model.haveLevelPack3);
        Assert.False(Model.haveLevelPack1 || Model.haveLevelPack2 || Model.haveRemoveAds || Model.haveAllIn);
        Model.PurchaseComplete(Payments.SHOP_ITEM_1);
        Model.PurchaseComplete(Payments.SHOP_ITEM_2);
        Model.PurchaseComplete(Payments.SHOP_ITEM_4);
        Assert.True(Model.haveAllIn);

        Fresh();
        Model.PurchaseComplete(Payments.SHOP_ITEM_5);
        Assert.True(Model.haveLevelPack1 && Model.haveLevelPack2 && Model.haveLevelPack3 && Model.haveRemoveAds);
    }
}
