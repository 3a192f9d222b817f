using UnityEngine;

/// <summary>
/// One cell of a quest card.
/// </summary>
public class pQuestCellReferences : MonoBehaviour
{
    public UILabel cell_Descripton;
    public UILabel costLabel;
    public UISprite greenTick;
    public UISprite CompeltedImage;

    // What the cell asks for
    public UISprite buckImage;
    public UISprite goldBarImage;
    public UISprite coinImage;
    public UISprite prizeImage;
    public UISprite chipImage;
    public UISprite Diamondimage;
    public UISprite SpecialImage;

    // Upgrade cells: group n (index n - 1) holds n stars, star1 to star8.
    public GameObject[] StarObjects = new GameObject[8];
    public UISprite[] star1 = new UISprite[1];
    public UISprite[] star2 = new UISprite[2];
    public UISprite[] star3 = new UISprite[3];
    public UISprite[] star4 = new UISprite[4];
    public UISprite[] star5 = new UISprite[5];
    public UISprite[] star6 = new UISprite[6];
    public UISprite[] star7 = new UISprite[7];
    public UISprite[] star8 = new UISprite[8];
}
