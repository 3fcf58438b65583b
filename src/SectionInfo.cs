/*
 * Describes one road section's type, length, scale, turn points and Y rotation, defaulting the
 * length to the factory's normal section length.
 */
using UnityEngine;

public struct SectionInfo
{
	public SectionInfo (SectionType type) 
	{
		m_type = type;
		m_length = SectionFactory.NORMAL_SECTION_LENGTH;
		m_localScale = Vector3.one;
		// Turn data starts at zero, since a struct constructor must assign every field.
		m_leftTurnPos = Vector3.zero;
		m_rightTurnPos = Vector3.zero;
		m_turnPoint = Vector3.zero;
		m_turnMin = Vector3.zero;
		m_turnMax = Vector3.zero;
		m_rotateY = 0;
	}

	public SectionType m_type;
	public float m_length;
	public Vector3 m_localScale;
	public Vector3 m_leftTurnPos;
	public Vector3 m_rightTurnPos;
	public Vector3 m_turnPoint;
	public Vector3 m_turnMin;
	public Vector3 m_turnMax;
	public float m_rotateY;
}
