/*
 * Shows what the player holds in each hand as icons in two UI Images, index 0 for the left hand
 * and 1 for the right. ShowObjectsInHands reads the ID of each filled hand's held object and turns
 * it into a sprite through ReturnCorrespondingImage. It then tints the icon semi-transparent
 * white, or fully transparent when no sprite matches. CloseLeftHand and CloseRightHand hide an
 * icon. ShowObjectsInHands leaves the image of an empty hand as it was.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//Данный скрипт используется для замены картинки предмета в игроке на соответствующую картинку в канвасе из ассоциации по названию
public class WhatObjectInHand : MonoBehaviour
{
    public Image[] LR_Images;

    /// <summary>
    /// Assigned in Awake; the last instance to wake is the one other scripts reach.
    /// </summary>
    public static WhatObjectInHand instance;
    public Sprite BigGear;
    public Sprite MiddleGear;
    public Sprite SmallGear;
    public Sprite Lever;
    public Sprite SmallBattery;
    public Sprite IDCard;
    public Sprite TravelersScarfButton;
    public Sprite MusicCyllinder;
    public Sprite MainGear;
    public Sprite MainBattery;
    public Sprite UniqueGear;
    public Sprite ValveGear;

    void Awake()
    {
        instance = this;
    }
    public void ShowObjectsInHands()
    {
        if (Player_Movement.instance.L_Hand_Filled)
        {
            // GetChild(1) expects the held object to be the holder's second child and to carry a
            // CommonObject.
            Sprite HandSprite = ReturnCorrespondingImage(Player_Movement.instance.HandHolderLeft.GetChild(1).GetComponent<CommonObject>().ID);
            if (HandSprite != null)
            {

                
                LR_Images[0].sprite = HandSprite;
                // An alpha of 150 out of 255 keeps the icon partly see-through.
                LR_Images[0].color = new Color32(255, 255, 255, 150);
            }
            else
            {
                // An unrecognised ID is hidden with a zero-alpha colour rather than by disabling
                // the Image, so the previous sprite stays assigned.
                LR_Images[0].color = new Color32(0, 0, 0, 0);
            }
        }

        if (Player_Movement.instance.R_Hand_Filled)
        {
            Sprite HandSprite = ReturnCorrespondingImage(Player_Movement.instance.HandHolderRight.GetChild(1).GetComponent<CommonObject>().ID);
            if (HandSprite != null)
            {
                LR_Images[1].sprite = HandSprite;
                LR_Images[1].color = new Color32(255, 255, 255, 150);
            }
            else
            {
                LR_Images[1].color = new Color32(0, 0, 0, 0);
            }
        }


    }
    static Dictionary<string, int> jc;
    public void CloseLeftHand()
    {
    
        LR_Images[0].color = new Color32(0, 0, 0, 0);
    }
    public void CloseRightHand()
    {
        LR_Images[1].color = new Color32(0, 0, 0, 0);
    }

    /// <summary>
    /// Matching is exact and case-sensitive, and the IDs mix naming styles ("big_gear" but
    /// "MainGear"). A new item needs its exact ID added here and a sprite set in the Inspector; any
    /// other ID returns null.
    /// </summary>
    private Sprite ReturnCorrespondingImage(string ObjID)
    {
        switch (ObjID)
        {
            case "big_gear":
                return BigGear;
            case "small_gear":
                return SmallGear;
            case "Small_Battery":
                return SmallBattery;
            case "middle_gear":
                return MiddleGear;
            case "ID_Card":
                return IDCard;
            case "lever":
                return Lever;
            case "1_TravellersScarfButton":
                return TravelersScarfButton;
            case "MusicCyllinder":
                return MusicCyllinder;
            case "MainGear":
                return MainGear;
            case "MainBattery":
                return MainBattery;
            case "unique_gear":
                return UniqueGear;
            case "ValveGear":
                return ValveGear;
        }
        return null;
    }
  
    void Update()
    {
        
    }
}
