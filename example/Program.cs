// Does the host's part: loads OrderMod as BepInEx does, then plays four stages with one player as the game does.
using System;
using RoR2;

new OrderMod.OrderMod().Awake();
var run = new Run();
Inventory inventory = new PlayerCharacterMasterController().master.GetBody().inventory;
foreach (string arg in args)
{
    // Each argument is Name=count, as Syringe=3. A name outside ItemIndex or a missing '=' throws.
    string[] pair = arg.Split('=');
    inventory.GiveItem(Enum.Parse<ItemIndex>(pair[0]), int.Parse(pair[1]));
}
for (int stage = 1; stage <= 4; stage++)
{
    // This is the count of stages cleared before this one, so stage 4 runs with 3.
    run.stageClearCount = stage - 1;
    new TeleporterInteraction().OnChargingFinished();
    Console.Write("Items after stage " + stage + ":");
    foreach (ItemIndex item in Enum.GetValues<ItemIndex>())
        if (inventory.GetItemCount(item) > 0)
            Console.Write(" " + item + "=" + inventory.GetItemCount(item));
    Console.WriteLine();
}
