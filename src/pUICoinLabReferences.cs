using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The coin lab screen, on the child named UICoinLabReferences of the lab's scene group.
/// </summary>
public class pUICoinLabReferences : MonoBehaviour
{
    // Tabs and their slots (each slot carries a pSlotReferences): 10 chips, 10 karma powers,
    // 4 specials.
    public GameObject tab_coins;
    public GameObject tab_karma;
    public GameObject tab_special;
    public List<GameObject> coin_slot_set = new List<GameObject>(new GameObject[10]);
    public List<GameObject> karma_slot_set = new List<GameObject>(new GameObject[10]);
    public List<GameObject> special_slot_set = new List<GameObject>(new GameObject[4]);

    public UILabel dollars;

    // Karma slots 7 to 9 get their super names once their quest card is revealed.
    public UISprite karmaSprite_7;
    public UISprite karmaSprite_8;
    public UISprite karmaSprite_9;
    public UILabel karmaLabel_7;
    public UILabel karmaLabel_8;
    public UILabel karmaLabel_9;

    // Cameras and background
    public UICamera camScroller;
    public UICamera camBackground;
    public GameObject draggable_camera;
    public BoxCollider scrollDetector;
    public UISprite bgGlowLeft;

    // Dialogs: the regular items are switched on, the tweenables also scale in.
    public GameObject[] dlgNeedDollarsRegular = new GameObject[1];
    public GameObject[] dlgNeedDollarsTweenables = new GameObject[1];
    public GameObject[] dlgNeedRecipeRegular = new GameObject[1];
    public GameObject[] dlgNeedRecipeTweenables = new GameObject[1];

    // Info panel
    public GameObject infoDialog;
    public GameObject infoDlgBg;
    public GameObject infoText;
}
