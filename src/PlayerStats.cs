/*
 * Static coin helpers that change Coins_Amount in the saved progress data and pass the change on
 * to the Canvas_Director on the object tagged MainCanvas.
 */
using UnityEngine;

public class PlayerStats : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so the static methods need a PlayerStats that has already started; before
    /// that this field is null.
    /// </summary>
    static Canvas_Director CanvasDirector;

    public static void AddGaika()
    {
        GameData_Saver.Instance.LocalProgressData.Coins_Amount += 1;
        CanvasDirector.AddGaikaCanvas();
    }

    public static void MinusGaika(int MinusAmount)
    {
        GameData_Saver.Instance.LocalProgressData.Coins_Amount -= MinusAmount;
        CanvasDirector.AddGaikaCanvas();
    }


    public static void ShowGaikaDeny() { CanvasDirector.ShowGaikaDeny(); }
    // Start is called before the first frame update
    void Start()
    {
        CanvasDirector = GameObject.FindGameObjectWithTag("MainCanvas").GetComponent<Canvas_Director>();

    }

    // Update is called once per frame
    void Update()
    {

    }
}
