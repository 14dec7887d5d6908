/*
 * Moves a wagon view along a Cinemachine path when players, enemies and collisions push it, and
 * lays rail sprites out under that view. Setup runs in Awake and in OnValidate. It places the
 * rails, moves the path's last waypoint to the end of the rails, and stores the straight distance
 * from the first waypoint to the last as the path length. Contacts become signed pushes on
 * m_currentPathPos, clamped to the range 0 to that length. Each Update turns the distance into 0–1
 * progress, eases a smoothed copy toward it, and places and turns the view from that copy.
 */
using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using Content.Scripts.BaseCharacters.Enemy;
using Content.Scripts.BaseCharacters.Player;
using Modules.Core.Modules.Scripts.Audio;
using UnityEngine;
using Zenject;

namespace Content.Scripts.Game.Items.ItemsRealisation.Other.WagonItem
{
    public class WagonController : MonoBehaviour
    {
        [SerializeField] private GameObject m_view;
        [SerializeField] private CinemachinePath m_path;  
        [SerializeField] private List<WagonPushData> m_pushDatas;
        [SerializeField] private float m_smooth;
        /// <summary>
        /// Recomputed every Update from m_currentPathPos, so any value set in the inspector is
        /// overwritten at runtime.
        /// </summary>
        [SerializeField] [Range(0f, 1f)] private float m_progress;

        [SerializeField] [Range(0, 100)] [Header("Rails generation setup")]
        private int m_railsLength;
        [SerializeField] private GameObject m_railsEnd;
        [SerializeField] private GameObject[] m_railsObjects;
        [SerializeField] [Header("Path validate")] private bool m_validate;

        private enum WagonPushType
        {
            Player = 0,
            Enemy = 1,
            Projectile = 2,
            Rocket = 3
        }

        /// <summary>
        /// AddPush reads the first entry whose type matches; a type with no entry gives no push.
        /// </summary>
        [System.Serializable]
        private class WagonPushData
        {
            public WagonPushType PushType;
            public float PushForce;
        }

        [Inject] private IAudioManager m_audioManager;

        private float m_railSize;
        private float m_railsEndSize;

        /// <summary>
        /// Distance travelled along the path in world units, kept between 0 and m_pathLength.
        /// </summary>
        private float m_currentPathPos;
        private float m_pathLength;

        private float m_smoothProgress;
        
        /// <summary>
        /// Runs in the editor when inspector values change, so the path end follows the rails
        /// length.
        /// </summary>
        private void OnValidate()
        {
            Setup();
        }

        private void Awake()
        {
            Setup();
        }

        private void Setup()
        {
            SetupRails();
            SetupPath();
        }

        private void SetupRails()
        {
            // With no rail prefabs, m_railSize stays 0 and SetupPath puts the last waypoint at z
            // 0.
            if (m_railsObjects.Length == 0)
                return;
            
            var railRenderer = m_railsObjects[0].GetComponentInChildren<SpriteRenderer>();
            // The first prefab's sprite depth along z sets the spacing for every piece, whichever
            // prefab is picked.
            m_railSize = railRenderer.bounds.size.z;

            if (m_railsEnd != null)
            {
                var railEndRenderer = m_railsEnd.GetComponentInChildren<SpriteRenderer>();
                m_railsEndSize = railEndRenderer.bounds.size.z;
            }

            // Without an end object m_railsEndSize stays 0. Example: 10 rails of size 2 and an end
            // of size 1 give 21 / 2 = 10.5, floored to 10 pieces at z 0, 2, …, 18.
            var distanceToDistribute = m_railsLength * m_railSize + m_railsEndSize;
            var count = Mathf.FloorToInt(distanceToDistribute / m_railSize);

            for (var i = 0; i < count; i++)
            {
                // Picks a random prefab for each piece and places it in the view's local space.
                var railGo = Instantiate(m_railsObjects[Random.Range(0, m_railsObjects.Length)], m_view.transform);
                railGo.transform.localPosition = new Vector3(0f, 0.08f, m_railSize * i);
            }
        }

        private void SetupPath()
        {
            if (m_path == null)
                return;

            var lastWaypoint = m_path.m_Waypoints.Last();
            lastWaypoint.position = new Vector3(lastWaypoint.position.x, 0f, m_railSize * m_railsLength);
            // CinemachinePath waypoints are structs, so the edited copy has to be written back
            // into the array.
            m_path.m_Waypoints[m_path.m_Waypoints.Length - 1] = lastWaypoint;

            // The straight distance from first to last waypoint, while Update adds up the lengths
            // of each segment.
            m_pathLength = Vector3.Distance(m_path.m_Waypoints.First().position, lastWaypoint.position);
        }

