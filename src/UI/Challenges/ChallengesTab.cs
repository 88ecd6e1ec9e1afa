/*
 * Tab tied to one challenge type; its label shows completed over total for that type, such as
 * "3/12", set once at Start.
 */
using Challenges;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Challenges
{
    public class ChallengesTab : Tab
    {
        public ChallengeType ChallengeType;
        [SerializeField]
        private Text _progressText;

        private void Start()
        {
            _progressText.text = ChallengesManager.Instance.GetCompletedChallengesCountForType(ChallengeType) + "/" + ChallengesManager.Instance.GetChallengesCountForType(ChallengeType);
        }
    }
}
