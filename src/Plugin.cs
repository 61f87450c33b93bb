/*
 * Replaces the game's English string tables with text files from an asset bundle embedded in the
 * assembly. Awake loads the bundle into the shared static field, then applies the Harmony patches
 * either at once or, when the config option is on, from a coroutine started through the callback
 * given to ETGModMainBehaviour.WaitForGameManagerAwake. The prefix on BraveResources.Load catches
 * six string-table paths and returns bundle assets in their place, so the bundle must be loaded
 * before any patched load runs.
 */
using System;
using System.Collections;
using System.Reflection;
using BepInEx;
using BepInEx.Configuration;
using Dungeonator;
using Gungeon;
using HarmonyLib;
using UnityEngine;

using Object = UnityEngine.Object;

namespace PoorlyTranslatedGungoDeluxe
{
    [BepInPlugin(GUID, NAME, VERSION)]
    [HarmonyPatch]
    public class Plugin : BaseUnityPlugin
    {
        public const string GUID = "norrivia.etg.poorlytranslatedgungodeluxe";
        public const string NAME = "Poorly Translated Gungeon Deluxe";
        public const string VERSION = "1.0.1";
        
        public static AssetBundle bundle;

        public void Awake()
        {
            // The bound value defaults to true, so the delayed path is taken unless the config
            // file sets it to false.
            var cfg = Config.Bind("Delay", "PostInitDelay", true, "When enabled, Poorly Translated Gungeon will wait until all other mods are loaded to apply the language changes.");
            
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("PoorlyTranslatedGungoDeluxe.PoorlyTranslatedGungeonDeluxe.AssetBundles.poorlytranslatedgungodeluxe"))
            {
                bundle = AssetBundle.LoadFromStream(stream);
            }
            if (cfg.Value) ETGModMainBehaviour.WaitForGameManagerAwake((GameManager x) => StartCoroutine(PostStartDelay()));
            else new Harmony(GUID).PatchAll();
        }

        public IEnumerator PostStartDelay()
        {
            // Yielding null postpones patching by one frame after the coroutine starts.
            yield return null;

            new Harmony(GUID).PatchAll();
            // Only English is refreshed, since every replaced path is an English table.
            if (StringTableManager.CurrentLanguage == StringTableManager.GungeonSupportedLanguages.ENGLISH)
            {
                // hack to reload the strings
                StringTableManager.SetNewLanguage(StringTableManager.CurrentLanguage, true);
            }
            yield break;
        }

        [HarmonyPatch(typeof(BraveResources), nameof(BraveResources.Load), new Type[] { typeof(string), typeof(Type), typeof(string) })]
        [HarmonyPrefix]
        public static bool ReplaceFile(ref Object __result, string path)
        {
            if (path == "strings/english_items/ui")
            {
                __result = bundle.LoadAsset("assets/ui_weird.txt");
                // Returning false makes Harmony skip the original Load and hand back __result; the
                // same holds for each branch below.
                return false;
            }
            else if (path == "strings/english_items/enemies")
            {
                __result = bundle.LoadAsset("assets/enemies_weird.txt");
                return false;
            }
            else if (path == "strings/english")
            {
                __result = bundle.LoadAsset("assets/english_weird.txt");
                return false;
            }
            else if (path == "strings/english_items/intro")
            {
                __result = bundle.LoadAsset("assets/intro_weird.txt");
                return false;
            }
            else if (path == "strings/english_items/items")
            {
                __result = bundle.LoadAsset("assets/items_weird.txt");
                return false;
            }
            else if (path == "strings/english_items/synergies")
            {
                __result = bundle.LoadAsset("assets/synergies_weird.txt");
                return false;
            }

            // Any other path, including null, falls through and the original Load runs unchanged.
            return true;
        }
    }
}
