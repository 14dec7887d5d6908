using System.Collections;
using UnityEngine;

namespace Content.Scripts.BaseCharacters.Enemy
{
    public partial class EnemySignsController
    {
        // "?" while the enemy makes the player out (its detect timer runs) and no "!" shows yet.
        private void Update()
        {
            if (m_seekingController.Spotting && m_currentSign == null)
                EnableQuestionMark();
        }

        private IEnumerator DisableAfterDelay(float delay)
        {
            yield return new WaitForSeconds(delay);
            m_currentSign?.SetActive(false);
            m_currentSign = null;
        }
    }
}
