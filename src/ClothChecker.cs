using UnityEngine;

public class ClothChecker : MonoBehaviour
{
    public int IndexOfCloth;
    // Start is called before the first frame update
    void Start()
    {
        // Deactivates this object when the skin flag at IndexOfCloth is already 1.
        if (GameData_Saver.Instance.LocalProgressData.Skin[IndexOfCloth] == 1)
        {
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
