/*
 * Exposes a serialized PlayerController reference and runs a freeze routine every LateUpdate,
 * after all Update calls of that frame.
 */
using Content.Scripts.BaseCharacters.Player;
using UnityEngine;

public class PlayerPhysicalBody : MonoBehaviour
{
    [SerializeField] private PlayerController m_playerController;

    public PlayerController PlayerController => m_playerController;

    private void LateUpdate()
    {
        FreezePositionAndRotation();
    }

    private void FreezePositionAndRotation()
    {
        transform.localPosition = Vector3.zero;
        transform.rotation = Quaternion.identity;
    }
}
