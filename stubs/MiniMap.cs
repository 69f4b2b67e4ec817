// Stand-in for the bl_MiniMap minimap asset: the map follows m_Target, and an item's icon shows
// while it is enabled. Nothing is drawn.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}

public class bl_MiniMapItem : MonoBehaviour
{
    /// Takes the item's icon off the map.
    public void DestroyItem(bool immediate) => enabled = false;
}
