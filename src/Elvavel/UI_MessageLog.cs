using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace Elvavel
{
    /// <summary>
    /// The game's message log: keeps what happened, newest last, and shows the latest entries on
    /// its text, one a line. Entries are rich text (colour tags and sprite tags) and are kept as
    /// written.
    /// </summary>
    [AddComponentMenu("Scripts/Elvavel/UI/UI_MessageLog")]
    public class UI_MessageLog : MonoBehaviour
    {
        [Tooltip("The text that shows the latest entries.")]
        public TextMeshProUGUI messageText;

        [Tooltip("How many of the latest entries are shown.")]
        public int visibleEntries = 5;

        [Tooltip("How many entries are kept; the oldest go first.")]
        public int maxEntries = 100;

        private List<string> entries = new List<string>();

        public void AddEntry(string entry)
        {
            entries.Add(entry);
            if (entries.Count > maxEntries)
            {
                entries.RemoveRange(0, entries.Count - maxEntries);
            }

            if (messageText != null)
            {
                int first = Mathf.Max(0, entries.Count - visibleEntries);
                messageText.text = string.Join("\n", entries.GetRange(first, entries.Count - first));
            }
        }
    }
}
