using UnityEngine;

/// <summary>
/// Turns the player's touches into the hero's moves: a swipe left or right changes lane, a swipe
/// up jumps, a tap throws the weapon.
/// </summary>
public class TouchScreenInput : MonoBehaviour
{
    public static TouchScreenInput m_pIns = null;
    public float MinSwipe = 30f;
    [HideInInspector]
    public bool m_bStart = false;
    private bool m_bTouch;
    private Vector3 touchStart;

    void Awake()
    {
        m_pIns = this;
    }

    public void Reset()
    {
        m_bStart = false;
        m_bTouch = false;
    }

    void Update()
    {
        if (!m_bStart) return;
        if (Input.GetMouseButtonDown(0))
        {
            m_bTouch = true;
            touchStart = Input.mousePosition;
        }
        else if (m_bTouch && Input.GetMouseButtonUp(0))
        {
            m_bTouch = false;
            Vector3 d = Input.mousePosition - touchStart;
            if (Mathf.Abs(d.x) < MinSwipe && Mathf.Abs(d.y) < MinSwipe) RoleControl.m_pIns.Attack();
            else if (Mathf.Abs(d.x) >= Mathf.Abs(d.y))
            {
                if (d.x < 0) RoleControl.m_pIns.MoveLeft();
                else RoleControl.m_pIns.MoveRight();
            }
            else if (d.y > 0) RoleControl.m_pIns.Jump();
        }
    }
}
