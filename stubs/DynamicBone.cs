// Stand-in for the DynamicBone plugin component: holds its settings, simulates nothing.
using System.Collections.Generic;
using UnityEngine;

public class DynamicBone : MonoBehaviour
{
    public enum UpdateMode { Normal, AnimatePhysics, UnscaledTime }
    public float m_UpdateRate = 60;
    public UpdateMode m_UpdateMode;
    public Transform m_Root;
    public List<Transform> m_Exclusions = new List<Transform>();
}
