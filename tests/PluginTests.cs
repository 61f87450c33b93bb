/*
 * Drives the Plugin through its Awake path and checks that its Harmony patches make the English
 * string tables load text from Plugin.bundle. Wake writes a config that turns PostInitDelay off
 * when no delay is wanted. Dispose removes every patch under the plugin's GUID and deletes that
 * config, so each test starts with default settings.
 */
using Dungeonator;
using HarmonyLib;
using PoorlyTranslatedGungoDeluxe;
using UnityEngine;
using Xunit;
using static StringTableManager;

// Patches are process-wide: the tests run in turn, each from an unpatched game.
public class PluginTests : IDisposable
{
    static string Asset(string table) => ((TextAsset)Plugin.bundle.LoadAsset($"assets/{table}_weird.txt")).text;

    static void Wake(bool delay)
    {
        if (!delay) File.WriteAllText(Plugin.GUID + ".cfg", "PostInitDelay = false");
        new Plugin().Awake();
    }

    public void Dispose()
    {
        new Harmony(Plugin.GUID).UnpatchAll(Plugin.GUID);
        File.Delete(Plugin.GUID + ".cfg");
    }

    [Fact]
    public void WakeLoadsTheBundle()
    {
        Plugin.bundle = null;
        Wake(false);
        Assert.StartsWith("#", Asset("english"));
    }

    [Fact]
    public void DelayedApplyWaitsForTheGameManagerAndAFrame()
    {
        Wake(true);
        SetNewLanguage(GungeonSupportedLanguages.ENGLISH, true);
        new GameManager().Awake();
        // Waking the GameManager alone must not patch anything, because the plugin also waits for
        // the following frame.
        Assert.False(Harmony.HasAnyPatches(Plugin.GUID));
        MonoBehaviour.RunFrame();
        Assert.Equal(Asset("english"), ((TextAsset)Tables["strings/english"]).text);
    }

    [Fact]
    public void ImmediateApplyPatchesInsideAwake()
    {
        Wake(false);
        Assert.True(Harmony.HasAnyPatches(Plugin.GUID));
    }

    [Fact]
    public void ReplacementGivesTheSixEnglishPathsTheirAssets()
    {
        Wake(false);
        SetNewLanguage(GungeonSupportedLanguages.GERMAN);
        // German paths are left unreplaced and unrelated paths still load null, so only the
        // English paths are patched.
        Assert.All(Tables.Values, Assert.Null);
        Assert.Null(BraveResources.Load("sprites/gun", null, null));
        SetNewLanguage(GungeonSupportedLanguages.ENGLISH);
        foreach (var (path, table) in Tables)
            Assert.Equal(Asset(path.Split('/').Last()), ((TextAsset)table).text);
    }
}
