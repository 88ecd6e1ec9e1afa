/*
 * Builds every challenge variant once at startup and tracks which one is running and which one
 * last ended, so game scenes loaded later can tell what UI to show. StartChallenge sets the
 * current challenge and loads the Game scene. GameEvents messages then drive the rest: reaching
 * the finish line dispatches Complete or Failed, Canceled or Exit restore settings and move the
 * challenge to previous, and ForceDisplayPreviousChallenge clears previous. The static accessors
 * all go through the Instance assigned in Awake.
 */
using System;
using System.Linq;
using System.Reflection;
using Events;
using UnityEngine;
using UnityEngine.SceneManagement;
using Event = Events.Event;

namespace Challenges
{
	public class ChallengesManager : MonoBehaviour
	{
		/// <summary>
		/// Assigned in Awake. The static Id properties dereference it and the challenge directly,
		/// so call IsInChallenge or HasPreviousChallenge first.
		/// </summary>
		public static ChallengesManager Instance;

		/// <summary>
		/// Assets are kept per base challenge and looked up by BaseId, so all four mirror variants
		/// of a challenge share one entry.
		/// </summary>
		[SerializeField]
		private ChallengeAssets[] _challengesAssets;


		/// <summary>
		/// Holds four entries per challenge class in the Awake list order; the 35 classes give 140
		/// entries.
		/// </summary>
		private Challenge[] _challenges;

		private Challenge _currentChallenge;

		/// <summary>
		/// Set when a challenge exits so the next game scene can show it once, and cleared again by
		/// ForceDisplayPreviousChallenge.
		/// </summary>
		private Challenge _previousChallenge;


		public static bool IsInChallenge()
		{
			return Instance != null && Instance._currentChallenge != null;
		}

		public static int CurrentChallengeId { get { return Instance._currentChallenge.Id; } }


		public static bool HasPreviousChallenge()
		{
			return Instance != null && Instance._previousChallenge != null;
		}

		public static int PreviousChallengeId { get { return Instance._previousChallenge.Id; } }


		private void Awake()
		{
			Instance = this;

			var challengeTypes = new[]
			{
				typeof(Challenge003), typeof(Challenge002), typeof(Challenge001), typeof(Challenge004), typeof(Challenge005), typeof(Challenge006), typeof(Challenge007), typeof(Challenge008), typeof(Challenge009), typeof(Challenge010), 
				typeof(Challenge101), typeof(Challenge102), typeof(Challenge103), typeof(Challenge104), typeof(Challenge105), typeof(Challenge106), typeof(Challenge107), typeof(Challenge108), typeof(Challenge109), typeof(Challenge110), 
				typeof(Challenge201), typeof(Challenge202), typeof(Challenge203), typeof(Challenge204), typeof(Challenge205), typeof(Challenge206), typeof(Challenge207), typeof(Challenge208), typeof(Challenge209), typeof(Challenge210),
				typeof(Challenge301), typeof(Challenge302), typeof(Challenge305), typeof(Challenge303), typeof(Challenge304)
			};

			_challenges = new Challenge[challengeTypes.Length * 4];

			// Challenges are instantiated 4 times (one for each ChallengeType)
			for (var i = 0; i < challengeTypes.Length; i++)
			{
				// Takes the first public constructor, which must accept a single ChallengeType
				// argument.
				var constructor = challengeTypes[i].GetConstructors()[0];

				// Each class fills slot i*4 plus the variant offset. For example, Challenge001 is
				// third in the list (i = 2), so it fills slots 8 (Normal) through 11 (MirrorXY).
				_challenges[i * 4 + 0] = (Challenge) constructor.Invoke(new object[] {ChallengeType.Normal});
				_challenges[i * 4 + 1] = (Challenge) constructor.Invoke(new object[] {ChallengeType.MirrorX});
				_challenges[i * 4 + 2] = (Challenge) constructor.Invoke(new object[] {ChallengeType.MirrorY});
				_challenges[i * 4 + 3] = (Challenge) constructor.Invoke(new object[] {ChallengeType.MirrorXY});
			}

			// Canceled and Exit share one handler, and both expect a challenge to be running.
			GameEvents.AddListener(ChallengeEvent.Canceled, OnChallengeExit);
			GameEvents.AddListener(ChallengeEvent.FinishLineReached, OnCurrentChallengeFinishLineReached);
			GameEvents.AddListener(ChallengeEvent.Exit, OnChallengeExit);
			GameEvents.AddListener(ChallengeEvent.ForceDisplayPreviousChallenge, OnPreviousChallengeDisplayed);
		}


		public int GetChallengesCount()
		{
			return _challenges.Length;
		}

		public int GetNewChallengesCount()
		{
			return _challenges.Count(c => c.IsNew());
		}

		public int GetNewChallengesCountForType(ChallengeType challengeType)
		{
			return _challenges.Count(c => c.Type == challengeType && c.IsNew());
		}

		public int GetCompletedChallengesCount()
		{
			return _challenges.Count(c => c.IsComplete());
		}

		public int GetCompletedChallengesCountForType(ChallengeType challengeType)
		{
			return _challenges.Count(c => c.Type == challengeType && c.IsComplete());
		}

		public int GetChallengesCountForType(ChallengeType challengeType)
		{
			return _challenges.Count(c => c.Type == challengeType);
		}

		public Challenge[] GetChallengesForType(ChallengeType challengeType)
		{
			return _challenges.Where(c => c.Type == challengeType).ToArray();
		}

		public Challenge GetChallenge(int challengeId)
		{
			// First throws if no challenge has this id.
			return _challenges.First(c => c.Id == challengeId);
		}

		public ChallengeAssets GetChallengeAssets(int challengeId)
		{
			var challenge = GetChallenge(challengeId);
			// Matches on BaseId, so any mirror variant resolves to the same assets; it throws if
			// no asset entry has that id.
			return _challengesAssets.First(c => c.Id == challenge.BaseId);
		}


		public void StartChallenge(int challengeId)
		{
			_currentChallenge = GetChallenge(challengeId);

			Debug.Log("Starting challenge : " + challengeId);

			// SetUp runs before the scene load, so the Game scene starts with the challenge
			// applied and IsInChallenge already true.
			_currentChallenge.SetUp();
			SceneManager.LoadScene("Game");
		}


		#region Events

		private void OnChallengeExit(Event obj)
		{
			Debug.Log("Exiting current challenge, restoring default settings.");
			// Global settings are reset before CleanUp. The challenge is then kept as previous so
			// the next game scene can display it.
			Gameplay.Settings.GameSettings.Reset();
			_currentChallenge.CleanUp();
			_previousChallenge = _currentChallenge;
			_currentChallenge = null;
		}

		private void OnCurrentChallengeFinishLineReached(Event obj)
		{
			Debug.Log("Finish line reached, validating challenge ...");
			// Both outcomes are dispatched with the current id, which GameManager uses for its
			// report.
			if (_currentChallenge.ValidateChallengeStatsAfterFinishLineReached())
			{
				Debug.Log(_currentChallenge + " complete!");
				GameEvents.DispatchEvent(new ChallengeEvent(ChallengeEvent.Complete, CurrentChallengeId));
			}
			else
			{
				Debug.Log(_currentChallenge + " failed");
				GameEvents.DispatchEvent(new ChallengeEvent(ChallengeEvent.Failed, CurrentChallengeId));
			}
		}

		private void OnPreviousChallengeDisplayed(Event obj)
		{
			Debug.Log("Clearing previous challenge.");
			// Cleared here so the previous challenge is displayed only once per exit.
			_previousChallenge = null;
		}

		#endregion
	}
}
