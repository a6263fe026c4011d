using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class EventSensitiveScrollRect : MonoBehaviour, IUpdateSelectedHandler
{
    /// <summary>
    /// The margin is applied as a fraction of the selected element's height.
    /// </summary>
    private static float SCROLL_MARGIN = 0.3f;  // in percent of height

    ScrollRect sr;

    public void Awake()
    {
        sr = gameObject.GetComponent<ScrollRect>();
    }

    /// <summary>
    /// Scrolls only when the selected element is outside the visible range, leaving a margin past
    /// its edge.
    /// </summary>
    public void OnUpdateSelected(BaseEventData eventData)
    {
        // formula:  (sr.position + content_height) / (content_height - viewport_height) = sr.normalizedPosition
        // this can be solved for sr.position

        float content_height = sr.content.rect.height;
        float viewport_height = sr.viewport.rect.height;
        float selectedField_pos = eventData.selectedObject.transform.localPosition.y;  // y coord of the center of our selected element
        float selectedField_upper = selectedField_pos + eventData.selectedObject.GetComponent<RectTransform>().rect.height / 2;  // upper border of the selected element
        float selectedField_lower = selectedField_pos - eventData.selectedObject.GetComponent<RectTransform>().rect.height / 2;  // lower border of the selected element

        // Example: content 1000, viewport 400, normalized y 0.5 gives 600*0.5-1000 = -700. The
        // last visible position is then -300.
        float current_scroll_pos = (content_height - viewport_height) * sr.normalizedPosition.y - content_height;  // current scroll position
        float last_visible_pos = current_scroll_pos + viewport_height;                                              // last visible position

        float new_scroll_pos;
        if (selectedField_upper > last_visible_pos)  // we need to scroll downwards
        {
            // Example, continuing: an element centered at -250 with height 100 has its upper edge
            // at -200. The new position is -200-400+30 = -570, and normalized (-570+1000)/600 ≈
            // 0.717.
            new_scroll_pos = selectedField_upper - viewport_height + eventData.selectedObject.GetComponent<RectTransform>().rect.height * SCROLL_MARGIN;
        }
        else if (selectedField_lower < current_scroll_pos)  // we need to scroll upwards
        {
            new_scroll_pos = selectedField_lower - eventData.selectedObject.GetComponent<RectTransform>().rect.height * SCROLL_MARGIN;
        }
        else  // element is already visible
        {
            return;
        }

        float new_normalized_pos = (new_scroll_pos + content_height) / (content_height - viewport_height);
        // Clamp01 keeps the position inside the scroll range. The x value is always reset to 0.
        sr.normalizedPosition = new Vector2(0, Mathf.Clamp01(new_normalized_pos));
    }
}
