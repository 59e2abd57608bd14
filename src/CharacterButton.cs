/*
 * One character entry in the placement panel: BattlePlacement fills CharacterProperties and calls
 * SetButtonProperties, which draws the name, costs, stat bars and lock state. Clicks go through
 * BattlePlacement: PurchaseCharacter starts a purchase or reports too few coins, and
 * SelectCharacter moves the shared highlight onto this button and copies the character into
 * BattlePlacement.TempItem.
 */
using UnityEngine;
using UnityEngine.UI;
using BrireLio.GameDevKit;

public class CharacterButton : MonoBehaviour
{
    public CharactersMeta CharacterProperties;
    public Text Name;
    public Text Gems;
    public Image HP;
    public Image Damage;
    public Image Speed;
    public Image Accuracy;
    public Image Icon;

    [Header("Locked Properties")]
    public GameObject LockedState;
    public Text RequiredLevel;
    public Text Price;

    bool Unlocked;
    BattlePlacement BP;

    void Start()
    {
        // BP is found in Start, while SetButtonProperties runs right after instantiation and does
        // not use it.
        BP = FindObjectOfType<BattlePlacement>();
    }

    public void SetButtonProperties()
    {
        Name.text = CharacterProperties.Name;
        RequiredLevel.text = CharacterProperties.RequiredLevel.ToString();
        Gems.text = CharacterProperties.Gems.ToString();
        Price.text = CharacterProperties.Price.ToString();

        // Stats become 0 to 1 fills against fixed maximums: HP 250 gives 0.25, Speed 25 of 50
        // gives 0.5, and Accuracy 1500 of 3000 gives 0.5.
        HP.fillAmount = (float)CharacterProperties.HP / 1000;
        Damage.fillAmount = (float)CharacterProperties.Damage / 1000;
        Speed.fillAmount = (float)CharacterProperties.Speed / 50;
        Accuracy.fillAmount = (float)CharacterProperties.Accuracy / 3000;
        Icon.sprite = CharacterProperties.Icon;

        // Sandbox, game mode 4, shows every character as unlocked.
        if (CharacterProperties.isUnlocked || GameManager.Instance.GameMode == 4)
        {
            LockedState.SetActive(false);
            GetComponent<Button>().interactable = true;
        }
        else
        {
            LockedState.SetActive(true);
            GetComponent<Button>().interactable = false;
        }
    }

    public void PurchaseCharacter()
    {
        // Coins are only checked here; BattleUI.PurchaseSuccess makes the deduction.
        if(SaveData.Instance.Coins >= CharacterProperties.Price)
        {
            BP.PurchaseCharacter(CharacterProperties.Price, CharacterProperties.Index, CharacterProperties.CharacterType);
        }
        else
        {
            BP.NotEnoughCoins();
            Debug.Log("Cannot Purchase");
        }
    }

    public void SelectCharacter()
    {
        BP.ButtonHighlight.transform.SetParent(gameObject.transform);
        // The highlight reaches 20 units past the button on the left and right and 10 above it,
        // and its bottom edge sits 8 units above the button's.
        BP.ButtonHighlight.GetComponent<RectTransform>().offsetMin = new Vector2(-20, 8);
        BP.ButtonHighlight.GetComponent<RectTransform>().offsetMax = new Vector2(20, 10);
        BP.ButtonHighlight.SetActive(true);
        // The first sibling is drawn first, so the highlight sits behind the button's other
        // content.
        BP.ButtonHighlight.transform.SetAsFirstSibling();
        AddtoSelection();
    }

    void AddtoSelection()
    {
        // TempItem is overwritten field by field, so only the latest selection is kept.
        BP.TempItem.Icon = Icon.sprite;
        BP.TempItem.Gems = CharacterProperties.Gems;
        BP.TempItem.HP = CharacterProperties.HP;
        BP.TempItem.Speed = CharacterProperties.Speed;
        BP.TempItem.Damage = CharacterProperties.Damage;
        BP.TempItem.Accuracy = CharacterProperties.Accuracy;
        BP.TempItem.ObjPrefab = CharacterProperties.Prefab;
    }
}
