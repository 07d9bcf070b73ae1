// Stand-in for the minimap asset's bl_MiniMap component: it only holds the object the map follows.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}
