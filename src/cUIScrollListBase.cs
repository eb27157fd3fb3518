using UnityEngine;

/// <summary>
/// One row of a UIScrollView2: its index and its object.
/// </summary>
public class UIListItem
{
    public int Index;
    public GameObject Target;
}

/// <summary>
/// Base of the row scripts; UIScrollView2 hands each row its UIListItem.
/// </summary>
public class cUIScrollListBase : MonoBehaviour
{
    public UIListItem ListItem;
}
