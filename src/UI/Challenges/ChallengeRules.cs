/*
 * Fills the attached Text once, at Awake, with the instructions of the challenge currently set in
 * ChallengesManager.
 */
using Challenges;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Challenges
{
    [RequireComponent(typeof (Text))]
    public class ChallengeRules : MonoBehaviour
    {
        private void Awake()
        {
            GetComponent<Text>().text = ChallengesManager.Instance.GetChallengeAssets(ChallengesManager.CurrentChallengeId).GetInstructionsText();
        }
    }
}
