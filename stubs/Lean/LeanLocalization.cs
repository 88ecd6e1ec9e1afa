// Stand-in for Lean Localization: a component of the Bootstrap scene holds the phrases, one text
// each in the player's language.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Lean.Localization
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class LeanPhraseName : PropertyAttribute {}

    public class LeanLocalization : MonoBehaviour
    {
        public Dictionary<string, string> Phrases = new Dictionary<string, string>();

        /// <summary>
        /// Null when no active component holds the phrase.
        /// </summary>
        public static string GetTranslationText(string phraseName)
        {
            return FindObjectsOfType<LeanLocalization>()
                .Select(l => l.Phrases.TryGetValue(phraseName ?? string.Empty, out string text) ? text : null)
                .FirstOrDefault(text => text != null);
        }
    }
}
