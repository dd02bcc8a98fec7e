/*
 * Hooks the teleporter's charge-finish event so that, on every fourth stage and by a configurable
 * chance, each living player's Tier1, Tier2 and Tier3 items are swapped for random ones from the
 * run's drop lists. Awake binds the config value and installs the hook. The hook calls
 * getAmountOfItemsInTier, removeAllItemsInTier and addItemsbyDroplist in that order for each tier,
 * so a player keeps the same item count per tier. All randomness for new items comes from the
 * run's treasureRng.
 */
using BepInEx;
using RoR2;
using System;
using UnityEngine;
using Random = System.Random;
using System.Security.Permissions;
using BepInEx.Configuration;
using System.Collections.Generic;

namespace OrderMod
{
    [BepInDependency("com.bepis.r2api")]
    [BepInPlugin("com.modmaker.OrderMod", "OrderMod", "1.0.0")]
    public class OrderMod : BaseUnityPlugin
    {
        public void Awake()
        {
            // The default of 6 gives a 2/6 chance, since the hook triggers only on a roll of 1 or
            // 2.
            ChanceOrder = Config.Wrap("OrderMod", "ChancesOfOrder", "Set the highest RNG range for the order chance. (Math is 2/x)", 6);


            On.RoR2.TeleporterInteraction.OnChargingFinished += (orig, self) =>
            {
                Random rng = new Random();
                // Next's upper bound is exclusive, so r runs from 1 to ChanceOfOrder inclusive;
                // with 6 that is six values, two of which pass the r < 3 test.
                int r = rng.Next(1, ChanceOfOrder + 1);
                int StageCycle = 4;
                int StageCount = Run.instance.stageClearCount;
                // With stageClearCount at 3, (3 + 1) % 4 is 0, so the check can pass on stages 4,
                // 8, 12 and so on.
                if ((StageCount + 1) % StageCycle == 0 && r < 3)
                {
                    // The original charge-finish logic runs in both branches, and here it runs
                    // before any inventory change.
                    orig(self);
                    // Posts the configured chance value to chat before the announcement.
                    Chat.AddMessage(String.Format("{0}", ChanceOfOrder));
                    Chat.AddMessage("Your fate is sealed! Good Luck!");

                    foreach (PlayerCharacterMasterController inst in PlayerCharacterMasterController.instances)
                    {
                        if (inst.master.alive)
                        {
                            // Reads the inventory through the master's current body.
                            Inventory inventory = inst.master.GetBody().inventory;
                            Array itemValues = Enum.GetValues(typeof(ItemTier));
                            for (int i = 0; i < itemValues.Length; i++)
                            {
                                ItemTier tier = (ItemTier)itemValues.GetValue(i);
                                // Boss and NoTier are skipped here; any other tier besides Tier1
                                // to Tier3 reaches the default cases of both helpers and is left
                                // unchanged.
                                if (tier != ItemTier.Boss && tier != ItemTier.NoTier)
                                {
                                    // The count must be read before the removal, or every tier
                                    // would be refilled with zero items.
                                    int items = getAmountOfItemsInTier(tier, inventory);
                                    removeAllItemsInTier(tier, inventory);
                                    addItemsbyDroplist(items, inventory, tier);
                                }
                            }
                        }
                    }
                }
                else
                {
                    orig(self);
                }
            };
        }

        private int getAmountOfItemsInTier(ItemTier tier, Inventory backpack)
        {
            return backpack.GetTotalItemCountOfTier(tier);
        }

        /// <summary>
        /// Gives amount items one at a time, starting from one random pick and keeping it until a
        /// reroll, so new items come in runs of duplicates; an amount of 0 gives nothing.
        /// </summary>
        private void addItemsbyDroplist(int amount, Inventory backpack, ItemTier itemTier)
        {
            List<PickupIndex> Dropper;
            switch (itemTier)
            {
                case ItemTier.Tier1:
                    Dropper = Run.instance.availableTier1DropList;
                    break;
                case ItemTier.Tier2:
                    Dropper = Run.instance.availableTier2DropList;
                    break;
                case ItemTier.Tier3:
                    Dropper = Run.instance.availableTier3DropList;
                    break;
                default:
                    return;
            }
            ItemIndex item = Dropper[Run.instance.treasureRng.RangeInt(0, Dropper.Count)].itemIndex;
            for (int i = 0; i < amount; i++)
            {
                // RangeInt(0, 20) yields 0 to 19, so only 16 to 19 pass, a 4 in 20 (20%) chance to
                // switch items before each give.
                if (Run.instance.treasureRng.RangeInt(0, 20) > 15)
                {
                    item = Dropper[Run.instance.treasureRng.RangeInt(0, Dropper.Count)].itemIndex;
                }
                backpack.GiveItem(item, 1);
            }
        }

        /// <summary>
        /// Walks the catalog's list for the tier and removes each held stack whole, logging its
        /// count and item index.
        /// </summary>
        private void removeAllItemsInTier(ItemTier tier, Inventory backpack)
        {
            switch (tier)
            {
                case ItemTier.Tier1:
                    List<ItemIndex> tier1ItemList = ItemCatalog.tier1ItemList;
                    for (int i = 0; i < tier1ItemList.Count; i++)
                    {
                        int itemCount = backpack.GetItemCount(tier1ItemList[i]);
                        if (itemCount > 0)
                        {
                            backpack.RemoveItem(tier1ItemList[i], itemCount);
                            Debug.Log(itemCount + " -- " + tier1ItemList[i]);
                        }
                    }
                    break;
                case ItemTier.Tier2:
                    List<ItemIndex> tier2ItemList = ItemCatalog.tier2ItemList;
                    for (int i = 0; i < tier2ItemList.Count; i++)
                    {
                        int itemCount = backpack.GetItemCount(tier2ItemList[i]);
                        if (itemCount > 0)
                        {
                            backpack.RemoveItem(tier2ItemList[i], itemCount);
                            Debug.Log(itemCount + " -- " + tier2ItemList[i]);
                        }
                    }
                    break;
                case ItemTier.Tier3:
                    List<ItemIndex> tier3ItemList = ItemCatalog.tier3ItemList;
                    for (int i = 0; i < tier3ItemList.Count; i++)
                    {
                        int itemCount = backpack.GetItemCount(tier3ItemList[i]);
                        if (itemCount > 0)
                        {
                            backpack.RemoveItem(tier3ItemList[i], itemCount);
                            Debug.Log(itemCount + " -- " + tier3ItemList[i]);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        private static ConfigWrapper<int> ChanceOrder { get; set; }
        /// <summary>
        /// Exposes the bound config value; writing it changes the stored config entry.
        /// </summary>
        public static int ChanceOfOrder
        {
            get { return ChanceOrder.Value; }
            protected set { ChanceOrder.Value = value; }
        }

    }
}
