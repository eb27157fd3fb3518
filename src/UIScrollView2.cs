using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A list of rows cloned from a prefab, children named "0", "1", ... one cellHeight apart downwards.
/// </summary>
public class UIScrollView2 : MonoBehaviour
{
    public delegate void OnItemUpdate(UIListItem item, int index);

    public float cellHeight = 100;

    private List<UIListItem> listItem = new List<UIListItem>();

    /// <summary>
    /// Rows that exist are reused, missing ones added, extra ones removed; each row is then filled.
    /// </summary>
    public void Init(int count, OnItemUpdate onUpdate, GameObject prefab)
    {
        while (listItem.Count > count)
        {
            RemoveRow(listItem.Count - 1);
        }
        for (int i = 0; i < count; i++)
        {
            if (i >= listItem.Count)
            {
                GameObject obj = Instantiate(prefab) as GameObject;
                obj.name = i.ToString();
                obj.transform.parent = transform;
                obj.layer = gameObject.layer;

                UIListItem item = new UIListItem();
                item.Index = i;
                item.Target = obj;
                listItem.Add(item);

                cUIScrollListBase row = obj.GetComponent<cUIScrollListBase>();
                if (row != null)
                {
                    row.ListItem = item;
                }
            }
            listItem[i].Target.transform.localPosition = new Vector3(0, -i * cellHeight, 0);
            if (onUpdate != null)
            {
                onUpdate(listItem[i], i);
            }
        }
    }

    public void RemoveAll()
    {
        while (listItem.Count > 0)
        {
            RemoveRow(listItem.Count - 1);
        }
    }

    public void ResetPosition()
    {
        UIScrollView sv = GetComponent<UIScrollView>();
        if (sv != null)
        {
            sv.ResetPosition();
        }
    }

    /// <summary>
    /// Removes the row; the rows after it move up and take the freed names and indices.
    /// </summary>
    public void RemoveItem(UIListItem item)
    {
        int index = listItem.IndexOf(item);
        if (index < 0)
            return;

        RemoveRow(index);
        for (int i = index; i < listItem.Count; i++)
        {
            listItem[i].Index = i;
            listItem[i].Target.name = i.ToString();
            listItem[i].Target.transform.localPosition = new Vector3(0, -i * cellHeight, 0);
        }
    }

    /// <summary>
    /// The row is taken out of the list at once (so its name is free) and destroyed at frame end.
    /// </summary>
    void RemoveRow(int index)
    {
        GameObject obj = listItem[index].Target;
        listItem.RemoveAt(index);
        if (obj != null)
        {
            obj.SetActive(false);
            obj.transform.parent = null;
            Destroy(obj);
        }
    }
}
