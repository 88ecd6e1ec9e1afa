/*
 * Shows the badge only if at least one configured challenge type has new challenges, checked once
 * at Start; with no types configured it stays hidden.
 */
using Challenges;
using UnityEngine;

namespace UI.Challenges
{
    public class ChallengesBadge : MonoBehaviour
    {
        [SerializeField]
        private ChallengeType[] _challengesTypes;

        private void Start()
        {
            foreach (ChallengeType challengeType in _challengesTypes)
            {
                if (ChallengesManager.Instance.GetNewChallengesCountForType(challengeType) > 0)
                {
                    gameObject.SetActive(true);
                    return;
                }
            }

            gameObject.SetActive(false);
        }
    }
}
