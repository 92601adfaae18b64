/*
 * Screen-dependent layout: how much taller than 16:9 the screen is, and a piece's y between its
 * values for a standard (16:9) and a tall (19.5:9) screen.
 */
using UnityEngine;

namespace Com.IxneLix.AudioBankTemplate
{
    public static class Config
    {
        private const float StandardRatio = 16f / 9f, TallRatio = 19.5f / 9f;

        public static float heightScreenRatio => (float)Screen.height / Screen.width / StandardRatio;

        public static float SetupYScreen(float standardY, float tallY)
        {
            float ratio = (float)Screen.height / Screen.width;
            return standardY + (tallY - standardY) * Mathf.Clamp((ratio - StandardRatio) / (TallRatio - StandardRatio), 0f, 1f);
        }
    }
}
