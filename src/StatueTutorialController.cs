/*
 * Holds a statue controller reference, a flag marking the tutorial statue, a list of box obstacles
 * and the hint object, with Awake plus show and hide hooks.
 */
using Content.Scripts.Game.Items.ItemsRealisation.Movable_Objects.Statue;
using UnityEngine;

public class StatueTutorialController : MonoBehaviour
{
    private StatueController m_statueController;
    [SerializeField]
    private bool m_isTutorialStatue;
    public System.Collections.Generic.List<BoxObstacle> m_boxesList;
    public GameObject m_tutorialHint;

    private void Awake()
    {
        m_statueController = GetComponent<StatueController>();

        if (m_isTutorialStatue && m_statueController != null)
        {
            m_statueController.OnPlayerEnterStatue += ShowTutorialHint;
            foreach (var box in m_boxesList)
                box.OnBoxesPush += HideTutorialHint;
        }
    }

    private void ShowTutorialHint()
    {
        m_tutorialHint.SetActive(true);
    }
    
    private void HideTutorialHint()
    {
        m_tutorialHint.SetActive(false);
    }
}
