/*
 * The game's configuration: half the screen's width in world units, and the level data shipped in
 * Resources/LevelDatas.json (each level's values by level number).
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Evvezo.Core
{
    public static class GameConfigs
    {
        public static float HALF_SCREEN_WIDTH => Camera.main.orthographicSize * Screen.width / Screen.height;
    }

    public class GameConfig
    {
        private static GameConfig _instance;
        public static GameConfig Instance => _instance ?? (_instance = new GameConfig());
        public LevelDatas LevelDatas { get; } = new LevelDatas(Resources.Load<TextAsset>("LevelDatas").text);
    }

    public class LevelDatas
    {
        private readonly JsonElement _levels;

        public LevelDatas(string json)
        {
            _levels = JsonDocument.Parse(json).RootElement;
        }

        public Dictionary<string, JsonData> GetJsonData(string level)
        {
            return _levels.GetProperty(level).EnumerateObject().ToDictionary(p => p.Name, p => new JsonData { str = p.Value.ToString() });
        }
    }

    public class JsonData
    {
        public string str;
    }
}
