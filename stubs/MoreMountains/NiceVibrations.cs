// Stand-in for MoreMountains' NiceVibrations: no device vibrates; each haptic request is logged and
// kept.
using System.Collections.Generic;
using UnityEngine;

namespace MoreMountains.NiceVibrations
{
    public enum HapticTypes { MediumImpact }

    public static class MMVibrationManager
    {
        public static List<HapticTypes> Requested { get; } = new List<HapticTypes>();

        public static void Haptic(HapticTypes type)
        {
            Requested.Add(type);
            Debug.Log("Haptic requested: " + type);
        }
    }
}
