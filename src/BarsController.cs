/*
 * Drives bars between two frame transforms. Awake shifts each frame along x once. Each Toggle,
 * unless assignment has disabled the bars, recomputes the handler width from the frames and then
 * opens or closes them. Opening turns the NavMesh obstacle off and tweens the handler's Z scale to
 * m_zScaleValue. Closing sizes the obstacle to a share of the frame gap, turns it on and tweens Z
 * back to 1.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.AI;

public class BarsController : ToggleableItemController
{
    /// <summary>
    /// Share of the frame-to-frame distance used as the obstacle's x size when closing.
    /// </summary>
    [SerializeField][Range(0.01f, 0.99f)] private float m_widthRatio = 0.5f;
    [SerializeField] private float m_toggleDuration = 1;
    [SerializeField] private Transform m_barsHandler;
    [SerializeField] private Transform m_bars;
    [SerializeField] private NavMeshObstacle m_navMeshObstacle;
    [Header("Move")]
    [SerializeField] private Transform m_leftFrame;
    [SerializeField] private Transform m_rightFrame;
    [Header("Move")]
    [SerializeField] private float m_leftFrameOffset;
    [SerializeField] private float m_rightFrameOffset;
    [SerializeField] private float m_barsHandlerWidth;
    private float m_zScaleValue;

    private void OnValidate()
    {
        SetBarsHandlerWidth();
    }

    // The frames take their offsets once; shifting them again on every toggle made them drift.
    private void Awake()
    {
        SetFrameOffset(m_leftFrame, m_leftFrameOffset);
        SetFrameOffset(m_rightFrame, m_rightFrameOffset);
    }
    
    private bool m_isDisabled = false;
    
    /// <summary>
    /// Passing false only clears the flag and neither opens nor closes the bars.
    /// </summary>
    public override void AssignItemToButton(bool isDisabled)
    {
        Debug.Log($"Assign invoked with {isDisabled}");

        // Closes the bars before the flag stops Toggle.
        if (isDisabled)
        {
            Toggle(false);
        }
        m_isDisabled = isDisabled;
    }

    public override void Toggle(bool value)
    {
        if (m_isDisabled)
            return;
        
        Debug.Log($"Toggle invoked with {value}");
        
        SetBarsHandlerWidth();
        OpenBars(value);
        
    }

    /// <summary>
    /// Width is the full frame distance minus its x-only part: frames at (0,0,0) and (3,0,4) give 5
    /// - 3 = 2. Only the handler's x scale takes it, and z is reset to 1.
    /// </summary>
    private void SetBarsHandlerWidth()
    {
        m_barsHandlerWidth = Vector3.Distance(m_leftFrame.position, m_rightFrame.position) -
                             Vector3.Distance(new Vector3(m_leftFrame.position.x, 0, 0), new Vector3(m_rightFrame.position.x, 0, 0));
        
        if (gameObject.scene == null)
            return;
        m_barsHandler.localScale = new Vector3(m_barsHandlerWidth, m_barsHandler.localScale.y, 1);
        
    }

    /// <summary>
    /// When closing, the obstacle is sized before it is enabled, so it blocks agents at the closed
    /// width from its first frame.
    /// </summary>
    private void OpenBars(bool value)
    {
        if (value)
        {
            m_navMeshObstacle.enabled = false;
        }
        else
        {
            SetObstacleWidth();
            m_navMeshObstacle.enabled = true;
        }
        
        PlayOpenAnimation(value);
    }

    private void SetFrameOffset(Transform frame, float startOffset)
    {
        frame.position = new Vector3(frame.position.x + startOffset, frame.position.y, frame.position.z);
    }
    
    /// <summary>
    /// Frames 4 units apart with a ratio of 0.5 give an obstacle 2 units wide.
    /// </summary>
    private void SetObstacleWidth()
    {
        m_navMeshObstacle.size = new Vector3(
            Vector3.Distance(m_leftFrame.position, m_rightFrame.position) * m_widthRatio,
            m_navMeshObstacle.size.y,
            m_navMeshObstacle.size.z);
    }

    private void PlayOpenAnimation(bool value)
    {
        m_barsHandler.DOScaleZ(value ? m_zScaleValue: 1, m_toggleDuration);
    }
}
