/*
 * The field-of-view component's targets as its callers read them: the first one seen, all seen
 * around it, the range, and removing the current one.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Raldetra.Content.Utils
{
    public partial class FieldOfViewController
    {
        public Transform CurrentTarget
        {
            get
            {
                var targets = VisibleTargets;
                return targets.Count > 0 ? targets[0] : null;
            }
        }

        public List<Transform> TargetsVicinity => VisibleTargets;

        public bool FindVisibleTargets(out Transform target)
        {
            target = CurrentTarget;
            return target != null;
        }

        public void SetMaxRange(int range)
        {
            m_fieldOfView.ViewRadius = range;
        }

        public void DestroyCurrentTarget(float delay)
        {
            var target = CurrentTarget;
            if (target != null)
                Destroy(target.gameObject, delay);
        }

        // Targets carry no colour in this game, so every target the cone sees is selected.
        private List<Transform> SelectTargetsOfSameColor()
        {
            return m_fieldOfView.FindTargets();
        }
    }
}
