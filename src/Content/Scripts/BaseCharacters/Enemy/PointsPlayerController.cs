/*
 * Moves a NavMeshAgent character around a ring of PatrollingPoint objects. Init starts either a
 * looping patrol coroutine or a single move. Each destination is shifted by an offset computed
 * from the fans currently acting on the character. Init must run first: it links the points into a
 * ring and creates the two DOTween ids that the rotation tweens use. The patrol, push and focus
 * coroutines share the stored handles and m_destinationPoint, and a push or EnableAgent stops the
 * patrol and later restarts it from its start-point search. Tick turns the character along the
 * agent's velocity, since Awake switches off the agent's own rotation updates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Content.Scripts.BaseCharacters.Interfaces;
using Content.Scripts.Game.Components;
using Content.Scripts.Game.Items.Interfaces;
using Content.Scripts.Game.Items.ItemsRealisation.Fan;
using DG.Tweening;
using UnityEngine;
using UnityEngine.AI;

namespace Content.Scripts.BaseCharacters.Enemy
{
    [RequireComponent(typeof(NavMeshAgent))]
    public class PointsPlayerController : CharacterMovementController, ICharacterController, IFanInteractable
    {
        /// <summary>
        /// When on and there are at least two points, Init starts the looping patrol; otherwise
        /// Init sends the character to a single point.
        /// </summary>
        [SerializeField] 
        private bool m_isPatroling;
        
        /// <summary>
        /// When on, the patrol starts at the point after the one nearest the character instead of
        /// at the first point of the list.
        /// </summary>
        [SerializeField] 
        private bool m_setStartDestination;
        
        /// <summary>
        /// List order defines the ring that ConfigurePoints builds; TryAddFanOffset also picks the
        /// nearest and the following point by list index.
        /// </summary>
        [SerializeField] 
        private List<PatrollingPoint> m_pointsList;
        
        /// <summary>
        /// The focus tween is speed-based, so this is a rotation speed in degrees per second, not a
        /// duration.
        /// </summary>
        [SerializeField] 
        private float m_focusLerpSpeed;
        
        [SerializeField] 
        private float m_resetDirectionDuration;
        
        [SerializeField] 
        private float m_delayBeforeRotationReset;
        
        /// <summary>
        /// Used whenever a point's Speed is 0.
        /// </summary>
        [SerializeField] 
        private float m_defaultSpeed;
        
        /// <summary>
        /// Length of the fan offset: GetFanMoveOffset scales its unit direction by this value.
        /// </summary>
        [SerializeField] 
        private float m_destinationOffset;
        
        [SerializeField] 
        private float m_resetSpeedTimer;

        [SerializeField] 
        private AnimationController m_characterAnimation;

        private Coroutine m_lookAtCoroutine;

        private Coroutine m_focusCoroutine;

        private Coroutine m_patrollingCoroutine;
        
        private Coroutine m_pushCoroutine;

        /// <summary>
        /// Written by MoveToPos as world angles and by SaveRotation as local angles; ResetRotation
        /// tweens back to it.
        /// </summary>
        private Vector3 m_savedRotation;
        
        private Vector3 m_destinationPoint;
        
        /// <summary>
        /// Last fan offset applied; TryAddFanOffset compares against it so the path is rebuilt only
        /// when the offset changes.
        /// </summary>
        private Vector3 m_offset;
        
        private float m_resetRotationTimer;
        
        private float m_currentResetSpeedTimer;
        
        private float m_speed;
        
        private bool m_rotationSaved;

        private bool m_resetAfterFan;

        /// <summary>
        /// Created in Init; the rotation tweens carry one of these two ids, so StopRotationTweens
        /// can kill them by id.
        /// </summary>
        private string m_resetRotationTween;
        
        private string m_rotationTween;
        
        /// <summary>
        /// Order matters, because the first fan sets the offset axis in GetFanMoveOffset; a fan
        /// added twice is held twice.
        /// </summary>
        private List<FanController> m_fans;

        private float m_coroutineTimeScale = 1f;

        /// <summary>
        /// Frame time for the push; with the divisor at its initial 1, this equals Time.deltaTime
        /// and follows Time.timeScale.
        /// </summary>
        private float DeltaTime => Time.deltaTime / m_coroutineTimeScale;

        public event Action<int> FanCountChanged;
        
        public override void Awake()
        {
            base.Awake();
            m_fans = new List<FanController>();
            NavMesh.updateRotation = false;
        }

        // Links each point to the next one of the list, the last back to the first.
        public void ConfigurePoints()
        {
            for (var i = 0; i < m_pointsList.Count; i++)
                m_pointsList[i].NextPoint = m_pointsList[(i + 1) % m_pointsList.Count];
        }

        public void Init()
        {
            // Points must be linked before any NextPoint walk, both below and in the patrol
            // coroutine.
            ConfigurePoints();
            // Clears any patrol, push or focus left over from an earlier run.
            StopAllMovement();
            m_fans = new List<FanController>();
            m_resetRotationTween = IdGenerator.Instance.GenerateId();
            m_rotationTween = IdGenerator.Instance.GenerateId();

            // A single point, or patrolling switched off, falls through to a one-time move.
            if (m_pointsList.Count > 1 && m_isPatroling)
            {
                m_patrollingCoroutine = StartCoroutine(PatrollingCoroutine());   
            }
            else
            {
                if (m_pointsList.Count == 0)
                    return;
                var point = m_pointsList[0];
                
                // Caps the walk at 299 steps, so it still ends on a ring where every point
                // matches, such as a single point that is its own NextPoint.
                var directionCounter = 300;
                
                // The value is near 0 when the heading from the character to the point already
                // equals the point's Direction, and such points are skipped. Example: a character
                // at the origin and a point at (0,0,5) with Direction (0,0,1) give 0, so the next
                // point is tried.
                var absDistance = Mathf.Abs(((point.transform.position - transform.position).normalized - point.Direction).magnitude);

                while (absDistance < 0.1f)
                {
                    if (--directionCounter <= 0)
                    {
                        break;
                    }

                    point = point.NextPoint;
                    absDistance = Mathf.Abs(((point.transform.position - transform.position).normalized - point.Direction).magnitude);
                }

                m_destinationPoint = point.transform.position;
                // A point Speed of 0 means m_defaultSpeed is used.
                m_speed = point.Speed == 0 ? m_defaultSpeed : point.Speed;
                NavMesh.speed = m_speed;
                MoveToPos(point);
            }
        }

        public void DeInit()
        {
            m_fans?.Clear();
        }

        public void OnCharacterDeath()
        {
            StopAllMovement();
        }

        private void StopAllMovement()
        {
            if(m_patrollingCoroutine != null)
                StopCoroutine(m_patrollingCoroutine);
            
            if(m_lookAtCoroutine != null)
                StopCoroutine(m_lookAtCoroutine);
            
            if(m_focusCoroutine != null)
                StopCoroutine(m_focusCoroutine);

            // After an interrupted NavMesh.Move push, the transform is set to the agent's next
            // position so the two agree.
            if (m_pushCoroutine != null)
            {
                StopCoroutine(m_pushCoroutine);
                transform.position = NavMesh.nextPosition;
            }
                
            NavMesh.ResetPath();
            m_resetAfterFan = false;
            m_patrollingCoroutine = null;
            m_lookAtCoroutine = null;
            m_focusCoroutine = null;
            m_pushCoroutine = null;
            
            StopRotationTweens();
        }

        private IEnumerator PatrollingCoroutine()
        {
            if (m_pointsList.Count == 0)
                yield break;

            var nearestIndex = 0;

            // Picks the list index with the smallest straight-line distance to the character.
            if (m_setStartDestination)
            {
                var minDistance = float.MaxValue;

                for (var i = 0; i < m_pointsList.Count; i++)
                {
                    var distance = Vector3.Distance(transform.position, m_pointsList[i].transform.position);

                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        nearestIndex = i;
                    }
                }
            }
            
            // The index after the nearest is clamped, not wrapped. With four points and the last
            // one nearest, Clamp(4,0,3) gives index 3, which is the nearest point itself.
            PatrollingPoint currentPoint =
                m_setStartDestination ? m_pointsList[Mathf.Clamp(nearestIndex + 1, 0, m_pointsList.Count - 1)] : m_pointsList[0];
            var directionCounter = 300;
                
            // Unlike Init, this tests the heading to the point's NextPoint against the point's own
            // Direction, stepping forward while they match, up to 299 times.
            var absDistance = Mathf.Abs(((currentPoint.NextPoint.transform.position - transform.position).normalized - currentPoint.Direction).magnitude);

            while (absDistance < 0.1f)
            {
                if (--directionCounter <= 0)
                {
                    break;
                }

                currentPoint = currentPoint.NextPoint;
                absDistance = Mathf.Abs(((currentPoint.NextPoint.transform.position - transform.position).normalized - currentPoint.Direction).magnitude);
            }

            while (true)
            {
                m_destinationPoint = currentPoint.transform.position;
                m_speed = currentPoint.Speed == 0 ? m_defaultSpeed : currentPoint.Speed;
                NavMesh.speed = m_speed;
                MoveToPos(currentPoint);
                
                while (!IsPointReached())
                {              
                    yield return null;
                }

                // Tick leaves rotation alone while the agent's velocity is near zero, which lets
                // this tween turn the character during the delay.
                if (currentPoint.isNeedFinishRotation)
                    transform.DORotateQuaternion(currentPoint.transform.rotation, currentPoint.finishRotationDuration).SetId(m_rotationTween);
                yield return new WaitForSeconds(currentPoint.delay);

                // A return point restarts the walk at ReturnPoint's successor and advances until a
                // point's Direction matches the heading from the character to it, or until 299
                // steps pass. absDistance starts at 1000 so that this search runs at least once.
                if (currentPoint.IsReturnPoint)
                {
                    absDistance = 1000f;
                    directionCounter = 300;
                    var nextPoint = currentPoint.ReturnPoint.NextPoint;
                    while (absDistance > 0.1f)
                    {
                        if (--directionCounter <= 0)
                        {
                            break;
                        }
                                
                        absDistance = Mathf.Abs(((nextPoint.transform.position - transform.position).normalized - nextPoint.Direction).magnitude);
                        if (absDistance > 0.1f)
                            nextPoint = nextPoint.NextPoint;
                    }

                    currentPoint = nextPoint;
                }
                else
                {
                    currentPoint = currentPoint.NextPoint;
                }

                // Waits one frame between legs before the next destination is set.
                yield return null;
            }
        }

        private void MoveToPos(PatrollingPoint point)
        {
            // Runs for each leg, so ResetRotation returns to the facing the character had when
            // this leg began, unless SaveRotation ran since.
            m_savedRotation = gameObject.transform.eulerAngles;

            // Focus points keep their current path until SetDestination below replaces it.
            if (!point.IsFocus)
                NavMesh.ResetPath();
            
            m_destinationPoint = point.transform.position;

            // With no fans, the destination is the point's own position.
            if (m_fans is {Count: > 0})
            {
                var offset = GetFanMoveOffset();

                m_offset = offset;
            
                m_destinationPoint += offset;   
            }
            
            NavMesh.SetDestination(m_destinationPoint);
        }

        public override void Tick(Transform movingTransform)
        {
            base.Tick(movingTransform);
            var movingTransformPosition = movingTransform.position;
            // The animation direction runs from the agent's next position to a point one unit
            // below the moving transform; the returned value is discarded.
            movingTransformPosition.y -= 1f;
            
            _ = m_characterAnimation.SetFromDirection(movingTransformPosition - NavMesh.nextPosition);

            // The agent moves the transform but does not turn it (updateRotation is off): it faces its way here.
            var step = NavMesh.velocity;
            step.y = 0;
            // Skips velocities below 0.001 per second, so a standing character keeps its facing
            // and LookRotation never gets a zero vector.
            if (step.sqrMagnitude > 0.000001f)
                transform.rotation = Quaternion.LookRotation(step);
        }

        public override void DisableAgent()
        {
            base.DisableAgent();
            
            // ResetPath and setting velocity need an agent that is placed on a NavMesh.
            if(NavMesh.isOnNavMesh)
            {
                NavMesh.ResetPath();
                NavMesh.velocity = Vector3.zero;
            }
                
        }

        public override void StopAgent()
        {
            base.StopAgent();
            NavMesh.ResetPath();
        }

        public override void EnableAgent()
        {
            base.EnableAgent();
            // Re-enables the required agent component before the agent is used below.
            if (TryGetComponent(out NavMeshAgent meshAgent))
            {
                meshAgent.enabled = true;
            }
            
            
            NavMesh.isStopped = false;
            
            if(m_patrollingCoroutine != null)
                StopCoroutine(m_patrollingCoroutine);
            
            // Always restarts the patrol from its start-point search, even if m_isPatroling is off
            // or Init made a single move.
            m_patrollingCoroutine = StartCoroutine(PatrollingCoroutine());
        }

        private bool IsPointReached()
        {
            // Uses straight 3D distance, so a point must sit within 0.1 of the character's height
            // to count as reached.
            var distance = Vector3.Distance(transform.position, m_destinationPoint);
            return distance < 0.1f;
        }

        private void TryAddFanOffset()
        {
            // With no fans left, nothing is recomputed here, so the current destination keeps its
            // last offset until the next MoveToPos.
            if (m_fans.Count <= 0)
                return;

            var offset = GetFanMoveOffset();

            if (m_offset != offset)
            {
                m_offset = offset;
                
                NavMesh.ResetPath();

                // Same nearest-point search as the patrol start, by straight-line distance to each
                // point.
                var nearestIndex = 0;
                var minDistance = float.MaxValue;

                for (var i = 0; i < m_pointsList.Count; i++)
                {
                    var distance = Vector3.Distance(transform.position, m_pointsList[i].transform.position);

                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        nearestIndex = i;
                    }
                }
                
                m_destinationPoint = m_pointsList[nearestIndex].transform.position + offset;
                
                var destination = m_destinationPoint;
                
                var nextIndex = nearestIndex + 1 >= m_pointsList.Count
                    ? 0
                    : nearestIndex + 1;
            
                // Switches to the following point when that point is farther than the offset
                // nearest point. Example: with the character at the origin, the nearest point at
                // (1,0,0), the next at (5,0,0) and an offset of (0,0,1), 5 > 1.41, so the
                // destination becomes (5,0,1).
                if(Vector3.Distance(transform.position, m_pointsList[nextIndex].transform.position) > Vector3.Distance(transform.position, m_destinationPoint))
                    destination = m_pointsList[nextIndex].transform.position + offset;

                m_destinationPoint = destination;
                // The patrol coroutine waits on m_destinationPoint, so arriving here counts as
                // reaching its current point.
                NavMesh.SetDestination(destination);
            }
            
        }

        public void PushStatue(AnimationCurve curve, Vector3 force, float duration)
        {
            // Patrol and focus are stopped so that they set no destination or rotation during the
            // push; PushChar restarts the patrol when it ends.
            if(m_patrollingCoroutine != null)
                StopCoroutine(m_patrollingCoroutine);
            
            if(m_focusCoroutine != null)
                StopCoroutine(m_focusCoroutine);
            
            StopRotationTweens();

            m_pushCoroutine = StartCoroutine(PushChar(curve, force, duration));
        }

        private IEnumerator PushChar(AnimationCurve curve, Vector3 force, float duration)
        {
            var timer = 0f;

            while (timer < duration)
            {
                timer += DeltaTime;

                // The curve is sampled in seconds from the start of the push. Example: force
                // (0,0,10), a constant curve of 1, a duration of 0.5 and 0.02 s frames move the
                // agent 0.2 per frame, about 5 units in all.
                var forceToAdd = force * curve.Evaluate(timer);

                NavMesh.Move(forceToAdd * DeltaTime);

                yield return null;
            }

            m_pushCoroutine = null;

            // The patrol restarts from its start-point search, not from the point it was heading
            // to.
            m_patrollingCoroutine = StartCoroutine(PatrollingCoroutine());
        }

        private Vector3 GetFanMoveOffset()
        {
            // Needs at least one fan; both callers check the count first.
            var dir = transform.position - m_fans[0].transform.position;

            // Points from the character toward the fan.
            var dirNorm = -dir.normalized;

            // The first fan contributes only its vertical part or only its horizontal part.
            // Example: a character at the origin and a horizontal fan at (3,2,4) give
            // (0.557,0,0.743), which normalizes to (0.6,0,0.8).
            Vector3 offsetDir = m_fans[0].FanData.IsVertical
                ? new Vector3(0, dirNorm.y, 0)
                : new Vector3(dirNorm.x, 0, dirNorm.z);

            for (var i = 1; i < m_fans.Count; i++)
            {
                dir = transform.position - m_fans[i].transform.position;
            
                dirNorm = -dir.normalized;

                // Each later fan adds a direction depending on its kind. A horizontal fan adds its
                // full direction toward the fan. A vertical fan above adds nothing, and a vertical
                // fan below adds its direction reversed, pointing away from it.
                dirNorm *= m_fans[i].FanData.IsVertical ? dirNorm.y > 0 ? 0 : -1 : 1;

                offsetDir += dirNorm;
            }

            // If the fan directions cancel, Vector3.normalized yields zero, and so does the
            // offset.
            return offsetDir.normalized * m_destinationOffset;
        }

        public void AddFan(FanController fanController)
        {
            m_fans.Add(fanController);
            
            TryAddFanOffset();

            // Listeners get the new count, duplicates included.
            FanCountChanged?.Invoke(m_fans.Count);
        }

        public void RemoveFan(FanController fanController)
        {
            // Remove drops only the first matching entry.
            if (m_fans.Remove(fanController))
                m_resetAfterFan = true;
            
            TryAddFanOffset();
            
            FanCountChanged?.Invoke(m_fans.Count);
        }

        public void LookAtDirectionLerp(Transform directionPoint)
        {
            if (m_focusCoroutine != null)
                StopCoroutine(m_focusCoroutine);

            StopRotationTweens();

            var targetRotation = Quaternion.Euler(transform.eulerAngles.x, directionPoint.eulerAngles.y, transform.eulerAngles.z);

            // Only the yaw comes from the target; the character keeps its own pitch and roll.
            transform.DORotateQuaternion(targetRotation, m_focusLerpSpeed).SetSpeedBased().SetId(m_rotationTween);
        }

        private void SaveRotation()
        {
            StopRotationTweens();

            m_rotationSaved = true;
            
            m_savedRotation = new Vector3(transform.localEulerAngles.x,
                transform.localEulerAngles.y, transform.localEulerAngles.z);
            
        }

        private void ResetRotation(Action action)
        {
            StopRotationTweens();

            m_rotationSaved = false;
            
            m_resetRotationTimer = 0;

            // SetUpdate(true) runs the tween independently of Time.timeScale, and the delay passes
            // before the turn starts.
            transform.DOLocalRotate(m_savedRotation, m_resetDirectionDuration)
                .SetDelay(m_delayBeforeRotationReset)
                .SetUpdate(true)
                .SetId(m_resetRotationTween)
                .OnComplete(() => action?.Invoke());
        }

        private void StopRotationTweens()
        {
            // Killing by id also stops a finish-point rotation, so any focus or push cancels it.
            DOTween.Kill(m_resetRotationTween);
            DOTween.Kill(m_rotationTween);
        }
    }
}
