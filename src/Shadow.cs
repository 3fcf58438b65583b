/*
 * Keeps a shadow object on the ground under the role by casting a ray straight down each
 * LateUpdate and placing itself just above the hit point.
 */
using UnityEngine;

public class Shadow : MonoBehaviour {
    public static Shadow m_pIns = null;
	RaycastHit hit;
    int layerMask;

	void Awake()
	{
        m_pIns = this;
	}

    void Start()
    {
        // Inverting the single coin bit makes the ray hit every layer except coins, so coins never
        // lift the shadow.
        layerMask = 1 << Common.COIN_LAYER;
        layerMask = ~layerMask;
    }
    void LateUpdate()
    {
        Vector3 pos = RoleControl.m_pIns.transform.position;
        // Starting one unit higher keeps the ray from beginning inside the ground the role stands
        // on.
        pos += Vector3.up;
        // Does the ray intersect any objects excluding the coin layer
        if (Physics.Raycast(pos, -Vector3.up, out hit, 100.0f, layerMask))
        {
            // The 0.1 lift keeps the shadow above the surface. When nothing is hit within 100
            // units, the shadow stays where it was.
            transform.position = hit.point + new Vector3(0, 0.1f, 0);
        }
    }
	public void SetRenderEnable(bool able)
	{
		this.GetComponent<Renderer>().enabled = able;
	}
}
