// Stand-in for MMHOOK, the hook assembly of BepInEx setups: the one On.RoR2 hook that OrderMod adds.
namespace On.RoR2
{
    public static class TeleporterInteraction
    {
        public delegate void orig_OnChargingFinished(global::RoR2.TeleporterInteraction self);
        public delegate void hook_OnChargingFinished(orig_OnChargingFinished orig, global::RoR2.TeleporterInteraction self);

        public static event hook_OnChargingFinished OnChargingFinished;

        internal static void Call(orig_OnChargingFinished orig, global::RoR2.TeleporterInteraction self)
        {
            if (OnChargingFinished == null)
                orig(self);
            else
                OnChargingFinished(orig, self);
        }
    }
}
