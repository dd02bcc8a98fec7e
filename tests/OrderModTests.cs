/*
 * Tests write a config with ChancesOfOrder = 2 and load the mod once. Play then builds a fresh run
 * and one player holding 3 Syringe, 1 Feather, 2 Behemoth and 1 Knurl, and fires the teleporter.
 * The checks read the counts back by item and by tier.
 */
using System.IO;
using RoR2;
using Xunit;

public class OrderModTests
{
    // As the loader does, once; ChancesOfOrder = 2 makes Order strike on every fourth stage.
    static OrderModTests()
    {
        Directory.CreateDirectory("BepInEx/config");
        // The file is written before Awake, so Wrap finds the key and returns 2 instead of adding
        // the default.
        File.WriteAllText("BepInEx/config/com.modmaker.OrderMod.cfg", "[OrderMod]\nChancesOfOrder = 2\n");
        new OrderMod.OrderMod().Awake();
    }

    private static Inventory Play(int stageClearCount, bool alive)
    {
        new Run { stageClearCount = stageClearCount }.availableTier1DropList.RemoveAt(0); // leaves Hoof
        // Clearing the static list drops players from earlier calls, so each call has a single
        // player.
        PlayerCharacterMasterController.instances.Clear();
        var player = new PlayerCharacterMasterController();
        player.master.alive = alive;
        Inventory inventory = player.master.GetBody().inventory;
        inventory.GiveItem(ItemIndex.Syringe, 3);
        inventory.GiveItem(ItemIndex.Feather, 1);
        inventory.GiveItem(ItemIndex.Behemoth, 2);
        inventory.GiveItem(ItemIndex.Knurl, 1);
        var teleporter = new TeleporterInteraction();
        teleporter.OnChargingFinished();
        Assert.True(teleporter.isCharged);
        return inventory;
    }

    [Fact]
    public void ReadsTheChanceFromTheConfigFile() => Assert.Equal(2, OrderMod.OrderMod.ChanceOfOrder);

    [Fact]
    public void OrderSwapsTheItemsOfEachTierOnTheFourthStage()
    {
        Inventory inventory = Play(3, true);
        Assert.Equal(0, inventory.GetItemCount(ItemIndex.Syringe));
        // Hoof is the only Tier1 item left in the drop list, so 3 Syringe become 3 Hoof; Knurl is
        // a Boss item and stays.
        Assert.Equal(3, inventory.GetItemCount(ItemIndex.Hoof));
        Assert.Equal(1, inventory.GetTotalItemCountOfTier(ItemTier.Tier2));
        Assert.Equal(2, inventory.GetTotalItemCountOfTier(ItemTier.Tier3));
        Assert.Equal(1, inventory.GetItemCount(ItemIndex.Knurl));
    }

    [Fact]
    public void NothingChangesOffTheFourthStageOrForADeadPlayer()
    {
        Assert.Equal(3, Play(2, true).GetItemCount(ItemIndex.Syringe));
        Assert.Equal(3, Play(3, false).GetItemCount(ItemIndex.Syringe));
    }
}