        /// <summary>
        /// Fires on every physics step while the overlap lasts, so pushes keep adding up for as
        /// long as the contact holds.
        /// </summary>
        private void OnTriggerStay(Collider other)
        {
            var playerController = other.gameObject.GetComponent<PlayerController>();
            if(playerController != null)
                AddPush(WagonPushType.Player, m_view.transform.position - other.transform.position);

            var enemyController = other.gameObject.GetComponent<EnemyController>();
            if(enemyController != null)
                AddPush(WagonPushType.Enemy, m_view.transform.position - other.transform.position);
        }

        private void OnCollisionEnter(Collision other)
        {
            // Plays on every collision, whatever is hit.
            m_audioManager.PlaySound("WagonBump");
            
            var enemyController = other.gameObject.GetComponent<EnemyController>();
            if (enemyController != null)
            {
                AddPush(WagonPushType.Enemy, m_view.transform.position - other.gameObject.transform.position);
                // Returning here stops an object with both enemy components from being pushed
                // twice.
                return;
            }

            var bonusEnemyController = other.gameObject.GetComponent<BonusEnemyController>();
            if (bonusEnemyController != null)
                AddPush(WagonPushType.Enemy, m_view.transform.position - other.gameObject.transform.position);
        }

        /// <summary>
        /// Crosses the path forward with the push direction and measures its angle from world up.
        /// Above 115° gives +1, below 65° gives −1, and the band in between gives 0 and no
        /// movement. Example: forward +z and dir +x give +y, 0°, −1; dir −x gives −y, 180°, +1.
        /// </summary>
        private float GetSign(Vector3 dir)
        {
            var vec = Vector3.Cross(m_path.transform.forward, dir);
            var sign = Vector3.Angle(Vector3.up, vec) > 115 ? 1f : 
                      (Vector3.Angle(Vector3.up, vec) < 65f ? -1f : 0);
            
            return sign;
        }

        private void AddPush(WagonPushType type, Vector3 dir)
        {
            var pushData = m_pushDatas.FirstOrDefault(x => x.PushType == type);
            if(pushData == null)
                return;

            m_currentPathPos += GetSign(dir) * pushData.PushForce;

            // Keeps the position between the path start and m_pathLength.
            m_currentPathPos = Mathf.Clamp(m_currentPathPos, 0f, m_pathLength);
        }

        private void Update()
        {
            if (m_path == null)
                return;
            
            var maxDist = 0f;
            var currentDist = 0f;
            // Adds up segment lengths until the running total passes m_currentPathPos, then counts
            // only the covered part of that segment. Example: segments of 3 and 4 with position 5
            // give 3, then 4 − (7 − 5) = 2, for a total of 5. A position past every segment yields
            // their full sum.
            for (var i = 0; i < m_path.m_Waypoints.Length - 1; i ++)
            {
                var p1 = m_path.m_Waypoints[i].position;
                var p2 = m_path.m_Waypoints[i + 1].position;
                
                var dist = Vector3.Distance(p1, p2);
                maxDist += dist;

                if (maxDist > m_currentPathPos)
                {
                    currentDist += dist -(maxDist - m_currentPathPos);
                    break;
                }
                
                currentDist += dist;
            }

            m_progress = currentDist / m_pathLength;
            
            // Each frame closes a share of m_smooth × deltaTime of the remaining gap, so m_smooth
            // 5 at 60 fps closes about 8%. Lerp clamps the factor, so a share of 1 or more snaps
            // to the target.
            m_smoothProgress = Mathf.Lerp(m_smoothProgress, m_progress, m_smooth * Time.deltaTime);

            // Positions by progress scaled by the path's normalized max unit, and sets yaw from
            // the angle between this transform's forward and a point sampled just ahead, with a
            // fixed 0.2° roll.
            if (m_validate)
            {
                m_view.transform.localPosition = m_path.EvaluatePositionAtUnit(m_smoothProgress * 
                            (m_path.MaxUnit(CinemachinePathBase.PositionUnits.Normalized)), CinemachinePathBase.PositionUnits.Normalized);

                var dir = m_path.EvaluatePosition(
                    (m_smoothProgress + 0.001f) * (m_path.MaxUnit(CinemachinePathBase.PositionUnits.Normalized)));

                var rot = Quaternion.Euler(0f, Vector3.Angle(transform.forward, dir), 0.2f);
                m_view.transform.rotation = rot;
            }
            else
            {
                // Takes yaw only from the path tangent and zeroes pitch and roll so the view stays
                // upright on slopes.
                m_view.transform.localPosition =
                    m_path.EvaluatePositionAtUnit(m_smoothProgress, CinemachinePathBase.PositionUnits.Normalized);
                var dir = m_path.EvaluateTangentAtUnit(
                    m_smoothProgress, CinemachinePathBase.PositionUnits.Normalized);
                var rotation = Quaternion.LookRotation(dir, Vector3.up);
                m_view.transform.rotation = Quaternion.Euler(0f, rotation.eulerAngles.y, 0f);
            }
        }
    }
}
