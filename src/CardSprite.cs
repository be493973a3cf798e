/*
 * Shows one card on screen and turns clicks on it into events. Link fills in the name, tag and
 * portrait. The Permanent overload also subscribes to the permanent's updates to resize the stat
 * bars, builds one ability button per ability and points the target marquee back here. Clicked
 * opens the ability menu, a button's Target call raises targeting, and the marquee's Chosen call
 * raises chosen; the owning Layout wires these events to VisibleBoard.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardSprite : MonoBehaviour
{
    public delegate void CardSpriteAction(CardInPlay card);
    public delegate void AbilityButtonAction(AbilityButton button);

    public CardInPlay card;
    public Image healthBar;
    public Image spiritBar;
    public Image actionBar;
    public Image portrait;
    public Text nameText;

    public Text tagText;
    public TargetMarquee targetMarquee;

    // internal stuff
    public Layout layout;
    public Transform abilityMenu;

    public GameObject abilityButtonPrefab;

    // events
    public CardSpriteAction clicked;
    public CardSpriteAction chosen;

    public AbilityButtonAction targeting;

    public void Link(CardInPlay card)
    {
        this.card = card;
        nameText.text = card.original.cardName;
        tagText.text = card.original.cardTag;
        portrait.sprite = card.original.cardImage;
    }

    public void Link(Permanent perm)
    {
        Link(perm as CardInPlay);
        perm.updated += Refresh;
        Refresh(perm);

        CreateAbilityButtons(perm.original.abilities);

        targetMarquee.sprite = this;
    }

    private void CreateAbilityButtons(CardAbility[] abilities)
    {
        int i=0;
        foreach(var ability in abilities)
        {
            var button_holder = Instantiate(abilityButtonPrefab, abilityMenu);
            var button = button_holder.GetComponent<AbilityButton>();
            button.GetComponentInChildren<Text>().text = ability.abilityName;
            button.perm = card as Permanent;  
            // The index is the ability's position in the card's abilities array, which
            // VisibleBoard uses to look the ability up again.
            button.abilityIndex = i;
            button.sprite = this;
            i++;
        }
    }

    private void Refresh(Permanent perm)
    {
        // Each bar is 8 units tall per point and keeps its width; for example, health 3 gives a
        // height of 24.
        healthBar.rectTransform.sizeDelta = new Vector2(healthBar.rectTransform.sizeDelta.x, 8*perm.health);
        spiritBar.rectTransform.sizeDelta = new Vector2(spiritBar.rectTransform.sizeDelta.x, 8*perm.spirit);
        actionBar.rectTransform.sizeDelta = new Vector2(actionBar.rectTransform.sizeDelta.x, 8*perm.actionsLeft);
    }

    public void Clicked(){
        var permanent = card as Permanent;
        // The menu toggles only for a permanent with actions left, but the clicked event fires
        // either way, which is how a hand card gets cast.
        if(permanent!=null && permanent.actionsLeft>0){
            abilityMenu.gameObject.SetActive(!abilityMenu.gameObject.activeSelf);
        }
        clicked?.Invoke(card);
    }

    public void Unclicked(){
        
    }

    public void Target(AbilityButton button)
    {
        abilityMenu.gameObject.SetActive(false);
        targeting(button);
    }

    public void ShowTargetMarquee(bool v){
        targetMarquee.gameObject.SetActive(v);
    }

    public void Chosen()
    {
        chosen(card);
    }

}
