// Stand-in for the game and its mod API.
using System.Runtime.CompilerServices;
using Dungeonator;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Dungeonator
{
    public class GameManager : MonoBehaviour
    {
        internal static Action<GameManager> waiting;

        public void Awake() => Interlocked.Exchange(ref waiting, null)?.Invoke(this);
    }
}

namespace Gungeon
{
    public static class ETGModMainBehaviour
    {
        public static void WaitForGameManagerAwake(Action<GameManager> action) => GameManager.waiting += action;
    }
}

public static class BraveResources
{
    /// <summary>
    /// Load always returns null in this stub, unlike the game, which loads the named resource.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Object Load(string path, Type type, string extension) => null;
}

public static class StringTableManager
{
    public enum GungeonSupportedLanguages { ENGLISH, GERMAN }

    public static GungeonSupportedLanguages CurrentLanguage;

    public static Dictionary<string, Object> Tables = new();

    public static void SetNewLanguage(GungeonSupportedLanguages language, bool force = false)
    {
        if (language == CurrentLanguage && !force && Tables.Count > 0) return;
        CurrentLanguage = language;
        Tables = new[] { "", "_items/ui", "_items/enemies", "_items/intro", "_items/items", "_items/synergies" }
            .Select(table => $"strings/{language.ToString().ToLower()}{table}")
            .ToDictionary(path => path, path => BraveResources.Load(path, typeof(TextAsset), ".txt"));
    }
}
