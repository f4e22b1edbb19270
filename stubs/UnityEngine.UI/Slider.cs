// Stand-in for Unity's UnityEngine.UI.Slider: a value kept between minValue and maxValue (rounded when
// wholeNumbers); a change of value calls onValueChanged with the new value.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        float m_MinValue = 0f;
        float m_MaxValue = 1f;
        bool m_WholeNumbers;
        float m_Value;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float minValue { get => m_MinValue; set { m_MinValue = value; Set(m_Value, true); } }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value, true); } }
        public bool wholeNumbers { get => m_WholeNumbers; set { m_WholeNumbers = value; Set(m_Value, true); } }

        public float value
        {
            get => wholeNumbers ? Mathf.Round(m_Value) : m_Value;
            set => Set(value, true);
        }

        public float normalizedValue
        {
            get => Mathf.Approximately(minValue, maxValue) ? 0f : (value - minValue) / (maxValue - minValue);
            set => this.value = minValue + (maxValue - minValue) * Mathf.Clamp01(value);
        }

        public void SetValueWithoutNotify(float input) { Set(input, false); }

        void Set(float input, bool sendCallback)
        {
            float newValue = Mathf.Clamp(input, minValue, maxValue);
            if (wholeNumbers) newValue = Mathf.Round(newValue);
            if (m_Value == newValue) return;
            m_Value = newValue;
            if (sendCallback) onValueChanged.Invoke(newValue);
        }
    }
}
