/*
 * Holds a game stat as flat current and max values plus enchantment and buff offsets, and exposes
 * derived totals built on them. Current and Max add both offsets to the flat values, but drop to
 * zero whenever the enchantment is negative. The Modify methods change the flat values and clamp
 * current to the flat max, while the enchantment and buff setters only shift the totals. Serialize
 * and Deserialize round-trip all five fields as one space-separated line.
 */
using UnityEngine;

namespace Elvavel {
    [System.Serializable]
    public class Attribute {
        [SerializeField] private float _current;
        [SerializeField] private float _max;
        [SerializeField] private float _percentage;
        [SerializeField] private float _enchantment;   // ring of strenght +5
        [SerializeField] private float _buff;  // 50% fire proof

        // constructors
        public Attribute() { }

        /// <summary>
        /// Example: flat current 10, enchantment 5 and buff 2 give 17; with enchantment -1 the
        /// result is 0 whatever the other fields hold.
        /// </summary>
        public float Current {
            get {
                float result = 0;
                if(_enchantment < 0) { 
                    result = 0; 
                }
                else { 
                    result = _current + _enchantment + _buff;
                }
                return result;
            }
        }

        public float FlatCurrent {
            get {
                return _current;
            }
        }

        public float Max {
            get {
                float result = 0;
                if(this._enchantment < 0) {
                    result = 0;
                }
                else {
                    result = _max + _enchantment + _buff;
                }
                return result;
            }
        }

        public float FlatMax {
            get {
                return _max;
            }
        }

        public float Enchantment {
            get {
                return _enchantment;
            }
        }

        public float Buff {
            get {
                return _buff;
            }
        }

        /// <summary>
        /// Divides the derived totals, so flat current 10, max 20, enchantment 5 and buff 2 give
        /// 17/27; when Max is 0 the float division yields NaN or infinity rather than throwing.
        /// </summary>
        public float Ratio {
            get {
                return this.Current / this.Max;
            }
        }

        public void Set(float current, float max) {
            _current = current;
            _max = max;
        }

        public void Set(Attribute a) {
            this._current = a._current;
            this._max = a._max;
            this._percentage = a._percentage;
            this._enchantment = a._enchantment;
            this._buff = a._buff;
        }

        /// <summary>
        /// Clamps only against the flat max, not the derived Max, and never from below; a current
        /// of 18 with max 20 becomes 20 after Modify(5), while negative values can push it under 0.
        /// </summary>
        public void Modify(float value) {
            _current += value;
            if (_current > _max) {
                _current = _max;
            }
        }

        /// <summary>
        /// The max is updated before the clamp, so the new max bounds the new current.
        /// </summary>
        public void Modify(float currentValue, float maxValue) {
            this._current += currentValue;
            _max += maxValue;
            if (_current > _max) {
                _current = _max;
            }
        }

        public void SetEnchantment(float modif) {
            _enchantment = modif;
        }

        public void ModifyEnchantment(float value) {
            _enchantment += value;
        }

        public void SetBuff(float modif) {
            _buff = modif;
        }

        public void ModifyBuff(float value) {
            _buff += value;
        }

        public void ModifyMax(float value) {
            _max += value;
        }

        public void ModifyPercentage(float value) {
            _percentage += value;
        }

        public bool ReachedMin() {
            return Current <= 0;
        }

        public bool ReachedMax() {
            return Current >= Max;
        }

        /// <summary>
        /// Sums each field pairwise into a new instance without clamping, so the result's current
        /// may exceed its max.
        /// </summary>
        public static Attribute operator +(Attribute a, Attribute b) {
            return new Attribute { _current = a._current + b._current, _max = a._max + b._max,
                _percentage = a._percentage + b._percentage, _enchantment = a._enchantment + b._enchantment, _buff = a._buff + b._buff };
        }

        public string Serialize(Framework.LoadStyle loadStyle) {
            string stream = string.Empty;
            stream += _current + " ";
            stream += _max + " ";
            stream += _percentage + " ";
            stream += _enchantment + " ";
            stream += _buff + " ";
            return stream;
        }

        /// <summary>
        /// Reads the fields in the same order Serialize writes them; the trailing space Serialize
        /// appends yields an extra empty part that is ignored.
        /// </summary>
        public void Deserialize(Framework.LoadStyle loadStyle, string fileLine) {
            string[] parts = fileLine.Split(' ');
            _current = float.Parse(parts[0]);
            _max = float.Parse(parts[1]);
            _percentage = float.Parse(parts[2]);
            _enchantment = float.Parse(parts[3]);
            _buff = float.Parse(parts[4]);
        }
    }
}
