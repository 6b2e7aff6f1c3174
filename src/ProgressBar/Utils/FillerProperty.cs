/*
 * Holds a minimum and maximum width pair, set once by the constructor.
 */
using UnityEngine;

namespace ProgressBar.Utils
{
    public class FillerProperty
    {
        public float MaxWidth, MinWidth;

        public FillerProperty(float Min, float Max)
        {
            MaxWidth = Max;
            MinWidth = Min;
        }
    }

}
