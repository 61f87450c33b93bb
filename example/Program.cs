// The host's part: the loader's and the game's.
using Dungeonator;
using PoorlyTranslatedGungoDeluxe;
using UnityEngine;
using static StringTableManager;

new Plugin().Awake();
// Enum.Parse throws on a name that isn't a language; with no argument, ENGLISH is used.
SetNewLanguage(Enum.Parse<GungeonSupportedLanguages>(args.FirstOrDefault() ?? "ENGLISH"));
new GameManager().Awake();
// Advances each coroutine that the Awake calls started by one step.
MonoBehaviour.RunFrame();
// Entries that aren't a TextAsset print "(the game's own)" instead of text.
foreach (var (path, table) in Tables)
    Console.WriteLine($"{path}:\n{(table as TextAsset)?.text ?? "(the game's own)\n"}");
