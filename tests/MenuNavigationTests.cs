/*
 * Builds small UI layouts at run time to check that selecting menu items scrolls them into view,
 * and that MyInputModule sends move events. The first test lays out eight items in a list
 * ScrollRect that carries ScrollRectPosition, plus a page ScrollRect with
 * EventSensitiveScrollRect. It then selects objects through the EventSystem and reads the content
 * offset, the scrollbar value and the normalized position. The second test counts OnMove calls on
 * a MoveCounter before and after the module gets a target object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The selected menu item is scrolled into view; the input module sends moves.</summary>
public class MenuNavigationTests
{
    /// <summary>
    /// Counts how many move events reach this object through IMoveHandler.
    /// </summary>
    public class MoveCounter : MonoBehaviour, IMoveHandler
    {
        public int Moves;

        public void OnMove(BaseEventData eventData)
        {
            Moves++;
        }
    }

    /// <summary>
    /// Creates a RectTransform 100 wide with the given height, setting y as both anchoredPosition
    /// and localPosition, so either value gives the same spot.
    /// </summary>
    static RectTransform Rect(string name, Transform parent, float height, float y)
    {
        RectTransform rect = Scenes.Make(name, parent).AddComponent<RectTransform>();
        rect.sizeDelta = new Vector2(100f, height);
        rect.anchoredPosition = new Vector2(0f, y);
        rect.localPosition = new Vector3(0f, y, 0f);
        return rect;
    }

    [Fact]
    public void TheSelectedItemIsScrolledIntoViewAndSetsTheScrollbar()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            ScrollRect list = null, page = null;
            GameObject[] items = new GameObject[8];
            Scrollbar bar = null;
            play.Host.Build(() =>
            {
                list = Rect("List", null, 200f, 0f).gameObject.AddComponent<ScrollRect>();
                list.content = Rect("Content", list.transform, 400f, 0f);
                list.gameObject.AddComponent<ScrollRectPosition>();
                bar = Scenes.Make("Bar").AddComponent<Scrollbar>();
                Dropdown options = Scenes.Make("Options").AddComponent<Dropdown>();
                for (int i = 0; i < items.Length; i++)
                {
                    // Items are 50 high and stacked downward at 0, -50, … -350, filling the
                    // 400-high content of the 200-high list.
                    items[i] = Rect("Item " + i, list.content, 50f, -50f * i).gameObject;
                    ItemSelect select = items[i].AddComponent<ItemSelect>();
                    select.itemScrollbar = bar;
                    select.List = options;
                    // Each item adds one matching option, so Options ends with eight entries.
                    options.options.Add(new Dropdown.OptionData());
                }
                page = Rect("Page", null, 400f, 0f).gameObject.AddComponent<ScrollRect>();
                page.content = Rect("Page Content", page.transform, 1000f, 0f);
                page.viewport = Rect("Viewport", page.transform, 400f, 0f);
                page.normalizedPosition = new Vector2(0f, 0.5f);
                page.gameObject.AddComponent<EventSensitiveScrollRect>();
            });
            play.Host.Frame();

            EventSystem.current.SetSelectedGameObject(items[6]);
            play.Host.Frame();
            // The scrollbar value is 1 minus index over item count: item 6 gives 1 - 6/8 = 0.25,
            // and item 1 gives 1 - 1/8 = 0.875. The content offsets expected are 150 and 50.
            Assert.Equal(150f, list.content.anchoredPosition.y);
            Assert.Equal(0.25f, bar.value);
            EventSystem.current.SetSelectedGameObject(items[1]);
            play.Host.Frame();
            Assert.Equal(50f, list.content.anchoredPosition.y);
            Assert.Equal(0.875f, bar.value);

            GameObject entry = Rect("Entry", page.content, 100f, -250f).gameObject;
            EventSystem.current.SetSelectedGameObject(entry);
            // OnUpdateSelected is called directly instead of waiting for the EventSystem to send
            // it.
            page.GetComponent<EventSensitiveScrollRect>().OnUpdateSelected(new BaseEventData(EventSystem.current));
            // The page content is 1000 high in a 400 viewport, leaving 600 to scroll. The entry at
            // -250 is expected to give 430/600, compared to three decimals.
            Assert.Equal(430f / 600f, page.normalizedPosition.y, 3);
        }
    }

    [Fact]
    public void TheInputModuleSendsMoveEventsToItsTarget()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            MyInputModule module = EventSystem.current.gameObject.AddComponent<MyInputModule>();
            MoveCounter counter = null;
            play.Host.Build(() => counter = Scenes.Make("Slider Panel").AddComponent<MoveCounter>());
            // With no target set, the module sends no moves over 0.1 seconds.
            play.Host.Run(0.1f);
            Assert.Equal(0, counter.Moves);

            // The target is a child of the panel with no handler of its own, yet the panel's
            // counter receives at least five moves in 0.1 seconds.
            module.m_TargetObject = Scenes.Make("Handle", counter.transform);
            play.Host.Run(0.1f);
            Assert.True(counter.Moves >= 5);
        }
    }
}
