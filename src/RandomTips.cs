using UnityEngine;
using UnityEngine.UI;

//Данный скрипт меняет подсказку при загрузке на рандомную из массива
public class RandomTips : MonoBehaviour
{
    public string[] PossibleIDs;
    private Text ThisText;
    // Start is called before the first frame update
    void Start()
    {
        ThisText = GetComponent<Text>();
        // The integer Random.Range excludes its upper bound, so any index from 0 to Length-1 can
        // come up. An empty array throws.
        ThisText.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey(PossibleIDs[Random.Range(0, PossibleIDs.Length)]);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
