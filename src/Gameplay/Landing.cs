/*
 * Snapshots a 2D collision as a landing: the impact speed, the velocity after impact, the velocity
 * before impact and the first contact normal. IsLethal can be asked at once. The perfect check
 * needs Validate, and any SetJumpDidScore, to run before ComputePerfectLanding; IsPerfect then
 * returns the stored result.
 */
using System;
using Gameplay.Settings;
using UnityEngine;

namespace Gameplay
{
	public class Landing
	{

		// MEMBERS

		private float _magnitude;
		private Vector2 _velocity;
		private Vector2 _previousVelocity;
		private Vector2 _normal;

		private bool _isValidated;
		private bool _isSmoothLanding;
                private bool _didScore;
		private bool _isPerfect;



		// PUBLIC METHODS

		public Landing(Collision2D collision, Vector2 previousVelocity)
		{
			_magnitude = collision.relativeVelocity.magnitude;
			_velocity = collision.otherRigidbody.velocity;
			_previousVelocity = previousVelocity;

			// Only the first contact is read. With no contacts the normal stays zero, which
			// IsLethal treats as lethal-capable and the perfect normal check lets through.
			var collisionPoints = new ContactPoint2D[1];
			if (collision.GetContacts(collisionPoints) > 0)
			{
				_normal = collisionPoints[0].normal;
			}
			else
			{
				_normal = Vector2.zero;
			}

			_isValidated = false;
		}


		public void Validate(bool isSmoothLanding)
		{
			_isSmoothLanding = isSmoothLanding;
			_isValidated = true;
		}


		public void SetJumpDidScore(bool didScore)
		{
                        _didScore = didScore;
		}

                public bool JumpDidScore()
                {
                        return _didScore;
                }

		public float GetMagnitude()
		{
			return _magnitude;
		}


		public bool IsLethal(float deathMinMagnitude)
		{
			// Example: a normal x of 0 and a magnitude of 12 against a threshold of 10 is lethal;
			// any positive x is never lethal.
			return _normal.x <= 0 && _magnitude > deathMinMagnitude;
		}


		public void ComputePerfectLanding(float maxAngleForPerfect, float maxSpeedLossForPerfect)
		{
			if (!_isValidated)
			{
				// Throws if Validate has not run, because the smooth-landing flag would still be
				// unset.
				throw new Exception("Landing is not validated yet. You should listen to OnLandingValidated instead.");
			}

			_isPerfect = IsPerfect(maxAngleForPerfect, maxSpeedLossForPerfect);
		}


		public bool IsPerfect()
		{
			return _isPerfect;
		}


		// PRIVATE METHODS

		private bool IsPerfect(float maxAngleForPerfect, float maxSpeedLossForPerfect)
		{
			if (GameSettings.GetBool(GameSettings.Id.PerfectNeedsScoringJump) && !_didScore)
			{
				return false;
			}

			if (!_isSmoothLanding)
			{
				return false;
			}

			if (_normal.x < 0)
			{
				return false;
			}

			if (Vector2.Angle(_previousVelocity, _velocity) > maxAngleForPerfect)
			{
				return false;
			}

			// Relative speed loss: slowing from 10 to 8 gives 0.2, which passes a limit of 0.25.
			if ((_previousVelocity.magnitude - _velocity.magnitude) / _previousVelocity.magnitude > maxSpeedLossForPerfect)
			{
				return false;
			}

			return true;
		}
	}
}
