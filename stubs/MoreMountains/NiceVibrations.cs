// Stand-in for MoreMountains' NiceVibrations: only what lets its using compile (its calls are
// under UNITY_IOS).
namespace MoreMountains.NiceVibrations
{
    public enum HapticTypes { MediumImpact }
}
