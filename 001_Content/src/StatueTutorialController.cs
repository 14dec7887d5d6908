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
    }

    private void ShowTutorialHint()
    {
    }
    
    private void HideTutorialHint()
    {
        
    }
}
