/*
 * Sets a child slider to the share of completed challenges across the configured types, once at
 * Start.
 */
using Challenges;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Challenges
{
    public class ChallengesProgressButton : MonoBehaviour
    {
        [SerializeField]
        private ChallengeType[] _challengesTypes;
        private Slider _slider;

        private void Awake()
        {
            _slider = GetComponentInChildren<Slider>();
        }

        private void Start()
        {
            // Floats keep the division fractional: 10 complete out of 30 gives 0.333 instead of
            // integer 0.
            float totalChallengesCount = 0;
            float totalCompleteChallengesCount = 0;

            foreach (ChallengeType challengeType in _challengesTypes)
            {
                totalChallengesCount += ChallengesManager.Instance.GetChallengesCountForType(challengeType);
                totalCompleteChallengesCount += ChallengesManager.Instance.GetCompletedChallengesCountForType(challengeType);
            }

            _slider.value = totalCompleteChallengesCount / totalChallengesCount;
        }
    }
}
