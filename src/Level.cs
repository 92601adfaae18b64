/*
 * Serializable level record of ID, prefab and background, plus event kinds.
 */
using UnityEngine;

[System.Serializable]

public class Level
{
    public string ID;
    public GameObject Prf;
    public Sprite BG;
}

public enum EventID
{
    None = 0,
    Suggest, TimeOut
}
