using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// Данный скрипт прокручивает контент так, чтобы выделенный элемент списка оставался в области просмотра
public class ScrollRectPosition : MonoBehaviour
{
    private RectTransform scrollRectTransform; 
    private RectTransform contentPanel; 
    private RectTransform selectedRectTransform; 
    
    private GameObject lastSelected;

    private void Start()
    {
        scrollRectTransform = GetComponent<RectTransform>();
        contentPanel = GetComponent<ScrollRect>().content;
    }
   

    private void Update()
    {
        GameObject selected = EventSystem.current.currentSelectedGameObject;

        if (selected == null)
            return;

        // Only direct children of the content panel are tracked; deeper selections are ignored.
        if (selected.transform.parent != contentPanel.transform) 
            return;

        // Acts only when the selection changes, so manual scrolling is left alone while the same
        // item stays selected.
        if (selected == lastSelected)
            return;
       

        selectedRectTransform = selected.GetComponent<RectTransform>(); // Вычисляем нижнюю границу выделенного объекта
        // Expects items laid out downward from the content top, with negative y. An item at y =
        // -300 with height 50 has its bottom at 350.
        float selectedPositionDown = (Mathf.Abs(selectedRectTransform.anchoredPosition.y)) + (selectedRectTransform.rect.height);

        float scrollViewDown = contentPanel.anchoredPosition.y; // Вычисление границ окна просмотра
        // The visible band runs from the content offset down by one viewport height. Offset 100
        // with height 200 shows 100..300.
        float scrollViewUp = contentPanel.anchoredPosition.y + scrollRectTransform.rect.height;

        if (selectedPositionDown > scrollViewUp) // Если нижнее положение выделенного объекта больше чем верхний конце фрейма просмотра Значит контент нужно прокрутить вниз
        {
            // Continuing the example: a bottom at 350 past 300 gives newY = 150, so the item's
            // bottom edge lines up with the viewport's lower edge.
            float newY = selectedPositionDown - scrollRectTransform.rect.height; // Задаем новое положение при котором выделенный объект будет показан
            contentPanel.anchoredPosition = new Vector2(contentPanel.anchoredPosition.x, newY);
        }
        else if (Mathf.Abs(selectedRectTransform.anchoredPosition.y) < scrollViewDown) // В другом случает если он меньше нижнего, то надо показать все с верхнего
        {
            // Scrolls up until the item's top edge sits at the top of the viewport.
            contentPanel.anchoredPosition = new Vector2(contentPanel.anchoredPosition.x, Mathf.Abs(selectedRectTransform.anchoredPosition.y));
        }
        lastSelected = selected;
    }
}
