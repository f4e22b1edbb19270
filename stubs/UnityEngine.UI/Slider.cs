// Stand-in for Unity's UnityEngine.UI.Slider: a value kept between 0 and 1 (the default range); a change of
// value calls onValueChanged with the new value.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        float m_Value;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float value
        {
            get => m_Value;
            set
            {
                float newValue = Mathf.Clamp01(value);
                if (m_Value == newValue) return;
                m_Value = newValue;
                onValueChanged.Invoke(newValue);
            }
        }
    }
}
