/*
 * Runs each game scene. At Start it shows either the challenge UI or the normal game UI, depending
 * on ChallengesManager state, and in the normal case it replays the last finished challenge
 * through ForceDisplayPreviousChallenge. A player death outside a challenge becomes a
 * GameOverEvent plus a finished-game report, while challenge Complete and Failed events send a
 * report with challenge counts. EndGame exits any running challenge, shows an interstitial and
 * then reloads the Game scene, where Start runs again.
 */
using Challenges;
using Events;
using Gameplay.Score;
using Misc;
using Skins;
using Stats;
using UnityEngine;
using UnityEngine.SceneManagement;
using Event = Events.Event;

namespace Gameplay
{
	public class GameManager : MonoBehaviour
	{
		[SerializeField]
		private GameObject _gameUI;

		[SerializeField]
		private GameObject _challengeUI;


		private ScoreManager _scoreManager;


		private void Awake()
		{
			// A ScoreManager must exist in the scene, since every report reads its score from it.
			_scoreManager = FindObjectOfType<ScoreManager>();
			GameEvents.AddListener(DeathEvent.TYPE, OnPlayerDeath);
			GameEvents.AddListener(ChallengeEvent.Complete, OnChallengeComplete);
			GameEvents.AddListener(ChallengeEvent.Failed, OnChallengeFailed);
		}

		private void Start()
		{
			// The game start is reported on each scene start, and again on each revive.
			VoodooSauce.OnGameStarted();

			//We set right scene when coming from other scenes or when starting the game directly from the game scene
			if (ChallengesManager.IsInChallenge())
			{
				_challengeUI.SetActive(true);
			}
			else
			{
				_gameUI.SetActive(true);
				AppRater.Instance.TryToShow();

				// Dispatching this makes ChallengesManager clear its previous challenge, so the
				// display happens once per exit.
				if (ChallengesManager.HasPreviousChallenge())
				{
					Debug.Log("Displaying previous challenge ...");
					GameEvents.DispatchEvent(new ChallengeEvent(ChallengeEvent.ForceDisplayPreviousChallenge, ChallengesManager.PreviousChallengeId));
				}
			}
		}


		private void OnPlayerDeath(Event e)
		{
			// During a challenge, a death sends no GameOverEvent and no report; challenge reports
			// come from the Complete and Failed handlers instead.
			if (ChallengesManager.IsInChallenge())
			{
				return;
			}

			// The value 2 is passed to listeners as the death effect duration.
			GameEvents.DispatchEvent(new GameOverEvent(_scoreManager.GetScore(), 2));

			var stats = StatsManager.Instance.GetStats();

			// Skin ids are added to the report as enum names rather than numbers.
			stats["Player Skin"] = System.Enum.GetName(typeof(SkinId), SkinsManager.Instance.CurrentPlayerSkin.Id);
			stats["Ground Skin"] = System.Enum.GetName(typeof(SkinId), SkinsManager.Instance.CurrentGroundSkin.Id);
			stats["Setting Skin"] = System.Enum.GetName(typeof(SkinId), SkinsManager.Instance.CurrentSettingSkin.Id);

			VoodooSauce.OnGameFinished(true, _scoreManager.GetScore(), stats);
		}

		private void OnChallengeFailed(Event obj)
		{
			// The cast assumes Complete and Failed are dispatched only as ChallengeEvent, which is
			// what ChallengesManager does.
			TrackChallengeFinished(((ChallengeEvent) obj).Id, false);
		}

		private void OnChallengeComplete(Event obj)
		{
			TrackChallengeFinished(((ChallengeEvent) obj).Id, true);
		}

		private void TrackChallengeFinished(int challengeId, bool challengeComplete)
		{
			var challenge = ChallengesManager.Instance.GetChallenge(challengeId);
			var stats = StatsManager.Instance.GetStats();

			stats["Player Skin"] = System.Enum.GetName(typeof(SkinId), SkinsManager.Instance.CurrentPlayerSkin.Id);
			stats["Ground Skin"] = System.Enum.GetName(typeof(SkinId), SkinsManager.Instance.CurrentGroundSkin.Id);
			stats["Setting Skin"] = System.Enum.GetName(typeof(SkinId), SkinsManager.Instance.CurrentSettingSkin.Id);

			// Id identifies the variant and BaseId the shared challenge, so the four mirror
			// variants differ here only in Id and Type.
			stats["Challenge ID"] = challenge.Id;
			stats["Challenge Base ID"] = challenge.BaseId;
			stats["Challenge Type"] = System.Enum.GetName(typeof(ChallengeType), challenge.Type);
			stats["Challenge Complete"] = challengeComplete;
			// Each total is recomputed by scanning every challenge's IsComplete on each report.
			stats["Challenge Complete Count"] = ChallengesManager.Instance.GetCompletedChallengesCount();
			stats["Challenge Normal Complete Count"] = ChallengesManager.Instance.GetCompletedChallengesCountForType(ChallengeType.Normal);
			stats["Challenge Mirror X Complete Count"] = ChallengesManager.Instance.GetCompletedChallengesCountForType(ChallengeType.MirrorX);
			stats["Challenge Mirror Y Complete Count"] = ChallengesManager.Instance.GetCompletedChallengesCountForType(ChallengeType.MirrorY);
			stats["Challenge Mirror XY Complete Count"] = ChallengesManager.Instance.GetCompletedChallengesCountForType(ChallengeType.MirrorXY);

			VoodooSauce.OnGameFinished(true, _scoreManager.GetScore(), stats);
		}


		public void RevivePlayerAfterDeath()
		{
			Debug.Log("Reviving player!");
			// The value 0.5 is passed to listeners as the revive animation duration.
			GameEvents.DispatchEvent(new ReviveEvent(0.5f));
			VoodooSauce.OnGameStarted();
		}

		public void EndGame()
		{
			if (ChallengesManager.IsInChallenge())
			{
				// Exit must be sent before the reload so ChallengesManager resets settings and
				// stores the challenge as previous, which Start then displays.
				GameEvents.DispatchEvent(new ChallengeEvent(ChallengeEvent.Exit, ChallengesManager.CurrentChallengeId));
			}

			// The scene reloads only when the interstitial callback runs.
			VoodooSauce.ShowInterstitial(() => { SceneManager.LoadScene("Game"); });
		}

		/// <summary>
		/// GameEvents is static and outlives the scene, so the listeners are removed here. Removal
		/// works because method-group delegates on the same instance compare equal.
		/// </summary>
		public void OnDestroy()
		{
			GameEvents.RemoveListener(DeathEvent.TYPE, OnPlayerDeath);
			GameEvents.RemoveListener(ChallengeEvent.Complete, OnChallengeComplete);
			GameEvents.RemoveListener(ChallengeEvent.Failed, OnChallengeFailed);
		}
	}
}
