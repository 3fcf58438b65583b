using UnityEngine;

/// <summary>
/// The animation-event receiver on a PK rival's model, in place of the player's RoleAnimEvent.
/// </summary>
public class NPCRoleAnimEvent : MonoBehaviour
{
}
