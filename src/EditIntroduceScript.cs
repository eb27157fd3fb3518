/*
 * Keeps a text input's caret visible inside a clipped scroll view and shows a character counter.
 * UpdateTextArea takes the caret's bounding box from its mesh vertices and compares it with the
 * panel's clip rectangle. It then shifts the scroll view by the amount the caret overshoots.
 */
using UnityEngine;

public class EditIntroduceScript : MonoBehaviour {

    public UIScrollView scrollView;
    public UIInput uiInput;
    public UILabel lblTextLimit;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void UpdateTextArea()
    {
        // The counter shows the current length against 120, for example "37 / 120". It does not
        // limit input.
        lblTextLimit.text = string.Format("{0} / 120", uiInput.value.Length);

        float maxX = float.MinValue;
        float minX = float.MaxValue;
        float minY = float.MaxValue;
        float maxY = float.MinValue;
        foreach (Vector3 pos in uiInput.caret.geometry.verts)
        {
            if (pos.x > maxX)
                maxX = pos.x;
            if (pos.x < minX)
                minX = pos.x;

            if (pos.y > maxY)
                maxY = pos.y;
            if (pos.y < minY)
                minY = pos.y;
        }

        // maxX keeps float.MinValue only when the caret has no vertices. In that case no scrolling
        // happens.
        if (maxX != float.MinValue)
        {
            float clipLeft = scrollView.GetComponent<UIPanel>().clipOffset.x;
            // finalClipRegion.z is the clip width and w is its height. The bottom edge lies below
            // the top, so the height is subtracted.
            float clipRight = clipLeft + scrollView.GetComponent<UIPanel>().finalClipRegion.z;
            float clipTop = scrollView.GetComponent<UIPanel>().clipOffset.y;
            float clipBottom = clipTop + scrollView.GetComponent<UIPanel>().finalClipRegion.w * -1.0f;

            if (maxX > clipLeft && maxX < clipRight)
            {

            }
            else if (maxX > clipRight)
            {
                // A caret past the right edge moves the content left by the overshoot: clipRight
                // 500 and maxX 530 give a shift of -30.
                scrollView.MoveRelative(new Vector3(clipRight - maxX, 0.0f, 0.0f));
            }
            else if (minX < clipLeft)
            {
                scrollView.MoveRelative(new Vector3(clipLeft - minX, 0.0f, 0.0f));
            }

            if (minY > clipTop && minY < clipBottom)
            {

            }
            else if(minY < clipBottom)
            {
                // A caret below the bottom edge moves the content up: clipBottom -300 and minY
                // -340 give +40.
                scrollView.MoveRelative(new Vector3(0.0f, clipBottom - minY, 0.0f));
            }
            else if (maxY > clipTop)
            {
                scrollView.MoveRelative(new Vector3(0.0f, clipTop - maxY, 0.0f));
            }
        }
        // Scrollbars are refreshed even when nothing moved or the caret had no vertices.
        scrollView.UpdateScrollbars(true);
    }

    public void ClearTextArea()
    {
        uiInput.value = string.Empty;
    }
}
