/*
 * Wraps a current value and a maximum and reads them back raw, truncated, as a fraction or as a
 * percent.
 */
using UnityEngine;

namespace ProgressBar.Utils
{
    public class ProgressValue
    {
        private float m_Value;
        private float m_MaxValue;

        public ProgressValue(float value, float MaxValue)
        {
            this.m_Value = value;
            this.m_MaxValue = MaxValue;
        }

        public void Set(float newValue)
        {
            this.m_Value = newValue;
        }

        public float AsFloat
        {
            get { return m_Value; }
        }

        public int AsInt
        {
            get { return (int)m_Value; }
        }

        /// <summary>
        /// Divides by the maximum given to the constructor: 30 of 120 gives 0.25, and PercentAsInt
        /// gives 25, truncated but returned as a float.
        /// </summary>
        public float Normalized
        {
            get { return m_Value / m_MaxValue; }
        }

        public float PercentAsFloat
        {
            get { return Normalized * 100; }
        }

        public float PercentAsInt
        {
            get { return (int)PercentAsFloat; }
        }
    }

}
