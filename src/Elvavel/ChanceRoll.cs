using System.Collections.Generic;
using UnityEngine;

namespace Elvavel
{
    /// <summary>
    /// Picks an index at random, each one as likely as its weight against the sum of all
    /// weights. Weights are added in list order, so the index that Roll returns is the position
    /// of the matching entry in the caller's own list. For example, weights 100 and 100 give
    /// 50/50; weights 30 and 10 give three to one.
    /// </summary>
    public class ChanceRoll
    {
        private List<float> weights = new List<float>();
        private float totalWeight;

        /// <summary>
        /// verbose would write every roll to the log; every caller leaves it off.
        /// </summary>
        public ChanceRoll(bool verbose = false)
        {
        }

        /// <summary>
        /// Adds the next entry. Negative weights count as 0: such an entry is never picked.
        /// </summary>
        public void Add(float weight)
        {
            weight = Mathf.Max(0f, weight);
            weights.Add(weight);
            totalWeight += weight;
        }

        /// <summary>
        /// Returns the index of the picked entry, or -1 when there is nothing to pick from (no
        /// entry, or all weights 0).
        /// </summary>
        public int Roll()
        {
            if (totalWeight <= 0f)
            {
                return -1;
            }

            // The float Range may return its maximum, which then falls to the last entry that
            // can be picked.
            float dice = Random.Range(0f, totalWeight);
            int picked = -1;
            float cumulative = 0f;
            for (int i = 0; i < weights.Count; i++)
            {
                if (weights[i] <= 0f)
                {
                    continue;
                }

                picked = i;
                cumulative += weights[i];
                if (dice < cumulative)
                {
                    break;
                }
            }

            return picked;
        }
    }
}
