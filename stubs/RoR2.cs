// Stand-in for the game Risk of Rain 2: a small item catalogue, inventories, players, a run and the teleporter.
using System;
using System.Collections.Generic;
using System.Linq;

namespace RoR2
{
    public enum ItemTier { Tier1, Tier2, Tier3, Lunar, Boss, NoTier }

    public enum ItemIndex { Syringe, Hoof, Feather, Missile, Behemoth, Clover, Knurl }

    public static class ItemCatalog
    {
        private static readonly ItemTier[] tiers = { ItemTier.Tier1, ItemTier.Tier1, ItemTier.Tier2, ItemTier.Tier2, ItemTier.Tier3, ItemTier.Tier3, ItemTier.Boss };

        public static List<ItemIndex> tier1ItemList => ItemsOf(ItemTier.Tier1);
        public static List<ItemIndex> tier2ItemList => ItemsOf(ItemTier.Tier2);
        public static List<ItemIndex> tier3ItemList => ItemsOf(ItemTier.Tier3);

        internal static List<ItemIndex> ItemsOf(ItemTier tier) => Enum.GetValues(typeof(ItemIndex)).Cast<ItemIndex>().Where(item => tiers[(int)item] == tier).ToList();
    }

    public struct PickupIndex
    {
        public ItemIndex itemIndex;
    }

    public class Inventory
    {
        private readonly int[] counts = new int[Enum.GetValues(typeof(ItemIndex)).Length];

        public int GetItemCount(ItemIndex item) => counts[(int)item];
        public void GiveItem(ItemIndex item, int count) => counts[(int)item] += count;
        public void RemoveItem(ItemIndex item, int count) => counts[(int)item] -= count;
        public int GetTotalItemCountOfTier(ItemTier tier) => ItemCatalog.ItemsOf(tier).Sum(GetItemCount);
    }

    public class CharacterBody
    {
        public Inventory inventory = new Inventory();
    }

    public class CharacterMaster
    {
        private readonly CharacterBody body = new CharacterBody();
        public bool alive = true;

        public CharacterBody GetBody() => body;
    }

    public class PlayerCharacterMasterController
    {
        public static readonly List<PlayerCharacterMasterController> instances = new List<PlayerCharacterMasterController>();
        public CharacterMaster master = new CharacterMaster();

        public PlayerCharacterMasterController() => instances.Add(this);
    }

    public static class Chat
    {
        /// <summary>
        /// In this stub messages go to the console, unlike the game, which shows them in its chat
        /// window.
        /// </summary>
        public static void AddMessage(string message) => Console.WriteLine(message);
    }

    public class Rng : Random
    {
        public int RangeInt(int min, int max) => Next(min, max);
    }

    public class Run
    {
        public static Run instance;
        public int stageClearCount;
        public Rng treasureRng = new Rng();
        public List<PickupIndex> availableTier1DropList = DropList(ItemTier.Tier1);
        public List<PickupIndex> availableTier2DropList = DropList(ItemTier.Tier2);
        public List<PickupIndex> availableTier3DropList = DropList(ItemTier.Tier3);

        public Run() => instance = this;

        private static List<PickupIndex> DropList(ItemTier tier) => ItemCatalog.ItemsOf(tier).Select(item => new PickupIndex { itemIndex = item }).ToList();
    }

    public class TeleporterInteraction
    {
        public bool isCharged { get; private set; }

        // What the game calls when the charge reaches 100%: the hook added, with the teleporter's own ending as orig.
        public void OnChargingFinished() => On.RoR2.TeleporterInteraction.Call(self => self.isCharged = true, this);
    }
}
